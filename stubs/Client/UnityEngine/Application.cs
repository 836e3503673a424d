// Stand-in for Unity's Application, Screen, SleepTimeout and Handheld: the device around the game.
// LoadLevel asks the host to rebuild the scene at the end of the frame; OpenURL, Quit and Vibrate
// are logged, and Quit sets Engine.QuitRequested.
using System;

namespace UnityEngine
{
	public static class Application
	{
		internal static int loadedLevelIndex;

		public static bool runInBackground { get; set; }

		public static int loadedLevel { get { return loadedLevelIndex; } }

		public static void LoadLevel(int index)
		{
			Console.WriteLine("[Application] LoadLevel " + index);
			Engine.loadLevelRequested = index;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }

		public static int height { get { return 768; } }

		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("[Handheld] Vibrate");
		}
	}
}

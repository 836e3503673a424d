// Stand-in for Unity's Debug log: each message goes to the console with a short prefix.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[Log] " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
		}
	}
}

// Stand-in for Unity's player loop, the host's side of the engine: the host (example/ or a test)
// builds the scene, then calls Play once and Frame in a loop, and hands in key presses and IMGUI
// button presses. Other stand-ins post their callbacks here so they reach the game on the main loop.
using System;
using System.Collections.Concurrent;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

		// Thread-safe: runs the action on the main loop during the next Frame.
		public static void Post(Action action) { posted.Enqueue(action); }

		// Runs what was posted before this call (called once a frame by Frame).
		internal static void RunPosted()
		{
			for(int n = posted.Count; n > 0 && posted.TryDequeue(out Action a); n--)
				a();
		}

		// Runs Awake on every component of an active-in-hierarchy object not yet awoken, then Start.
		public static void Play() { throw new NotImplementedException(); }
		// One frame of dt seconds (see README of the engine stand-in).
		public static void Frame(float dt) { throw new NotImplementedException(); }
		// Drops the scene: every object, coroutine, Invoke and posted action.
		public static void Clear() { throw new NotImplementedException(); }
		// Set by the host; Application.LoadLevel calls it at the end of the frame.
		public static Action LoadLevel;
		// Input.GetKeyDown(key) is true during the next frame.
		public static void PressKey(KeyCode key) { throw new NotImplementedException(); }
		// GUI.Button with this label returns true during the next frame's OnGUI.
		public static void PressButton(string label) { throw new NotImplementedException(); }
	}
}

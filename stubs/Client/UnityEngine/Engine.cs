// Stand-in for Unity's player loop, the host's side of the engine: the host (example/ or a test)
// builds the scene, then calls Play once and Frame in a loop, and hands in key presses and IMGUI
// button presses. Other stand-ins post their callbacks here so they reach the game on the main loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

		// The scene: root objects in creation order, every MonoBehaviour in the order it was added.
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<string> buttonsPressed = new List<string>();
		static readonly List<string> buttonsDown = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static bool playing;
		internal static double time;
		internal static float deltaTime;
		internal static int frameCount;
		internal static int loadLevelRequested = -1;
		static bool quitDone;

		// Thread-safe: runs the action on the main loop during the next Frame.
		public static void Post(Action action) { posted.Enqueue(action); }

		// Runs what was posted before this call (called once a frame by Frame).
		internal static void RunPosted()
		{
			for(int n = posted.Count; n > 0 && posted.TryDequeue(out Action a); n--)
			{
				try
				{
					a();
				}
				catch(Exception e)
				{
					LogException(e);
				}
			}
		}

		// Runs Awake on every component of an active-in-hierarchy object not yet awoken, then Start.
		public static void Play()
		{
			playing = true;
			foreach(MonoBehaviour mb in behaviours.ToArray())
			{
				if(!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Awake(mb);
			}
			RunStarts();
		}

		// One frame of dt seconds: Starts, FixedUpdate, Update, coroutines and invokes, posted
		// callbacks, OnGUI, then the end of the frame (destroys, presses cleared, quit, level load).
		public static void Frame(float dt)
		{
			frameCount++;
			time += dt;
			deltaTime = dt;
			keysDown.Clear();
			keysDown.UnionWith(keysPressed);
			keysPressed.Clear();
			buttonsDown.Clear();
			buttonsDown.AddRange(buttonsPressed);
			buttonsPressed.Clear();

			RunStarts();
			Each("FixedUpdate");
			Each("Update");
			Coroutine.Advance();
			RunPosted();
			Each("OnGUI");
			EndOfFrame();
		}

		// Drops the scene: every object, coroutine, Invoke and posted action.
		public static void Clear()
		{
			foreach(GameObject go in roots.ToArray())
				go.MarkDestroyed();
			foreach(Object o in pendingDestroy)
				o.destroyed = true;
			roots.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			pendingDestroy.Clear();
			Coroutine.Clear();
			posted.Clear();
			keysPressed.Clear();
			keysDown.Clear();
			buttonsPressed.Clear();
			buttonsDown.Clear();
			loadLevelRequested = -1;
			QuitRequested = false;
			quitDone = false;
			playing = false;
		}

		// Set by the host; Application.LoadLevel calls it at the end of the frame. The host clears,
		// rebuilds the scene and calls Play again.
		public static Action LoadLevel;

		// Input.GetKeyDown(key) is true during the next frame.
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }

		// GUI.Button with this label returns true during the next frame's OnGUI.
		public static void PressButton(string label) { buttonsPressed.Add(label); }

		// The root objects of the scene, in creation order (a copy).
		public static GameObject[] Roots { get { return roots.ToArray(); } }

		// Set by Application.Quit (and by Quit); the host stops its loop when it sees it.
		public static bool QuitRequested;

		// Ends the game: OnApplicationQuit on every awoken script of an active object, once.
		// Application.Quit leads here at the end of the frame; a host quitting on its own calls it.
		public static void Quit()
		{
			QuitRequested = true;
			if(quitDone)
				return;
			quitDone = true;
			foreach(MonoBehaviour mb in behaviours.ToArray())
			{
				if(mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, "OnApplicationQuit");
			}
		}

		// Exceptions thrown by scripts inside the loop: logged, as Unity does, and kept here.
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static void LogException(Exception e)
		{
			if(e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Exceptions.Add(e);
			Console.WriteLine("[Exception] " + e);
		}

		internal static bool KeyDown(KeyCode key) { return keysDown.Contains(key); }

		// True once per frame for a pressed label: the first GUI.Button drawn with it takes it.
		internal static bool ButtonDown(string label) { return buttonsDown.Remove(label); }

		internal static void Register(MonoBehaviour mb)
		{
			behaviours.Add(mb);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if(mb.awoken)
				return;
			mb.awoken = true;
			pendingStart.Add(mb);
			Call(mb, "Awake");
		}

		// The object has just become active in hierarchy: its scripts and its active children's
		// scripts that never woke get their Awake now (only once the game plays).
		internal static void Activated(GameObject go)
		{
			if(!playing || go.destroyed || !go.activeInHierarchy)
				return;
			foreach(Component c in go.components.ToArray())
			{
				if(c is MonoBehaviour mb && !mb.destroyed && !mb.awoken && go.activeInHierarchy)
					Awake(mb);
			}
			foreach(Transform child in go.transform.children.ToArray())
				Activated(child.gameObject);
		}

		// Called after an object's active flag or parent changed, with its state before.
		internal static void ActiveChanged(GameObject go, bool wasActiveInHierarchy)
		{
			bool now = go.activeInHierarchy;
			if(now && !wasActiveInHierarchy)
				Activated(go);
			else if(!now && wasActiveInHierarchy)
				Deactivated();
		}

		// Something became inactive or was destroyed: its coroutines and invokes stop.
		internal static void Deactivated()
		{
			Coroutine.StopDead();
		}

		internal static void Destroy(Object obj)
		{
			if(!pendingDestroy.Contains(obj))
				pendingDestroy.Add(obj);
		}

		static void RunStarts()
		{
			foreach(MonoBehaviour mb in pendingStart.ToArray())
			{
				if(mb.destroyed)
				{
					pendingStart.Remove(mb);
					continue;
				}
				if(mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy)
					continue;
				pendingStart.Remove(mb);
				mb.started = true;
				Call(mb, "Start");
			}
		}

		static void Each(string message)
		{
			foreach(MonoBehaviour mb in behaviours.ToArray())
			{
				if(mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, message);
			}
		}

		static void EndOfFrame()
		{
			Object[] dying = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach(Object o in dying)
				o.DestroyNow();
			if(dying.Length > 0)
			{
				behaviours.RemoveAll(mb => mb.destroyed);
				Deactivated();
			}
			keysDown.Clear();
			buttonsDown.Clear();
			if(QuitRequested)
				Quit();
			if(loadLevelRequested >= 0)
			{
				Application.loadedLevelIndex = loadLevelRequested;
				loadLevelRequested = -1;
				LoadLevel();
			}
		}

		// Calls a script's parameterless method by name (private ones too), logging what it throws.
		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if(m == null)
				return;
			try
			{
				m.Invoke(mb, null);
			}
			catch(Exception e)
			{
				LogException(e);
			}
		}

		// A parameterless method of the script's class or of a base class below MonoBehaviour.
		internal static MethodInfo Method(Type type, string name)
		{
			if(methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for(Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
				if(found != null)
					break;
			}
			methods[(type, name)] = found;
			return found;
		}
	}
}

// Stand-in for Unity's MonoBehaviour: the base of every script. Its Awake, Start, Update,
// FixedUpdate, OnGUI and OnApplicationQuit are found by name (private too) and called by Engine;
// coroutines and InvokeRepeating run on the engine clock.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		// Runs the method up to its first yield now, the rest on later frames. Started by name, it
		// can be stopped by name.
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			if(m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if(!CanRunCoroutine())
				return null;
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)m.Invoke(this, null);
			}
			catch(System.Exception e)
			{
				Engine.LogException(e);
				return null;
			}
			return Coroutine.Start(this, methodName, routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if(!CanRunCoroutine())
				return null;
			return Coroutine.Start(this, null, routine);
		}

		bool CanRunCoroutine()
		{
			if(destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return false;
			}
			return true;
		}

		// Stops this script's coroutines that were started with this name.
		public void StopCoroutine(string methodName)
		{
			Coroutine.Stop(this, methodName);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Coroutine.Invoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Coroutine.CancelInvoke(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}

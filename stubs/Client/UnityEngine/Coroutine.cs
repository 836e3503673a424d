// Stand-in for Unity's coroutines (Coroutine, WaitForSeconds) and for the timers behind
// MonoBehaviour.InvokeRepeating. A coroutine may yield null (the next frame),
// WaitForSeconds, a WWW (until it is done) or another Coroutine (until it ends); it resumes after
// Update, at least one frame later. Both stop when their object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		const double Epsilon = 1e-5;
		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();

		readonly MonoBehaviour owner;
		readonly string methodName;
		readonly IEnumerator routine;
		object waitingFor;
		double resumeAt;
		int yieldFrame;
		internal bool done;

		Coroutine(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			this.owner = owner;
			this.methodName = methodName;
			this.routine = routine;
		}

		internal static Coroutine Start(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, methodName, routine);
			running.Add(c);
			c.Step();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach(Coroutine c in running)
			{
				if(ReferenceEquals(c.owner, owner) && c.methodName == methodName)
					c.done = true;
			}
		}

		void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch(Exception e)
			{
				Engine.LogException(e);
				done = true;
				return;
			}
			if(done)
				return;
			if(!more)
			{
				done = true;
				return;
			}
			waitingFor = routine.Current;
			yieldFrame = Engine.frameCount;
			if(waitingFor is WaitForSeconds w)
				resumeAt = Engine.time + w.seconds;
		}

		bool Ready()
		{
			if(Engine.frameCount <= yieldFrame)
				return false;
			if(waitingFor is WaitForSeconds)
				return Engine.time + Epsilon >= resumeAt;
			if(waitingFor is WWW www)
				return www.isDone;
			if(waitingFor is Coroutine other)
				return other.done;
			return true;
		}

		static bool Alive(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.gameObject.activeInHierarchy;
		}

		// Once a frame, after Update: resumes the coroutines whose wait is over, then runs the due
		// invokes (a repeating one as often as its rate fits in the frame).
		internal static void Advance()
		{
			foreach(Coroutine c in running.ToArray())
			{
				if(c.done)
					continue;
				if(!Alive(c.owner))
					c.done = true;
				else if(c.Ready())
					c.Step();
			}
			running.RemoveAll(c => c.done);

			foreach(Timer t in timers.ToArray())
			{
				while(!t.cancelled && Engine.time + Epsilon >= t.due)
				{
					if(!Alive(t.owner))
					{
						t.cancelled = true;
						break;
					}
					t.due = t.rate > 0f ? t.due + t.rate : Engine.time + 2 * Epsilon;
					Engine.Call(t.owner, t.methodName);
				}
			}
			timers.RemoveAll(t => t.cancelled);
		}

		// Ends the coroutines and invokes of scripts that were destroyed or whose object is inactive.
		internal static void StopDead()
		{
			foreach(Coroutine c in running)
			{
				if(!Alive(c.owner))
					c.done = true;
			}
			foreach(Timer t in timers)
			{
				if(!Alive(t.owner))
					t.cancelled = true;
			}
		}

		internal static void Clear()
		{
			foreach(Coroutine c in running)
				c.done = true;
			running.Clear();
			timers.Clear();
		}

		// rate 0: once a frame.
		internal static void Invoke(MonoBehaviour owner, string methodName, float delay, float rate)
		{
			if(Engine.Method(owner.GetType(), methodName) == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			timers.Add(new Timer { owner = owner, methodName = methodName, due = Engine.time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			foreach(Timer t in timers)
			{
				if(ReferenceEquals(t.owner, owner) && t.methodName == methodName)
					t.cancelled = true;
			}
		}

		sealed class Timer
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal double due;
			internal float rate;
			internal bool cancelled;
		}
	}
}

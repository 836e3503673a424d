// Stand-in for Unity's GameObject: a named node of the scene with its own active flag, a Transform
// and components; Find looks only at objects active in hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		readonly Transform trans;

		// A new object joins the scene as a root.
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			Attach(trans);
			Engine.roots.Add(this);
		}

		public Transform transform { get { return trans; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (trans.parentTransform is null || trans.parentTransform.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if(active == value)
				return;
			bool before = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, before);
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
			{
				if(c is T found)
					return found;
			}
			return default(T);
		}

		// Depth first, this object included, active objects only.
		public T GetComponentInChildren<T>()
		{
			if(!activeInHierarchy)
				return default(T);
			T found = GetComponent<T>();
			if(found != null)
				return found;
			foreach(Transform child in trans.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if(found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found)
		{
			if(!activeInHierarchy)
				return;
			foreach(Component c in components)
			{
				if(c is T t)
					found.Add(t);
			}
			foreach(Transform child in trans.children)
				child.gameObject.CollectInChildren(found);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Once the game plays, a script added to an active object wakes at once.
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if(c is MonoBehaviour mb && Engine.playing && activeInHierarchy)
				Engine.Awake(mb);
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if(c is MonoBehaviour mb)
				Engine.Register(mb);
		}

		// The first active object with this name; a name with '/' matches the end of the object's
		// path ("Tables/0/btnJoin").
		public static GameObject Find(string name)
		{
			if(string.IsNullOrEmpty(name))
				return null;
			string[] path = name.Split('/');
			foreach(GameObject root in Engine.roots.ToArray())
			{
				GameObject found = root.FindActive(path);
				if(!(found is null))
					return found;
			}
			return null;
		}

		GameObject FindActive(string[] path)
		{
			if(!active)
				return null;
			if(MatchesPath(path))
				return this;
			foreach(Transform child in trans.children)
			{
				GameObject found = child.gameObject.FindActive(path);
				if(!(found is null))
					return found;
			}
			return null;
		}

		bool MatchesPath(string[] path)
		{
			Transform t = trans;
			for(int i = path.Length - 1; i >= 0; i--)
			{
				if(t is null || t.gameObject.name != path[i])
					return false;
				t = t.parentTransform;
			}
			return true;
		}

		// Calls the named method, private ones too, on every script of this object: the one taking
		// the value if there is one, else the parameterless one.
		public void SendMessage(string methodName, object value = null)
		{
			int receivers = 0;
			foreach(Component c in components.ToArray())
			{
				if(!(c is MonoBehaviour mb))
					continue;
				MethodInfo m = MessageMethod(mb.GetType(), methodName, value);
				if(m == null)
					continue;
				receivers++;
				try
				{
					m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
				catch(Exception e)
				{
					Engine.LogException(e);
				}
			}
			if(receivers == 0)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		static MethodInfo MessageMethod(Type type, string name, object value)
		{
			for(Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null;
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(m.Name != name)
						continue;
					ParameterInfo[] p = m.GetParameters();
					if(p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))
						return m;
					if(p.Length == 0)
						none = m;
				}
				if(none != null)
					return none;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if(destroyed)
				return;
			trans.Unlink();
			MarkDestroyed();
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach(Component c in components)
				c.destroyed = true;
			foreach(Transform child in trans.children)
				child.gameObject.MarkDestroyed();
		}
	}
}

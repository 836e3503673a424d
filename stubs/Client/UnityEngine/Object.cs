// Stand-in for Unity's Object: a name, Destroy at the end of the frame, Instantiate (a deep copy of a
// GameObject hierarchy) and Unity's == under which a destroyed object equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// Takes effect at the end of the frame: the object leaves the scene with its children.
		public static void Destroy(Object obj)
		{
			if(obj is null || obj.destroyed)
				return;
			Engine.Destroy(obj);
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		// Copies the whole hierarchy (children, names, active flags, components). References into
		// the copied hierarchy point at the copies, lists are new lists; anything else is shared. The
		// copy is a root object and wakes at once when active.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject;
			if(source is null)
				source = ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> copied = new List<Component>();
			GameObject clone = CloneTree(source, null, map, copied);
			clone.name = source.name + "(Clone)";
			foreach(Component c in copied)
				CopyFields(c, (Component)map[c], map);
			Engine.Activated(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copied)
		{
			GameObject clone = new GameObject(source.name);
			if(!(parent is null))
				clone.transform.Link(parent);
			clone.active = source.active;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.localEulerAngles = source.transform.localEulerAngles;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach(Component c in source.components)
			{
				if(c is Transform)
					continue;
				Component copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				if(c is Behaviour b)
					((Behaviour)copy).enabledFlag = b.enabledFlag;
				clone.Attach(copy);
				map[c] = copy;
				copied.Add(c);
			}
			foreach(Transform child in source.transform.children.ToArray())
				CloneTree(child.gameObject, clone.transform, map, copied);
			return clone;
		}

		// The script's own fields, public and private, down to the engine's base classes.
		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			for(Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, Remap(f.GetValue(source), map));
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if(value is null)
				return null;
			if(value is Object)
				return map.TryGetValue(value, out object copy) ? copy : value;
			Type type = value.GetType();
			if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach(object item in (IList)value)
					list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			// By reference (a destroyed object also equals null), so lists of objects behave.
			if(other is null)
				return destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}
	}
}

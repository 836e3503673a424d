// Stand-in for Unity's Transform: the parent/child tree of the scene and the local position, scale
// and rotation (kept as numbers; nothing is drawn). Enumerating a Transform yields its children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localEulerAngles { get; set; }

		// Reparenting keeps the local values; an object coming under an active parent wakes like
		// one set active.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(ReferenceEquals(value, parentTransform))
					return;
				bool before = gameObject.activeInHierarchy;
				Link(value);
				Engine.ActiveChanged(gameObject, before);
			}
		}

		// A direct child by name, active or not.
		public Transform FindChild(string name)
		{
			foreach(Transform child in children)
			{
				if(child.gameObject.name == name)
					return child;
			}
			return null;
		}

		// The children as they are now (a copy, so the loop may destroy or move them).
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		internal void Link(Transform newParent)
		{
			Unlink();
			parentTransform = newParent;
			if(newParent is null)
				Engine.roots.Add(gameObject);
			else
				newParent.children.Add(this);
		}

		internal void Unlink()
		{
			if(parentTransform is null)
				Engine.roots.Remove(gameObject);
			else
				parentTransform.children.Remove(this);
			parentTransform = null;
		}
	}
}

// Stand-in for Unity's Component and Behaviour: a part of a GameObject, sharing its name, reaching
// its siblings; a Behaviour can be switched off with enabled.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		// Removes just this component at the end of the frame.
		internal override void DestroyNow()
		{
			if(destroyed || this is Transform)
				return;
			destroyed = true;
			owner.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		// A disabled script gets no Start, Update, FixedUpdate or OnGUI.
		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}
	}
}

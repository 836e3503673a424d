// Stand-in for NGUI's controls: UIButton (onClick), UIToggle (value; a change fires onChange with
// UIToggle.current set), UISlider (value 0..1; a change fires onChange) and UIEventListener (onClick
// with the clicked object). A click is the "OnClick" message NGUI sends to the touched object, so
// the host clicks with gameObject.SendMessage("OnClick").
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if(enabled)
			EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool state;

	public bool value
	{
		get { return state; }
		set
		{
			if(state == value)
				return;
			state = value;
			UIToggle previous = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = previous;
			}
		}
	}
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float position;

	public float value
	{
		get { return position; }
		set
		{
			float v = value < 0f ? 0f : value > 1f ? 1f : value;
			if(position == v)
				return;
			position = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	// The object's listener, added when it has none.
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if(listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick()
	{
		if(onClick != null)
			onClick(gameObject);
	}
}

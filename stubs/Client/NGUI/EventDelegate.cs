// Stand-in for NGUI's EventDelegate: a callback kept in a list (UIButton.onClick, UIToggle.onChange,
// UISlider.onChange, a tween's onFinished); Execute calls the list in order.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	internal readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	// Adds the callback unless the list already holds it.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach(EventDelegate d in list)
		{
			if(d.callback == callback)
				return d;
		}
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if(list == null)
			return;
		foreach(EventDelegate d in list.ToArray())
			d.Execute();
	}

	public void Execute()
	{
		if(callback != null)
			callback();
	}
}

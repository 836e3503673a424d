// Stand-in for the game's copy of iTween (iTweenForTurn): Hash builds the argument table and ValueTo
// adds a small tween to the object that, each frame from the next one, sends the "onUpdate" message
// with the value between "from" and "to" (in the type of "from") over "time" seconds, the last time
// with exactly "to", then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTweenForTurn : MonoBehaviour
{
	object from;
	object to;
	float time;
	string onUpdate;
	float elapsed;
	int beginFrame;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTweenForTurn tween = target.AddComponent<iTweenForTurn>();
		tween.from = Arg(args, "from");
		tween.to = Arg(args, "to");
		object time = Arg(args, "time");
		tween.time = time == null ? 1f : Convert.ToSingle(time);
		tween.onUpdate = (string)Arg(args, "onupdate");
		tween.beginFrame = Engine.frameCount;
	}

	// Keys are read regardless of case, as iTween does.
	static object Arg(Hashtable args, string key)
	{
		foreach(DictionaryEntry e in args)
		{
			if(string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase))
				return e.Value;
		}
		return null;
	}

	void Update()
	{
		if(Engine.frameCount == beginFrame)
			return;
		elapsed += Engine.deltaTime;
		bool finished = elapsed + 1e-5f >= time;
		double a = Convert.ToDouble(from), b = Convert.ToDouble(to);
		double v = finished ? b : a + (b - a) * (elapsed / time);
		object value = Convert.ChangeType(v, from.GetType());
		if(onUpdate != null)
			gameObject.SendMessage(onUpdate, value);
		if(finished)
		{
			enabled = false;
			Destroy(this);
		}
	}
}

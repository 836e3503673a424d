// Stand-in for NGUI's tweens: UITweener and TweenPosition, TweenScale, TweenAlpha. Begin reuses the
// object's tweener (or adds one), starts from the current value and moves linearly on the engine
// clock from the next frame; on the frame it reaches its duration it sets exactly the target,
// disables itself and runs onFinished (a list kept across Begin calls).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float elapsed;
	int beginFrame = -1;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if(tween == null)
			tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.beginFrame = Engine.frameCount;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		if(Engine.frameCount == beginFrame)
			return;
		elapsed += Engine.deltaTime;
		if(elapsed + 1e-5f >= duration)
		{
			Sample(1f);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(elapsed / duration);
		}
	}

	// factor from 0 (from) to 1 (to).
	protected abstract void Sample(float factor);

	// At 1, exactly the target.
	protected static float Lerp(float from, float to, float factor)
	{
		return factor >= 1f ? to : from + (to - from) * factor;
	}

	protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor)
	{
		return new Vector3(Lerp(from.x, to.x, factor), Lerp(from.y, to.y, factor), Lerp(from.z, to.z, factor));
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = tween.value;
		tween.to = pos;
		return tween;
	}

	protected override void Sample(float factor)
	{
		value = Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = tween.value;
		tween.to = scale;
		return tween;
	}

	protected override void Sample(float factor)
	{
		value = Lerp(from, to, factor);
	}
}

// Its value is the alpha of the widget on the same object (kept here when there is none).
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float ownAlpha = 1f;

	public float value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.alpha : ownAlpha;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if(widget != null)
				widget.alpha = value;
			else
				ownAlpha = value;
		}
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}

	protected override void Sample(float factor)
	{
		value = Lerp(from, to, factor);
	}
}

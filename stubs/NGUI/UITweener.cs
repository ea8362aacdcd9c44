// Stand-in for NGUI's tweens (UITweener with TweenPosition, TweenAlpha and TweenRotation), written from their callers in src.
using UnityEngine;

/// <summary>
/// Plays while enabled, as in NGUI: after its delay it goes from "from" to "to" over its duration, then
/// disables itself and sends callWhenFinished (with its GameObject) to eventReceiver, if set.
/// PlayForward enables it; ResetToBeginning puts it back at "from".
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public float delay;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor, waited;

	public void PlayForward()
	{
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = 0;
		waited = 0;
		Sample(0);
	}

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (waited < delay) { waited += dt; return; }
		factor = duration > 0 ? Mathf.Clamp01(factor + dt / duration) : 1;
		Sample(factor);
		if (factor < 1) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver);
	}

	protected abstract void Sample(float f);
}

/// <summary>Moves localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
}

/// <summary>Rotates localRotation through the Euler angles between from and to.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(from + (to - from) * f); }
}

/// <summary>Fades the widget, panel or sprite renderer on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Sample(float f)
	{
		float a = from + (to - from) * f;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = a;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = a;
		SpriteRenderer r = GetComponent<SpriteRenderer>();
		if (r != null) { Color c = r.color; c.a = a; r.color = c; }
	}
}

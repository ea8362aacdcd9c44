// Stand-in for the LeanTween tweening library (scale with setEase and setLoopPingPong), written from its callers in src.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBounce, easeOutElastic }

public static class LeanTween
{
	/// <summary>Scales the object's localScale from its current scale to <paramref name="to"/> over <paramref name="time"/> seconds of game time.</summary>
	public static LTDescr scale(GameObject target, Vector3 to, float time)
	{
		LTDescr d = new LTDescr { to = to, time = time };
		LeanTweenRunner runner = target.GetComponent<LeanTweenRunner>();
		if (runner == null) runner = target.AddComponent<LeanTweenRunner>();
		runner.tweens.Add(d);
		return d;
	}
}

/// <summary>One running tween; its setters return it, so they chain.</summary>
public class LTDescr
{
	internal Vector3 from, to;
	internal float time, elapsed;
	internal bool started, pingPong, back;
	internal LeanTweenType ease = LeanTweenType.linear;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }

	// Returns false once the tween has ended.
	internal bool Step(Transform t, float dt)
	{
		if (!started) { started = true; from = t.localScale; }
		elapsed += dt;
		float p = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		float e = Ease(back ? 1 - p : p);
		t.localScale = from + (to - from) * e;
		if (p < 1) return true;
		if (!pingPong) return false;
		elapsed = 0;
		back = !back;
		return true;
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			case LeanTweenType.easeOutElastic:
				return t <= 0 ? 0 : t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
			default: return t;
		}
	}
}

/// <summary>Runs the tweens of its object on the player loop (Time.deltaTime).</summary>
public class LeanTweenRunner : MonoBehaviour
{
	internal List<LTDescr> tweens = new List<LTDescr>();

	void Update()
	{
		for (int i = tweens.Count - 1; i >= 0; i--)
			if (!tweens[i].Step(transform, Time.deltaTime)) tweens.RemoveAt(i);
	}
}

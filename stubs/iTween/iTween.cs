// Stand-in for the iTween tweening library (MoveTo/From, ScaleTo/From, FadeTo, ShakePosition by Hashtable), written from its callers in src.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds an iTween component to the target; it runs in Update on game time (Time.deltaTime,
/// so a time scale of 0 pauses it), then sends "oncomplete" to "oncompletetarget" (the target by default).
/// Keys are read without regard to case; numbers may be int, float or double.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeOutBack, easeOutCirc, easeOutCubic, easeOutExpo }
	public enum LoopType { none, pingPong }

	string kind;
	Hashtable args;
	bool started, reverse, local;
	float delay, time, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;
	Vector3 from, to;
	float[] alphaFrom;
	Component[] faded;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", args, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", args, true); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args, false); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args, false); }

	/// <summary>Draws a path as an editor gizmo; there is nothing to draw without the editor.</summary>
	public static void DrawPath(Transform[] path) { }

	static void Launch(GameObject target, string kind, Hashtable args, bool swap)
	{
		if (target == null) return;
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[((string)e.Key).ToLowerInvariant()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = a;
		t.reverse = swap;
		t.delay = t.Num("delay", 0);
		t.time = t.Num("time", 1);
		t.local = a["islocal"] is bool b && b;
		if (a["easetype"] is EaseType et) t.ease = et;
		if (a["looptype"] is LoopType lt) t.loop = lt;
	}

	float Num(string key, float otherwise) { object v = args[key]; return v == null ? otherwise : Convert.ToSingle(v); }

	Vector3 Target(Vector3 current, string key)
	{
		Vector3 v = current;
		object o = args[key];
		if (o is Vector3 p) v = p;
		else if (o is Transform tr) v = key == "scale" ? tr.localScale : local ? tr.localPosition : tr.position;
		if (args.ContainsKey("x")) v.x = Num("x", 0);
		if (args.ContainsKey("y")) v.y = Num("y", 0);
		if (args.ContainsKey("z")) v.z = Num("z", 0);
		return v;
	}

	Vector3 Position { get { return local ? transform.localPosition : transform.position; } set { if (local) transform.localPosition = value; else transform.position = value; } }

	void Begin()
	{
		// A new tween of the same kind takes over from one that is running; an identical one is dropped.
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || !other.started || other.kind != kind || other.elapsed < 0) continue;
			if (Same(other.args, args)) { Stop(); return; }
			other.Stop();
		}
		started = true;
		if (kind == "move" || kind == "shake") { from = Position; to = kind == "move" ? Target(from, "position") : from; }
		else if (kind == "scale") { from = transform.localScale; to = Target(from, "scale"); }
		else
		{
			// The NGUI widgets and sprite renderers on the object (and under it unless "includechildren" is false).
			faded = System.Array.FindAll(args["includechildren"] is bool b && !b ? GetComponents<Component>() : GetComponentsInChildren<Component>(true),
				c => c is UIWidget || c is SpriteRenderer);
			alphaFrom = new float[faded.Length];
			for (int i = 0; i < faded.Length; i++) alphaFrom[i] = faded[i] is UIWidget w ? w.alpha : ((SpriteRenderer)faded[i]).color.a;
			to.x = Num("alpha", Num("amount", 0));
		}
		if (reverse && kind != "shake") { Vector3 s = from; from = to; to = s; reverse = false; }
		if (args.ContainsKey("speed") && kind != "fade")
			time = Vector3.Distance(from, to) / Num("speed", 1);
		Call("onstart");
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	void Stop() { elapsed = -1; Destroy(this); }

	void Update()
	{
		if (elapsed < 0) return;
		if (!started)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			Begin();
			if (elapsed < 0) return;
		}
		elapsed += Time.deltaTime;
		float p = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		Apply(reverse ? 1 - p : p);
		Call("onupdate");
		if (p < 1) return;
		if (loop == LoopType.none) Stop();
		else { elapsed = 0; reverse = !reverse; }
		Call("oncomplete");
	}

	void Apply(float p)
	{
		if (kind == "shake")
		{
			// Shakes around the start, less and less, and is back at the start at the end.
			Vector3 amount = Target(Vector3.zero, "amount") * (1 - p);
			Position = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
			return;
		}
		float e = Ease(ease, p);
		if (kind == "move") Position = from + (to - from) * e;
		else if (kind == "scale") transform.localScale = from + (to - from) * e;
		else
			for (int i = 0; i < faded.Length; i++)
			{
				float a = alphaFrom[i] + (to.x - alphaFrom[i]) * e;
				if (faded[i] is UIWidget w) w.alpha = a;
				else if (faded[i] is SpriteRenderer r) { Color c = r.color; c.a = a; r.color = c; }
			}
	}

	void Call(string name)
	{
		string method = args[name] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = args.ContainsKey(name + "target") ? args[name + "target"] as GameObject : gameObject;
		if (receiver == null) return;
		object param = args[name + "params"];
		if (param == null) receiver.SendMessage(method);
		else receiver.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}

	internal static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInOutSine: return (1 - Mathf.Cos(Mathf.PI * t)) / 2;
			case EaseType.easeOutBack: { float s = 1.70158f, u = t - 1; return 1 + (s + 1) * u * u * u + s * u * u; }
			case EaseType.easeOutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
			case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			default: return t;
		}
	}
}

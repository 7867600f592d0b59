// Small working replacement for the iTween plug-in: MoveTo, ScaleTo, RotateTo and FadeTo add an
// iTween component that, after "delay", eases the value from where it is to the target over "time"
// (1 s when not given; other keys are ignored), then removes itself. A newer tween of the same kind
// on the same object replaces the older one when it starts.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack, easeInOutBack, easeInOutSine, easeOutElastic }

	string kind;
	Hashtable args;
	float delay, duration, elapsed;
	bool running;
	/// <summary>
	/// Linear when no easetype is given, whereas iTween itself falls back to easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	Vector3 from, to;
	List<KeyValuePair<object, float>> fadeFrom;
	float alphaTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.delay = Number(args, "delay", 0);
		t.duration = Number(args, "time", 1);
		// Only an EaseType value from the six listed above is read here; iTween also accepts the
		// ease's name as a string, which this cast rejects with an InvalidCastException.
		if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}
	bool IsLocal { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	void Update()
	{
		if (kind == null) return;
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 1e-5f) return;
			running = true;
			// Starting takes over from a running tween of the same kind on the object.
			foreach (iTween other in gameObject.GetComponents<iTween>())
				if (other != this && other.kind == kind && other.running && other.enabled) { other.enabled = false; Destroy(other); }
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Apply(t >= 1 ? 1 : Ease(t));
		if (t >= 1) { enabled = false; Destroy(this); }
	}

	void Begin()
	{
		if (kind == "fade")
		{
			alphaTo = args.ContainsKey("alpha") ? Number(args, "alpha", 0) : Number(args, "a", 0);
			bool children = !args.ContainsKey("includechildren") || (bool)args["includechildren"];
			fadeFrom = new List<KeyValuePair<object, float>>();
			foreach (Component c in children ? (IEnumerable)GetComponentsInChildren<Component>() : gameObject.GetComponents<Component>())
				if (c is SpriteRenderer s) fadeFrom.Add(new KeyValuePair<object, float>(s, s.color.a));
				else if (c is Graphic g) fadeFrom.Add(new KeyValuePair<object, float>(g, g.color.a));
			return;
		}
		from = Current();
		to = from;
		if (args.ContainsKey(kind == "move" ? "position" : kind == "scale" ? "scale" : "rotation"))
			to = (Vector3)args[kind == "move" ? "position" : kind == "scale" ? "scale" : "rotation"];
		if (args.ContainsKey("x")) to.x = Number(args, "x", 0);
		if (args.ContainsKey("y")) to.y = Number(args, "y", 0);
		if (args.ContainsKey("z")) to.z = Number(args, "z", 0);
		// Rotations take the shorter way round, as iTween does.
		if (kind == "rotate") to = new Vector3(Shortest(from.x, to.x), Shortest(from.y, to.y), Shortest(from.z, to.z));
	}
	static float Shortest(float a, float b) { return a + (((b - a) % 360 + 540) % 360 - 180); }

	Vector3 Current()
	{
		if (kind == "scale") return transform.localScale;
		if (kind == "rotate") return IsLocal ? transform.localEulerAngles : transform.eulerAngles;
		return IsLocal ? transform.localPosition : transform.position;
	}

	void Apply(float f)
	{
		if (kind == "fade")
		{
			foreach (KeyValuePair<object, float> p in fadeFrom)
			{
				float a = p.Value + (alphaTo - p.Value) * f;
				if (p.Key is SpriteRenderer s) s.color = new Color(s.color.r, s.color.g, s.color.b, a);
				else if (p.Key is Graphic g) g.color = new Color(g.color.r, g.color.g, g.color.b, a);
			}
			return;
		}
		Vector3 v = from + (to - from) * f;
		if (kind == "scale") transform.localScale = v;
		else if (kind == "rotate") { if (IsLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; }
		else if (IsLocal) transform.localPosition = v;
		else transform.position = v;
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			case EaseType.easeInOutBack:
				float s2 = s * 1.525f; t *= 2;
				if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
				t -= 2; return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
			case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
			case EaseType.easeOutElastic:
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
			default: return t;
		}
	}
}

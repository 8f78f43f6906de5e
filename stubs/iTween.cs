// Stand-in for the iTween tween library (no package registry serves it): MoveTo, ScaleTo,
// RotateTo and PunchScale move a transform's value over game time with the easing asked for, set
// the end value, then send "oncomplete" (with "oncompleteparams") to "oncompletetarget". Keys: x,
// y, z, time (default 1 s), islocal, easetype, looptype, oncomplete, oncompleteparams,
// oncompletetarget, ignoretimescale. A new tween of the same kind on an object replaces the old.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack, spring }
	public enum LoopType { none }

	string kind;
	Hashtable args;
	float duration, elapsed;
	bool local, stopped;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		var h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) h [args [i]] = args [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, "scale", args); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, "rotate", args); }
	public static void PunchScale (GameObject target, Hashtable args) { Launch (target, "punch", args); }

	static void Launch (GameObject target, string kind, Hashtable args)
	{
		foreach (Component c in target.components.ToArray ()) {
			var old = c as iTween;
			if (old != null && old.kind == kind && !old.stopped) { old.stopped = true; Destroy (old); }
		}
		var tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
		tween.duration = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1f;
		tween.local = args.ContainsKey ("islocal") && (bool)args ["islocal"];
	}

	Vector3 Current {
		get {
			switch (kind) {
			case "move": return local ? transform.localPosition : transform.position;
			case "rotate": return local ? transform.localRotation.eulerAngles : transform.eulerAngles;
			default: return transform.localScale;
			}
		}
		set {
			switch (kind) {
			case "move": if (local) transform.localPosition = value; else transform.position = value; break;
			case "rotate": if (local) transform.localRotation = Quaternion.Euler (value); else transform.eulerAngles = value; break;
			default: transform.localScale = value; break;
			}
		}
	}

	float Arg (string axis, float current)
	{
		return args.ContainsKey (axis) ? Convert.ToSingle (args [axis]) : current;
	}

	void Start ()
	{
		from = Current;
		if (kind == "punch") {
			to = new Vector3 (Arg ("x", 0), Arg ("y", 0), Arg ("z", 0));
			return;
		}
		to = new Vector3 (Arg ("x", from.x), Arg ("y", from.y), Arg ("z", from.z));
		if (kind == "rotate")
			to = new Vector3 (from.x + Turn (from.x, to.x), from.y + Turn (from.y, to.y), from.z + Turn (from.z, to.z));
	}

	/// <summary>The shortest signed turn from one angle to another, in degrees.</summary>
	static float Turn (float a, float b)
	{
		float d = ((b - a) % 360 + 540) % 360 - 180;
		return d;
	}

	static float Ease (EaseType type, float t)
	{
		const float back = 1.70158f;
		switch (type) {
		case EaseType.easeInBack: return t * t * ((back + 1) * t - back);
		case EaseType.easeOutBack: t -= 1; return t * t * ((back + 1) * t + back) + 1;
		case EaseType.spring: return 1 - (float)(Math.Cos (t * Math.PI * 4.5) * Math.Pow (1 - t, 2.2));
		default: return t;
		}
	}

	void Update ()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp (elapsed / duration, 0, 1) : 1;
		if (kind == "punch") {
			// A shake that dies away and ends where it began.
			Current = from + to * (float)(Math.Sin (t * Math.PI * 4) * (1 - t));
		} else {
			float e = Ease (args.ContainsKey ("easetype") ? (EaseType)args ["easetype"] : EaseType.linear, t);
			Current = t >= 1 ? to : from + (to - from) * e;
		}
		if (t < 1) return;
		stopped = true;
		Destroy (this);
		if (!args.ContainsKey ("oncomplete")) return;
		GameObject target = args.ContainsKey ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : gameObject;
		if (args.ContainsKey ("oncompleteparams"))
			target.SendMessage ((string)args ["oncomplete"], args ["oncompleteparams"]);
		else
			target.SendMessage ((string)args ["oncomplete"]);
	}
}

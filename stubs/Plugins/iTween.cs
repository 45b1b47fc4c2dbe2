// Stand-in for the iTween plugin: moves, scales, rotates or fades a GameObject over time, as a
// component on it, then sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInExpo, easeOutExpo, easeInOutExpo }

	string kind;
	bool reverse, begun, unscaled, local;
	Hashtable args;
	float delay, duration, elapsed;
	Vector3 from, to;
	Vector3[] path;
	Color fromColor, toColor;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotate", true); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby", false); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "color", false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, "color", true); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color", false); }
	public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, "color", true); }

	static void Launch(GameObject target, Hashtable args, string kind, bool reverse)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.reverse = reverse;
		tween.args = args;
		tween.duration = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.unscaled = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		tween.local = args["islocal"] is bool && (bool)args["islocal"];
	}

	static float Number(Hashtable args, string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	Vector3 Current()
	{
		if (kind == "move") return local ? transform.localPosition : transform.position;
		if (kind == "scale") return transform.localScale;
		return local ? transform.localEulerAngles : transform.eulerAngles;
	}

	void Begin()
	{
		begun = true;
		if (kind == "color")
		{
			fromColor = renderer ? renderer.material.color : Color.white;
			toColor = args.Contains("color") ? (Color)args["color"] : fromColor;
			if (args.Contains("alpha")) toColor.a = Number(args, "alpha", 1);
			if (reverse) { Color c = fromColor; fromColor = toColor; toColor = c; }
			return;
		}
		from = Current();
		object given = args[kind == "move" ? "position" : kind == "scale" ? "scale" : "rotation"];
		path = args["path"] as Vector3[];
		if (given is Transform) given = kind == "move" ? ((Transform)given).position : kind == "scale" ? ((Transform)given).localScale : ((Transform)given).eulerAngles;
		to = given is Vector3 ? (Vector3)given : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		if (path != null) to = path[path.Length - 1];
		if (kind == "rotateby") to = from + new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * 360;
		if (kind == "rotate") to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
		if (reverse) { Vector3 v = from; from = to; to = v; Apply(0); }
	}

	static float Turn(float a, float b) { float d = ((b - a) % 360 + 540) % 360 - 180; return d; }

	static float Ease(string type, float t)
	{
		if (type == "easeInExpo") return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
		if (type == "easeOutExpo") return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		if (type == "easeInOutExpo") return t == 0 || t == 1 ? t : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, -20 * t + 10) / 2;
		// Any other or missing ease type is linear here, while iTween defaults to easeOutExpo and
		// offers many more curves.
		return t;
	}

	void Apply(float t)
	{
		if (kind == "color")
		{
			Color c = new Color(fromColor.r + (toColor.r - fromColor.r) * t, fromColor.g + (toColor.g - fromColor.g) * t, fromColor.b + (toColor.b - fromColor.b) * t, fromColor.a + (toColor.a - fromColor.a) * t);
			foreach (Transform child in Tree(transform)) if (child.renderer && child.renderer.material) child.renderer.material.color = c;
			return;
		}
		Vector3 v = Vector3.Lerp(from, to, t);
		if (path != null && path.Length > 1 && !reverse)
		{
			float at = t * (path.Length - 1);
			int i = Math.Min((int)at, path.Length - 2);
			// Path points are joined by straight segments, each taking an equal share of t, unlike
			// iTween, which moves along a smooth curve through them.
			v = Vector3.Lerp(path[i], path[i + 1], at - i);
		}
		if (kind == "move") { if (local) transform.localPosition = v; else transform.position = v; }
		else if (kind == "scale") transform.localScale = v;
		else if (local) transform.localEulerAngles = v;
		else transform.eulerAngles = v;
	}

	static System.Collections.Generic.List<Transform> Tree(Transform t)
	{
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform> { t };
		for (int i = 0; i < t.childCount; i++) list.AddRange(Tree(t.GetChild(i)));
		return list;
	}

	void Update()
	{
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0) { delay -= dt; return; }
		if (!begun) Begin();
		elapsed += dt;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Apply(Ease(Convert.ToString(args["easetype"]), t));
		if (t < 1) return;
		enabled = false;
		Destroy(this);
		if (args["oncomplete"] is string)
		{
			GameObject target = args["oncompletetarget"] as GameObject;
			(target != null ? target : gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}

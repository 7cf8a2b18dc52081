// Stand-in for the iTween tweening plug-in: only the members the scripts call; every ease is linear.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each running tween is a component on its target, so it advances in Update on simulated time
/// and stops advancing while the object is inactive or the tween is paused.
/// </summary>
public class iTween : MonoBehaviour
{
	public string type;
	public string method;
	public float time = 1f;
	public float delay;

	private Hashtable args;
	private bool started, done, disposed, local;
	private float delayLeft, runTime;
	private Vector3 v0, v1;
	private float f0, f1;

	// ---- the calls the scripts make ----

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "from"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, "scale", "by"); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "punchscale", "by"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		PunchScale(target, Hash("amount", amount, "time", time));
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.enabled = false;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.enabled = true;
	}

	/// <summary>
	/// An odd count silently drops the last item; iTween's own Hash logs an error and returns null
	/// for an odd number of arguments.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>The point at the given fraction (0-1) of the polyline's length.</summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1) return path[0];
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float along = Mathf.Clamp01(percent) * total;
		for (int i = 1; i < path.Length; i++)
		{
			float seg = Vector3.Distance(path[i - 1], path[i]);
			if (along <= seg && seg > 0f) return Vector3.Lerp(path[i - 1], path[i], along / seg);
			along -= seg;
		}
		return path[path.Length - 1];
	}

	// ---- the tween itself ----

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key is string ? ((string) e.Key).ToLowerInvariant() : e.Key] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		t.args = a;
		t.local = a.Contains("islocal") && Convert.ToBoolean(a["islocal"]);
		if (a.Contains("time")) t.time = F(a["time"]);
		t.delay = a.Contains("delay") ? F(a["delay"]) : 0f;
		t.delayLeft = t.delay;
		if (t.delay <= 0f) t.Begin();
	}

	static float F(object o) { return Convert.ToSingle(o, CultureInfo.InvariantCulture); }

	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x")) v.x = F(args["x"]);
		if (args.Contains("y")) v.y = F(args["y"]);
		if (args.Contains("z")) v.z = F(args["z"]);
		return v;
	}

	Vector3 Amount(Vector3 dflt)
	{
		return args.Contains("amount") ? (Vector3) args["amount"] : Axes(dflt);
	}

	Vector3 Position { get { return local ? transform.localPosition : transform.position; } }

	void Begin()
	{
		started = true;
		// A newer tween of the same kind replaces one already running on the object.
		if (type != "value")
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other.started && !other.done && other.type == type) other.Dispose();
		Vector3 given;
		switch (type)
		{
		case "move":
			given = Position;
			if (args["position"] is Transform) given = local ? ((Transform) args["position"]).localPosition : ((Transform) args["position"]).position;
			else if (args.Contains("position")) given = (Vector3) args["position"];
			given = Axes(given);
			if (method == "from") { v0 = given; v1 = Position; } else { v0 = Position; v1 = given; }
			break;
		case "scale":
			Vector3 cur = transform.localScale;
			if (method == "by")
			{
				Vector3 m = Amount(new Vector3(1f, 1f, 1f));
				v0 = cur; v1 = new Vector3(cur.x * m.x, cur.y * m.y, cur.z * m.z);
				break;
			}
			given = cur;
			if (args["scale"] is Transform) given = ((Transform) args["scale"]).localScale;
			else if (args.Contains("scale")) given = (Vector3) args["scale"];
			given = Axes(given);
			if (method == "from") { v0 = given; v1 = cur; } else { v0 = cur; v1 = given; }
			break;
		case "punchscale":
			v0 = transform.localScale;
			v1 = Amount(Vector3.zero);
			break;
		case "rotate":
			v0 = transform.localEulerAngles;
			v1 = v0 + Amount(Vector3.zero) * 360f;
			break;
		case "value":
			f0 = F(args["from"]);
			f1 = F(args["to"]);
			break;
		}
		if (args.Contains("speed"))
		{
			float distance = type == "value" ? Math.Abs(f1 - f0) : Vector3.Distance(v0, v1);
			float speed = F(args["speed"]);
			time = speed > 0f ? distance / speed : 0f;
		}
		Apply(0f);
	}

	void Apply(float p)
	{
		switch (type)
		{
		case "move":
			Vector3 pos = p >= 1f ? v1 : Vector3.Lerp(v0, v1, p);
			if (local) transform.localPosition = pos; else transform.position = pos;
			break;
		case "scale":
			transform.localScale = p >= 1f ? v1 : Vector3.Lerp(v0, v1, p);
			break;
		case "punchscale":
			// One sine hump out and back, whereas iTween's punch swings back and forth with a
			// decaying amplitude.
			transform.localScale = p >= 1f ? v0 : v0 + v1 * Mathf.Sin(p * Mathf.PI);
			break;
		case "rotate":
			transform.localEulerAngles = p >= 1f ? v1 : Vector3.Lerp(v0, v1, p);
			break;
		}
		if (args.Contains("onupdate"))
		{
			if (type == "value") Send("onupdate", p >= 1f ? f1 : Mathf.Lerp(f0, f1, p));
			else Send("onupdate", args["onupdateparams"]);
		}
	}

	void Send(string callback, object value)
	{
		GameObject t = args[callback + "target"] as GameObject;
		if (t == null) t = gameObject;
		if (t == null || !(args[callback] is string)) return;
		if (value == null) t.SendMessage((string) args[callback], SendMessageOptions.DontRequireReceiver);
		else t.SendMessage((string) args[callback], value, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update()
	{
		if (done) return;
		float dt = Time.deltaTime;
		if (!started)
		{
			delayLeft -= dt;
			if (delayLeft > 0.0001f) return;
			Begin();
			dt = Math.Max(0f, -delayLeft);
		}
		runTime += dt;
		float p = time > 0f ? runTime / time : 1f;
		if (p >= 0.9999f) p = 1f;
		Apply(p);
		if (p < 1f) return;
		done = true;
		if (args.Contains("oncomplete")) Send("oncomplete", args["oncompleteparams"]);
		// Every tween ends here, because a "looptype" argument is never read, whereas iTween
		// restarts or reverses a looping tween.
		Dispose();
	}

	void Dispose()
	{
		if (disposed) return;
		disposed = true;
		done = true;
		Destroy(this);
	}
}

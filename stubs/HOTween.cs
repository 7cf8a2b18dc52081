// Stand-in for the HOTween tweening plug-in: To with TweenParms, path moves, and Pause/Play/Kill by target; every ease is linear.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public enum EaseType { Linear }
	public enum PathType { Linear }

	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}

	/// <summary>The tween settings, chained: new TweenParms().Prop(...).SpeedBased().OnComplete(...).</summary>
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal bool speedBased;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endValOrPlugin)
		{
			props.Add(new KeyValuePair<string, object>(propName, endValOrPlugin));
			return this;
		}

		public TweenParms Ease(EaseType easeType) { return this; }
		public TweenParms SpeedBased() { speedBased = true; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	/// <summary>One running tween of one or more properties (Vector3, Vector2, Color, float) of a target.</summary>
	public class Tweener
	{
		public object target;
		public float duration;
		public float elapsed;
		public bool isPaused;
		public bool destroyed;

		private readonly TweenParms parms;
		private readonly MemberInfo[] members;
		private readonly object[] starts, ends;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.parms = parms;
			int n = parms.props.Count;
			members = new MemberInfo[n];
			starts = new object[n];
			ends = new object[n];
			float longest = 0f;
			for (int i = 0; i < n; i++)
			{
				Type type = target.GetType();
				string name = parms.props[i].Key;
				members[i] = (MemberInfo) type.GetProperty(name) ?? type.GetField(name);
				if (members[i] == null) throw new ArgumentException("HOTween: " + type.Name + " has no property " + name);
				starts[i] = members[i] is PropertyInfo ? ((PropertyInfo) members[i]).GetValue(target) : ((FieldInfo) members[i]).GetValue(target);
				ends[i] = parms.props[i].Value;
				PlugVector3Path path = ends[i] as PlugVector3Path;
				if (path != null) path.Init((Vector3) starts[i]);
				longest = Math.Max(longest, path != null ? path.length : Distance(starts[i], ends[i]));
			}
			// Speed-based: the duration argument is units per second.
			this.duration = parms.speedBased ? (duration > 0f ? longest / duration : 0f) : duration;
		}

		static float Distance(object a, object b)
		{
			if (a is Vector3) return Vector3.Distance((Vector3) a, (Vector3) b);
			if (a is Vector2) return Vector2.Distance((Vector2) a, (Vector2) b);
			if (a is Color) return 1f;
			return Math.Abs(Convert.ToSingle(b) - Convert.ToSingle(a));
		}

		static object Lerp(object a, object b, float p)
		{
			if (b is PlugVector3Path) return p >= 1f ? ((PlugVector3Path) b).last : ((PlugVector3Path) b).PointAt(p);
			if (p >= 1f) return a is float ? Convert.ToSingle(b) : b;
			if (a is Vector3) return Vector3.Lerp((Vector3) a, (Vector3) b, p);
			if (a is Vector2) return Vector2.Lerp((Vector2) a, (Vector2) b, p);
			if (a is Color) return Color.Lerp((Color) a, (Color) b, p);
			return Mathf.Lerp(Convert.ToSingle(a), Convert.ToSingle(b), p);
		}

		/// <summary>Advances by dt simulated seconds; true when the tween is over.</summary>
		internal bool Step(float dt)
		{
			if (destroyed) return true;
			if (target is UnityEngine.Object && (UnityEngine.Object) target == null) { destroyed = true; return true; }
			if (isPaused) return false;
			elapsed += dt;
			float p = duration > 0f ? elapsed / duration : 1f;
			if (p >= 0.9999f) p = 1f;
			for (int i = 0; i < members.Length; i++)
			{
				object v = Lerp(starts[i], ends[i], p);
				if (members[i] is PropertyInfo) ((PropertyInfo) members[i]).SetValue(target, v);
				else ((FieldInfo) members[i]).SetValue(target, v);
			}
			if (p < 1f) return false;
			destroyed = true;
			if (parms.onComplete != null) parms.onComplete();
			return true;
		}
	}

	/// <summary>Runs every tween once a frame on Engine.OnFrame, on simulated time.</summary>
	public static class HOTween
	{
		static readonly List<Tweener> sTweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener(target, duration, parms);
			Engine.OnFrame -= Update;
			Engine.OnFrame += Update;
			sTweens.Add(t);
			return t;
		}

		static void Update()
		{
			foreach (Tweener t in sTweens.ToArray())
				if (t.Step(Time.deltaTime)) sTweens.Remove(t);
		}

		static int ForTarget(object target, Action<Tweener> act)
		{
			int n = 0;
			foreach (Tweener t in sTweens.ToArray())
				if (!t.destroyed && Equals(t.target, target)) { act(t); n++; }
			sTweens.RemoveAll(t => t.destroyed);
			return n;
		}

		public static int Pause(object target) { return ForTarget(target, t => t.isPaused = true); }
		public static int Play(object target) { return ForTarget(target, t => t.isPaused = false); }
		public static int Kill(object target) { return ForTarget(target, t => t.destroyed = true); }
	}
}

namespace Holoville.HOTween.Plugins
{
	/// <summary>A move from where the object is through the given points, straight segments at even speed.</summary>
	public class PlugVector3Path
	{
		private readonly Vector3[] mPath;
		private Vector3[] mPoints;
		internal float length;
		internal Vector3 last;

		public PlugVector3Path(Vector3[] path, PathType pathType) { mPath = path; }

		internal void Init(Vector3 start)
		{
			List<Vector3> points = new List<Vector3> { start };
			foreach (Vector3 p in mPath)
				if (Vector3.Distance(p, points[points.Count - 1]) > 0.001f) points.Add(p);
			mPoints = points.ToArray();
			length = 0f;
			for (int i = 1; i < mPoints.Length; i++) length += Vector3.Distance(mPoints[i - 1], mPoints[i]);
			last = mPoints[mPoints.Length - 1];
		}

		internal Vector3 PointAt(float p) { return iTween.PointOnPath(mPoints, p); }
	}
}

// Stand-in for the Unity engine: value types, input, time, levels, resources and the plain components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode() { return HashCode.Combine(x, y); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		// Degrees, applied about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			double h = Math.PI / 360;
			Quaternion qx = new Quaternion((float)Math.Sin(x * h), 0, 0, (float)Math.Cos(x * h));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(y * h), 0, (float)Math.Cos(y * h));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(z * h), (float)Math.Cos(z * h));
			return qy * qx * qz;
		}
		public Vector3 eulerAngles
		{
			get
			{
				double n = Math.Sqrt(x * x + y * y + z * z + w * w);
				if (n < 1e-9) return Vector3.zero;
				double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
				double r12 = 2 * (qy * qz - qw * qx), r02 = 2 * (qx * qz + qw * qy), r22 = 1 - 2 * (qx * qx + qy * qy);
				double r10 = 2 * (qx * qy + qw * qz), r11 = 1 - 2 * (qx * qx + qz * qz);
				double d = 180 / Math.PI;
				return new Vector3(Wrap(Math.Asin(Math.Clamp(-r12, -1, 1)) * d), Wrap(Math.Atan2(r02, r22) * d), Wrap(Math.Atan2(r10, r11) * d));
			}
		}
		static float Wrap(double a) { a %= 360; return (float)(a < 0 ? a + 360 : a); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with a fixed 0, so each run repeats the same sequence, unlike Unity, which seeds
		/// randomly at startup.
		/// </summary>
		static System.Random sRandom = new System.Random(0);
		internal static void Reseed() { sRandom = new System.Random(0); }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned, while Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.sTime; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	// The log goes to standard error, as Unity's goes to its log file and not to the screen.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Errors come out as plain log lines, whereas Unity marks them as errors.
		/// </summary>
		public static void LogError(object message) { Log(message); }
	}

	public static class Gizmos
	{
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class Screen
	{
		public static bool fullScreen { get; set; }
	}

	public static class Application
	{
		static readonly Dictionary<string, Action> sLevels = new Dictionary<string, Action>();
		internal static string sPendingLevel;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool quitRequested { get; internal set; }

		public static void RegisterLevel(string name, Action build) { sLevels[name] = build; }
		public static void Quit() { quitRequested = true; }

		// Called from a script during a frame the load happens at the end of that frame, as in Unity.
		public static void LoadLevel(string name)
		{
			if (!sLevels.ContainsKey(name)) throw new ArgumentException("Level '" + name + "' is not registered");
			if (Engine.sInFrame) sPendingLevel = name;
			else DoLoad(name);
		}

		internal static void DoLoad(string name)
		{
			foreach (GameObject g in Engine.sObjects.ToArray())
				if (g.transform.parent == null && !g.mKeep) Engine.DestroyObject(g);
			loadedLevelName = name;
			Engine.BeginDefer();
			try { sLevels[name](); }
			finally { Engine.EndDefer(); }
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Looks only for .xml or .txt files in a Resources folder beside the program and returns
		/// them as a TextAsset, unlike Unity, which loads any asset type from the built project.
		/// </summary>
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	public struct LayerMask
	{
		/// <summary>
		/// Layer names come from this fixed table, not from the project's layer settings as in
		/// Unity.
		/// </summary>
		static readonly Dictionary<int, string> sNames = new Dictionary<int, string>
		{
			{ 0, "Default" }, { 5, "UI" }, { 8, "Menu Button" },
			{ 9, "Window 1" }, { 10, "Window 2" }, { 11, "Window 3" }, { 12, "Window 4" }, { 13, "Window 5" },
		};
		public int value;
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName)
		{
			foreach (var pair in sNames) if (pair.Value == layerName) return pair.Key;
			return -1;
		}
		public static string LayerToName(int layer) { return sNames.TryGetValue(layer, out string n) ? n : ""; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Minus = 45,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Equals = 61,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		RightControl = 305, LeftControl = 306,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sHeld = new HashSet<KeyCode>();
		static readonly bool[] sMouseUp = new bool[3];

		public static Vector3 mousePosition { get; set; }

		// Simulation: what a player did since the last frame, seen by the scripts during the next frame.
		public static void PressKey(KeyCode key) { sDown.Add(key); }
		public static void PressKey(string name) { sDown.Add(Key(name)); }
		public static void HoldKey(KeyCode key, bool held) { if (held) sHeld.Add(key); else sHeld.Remove(key); }
		public static void ClickMouse() { sMouseUp[0] = true; }

		public static bool GetKey(KeyCode key) { return sHeld.Contains(key) || sDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyDown(string name) { return sDown.Contains(Key(name)); }
		public static bool GetMouseButtonUp(int button) { return sMouseUp[button]; }

		static KeyCode Key(string name)
		{
			string n = name.ToLowerInvariant();
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return (KeyCode)n[0];
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return (KeyCode)n[0];
			switch (n)
			{
				case "-": return KeyCode.Minus;
				case "=": return KeyCode.Equals;
				case "space": return KeyCode.Space;
				case "return": case "enter": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "backspace": return KeyCode.Backspace;
				case "tab": return KeyCode.Tab;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		internal static void EndFrame()
		{
			sDown.Clear();
			Array.Clear(sMouseUp);
		}

		internal static void ResetAll()
		{
			EndFrame();
			sHeld.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// No geometry: a ray is taken to hit the object's own position.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			// The ray and distance are ignored and the result is true whenever the collider is
			// enabled, while Unity tests the ray against the collider's shape.
			hitInfo = new RaycastHit { point = transform.position };
			return enabled;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2; } }
	}

	public class MeshCollider : Collider { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		// Blank placeholder art: every pixel is opaque white.
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Color GetPixel(int x, int y) { return Color.white; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture = new Texture2D(1, 1);
	}

	public class Renderer : Component
	{
		Material mMaterial;
		public Material material { get { return mMaterial ??= new Material(); } }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					// Falls back to the first enabled camera of any tag, where Unity gives null
					// when no enabled camera is tagged MainCamera.
					first ??= c;
				}
				return first;
			}
		}
		/// <summary>
		/// Ignores the position and gives an empty ray, unlike Unity, which casts one through that
		/// screen point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Sets isPlaying and nothing clears it, while in Unity it turns false once a non-looping
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's typed commands: click, type, key, wait, show, quit. Execute runs one and returns
/// what it prints.
/// </summary>
public static class Commands
{
	public const string Help = "Commands: click <object path>, click (the empty screen), type <text>, key <key>, wait <seconds>, show, quit";

	public static string Execute(string line)
	{
		line = (line ?? "").Trim();
		int space = line.IndexOf(' ');
		string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (verb)
		{
			case "click": return Click(arg);
			case "type": return Type(arg);
			case "key": return Key(arg);
			case "wait": return Wait(arg);
			case "show": return Show();
			case "quit": return "Bye.";
			case "help": return Help;
			default: return "Unknown command '" + line + "'. " + Help;
		}
	}

	/// <summary>Clicks the object at path (or the empty screen when no path), then lets half a second pass.</summary>
	static string Click(string path)
	{
		if (path.Length == 0)
		{
			Input.ClickMouse();
			Engine.Wait(0.5f);
			return "clicked the screen";
		}
		GameObject go = Find(path);
		if (go == null)
			return "nothing called '" + path + "' is on screen (type show to list what is)";
		string full = SceneKit.PathOf(go);
		if (!UICamera.Click(go))
			return "'" + full + "' is not clickable now" + WhyNot(go);
		Engine.Wait(0.5f);
		return "clicked " + full;
	}

	static string Type(string text)
	{
		if (!UICamera.Type(text))
			return "no text field is selected";
		Engine.Frame();
		return "typed \"" + text + "\"";
	}

	/// <summary>Presses a key for one frame: a letter, a digit, "-", "=", a key name (Escape, Return...), or ctrl+key.</summary>
	static string Key(string key)
	{
		if (key.Length == 0)
			return "key what? (e.g. key a, key 1, key Escape, key ctrl+a)";
		bool ctrl = key.StartsWith("ctrl+", StringComparison.OrdinalIgnoreCase) && key.Length > 5;
		string name = ctrl ? key.Substring(5) : key;
		KeyCode code;
		if (name.Length == 1)
			Input.PressKey(name.ToLowerInvariant());
		else if (!char.IsDigit(name[0]) && Enum.TryParse(name, true, out code))
			Input.PressKey(code);
		else
			return "no key called '" + name + "'";
		if (ctrl)
			Input.HoldKey(KeyCode.LeftControl, true);
		Engine.Frame();
		if (ctrl)
			Input.HoldKey(KeyCode.LeftControl, false);
		return "pressed " + key;
	}

	static string Wait(string seconds)
	{
		float s;
		if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0)
			return "wait how long? (seconds, e.g. wait 2.5)";
		Engine.Wait(s);
		return "waited " + s.ToString(CultureInfo.InvariantCulture) + " s";
	}

	/// <summary>What is on screen: labels with their text, sprites by name (fully faded ones left out), and what takes clicks.</summary>
	public static string Show()
	{
		StringBuilder labels = new StringBuilder(), sprites = new StringBuilder(), clicks = new StringBuilder();
		foreach (GameObject go in ActiveObjects())
		{
			string path = SceneKit.PathOf(go);
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && label.alpha > 0.01f)
				labels.AppendLine("  " + path + " \"" + label.text + "\"");
			tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
			if (mesh != null && mesh.enabled)
				labels.AppendLine("  " + path + " \"" + mesh.text + "\"");
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && sprite.alpha > 0.01f)
				sprites.AppendLine("  " + path + (sprite.spriteName == go.name ? "" : " [" + sprite.spriteName + "]"));
			tk2dSprite tk = go.GetComponent<tk2dSprite>();
			if (tk != null && tk.enabled)
			{
				tk2dAnimatedSprite anim = tk as tk2dAnimatedSprite;
				sprites.AppendLine("  " + path + (anim != null && anim.CurrentClip != null ? " (" + anim.CurrentClip.name + ")" : ""));
			}
			UICheckbox box = go.GetComponent<UICheckbox>();
			if (IsClickable(go))
				clicks.AppendLine("  " + path + (box != null ? (box.isChecked ? " [x]" : " [ ]") : ""));
		}
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("Scene " + Application.loadedLevelName + ", window " + JVars.pActiveWindow);
		sb.Append("Labels:\n").Append(labels);
		sb.Append("Sprites:\n").Append(sprites);
		sb.Append("Clickable:\n").Append(clicks);
		return sb.ToString().TrimEnd();
	}

	/// <summary>Active, collider on and enabled, layer taking clicks from the event camera.</summary>
	public static bool IsClickable(GameObject go)
	{
		if (!go.activeInHierarchy)
			return false;
		Collider col = go.GetComponent<Collider>();
		return col != null && col.enabled && LayerTakesClicks(go.layer);
	}

	static bool LayerTakesClicks(int layer)
	{
		bool any = false;
		foreach (GameObject go in ActiveObjects())
		{
			UICamera cam = go.GetComponent<UICamera>();
			if (cam == null || !cam.enabled)
				continue;
			any = true;
			if ((cam.eventReceiverMask.value & (1 << layer)) != 0)
				return true;
		}
		return !any;
	}

	static string WhyNot(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled)
			return " (it is switched off)";
		if (!LayerTakesClicks(go.layer))
			return " (it is on layer '" + LayerMask.LayerToName(go.layer) + "', behind the open window)";
		return "";
	}

	/// <summary>
	/// The active object at path: GameObject.Find first, else an active object whose full path
	/// is path or ends with "/" + path.
	/// </summary>
	public static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go != null && go.activeInHierarchy)
			return go;
		GameObject suffix = null;
		foreach (GameObject o in ActiveObjects())
		{
			string full = SceneKit.PathOf(o);
			if (full == path)
				return o;
			if (suffix == null && full.EndsWith("/" + path, StringComparison.Ordinal))
				suffix = o;
		}
		return suffix;
	}

	/// <summary>Every object active in the hierarchy, roots in creation order, each tree depth first.</summary>
	static IEnumerable<GameObject> ActiveObjects()
	{
		List<GameObject> result = new List<GameObject>();
		foreach (GameObject root in Roots())
			foreach (GameObject go in SceneKit.Tree(root))
				if (go.activeInHierarchy)
					result.Add(go);
		return result;
	}

	static IEnumerable<GameObject> Roots()
	{
		List<GameObject> roots = new List<GameObject>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			GameObject go = (GameObject)o;
			if (go.transform.parent == null)
				roots.Add(go);
		}
		return roots;
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers that build a scene's object graph the way the editor would have laid it out: named
/// objects under parents, on layers, with NGUI widgets and buttons wired to the scripts' methods.
/// Missing art is a blank placeholder: a sprite is just its name.
/// </summary>
public static class SceneKit
{
	/// <summary>The layer number of a layer name ("Default", "UI", "Menu Button", "Window 1".."Window 5").</summary>
	public static int Layer(string layerName)
	{
		return LayerMask.NameToLayer(layerName);
	}

	/// <summary>
	/// A new object called name under parent (a root when parent is null), on the named layer
	/// (the parent's layer when layer is null, as NGUI does for added children), with the given
	/// components added in order.
	/// </summary>
	public static GameObject Make(string name, GameObject parent, string layer, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		if (layer != null)
			go.layer = Layer(layer);
		else if (parent != null)
			go.layer = parent.layer;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	public static GameObject Make(string name, GameObject parent = null)
	{
		return Make(name, parent, null);
	}

	/// <summary>The component of type T on go, added when it is not there yet.</summary>
	public static T Get<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		if (c == null)
			c = go.AddComponent<T>();
		return c;
	}

	/// <summary>Sets the local position and returns the object.</summary>
	public static GameObject At(GameObject go, float x, float y, float z = 0)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Puts go on the named layer and returns it.</summary>
	public static GameObject OnLayer(GameObject go, string layer)
	{
		go.layer = Layer(layer);
		return go;
	}

	/// <summary>Deactivates the object (as saved inactive in the scene) and returns it.</summary>
	public static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>An NGUI label showing text.</summary>
	public static GameObject Label(GameObject parent, string name, string text)
	{
		GameObject go = Make(name, parent);
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;
		return go;
	}

	/// <summary>An NGUI label whose text JLocalize sets from the strings table at Start.</summary>
	public static GameObject LocalLabel(GameObject parent, string name, string stringID)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>();
		JLocalize loc = go.AddComponent<JLocalize>();
		loc.pStringID = stringID;
		return go;
	}

	/// <summary>An NGUI sprite; its art is only its sprite name.</summary>
	public static GameObject Sprite(GameObject parent, string name, string spriteName = null)
	{
		GameObject go = Make(name, parent);
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName ?? name;
		return go;
	}

	/// <summary>A 2D Toolkit sprite (scene art outside the NGUI panels).</summary>
	public static GameObject TkSprite(GameObject parent, string name)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<tk2dSprite>();
		return go;
	}

	/// <summary>Gives go a box collider so NGUI's camera can deliver clicks to it.</summary>
	public static GameObject Clickable(GameObject go)
	{
		Get<BoxCollider>(go);
		return go;
	}

	/// <summary>
	/// A button: box collider and UIButtonMessage sending function to target on click (to the
	/// button itself when target is null), with a child "Label" when text is given.
	/// </summary>
	public static GameObject Button(GameObject parent, string name, GameObject target, string function, string text = null)
	{
		GameObject go = Make(name, parent);
		Clickable(go);
		Wire(go, target, function);
		if (text != null)
			Label(go, "Label", text);
		return go;
	}

	/// <summary>Adds a UIButtonMessage to go: a click sends function to target (go itself when null).</summary>
	public static UIButtonMessage Wire(GameObject go, GameObject target, string function)
	{
		UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
		msg.target = target ?? go;
		msg.functionName = function;
		return msg;
	}

	/// <summary>A button with JMessageOnClick: a click sends function(param) to target.</summary>
	public static GameObject ParamButton(GameObject parent, string name, GameObject target, string function, int param, string text = null)
	{
		GameObject go = Make(name, parent);
		Clickable(go);
		JMessageOnClick m = go.AddComponent<JMessageOnClick>();
		m.targetObject = target;
		m.functionName = function;
		m.param = param;
		if (text != null)
			Label(go, "Label", text);
		return go;
	}

	/// <summary>
	/// A button with PassClickInt: a click calls its Click (through UIButtonMessage), which sends
	/// function(value) to target.
	/// </summary>
	public static GameObject IntButton(GameObject parent, string name, GameObject target, string function, int value, string text = null)
	{
		GameObject go = Make(name, parent);
		Clickable(go);
		PassClickInt p = go.AddComponent<PassClickInt>();
		p.pOnCompleteTarget = target;
		p.pOnComplete = function;
		p.pValue = value;
		Wire(go, go, "Click");
		if (text != null)
			Label(go, "Label", text);
		return go;
	}

	/// <summary>An NGUI checkbox: a click flips it and sends function to receiver.</summary>
	public static GameObject Checkbox(GameObject parent, string name, GameObject receiver, string function, string text = null)
	{
		GameObject go = Make(name, parent);
		Clickable(go);
		UICheckbox box = go.AddComponent<UICheckbox>();
		box.eventReceiver = receiver;
		box.functionName = function;
		if (text != null)
			Label(go, "Label", text);
		return go;
	}

	/// <summary>An NGUI text input showing its text on the child "Label".</summary>
	public static GameObject Input(GameObject parent, string name)
	{
		GameObject go = Make(name, parent);
		Clickable(go);
		GameObject labelObject = Label(go, "Label", "");
		UIInput input = go.AddComponent<UIInput>();
		input.label = labelObject.GetComponent<UILabel>();
		return go;
	}

	/// <summary>
	/// A JTimer on go as the editor sets one up: it counts while window is active and then calls
	/// callback on go (again and again when loop).
	/// </summary>
	public static JTimer Timer(GameObject go, float totalTime, int window, string callback, bool loop)
	{
		JTimer timer = go.AddComponent<JTimer>();
		timer.pTotalTime = totalTime;
		timer.pActiveWindow = window;
		timer.pActiveWindowHolder = window;
		timer.pCallbackObject = go;
		timer.pCallbackFunction = callback;
		timer.pLoop = loop;
		return timer;
	}

	/// <summary>
	/// The NGUI event camera: a root object called name whose UICamera passes clicks to the
	/// listed layers (the scripts narrow it with RenlaTia.ChangeActiveWindow).
	/// </summary>
	public static GameObject UICam(string name, params string[] layers)
	{
		GameObject go = Make(name, null, "UI");
		go.AddComponent<Camera>();
		UICamera cam = go.AddComponent<UICamera>();
		int[] ids = new int[layers.Length];
		for (int i = 0; i < layers.Length; i++)
			ids[i] = Layer(layers[i]);
		cam.eventReceiverMask = LayerMaskHelper.OnlyIncluding(ids);
		return go;
	}

	/// <summary>The object's path from its root, names joined by "/" (what GameObject.Find and the click command take).</summary>
	public static string PathOf(GameObject go)
	{
		string path = go.name;
		Transform t = go.transform.parent;
		while (t != null)
		{
			path = t.gameObject.name + "/" + path;
			t = t.parent;
		}
		return path;
	}

	/// <summary>Every child object of go, depth first, go first.</summary>
	public static IEnumerable<GameObject> Tree(GameObject go)
	{
		yield return go;
		foreach (Transform c in go.transform)
			foreach (GameObject d in Tree(c.gameObject))
				yield return d;
	}
}

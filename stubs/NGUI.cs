// Stand-in for the NGUI user-interface plug-in: only the members the scripts call, plus the harness's click and typing entry points.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIFilledSprite : UISprite
{
	private float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>Size in the label's local units: half a unit per character, one line high.</summary>
	public Vector2 relativeSize
	{
		get { return new Vector2(mText.Length * 0.5f, 1f); }
	}
}

public class UISlider : MonoBehaviour
{
	private float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	public void ForceUpdate() { }
}

public class UIInput : MonoBehaviour
{
	static UIInput sSelected;

	public UILabel label;

	public string text
	{
		set { if (label != null) label.text = value; }
	}

	/// <summary>Only one input is selected at a time; selecting one unselects the others.</summary>
	public bool selected
	{
		set
		{
			if (value) sSelected = this;
			else if (sSelected == this) sSelected = null;
		}
	}

	internal static UIInput current
	{
		get { return sSelected != null && sSelected.gameObject.activeInHierarchy ? sSelected : null; }
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	public virtual void OnClick()
	{
		if (!enabled) return;
		isChecked = !isChecked;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButton : MonoBehaviour
{
	/// <summary>Drives the object's collider, so a disabled button gets no clicks.</summary>
	public bool isEnabled
	{
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public virtual void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> sCameras = new List<UICamera>();

	public LayerMask eventReceiverMask = -1;

	public UICamera()
	{
		sCameras.Add(this);
	}

	/// <summary>
	/// Delivers a click the way the event camera does: only to an object active in the hierarchy
	/// whose collider (if any) is enabled and whose layer is in an active camera's mask.
	/// </summary>
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		sCameras.RemoveAll(c => c == null);
		bool any = false, pass = false;
		foreach (UICamera cam in sCameras)
		{
			if (!cam.enabled || !cam.gameObject.activeInHierarchy) continue;
			any = true;
			if ((cam.eventReceiverMask.value & (1 << go.layer)) != 0) pass = true;
		}
		if (any && !pass) return false;
		Input.ClickMouse();
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>Sets the text of the selected input; false when none is selected.</summary>
	public static bool Type(string text)
	{
		UIInput input = UIInput.current;
		if (input == null) return false;
		input.text = text;
		return true;
	}
}

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	private float mFactor;
	private bool mDone;

	public float alpha
	{
		get
		{
			UIWidget w = GetComponentInChildren<UIWidget>();
			return w != null ? w.alpha : 1f;
		}
		set
		{
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.alpha = value;
		}
	}

	/// <summary>Fades the object's widgets from their current alpha to the given one.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = go.GetComponent<TweenAlpha>();
		if (comp == null) comp = go.AddComponent<TweenAlpha>();
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDone = false;
		comp.enabled = true;
		if (duration <= 0f)
		{
			comp.alpha = alpha;
			comp.mDone = true;
			comp.enabled = false;
		}
		return comp;
	}

	public virtual void Update()
	{
		// Enabled again after finishing: play once more from the start.
		if (mDone) { mDone = false; mFactor = 0f; }
		mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
		if (mFactor >= 0.9999f) mFactor = 1f;
		alpha = Mathf.Lerp(from, to, mFactor);
		if (mFactor >= 1f)
		{
			mDone = true;
			enabled = false;
		}
	}
}

public static class NGUITools
{
	/// <summary>A new empty object under parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent == null) return go;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}

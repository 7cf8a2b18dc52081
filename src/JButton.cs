/*
 * Makes this object a button by attaching a JMouse in Start and passing it the params, window
 * number and matte flag. Either Setup overload can later replace the callback target, method and
 * options. Mouse events switch the tk2d sprite animation, and a click sends the callback message
 * to pCallbackObject.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class JButton : MonoBehaviour
{
	public int pActiveWindow;
	public bool pMatte;
	public GameObject pCallbackObject;
	public string pCallbackFunction;
	public string pParams;

	public void Start ()
	{
		gameObject.AddComponent<JMouse>();
		gameObject.GetComponent<JMouse>().Setup(gameObject, pParams, pActiveWindow, pMatte);
	}
	/// <summary>
	/// Only keys that are present are read, but matte and params reset to false and empty when
	/// absent. Callback fields and window keep their values. Start must already have added JMouse.
	/// </summary>
	public void Setup (Hashtable vars)
	{
		if(vars.Contains("callbackObject")) pCallbackObject = (GameObject)vars["callbackObject"];
		if(vars.Contains("callbackFunction")) pCallbackFunction = (string)vars["callbackFunction"];
		if(vars.Contains("activeWindow")) pActiveWindow = Convert.ToInt32(vars["activeWindow"]);
		if(vars.Contains("matte")) pMatte = Convert.ToBoolean(vars["matte"]); else pMatte = false;
		if(vars.Contains("params")) pParams = (string)vars["params"]; else pParams = string.Empty;
		gameObject.GetComponent<JMouse>().Setup(gameObject, pParams, pActiveWindow, pMatte);
	}
	//Argument in:	Name of the object to find with the callback function (Object), Name of the callback function (String)
	//Argument out:	none
	//Return:	none
	public void Setup (object callbackObject, string callbackFunction, bool matte, int activeWindow)
	{
		pCallbackObject = (GameObject)callbackObject;
		pCallbackFunction = callbackFunction;
		pActiveWindow = activeWindow;
		pMatte = matte;
		gameObject.GetComponent<JMouse>().Setup(gameObject, this, string.Empty, pActiveWindow, pMatte);
	}
	// JMouse reports to these three; each hands on to JMouseEvent.
	public void JOnClick () { JMouseEvent("mouseUp", name); }
	public void JMouseEnter () { JMouseEvent("mouseEnter", name); }
	public void JMouseExit () { JMouseEvent("mouseExit", name); }
	public void JMouseEvent (string @event, string name)
	{
		// Window 0 answers in every window; any other value reacts only while it equals
		// JVars.pActiveWindow, e.g. 2 only while window 2 is active.
		if(pActiveWindow != JVars.pActiveWindow && pActiveWindow != 0) return;
		switch(@event)
		{
			case "mouseEnter":
				GetComponent<tk2dAnimatedSprite>().Play("mouseover");
				break;
			case "mouseExit":
				GetComponent<tk2dAnimatedSprite>().Play("idle");
				break;
			case "mouseUp":
				// Params go along as the message argument only when non-empty.
				if(string.IsNullOrEmpty(pParams)) pCallbackObject.SendMessage(pCallbackFunction); else pCallbackObject.SendMessage(pCallbackFunction, pParams);
				GetComponent<tk2dAnimatedSprite>().Play("idle");
				break;
		}
	}
}

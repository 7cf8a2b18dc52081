/*
 * Process-wide static values shared across scripts: active window, language, a data table, a state
 * object and settings, none serialized.
 */
using System;
using UnityEngine;

[Serializable]
public class JVars : MonoBehaviour
{

	[NonSerialized]
	public static int pActiveWindow = 1;
	[NonSerialized]
	public static string pLanguage = "english";
	[NonSerialized]
	public static System.Collections.Hashtable pData = new System.Collections.Hashtable();
	[NonSerialized]
	public static GameObject pState;
	[NonSerialized]
	public static GameSettings pSettings;

	public JVars()
	{
	}

}

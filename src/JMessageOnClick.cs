/*
 * On click, sends functionName with integer param to targetObject, tolerating a missing receiver.
 */
using System;
using UnityEngine;

[Serializable]
public class JMessageOnClick : MonoBehaviour
{
	public GameObject targetObject;
	public string functionName;
	public int param;

	public void OnClick ()
	{
		targetObject.SendMessage (functionName, param, SendMessageOptions.DontRequireReceiver);
	}
}

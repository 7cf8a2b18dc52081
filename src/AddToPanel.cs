/*
 * When started, adds one new child object under pParent.
 */
using System;
using UnityEngine;

[Serializable]
public class AddToPanel : MonoBehaviour
{
	public GameObject pParent;
	public void Start ()
	{
		NGUITools.AddChild(pParent);
	}
}

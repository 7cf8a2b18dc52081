/*
 * On start, fills this object's UILabel with the string for pStringID.
 */
using System;
using UnityEngine;

[Serializable]
public class JLocalize : MonoBehaviour
{
	public string pStringID;
	public void Start ()
	{
		GetComponent<UILabel>().text = RenlaTia.GetString(pStringID);
	}
}

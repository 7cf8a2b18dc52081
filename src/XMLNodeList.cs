/*
 * A typed array for child node lists; GetObject casts arrays to this type.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class XMLNodeList : UnityScript.Lang.Array
{
	public XMLNodeList()
	{
	}

}

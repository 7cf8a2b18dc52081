/*
 * Reads parsed XML held as nested hashes and lists, using paths such as "a>0>b". A key segment
 * looks up a child, and when that child is an array, the next segment is parsed as an index into
 * it. GetNode, GetNodeList and GetValue cast the result and return null if the type does not
 * match.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class XMLNode : Hash
{

	public XMLNode()
	{
	}

	public virtual XMLNodeList GetNodeList(string path)
	{
		return GetObject(path) as XMLNodeList;
	}

	public virtual XMLNode GetNode(string path)
	{
		return GetObject(path) as XMLNode;
	}

	public virtual string GetValue(string path)
	{
		return GetObject(path) as string;
	}

	[Boo.Lang.DuckTyped()]
	private object GetObject(string path)
	{
		string[] items = path.Split(new char[] {'>'});
		XMLNode node = this;
		XMLNodeList list = null;
		bool isArray = false;
		object result = null;
		int i;
		for (i = 0; i < items.Length; i++)
		{
			if (isArray)
			{
				object o = list[UnityScript.Lang.UnityBuiltins.parseInt(items[i])];
				node = ((XMLNode) o);
				result = o;
				isArray = false;
			}
			else
			{
				result = node[items[i]];
				if (result is UnityScript.Lang.Array)
				{
					list = ((XMLNodeList) (result as UnityScript.Lang.Array));
					isArray = true;
				}
				else
				{
					// A plain value reached before the last segment stops the walk and is
					// returned, and the path reached so far is logged.
					if (i != items.Length - 1)
					{
						string pathReached = string.Empty;
						int i2;
						for (i2 = 0; i2 <= i; i2++)
						{
							pathReached = pathReached + ">" + items[i2];
						}
						Debug.Log("xml path search truncated. Wanted: " + path + " got: " + pathReached);
					}
					return result;
				}
			}
		}
		// This is reached when the last segment is either an index, which returns that node, or a
		// key holding an array, which returns the list.
		return isArray ? (object) list : node;
	}
}

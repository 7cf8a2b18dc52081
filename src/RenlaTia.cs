/*
 * Static helpers for UI and game objects: recursive activation, window switching for NGUI input,
 * 2D positioning and interpolation, text and alpha setters, and loading spreadsheet XML into
 * JVars.pData. XMLToData must fill a database before GetString or GetData read it. GetString
 * expects a "strings" table with one column per JVars.pLanguage value.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class RenlaTia : MonoBehaviour
{
	/// <summary>
	/// Recurses depth first, so every descendant becomes active, not only direct children.
	/// </summary>
	public static void ActivateAll (GameObject parent)
	{
		parent.SetActive(true);
		foreach (Transform c in parent.transform)
		{
			c.gameObject.SetActive(true);
			ActivateAll(c.gameObject);
		}
	}
	/// <summary>
	/// The parent is switched on while its subtree is switched off, then switched off itself,
	/// leaving the whole tree inactive.
	/// </summary>
	public static void DeactivateAll (GameObject parent)
	{
		parent.SetActive(true);
		foreach (Transform c in parent.transform)
		{
			c.gameObject.SetActive(false);
			DeactivateAll(c.gameObject);
		}
		parent.SetActive(false);
	}
	/// <summary>
	/// Returns minus half the label's scaled width, e.g. relative width 4 at scale 10 gives -20.
	/// </summary>
	public static float TextCenterOffset (GameObject labelObject)
	{
		//No idea why it has to be divided by 2, but it does.
		return 0 - (labelObject.GetComponent<UILabel>().relativeSize.x * labelObject.transform.localScale.x / 2);
	}

	public static void AddMeshCollider(GameObject @object)
	{
		// As a trigger, the collider reports overlaps without physical collisions.
		MeshCollider newCollider = (MeshCollider)@object.AddComponent("MeshCollider");
		newCollider.isTrigger = true;
	}

	/// <summary>
	/// Stores the window and sets the named camera's event receiver mask from layers "Window N" and
	/// "Menu Button", e.g. "Window 3" for window 3.
	/// </summary>
	public static void ChangeActiveWindow(int window, string cameraName)
	{
		JVars.pActiveWindow = window;
		//setup UI EventSystem:
		UICamera uiEvent = GameObject.Find(cameraName).GetComponent<UICamera>();
		uiEvent.eventReceiverMask = LayerMaskHelper.OnlyIncluding(new int[] { LayerMask.NameToLayer("Window " + window), LayerMask.NameToLayer("Menu Button") });
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		JObject jObject = target.GetComponent<JObject>();
		if (!jObject.pPaused)
		{
		}
	}

	public static Vector2 MidPoint2 (Vector2 p1, Vector2 p2, float percent)
	{
		// Linear interpolation: 0 gives p1, 1 gives p2, e.g. (0,0) to (10,20) at 0.25 gives
		// (2.5,5).
		if(percent == 0) return p1;
		else return new Vector2(p2.x*percent + p1.x*(1-percent), p2.y*percent + p1.y*(1-percent));
	}

	public static void Loc2 (GameObject theSprite, Vector2 theLoc)
	{
		// Keeps the current z, so only x and y change.
		theSprite.transform.position = new Vector3(theLoc.x, theLoc.y, theSprite.transform.position.z);
	}

	/// <summary>
	/// Returns 1 or 0 rather than bool, using object equality.
	/// </summary>
	public static int Contains(Array array, string needle)
	{
		foreach(object item in array)
		{
			if(Equals(needle, item))
			{
				return 1;
			}
		}
		return 0;
	}
	public static int Contains(Array array, int needle)
	{
		foreach(object item in array)
		{
			// A boxed int equals only Int32 elements, so 3.0f or "3" does not match 3.
			if(Equals(needle, item))
			{
				return 1;
			}
		}
		return 0;
	}

	public static int ObjectToInt(object theObject)
	{
		return UnityBuiltins.parseInt(theObject.ToString());
	}

	public static void Loc3 (GameObject theSprite, Vector3 theLoc)
	{
		theSprite.transform.position = new Vector3(theLoc.x, theLoc.y, theLoc.z);
	}

	public static Vector2 Position2 (GameObject go)
	{
		return new Vector2(go.transform.position.x,go.transform.position.y);
	}

	/// <summary>
	/// E.g. 100 units at 25 per second gives 4; a zero rate gives infinity or NaN, not an
	/// exception.
	/// </summary>
	public static float TotalTime (float ratePerSecond, float distance)
	{
		return distance / ratePerSecond;
	}

	public static void SetText (GameObject theObject, string theText)
	{
		tk2dTextMesh output;
		output = theObject.GetComponent<tk2dTextMesh>();
		output.text = theText;
		// Commit rebuilds the tk2d mesh so the new text shows.
		output.Commit();
	}

	public static void SetAlpha (GameObject theObject, float alpha)
	{
		// Reading material gives the renderer its own material instance, so only this object
		// changes.
		Color theColor = theObject.GetComponent<Renderer>().material.color;
		theColor.a = alpha;
		theObject.GetComponent<Renderer>().material.color = theColor;
		print("should be changing");
	}

	/// <summary>
	/// Parsed nodes keep children as lists under their tag; this takes the first entry and throws
	/// if the tag is absent.
	/// </summary>
	private static Hashtable FirstChild (Hashtable node, string name)
	{
		return (Hashtable)((IList)node[name])[0];
	}

	/// <summary>
	/// The first row supplies headers; each later row is stored under its first cell's text as
	/// header-to-text pairs, e.g. row hello,Hello,Bonjour under headers id,en,fr gives
	/// table["hello"]["fr"] = "Bonjour".
	/// </summary>
	public static void XMLToData (string fileName, string fieldName)
	{
		TextAsset xmlFile = (TextAsset)Resources.Load(fileName);
		XMLParser parser = new XMLParser();
		XMLNode rootNode = parser.Parse(xmlFile.text);
		Hashtable table = new Hashtable();
		Array keys = new Array();
		IList rows;
		object cellText;
		Hashtable workbook = FirstChild(rootNode, "Workbook");
		// Accepts worksheets with or without the ss prefix.
		if(workbook.Contains("ss:Worksheet")) rows = (IList)FirstChild(FirstChild(workbook, "ss:Worksheet"), "Table")["Row"];
		else rows = (IList)FirstChild(FirstChild(workbook, "Worksheet"), "Table")["Row"];
		string rowKey = null;
		int rowIndex = 0;
		int column = 0;
		foreach(Hashtable row in rows)
		{
			if(rowIndex != 0)
			{
				Hashtable firstCell = FirstChild(row, "Cell");
				// The first row whose first cell lacks Data ends the import.
				if(firstCell.Contains("Data"))
				{
					rowKey = (string)FirstChild(firstCell, "Data")["_text"];
					table[rowKey] = new Hashtable();
				}
				else
				{
					break;
				}
			}
			column = 0;
			foreach(Hashtable cell in (IList)row["Cell"])
			{
				// Cells map to headers by position; each cell needs a Data element.
				cellText = FirstChild(cell, "Data")["_text"];
				if(rowIndex == 0) keys.Push(cellText);
				else ((Hashtable)table[rowKey])[keys[column]] = cellText;
				column++;
			}
			rowIndex++;
		}
		JVars.pData[fieldName] = table;
	}

	/// <summary>
	/// Throws if the id or language column is missing.
	/// </summary>
	public static string GetString (string id)
	{
		return ((Hashtable)((Hashtable)JVars.pData["strings"])[id])[JVars.pLanguage].ToString();
	}

	public static string GetData (string database, string id, string field)
	{
		// An unknown id returns null, but an unknown field still throws.
		if(((Hashtable)JVars.pData[database])[id]==null) return null;
		else return ((Hashtable)((Hashtable)JVars.pData[database])[id])[field].ToString();
	}

	public static void PrintArray (Array arr)
	{
		int index = 0;
		foreach(object item in arr)
		{
			print("["+index+"] = "+item.ToString());
			index++;
		}
	}
	//Prints the contents of a hash, skipping nested hashes and arrays.
	public static Hashtable PrintHashtable (object hash)
	{
		Hashtable returnHash = new Hashtable();
		foreach (DictionaryEntry i in (IDictionary)hash)
		{
			object theVal = i.Value;
			object theKey = i.Key;
			string valType = theVal == null ? "Null" : theVal.GetType().ToString();
			if(valType.Substring(valType.Length-2,2) == "[]")
			{
			}
			else
			{
				if(valType == "System.Collections.Hashtable" || valType == "Boo.Lang.Hash" || valType == "XMLNodeList")
				{
					continue;
				}
				if(valType == "System.Boolean" || valType == "System.String" || valType == "System.Int16" || valType == "System.Int32" || valType == "System.Int64" || valType == "System.Single" || valType == "System.Double" || valType == "System.Decimal")
				{
					print("["+theKey+"] => "+theVal);
				}
				else if (valType == "Null")
				{
					print("["+theKey+"] => null");
				}
				else print("["+theKey+"] => "+theVal.ToString());
			}
		}
		return returnHash;
	}

	//Input: Hash, Output: Copy of hash with no references to original's objects. Loops through its own structure and copies anew.
	public static Hashtable DeepCopyHash (object hash)
	{
		Hashtable returnHash = new Hashtable();
		foreach (DictionaryEntry i in (IDictionary)hash)
		{
			object theVal = i.Value;
			object theKey = i.Key;
			// Hashes and arrays recurse; strings, numbers, booleans and other objects are stored
			// as the same references.
			string valType = theVal == null ? "Null" : theVal.GetType().ToString();
			// Typed arrays, whose type name ends in "[]", come back as UnityScript Arrays.
			if(valType == "UnityScript.Lang.Array") returnHash[theKey] = DeepCopyUnityArr(theVal);
			else if(valType.Substring(valType.Length-2,2) == "[]")
			{
				returnHash[theKey] = DeepCopyUnityArr(theVal);
			}
			else if(valType == "System.Collections.Hashtable" || valType == "Boo.Lang.Hash")
			{
				returnHash[theKey] = DeepCopyHash(theVal);
			}
			else if(valType == "System.Boolean" || valType == "System.String" || valType == "System.Int16" || valType == "System.Int32" || valType == "System.Int64" || valType == "System.Single" || valType == "System.Double" || valType == "System.Decimal")
			{
				returnHash[theKey] = theVal;
			}
			else if (valType == "Null")
			{
				returnHash[theKey] = null;
			}
			else returnHash[theKey] = theVal;
		}
		return returnHash;
	}
	//Input: Array, Output: Copy of array with no references to original's objects. Loops through its own structure and copies anew.
	public static UnityScript.Lang.Array DeepCopyUnityArr (object arr)
	{
		// Any IList is accepted; elements follow DeepCopyHash's rules in order.
		IList source = (IList)arr;
		UnityScript.Lang.Array returnArr = new UnityScript.Lang.Array();
		for(int i = 0; i < source.Count; i++)
		{
			string valType = source[i] == null ? "Null" : source[i].GetType().ToString();
			if(valType == "UnityScript.Lang.Array") returnArr.push(DeepCopyUnityArr(source[i]));
			else if(valType.Substring(valType.Length-2,2) == "[]")
			{
				returnArr.push(DeepCopyUnityArr(source[i]));
			}
			else if(valType == "System.Collections.Hashtable" || valType == "Boo.Lang.Hash")
			{
				returnArr.push(DeepCopyHash(source[i]));
			}
			else if(valType == "System.Boolean" || valType == "System.String" || valType == "System.Int16" || valType == "System.Int32" || valType == "System.Int64" || valType == "System.Single" || valType == "System.Double" || valType == "System.Decimal")
			{
				returnArr.push(source[i]);
			}
			else if (valType == "Null")
			{
				returnArr.push(null);
			}
			else returnArr.push(source[i]);
		}
		return returnArr;
	}

	public static void AlignToPixel (GameObject @object)
	{
		Vector3 pos = @object.transform.position;
		// E.g. x 3.7 becomes 4.5; z is kept.
		@object.transform.position = new Vector3(Mathf.Round(pos.x)+0.5f, Mathf.Round(pos.y)+0.5f, pos.z);
	}
}

using System;
using UnityEngine;

/// <summary>
/// The info panel for one employee type, as offered for hire or being named: face, name and the
/// four stats, read from the "employees" data.
/// The scene sets: pFace (UISprite), pName (UILabel), pResearch, pSell, pAdvertise and pMotivate
/// (UILabels showing the stat number). Any of them may be left unset and is then skipped.
/// </summary>
[Serializable()]
public class EmployeeInfo : MonoBehaviour {

	public GameObject       pFace;
	public GameObject       pName;
	public GameObject       pResearch;
	public GameObject       pSell;
	public GameObject       pAdvertise;
	public GameObject       pMotivate;
	
	public virtual void ShowInfo ( int type ){
		ShowInfo(type, "L");
	}
	
	/// <summary>
	/// Size is the face sprite's size suffix, e.g. "S" or "L".
	/// </summary>
	public virtual void ShowInfo ( int type, string size ){
		
		string typeID = type.ToString();
		
		// update the face
		if(pFace!=null)
		{
			((UISprite) pFace.GetComponent(typeof(UISprite))).spriteName = YTBVars.pFaceStrings[type] + " " + size;
			((UISprite) pFace.GetComponent(typeof(UISprite))).MakePixelPerfect();
		}
		
		// the default name of the type, as the hire opportunity and the name prompt show it
		if(pName!=null) ((UILabel) pName.GetComponent(typeof(UILabel))).text = RenlaTia.GetData("employees", typeID, "name");
		
		// the stats a new hire of this type starts with
		if(pResearch!=null) ((UILabel) pResearch.GetComponent(typeof(UILabel))).text = RenlaTia.GetData("employees", typeID, "research");
		if(pSell!=null) ((UILabel) pSell.GetComponent(typeof(UILabel))).text = RenlaTia.GetData("employees", typeID, "sell");
		if(pAdvertise!=null) ((UILabel) pAdvertise.GetComponent(typeof(UILabel))).text = RenlaTia.GetData("employees", typeID, "advertise");
		if(pMotivate!=null) ((UILabel) pMotivate.GetComponent(typeof(UILabel))).text = RenlaTia.GetData("employees", typeID, "motivate");
	}
}

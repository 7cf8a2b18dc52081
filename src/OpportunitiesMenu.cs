/*
 * Shows the opportunities menu over a grey panel. Open is ignored while the status is "active".
 * Otherwise it fills the menu through SetMenu, slides it from 100 local units higher over 0.7
 * seconds, saves the active window and sets window 2. It also shows the grey panel one unit
 * further along z than the menu. Close restores the saved window and hides the grey panel unless
 * told to leave it.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using System;

[System.Serializable]
public partial class OpportunitiesMenu : MonoBehaviour {
	
	private GameState pCompGameState;
	private int pPreviousWindow;
	
	private string pStatus;
	
	public GameObject pGreyPanel;
	
	public virtual void Start () {}
	
	public virtual void Open () {		
		
		// A second Open while already open does nothing, so the sound, tween and saved window are
		// not repeated.
		if(pStatus == "active"){ return; }
		
		Sounds.Slide();
		
		pCompGameState = (GameState)GameObject.Find("GameState").GetComponent(typeof(GameState));
		
		SetMenu();
		
		iTween.MoveFrom(
			gameObject,
			new Hashtable{{"y", gameObject.transform.localPosition.y + 100},
			{"time", 0.7f},
			{"isLocal", true}
		});
		
		pPreviousWindow = JVars.pActiveWindow;
		
		RenlaTia.ChangeActiveWindow(2, "Main GUI Camera");
		
		pGreyPanel.SetActive(true);
		float newZ = gameObject.transform.position.z + 1;
		pGreyPanel.transform.position = new Vector3(pGreyPanel.transform.position.x, pGreyPanel.transform.position.y, newZ);
		
		pStatus = "active";
		
	}
	
	public virtual void Close () {
		Close(0);
	}
	
	/// <summary>
	/// leaveGrey 0 hides the grey panel; any other value leaves it showing.
	/// </summary>
	public virtual void Close (int leaveGrey) {
		
		pStatus = "none";
		
		gameObject.SetActive(false);
		RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
		
		if(leaveGrey == 0){ pGreyPanel.SetActive(false); }
		
	}
	
	public virtual void CloseClick () {
		
		// The click does nothing unless the tutorial's Click accepts "closeOpportunities".
		if(!YTBVars.pTutorial.Click("closeOpportunities")){ return; }
		
		Sounds.Click();
		Close();
		
	}
}

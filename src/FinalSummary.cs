/*
 * Plays the end-of-game congratulations screen. Open resets the window by emptying both labels and
 * hiding the paper, tacks and close button, then switches the active window and starts
 * AnimationSequence. That coroutine drops in the board, pops in the paper and tacks, and types two
 * localized strings one character at a time before showing the close button. Close then asks the
 * GameState object to switch to the main state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FinalSummary : MonoBehaviour
{
	public GameObject pGreyPanel;
	int pPreviousWindow;
	public GameObject pLabelCongrats;
	public GameObject pLabelSummary;
	public GameObject pCloseButton;
	public GameObject pTackRed;
	public GameObject pTackBlue;
	public GameObject pPaper;
	public GameObject pBoard;
	public virtual void Open ()
	{
		RenlaTia.ActivateAll(gameObject);
		pPreviousWindow = JVars.pActiveWindow;
		RenlaTia.ChangeActiveWindow(4,"Main GUI Camera");
		RenlaTia.ActivateAll(pGreyPanel);
		// Keeps the panel's x and y but puts it one unit further along z than this window.
		pGreyPanel.transform.position = new Vector3(pGreyPanel.transform.position.x,pGreyPanel.transform.position.y,transform.position.z+1); 
		((UILabel)pLabelSummary.GetComponent(typeof(UILabel))).text=String.Empty;
		((UILabel)pLabelCongrats.GetComponent(typeof(UILabel))).text=String.Empty;
		pPaper.SetActive(false);
		pCloseButton.SetActive(false);
		pTackRed.SetActive(false);
		pTackBlue.SetActive(false);
		StartCoroutine( AnimationSequence());
	}
	public virtual IEnumerator AnimationSequence ()
	{
		string congratsText = RenlaTia.GetString("congratulations");
		yield return null;
		pBoard.SetActive(true);
		Sounds.WantedStart();
		// MoveFrom starts the board 100 units above this object's y and slides it back over one
		// second. The half-second wait lets the paper appear while the board is still moving.
		iTween.MoveFrom( pBoard ,new Hashtable{{"y", (gameObject.transform.position.y+100)} ,{"time", 1}});		
		yield return new WaitForSeconds(.5f);
		
		
		pPaper.SetActive(true);
		// The paper starts at twice its x and y scale and shrinks to its set size in 0.3 s.
		iTween.ScaleFrom( pPaper ,new Hashtable{{"scale", new Vector3(pPaper.transform.localScale.x*2, pPaper.transform.localScale.y*2,1)} ,{"time",.3f} ,{"easetype","linear"}});		
		yield return new WaitForSeconds(.3f);
		
		
		iTween.PunchScale (gameObject,new Vector3(0.1f,0.1f,0f), 0.2f);
		
		yield return new WaitForSeconds(.4f);
		
		pTackRed.SetActive(true);
// The tack starts 1.1 times wider and 1.5 times taller, then settles over 0.2 s.
iTween.ScaleFrom( pTackRed ,new Hashtable{{"scale", new Vector3(pTackRed.transform.localScale.x*1.1f, pTackRed.transform.localScale.y*1.5f,1)} ,{"time",.2f} ,{"easetype","linear"}});		
		yield return new WaitForSeconds(.2f);
		
		pTackBlue.SetActive(true);
iTween.ScaleFrom( pTackBlue ,new Hashtable{{"scale", new Vector3(pTackBlue.transform.localScale.x*1.1f, pTackBlue.transform.localScale.y*1.5f,1)} ,{"time",.2f} ,{"easetype","linear"}});		

		
		yield return new WaitForSeconds(.5f);
		
		pLabelCongrats.SetActive(true);
		((UILabel)pLabelCongrats.GetComponent(typeof(UILabel))).text = congratsText;
		// The offset is measured while the label holds the full text, so the finished string is
		// centred. Typing then grows from that fixed position.
		var offset = RenlaTia.TextCenterOffset(pLabelCongrats);
		Vector3 congratsPosition = pLabelCongrats.transform.localPosition;
		congratsPosition.x = offset;
		pLabelCongrats.transform.localPosition = congratsPosition;
		((UILabel)pLabelCongrats.GetComponent(typeof(UILabel))).text = String.Empty;
		
		// Each pass appends the character at index label-length, so the label must start empty
		// (cleared above) for its length to count the characters typed so far.
		while(((UILabel)pLabelCongrats.GetComponent(typeof(UILabel))).text.Length < congratsText.Length )
		{
		
			Sounds.WantedType();
			((UILabel)pLabelCongrats.GetComponent(typeof(UILabel))).text+=	(congratsText)[((UILabel)pLabelCongrats.GetComponent(typeof(UILabel))).text.Length];
			yield return new WaitForSeconds(.2f);
			
		}	
		yield return new WaitForSeconds(1f);
		
		string summaryText = RenlaTia.GetString("finalSummary");
		pLabelSummary.SetActive(true);
		
		// This loop relies on Open having emptied the label. At 0.04 s per character, a
		// 300-character summary takes about 12 s.
		while(((UILabel)pLabelSummary.GetComponent(typeof(UILabel))).text.Length < summaryText.Length )
		{
			// The typing sound starts only with the first character and runs until StopTyping. The
			// congratulations loop instead plays a sound for each character.
			if(((UILabel)pLabelSummary.GetComponent(typeof(UILabel))).text.Length == 0)
			Sounds.Typing();
			((UILabel)pLabelSummary.GetComponent(typeof(UILabel))).text+=	(summaryText)[((UILabel)pLabelSummary.GetComponent(typeof(UILabel))).text.Length];
			yield return new WaitForSeconds(.04f);
		}		
		Sounds.StopTyping();
		yield return new WaitForSeconds(1f);
		
		// The close button was hidden in Open and appears only after both texts are fully typed.
		RenlaTia.ActivateAll(pCloseButton);
		
	}
	public virtual void Close ()
	{
		Sounds.Click();
		StartCoroutine( ((GameState)GameObject.Find("GameState").GetComponent(typeof(GameState))).SwitchState("MainState"));
	}
	public virtual void Main ()
	{
	}
}

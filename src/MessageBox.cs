/*
 * Queues messages as hashtables and shows them one at a time in a sliding panel with one or two
 * buttons. Open slides the panel in and records the active window. SetMessage then shifts the next
 * message into pCurrentMessage, fills the title, text and button labels, and sets window 4. A
 * button click closes or advances the box, then sends the message's named function to its target
 * GameObject. Close shows the next queued message if one remains. Only when the queue is empty
 * does it hide the box and restore the earlier window.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

[System.Serializable]
public class MessageBox : MonoBehaviour {
	
	/// <summary>
	/// First-in, first-out queue: AddMessage appends to the end and SetMessage removes from the
	/// front with Shift.
	/// </summary>
	private UnityScript.Lang.Array pMessages = new UnityScript.Lang.Array();
	private Hashtable pCurrentMessage;
	
	public GameObject pTitle;
	public GameObject pMessage;
	
	public GameObject pButtonGreen;
	public GameObject pButtonGreenLabel;
	public GameObject pButtonGrey;
	public GameObject pButtonGreyLabel;
	public GameObject pButtonRed;
	public GameObject pButtonRedLabel;
	
	public GameObject pGreyPanel;
	
	private int pPreviousWindow;
	
	public bool pActive = false;
	
	public virtual void Start () {
	
	}
	
	public virtual void Open () {
		
		Sounds.Slide();
		
		RenlaTia.ActivateAll(gameObject);
		
		// Captured before SetMessage switches to window 4, so the last Close can return to this
		// window.
		pPreviousWindow = JVars.pActiveWindow;
		
		SetMessage();
		
		// Resets to the resting position, then MoveFrom animates down from 100 units higher in
		// world y over 0.7 seconds.
		gameObject.transform.localPosition = new Vector3(0, 52, gameObject.transform.localPosition.z);
		
		iTween.MoveFrom(
			gameObject,
			new Hashtable{{"y", gameObject.transform.position.y + 100},
			{"time", 0.7f}
		});
		
		pActive = true;
		
	}
	
	public virtual void AddMessage (Hashtable message) {
		pMessages.Add(message);
	}
	
	public virtual void SetMessage () {
		
		// With an empty queue, the labels and buttons keep whatever the previous message set.
		if(pMessages.length == 0){ return; }

		UILabel compTitle;
		UILabel compMessage;
		
		//Move to the next message
		if(pMessages.length != 0){ pCurrentMessage = (Hashtable)pMessages.Shift(); }
			
		compTitle = (UILabel)pTitle.GetComponent(typeof(UILabel));
		compTitle.text = (string)pCurrentMessage["title"];
		compMessage = (UILabel)pMessage.GetComponent(typeof(UILabel));
		compMessage.text = (string)pCurrentMessage["message"];
		
		//Only one button is active (this is the default if two buttons are not specified
		if(!pCurrentMessage.Contains("button2Text")) {
			pButtonGreen.transform.localPosition = new Vector3(0, pButtonGreen.transform.localPosition.y, pButtonGreen.transform.localPosition.z);
			pButtonGreen.SetActive(true);
			pButtonGrey.SetActive(false);
			pButtonRed.SetActive(false);
			
			// button1Text is read for every layout; button2Text is read only by the two-button
			// layouts.
			pButtonGreenLabel.GetComponent<UILabel>().text = (string)pCurrentMessage["button1Text"];
		}else if(pCurrentMessage.Contains("isGrey")){
			pButtonGrey.transform.localPosition = new Vector3(-80, pButtonGrey.transform.localPosition.y, pButtonGrey.transform.localPosition.z);
			pButtonRed.transform.localPosition = new Vector3(80, pButtonRed.transform.localPosition.y, pButtonRed.transform.localPosition.z);
		
			pButtonGreen.SetActive(false);
			pButtonGrey.SetActive(true);
			pButtonRed.SetActive(true);
			
			pButtonGreyLabel.GetComponent<UILabel>().text = (string)pCurrentMessage["button1Text"];
			pButtonRedLabel.GetComponent<UILabel>().text = (string)pCurrentMessage["button2Text"];
		}else{
			pButtonGreen.transform.localPosition = new Vector3(-80, pButtonGreen.transform.localPosition.y, pButtonGreen.transform.localPosition.z);
			pButtonRed.transform.localPosition = new Vector3(80, pButtonRed.transform.localPosition.y, pButtonRed.transform.localPosition.z);
			
			pButtonGreen.SetActive(true);
			pButtonRed.SetActive(true);
			pButtonGrey.SetActive(false);
			
			pButtonGreenLabel.GetComponent<UILabel>().text = (string)pCurrentMessage["button1Text"];
			pButtonRedLabel.GetComponent<UILabel>().text = (string)pCurrentMessage["button2Text"];
		}
		
		RenlaTia.ChangeActiveWindow(4, "Main GUI Camera");
		
	}
	
	public virtual void Button1Click () {
		// A function value of "none" just closes the box. Otherwise the message is kept in a local
		// first, because Close may shift the next queued message into pCurrentMessage. The send
		// therefore uses the clicked message's own target and function, after the box has closed
		// or moved on.
		if(!"none".Equals(pCurrentMessage["button1Function"])){
			Hashtable message = pCurrentMessage;
			Close();
			((GameObject)message["button1Target"]).SendMessage((string)message["button1Function"]);
		}else{
			Close();
		}
	}
	
	/// <summary>
	/// Same steps as Button1Click, using the button2 keys.
	/// </summary>
	public virtual void Button2Click () {
		if(!"none".Equals(pCurrentMessage["button2Function"])){
			Hashtable message = pCurrentMessage;
			Close();
			((GameObject)message["button2Target"]).SendMessage((string)message["button2Function"]);
		}else{
			Close();
		}
	}
	
	/// <summary>
	/// Each call uses up one message: with two queued behind the current one, the first two calls
	/// show them and the third hides the box.
	/// </summary>
	public virtual void Close(){		
		if(pMessages.length != 0){ SetMessage(); return; }
		
		gameObject.SetActive(false);
		
		// Resets the position so the next Open slides from the same resting place.
		gameObject.transform.localPosition = new Vector3(0, 52, gameObject.transform.localPosition.z);
		
		RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
		
		pActive = false;
	}
}

/*
 * Runs a step-by-step tutorial: it loads a numbered run of items for an id from the "tutorial"
 * data table, then shows each one as a positioned speech bubble with an optional bouncing arrow,
 * as a dialogue box, or as nothing visible. Init loads the items and shows the first; every later
 * step starts only when Click gets a type equal to the current item's click ID, and CloseClick
 * sends "bubbleClose". ShowNextItem and Click share pCurrentID and pCurrentItem. Once every item
 * has been shown, the tutorial goes inactive, hides its UI and sets the completion flag that
 * matches its id.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tutorial : MonoBehaviour {

	public bool pActive;
	public string pStatus;
	TutorialItem[] pTutorialItems;
	int pCurrentID;
	TutorialItem pCurrentItem;
	public string pID;
	public GameObject pArrow;
	public GameObject pBubble;
	public GameObject pMessage;
	public GameObject pDialogue;
	public GameObject pClose;
	
	/// <summary>
	/// Loads the items first, because ShowNextItem reads pTutorialItems and Click reads the
	/// pCurrentItem that ShowNextItem sets.
	/// </summary>
	public virtual void Init ( string id ){
		LoadTutorial(id);
		pCurrentID = 0;
		pActive = true;
		StartCoroutine(ShowNextItem ());
	}
	
	public virtual void LoadTutorial ( string id ){
		pID = id;
		int count = 0;
		// Counts rows from index 0 until the first row with no message. For example, if "tut1-0"
		// and "tut1-1" exist but "tut1-2" does not, there are 2 items, and any rows after a gap
		// are never read.
		while( RenlaTia.GetData ("tutorial", id + "-" + count.ToString (), "message") != null ){
			count++;
		}
		var num = count;
		pTutorialItems = new TutorialItem[num];
		TutorialItem item = null;
		for( int i=0; i<num; i++ ){
			item = new TutorialItem ();
			item.pID = id + "-" + i.ToString ();
			item.pMessage = RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "message" );
			item.pClickID = RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "clickID" );
			print(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "isArrow" ));
			// Only the value 1 turns the arrow on. Any other integer leaves it off.
			if(int.Parse(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "isArrow" )) == 1) item.pIsArrow = true;
			else item.pIsArrow = false;
			item.pBubbleX = float.Parse(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "bubbleX" ));
			item.pBubbleY = float.Parse(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "bubbleY" ));
			item.pArrowX = float.Parse(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "arrowX" ));
			item.pArrowY = float.Parse(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "arrowY" ));
			item.pArrowDir = RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "arrowDir" );
			item.pDelay = float.Parse(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "delay" ));
			item.pActiveWindow = int.Parse(RenlaTia.GetData ("tutorial", id + "-" + i.ToString (), "activeWindow" ));
			pTutorialItems[i] = item;
		}
	}
	
	public virtual IEnumerator ShowNextItem (  ){
		// This equality is reached after the last item's own click, because each item moves
		// pCurrentID one past itself.
		if (pCurrentID == pTutorialItems.Length)
		{
			pActive = false;
			pArrow.SetActive (false);
			pBubble.SetActive (false);
			pMessage.SetActive (false);
			pClose.SetActive (false);
			if(pID == "tut1") YTBVars.pTutorial1Complete = 1;
			else if(pID == "tut2") YTBVars.pTutorial2Complete = 1;
			else if(pID == "tutMorale") YTBVars.pNoticeAngry = 1;
			else if(pID == "tutSell") YTBVars.pNoticeSell = 1;
			
			yield break;
		}
		pCurrentItem = pTutorialItems [ pCurrentID ];
		// Counted as soon as it is taken, so its expected click made during the delay below leads
		// on to the next step.
		pCurrentID++;
		// Hides the visuals but leaves pActive true, so the tutorial waits unseen until a click
		// matches this item's pClickID.
		if (pCurrentItem.pMessage == "none")
		{
			pArrow.SetActive (false);
			pBubble.SetActive (false);
			pMessage.SetActive (false);
			yield break;
		}
		if (pCurrentItem.pClickID == "isDialogue")
		{
			pArrow.SetActive (false);
			pBubble.SetActive (false);
			pMessage.SetActive (false);
			pClose.SetActive (false);
			// Rewrites the expected click, so this step ends when Click("dialogueClose") arrives
			// instead of on the literal "isDialogue".
			pCurrentItem.pClickID = "dialogueClose";
			var dialogueBox = (DialogueBox)pDialogue.GetComponent ( typeof(DialogueBox) );
			var dialogue = new Boo.Lang.Hash();
			dialogue.Add ( "dialogue", pCurrentItem.pMessage );
			dialogue.Add ( "result", "none" );
			dialogue.Add ( "face", 18 );
			dialogue.Add ( "name", "??????" );
			dialogueBox.AddDialogue ( dialogue );
			((DialogueBox)pDialogue.GetComponent (typeof(DialogueBox))).Open ();
			yield break;
		}
		pArrow.SetActive (false);
		pBubble.SetActive (false);
		pMessage.SetActive (false);
		if (pCurrentItem.pDelay != 0)
		{
			yield return new WaitForSeconds (pCurrentItem.pDelay);
		}
		pBubble.SetActive (true);
		pMessage.SetActive (true);
		if (pCurrentItem.pIsArrow)
		{
			pArrow.SetActive (true);
			((BounceBehaviour)pArrow.GetComponent (typeof(BounceBehaviour))).Stop ();
			// Waits one frame at a time until the bounce reports inactive, and only then sets the
			// new position and direction.
			while (((BounceBehaviour)pArrow.GetComponent (typeof(BounceBehaviour))).pActive == true)
			{
				yield return null;
			}
			pArrow.transform.localPosition = new Vector3 (pCurrentItem.pArrowX, pCurrentItem.pArrowY, -5);
			// Any direction other than "down" gets the 180-degree x rotation.
			if (pCurrentItem.pArrowDir == "down")
			{
				Vector3 rotation = pArrow.transform.eulerAngles;
				rotation.x = 0;
				pArrow.transform.eulerAngles = rotation;
				print("down");
			} else {
				Vector3 rotation = pArrow.transform.eulerAngles;
				rotation.x = 180;
				pArrow.transform.eulerAngles = rotation;
				print("up");
			}
			((BounceBehaviour)pArrow.GetComponent (typeof(BounceBehaviour))).pBounceDirection = pCurrentItem.pArrowDir;
			((BounceBehaviour)pArrow.GetComponent (typeof(BounceBehaviour))).Bounce ();
		} else
		{
			pArrow.SetActive (false);
		}
		pBubble.transform.localPosition = new Vector3 (pCurrentItem.pBubbleX, pCurrentItem.pBubbleY, -5);
		// Offsets the label 5 units nearer than the bubble (z - 5) so it draws in front of it.
		pMessage.transform.localPosition = pBubble.transform.localPosition + new Vector3 (0, 0, -5);
		((UILabel)pMessage.GetComponent (typeof(UILabel))).text = pCurrentItem.pMessage;
		if (pCurrentItem.pClickID == "bubbleClose")
		{	
			pClose.SetActive(true);
			// Puts the close button at a fixed (122, 53) offset from the bubble. Its layer name is
			// built from activeWindow, so activeWindow 2 gives the layer "Window 2".
			pClose.transform.localPosition = pBubble.transform.localPosition + new Vector3(122, 53, 0);
			print("Window "+pCurrentItem.pActiveWindow.ToString());
			pClose.layer = LayerMask.NameToLayer("Window "+pCurrentItem.pActiveWindow.ToString());
		} else
		{
			pClose.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns true when no tutorial is running, or when the type matches and the next step starts.
	/// It returns false for a click that doesn't fit the current step.
	/// </summary>
	public virtual bool Click ( string type ){
		if (pActive == false)
		{
			return true;
		}else if (pActive == true && pCurrentItem.pClickID == type)
		{
			StartCoroutine( ShowNextItem () );
			return true;
		}
		return false;
	}
	
	public virtual void CloseClick (  ){
		Click ("bubbleClose");
		Sounds.Click ();
	}
	
	public virtual void Main (  ){
	}
	//class Tutorial ends
}

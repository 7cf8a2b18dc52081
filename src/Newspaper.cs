/*
 * Opens a newspaper panel that spins and grows from 1% to full scale over 0.9 seconds. Its text
 * and image are keyed by "newspaper" plus the GameState level. The close button stays hidden until
 * the scale tween's oncomplete calls ShowCloseButton. Open sets active window 2 and Close sets
 * window 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Newspaper : MonoBehaviour {
	
	public GameObject pCloseButton;
	public GameObject pSubHeader;
	public GameObject pImage;
	
	//Start the newspaper
	public virtual void Open () {
		float time = 0.90f;
		RenlaTia.ActivateAll(gameObject);
		pCloseButton.SetActive(false);
		
		gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		
		// iTween's RotateBy counts in full turns, so z 2 spins the panel twice over the same time
		// as the scaling.
		iTween.RotateBy(
			gameObject, 
			new Hashtable{{"time", time},
			{"z", 2},
			{"easeType", "linear"}}
		);
		
		iTween.ScaleTo(
			gameObject,
			new Hashtable{{"scale", new Vector3(1, 1, 1)},
			{"time", time},
			{"easetype", "linear"},
			{"oncompletetarget", gameObject},
			{"oncomplete", "ShowCloseButton"}}
		);
		
		RenlaTia.ChangeActiveWindow(2, "Main GUI Camera");
		
		// Level 3, for example, gives the text key "newspaper3" and the sprite name "newspaper3".
		pSubHeader.GetComponent<UILabel>().text = RenlaTia.GetString("newspaper" + ((GameState)GameObject.Find("GameState").GetComponent(typeof(GameState))).pLevel);
		
		pImage.GetComponent<UISprite>().spriteName = "newspaper" + ((GameState)GameObject.Find("GameState").GetComponent(typeof(GameState))).pLevel;
		
	}
	
	public virtual void ShowCloseButton () {
		pCloseButton.SetActive(true);
	}
	
	public virtual void Close () {
		gameObject.SetActive(false);
		RenlaTia.ChangeActiveWindow(1, "Main GUI Camera");
	}
}

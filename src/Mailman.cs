/*
 * Runs the mail delivery visit. Deliver sets status "coming" and walks the mailman from the door
 * to desk0Talk. When that walk ends, WalkComplete makes him talk and switches the status to
 * "leaving". The queued dialogue carries Mail, which opens the newspaper, as its callback. Leave
 * walks him back, and the next WalkComplete deactivates him. Deliver must come before Talk,
 * because it fetches the GameState component.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Mailman : MonoBehaviour {
	
	private string pStatus;
	
	private GameState pCompGameState;
	
	public virtual void Start () {}
	
	//Start the Mailman
	public virtual void Deliver () {
		pStatus = "coming";
		//Walk to the desk
		gameObject.GetComponent<Walker>().WalkTo("door", "desk0Talk");
		pCompGameState = (GameState)GameObject.Find("GameState").GetComponent(typeof(GameState));
	}
	
	/// <summary>
	/// The status decides what a finished walk means; any other status makes this do nothing.
	/// </summary>
	public virtual void WalkComplete () {
		
		if(pStatus == "coming"){
			Talk();
			// Set after Talk, so the next completed walk, the one Leave starts, hides the mailman.
			pStatus = "leaving";
		}else if(pStatus == "leaving"){
			gameObject.SetActive(false);
		}
	}
	
	public virtual void Talk () {
		string dialogue = RenlaTia.GetData("dialogue", "mail", "dialogue");
		string result = RenlaTia.GetData("dialogue", "mail", "result");
		
		pCompGameState.pEmployeeCard.GetComponent<EmployeeCard>().Close();
		
		DialogueBox compDialogue = (DialogueBox)pCompGameState.pDialogue.GetComponent(typeof(DialogueBox));
		// The entry names this object and its Mail method under targetObject and targetFunction,
		// together with face 8 and the mailman name.
		compDialogue.AddDialogue(new Hashtable{
			{"dialogue", dialogue},
			{"result", result},
			{"face", 8},
			{"name", RenlaTia.GetString("mailman")},
			{"targetObject", gameObject},
			{"targetFunction", "Mail"}
		});
				
		pCompGameState.pDialogue.GetComponent<DialogueBox>().Open();
		
	}
	
	public virtual void Mail () {
		pCompGameState.pNewspaper.GetComponent<Newspaper>().Open();
	}
	
	
	
	//Go away
	public virtual void Leave () {
		gameObject.GetComponent<Walker>().WalkTo("desk0Talk", "door");
	}
}

/*
 * Bounces an object up and down forever by chaining iTween moves, and can also pop it or hide it.
 */
using UnityEngine;
using System.Collections;

public class Exclamation : MonoBehaviour 
{
	string direction;
	
	public Exclamation () {
		direction = "up";
	}
	
	//start the arrow bouncing
	public virtual void Point (Vector3 startingPoint) {
		direction = "up";
		gameObject.transform.localPosition = startingPoint;
		Switch();
	}
	
	/// <summary>
	/// Each call moves 10 units in the current direction, flips the direction and names itself as
	/// the oncomplete callback. Up moves (easeOutQuad) and down moves (easeOutBounce) therefore
	/// alternate without end.
	/// </summary>
	public virtual void Switch () {
		int yOffset = 0;
		string easeType = null;
		
		if (direction == "up") {
			yOffset = 10;
			direction = "down";
			easeType = "easeOutQuad";
		}else{
			yOffset = -10;
			direction = "up";
			easeType = "easeOutBounce";
		}
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("islocal", true);
		moveArgs.Add("speed", 15);
		moveArgs.Add("easetype", easeType);
		moveArgs.Add("y", gameObject.transform.localPosition.y + yOffset);
		moveArgs.Add("oncompletetarget", gameObject);
		moveArgs.Add("oncomplete", "Switch");
		iTween.MoveTo(gameObject, moveArgs);
	}
	//Pop up small
	public virtual void Show () {
		Hashtable punchArgs = new Hashtable();
		punchArgs.Add("x", 0.7f);
		punchArgs.Add("y", 0.7f);
		punchArgs.Add("time", 1);
		iTween.PunchScale(gameObject, punchArgs);
	}
	//Hide the popup
	public virtual void Hide () {
		// Scale is reset to 1 before deactivating so that a later Show punches from unit size.
		transform.localScale = new Vector3(1, 1, 1);
		gameObject.SetActive(false);
	}
	public virtual void Main () {
	}
}

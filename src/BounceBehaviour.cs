/*
 * Moves its object up and down with iTween until Stop is called. Bounce makes the first move go
 * against pBounceDirection and starts BounceLoop. Each pass flips pDirection, uses a bounce ease
 * for moves toward pBounceDirection and a quad ease for moves away from it, then waits pTime
 * seconds before the next move.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BounceBehaviour : MonoBehaviour
{

	public bool pActive;
	public int pTime;
	public float pDistance;
	public string pBounceDirection;
	private string pDirection;
	private float pMoveTo;
	private string pEaseType;

	public BounceBehaviour()
	{
		pActive = true;
		pTime = 1;
		pDistance = 10;
		pBounceDirection = "down";
	}

	public virtual void Bounce()
	{
		pActive = true;
		if (pBounceDirection == "down")
		{
			pDirection = "up";
		}
		else
		{
			pDirection = "down";
		}
		StartCoroutine_Auto(BounceLoop());
	}

	public virtual System.Collections.IEnumerator BounceLoop()
	{
		while (pActive)
		{
			if (pDirection == "up")
			{
				pMoveTo = pDistance;
				switch (pBounceDirection)
				{
				case "up":
					pEaseType = "easeOutBounce";
					break;
				case "down":
					pEaseType = "easeOutQuad";
					break;
				default:
					pEaseType = "easeOutBounce";
					break;
				}
				pDirection = "down";
			}
			else
			{
				// With pDistance 10, the target is 10 units below the current local y.
				pMoveTo = -1 * pDistance;
				switch (pBounceDirection)
				{
				case "up":
					pEaseType = "easeOutQuad";
					break;
				case "down":
					pEaseType = "easeOutBounce";
					break;
				default:
					pEaseType = "easeOutQuad";
					break;
				}
				pDirection = "up";
			}
			System.Collections.Hashtable lHash = new Boo.Lang.Hash();
			lHash.Add("name", "bounce");
			lHash.Add("islocal", true);
			lHash.Add("time", pTime);
			lHash.Add("easetype", pEaseType);
			// The target comes from the current local y, so each move starts from wherever the
			// previous one ended.
			lHash.Add("y", this.gameObject.transform.localPosition.y + pMoveTo);
			iTween.MoveTo(this.gameObject, lHash);
			yield return new WaitForSeconds(pTime);
		}
	}

	public virtual void Stop()
	{
		// Clearing pActive ends the loop once its current wait finishes, and iTween.Stop halts the
		// move already under way.
		pActive = false;
		iTween.Stop(this.gameObject);
	}

}

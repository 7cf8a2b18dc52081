/*
 * Plays a queue of sprite moves one at a time, using a JTimer as the clock. AddTween appends an
 * entry and starts it only if the queue was empty. StartTween copies the head entry into
 * pCurrentTween and restarts the timer. Each Update turns elapsed time into a fraction and moves,
 * scales or fades the sprite. On completion it snaps the sprite to p2, removes the head via
 * DeleteTween and starts the next entry. Setup must run before AddTween, because it creates the
 * timer.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class JTween : MonoBehaviour
{

	public int pWindow;
	public UnityScript.Lang.Array pTweenList;
	public System.Collections.Hashtable pCurrentTween;
	public JTimer pTimer;

	public JTween()
	{
		pTweenList = new UnityScript.Lang.Array();
		// An empty pCurrentTween means no tween is running, and UpdateTween returns early when its
		// Count is zero.
		pCurrentTween = new Hash();
	}

	public virtual void Setup(int window)
	{
		pWindow = window;
		pTweenList = new UnityScript.Lang.Array();
		pTimer = ((JTimer) this.gameObject.AddComponent(typeof(JTimer)));
		// The timer serves only as a clock: StartTween overwrites its total time, and its callback
		// does nothing.
		pTimer.Setup(100, pWindow, "DoNothing", this);
	}

	public virtual void AddTween(GameObject theSprite, Vector3 p2, float totalTime, Hashtable vars)
	{
		System.Collections.Hashtable newTween = new Hash();
		newTween.Add("theSprite", theSprite);
		newTween.Add("p2", p2);
		newTween.Add("totalTime", totalTime);
		newTween.Add("vars", vars);
		pTweenList.push(newTween);
		// Only a tween added to an empty queue starts here; later ones wait for DeleteTween.
		// Calling Update applies the first step at once.
		if (pTweenList.length == 1)
		{
			StartTween();
			Update();
		}
	}

	private void DeleteTween()
	{
		if (pTweenList.length == 0)
		{
			pCurrentTween.Clear();
		}
		else
		{
			// This drops the finished head. The timer is reset and paused so it stays stopped if
			// the queue is now empty.
			pTweenList.shift();
			((JTimer) pTimer.GetComponent(typeof(JTimer))).Reset();
			((JTimer) pTimer.GetComponent(typeof(JTimer))).Pause();
			if (pTweenList.length > 0)
			{
				pCurrentTween.Clear();
				StartTween();
			}
			else
			{
				pCurrentTween.Clear();
			}
		}
	}

	private void StartTween()
	{
		System.Collections.Hashtable nextTween = (System.Collections.Hashtable) pTweenList[0];
		GameObject theSprite = (GameObject) nextTween["theSprite"];
		// The start point is read when the tween starts, not when it is queued, so it follows from
		// wherever the previous tween left the sprite.
		nextTween["p1"] = theSprite.transform.position;
		Hash currentTween = new Hash();
		currentTween.Add("theSprite", nextTween["theSprite"]);
		currentTween.Add("p1", nextTween["p1"]);
		currentTween.Add("p2", nextTween["p2"]);
		currentTween.Add("totalTime", nextTween["totalTime"]);
		currentTween.Add("vars", nextTween["vars"]);
		System.Collections.Hashtable vars = (System.Collections.Hashtable) currentTween["vars"];
		JTimer lTimer = ((JTimer) pTimer.GetComponent(typeof(JTimer)));
		lTimer.pTotalTime = ((float) currentTween["totalTime"]);
		lTimer.Reset();
		lTimer.Resume();
		if (vars.Contains("swell"))
		{
			// The current x scale becomes the starting point of the swell interpolation.
			vars["swellStart"] = theSprite.transform.localScale.x;
		}
		if (vars.Contains("alpha"))
		{
			tk2dAnimatedSprite sprite = ((tk2dAnimatedSprite) theSprite.GetComponent(typeof(tk2dAnimatedSprite)));
			tk2dSprite sprite2 = ((tk2dSprite) theSprite.GetComponent(typeof(tk2dSprite)));
			// The animated sprite is checked first. Whichever sprite is found is stored under the
			// "tk2dAnimatedSprite" key, and UpdateAlpha reads it as a tk2dSprite.
			if (sprite != null)
			{
				vars["alphaStart"] = sprite.color.a;
				vars["tk2dAnimatedSprite"] = sprite;
			}
			else if (sprite2 != null)
			{
				vars["alphaStart"] = sprite2.color.a;
				vars["tk2dAnimatedSprite"] = sprite2;
			}
		}
		pCurrentTween = currentTween;
	}

	private void UpdateTween()
	{
		System.Collections.Hashtable currentTween = pCurrentTween;
		if (pCurrentTween.Count == 0)
		{
			return;
		}
		float percent = GetPercent();
		System.Collections.Hashtable vars = (System.Collections.Hashtable) currentTween["vars"];
		GameObject theSprite = (GameObject) currentTween["theSprite"];
		if (vars.Contains("alpha"))
		{
			UpdateAlpha(percent);
		}
		if (vars.Contains("swell"))
		{
			UpdateSwell(percent);
		}
		// On completion the position is snapped to p2 with x and y rounded to integers, keeping
		// the current z. For example, (10.6, 3.2) becomes (11, 3); Convert.ToInt32 rounds halves
		// to even, so 2.5 gives 2.
		if (percent >= 1)
		{
			Vector3 p2 = (Vector3) currentTween["p2"];
			int lX = Convert.ToInt32(p2.x);
			int lY = Convert.ToInt32(p2.y);
			Vector3 lEndPos = new Vector3(lX, lY, theSprite.transform.position.z);
			theSprite.transform.position = lEndPos;
			bool lHasOnComplete = false;
			string lMessage = null;
			object lTarget = null;
			if (vars.Contains("onComplete"))
			{
				lMessage = ((string) vars["onComplete"]);
				lTarget = vars["onCompleteObject"];
				lHasOnComplete = true;
			}
			DeleteTween();
			// The message is sent after DeleteTween, so the next queued tween has already started
			// when the receiver runs.
			if (lHasOnComplete)
			{
				if (lTarget is GameObject)
				{
					((GameObject) lTarget).SendMessage(lMessage);
				}
				else
				{
					((Component) lTarget).SendMessage(lMessage);
				}
			}
		}
		else
		{
			if (vars.Contains("curve"))
			{
				// This follows a 2D curve that uses vars["curve"] as its control point.
				RenlaTia.Loc2(theSprite, Bezier(((Vector2) (Vector3) currentTween["p1"]), ((Vector2) (Vector3) currentTween["p2"]), ((Vector2) vars["curve"]), percent));
			}
			else
			{
				// Without a curve, the sprite moves in a straight line from p1 to p2.
				Vector3 lPos = Vector3.Lerp(((Vector3) currentTween["p1"]), ((Vector3) currentTween["p2"]), percent);
				theSprite.transform.position = lPos;
			}
		}
	}

	private void UpdateSwell(float percentComplete)
	{
		System.Collections.Hashtable currentTween = pCurrentTween;
		System.Collections.Hashtable vars = (System.Collections.Hashtable) currentTween["vars"];
		GameObject theSprite = (GameObject) currentTween["theSprite"];
		float lSwell = Convert.ToSingle(vars["swell"]);
		// If swellStart is 1, swell is 2 and the fraction is 0.5, the scale becomes 1.5 on both x
		// and y.
		float lCurSwell = (((lSwell - ((float) vars["swellStart"])) * percentComplete) + ((float) vars["swellStart"]));
		Vector3 lScale = new Vector3(lCurSwell, lCurSwell, theSprite.transform.localScale.z);
		theSprite.transform.localScale = lScale;
	}

	private void UpdateAlpha(float percentComplete)
	{
		if (percentComplete == 0)
		{
			percentComplete = 0.001f;
		}
		System.Collections.Hashtable currentTween = pCurrentTween;
		System.Collections.Hashtable vars = (System.Collections.Hashtable) currentTween["vars"];
		float lAlpha;
		if (percentComplete < 1)
		{
			// If alphaStart is 1, alpha is 0 and the fraction is 0.25, the alpha becomes 0.75. At
			// a fraction of 1 or more, the target alpha is used exactly.
			lAlpha = ((Convert.ToSingle(vars["alpha"]) - ((float) vars["alphaStart"])) * percentComplete);
			lAlpha += (float) vars["alphaStart"];
		}
		else
		{
			lAlpha = Convert.ToSingle(vars["alpha"]);
		}
		tk2dSprite lSprite = (tk2dSprite) vars["tk2dAnimatedSprite"];
		Color lColor = lSprite.color;
		lColor.a = lAlpha;
		lSprite.color = lColor;
		((JObject) ((GameObject) currentTween["theSprite"]).GetComponent(typeof(JObject))).UpdateAttachedAlpha();
	}

	private Vector2 Bezier(Vector2 p1, Vector2 p2, Vector2 pCurve, object percent)
	{
		// Start-to-control and control-to-end are blended at the same fraction, and then the two
		// results are blended again.
		Vector2 lMidA = RenlaTia.MidPoint2(p1, pCurve, ((float) percent));
		Vector2 lMidB = RenlaTia.MidPoint2(pCurve, p2, ((float) percent));
		Vector2 lMidC = RenlaTia.MidPoint2(lMidA, lMidB, ((float) percent));
		return lMidC;
	}

	public virtual void Stop()
	{
		// Emptying both collections makes UpdateTween return early. The timer is left running.
		pTweenList.Clear();
		pCurrentTween.Clear();
	}

	private float GetPercent()
	{
		float percent;
		// Avoids dividing by zero: a tween of no length is done at once.
		if ((float) pCurrentTween["totalTime"] == 0)
		{
			percent = 1;
		}
		else
		{
			// If 0.3 seconds have passed of a 1.2 second tween, the fraction is 0.25.
			percent = ((JTimer) pTimer.GetComponent(typeof(JTimer))).pTimePassed / (float) pCurrentTween["totalTime"];
		}
		return percent;
	}

	public virtual void Update()
	{
		UpdateTween();
	}

	/// <summary>
	/// This gives the timer a method to call when it fires.
	/// </summary>
	public virtual void DoNothing()
	{
	}
}

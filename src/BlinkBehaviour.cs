/*
 * Hides and shows its object on a repeating timer by pushing local z far away and then restoring
 * it. Start adds a JTimer that loops with pBlinkRate as its total time and "Blink" on this object
 * as its callback, and each Blink call flips pStatus between "on" and "off".
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BlinkBehaviour : MonoBehaviour
{

	public float pBlinkRate;
	public int pActiveWindow;
	private JTimer pTimer;
	private string pStatus;
	private float pLocZ;

	public BlinkBehaviour()
	{
		pBlinkRate = 0.5f;
		pStatus = "on";
	}

	public virtual void Start()
	{
		pTimer = ((JTimer) this.gameObject.AddComponent(typeof(JTimer)));
		SetTimer();
	}

	public virtual void SetTimer()
	{
		pTimer.pTotalTime = pBlinkRate;
		pTimer.pActiveWindow = 0;
		pTimer.pCallbackFunction = "Blink";
		pTimer.pCallbackObject = this.gameObject;
		pTimer.pLoop = true;
	}

	public virtual void Blink()
	{
		Vector3 lPos;
		Vector3 lPosN;
		if (pStatus == "on")
		{
			// The z is saved here so the "off" branch can put the object back where it was.
			pLocZ = this.transform.localPosition.z;
			lPos = this.transform.localPosition;
			lPos.z = 1000000;
			this.transform.localPosition = lPos;
			pStatus = "off";
		}
		else
		{
			lPosN = this.transform.localPosition;
			lPosN.z = pLocZ;
			this.transform.localPosition = lPosN;
			pStatus = "on";
		}
	}

}

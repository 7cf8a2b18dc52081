/*
 * Holds a set of public data fields, with no methods or logic of its own.
 */
using UnityEngine;

/// <summary>
/// Lets Unity serialize these public fields, for example so they can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class TutorialItem
{
	public string pID;
	public string pMessage;
	public string pClickID;
	public bool pIsArrow;
	public float pArrowX;
	public float pArrowY;
	public string pArrowDir;
	public float pBubbleX;
	public float pBubbleY;
	public float pDelay;
	public int pActiveWindow;
}

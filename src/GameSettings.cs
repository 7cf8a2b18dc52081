/*
 * Component storing full-screen, music-mute and effects-mute toggles, all initially false.
 */
using UnityEngine;

[System.Serializable]
public class GameSettings : MonoBehaviour
{
	public bool pFullScreenFlag = false;
	public bool pMuteMusicFlag = false;
	public bool pMuteSFXFlag = false;
}

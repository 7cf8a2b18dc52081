/*
 * Keeps an object's iTween and HOTween motion and its tk2d sprite animation paused while its
 * window is not the active one in JVars, and resumes them when its window becomes active again.
 * Start caches whichever sprite component is present. Each Update first matches the pause state to
 * the active window, then re-pauses if still paused.
 */
using UnityEngine;
using Holoville.HOTween;


[System.Serializable]
public class JObject : MonoBehaviour {

	public int pWindow;
	public object pScript;
	
	public bool pPaused;
	private bool pAnimated;
	public object pCompSprite;
	public object pCompAnimatedSprite;
	
	public void Start()
	{
		tk2dAnimatedSprite compAnimatedSprite = this.GetComponent<tk2dAnimatedSprite>();
		tk2dSprite compSprite = this.GetComponent<tk2dSprite>();
		
		if (compAnimatedSprite != null)
		{
			pCompAnimatedSprite = compAnimatedSprite;
			pAnimated = true;
		}
		else if (compSprite != null)
		{
			pCompSprite = compSprite;
			pAnimated = false;
		}
	}
	
	public void Awake()
	{
		// Window 0 means always active, so only objects in another window that is not the active
		// one start paused.
		if (pWindow != JVars.pActiveWindow && pWindow != 0)
			Pause();
			else pPaused = false;
	}
	
	public void Pause()
	{
		iTween.Pause(gameObject);
       HOTween.Pause(gameObject.transform);
        if (pAnimated) ((tk2dAnimatedSprite)pCompAnimatedSprite).Pause();
        pPaused = true;
	}

	
	public void Resume()
	{
		iTween.Resume(gameObject);
        HOTween.Play(gameObject.transform);
        if (pAnimated) ((tk2dAnimatedSprite)pCompAnimatedSprite).Resume();
		pPaused = false;
	}
	
	private void CheckPause()
	{
		if (pPaused && pWindow == JVars.pActiveWindow ) Resume();
		else if (!pPaused && pWindow != JVars.pActiveWindow && pWindow != 0) Pause();
	}
	
	public void StopNewHotweens()
	{
		// Pausing again on every paused frame also stops tweens that were started since the last
		// pause.
		if (pPaused) Pause();
	}
	
	/// <summary>
	/// Gives the child sprites the alpha of this object's sprite, so attached parts fade with it.
	/// </summary>
	public void UpdateAttachedAlpha()
	{
		tk2dSprite compSprite = this.GetComponent<tk2dSprite>();
		if (compSprite == null) return;
		// Only direct children are visited, and only their alpha changes; their colour channels
		// stay as they were.
		foreach (Transform child in transform)
		{
			tk2dSprite childSprite = child.GetComponent<tk2dSprite>();
			if (childSprite == null) continue;
			Color lColor = childSprite.color;
			lColor.a = compSprite.color.a;
			childSprite.color = lColor;
		}
	}
	
	public void Update()
	{	
		this.CheckPause();
		this.StopNewHotweens();
	}
	
}

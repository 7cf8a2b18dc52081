/*
 * Counts time since it was armed, leaving out time spent while its window is not the active one in
 * JVars, and sends pCallbackFunction to pCallbackObject once pTotalTime is passed. Setup or Start
 * arm it, and Update does all the pausing, timekeeping and firing. Pause and Resume only change
 * pActiveWindow, so Update pauses or resumes the timer on a later frame. Window 0 always runs.
 */
using UnityEngine;

[System.Serializable]
public class JTimer : MonoBehaviour {

	public float pTotalTime;
	public int pActiveWindow;
	public string pCallbackFunction;
	public GameObject pCallbackObject;
	public bool pLoop;
	
	
	[HideInInspector] public int pActiveWindowHolder;
	
	[HideInInspector] public float pTimerStart;
	[HideInInspector] public bool pStarted;
	[HideInInspector] public int pWindow;
	[HideInInspector] public bool pPaused;
	[HideInInspector] public float pPauseStartTime;
	[HideInInspector] public float pTimePaused;
	[HideInInspector] public bool pComplete;
	public float pTimePassed;
	
	public void Awake()
	{
		pActiveWindowHolder = pActiveWindow;
	}
	
	//Manual Start and programmatic start
	public void Start()
	{
		this.pWindow = 0;
		this.pComplete = false;
		this.pTimerStart = Time.time;
		this.pTimePassed = 0;
		this.pStarted = true;
	}

	//start a timer -- this is the preferred programmatic method
	public void Setup(int totalTime, int window, string callbackFunction, object callbackObject)
	{ 
		this.pWindow = 0;
		this.pActiveWindow = window;
		this.pActiveWindowHolder = window;
		this.pTotalTime = totalTime;
		this.pComplete = false;
		// A timer with a window starts paused, and Update resumes it on the first frame its window
		// is active. The pause start is set here so that only time from now on counts as paused.
		this.pPaused = window != 0;
		this.pPauseStartTime = Time.time;
		this.pTimerStart = Time.time;
		this.pCallbackFunction = callbackFunction;
		this.pCallbackObject = callbackObject as GameObject;
		this.pTimePassed = 0;
		this.pStarted = true;
	}
	
	private void AutoPause()
	{
		this.pPauseStartTime = Time.time;
		this.pPaused = true;
	}
	
	private void AutoResume()
	{
		this.pPaused = false;
	}
	
	public void Reset()
	{
		this.pComplete = false;
		this.pTimePaused = 0;
		this.pTimePassed = 0;
		this.pTimerStart = Time.time;
	}
	
	public void Reset(float time)
	{
		this.pTotalTime = time;
		this.Reset();
	}
	
	public void Kill()
	{
		Destroy(this);
	}
	
	public void Pause()
	{
		// Any value other than the current window makes Update auto-pause the timer. Resume
		// restores the window saved by Awake or Setup.
		pActiveWindow = 999;
	}
	
	public void Resume()
	{
		pActiveWindow = pActiveWindowHolder;
	}
	
	//Check function
	public void Update()
	{	
		if (!pStarted) return;
		
		if (pPaused) {
			pTimePaused += Time.time - pPauseStartTime;
			pPauseStartTime = Time.time;
		}
		if (JVars.pActiveWindow != pActiveWindow && pActiveWindow != 0 && !pPaused) AutoPause();
		if ((JVars.pActiveWindow == pActiveWindow || pActiveWindow == 0) && pPaused) AutoResume();
		
		// Paused time is taken out of the elapsed time. For example, a timer started at 10 s that
		// was paused for 3 s shows 7 s passed at 20 s.
		pTimePassed = Time.time - pTimePaused - pTimerStart;
		if ((pTimePassed > pTotalTime) && !pComplete) {
			// pComplete limits the callback to a single send, unless pLoop resets the timer.
			pComplete = true;
			if (pCallbackObject != null) pCallbackObject.SendMessage(pCallbackFunction, SendMessageOptions.DontRequireReceiver);
			if (pLoop) Reset();
		}
	}
	
}

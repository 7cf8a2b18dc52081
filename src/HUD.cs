/*
 * Shows the month, year and opportunity count on the main panel and drives a fill sprite as a
 * month clock. Each UpdateClock call adds 1/pClockTicks to the fill; when it reaches full, the
 * fill resets to zero and GameState's EndMonth coroutine starts. pTime mirrors the fill so SetTime
 * can restore it later. Start must run first, because it finds the month label and the GameState
 * component that the other methods use.
 */
using UnityEngine;

[System.Serializable]
public class HUD : MonoBehaviour {
	
	public GameObject pCash;
	public GameObject pSalaries;
	public GameObject pToNextPromotion;
	public int pMonth;
	public int pYear;
	
	
	public GameObject pLabelMonth;
	public GameObject pLabelYear;
	public GameObject pOpportunitiesLabel;
	
	//Clock
	public GameObject pClock;
	/// <summary>
	/// Number of UpdateClock calls that make one full clock; Start sets it to 270.
	/// </summary>
	public float pClockTicks = 0;
	public float pTime = 0;
	
	private GameState pCompGameState;
	
	public virtual void Start () {
		pLabelMonth = GameObject.Find("Main HUD Panel/Label Year Month");
		pLabelMonth.GetComponent<UILabel>().text = RenlaTia.GetString(YTBVars.pMonths[1]);
		pCompGameState = (GameState)GameObject.Find("GameState").GetComponent(typeof(GameState));
		
		UpdateDate();
		SetOpportunityText(pCompGameState.pOpportunities.length);
		
		pClockTicks = 270;
	}
	
	public virtual void Update(){
		
	}
	
	/// <summary>
	/// Each call is one tick; with 270 ticks the fill grows by about 0.0037 per call and is full
	/// after roughly 270 calls.
	/// </summary>
	public virtual void UpdateClock () {
		
		//If the game is not being played, don't update the clock
		if(pCompGameState.pStatus == "cutScene"){ return; }
		if(YTBVars.pTutorial.pActive){ return; }
		if(pCompGameState.pOptionsMenu.activeSelf) { return; }
		
		UIFilledSprite fillScript = (UIFilledSprite)pClock.GetComponent(typeof(UIFilledSprite));
		
		fillScript.fillAmount += 1 / pClockTicks;
		
		// Any overshoot past 1 is dropped, because the fill restarts at exactly 0 and pTime is
		// then recorded as 0.
		if(fillScript.fillAmount >= 1){
			fillScript.fillAmount = 0;
			StartCoroutine(pCompGameState.EndMonth());
		}
		
		pTime = fillScript.fillAmount;
	}
	
	/// <summary>
	/// Writes pTime back to the sprite, restoring a position saved by UpdateClock or set from
	/// outside.
	/// </summary>
	public virtual void SetTime () {
		UIFilledSprite fillScript = (UIFilledSprite)pClock.GetComponent(typeof(UIFilledSprite));
		fillScript.fillAmount = pTime;
	}
	
	/// <summary>
	/// number indexes the array directly: 1 gives "jan" and 12 gives "dec", and values outside 0 to
	/// 12 throw IndexOutOfRangeException.
	/// </summary>
	public virtual string MonthName (int number) {
		string[] months = new string[]{"", "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec"};
		
		return RenlaTia.GetString(months[number]);
	}
	
	/// <summary>
	/// Wraps after December: pMonth 12 with pYear 3 becomes pMonth 1 with pYear 4.
	/// </summary>
	public virtual void IncreaseDate () {
		pMonth++;
		if (pMonth > 12) {
			pMonth = 1;
			pYear++;
		}
		UpdateDate();
	}
	
	public virtual void UpdateDate () {
		// pMonth is used directly as an index into YTBVars.pMonths, so it must be valid there.
		pLabelMonth.GetComponent<UILabel>().text = RenlaTia.GetString(YTBVars.pMonths[pMonth]);
		pLabelYear.GetComponent<UILabel>().text = pYear.ToString();
	}
	
	/// <summary>
	/// numOpportunities is joined through its ToString, so a value of 3 appends " (3)" to the
	/// opportunities text.
	/// </summary>
	public virtual void SetOpportunityText (object numOpportunities) {
		pOpportunitiesLabel.GetComponent<UILabel>().text = RenlaTia.GetString("opportunities") + " (" + numOpportunities + ")";
	}
}

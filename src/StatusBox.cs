/*
 * Shows the progress of one employee's task as a slider. SetAction sets the timer's length from
 * GetTotalTime and restarts it. Update then pushes the timer's fraction into the slider each
 * frame, and into the employee card when that employee is the active one. ActionComplete and
 * CancelTask zero the bar and hide it. Init must run first to cache the components, and
 * SetEmployee must run before SetAction, since timing and card updates read pCompEmployee.
 * AnimateStat is a coroutine that pops a "+N type" label above the employee.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StatusBox : MonoBehaviour
{
	public GameObject pProgressBar;
	public string pStatus;
	public GameObject pEmployee;
	public GameObject pLabel;
	public JTimer pCompProgressTimer;
	private JObject pCompJObject;
	private UISlider pCompProgressBar;
	private Employee pCompEmployee;
	private GameState pCompGameState;
	private int pFastTaskTime;
	private int pNormalTaskTime;
	
	public virtual void Init()
	{
		pFastTaskTime = 3;
		pNormalTaskTime = 20;
		pCompJObject = (JObject) gameObject.GetComponent("JObject");
		pCompProgressBar = (UISlider) pProgressBar.GetComponent("UISlider");
		pStatus = "idle";
		pCompProgressTimer.Pause();
		pCompGameState = (GameState) JVars.pState.GetComponent("GameState");
		// pCompEmployee is normally still unset here, so only the bar is hidden and no employee
		// card is touched.
		HideMe();
		pLabel.SetActive(false);
	}
	public virtual void SetEmployee(GameObject employee)
	{
		pEmployee = employee;
		pCompEmployee = (Employee) employee.GetComponent("Employee");
	}
	public virtual void HideMe()
	{
		pProgressBar.SetActive(false);
		// Clears the task text only when this box's employee is the one shown on the shared
		// employee card.
		if (pCompEmployee != null && GameState.pActiveEmployeeID == pCompEmployee.pID)
		{
			pCompGameState.pEmployeeCard.GetComponent<EmployeeCard>().pTaskShort.GetComponent<UILabel>().text = "";
			pCompGameState.pEmployeeCard.GetComponent<EmployeeCard>().pTaskLong.GetComponent<UILabel>().text = "";
		}
	}
	public virtual void ShowMe()
	{
		pProgressBar.SetActive(true);
		if (pCompEmployee != null && GameState.pActiveEmployeeID == pCompEmployee.pID)
			pCompGameState.pEmployeeCard.GetComponent<EmployeeCard>().ShowProgress();
	}
	public virtual void SetAction(string action, string actionVar)
	{
		pCompProgressTimer.pTotalTime = GetTotalTime();
		pCompProgressTimer.Reset();
		pCompProgressTimer.Resume();
		pStatus = "action";
		ShowMe();
	}
	
	public virtual void ActionComplete()
	{
		Sounds.TaskComplete();
		pCompProgressBar.sliderValue = 0f;
		pCompEmployee.ActionComplete();
		YTBVars.pTutorial.Click("taskComplete" + ((Employee) pEmployee.GetComponent("Employee")).pID);
		HideMe();
	}
	/// <summary>
	/// Pops the label in over 0.8 s and holds it. It then starts a 0.8 s shrink but waits only 0.5
	/// s before restoring the saved scale and hiding the label.
	/// </summary>
	public virtual IEnumerator AnimateStat(string type, int stat, int increase)
	{
		yield return new WaitForSeconds(0.2f);
		pLabel.SetActive(true);
		pLabel.GetComponent<UILabel>().text = "+" + increase + " " + type;
		var labelPosition = pLabel.transform.position;
		labelPosition.y = pEmployee.transform.position.y + 50;
		pLabel.transform.position = labelPosition;
		var scale = pLabel.transform.localScale;
		var scaleFrom = new Boo.Lang.Hash();
		scaleFrom.Add("x", 0.01f);
		scaleFrom.Add("y", 0.01f);
		scaleFrom.Add("time", 0.8f);
		iTween.ScaleFrom(pLabel, scaleFrom);
		yield return new WaitForSeconds(1.3f);
		var scaleTo = new Boo.Lang.Hash();
		scaleTo.Add("x", 0.01f);
		scaleTo.Add("y", 0.01f);
		scaleTo.Add("time", 0.8f);
		iTween.ScaleTo(pLabel, scaleTo);
		yield return new WaitForSeconds(0.5f);
		pLabel.transform.localScale = scale;
		pLabel.SetActive(false);
	}
	public virtual int GetTotalTime()
	{
		int totalTime = 0;
		if (pCompGameState.pIsFast)
			totalTime = pFastTaskTime;
		else
		{
			// Lower energy lengthens the task. With energy 50 it is 20 + 20 × 0.5 = 30.
			totalTime = (int) (pNormalTaskTime + pNormalTaskTime * (1 - pCompEmployee.pEnergy * .01f));
		}
		if (pCompEmployee.pEffect == "speedBoost")
			totalTime = (int) ((float) totalTime / int.Parse(pCompEmployee.pEffectVar));
		if (pCompGameState.pLevel == 0) totalTime = (int) ((float) totalTime/2);
		print("totalTime = " + totalTime);
		return totalTime;
	}
	public virtual void UpdateProgressBar()
	{
		var p = GetProgress();
		pCompProgressBar.sliderValue = p;
		if (GameState.pActiveEmployeeID == pCompEmployee.pID)
			pCompGameState.pEmployeeCard.GetComponent<EmployeeCard>().UpdateProgress(p);
	}
	public virtual float GetProgress()
	{
		float p = pCompProgressTimer.pTimePassed / pCompProgressTimer.pTotalTime;
		// A value at or past 1 is reported as 0, so the bar empties instead of resting at full.
		if (!(p < 1)) p = 0;
		return p;
	}
	public virtual void CancelTask()
	{
		pCompProgressBar.sliderValue = 0f;
		pCompProgressTimer.Reset();
		pCompProgressTimer.Pause();
		HideMe();
	}
	public virtual void Update()
	{
		// Freezes the bar while the attached JObject is paused.
		if (pCompJObject != null && pCompJObject.pPaused) return;
		if (pStatus == "action") UpdateProgressBar();
	}
}

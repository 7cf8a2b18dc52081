using System;
using UnityEngine;

/// <summary>
/// An employee's card: the card of the active employee (GameState.pEmployeeCard), opened by
/// ChangeCharacter, and the cards of the employee menus (EmployeesMenu, SelectEmployeeMenu and the
/// motivate tab of TabMenu), filled by SetEmployee, SetEmptyEmployee and SetLockedEmployee.
///
/// What the scene sets (NGUI widgets; any of them may be left unset and is then skipped, except
/// pTaskShort and pTaskLong on the active card, which StatusBox writes to):
///  - pLabelName (UILabel): the employee's name; pFace (UISprite): the face,
///    YTBVars.pFaceStrings[type] + " " + pFaceSize;
///  - pInfo: the parent of what an empty or locked card hides: pLabelResearch, pLabelSell,
///    pLabelAdvertise, pLabelMotivate (UILabels, the stat numbers), pLabelSalary (UILabel, "$"
///    a month), pEnergyBar (UIFilledSprite, energy 0-100 as fill 0-1), pLabelEnergy (UILabel),
///    pEffectIcon (shown while an opportunity's effect is held), pTaskShort and pTaskLong (UILabels,
///    the task under way) and pProgressBar (UISlider, that task's progress);
///  - pEmpty and pLocked: shown on an empty and on a locked card; pGrey: shown over a disabled card;
///  - on the active card: pButtonCancel (a click calls CancelClick) and pButtonClose (a click calls
///    CloseClick).
/// A menu card that can be clicked holds a BoxCollider on its own object; Disable turns it off.
/// </summary>
[Serializable()]
public class EmployeeCard : MonoBehaviour {
	
	private GameState       pCompGameState;
	private Employee        pCompEmployee;
	
	public string           pFaceSize = "S";
	
	public GameObject       pLabelName;
	public GameObject       pFace;
	public GameObject       pInfo;
	public GameObject       pLabelResearch;
	public GameObject       pLabelSell;
	public GameObject       pLabelAdvertise;
	public GameObject       pLabelMotivate;
	public GameObject       pLabelSalary;
	public GameObject       pEnergyBar;
	public GameObject       pLabelEnergy;
	public GameObject       pEffectIcon;
	public GameObject       pTaskShort;
	public GameObject       pTaskLong;
	public GameObject       pProgressBar;
	public GameObject       pButtonCancel;
	public GameObject       pButtonClose;
	public GameObject       pEmpty;
	public GameObject       pLocked;
	public GameObject       pGrey;
	
	// opens the card for the active employee: an idle one gets the task tabs, a busy one its
	// progress and the cancel button
	public virtual void ChangeCharacter (){
		
		FindGameState();
		Sounds.EmployeeCard();
		
		RenlaTia.ActivateAll(gameObject);
		SetEmployee(GameState.pActiveEmployee);
		
		if(pCompEmployee.IsBusy())
		{
			ShowProgress();
		}
		else
		{
			((TabMenu) pCompGameState.pTabsMenu.GetComponent(typeof(TabMenu))).Open();
		}
	}
	
	// closes the card and the task tabs that belong to it
	public virtual void Close (){
		
		FindGameState();
		gameObject.SetActive(false);
		
		TabMenu compTabMenu = (TabMenu) pCompGameState.pTabsMenu.GetComponent(typeof(TabMenu));
		if(compTabMenu.pStatus == "open") compTabMenu.Close();
	}
	
	// when the player clicks the card's close button
	public virtual void CloseClick (){
		
		if(!YTBVars.pTutorial.Click("cardClose")) return;
		
		Sounds.Close();
		Close();
	}
	
	// when the player clicks the cancel button: the message box asks first, and its yes sends
	// CancelTask to the active employee
	public virtual void CancelClick (){
		
		if(!YTBVars.pTutorial.Click("cancelTask")) return;
		
		FindGameState();
		Sounds.Click();
		// The card would show the cancelled task, so it closes; a click on the employee opens it
		// again.
		Close();
		pCompGameState.CancelTask();
	}
	
	public virtual void SetEmployee (GameObject employee){
		
		FindGameState();
		pCompEmployee = (Employee) employee.GetComponent(typeof(Employee));
		
		if(pEmpty!=null) pEmpty.SetActive(false);
		if(pLocked!=null) pLocked.SetActive(false);
		if(pInfo!=null) pInfo.SetActive(true);
		if(pFace!=null) pFace.SetActive(true);
		
		UpdateCard();
		HideProgress();
		Enable();
	}
	
	// shows what the card's employee is and does now
	public virtual void UpdateCard (){
		
		if(pCompEmployee==null) return;
		
		if(pLabelName!=null) ((UILabel) pLabelName.GetComponent(typeof(UILabel))).text = pCompEmployee.pName;
		if(pFace!=null)
		{
			((UISprite) pFace.GetComponent(typeof(UISprite))).spriteName = YTBVars.pFaceStrings[pCompEmployee.pType] + " " + pFaceSize;
		}
		
		if(pLabelResearch!=null) ((UILabel) pLabelResearch.GetComponent(typeof(UILabel))).text = pCompEmployee.pResearch.ToString();
		if(pLabelSell!=null) ((UILabel) pLabelSell.GetComponent(typeof(UILabel))).text = pCompEmployee.pSell.ToString();
		if(pLabelAdvertise!=null) ((UILabel) pLabelAdvertise.GetComponent(typeof(UILabel))).text = pCompEmployee.pAdvertise.ToString();
		if(pLabelMotivate!=null) ((UILabel) pLabelMotivate.GetComponent(typeof(UILabel))).text = pCompEmployee.pMotivate.ToString();
		// "#,0" writes 0 as "0", where "#,#" would leave it empty.
		if(pLabelSalary!=null) ((UILabel) pLabelSalary.GetComponent(typeof(UILabel))).text = "$" + pCompEmployee.pSalary.ToString("#,0");
		
		if(pEffectIcon!=null) pEffectIcon.SetActive(pCompEmployee.pEffect != "none");
		
		UpdateEnergy();
		SetTaskText();
	}
	
	// an empty desk: no one on it yet
	public virtual void SetEmptyEmployee (){
		
		ClearEmployee();
		if(pEmpty!=null) pEmpty.SetActive(true);
		Enable();
	}
	
	// a desk the office does not have yet
	public virtual void SetLockedEmployee (){
		
		ClearEmployee();
		if(pLocked!=null) pLocked.SetActive(true);
		Enable();
	}
	
	// a card of the employees menu: no buttons, and the progress of a task under way
	public virtual void MakeMenuCard (){
		
		if(pButtonClose!=null) pButtonClose.SetActive(false);
		if(pButtonCancel!=null) pButtonCancel.SetActive(false);
		
		if(pCompEmployee!=null && pCompEmployee.IsBusy()) ShowProgressBar();
		else if(pProgressBar!=null) pProgressBar.SetActive(false);
	}
	
	public virtual void Enable (){
		
		BoxCollider compCollider = (BoxCollider) GetComponent(typeof(BoxCollider));
		if(compCollider!=null) compCollider.enabled = true;
		if(pGrey!=null) pGrey.SetActive(false);
	}
	
	// greys the card and stops clicks on it
	public virtual void Disable (){
		
		BoxCollider compCollider = (BoxCollider) GetComponent(typeof(BoxCollider));
		if(compCollider!=null) compCollider.enabled = false;
		if(pGrey!=null) pGrey.SetActive(true);
	}
	
	// StatusBox calls this on the active card when the active employee's task starts
	public virtual void ShowProgress (){
		
		if(pCompEmployee==null) return;
		
		ShowProgressBar();
		if(pButtonCancel!=null) pButtonCancel.SetActive(true);
		SetTaskText();
	}
	
	// StatusBox calls this every frame of the active employee's task, with 0 to 1
	public virtual void UpdateProgress (float progress){
		
		if(pProgressBar==null) return;
		((UISlider) pProgressBar.GetComponent(typeof(UISlider))).sliderValue = progress;
	}
	
	public virtual void Update (){
		
		if(pCompEmployee==null) return;
		
		// energy changes at any time (reports, motivation, the debug keys)
		UpdateEnergy();
		
		// a task that ended or was cancelled leaves no progress to show
		if(pProgressBar!=null && pProgressBar.activeSelf && !pCompEmployee.IsBusy()) HideProgress();
	}
	
	private void UpdateEnergy (){
		
		if(pEnergyBar!=null) ((UIFilledSprite) pEnergyBar.GetComponent(typeof(UIFilledSprite))).fillAmount = pCompEmployee.pEnergy * 0.01f;
		if(pLabelEnergy!=null) ((UILabel) pLabelEnergy.GetComponent(typeof(UILabel))).text = ((int) pCompEmployee.pEnergy).ToString();
	}
	
	// the task under way in short, its name ("sell"), and long, which adds what it is done on:
	// the advertised product or the co-worker being motivated
	private void SetTaskText (){
		
		string shortText = "";
		string longText = "";
		if(pCompEmployee.IsBusy())
		{
			shortText = RenlaTia.GetString(pCompEmployee.pTask);
			longText = shortText;
			if(pCompEmployee.pTask == "advertise" && pCompEmployee.pProductIncrease != null && RenlaTia.GetData("products", pCompEmployee.pProductIncrease, "name") != null)
			{
				longText = shortText + ": " + RenlaTia.GetData("products", pCompEmployee.pProductIncrease, "name");
			}
			else if(pCompEmployee.pTask == "motivate")
			{
				int targetID = pCompEmployee.IsMotivating();
				if(targetID >= 0 && targetID < pCompGameState.pEmployees.length)
					longText = shortText + ": " + ((Employee) ((GameObject) pCompGameState.pEmployees[targetID]).GetComponent(typeof(Employee))).pName;
			}
		}
		if(pTaskShort!=null) ((UILabel) pTaskShort.GetComponent(typeof(UILabel))).text = shortText;
		if(pTaskLong!=null) ((UILabel) pTaskLong.GetComponent(typeof(UILabel))).text = longText;
	}
	
	private void ShowProgressBar (){
		
		if(pProgressBar==null) return;
		pProgressBar.SetActive(true);
		UpdateProgress(GetStatusBox().GetProgress());
	}
	
	private void HideProgress (){
		
		if(pProgressBar!=null) pProgressBar.SetActive(false);
		if(pButtonCancel!=null) pButtonCancel.SetActive(false);
	}
	
	private void ClearEmployee (){
		
		pCompEmployee = null;
		
		if(pLabelName!=null) ((UILabel) pLabelName.GetComponent(typeof(UILabel))).text = "";
		if(pFace!=null) pFace.SetActive(false);
		if(pInfo!=null) pInfo.SetActive(false);
		if(pEmpty!=null) pEmpty.SetActive(false);
		if(pLocked!=null) pLocked.SetActive(false);
		HideProgress();
	}
	
	private StatusBox GetStatusBox (){
		
		return (StatusBox) pCompGameState.pStatusBox[pCompEmployee.pType].GetComponent(typeof(StatusBox));
	}
	
	private void FindGameState (){
		
		if(pCompGameState==null) pCompGameState = (GameState) GameObject.Find("GameState").GetComponent(typeof(GameState));
	}
}

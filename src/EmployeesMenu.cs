/*
 * Shows a modal employees window of six cards. Open slides the window in, fills the cards from the
 * given employee array and slot count, switches the active window and puts a grey panel behind it.
 * Close restores the earlier window and hides both the menu and the panel. The status string stops
 * a second Open from running while the menu is already active.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class EmployeesMenu : MonoBehaviour 
{
	GameState pCompGameState;
	
	public GameObject pGreyPanel;
	public GameObject[] pEmployeeCards = new GameObject[6];
	int pPreviousWindow;
	
	string pStatus;
	
	Array pEmployees;
	int pEmployeeSlots;
	
	
	// Use this for initialization
	public virtual void Start () 
	{
		
	}
	
	public virtual void Open(Array employees, int employeeSlots)
	{
		// Reopening while active is ignored, so the slide-in and the saved previous window are not
		// redone.
		if (pStatus == "active")
		{
			return;
		}
		Sounds.Slide();
		
		pCompGameState = (GameState) GameObject.Find("GameState").GetComponent(typeof(GameState));
		
		pEmployees = employees;
		pEmployeeSlots = employeeSlots;

		SetMenu();
		
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("y", gameObject.transform.localPosition.y + 100);
		moveArgs.Add("time", 0.7f);
		moveArgs.Add("isLocal", true);
		iTween.MoveFrom(gameObject, moveArgs);
		
		pPreviousWindow = JVars.pActiveWindow;
		RenlaTia.ChangeActiveWindow(2, "Main GUI Camera");
				
		//Turn on grey window and place it just behind this window;
		pGreyPanel.SetActive(true);
		Vector3 position = pGreyPanel.transform.position;
		position.z = gameObject.transform.position.z + 1;
		pGreyPanel.transform.position = position;
		
		pStatus = "active";
	}
	
	public virtual void SetMenu()
	{
		RenlaTia.ActivateAll(gameObject);
		
		// Card i-1 takes employees[i], so element 0 is never shown. With 3 elements and 4 slots,
		// cards 0–1 get employees, card 2 is empty and cards 3–5 are locked.
		for (int i = 1; i <= 6; i++)
		{
			if (i < pEmployees.length)
			{
				EmployeeCard empCard = (EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard));
				empCard.SetEmployee((GameObject) pEmployees[i]);
				empCard.MakeMenuCard();
			}
			else
			{
				if (i < pEmployeeSlots)
				{
					((EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetEmptyEmployee();
				}
				else
				{
					((EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetLockedEmployee();
				}
				
				((EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).MakeMenuCard();
			}
		}
	}
	
	public virtual void Close()
	{
		pStatus = "none";
		gameObject.SetActive(false);
		// Returns to whichever window was active when Open ran.
		RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
		pGreyPanel.SetActive(false);
	}
	
	public virtual void CloseClick()
	{
		if (!YTBVars.pTutorial.Click("employeesClose"))
		{
			return;
		}
		Sounds.Click();
		Close();
	}
	
	public virtual void Main () {
	
	}
}

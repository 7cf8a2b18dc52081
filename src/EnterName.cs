/*
 * Runs a name-entry dialog for a new employee of a given type. Open shows that type's info,
 * prefills the input with the type's stored default name, slides the window in and marks the
 * dialog busy. Done takes the typed name, or falls back to the default, stores it in pName and
 * clears the busy and active flags. Close is separate from Done: it hides the dialog and the grey
 * panel and switches to window 1.
 */
using UnityEngine;
using System.Collections;

public class EnterName : MonoBehaviour 
{
	public GameObject pGreyPanel;
	public int pEmployeeType;
	
	public GameObject pNameLabel;
	public GameObject pInput;
	public GameObject pEmployeePanel;
	public GameObject pHeader;
	public GameObject pDoneButton;
	
	UIInput pCompInput;
	int pPreviousWindow; 
	GameState pCompGameState;
	
	string pDefaultName;
	
	public string pName;
	
	public bool pIsBusy;
	
	public GameObject pCaret;
	public bool pIsPlayerBoss;
	
	public bool pActive;

	public EnterName () {}
	public virtual void Open(int employeeType)
	{
		pActive = true;
		
		pEmployeeType = employeeType;
		
		if (pEmployeePanel != null)
		{
			((EmployeeInfo) pEmployeePanel.GetComponent(typeof(EmployeeInfo))).ShowInfo(pEmployeeType, "S");
		}
		// The input component is cached here because Update reads it every frame.
		pCompInput = (UIInput) pInput.GetComponent(typeof(UIInput));
		
		((UILabel) pNameLabel.GetComponent(typeof(UILabel))).text= "";
                
		
		RenlaTia.ActivateAll(gameObject);
		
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
		
		pIsBusy = true;
		
		pDefaultName = RenlaTia.GetData("employees", employeeType.ToString(), "name");
		
		pCompInput.text = pDefaultName;
		
		Sounds.Slide();
	}
	
	public virtual void SetGameState(GameObject gameState)
	{
		pCompGameState = (GameState) gameState.GetComponent(typeof(GameState));
	}

	public virtual void Done()
	{
		Sounds.Click();
		string name = null;
		// If the label is empty, the type's default name read in Open is used instead.
		if (((UILabel) pNameLabel.GetComponent(typeof(UILabel))).text != "")
		{
			name = ((UILabel) pNameLabel.GetComponent(typeof(UILabel))).text;
		}
		else
		{
			name = pDefaultName;
		}
	
		pName = name;
		
		pIsBusy = false;
		
		YTBVars.pTutorial.Click("enterName");
		
		pActive = false;
	}
	public virtual void Close()
	{
		print ("enter name close");
		RenlaTia.ChangeActiveWindow(1, "Main GUI Camera");
				
		//Turn off grey window;
		pGreyPanel.SetActive(false);
		
		gameObject.SetActive(false);
	}

	public virtual void MoveCaret()
	{
		// Places the caret after the text. Its x is 5, plus half of the label's relative width
		// times its x scale less 8, plus the input's x. A relativeSize.x of 2 and a scale of 28
		// give 5 + 2*20/2 = 25 to the right of the input.
		float xValue = 5 + ((UILabel)pNameLabel.GetComponent(typeof(UILabel))).relativeSize.x * (pNameLabel.transform.localScale.x - 8) / 2 + pInput.transform.localPosition.x;
		Vector3 position = pCaret.transform.localPosition;
		position.x = xValue;
		pCaret.transform.localPosition = position;
	}
	// Update is called once per frame
	
	public virtual void Update()
	{
		// Reselecting the input every frame keeps keyboard focus while the dialog is shown, and
		// the caret is moved each frame to track the text.
		if (pInput.activeSelf)
			pCompInput.selected = true;
		MoveCaret();
	}
	
	public virtual void Main () {
 	}
}

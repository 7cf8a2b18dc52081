/*
 * Shows a modal grid of employee cards and reports the chosen card to an object and method
 * supplied by the caller. Open stores the tip string key and the callback, lays out the cards
 * through SetMenu, and remembers the active window before switching to window 3. It then slides
 * the panel in over a grey backdrop. Clicking a card calls ReturnValue with the card's 1-based
 * number, which closes the menu, restores the earlier window and sends that number to the target.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Xml.Serialization;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable()]
public class SelectEmployeeMenu : MonoBehaviour
{
    
    GameState pCompGameState;


    string pStringVar;
    string pTargetFunction;
    GameObject pTargetObject;

    public GameObject pLabelTip;

    int pPreviousWindow;

    public GameObject pGreyPanel;
    public GameObject[] pEmployeeCards;

    UnityScript.Lang.Array pEmployees;

    int pEmployeeSlots;

    public virtual void Open(UnityScript.Lang.Array employees, string stringVar, GameObject targetObject, string targetFunction)
    {
        pCompGameState = (GameState)GameObject.Find("GameState").GetComponent(typeof(GameState));

        pEmployees = employees;
        pStringVar = stringVar;
        pTargetObject = targetObject;
        pTargetFunction = targetFunction;

        SetMenu();

        pPreviousWindow = JVars.pActiveWindow;
        RenlaTia.ChangeActiveWindow(3, "Main GUI Camera");

        
        pGreyPanel.SetActive(true);
        float zPos = gameObject.transform.position.z + 1;
        Vector3 tempPosition = pGreyPanel.transform.position;
        pGreyPanel.transform.position = new Vector3(tempPosition.x, tempPosition.y, zPos);

        iTween.MoveFrom(gameObject, new Hash() { { "y", gameObject.transform.localPosition.y + 100 }, { "time", 0.7f }, { "isLocal", true } });
    }

    public virtual void SetMenu()
    {
        Employee  tempEmployee = null;

        ((UILabel)pLabelTip.GetComponent(typeof(UILabel))).text = RenlaTia.GetString(pStringVar);

        // Parked far to the side while RenlaTia.ActivateAll runs and the cards are filled, then
        // moved back to x 0 at the end.
        int bigNumber = -10000;
        gameObject.transform.localPosition = new Vector3(bigNumber, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        RenlaTia.ActivateAll(gameObject);

        // Card i is wired to call ReturnValue with i, so the value sent back equals the pEmployees
        // index of the employee it shows.
        for (int i = 1; i <= pEmployeeCards.Length; i++) {

            ((JMessageOnClick)pEmployeeCards[i - 1].GetComponent(typeof(JMessageOnClick))).targetObject = gameObject;
            ((JMessageOnClick)pEmployeeCards[i - 1].GetComponent(typeof(JMessageOnClick))).functionName = "ReturnValue";
            ((JMessageOnClick)pEmployeeCards[i - 1].GetComponent(typeof(JMessageOnClick))).param = i;
            // Card i shows employee i, so index 0 of the array is never shown and the last card
            // used is length-1. The clickable check reads the same employee.
            if (i < pEmployees.length) {
                tempEmployee = (Employee)((GameObject)pEmployees[i]).GetComponent(typeof(Employee));
                
                ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetEmployee((GameObject) pEmployees[i]);

                // Employees not flagged clickable still appear, but their card is disabled. Cards
                // without an employee are blanked and disabled.
                if (!tempEmployee.pIsClickable)
                    ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).Disable();
            }
            else
            {
                ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetEmptyEmployee();
                ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).Disable();
            }
        }

        int newPositionX = 0;
        transform.localPosition = new Vector3(newPositionX, transform.localPosition.y, transform.localPosition.z);
    }

    public virtual void Close()
    {
        // SetMenu only ever disables cards, so re-enabling them all here lets the next Open start
        // with every card enabled.
        for (int i = 1; i <= pEmployeeCards.Length; i++)        
            ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).Enable();
        
        gameObject.SetActive(false);
        RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
        pGreyPanel.SetActive(false);
    }

    public virtual void ReturnValue(int theValue)
    {
        Close();
        // Close runs first, so the target method is called after the previous window is active
        // again. With DontRequireReceiver, a missing method is ignored.
        pTargetObject.SendMessage(pTargetFunction, theValue, SendMessageOptions.DontRequireReceiver);
    }
}

/*
 * Shows a modal list of opportunity cards using the game state's opportunity list and a callback
 * supplied by the caller. Open fills one card per list entry, switches to window 3 and slides in
 * over a grey backdrop placed 10 units behind on z. A click closes the menu, restores the previous
 * window and sends the card's 0-based index to the target method.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Xml.Serialization;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable()]
public class SelectOpportunityMenu : MonoBehaviour
{
    
    GameState pCompGameState;

    

    int pPreviousWindow;

    string pStringVar;
    string pTargetFunction;
    GameObject pTargetObject;

    public GameObject pLabelTip;

    public GameObject[] pOpportunities;
    public GameObject pGreyPanel;

    public virtual void Open(string stringVar, GameObject targetObject, string targetFunction)
    {
        pStringVar = stringVar;
        pTargetObject = targetObject;
        pTargetFunction = targetFunction;
        RenlaTia.ActivateAll(gameObject);

        pCompGameState = (GameState)GameObject.Find("GameState").GetComponent(typeof(GameState));

        SetMenu();
        iTween.MoveFrom(gameObject, new Hash() { { "y", gameObject.transform.localPosition.y + 100 }, { "time", 0.7f }, { "isLocal", true } });

        pPreviousWindow = JVars.pActiveWindow;
        RenlaTia.ChangeActiveWindow(3, "Main GUI Camera");

        pGreyPanel.SetActive(true);
        float zPos = gameObject.transform.position.z + 10;
        Vector3 tempPosition = pGreyPanel.transform.position;
        pGreyPanel.transform.position = new Vector3(tempPosition.x, tempPosition.y, zPos);
    }

    public virtual void SetMenu()
    {

        OpportunityCard tempOpportunityCard = null;

        gameObject.SetActive(true);
        ((UILabel)pLabelTip.GetComponent(typeof(UILabel))).text = RenlaTia.GetString(pStringVar);

        // Each card reports its 0-based position, which is also the index of the opportunity
        // string it displays.
        for (int i = 0; i < pOpportunities.Length; i++)
        {
            
            ((JMessageOnClick)pOpportunities[i].GetComponent(typeof(JMessageOnClick))).targetObject = gameObject;
            ((JMessageOnClick)pOpportunities[i].GetComponent(typeof(JMessageOnClick))).functionName = "ReturnValue";
            ((JMessageOnClick)pOpportunities[i].GetComponent(typeof(JMessageOnClick))).param = i;

            tempOpportunityCard = (OpportunityCard)pOpportunities[i].GetComponent(typeof(OpportunityCard));
            
            // Cards past the end of the list are hidden; Open calls RenlaTia.ActivateAll before
            // every SetMenu.
            if ((i) < pCompGameState.pOpportunities.length) {                
                tempOpportunityCard.SetCard((string)pCompGameState.pOpportunities[i]);
            }
            else tempOpportunityCard.gameObject.SetActive(false);
        }

    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
        RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");

        pGreyPanel.SetActive(false);
    }

    public virtual void ReturnValue(int theValue)
    {
        Close();
        // The target receives the index only after Close has restored the previous window. With
        // DontRequireReceiver, a missing method is ignored.
        pTargetObject.SendMessage(pTargetFunction, theValue, SendMessageOptions.DontRequireReceiver);
    }
}

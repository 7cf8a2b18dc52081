/*
 * Runs a modal picker over seven product cards. Open stores the prompt key, callback target and
 * method name, fills the cards through ShowProducts, slides the menu in, saves the current active
 * window and shows the grey panel. Clicking a card calls ReturnValue with that card's index. It
 * closes the menu, restores the saved window and sends the index to the stored target method. Open
 * must run before Close or ReturnValue, since those use the target and previous window that Open
 * saves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectProductMenu : MonoBehaviour
{
	public string pType;
	public GameObject[] pProductCard;
	private GameState pCompGameState;

	public GameObject pLabelTip;
	private string pTargetFunction;
	private GameObject pTargetObject;

	public GameObject pGreyPanel;
	private int pPreviousWindow;
	private Opportunity pCompOpportunity;

	private string pStringVar;
	
	/// <summary>
	/// Leaves pType as it already is, so the cards are marked against whichever list the last type
	/// or the inspector chose.
	/// </summary>
	public virtual void Open(string stringVar, GameObject targetObject, string targetFunction)
	{
		pStringVar = stringVar;
		pTargetObject = targetObject;
		pTargetFunction = targetFunction;
		pCompGameState = (GameState) GameObject.Find("GameState").GetComponent("GameState");
		ShowProducts();
		var moveArgs = new Boo.Lang.Hash();
			moveArgs.Add("y", gameObject.transform.localPosition.y + 100);
			moveArgs.Add("time", 0.7f);
			moveArgs.Add("isLocal", true);
			// MoveFrom starts the menu 100 units higher in local y and eases it down to its
			// resting place over 0.7 seconds.
			iTween.MoveFrom(gameObject, moveArgs);
		
		// Saved so Close can restore the window that was active before this menu took over as
		// window 3.
		pPreviousWindow = JVars.pActiveWindow;
		RenlaTia.ChangeActiveWindow(3, "Main GUI Camera");
		RenlaTia.ActivateAll(pGreyPanel);
		var greyPosition = pGreyPanel.transform.position;
		// Offsets the grey panel 30 units along z from the menu, keeping the two apart in depth.
		greyPosition.z = gameObject.transform.position.z + 30;
		pGreyPanel.transform.position = greyPosition;
	}
	
	/// <summary>
	/// The type argument is stored in pType, which decides the list the cards are marked against.
	/// </summary>
	public virtual void Open(string type, string stringVar, GameObject targetObject, string targetFunction)
	{
		pType = type;
		pStringVar = stringVar;
		pTargetObject = targetObject;
		pTargetFunction = targetFunction;
		pCompGameState = (GameState) GameObject.Find("GameState").GetComponent("GameState");
		ShowProducts();
		var moveArgs = new Boo.Lang.Hash();
			moveArgs.Add("y", gameObject.transform.localPosition.y + 100);
			moveArgs.Add("time", 0.7f);
			moveArgs.Add("isLocal", true);
			iTween.MoveFrom(gameObject, moveArgs);
		pPreviousWindow = JVars.pActiveWindow;
		RenlaTia.ChangeActiveWindow(3, "Main GUI Camera");
		RenlaTia.ActivateAll(pGreyPanel);
		var greyPosition = pGreyPanel.transform.position;
		greyPosition.z = gameObject.transform.position.z + 30;
		pGreyPanel.transform.position = greyPosition;
	}
	
	public virtual void ShowProducts()
	{
		GameObject theCard = null;
		string productID;
		
		pLabelTip.GetComponent<UILabel>().text = RenlaTia.GetString(pStringVar);
		
		RenlaTia.ActivateAll(gameObject);
		
		// Assumes pProductCard holds at least seven cards. Each card is wired to call ReturnValue
		// with its own index.
		for (var i=0; i<7; i++)
		{
			pProductCard[i].GetComponent<JMessageOnClick>().targetObject = gameObject;
			pProductCard[i].GetComponent<JMessageOnClick>().functionName = "ReturnValue";
			pProductCard[i].GetComponent<JMessageOnClick>().param = i;
			theCard = pProductCard[i];
			// With pProductSlots 3 and two product IDs, cards 0 and 1 show products, card 2 is
			// empty and cards 3 to 6 are locked.
			if (i >= pCompGameState.pProductSlots)
				theCard.GetComponent<ProductCard>().SetCard(i, "locked", 0);
			else
			{
				if (pCompGameState.pProductIDs.length > i)
				{
					productID = (string) pCompGameState.pProductIDs[i];
					if (pType == "advertise")
						theCard.GetComponent<ProductCard>().SetCard(i, productID, System.Convert.ToSingle(((Hashtable) pCompGameState.pProducts[productID])["popularity"]), pCompGameState.pAdvertisingProducts);
					else
						theCard.GetComponent<ProductCard>().SetCard(i, productID, System.Convert.ToSingle(((Hashtable) pCompGameState.pProducts[productID])["popularity"]), pCompGameState.pSellingProducts);
				}
				else
					theCard.GetComponent<ProductCard>().SetCard(i, "empty", 0);
			}
		}
	}
	
	public virtual void Close()
	{
		gameObject.SetActive(false);
		RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
		pGreyPanel.SetActive(false);
	}
	public virtual void CloseClick()
	{
		if (!YTBVars.pTutorial.Click("selectProductClose")) return;
		Close();
	}
	/// <summary>
	/// The tutorial can veto a pick, and the menu then stays open. Close runs before SendMessage,
	/// so the previous window is already restored when the target reacts. DontRequireReceiver keeps
	/// a missing method from raising an error.
	/// </summary>
	public virtual void ReturnValue(int theValue)
	{
		if (!YTBVars.pTutorial.Click("selectProduct" + theValue)) return;
		print("target funcion = " + pTargetFunction);
		Close();
		pTargetObject.SendMessage(pTargetFunction, theValue, SendMessageOptions.DontRequireReceiver);
	}
}

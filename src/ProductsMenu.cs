using System;
using System.Collections;
using UnityEngine;

[Serializable()]
public class ProductsMenu : MonoBehaviour {
	
	private GameState     pCompGameState;
	private int           pPreviousWindow;
	private string        pStatus;

	public GameObject     pGreyPanel;
	public GameObject     pClose;
	private int           pAnimStep;
	private GameObject    pAnimCard;
	private float         pCardScaleX;

	// opens the product management menu
	public virtual void Open (){
		
		// Ignores repeat opens while the menu is shown, so the window stored in pPreviousWindow is
		// never overwritten with the menu's own window.
		if(pStatus=="active") return;
		Sounds.Slide();
		
		// Must be set before SetMenu, which reads the slots and products from it.
		pCompGameState = (GameState) GameObject.Find("GameState").GetComponent(typeof(GameState));
		
		// set the contents of the menu
		SetMenu();
			
		// play an animation to show the menu
		iTween.MoveFrom(this.gameObject, iTween.Hash("y", gameObject.transform.localPosition.y + 100, "time", 0.7f, "isLocal", true));
		
		// store the active window
		pPreviousWindow = JVars.pActiveWindow;
			
		// Window 2 is the value given to ChangeActiveWindow for this menu. Close restores
		// pPreviousWindow.
		RenlaTia.ChangeActiveWindow(2, "Main GUI Camera");
		
		// turn on the grey panel that moves up above
		// everything but the message box
		pGreyPanel.SetActive(true);
		Vector3 greyPosition = pGreyPanel.transform.position;
		// Places the grey panel one z unit behind the menu, so it covers the game but not the
		// menu.
		greyPosition.z = gameObject.transform.position.z + 1;
		pGreyPanel.transform.position = greyPosition;
		
		pStatus = "active";
		
	}
	
	// sets the info on the menus
	public virtual void SetMenu (){
			// re-activate the menu
			RenlaTia.ActivateAll(this.gameObject);
			GameObject card = null;
			string productID;
			// Seven cards are expected, named "Product Menu Card 0" to "Product Menu Card 6". A
			// missing one causes a null reference.
			for(int z=0; z < 7; z++)
			{
				card = GameObject.Find("Product Menu Card " + z);
				// the player has not unlocked the slot yet
				if(z >= pCompGameState.pProductSlots)
				{
					((ProductCard) card.GetComponent(typeof(ProductCard))).SetCard(z, "locked", 0f);
				}
					// if the product ID list at that location has a product, we 
					// update with the product info
				else if(pCompGameState.pProductIDs.length > z)
				{
					// A product ID present in pProductIDs must also have an entry in pProducts
					// holding "popularity".
					productID = (string) pCompGameState.pProductIDs[z];
					((ProductCard) card.GetComponent(typeof(ProductCard))).SetCard(z, productID, Convert.ToSingle((pCompGameState.pProducts[productID] as Hashtable)["popularity"]));
				}
					// else mark the location as empty
				else
				{
					((ProductCard) card.GetComponent(typeof(ProductCard))).SetCard(z, "empty", 0f);
				}
			}
		
		}
		
	/// <summary>
	/// This is a state machine driven by pAnimStep. Each iTween oncomplete calls AddProduct again
	/// to advance it: shrink the card, refresh it, grow it back, wait, then restore the close
	/// button. It needs a call that starts it at step 0.
	/// </summary>
	public virtual IEnumerator AddProduct (){
			
			if(pAnimStep==0) // set up
			{
				
				pClose.SetActive(false);
				
				// get the card that we are going to animate
				pAnimCard = GameObject.Find("Product Menu Card " + (pCompGameState.pProductIDs.length-1));
				// Saved so that step 1 can restore the card's width after it has been shrunk.
				pCardScaleX = pAnimCard.transform.localScale.x;
				
				yield return new WaitForSeconds(0.7f);
				
				// play a sound
				Sounds.NewProduct();
				
				// animate the card down to zero x
				iTween.ScaleTo(pAnimCard, iTween.Hash("x", 0.001f, "time", 0.5f, "easetype", "easeinQuad", "oncomplete", "AddProduct", 
						"oncompletetarget", this.gameObject));
				
				pAnimStep = 1;
			}
			else if(pAnimStep==1) // change card being shown and animate other up
			{
				
				// set up the menu and refresh it
				SetMenu();
				
				// the close button needs to be hidden again
				pClose.SetActive(false);
				
				// animate the card
				iTween.ScaleTo(pAnimCard, iTween.Hash("x", pCardScaleX, "time", 0.5f, "easetype", "easeoutQuad", "oncomplete", "AddProduct", 
						"oncompletetarget", this.gameObject));
				
				pAnimStep=2;
			}
			else if(pAnimStep==2) // animate the backing up
			{
				
				// MoveTo is given no target and is used only as a 1.2-second delay before the last
				// step.
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.2f, "oncomplete", "AddProduct", "oncompletetarget", this.gameObject));
				
				pAnimStep=3;
			}
			else if(pAnimStep==3) // bring back close button and reset
			{
				
				RenlaTia.ActivateAll(pClose);
				
				pAnimStep = 0;
				
			}
				
		}

	// shows the product management menu AFTER the product slot has been unlocked
	public virtual IEnumerator UnlockProductSlot (){
			
			if(pAnimStep==0) // set up
			{
				
				pClose.SetActive(false);
				
				// get the card that we are going to animate
				pAnimCard = GameObject.Find("Product Menu Card " + (pCompGameState.pProductSlots-1));
				pCardScaleX = pAnimCard.transform.localScale.x;
				
				yield return new WaitForSeconds(0.7f);
				
				// play a sound
				Sounds.NewProduct();
				
				// animate the card down to zero x
				iTween.ScaleTo(pAnimCard, iTween.Hash("x", 0.001f, "time", 0.5f, "easetype", "easeinQuad", "oncomplete", "AddProduct", 
						"oncompletetarget", this.gameObject));
				
				pAnimStep = 1;
			}
			else if(pAnimStep==1) // change card being shown and animate other up
			{
				
				// set up the menu and refresh it
				SetMenu();
				
				// the close button needs to be hidden again
				pClose.SetActive(false);
				
				// animate the card
				iTween.ScaleTo(pAnimCard, iTween.Hash("x", pCardScaleX, "time", 0.5f, "easetype", "easeoutQuad", "oncomplete", "AddProduct", 
						"oncompletetarget", this.gameObject));
				
				pAnimStep=2;
			}
			else if(pAnimStep==2) // animate the backing up
			{
				
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.2f, "oncomplete", "AddProduct", "oncompletetarget", this.gameObject));
				
				pAnimStep=3;
			}
			else if(pAnimStep==3) // bring back close button and reset
			{
				
				RenlaTia.ActivateAll(pClose);
				
				pAnimStep = 0;
			}
				
		}

	// shows a Message to the user that a new product has been added
	public virtual void ShowMessage (int type){
		// the id of the new product will be at the end of the product id list
		object productID = pCompGameState.pProductIDs[(pCompGameState.pProductIDs.length-1)];	
			// show a message
			MessageBox compMessageBox = (MessageBox) pCompGameState.pMessageBox.GetComponent(typeof(MessageBox));
			string text = RenlaTia.GetString("productAdded").Replace("(PRODUCT)", "[77BBFF]" + RenlaTia.GetData("products", (string) productID, "name") + "[-]");
			compMessageBox.AddMessage(new Boo.Lang.Hash
			{
					{"title", RenlaTia.GetString("notice")},
					{"message", text},
					{"button1Text", RenlaTia.GetString("close")},
					{"button1Target", this.gameObject},
					{"button1Function", "Close"}
			});
			// The message's close button calls Close on this menu.
			compMessageBox.Open();
	}

	// closes the menu
	public virtual void Close (){
			
			// set the window vars to represent the menu screen being closed
			pStatus = "none";
			// Deactivated rather than destroyed. Open reactivates it through SetMenu.
			this.gameObject.SetActive(false);
			
			// return to the game window
			RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
		
		// turn off the grey panel
		pGreyPanel.SetActive(false);
		}

	// when the player clicks the close (back to game) button
	public virtual void CloseClick (){
		
		// if we are waiting for a particular action in the tutorial and we don't clicked on what we 
		// are waiting for, return early
		if(!YTBVars.pTutorial.Click("productsClose")) return;
	
		Sounds.Click();
		Close();
	}
	
	public virtual void Main () {}
}

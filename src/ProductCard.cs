using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One card per product slot; SetCard decides whether it shows as locked, empty or stocked, and
/// whether it reacts to clicks.
/// </summary>
[Serializable()]
public class ProductCard : MonoBehaviour {

	public bool pIsSelectable;
	public bool pForSellMenu;
	public bool pForAdvertiseMenu;
	public bool pShowRange;
		
	public int            pID;
	public string         pProductID;
	public GameObject     pLabelName;
	public GameObject     pLabelProfitTitle;
	public GameObject     pLabelProfit;
	public GameObject     pStars;
	public GameObject[]   pStarsArray = new GameObject[5];
	public GameObject     pIcon;
	public GameObject     pMeterPanel;
	public GameObject     pProductBox;
	public GameObject     pGrey;
	public GameObject     pLock;
	public GameObject     pMeter;
	public GameObject     pMeterIcon;
	private string        pHotString  = "meter_prod_hot_tall";
	private string        pColdString = "meter_prod_cold_tall";
	public GameObject     pGameState;
		private GameState     pCompGameState;
	/// <summary>
	/// Unused here; the stars are driven by the numeric profit level instead.
	/// </summary>
	private string[]      pProfitLevels = new string[]{"low", "belowAverage", "average", "aboveAverage", "high", "veryHigh", "amazing", "ridiculous"};

	// Use this for initialization
	public virtual void Start () {
			
	}

	// this function sets up the product card inside the products view tab
	public virtual void  SetCard ( int id ,   string productID ,   float popularity  ){ SetCard( id, productID, popularity, new UnityScript.Lang.Array()); }
	/// <summary>
	/// The "locked" and "empty" IDs are reserved markers and must never be used as real product
	/// IDs. An unset sellList is an empty list, so nothing is greyed out as already chosen.
	/// </summary>
	public virtual void  SetCard ( int id ,   string productID ,   float popularity ,   UnityScript.Lang.Array sellList  ){
			
		pID = id;
		pProductID = productID;
			
		// Looked up on every call because Sell and UpdateMeter rely on this reference, so SetCard
		// must run before either is used.
		pCompGameState = (GameState) GameObject.Find("GameState").GetComponent(typeof(GameState));
			
		// if the product is still locked
		if (productID=="locked"){
				
			pIcon.SetActive(false);
			pLock.SetActive(true);
			pGrey.SetActive(true);
			pMeterPanel.SetActive(false);
			((UILabel) pLabelName.GetComponent(typeof(UILabel))).text = string.Empty;
			// Locked and empty cards lose their collider so they can never be clicked for a sale.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			pLabelProfitTitle.SetActive(false);
			// pLabelProfit is optional on some card layouts, unlike the other labels, which are
			// used without a check.
			if(pLabelProfit!=null) pLabelProfit.SetActive(false);
			pStars.SetActive(false);
				
		}
		// if the product slot is empty
		else if (productID=="empty"){
			pIcon.SetActive(false);
			pMeterPanel.SetActive(false);
			gameObject.GetComponent<BoxCollider>().enabled = false;
			pLock.SetActive(false);
			pGrey.SetActive(false);
			((UILabel) pLabelName.GetComponent(typeof(UILabel))).text = string.Empty;
			pLabelProfitTitle.SetActive(false);
			if(pLabelProfit!=null) pLabelProfit.SetActive(false);
			pStars.SetActive(false);
		}
		// else the product is available
		else{
			((UILabel) pLabelName.GetComponent(typeof(UILabel))).text = RenlaTia.GetData("products", productID, "name");
			((UISprite) pIcon.GetComponent(typeof(UISprite))).spriteName = "Product " + RenlaTia.GetData("products", productID, "image");
			pIcon.SetActive(true);
			pMeterPanel.SetActive(true);
			pLock.SetActive(false);
			pGrey.SetActive(false);
			pLabelProfitTitle.SetActive(true);
			RenlaTia.ActivateAll(pStars);
			// if the product card is for the selling or advertising menu, it is selectable
			// so we check to see if the product is already in the sellList
			if(pIsSelectable)
				if (RenlaTia.Contains(sellList, productID) != 0 && pForSellMenu) // if the product is already in the sellList
				{ gameObject.GetComponent<BoxCollider>().enabled = false; pGrey.SetActive(true); }
				else if (RenlaTia.Contains(sellList, productID) != 0 && pForAdvertiseMenu)
				{ gameObject.GetComponent<BoxCollider>().enabled = false; pGrey.SetActive(true); }
				// if the product card is for the selling or advertising menu, it is selectable, but not already 
				// in the sellList. so the product is active and will react to click events
				else {gameObject.GetComponent<BoxCollider>().enabled = true; pGrey.SetActive(false); }
				// if the product card is NOT for the selling or advertising menu, 
				// it cannot be interacted with
			else gameObject.GetComponent<BoxCollider>().enabled = false;

				// if we show the sale range
			if(pShowRange){
					// change the title to say the range title instead of the profit title
					pStars.SetActive(false);
					pLabelProfit.SetActive(true);
					pLabelProfitTitle.GetComponent<UILabel>().text = RenlaTia.GetString("saleRange");
					// The "#,#" format gives 12,500 for 12500 but an empty string for 0, leaving
					// just "$". The square-bracket tags are NGUI colour codes.
					pLabelProfit.GetComponent<UILabel>().text = RenlaTia.GetString("upTo") + " [24FF19]$" + pCompGameState.GetSellHigh(productID, GameState.pActiveEmployee).ToString("#,#") + "[-]";
				}
				// if it isn't for the sale range
				else{
					if(pLabelProfit!=null) pLabelProfit.SetActive(false);
					// Throws if the product has no entry in pProducts, so only stocked products
					// may reach this branch.
					int profitLevel = Convert.ToInt32((pCompGameState.pProducts[productID] as Hashtable)["profitLevel"]);
					pLabelProfitTitle.GetComponent<UILabel>().text = RenlaTia.GetString("profitLevel");
					SetStars(profitLevel);
				}
				// update the product meter
				UpdateMeter(popularity);
			}
	}

	/// <summary>
	/// Each star covers two profit levels. Level 5 gives two filled stars, a half third star and
	/// two empty ones. Level 10 or above fills all five, and 0 or below leaves them all empty.
	/// </summary>
	public virtual void SetStars( int profitLevel ) {
		for (int i=0; i<5; i++) // for the five stars
		{
			if (profitLevel==((i+1)*2-1)) // if we are at an odd number, we need to display the half star, to represent that we are at a low level of profit
				pStarsArray[i].GetComponent<UISprite>().spriteName = "Star_Half";
			else if (profitLevel>=((i+1)*2)) // if we are as a higher level of profit then this star, we display a fully lit star
				pStarsArray[i].GetComponent<UISprite>().spriteName = "Star_Filled";
			else // otherwise, we need an empty star to represent that we can still get stars lit at this level
				pStarsArray[i].GetComponent<UISprite>().spriteName = "Star_Empty";
		}
	}

	// if we advertise or sell new products, this function is called to update the 
	// meter part of the product card
	public virtual void  UpdateMeter ( float popularity  ){
			// Placeholder cards have no meter to update.
			if(pProductID=="locked" || pProductID=="empty") return;
				print("popularity = " + popularity);
			// if the product is hot
			if(popularity >= 0.5f)
			{
				pMeter.GetComponent<UISprite>().spriteName = pHotString;
				pMeterIcon.GetComponent<UISprite>().spriteName = "meter_fireicon";
			}
			// else it's considered cold
			else
			{
				pMeter.GetComponent<UISprite>().spriteName = pColdString;
				pMeterIcon.GetComponent<UISprite>().spriteName = "meter_iceicon";
			}
			// change the slider value (the actual meter) to match
			pMeter.GetComponent<UIFilledSprite>().fillAmount = popularity;
		}

	// when the user clicks on the product card we sell that product
	public virtual void  Sell (){
			// if we are waiting for a particular action in the tutorial and we don't selected the card that
			// we are waiting for, return early
			if(!YTBVars.pTutorial.Click("sellProduct" + pID)) return;
				
			// Sell uses pID, the slot index, not the product ID.
			pCompGameState.ActionSell(pID);
			
		}

	public virtual void Main() {}
}

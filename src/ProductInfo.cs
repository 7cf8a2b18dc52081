using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The info panel for a single product, showing its stars, name, meter and image.
/// </summary>
[Serializable()]
public class ProductInfo : MonoBehaviour {

	private GameState       pCompGameState;
	private string          pProductID;

	public GameObject       pProduct;
	public GameObject       pLabelProfitTitle;
	public GameObject       pStars;
	public GameObject[]     pStarsArray = new GameObject[5];
	public GameObject       pName;
	public GameObject       pMeter;
	public bool		        pMeterAnimationActive;

	public virtual void  ShowInfo ( string productID  ){

		// store a reference to the game state
		pCompGameState = (GameState) GameObject.Find("GameState").GetComponent(typeof(GameState));

		pProductID = productID;
			
		// get the profit level of the product and show the right amount of stars
		int profitLevel = int.Parse(RenlaTia.GetData("products", productID, "profitLevel"));
		if(pLabelProfitTitle!=null)
		if(pCompGameState.pProducts.Contains(productID)) // if the product has been sold before
			((UILabel) pLabelProfitTitle.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("profitLevel");
		else // if not
			((UILabel) pLabelProfitTitle.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("profitLevel");
		if (pStars!=null){
			SetStars(profitLevel);
			// position the stars after the profit label
			Vector3 starsPosition = pStars.transform.localPosition;
			// The stars are placed 10 units to the right of the end of the label, so the label
			// text must be set before this line. It assumes pLabelProfitTitle exists whenever
			// pStars does.
			starsPosition.x = ((pLabelProfitTitle.GetComponent<UILabel>().relativeSize.x * pLabelProfitTitle.transform.localScale.x) + pLabelProfitTitle.transform.localPosition.x) + 10;
			pStars.transform.localPosition = starsPosition;
		}
			
		// if the info has the product name
		if(pName!=null) ((UILabel) pName.GetComponent(typeof(UILabel))).text = RenlaTia.GetData("products", productID, "name");
			
		// update the meter
		if(pMeter!=null && pCompGameState.pProducts.Contains(productID)) ((ProductMeter) pMeter.GetComponent(typeof(ProductMeter))).SetMeter( Convert.ToSingle((pCompGameState.pProducts[productID] as Hashtable)["popularity"]));
			
		// update the image
		((UISprite) pProduct.GetComponent(typeof(UISprite))).spriteName = "Product " + RenlaTia.GetData("products", productID, "image");
	}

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
		// calls the animate meter function in the product meter class
		// the advertise menu handles this
		public virtual void AnimateMeter (float increase)
		{
			// Stays true until the meter's tween finishes, so callers can poll it to wait for the
			// boost.
			pMeterAnimationActive = true;
			((ProductMeter) pMeter.GetComponent("ProductMeter")).AnimateMeter(increase);
			StartCoroutine(WaitForAnimation());
		}

		public virtual IEnumerator WaitForAnimation ()
		{
			while (((ProductMeter) pMeter.GetComponent("ProductMeter")).pActive) yield return null;
			pMeterAnimationActive = false;
		}

	public virtual void Main() {}
}

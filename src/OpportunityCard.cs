using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Object = System.Object;

/// <summary>
/// Opportunity card.
/// </summary>
[System.Serializable]
public class OpportunityCard : MonoBehaviour
{
	public GameObject pLabelTitle;
	public GameObject pLabelPrice;
	public GameObject pLabelType;
	public GameObject pLabelEffect;
	
	public GameObject pIcon;
	public GameObject pFace;
	
	/// <summary>
	/// Sets the card.
	/// </summary>
	/// <param name='oppID'>
	/// Opp ID.
	/// </param>
	public void SetCard( string oppID )
	{
		//Get opp types
		string type = RenlaTia.GetData( "opportunities", oppID, "type" );
		// effectVar is read as a product data id for product effects and as an employee index for
		// employee cards.
		string effectType = RenlaTia.GetData( "opportunities", oppID, "effectType" );
		string effectVar = RenlaTia.GetData( "opportunities", oppID, "effectVar" );
		
		//Set the common texts
		pLabelTitle.GetComponent<UILabel>().text = RenlaTia.GetData( "opportunities", oppID, "title" );
		pLabelPrice.GetComponent<UILabel>().text = "Price: $" + UnityBuiltins.parseInt( RenlaTia.GetData( "opportunities", oppID, "price" ) ).ToString( "#,#" );
		
		//If this is a free opportunity, set to free
		if ( UnityBuiltins.parseInt( RenlaTia.GetData( "opportunities", oppID, "price" ) ) == 0 )
			pLabelPrice.GetComponent<UILabel>().text = RenlaTia.GetString( "free" );
		
		// The type field is also used as a key for the display string shown after "Type: ".
		pLabelType.GetComponent<UILabel>().text = "Type: " + RenlaTia.GetString( type );
		pLabelEffect.GetComponent<UILabel>().text = RenlaTia.GetData( "opportunities", oppID, "effect" );
		
		//Switch type to set icon
		switch ( type )
		{
		case "products":
			pFace.SetActive( false );
			pIcon.SetActive( true );
			
			//set icon accordingly
			if ( effectType == "product" )
				pIcon.GetComponent<UISprite>().spriteName = "Product " + RenlaTia.GetData( "products", effectVar, "image" );
			else
				pIcon.GetComponent<UISprite>().spriteName = "Gears Small";
			// Only effects that grant a product show that product's image; all other product-type
			// effects show the generic gears icon.
			break;
		case "employees":
			//extract employee face from effect variable
			string faceSpriteName = YTBVars.pFaceStrings[UnityBuiltins.parseInt( effectVar )] + " S";
			
			//Set employee name
			pLabelTitle.GetComponent<UILabel>().text = pLabelTitle.GetComponent<UILabel>().text.Replace( "(NAME)", RenlaTia.GetData( "employees", effectVar.ToString(), "name" ) );
			
			//activate face
			pFace.SetActive( true );
			pIcon.SetActive( false );

			//Set the employee face
			pFace.GetComponent<UISprite>().spriteName = faceSpriteName;
			// MakePixelPerfect resets the scale to the sprite's own size, so the 0.7 shrink must
			// come after it or it would be undone.
			pFace.GetComponent<UISprite>().MakePixelPerfect();
			Vector3 faceScale = pFace.transform.localScale;
			faceScale.x = faceScale.x * 0.7f;
			faceScale.y = faceScale.y * 0.7f;
			pFace.transform.localScale = faceScale;
			Vector3 facePosition = pFace.transform.localPosition;
			// z of -1 draws the face in front of the card at the same layer on every card.
			facePosition.z = -1;
			pFace.transform.localPosition = facePosition;
			break;
		case "misc":
			pFace.SetActive( false );
			pIcon.SetActive( true );
			pIcon.GetComponent<UISprite>().spriteName = "Question Mark Small";
			// A type outside these cases leaves the icon and face as the card last set them.
			break;
		}
	}
}

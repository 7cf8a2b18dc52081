using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using Object = System.Object;

/// <summary>
/// Opportunity.
/// </summary>
[System.Serializable]
public class Opportunity : MonoBehaviour
{
	//Main Variables
	public string pID;
	/// <summary>
	/// True when the window is opened to offer a purchase; false when it only announces a new
	/// opportunity, which Close then follows with a check on how many opportunities are held.
	/// </summary>
	public bool pPurchase;
	
	//Positional Variables
	int pEmployeeIDHolder;
	/// <summary>
	/// Holds the employee index and callback name across the "already has an effect" message box,
	/// so RemoveEffect can replay the original boost call after the player answers yes.
	/// </summary>
	string pFunctionNameHolder;

	//Display Variables
	public GameObject pIconProducts;
	public GameObject pIconEmployees;
	public GameObject pIconMisc;
	
	public GameObject pSold;
	public GameObject pSoldBox;

	public GameObject pLabelTitle;
	public GameObject pLabelPrice;
	public GameObject pLabelDescription;
	public GameObject pLabelEffect;	
	
	public GameObject pEmployeePanel;
	public GameObject pProductPanel;
	
	public GameObject pButtonPurchase;
	public GameObject pButtonClose;
	public GameObject pButtonCancel;
	public GameObject pButtonCantAfford;
	
	/// <summary>
	/// Window index captured in Open and restored by Close, so the camera returns to wherever the
	/// player was before this window appeared.
	/// </summary>
	int pPreviousWindow;
	
	//Script Objects
	GameState pCompGameState;
	
	//Referenced Scripts
	public GameObject pOpportunityMenu;
	
	//Opportunity Variables
	int pPrice;
	/// <summary>
	/// pType picks the icon or panel layout ("products", "employees", "misc"); pEffectType picks
	/// what buying does. They are separate data fields and may not line up.
	/// </summary>
	string pType;
	string pEffectType;
	/// <summary>
	/// Read per effect type: a product id, an employee index, a morale amount, a cash multiplier or
	/// per-item bonus, a salary discount, or an effect value passed to the employee.
	/// </summary>
	string pEffectVar;
	/// <summary>
	/// Parsed from data in Open but not read anywhere else in this class.
	/// </summary>
	float pLeaveTime;
	bool pLeaveGrey;
	
	public GameObject pGreyPanel;
	
	public GameObject pParticleEffect;
	
	/// <summary>
	/// Open the specified id and purchase.
	/// </summary>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	/// <param name='purchase'>
	/// Purchase.
	/// </param>
	public void Open( string id, bool purchase )
	{
		//Initialize persistant game objects
		pCompGameState = ( GameState )GameObject.Find("GameState").GetComponent( typeof( GameState ) );
		
		//Set local id
		pID = id;
		
		//Set purchase
		pPurchase = purchase;
		
		//Set previous window
		pPreviousWindow = JVars.pActiveWindow;
		
		//Activate game object
		RenlaTia.ActivateAll( gameObject );
		
		//Deactivate sold sprite
		pSold.SetActive( false );
		
		//Set local price
		pPrice = UnityBuiltins.parseInt( RenlaTia.GetData( "opportunities", id, "price" ) );
		
		//Set local type
		pType = RenlaTia.GetData( "opportunities", id, "type" );
		
		//Set local effect type
		pEffectType = RenlaTia.GetData( "opportunities", id, "effectType" );
		
		//Set local effect variable
		pEffectVar = RenlaTia.GetData( "opportunities", id, "effectVar" );
		
		//Set local leave time
		pLeaveTime = UnityBuiltins.parseFloat( RenlaTia.GetData( "opportunities", id, "leaveTime" ) );
		
		//Set the title text
		pLabelTitle.GetComponent<UILabel>().text = RenlaTia.GetData( "opportunities", id, "title" );
		
		//Set the price text
		pLabelPrice.GetComponent<UILabel>().text = "Price: $" + pPrice.ToString( "#,#" );
		
		//If this is a free opportunity, set to free
		if ( pPrice == 0 )
			pLabelPrice.GetComponent<UILabel>().text = RenlaTia.GetString( "free" );
		
		//Set the description
		pLabelDescription.GetComponent<UILabel>().text = RenlaTia.GetData( "opportunities", id, "description" );
		
		//Set the effect text
		pLabelEffect.GetComponent<UILabel>().text = RenlaTia.GetData( "opportunities", id, "effect" );
		
		//Check purchase button
		if ( purchase )
		{
			//Check if cash is sufficient
			if ( ( ( GameState )GameObject.Find( "GameState" ).GetComponent( typeof( GameState ) ) ).pCash >= pPrice )
			{
				//Activate cost button
				pButtonPurchase.SetActive( true );
				
				//Deactivate can't afford buttoon
				pButtonCantAfford.SetActive( false );
			}
			else
			{
				//Activate can't afford buttoon
				pButtonCantAfford.SetActive( true );
				
				//Deactivate purchase button
				pButtonPurchase.SetActive( false );
			}
			
			//Activate cancel button
			pButtonCancel.SetActive( true );
				
			//Deactivate close button
			pButtonClose.SetActive( false );
		}
		
		//If not to be purchased, just show
		else
		{
			//Activate close button
			pButtonClose.SetActive( true );
				
			//Deactivate purchase button
			pButtonPurchase.SetActive( false );
			
			//Deactivate can't afford buttoon
			pButtonCantAfford.SetActive( false );
			
			//Deactivate cancel button
			pButtonCancel.SetActive( false );
		
			//Add opportunity to state object
			pCompGameState.AddOpportunity( id );
			
			//Activate particle effect
			pParticleEffect.SetActive( true );
			// Stop and Clear before Play restart the burst from nothing, so particles left over
			// from an earlier opening do not carry into this one.
			pParticleEffect.GetComponent<ParticleSystem>().Stop();
			pParticleEffect.GetComponent<ParticleSystem>().Clear();
			pParticleEffect.GetComponent<ParticleSystem>().Play();
			
			//Play sound
			Sounds.NewOpportunity();
		}
			
		//Switch type
		switch ( pType )
		{
		// An opportunity that grants a product shows the product panel; any other product-type
		// effect shows only the generic products icon.
		case "products":
			//Show products icon
			if ( pEffectType != "product" )
			{
				pIconProducts.SetActive( true );
				pIconEmployees.SetActive( false );
				pIconMisc.SetActive( false );
				pEmployeePanel.SetActive( false );
				pProductPanel.SetActive( false );
			}
			
			//Show product panel
			else
			{
				pIconProducts.SetActive( false );
				pIconEmployees.SetActive( false );
				pIconMisc.SetActive( false );
				pEmployeePanel.SetActive( false );
				pProductPanel.SetActive( true );
				pProductPanel.GetComponent<ProductInfo>().ShowInfo( pEffectVar );
			}
			break;
		// A hire replaces "(NAME)" in the title with the new employee's name, taking effectVar as
		// the employee data id.
		case "employees":			
			//Show employee panel
			if ( pEffectType == "hire" )
			{
				//Set title to name of new employee
				pLabelTitle.GetComponent<UILabel>().text = pLabelTitle.GetComponent<UILabel>().text.Replace( "(NAME)", RenlaTia.GetData( "employees", pEffectVar.ToString(), "name" ) );
				
				pIconProducts.SetActive( false );
				pIconEmployees.SetActive( false );
				pIconMisc.SetActive( false );
				pEmployeePanel.SetActive( true );
				pEmployeePanel.GetComponent<EmployeeInfo>().ShowInfo( UnityBuiltins.parseInt( pEffectVar ) );
			}
			
			//Show employees icon
			else
			{
				pIconProducts.SetActive( false );
				pIconEmployees.SetActive( true );
				pIconMisc.SetActive( false );
				pEmployeePanel.SetActive( false );
			}
			
			//Close product panel
			pProductPanel.SetActive( false );
			break;
		// A pType outside these three cases leaves the icons and panels as they were last set.
		case "misc":
			pIconProducts.SetActive( false );
			pIconEmployees.SetActive( false );
			pIconMisc.SetActive( true );
			pEmployeePanel.SetActive( false );
			pProductPanel.SetActive( false );
			break;
		}
		
		//Animate in menu
		iTween.MoveFrom( gameObject, new Hashtable() { { "y", gameObject.transform.position.y +100 }, { "time", 0.7f } } );
		
		//move camera to top
		RenlaTia.ChangeActiveWindow( 3, "Main GUI Camera" );
	
	}
	
	/// <summary>
	/// Purchase this instance.
	/// </summary>
	public void Purchase()
	{
		//Check tutorial
		if ( !YTBVars.pTutorial.Click( "opportunityPurchase" ) )
			return;
		
		//Get menus from state object scripts
		SelectEmployeeMenu compMenu = ( SelectEmployeeMenu )( pCompGameState.pSelectEmployeeMenu.GetComponent( typeof( SelectEmployeeMenu ) ) );
		SelectProductMenu productMenu = ( SelectProductMenu )( pCompGameState.pSelectProductMenu.GetComponent( typeof( SelectProductMenu ) ) );
		SelectOpportunityMenu opportunityMenu = ( SelectOpportunityMenu )( pCompGameState.pSelectOpportunityMenu.GetComponent( typeof( SelectOpportunityMenu ) ) );
		
		//Switch for separate function thats not CompletePurchase
		switch ( pEffectType )
		{
		// When every product slot is full, the player must choose a product to drop first; the
		// menu then calls AddProduct with that index. Otherwise -1 means nothing is dropped.
		case "product":
			if ( pCompGameState.pProductIDs.length >= pCompGameState.pProductSlots )
				( ( SelectProductMenu )( pCompGameState.pSelectProductMenu.GetComponent( typeof( SelectProductMenu ) ) ) ).Open( "dropProductHeader", gameObject, "AddProduct" );
			else
				AddProduct( -1 );
			break;
		// When staff count equals the desk count, the player must pick someone to fire before the
		// hire. The count may include a slot other than real hires (NumEmployeeBonus subtracts
		// one), so confirm what pEmployees holds before changing this test.
		case "hire":
			//Get number of desks in the office
			int numDesks = ( ( Office )( pCompGameState.pOffice.GetComponent( typeof( Office ) ) ) ).pNumDesks;
			
			//display message about firing yourself
			if ( pCompGameState.pEmployees.length == numDesks )
				compMenu.Open( pCompGameState.pEmployees, "fireHeader", gameObject, "Hire" );
			else
				Hire( -1 );
			break;
		// Only these cases open a picker menu; the menu calls back the named method on this object
		// with the chosen index. Renaming any of those methods breaks the callback.
		case "morale1":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "BoostMorale" );
			break;
		case "moraleAll":
			BoostMorale( -1 );
			break;
		// A product slot has no further choice, so the sale runs at once; the slot is unlocked in
		// CompletePurchase after the sold animation.
		case "productSlot":
			Sold();
			break;
		case "productPrice":
			//Open menu
			productMenu.Open( "selectProduct", gameObject, "ProductPrice" );
			break;
		case "opportunitySell":
			//Open menu
			opportunityMenu.Open( "selectOpportunity", gameObject, "SellOpportunity" );
			break;
		case "sellBoost":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "SellBoost" );
			break;
		case "motivationBoost":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "MotivationBoost" );
			break;
		case "advertiseBoost":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "AdvertiseBoost" );
			break;
		case "studyBoost":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "StudyBoost" );
			break;
		case "allBoost":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "AllBoost" );
			break;
		case "numEmployeeBonus":
			NumEmployeeBonus();
			break;
		case "numProductBonus":
			NumProductBonus();
			break;
		case "salaryDiscount":
			SalaryDiscount();
			break;
		case "speedBoost":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "SpeedBoost" );
			break;
		case "sellIncrease":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "SellIncrease" );
			break;
		case "advertiseIncrease":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "AdvertiseIncrease" );
			break;
		case "motivationIncrease":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "MotivationIncrease" );
			break;
		case "researchIncrease":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "ResearchIncrease" );
			break;
		case "allIncrease":
			//Open menu
			compMenu.Open( pCompGameState.pEmployees, "selectEmployee", gameObject, "AllIncrease" );
			break;
		// Any effect type not listed here skips charging and deletion and goes straight to
		// CompletePurchase.
		default:
			CompletePurchase();
			break;
		}
	}
	
	/// <summary>
	/// Sold this instance.
	/// </summary>
	public void Sold()
	{
		//Animate sold
		AnimateSold();
		
		//Remove opp and cash
		RemoveOpportunityAndCash();
	}
	
	/// <summary>
	/// Purchases the and close.
	/// </summary>
	public void PurchaseAndClose()
	{
		//Animate sold
		AnimateSold();
		
		//Remove opp and cash
		RemoveOpportunityAndCash();
	}
	
	/// <summary>
	/// Animates the sold.
	/// </summary>
	public void AnimateSold()
	{		
		//Play sound
		Sounds.BuyOpportunity();
		
		//Deactivate purchase button
		pButtonPurchase.SetActive( false );
				
		//Deactivate cancel button
		pButtonCancel.SetActive( false );
		
		//Enable sold box
		RenlaTia.ActivateAll( pSold );
		
		//Animate from small to large
		iTween.ScaleFrom( pSold, new Hashtable() { { "scale", new Vector3( 130, 130, 1 ) }, { "easetype", "easeinQuad" }, { "time", 0.3f } } );
		
		//punch bottom to up
		iTween.PunchScale( gameObject, new Hashtable() { { "amount", new Vector3( 0.25f, 0.25f, 1 ) }, { "time", 0.1f }, { "delay", 0.3f } } );
		
		//Animate to center
		iTween.MoveTo( pSold, new Hashtable() { { "delay", 1.5f }, { "oncompletetarget", gameObject }, { "oncomplete", "CompletePurchase" } } );
	}
		
	//Purchase complete
	/// <summary>
	/// Completes the purchase.
	/// </summary>
	public void CompletePurchase()
	{	
		//Get menus from state object scripts
		SelectEmployeeMenu compMenu = ( SelectEmployeeMenu )( pCompGameState.pSelectEmployeeMenu.GetComponent( typeof( SelectEmployeeMenu ) ) );
		// productMenu and opportunityMenu are fetched here but not used in this method.
		SelectProductMenu productMenu = ( SelectProductMenu )( pCompGameState.pSelectProductMenu.GetComponent( typeof( SelectProductMenu ) ) );
		SelectOpportunityMenu opportunityMenu = ( SelectOpportunityMenu )( pCompGameState.pSelectOpportunityMenu.GetComponent( typeof( SelectOpportunityMenu ) ) );
		
		//Close type for the opportunities menu
		int closeType = 1;
		
		// The window is closed before the effect is applied, so any window opened by the effect is
		// not hidden by this object's Close.
		Close();
		
		( ( OpportunitiesMenu )( pOpportunityMenu.GetComponent( typeof( OpportunitiesMenu ) ) ) ).Close( closeType );
		
		// Only product, hire and productSlot effects are applied here, after the sold animation.
		// Every other effect has already been applied by its callback, so the default case only
		// closes the windows.
		switch ( pEffectType )
		{
		case "product":
			pCompGameState.AddProduct( pEffectVar );
			break;
		case "hire":
			pCompGameState.HireEmployee( UnityBuiltins.parseInt( pEffectVar ) );
			break;
		case "productSlot":
			pCompGameState.UnlockProductSlot();
			break;
		default:
			CloseAll();
			break;
		}
		
	}
	
	/// <summary>
	/// Close the instance.
	/// </summary>
	public void Close()
	{
		//Deactivate opportunity object
		gameObject.SetActive( false );
		
		//Move camera back to prev location
		RenlaTia.ChangeActiveWindow( pPreviousWindow, "Main GUI Camera" );
		
		//Deactivate particle effect;
		pParticleEffect.SetActive( false );
		
		//If not purchasable, check for max opp levels and remove opp if need be
		if ( !pPurchase )
			pCompGameState.CheckTooManyOpportunities();
	}
	
	/// <summary>
	/// Close opportunity if clicked.
	/// </summary>
	public void CloseClick()
	{
		//Check tutorial
		if ( !YTBVars.pTutorial.Click( "opportunityClose" ) )
			return;
		
		//Play sound
		Sounds.Click();
		
		// A plain close does not close the opportunities menu behind this window; CloseAll does.
		Close();
	}
	
	/// <summary>
	/// Closes all windows and returns to main menu.
	/// </summary>
	public void CloseAll()
	{
		// A close type of 0 is passed here; CompletePurchase passes 1. The meaning of each value
		// belongs to OpportunitiesMenu.
		CloseAll( 0 );
	}
	
	/// <summary>
	/// Closes all windows and returns to main menu.
	/// </summary>
	public void CloseAll( Object closeType )
	{
		// Takes an Object so it can be the target of a message with any argument; Convert.ToInt32
		// turns it into the menu's int close type.
		Close();
		( ( OpportunitiesMenu )( pOpportunityMenu.GetComponent( typeof( OpportunitiesMenu ) ) ) ).Close( System.Convert.ToInt32( closeType ) );
	}
	
	/// <summary>
	/// Removes the opportunity from list so it wont regenerate, and also removes the cash.
	/// </summary>
	public void RemoveOpportunityAndCash()
	{
		//Drop opportunity (so wont be regenerated)
		pCompGameState.DeleteOpportunity( pID );
		
		//Remove cash
		pCompGameState.AddCash( -1 * pPrice );
	}
	
	/// <summary>
	/// Adds product with drop id.
	/// </summary>
	/// <param name='dropProductID'>
	/// Drop product ID.
	/// </param>
	public void AddProduct( int dropProductID )
	{
		//drop product if valid
		if ( dropProductID != -1 )
			pCompGameState.DropProduct( dropProductID );
		
		//add new product
		PurchaseAndClose();
	}
	
	/// <summary>
	/// Hire a new employee, firing the specified employee first.
	/// </summary>
	/// <param name='fireEmployeeID'>
	/// Fire employee ID (-1 for none).
	/// </param>
	public void Hire( int fireEmployeeID )
	{
		//fire employee if valid
		if ( fireEmployeeID != -1 )
			pCompGameState.FireEmployee( fireEmployeeID );
		
		//Hire new employee
		PurchaseAndClose();
	}
	
	/// <summary>
	/// Boosts the morale of an employee with a specific ID.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID (-1 for all employees).
	/// </param>
	public void BoostMorale( int employeeID )
	{
		//all employees
		if ( employeeID == -1 )
		{
			// The loop starts at index 1, so the entry at index 0 of pEmployees never gets the
			// morale boost.
			Employee compEmployee = null;
			
			//Loop through list of employees
			for ( int i = 1; i < pCompGameState.pEmployees.length; i ++ )
			{
				//Cast into an employee script
				compEmployee = ( Employee )( ( pCompGameState.pEmployees[i] as GameObject ).GetComponent( typeof( Employee ) ) );
				
				//Boost morale
				compEmployee.AdjustEnergy( UnityBuiltins.parseFloat( pEffectVar ) );
			}
			
			//close menu and activate MainMenu
			PurchaseAndClose();
		}
		
		//one employee
		else
		{
			//close menu and activate MainMenu
			PurchaseAndClose();
			
			//Get employee object from id and set it to an employee script object
			Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
			
			//Boost morale
			compEmployee.AdjustEnergy( UnityBuiltins.parseFloat( pEffectVar ) );
		}
	}
	
	/// <summary>
	/// Adjust price of product.
	/// </summary>
	/// <param name='productID'>
	/// Product ID.
	/// </param>
	public void ProductPrice( int productID )
	{
		// Moves the chosen product up two profit levels. productID indexes pProductIDs, and the id
		// found there is the key into pProducts. For example, profitLevel 3 becomes 5.
		print( "Product Price function" );
		
		//Convert product id to string
		string prodID = pCompGameState.pProductIDs[productID].ToString();
		
		//Convert product to hashtable from state object
		Hashtable data = ( pCompGameState.pProducts[prodID] as Hashtable );
		
		//Get profit level as int
		int profitLevel = RenlaTia.ObjectToInt( data[ "profitLevel" ] );
		
		//Add to it for 2 levels
		profitLevel += 2;
		
		//Resave to hashtable
		data[ "profitLevel" ] = profitLevel;
		
		//Hide current menu
		PurchaseAndClose();
	}
	
	/// <summary>
	/// Sells the opportunity with an ID and gets a refund on that opportunities cost.
	/// </summary>
	/// <param name='oppID'>
	/// Opp ID.
	/// </param>
	public void SellOpportunity( int oppID )
	{
		//Convert opportunity id to string
		string oppIDString = pCompGameState.pOpportunities[oppID].ToString();
		
		//Get cost of that opportunity
		int cost = UnityBuiltins.parseInt( RenlaTia.GetData( "opportunities", oppIDString, "price" ) );
		
		//Drop opportunity to be resold
		pCompGameState.DropOpportunity( oppID );
		
		//Add refund to cash
		pCompGameState.AddCash( cost * UnityBuiltins.parseInt( pEffectVar ) );
		
		//Hide current menu
		PurchaseAndClose();
	}
	
	/// <summary>
	/// Boosts a employee by increase the cash they get for each sale.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void SellBoost( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "SellBoost" );
		else
		{
			//Set effect in employee script
			compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), GetClockTime() );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Boosts a employee by decreasing motication deteriation.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void MotivationBoost( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "MotivationBoost" );
		else
		{
			//Set effect in employee script
			compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), GetClockTime() );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Boosts a employee by increasing the cash it starts each new product with.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void AdvertiseBoost( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "AdvertiseBoost" );
		else
		{
			//Set effect in employee script
			compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), GetClockTime() );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Boosts a employee by increasing research rates.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void StudyBoost( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "StudyBoost" );
		else
		{
			//Set effect in employee script
			compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), GetClockTime() );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Boosts a emplyee by increasing all stats
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void AllBoost( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "AllBoost" );
		else
		{
			//Set effect in employee script
			compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), GetClockTime() );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Boosts a employee's speed.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void SpeedBoost( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "SpeedBoost" );
		else
		{
			//Set effect in employee script
			compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), GetClockTime() );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Gives the player cash for each emplyoee they have.
	/// </summary>
	public void NumEmployeeBonus()
	{
		// The first entry of pEmployees is not counted. With 5 entries and effectVar 100, the
		// bonus is 4 × 100 = 400.
		int employeeCount = pCompGameState.pEmployees.length - 1;
		int givenCash = employeeCount * UnityBuiltins.parseInt( pEffectVar );
		
		//Add cash
		pCompGameState.AddCash( givenCash );
		
		//Hide current menu
		PurchaseAndClose();
	}
	
	/// <summary>
	/// Gives the player cash for each product they have.
	/// </summary>
	public void NumProductBonus()
	{
		// Every product counts here. With 3 products and effectVar 250, the bonus is 750.
		int productCount = pCompGameState.pProductIDs.length;
		int givenCash = productCount * UnityBuiltins.parseInt( pEffectVar );
		
		//Add cash
		pCompGameState.AddCash( givenCash );
		
		//Hide current menu
		PurchaseAndClose();
	}
	
	/// <summary>
	/// Discounts future salary payouts.
	/// </summary>
	public void SalaryDiscount()
	{
		//Decrease salary in state object
		pCompGameState.SetSalaryDiscount( UnityBuiltins.parseFloat( pEffectVar ) );
		
		//Hide current menu
		PurchaseAndClose();
	}
	
	/// <summary>
	/// Adds to sell amount of employee.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void SellIncrease( int employeeID )
	{
		// This case calls Sold rather than PurchaseAndClose; both call the same two steps in the
		// same order.
		print( "sell increase function" );
		
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "SellIncrease" );
		else
		{
			//Set effect in employee script
			StartCoroutine( compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), -1, ( int )( GetClockTime() * 0.5f ) ) );
			
			//Hide current menu
			Sold();
		}
	}
	
	/// <summary>
	/// Adds to ad amount of employee.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void AdvertiseIncrease( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "AdvertiseIncrease" );
		else
		{
			//Set effect in employee script
			StartCoroutine( compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), -1, ( int )( GetClockTime() * 0.5f ) ) );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Adds to motivation amount of employee.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void MotivationIncrease( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "MotivationIncrease" );
		else
		{
			//Set effect in employee script
			StartCoroutine( compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), -1, ( int )( GetClockTime() * 0.5f ) ) );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Adds to research amount of employee.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void ResearchIncrease( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "ResearchIncrease" );
		else
		{
			//Set effect in employee script
			StartCoroutine( compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), -1, ( int )( GetClockTime() * 0.5f ) ) );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Adds to all stats amount of employee.
	/// </summary>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public void AllIncrease( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//See if employee already has an effect
		if ( IsEmployeeEffect( employeeID ) )
			HandleEmployeeEffect( employeeID, "AllIncrease" );
		else
		{
			//Set effect in employee script
			StartCoroutine( compEmployee.SetEffect( pEffectType.ToString(), pEffectVar.ToString(), -1, ( int )( GetClockTime() * 0.5f ) ) );
			
			//Hide current menu
			PurchaseAndClose();
		}
	}
	
	/// <summary>
	/// Determines if this employee ID already has an effect.
	/// </summary>
	/// <returns>
	/// true if this instance is employee effect the specified employeeID; otherwise, false.
	/// </returns>
	/// <param name='employeeID'>
	/// Employee ID.
	/// </param>
	public bool IsEmployeeEffect( int employeeID )
	{
		//Get employee from state arra
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		// The effect slot counts as free when it holds "none" or an empty string; any other value
		// counts as an active effect.
		return compEmployee.pEffect != "none" && compEmployee.pEffect != string.Empty;
	}
	
	/// <summary>
	/// Asks whether to replace the employee's current effect. "Yes" calls RemoveEffect, which
	/// replays functionName; "No" calls Close, and nothing is charged.
	/// </summary>
	public void HandleEmployeeEffect( int employeeID, string functionName )
	{
		//save variables
		pEmployeeIDHolder = employeeID;
		pFunctionNameHolder = functionName;
		
		//Get employee from state array
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[employeeID] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		// The message box calls the named methods on this gameObject by name, so RemoveEffect and
		// Close must keep those names.
		MessageBox mBox = ( MessageBox )( pCompGameState.pMessageBox.GetComponent( typeof( MessageBox ) ) );
		
		string message = RenlaTia.GetString( "alreadyHasEffect" );
		message = message.Replace( "(EMPLOYEE)", compEmployee.pName );
		
		mBox.AddMessage( new Hashtable(){{ "title", RenlaTia.GetString( "notice" ) }, { "message", message }, { "button1Text", RenlaTia.GetString( "yes" ) }, { "button1Target", gameObject }, { "button1Function", "RemoveEffect" }, { "button2Text", RenlaTia.GetString( "no" ) }, { "button2Target", gameObject }, { "button2Function", "Close" } } );
		mBox.Open();
	}
	
	/// <summary>
	/// Removes the employee effect and set effect.
	/// </summary>
	public void RemoveEffect()
	{
		//Check employee ID
		Employee compEmployee = ( Employee )( ( pCompGameState.pEmployees[pEmployeeIDHolder] as GameObject ).GetComponent( typeof( Employee ) ) );
		
		//remove effect
		StartCoroutine( compEmployee.RemoveEffect( false ) );
		
		//send to correct function
		switch ( pFunctionNameHolder )
		{
		// These names must match the strings passed to HandleEmployeeEffect. An unmatched name
		// removes the effect and applies nothing.
		case "SellBoost":
			SellBoost( pEmployeeIDHolder );
			break;
		// By the time this replay runs, IsEmployeeEffect may still see the old effect if
		// RemoveEffect has not yet cleared it, which would bring the prompt up again.
		case "MotivationBoost":
			MotivationBoost( pEmployeeIDHolder );
			break;
		case "AdvertiseBoost":
			AdvertiseBoost( pEmployeeIDHolder );
			break;
		case "StudyBoost":
			StudyBoost( pEmployeeIDHolder );
			break;
		case "SpeedBoost":
			SpeedBoost( pEmployeeIDHolder );
			break;
		case "AllBoost":
			AllBoost( pEmployeeIDHolder );
			break;
		case "SellIncrease":
			SellIncrease( pEmployeeIDHolder );
			break;
		case "AdvertiseIncrease":
			AdvertiseIncrease( pEmployeeIDHolder );
			break;
		case "MotivationIncrease":
			MotivationIncrease( pEmployeeIDHolder );
			break;
		case "ResearchIncrease":
			ResearchIncrease( pEmployeeIDHolder );
			break;
		case "AllIncrease":
			AllIncrease( pEmployeeIDHolder );
			break;
		}
	}
	
	/// <summary>
	/// Gets game time for this application.
	/// </summary>
	/// <returns>
	/// The clock time.
	/// </returns>
	public int GetClockTime()
	{
		//Get time from HUD
		return UnityBuiltins.parseInt( ( ( HUD )pCompGameState.pHUD.GetComponent( typeof( HUD ) ) ).pClockTicks );
	}
}

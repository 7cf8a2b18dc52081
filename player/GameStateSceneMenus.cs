using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Scene "GameState", part two: the employee card with its task tabs, the dialogue and message
/// boxes, the opportunities, products and employees menus, the pickers and the opportunity window.
/// </summary>
public static partial class GameStateScene
{
	// ------------------------------------------------------------------ employee card and tabs

	static void BuildEmployeeCardAndTabs()
	{
		GameObject card = Off(Make("Employee Card", null, W1));
		BuildEmployeeCard(card, true);
		sGame.pEmployeeCard = card;

		// The task tabs. TabMenu.Start sets the tab positions Open needs, so the menu is active when
		// the scene starts and hides itself once that has run.
		GameObject tabs = Make("Tab Menu", null, W1);
		TabMenu tabMenu = tabs.AddComponent<TabMenu>();
		tabMenu.pTab = Sprite(tabs, "Tab Highlight", "Tab");
		tabMenu.pGreenTab = Sprite(tabs, "Green Tab");
		tabMenu.pTipLabel = Label(tabs, "Tip", "");
		string[] tabNames = { "Research", "Sell", "Advertise", "Study", "Motivate" };
		tabMenu.pTabs = new GameObject[5];
		for (int i = 0; i < 5; i++)
			tabMenu.pTabs[i] = Button(tabs, tabNames[i] + " Tab", tabs, "Click" + tabNames[i], tabNames[i]);
		Button(tabs, "Close Button", tabs, "CloseButton", "Close");

		tabMenu.pOptions = new GameObject[5];
		for (int i = 0; i < 5; i++)
			tabMenu.pOptions[i] = Make(tabNames[i] + " Options", tabs);

		// Research: products, employees, misc.
		GameObject research = tabMenu.pOptions[0];
		string[] researchNames = { "Products", "Employees", "Misc" };
		for (int i = 0; i < 3; i++)
		{
			GameObject button = IntButton(research, "Research " + researchNames[i], sState, "ActionResearch", i, researchNames[i]);
			tabMenu.pResearchButtons[i] = button;
			tabMenu.pResearchGreys[i] = Sprite(button, "Grey");
			tabMenu.pResearchDescriptions[i] = Label(research, "Description " + researchNames[i], "");
		}

		// Sell: the seven product slots; a stocked card sells its product.
		GameObject sell = tabMenu.pOptions[1];
		for (int i = 0; i < 7; i++)
		{
			GameObject productCard = ProductCardObject(sell, "Product Card " + i, true, true, false, true);
			Wire(productCard, productCard, "Sell");
		}
		tabMenu.pProductCard = sell;

		// Advertise: six adverts, locked by the advertise stat, greyed when too dear.
		GameObject advertise = tabMenu.pOptions[2];
		for (int i = 0; i < 6; i++)
		{
			GameObject button = IntButton(advertise, "Advertise " + i, sState, "ActionAdvertise", i, "Advert " + (i + 1));
			tabMenu.pAdvertiseButtons[i] = button;
			tabMenu.pAdvertiseLocks[i] = Sprite(button, "Lock");
			tabMenu.pAdvertiseGreys[i] = Sprite(button, "Grey");
			tabMenu.pAdvertiseInfo[i] = Label(button, "Info", "");
		}
		// The advertise stat each advert needs.
		tabMenu.pAdvertiseStats = new int[] { 0, 20, 35, 50, 65, 80 };

		// Study: research, sell, advertise, motivate.
		GameObject study = tabMenu.pOptions[3];
		string[] studyNames = { "Research", "Sell", "Advertise", "Motivate" };
		for (int i = 0; i < 4; i++)
		{
			GameObject button = IntButton(study, "Study " + studyNames[i], sState, "ActionStudy", i, studyNames[i]);
			button.AddComponent<UIButton>();
			tabMenu.pStudyButtons[i] = button;
			tabMenu.pStudyGreys[i] = Sprite(button, "Grey");
			tabMenu.pStudyInfo[i] = Label(button, "Info", "");
		}

		// Motivate: card i shows co-worker pEmployees[i]; a click motivates that one.
		GameObject motivate = tabMenu.pOptions[4];
		for (int i = 1; i <= 6; i++)
		{
			GameObject coworker = ParamButton(motivate, "Motivate Card " + i, sState, "ActionMotivate", i);
			BuildEmployeeCard(coworker);
			tabMenu.pEmployeeCards[i - 1] = coworker;
		}

		tabs.AddComponent<HideAfterStart>();
		sGame.pTabsMenu = tabs;
	}

	/// <summary>
	/// An employee card: the active employee's card (active true: larger face, close and cancel
	/// buttons) and the cards in the employee menus share this layout.
	/// </summary>
	static void BuildEmployeeCard(GameObject card, bool active = false)
	{
		EmployeeCard compCard = card.AddComponent<EmployeeCard>();
		compCard.pFaceSize = active ? "L" : "S";
		Sprite(card, "Background", "Employee Card");
		compCard.pFace = Sprite(card, "Face", "Silhouette " + compCard.pFaceSize);
		compCard.pLabelName = Label(card, "Name", "");
		GameObject info = Make("Info", card);
		compCard.pInfo = info;
		compCard.pLabelResearch = StatLabel(info, "Research");
		compCard.pLabelSell = StatLabel(info, "Sell");
		compCard.pLabelAdvertise = StatLabel(info, "Advertise");
		compCard.pLabelMotivate = StatLabel(info, "Motivate");
		compCard.pLabelSalary = StatLabel(info, "Salary");
		Label(info, "Title Energy", "Energy");
		compCard.pEnergyBar = Make("Energy Bar", info);
		compCard.pEnergyBar.AddComponent<UIFilledSprite>().spriteName = "Energy Fill";
		compCard.pLabelEnergy = Label(info, "Energy", "");
		compCard.pEffectIcon = Sprite(info, "Effect Icon");
		compCard.pTaskShort = Label(info, "Task Short", "");
		compCard.pTaskLong = Label(info, "Task Long", "");
		compCard.pProgressBar = Meter(info, "Progress Bar", "Fill", "Progress Fill");
		compCard.pEmpty = Label(card, "Empty", "Empty desk");
		compCard.pLocked = Sprite(card, "Locked", "Lock");
		compCard.pGrey = Sprite(card, "Grey");
		if (active)
		{
			compCard.pButtonCancel = Button(card, "Cancel Button", card, "CancelClick", "Cancel task");
			compCard.pButtonClose = Button(card, "Close Button", card, "CloseClick", "Close");
		}
	}

	/// <summary>A stat's title label ("Title " + stat) and, returned, the empty label for its value.</summary>
	static GameObject StatLabel(GameObject parent, string stat)
	{
		Label(parent, "Title " + stat, stat);
		return Label(parent, stat, "");
	}

	/// <summary>A meter (UISlider) called name, with its fill sprite and a readout of its value.</summary>
	static GameObject Meter(GameObject parent, string name, string fillName, string fillSprite)
	{
		GameObject meter = Make(name, parent);
		meter.AddComponent<UISlider>();
		Sprite(meter, fillName, fillSprite);
		Readout(meter, "Value", meter);
		return meter;
	}

	/// <summary>A label under parent that reads out meter's value as a percentage.</summary>
	static GameObject Readout(GameObject parent, string name, GameObject meter)
	{
		GameObject label = Label(parent, name, "");
		label.AddComponent<MeterReadout>().pMeter = meter;
		return label;
	}

	/// <summary>A product card: name, profit stars, icon, popularity meter, grey and lock.</summary>
	static GameObject ProductCardObject(GameObject parent, string name, bool selectable, bool forSell, bool forAdvertise, bool showRange)
	{
		GameObject card = Make(name, parent);
		Clickable(card);
		ProductCard compCard = card.AddComponent<ProductCard>();
		compCard.pIsSelectable = selectable;
		compCard.pForSellMenu = forSell;
		compCard.pForAdvertiseMenu = forAdvertise;
		compCard.pShowRange = showRange;
		compCard.pGameState = sState;
		compCard.pProductBox = Sprite(card, "Box", "Product Box");
		compCard.pIcon = Sprite(card, "Icon", "Product");
		compCard.pLabelName = Label(card, "Name", "");
		compCard.pLabelProfitTitle = Label(card, "Profit Title", "");
		compCard.pLabelProfit = Label(card, "Profit", "");
		compCard.pStars = Make("Stars", card);
		for (int i = 0; i < 5; i++)
			compCard.pStarsArray[i] = Sprite(compCard.pStars, "Star " + i, "Star_Empty");
		compCard.pMeterPanel = Make("Meter Panel", card);
		compCard.pMeter = Make("Meter", compCard.pMeterPanel);
		compCard.pMeter.AddComponent<UIFilledSprite>().spriteName = "meter_prod_cold_tall";
		compCard.pMeterIcon = Sprite(compCard.pMeterPanel, "Meter Icon", "meter_iceicon");
		Readout(compCard.pMeterPanel, "Popularity", compCard.pMeter);
		compCard.pGrey = Sprite(card, "Grey");
		compCard.pLock = Sprite(card, "Lock");
		return card;
	}

	// ------------------------------------------------------------------ dialogue and messages

	static void BuildDialogueAndMessages()
	{
		GameObject dialogue = Off(Make("Dialogue Box", null, W2));
		DialogueBox box = dialogue.AddComponent<DialogueBox>();
		Sprite(dialogue, "Background", "Dialogue Background");
		box.pFace = Sprite(dialogue, "Face", "Silhouette L");
		box.pNameLabel = Label(dialogue, "Name", "");
		box.pDialogueLabel = Label(dialogue, "Text", "");
		box.pResultLabel = Label(dialogue, "Result", "");
		Button(dialogue, "Next Button", dialogue, "CloseClick", "Next");
		sGame.pDialogue = dialogue;

		GameObject message = Off(Make("Message Box", null, W4));
		MessageBox compMessage = message.AddComponent<MessageBox>();
		Sprite(message, "Background", "Message Background");
		compMessage.pTitle = Label(message, "Title", "");
		compMessage.pMessage = Label(message, "Message", "");
		compMessage.pButtonGreen = Button(message, "Green Button", message, "Button1Click", "");
		compMessage.pButtonGreenLabel = compMessage.pButtonGreen.transform.Find("Label").gameObject;
		compMessage.pButtonGrey = Button(message, "Grey Button", message, "Button1Click", "");
		compMessage.pButtonGreyLabel = compMessage.pButtonGrey.transform.Find("Label").gameObject;
		compMessage.pButtonRed = Button(message, "Red Button", message, "Button2Click", "");
		compMessage.pButtonRedLabel = compMessage.pButtonRed.transform.Find("Label").gameObject;
		compMessage.pGreyPanel = sGrey;
		sGame.pMessageBox = message;
	}

	// ------------------------------------------------------------------ menus

	static void BuildMenus()
	{
		// Opportunities held: eight cards, a click opens that opportunity to buy.
		GameObject opps = Off(Make("Opportunities Menu", null, W2));
		OpportunitiesMenu compOpps = opps.AddComponent<OpportunitiesMenu>();
		Label(opps, "Title", "Opportunities");
		compOpps.pGreyPanel = sGrey;
		compOpps.pOpportunityCards = new GameObject[8];
		for (int i = 0; i < 8; i++)
			compOpps.pOpportunityCards[i] = OpportunityCardObject(opps, "Card " + i);
		Button(opps, "Close Button", opps, "CloseClick", "Back");
		sGame.pOpportunitiesMenu = opps;

		// Products: seven slots, locked, empty or stocked.
		GameObject products = Off(Make("Products Menu", null, W2));
		ProductsMenu compProducts = products.AddComponent<ProductsMenu>();
		Label(products, "Title", "Products");
		compProducts.pGreyPanel = sGrey;
		for (int i = 0; i < 7; i++)
			ProductCardObject(products, "Product Menu Card " + i, false, false, false, false);
		compProducts.pClose = Button(products, "Close Button", products, "CloseClick", "Back");
		sGame.pProductsMenu = products;

		// Employees: six cards, hired, empty or locked.
		GameObject employees = Off(Make("Employees Menu", null, W2));
		EmployeesMenu compEmployees = employees.AddComponent<EmployeesMenu>();
		Label(employees, "Title", "Employees");
		compEmployees.pGreyPanel = sGrey;
		for (int i = 1; i <= 6; i++)
		{
			GameObject card = Make("Card " + i, employees);
			BuildEmployeeCard(card);
			compEmployees.pEmployeeCards[i - 1] = card;
		}
		Button(employees, "Close Button", employees, "CloseClick", "Back");
		sGame.pEmployeesMenu = employees;

		// The advertising result: the product's meter rising.
		GameObject result = Off(Make("Advertise Result", null, W1));
		sGame.pAdvertiseResult = ProductInfoObject(result, true);
	}

	/// <summary>An opportunity card: title, price, type, effect, icon or face; clicks go through JMessageOnClick.</summary>
	static GameObject OpportunityCardObject(GameObject parent, string name)
	{
		GameObject card = Make(name, parent);
		Clickable(card);
		card.AddComponent<JMessageOnClick>();
		OpportunityCard compCard = card.AddComponent<OpportunityCard>();
		Sprite(card, "Background", "Opportunity Card");
		compCard.pLabelTitle = Label(card, "Title", "");
		compCard.pLabelPrice = Label(card, "Price", "");
		compCard.pLabelType = Label(card, "Type", "");
		compCard.pLabelEffect = Label(card, "Effect", "");
		compCard.pIcon = Sprite(card, "Icon", "Question Mark Small");
		compCard.pFace = Sprite(card, "Face", "Silhouette S");
		return card;
	}

	/// <summary>
	/// A product info panel on go: image, profit stars, name and, when withMeter, the popularity
	/// meter (only for products already held).
	/// </summary>
	static GameObject ProductInfoObject(GameObject go, bool withMeter)
	{
		ProductInfo info = go.AddComponent<ProductInfo>();
		info.pProduct = Sprite(go, "Product", "Product");
		info.pName = Label(go, "Name", "");
		info.pLabelProfitTitle = Label(go, "Profit Title", "");
		info.pStars = Make("Stars", go);
		for (int i = 0; i < 5; i++)
			info.pStarsArray[i] = Sprite(info.pStars, "Star " + i, "Star_Empty");
		if (withMeter)
		{
			GameObject meter = Make("Meter", go);
			meter.AddComponent<UISlider>();
			ProductMeter compMeter = meter.AddComponent<ProductMeter>();
			compMeter.pMeter = Sprite(meter, "Fill", "meter_prod_cold_tall");
			compMeter.pIcon = Sprite(meter, "Icon", "meter_iceicon");
			compMeter.pMeterValue = Readout(meter, "Value", meter);
			info.pMeter = meter;
		}
		return go;
	}

	// ------------------------------------------------------------------ pickers

	static void BuildPickers()
	{
		// Pick an employee (boosts, morale, whom to fire): card i is pEmployees[i].
		GameObject employees = Off(Make("Select Employee Menu", null, W3));
		SelectEmployeeMenu compEmployees = employees.AddComponent<SelectEmployeeMenu>();
		compEmployees.pLabelTip = Label(employees, "Tip", "");
		compEmployees.pGreyPanel = sGrey;
		compEmployees.pEmployeeCards = new GameObject[6];
		for (int i = 1; i <= 6; i++)
		{
			GameObject card = Make("Card " + i, employees);
			Clickable(card);
			card.AddComponent<JMessageOnClick>();
			BuildEmployeeCard(card);
			compEmployees.pEmployeeCards[i - 1] = card;
		}
		sGame.pSelectEmployeeMenu = employees;

		sGame.pSelectProductMenu = SelectProductMenuObject("Select Product Menu", "", false, false);
		sGame.pSelectProductAdvertiseMenu = SelectProductMenuObject("Select Advertise Menu", "advertise", false, true);

		// Pick an opportunity (to sell one, or to drop one when more than eight are held).
		GameObject opps = Off(Make("Select Opportunity Menu", null, W3));
		SelectOpportunityMenu compOpps = opps.AddComponent<SelectOpportunityMenu>();
		compOpps.pLabelTip = Label(opps, "Tip", "");
		compOpps.pGreyPanel = sGrey;
		compOpps.pOpportunities = new GameObject[9];
		for (int i = 0; i < 9; i++)
			compOpps.pOpportunities[i] = OpportunityCardObject(opps, "Card " + i);
		sGame.pSelectOpportunityMenu = opps;
	}

	static GameObject SelectProductMenuObject(string name, string type, bool forSell, bool forAdvertise)
	{
		GameObject menu = Off(Make(name, null, W3));
		SelectProductMenu compMenu = menu.AddComponent<SelectProductMenu>();
		compMenu.pType = type;
		compMenu.pLabelTip = Label(menu, "Tip", "");
		compMenu.pGreyPanel = sGrey;
		compMenu.pProductCard = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject card = ProductCardObject(menu, "Card " + i, true, forSell, forAdvertise, false);
			card.AddComponent<JMessageOnClick>();
			compMenu.pProductCard[i] = card;
		}
		Button(menu, "Close Button", menu, "CloseClick", "Back");
		return menu;
	}

	// ------------------------------------------------------------------ opportunity window

	static void BuildOpportunityWindow()
	{
		GameObject window = Off(Make("Opportunity", null, W3));
		Opportunity opp = window.AddComponent<Opportunity>();
		Sprite(window, "Background", "Opportunity Background");
		opp.pIconProducts = Sprite(window, "Icon Products", "Gears");
		opp.pIconEmployees = Sprite(window, "Icon Employees", "Employees");
		opp.pIconMisc = Sprite(window, "Icon Misc", "Question Mark");
		opp.pLabelTitle = Label(window, "Title", "");
		opp.pLabelPrice = Label(window, "Price", "");
		opp.pLabelDescription = Label(window, "Description", "");
		opp.pLabelEffect = Label(window, "Effect", "");

		opp.pEmployeePanel = EmployeeInfoObject(window, true);
		// Not yet held, so the product panel has no popularity meter.
		opp.pProductPanel = ProductInfoObject(Make("Product Panel", window), false);

		opp.pButtonPurchase = Button(window, "Purchase Button", window, "Purchase", "Purchase");
		opp.pButtonCancel = Button(window, "Cancel Button", window, "CloseClick", "Cancel");
		opp.pButtonClose = Button(window, "Close Button", window, "CloseClick", "Close");
		opp.pButtonCantAfford = Make("Cant Afford Button", window);
		Label(opp.pButtonCantAfford, "Label", "Can't afford");

		opp.pSold = Sprite(window, "Sold", "Sold Stamp");
		opp.pSoldBox = Sprite(opp.pSold, "Sold Box");
		opp.pParticleEffect = Make("Particles", window);
		opp.pParticleEffect.AddComponent<ParticleSystem>();
		opp.pGreyPanel = sGrey;
		opp.pOpportunityMenu = sGame.pOpportunitiesMenu;
		sGame.pOpportunity = window;
	}

	/// <summary>
	/// An employee type's info panel, "Employee Panel" under parent: the face and, withStats, the
	/// name and the four stats.
	/// </summary>
	static GameObject EmployeeInfoObject(GameObject parent, bool withStats)
	{
		GameObject panel = Make("Employee Panel", parent);
		EmployeeInfo info = panel.AddComponent<EmployeeInfo>();
		info.pFace = Sprite(panel, "Face", "Silhouette S");
		if (withStats)
		{
			info.pName = Label(panel, "Name", "");
			info.pResearch = StatLabel(panel, "Research");
			info.pSell = StatLabel(panel, "Sell");
			info.pAdvertise = StatLabel(panel, "Advertise");
			info.pMotivate = StatLabel(panel, "Motivate");
		}
		return panel;
	}
}

/// <summary>
/// A window the scene saved active so its script's Start runs at load, then hidden: added last,
/// its Start runs after the others on the object and switches the object off.
/// </summary>
public class HideAfterStart : MonoBehaviour
{
	public virtual void Start()
	{
		gameObject.SetActive(false);
	}
}

/// <summary>
/// A label reading out a meter as a percentage (scene furniture for the text screen, where a bar
/// cannot be seen): the UISlider's value or the UIFilledSprite's fill of pMeter.
/// </summary>
public class MeterReadout : MonoBehaviour
{
	public GameObject pMeter;

	public virtual void Update()
	{
		if (pMeter == null)
			return;
		float value;
		UISlider slider = pMeter.GetComponent<UISlider>();
		UIFilledSprite fill = pMeter.GetComponent<UIFilledSprite>();
		if (slider != null)
			value = slider.sliderValue;
		else if (fill != null)
			value = fill.fillAmount;
		else
			return;
		string text = (int) System.Math.Round(value * 100) + "%";
		UILabel label = GetComponent<UILabel>();
		if (label != null && label.text != text)
			label.text = text;
	}
}

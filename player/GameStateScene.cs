using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Scene "GameState": the office game. Builds the object graph GameState and every script it
/// drives expect, the way the editor laid it out: the HUD, the GameState object, the offices with
/// their maps, the nineteen employee types with their status boxes, the menus and the cut-scene
/// windows. Windows sit on the layers their scripts switch to with RenlaTia.ChangeActiveWindow
/// (dialogue, menus, naming, reports, newspaper: 2; opportunity, pickers, wanted poster: 3;
/// message box, final summary: 4; options: 5; HUD, office, employee card, task tabs, boss
/// choice: 1); the options button is on "Menu Button" and answers in every window.
///
/// What a player clicks (paths as typed after "click"; a path may be shortened to its end):
///   HUD:            Main HUD Panel/Opportunities Button, Products Button, Employees Button, Options Button
///                   (Revenue Meter/Value and Clock/Value read out the promotion meter and the month's clock)
///   Office:         Employees/Employee N (N = the employee type 0-18; its Sprite/Name Tag shows the name)
///   Employee card:  Employee Card/Close Button, Employee Card/Cancel Button (a busy employee)
///   Task tabs:      Tab Menu/Research Tab|Sell Tab|Advertise Tab|Study Tab|Motivate Tab|Close Button,
///                   Research Options/Research Products|Research Employees|Research Misc,
///                   Sell Options/Product Card 0-6, Advertise Options/Advertise 0-5,
///                   Study Options/Study Research|Study Sell|Study Advertise|Study Motivate,
///                   Motivate Options/Motivate Card 1-6 (card i = pEmployees[i])
///   Dialogue:       Dialogue Box/Next Button
///   Message box:    Message Box/Green Button (yes / close), Grey Button, Red Button (no)
///   Boss choice:    Select Boss/Face Button 0-3, Select Boss/Done Button
///   Naming:         type the name, then Enter Character Name/Done Button (player) or Enter Name/Done Button (hire)
///   Menus:          Opportunities Menu/Card 0-7, Close Button; Products Menu/Close Button
///                   (cards: Product Menu Card 0-6); Employees Menu/Card 1-6, Close Button
///   Opportunity:    Opportunity/Purchase Button, Cancel Button, Close Button (Cant Afford Button takes no clicks)
///   Pickers:        Select Employee Menu/Card 1-6; Select Product Menu/Card 0-6, Close Button;
///                   Select Advertise Menu/Card 0-6, Close Button; Select Opportunity Menu/Card 0-8
///   Cut scenes:     Wanted Poster/Close Button, Newspaper/Close Button, Month Report/Close Button,
///                   Promotion Report/Close Button, Final Summary/Close Button
///   Tutorial:       Tutorial/Close Button (the bubble's close); "click" alone clicks the empty screen
///   Options:        Options/Full Screen, Music, SFX, Close Button, Quit To Main Button, Quit Game Button
///
/// The boss faces offered at level 0 are employee types 0, 1, 2 and 4 (pButtonValues), so the
/// opportunities table needs an "employees0/1/2/4" hire row for each. The debug key A adds
/// GameState.pOpportunityToAdd, "misc1".
/// </summary>
public static partial class GameStateScene
{
	const string W1 = "Window 1";
	const string W2 = "Window 2";
	const string W3 = "Window 3";
	const string W4 = "Window 4";
	const string W5 = "Window 5";
	const string MenuButton = "Menu Button";

	/// <summary>Employee types the player may choose for a face at level 0.</summary>
	static readonly int[] BossChoices = { 0, 1, 2, 4 };

	/// <summary>Desks per office (level 0-5; office 5 is also the level-0 intro office).</summary>
	static readonly int[] DesksPerOffice = { 3, 4, 5, 6, 7, 7 };

	// The objects the parts below hand to each other while building.
	static GameObject sState;
	static GameState sGame;
	static GameObject sGrey;

	public static void Build()
	{
		// GameState first: its Start must run before the HUD's (HUD.Start reads the opportunities
		// LoadGame sets), and the pending Starts run in creation order.
		sState = Make("GameState", null, "Default");
		sGame = sState.AddComponent<GameState>();

		UICam("Main GUI Camera", W1, MenuButton);

		sGrey = Off(OnLayer(Sprite(null, "Grey Panel", "Grey"), "UI"));

		BuildHUD();
		BuildOffices();
		BuildEmployees();
		BuildOfficeExtras();
		BuildEmployeeCardAndTabs();
		BuildDialogueAndMessages();
		BuildMenus();
		BuildPickers();
		BuildOpportunityWindow();
		BuildNaming();
		BuildCutScenes();
		BuildTutorialAndOptions();

		// The options window and the loading panel cover the options button.
		CoveredBy cover = sGame.pHUD.transform.Find("Options Button").gameObject.AddComponent<CoveredBy>();
		cover.pBlockers = new GameObject[] { sGame.pOptionsMenu, sGame.pLoadingPanel };

		sGame.pAdvertisePrices = new int[] { 1000, 5000, 15000, 40000, 100000, 250000 };
		// What the debug key A adds (an inspector value in the editor).
		sGame.pOpportunityToAdd = "misc1";
		sGame.pGrey = sGrey;
	}

	// ------------------------------------------------------------------ HUD

	static void BuildHUD()
	{
		GameObject hudObject = Make("Main HUD Panel", null, W1);
		HUD hud = hudObject.AddComponent<HUD>();

		GameObject month = Label(hudObject, "Label Year Month", "");
		GameObject year = Label(hudObject, "Label Year", "");
		Label(hudObject, "Title Cash", "Cash");
		GameObject cash = At(Label(hudObject, "Label Cash", "$0"), -400, 350);
		GameObject cashChange = Off(At(Label(hudObject, "Label Cash Change", ""), -400, 300));
		cashChange.AddComponent<CashChange>();
		Label(hudObject, "Title Salaries", "Salaries");
		GameObject salaries = Label(hudObject, "Label Salaries", "$0");
		Label(hudObject, "Title Promotion", "To next promotion");
		GameObject revenue = Meter(hudObject, "Revenue Meter", "Foreground", "Revenue Meter Fill");
		GameObject clock = Make("Clock", hudObject);
		clock.AddComponent<UIFilledSprite>().spriteName = "Clock Fill";
		Readout(clock, "Value", clock);

		GameObject opps = Button(hudObject, "Opportunities Button", sState, "OpenOpportunitiesMenu");
		GameObject oppsLabel = Label(opps, "Label Opportunities", "Opportunities");
		Button(hudObject, "Products Button", sState, "OpenProductsMenu", "Products");
		Button(hudObject, "Employees Button", sState, "OpenEmployeesMenu", "Employees");
		GameObject options = Button(hudObject, "Options Button", sState, "OpenOptionsMenu", "Options");
		foreach (GameObject go in Tree(options)) go.layer = Layer(MenuButton);
		GameObject labelNew = Off(Label(opps, "Label New", "New!"));

		hud.pCash = cash;
		hud.pSalaries = salaries;
		hud.pToNextPromotion = revenue;
		hud.pLabelMonth = month;
		hud.pLabelYear = year;
		hud.pOpportunitiesLabel = oppsLabel;
		hud.pClock = clock;

		// The clock: every second (while window 1 is active) it calls HUD.UpdateClock, which adds
		// 1/270 to the fill and ends the month when it is full.
		Timer(hudObject, 1, 1, "UpdateClock", true);

		sGame.pHUD = hudObject;
		sGame.pHUDCash = cash;
		sGame.pHUDCashChange = cashChange;
		sGame.pHUDSalaries = salaries;
		sGame.pHUDRevenue = revenue;
		sGame.pLabelNew = labelNew;

		// Banners and panels GameState shows itself.
		GameObject endOfMonth = Off(OnLayer(Label(null, "End Of Month", "Weekend!"), "UI"));
		GameObject endOfMonth2 = Off(OnLayer(Sprite(null, "End Of Month Banner", "End Of Month"), "UI"));
		GameObject goal = Off(OnLayer(Label(null, "Goal Reached", "Goal reached!"), "UI"));
		GameObject fireworks = Off(OnLayer(Sprite(null, "Fireworks"), "UI"));
		GameObject loading = Off(Make("Loading Panel", null, "UI"));
		Sprite(loading, "Background", "Loading Background");
		Label(loading, "Label", "Loading...");
		GameObject white = OnLayer(Sprite(null, "White Panel", "White"), "UI");
		white.GetComponent<UISprite>().alpha = 0f;
		TweenAlpha flash = white.AddComponent<TweenAlpha>();
		flash.from = 1f;
		flash.to = 0f;
		flash.duration = 1.5f;
		flash.enabled = false;

		sGame.pEndOfMonth = endOfMonth;
		sGame.pEndOfMonth2 = endOfMonth2;
		sGame.pGoalReached = goal;
		sGame.pFireWorks = fireworks;
		sGame.pLoadingPanel = loading;
		sGame.pWhite = white;
	}

	// ------------------------------------------------------------------ offices

	/// <summary>
	/// The office map: the door, a hallway ("hall<N>"), and per desk N its seat ("desk<N>"), the
	/// spot beside it ("desk<N>Up") and the spot in front where a visitor stands ("desk<N>Talk").
	/// </summary>
	static float DeskX(int desk) { return -300 + desk * 110; }

	static void BuildOffices()
	{
		for (int level = 0; level < DesksPerOffice.Length; level++)
		{
			int desks = DesksPerOffice[level];
			GameObject office = Make("Office " + level, null, W1);
			Office compOffice = office.AddComponent<Office>();
			compOffice.pNumDesks = desks;
			compOffice.pDeskDirection = new string[desks];
			for (int d = 0; d < desks; d++)
				compOffice.pDeskDirection[d] = d % 2 == 0 ? "right" : "left";

			TkSprite(office, "Background");
			for (int d = 0; d < desks; d++)
				At(TkSprite(office, "Desk " + d), DeskX(d), 60);

			JMap map = office.AddComponent<JMap>();
			AddNode(map, "door", new Vector3(-450, -250, 0));
			for (int d = 0; d < desks; d++)
			{
				AddNode(map, "hall" + d, new Vector3(DeskX(d), -150, 0));
				AddNode(map, "desk" + d + "Talk", new Vector3(DeskX(d), -30, 0));
				AddNode(map, "desk" + d + "Up", new Vector3(DeskX(d) + 45, 20, 0));
				AddNode(map, "desk" + d, new Vector3(DeskX(d), 60, 0));
				Connect(map, d == 0 ? "door" : "hall" + (d - 1), "hall" + d);
				Connect(map, "hall" + d, "desk" + d + "Talk");
				Connect(map, "desk" + d + "Talk", "desk" + d + "Up");
				Connect(map, "desk" + d + "Up", "desk" + d);
			}
			map.UpdateMap();
			Off(office);
			sGame.pOffices[level] = office;
		}
	}

	static void AddNode(JMap map, string name, Vector3 loc)
	{
		map.pNodeNames.Add(name);
		map.pNodes.Add(loc);
		map.pShowNode.Add(true);
		map.pNodeCount = map.pNodeNames.Count;
	}

	static void Connect(JMap map, string a, string b)
	{
		map.pNeighbors1.Add(a);
		map.pNeighbors2.Add(b);
		map.pConnectionCount = map.pNeighbors1.Count;
	}

	// ------------------------------------------------------------------ office extras

	static void BuildOfficeExtras()
	{
		GameObject mailman = Off(Make("Mailman", null, W1));
		mailman.AddComponent<tk2dAnimatedSprite>();
		mailman.AddComponent<JObject>().pWindow = 1;
		mailman.AddComponent<Walker>();
		mailman.AddComponent<JTween>();
		mailman.AddComponent<Mailman>();
		sGame.pMailman = mailman;

		GameObject poof = Off(Make("Poof", null, W1));
		poof.AddComponent<tk2dAnimatedSprite>();
		sGame.pPoof = poof;
	}
}

/// <summary>
/// Stands for the window that covers a button: while any of pBlockers is on screen, the button's
/// collider is off, as the covering window's collider would catch the click in the editor's
/// scene. (The click stand-in does not model one collider hiding another.)
/// </summary>
public class CoveredBy : MonoBehaviour
{
	public GameObject[] pBlockers = new GameObject[0];

	public virtual void Update()
	{
		bool covered = false;
		foreach (GameObject blocker in pBlockers)
			if (blocker != null && blocker.activeInHierarchy)
				covered = true;
		Collider collider = GetComponent<Collider>();
		if (collider != null && collider.enabled == covered)
			collider.enabled = !covered;
	}
}

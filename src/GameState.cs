/*
 * Runs one office level of the management game: it loads the saved profile, drives month and level
 * changes as chains of coroutines, and holds the cash, revenue, product, opportunity and employee
 * lists that menus and Employee components call back into. Start loads the XML tables and the
 * save, then either plays the NewLevel cutscene chain (NewLevel, BossEnter, BossGone) or opens a
 * tutorial. A month closes through EndMonth, EndMonthDepleteSalaries and StartMonth. Reaching the
 * revenue goal runs Promotion, BossEnter, BossGone and LoadNewLevel, which saves and reloads the
 * scene. A pStatus of "cutScene" blocks input and further promotions until EndCutscene clears it,
 * and index 0 of pEmployees holds the player boss.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

using Array = UnityScript.Lang.Array;

/// <summary>
/// Dialogue, message-box and iTween callbacks name methods of this class by string (EndCutscene,
/// EndMonthDepleteSalaries, StartMonth, completeAddCash, PurchaseAdvertise, DropOpportunity,
/// DoNothing), so renaming any of them breaks those callers without a compile error.
/// </summary>
[Serializable]
public class GameState : MonoBehaviour
{
	public virtual void  Start ()
	{
		// The XML tables must be loaded first, because SetDefaultEmployeeNames, ShowConversation,
		// the opportunity lookups and every GetString call read them.
		RenlaTia.XMLToData("strings", "strings");
		RenlaTia.XMLToData("opportunities", "opportunities");
		RenlaTia.XMLToData("products", "products");
		RenlaTia.XMLToData("employees", "employees");
		RenlaTia.XMLToData("dialogue", "dialogue");
		RenlaTia.XMLToData("conversation", "conversation");
		RenlaTia.XMLToData("tutorial", "tutorial");
		// Publishes this object through JVars and sets the active window to 1; CancelTask later
		// sets it to 2.
		JVars.pState = base.gameObject;
		JVars.pActiveWindow = 1;
		
		// Gives each type object its default name from the employees table; LoadGame then
		// overwrites the names of saved employees.
		SetDefaultEmployeeNames ();
		
		// Settings loaded here are applied by ApplySettings at the end of Start.
		YTBVars.LoadSettings ();
		// StartCoroutine runs LoadGame at once up to its first yield, which comes after level,
		// cash, products and employees are read, so the lines below already see loaded values;
		// only the effects pass runs a frame later.
		StartCoroutine(LoadGame());
		UpdateCash();
		UpdateRevenue();
		// Cached before the branch so SelectEmployee, the menus and Update can call
		// YTBVars.pTutorial.Click even when no tutorial is started here.
		YTBVars.pTutorial = (Tutorial) pTutorial.GetComponent(typeof(Tutorial));
		// pNewLevel comes from the save; LoadNewLevel sets it before the scene reloads, so a fresh
		// level plays its intro cutscenes instead of resuming play.
		if (pNewLevel) {
			StartCoroutine(NewLevel());
		}
		else {
			// On a resumed save a tutorial reopens only while its completion flag is still 0;
			// BossGone starts the same tutorials after a new level's intro without checking the
			// flags.
			if (pLevel == 0 && YTBVars.pTutorial1Complete == 0) {
				pTutorial.SetActive(true);
				YTBVars.pTutorial = (Tutorial) pTutorial.GetComponent(typeof(Tutorial));
				YTBVars.pTutorial.Init("tut1");
			}
			
			if (pLevel == 1 && YTBVars.pTutorial2Complete == 0) {
				// The second tutorial needs the cheapest advertisement to be affordable, so cash
				// below pAdvertisePrices[0] is raised to that price plus 1000; e.g. a price of
				// 5000 and cash of 1200 become 6000.
				if (pCash < pAdvertisePrices[0]) {
					pCash = pAdvertisePrices[0] + 1000;
					UpdateCash();
				}
				pTutorial.SetActive(true);
				YTBVars.pTutorial = (Tutorial) pTutorial.GetComponent(typeof(Tutorial));
				YTBVars.pTutorial.Init("tut2");
			}
		}
		// Music and audio settings are applied last, after any cutscene or tutorial has been
		// started.
		PlayOfficeMusic();
		ApplySettings();
	}
	
	/// <summary>
	/// A disabled category is set to volume 0 rather than stopped, so turning it back on only needs
	/// the stored volume.
	/// </summary>
	public virtual void ApplySettings ()
	{
		if (!YTBVars.pSFX)
			AudioController.SetCategoryVolume("SFX", 0);
		else
			AudioController.SetCategoryVolume("SFX", YTBVars.pSFXVolume);
		if (!YTBVars.pMusic)
			AudioController.SetCategoryVolume("Music", 0);
		else
			AudioController.SetCategoryVolume("Music", YTBVars.pMusicVolume);
		Screen.fullScreen = YTBVars.pFullScreen;
	}
	
	/// <summary>
	/// Starts the morale tutorial unless a tutorial is already running, read through a pActive
	/// property on pTutorial looked up by name at run time.
	/// </summary>
	public virtual void AngryTutorial ()
	{
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(pTutorial, "pActive")))
			return;
		pTutorial.SetActive(true);
		YTBVars.pTutorial = ((Tutorial) pTutorial.GetComponent(typeof(Tutorial)));
		YTBVars.pTutorial.Init("tutMorale");
	}
	
	/// <summary>
	/// Same guard and start sequence as AngryTutorial, with the tutSell script.
	/// </summary>
	public virtual void SellTutorial ()
	{
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(pTutorial, "pActive")))
			return;
		pTutorial.SetActive(true);
		YTBVars.pTutorial = ((Tutorial) pTutorial.GetComponent(typeof(Tutorial)));
		YTBVars.pTutorial.Init("tutSell");
	}
	
	//makes it so I dont need to update all ways playmusic is done
	public virtual void PlayOfficeMusic ()
	{
		// Track names follow the level number, e.g. level 2 plays "Office 2".
		AudioController.PlayMusic("Office " + pLevel);
	}
	
	/// <summary>
	/// Queues every line of a conversation in the dialogue box and then opens it. Lines are stored
	/// in the conversation table under keys conversationID-0, conversationID-1 and so on. Only the
	/// last line is given onComplete and onCompleteTarget, so the callback is tied to the end of
	/// the whole conversation.
	/// </summary>
	public virtual void ShowConversation (string conversationID, string onComplete, GameObject onCompleteTarget)
	{
		string speaker = null;
		int face = 0;
		string speakerName = null;
		string dialogue = null;
		int lineCount = 0;
		
		// Counts lines by probing keys until the first missing one; keys -0, -1 and -3 would stop
		// the count at 2.
		while (RenlaTia.GetData("conversation", conversationID + "-" + lineCount.ToString(), "dialogue") != null)
			lineCount++;
		
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		for (int i = 0; i < lineCount; i++) {
			dialogue = RenlaTia.GetData("conversation", conversationID + "-" + i.ToString(), "dialogue");
			speaker = RenlaTia.GetData("conversation", conversationID + "-" + i.ToString(), "employee");
			
			// The face is an index into pEmployeeTypes: the player boss's own type, the level's
			// boss type from pBossList, 18 for both voice and doppel, or otherwise the speaker
			// field parsed as a type number such as "4".
			if (speaker == "player")
				face = ((Employee) ((GameObject) pEmployees[0]).GetComponent(typeof(Employee))).pType;
			else if (speaker == "boss")
				face = YTBVars.pBossList[pLevel];
			else if (speaker == "voice" || speaker == "doppel")
				face = 18;
			else
				face = UnityBuiltins.parseInt(speaker);
			
			// The name follows the same cases: doppel and voice get fixed names, and every other
			// speaker takes the name of the type object at index face, which for the player is the
			// name entered in NewLevel.
			if (speaker == "doppel")
				speakerName = "Dopelganger";
			else if (speaker != "voice")
				speakerName = ((Employee) pEmployeeTypes[face].GetComponent(typeof(Employee))).pName;
			else if (speaker == "voice")
				speakerName = "????????";
			
			DialogueBox compDialogue = (DialogueBox) pDialogue.GetComponent(typeof(DialogueBox));
			if (i == lineCount - 1) {
				compDialogue.AddDialogue(new Hash {
					{ "dialogue", dialogue },
					{ "result", "none" },
					{ "face", face },
					{ "name", speakerName },
					{ "targetObject", onCompleteTarget },
					{ "targetFunction", onComplete }
				});
			}
			else {
				compDialogue.AddDialogue(new Hash {
					{ "dialogue", dialogue },
					{ "result", "none" },
					{ "face", face },
					{ "name", speakerName }
				});
			}
		}
		((DialogueBox) pDialogue.GetComponent(typeof(DialogueBox))).Open();
	}
	
	/// <summary>
	/// Save profile number read in LoadGame; every save key is prefixed with "profile" plus this
	/// value.
	/// </summary>
	public int pProfileID;
	/// <summary>
	/// Flow flag: "cutScene" blocks employee selection, most menus, month end and promotions until
	/// EndCutscene sets it to "none".
	/// </summary>
	public string pStatus;
	/// <summary>
	/// Office objects indexed by level; index 5 also serves as the temporary office during the
	/// level 0 intro in NewLevel.
	/// </summary>
	public GameObject[] pOffices = new GameObject[10];
	/// <summary>
	/// Office currently shown; its Office and JMap components supply free desks and the walking
	/// map.
	/// </summary>
	public GameObject pOffice;
	public GameObject pProfile;
	/// <summary>
	/// One scene object per employee type, indexed by type number; hiring, loading and bosses
	/// activate these objects directly, so each type is represented by a single object.
	/// </summary>
	public GameObject[] pEmployeeTypes = new GameObject[19];
	public GameObject pMailman;
	/// <summary>
	/// Status boxes indexed by employee type, parallel to pEmployeeTypes.
	/// </summary>
	public GameObject[] pStatusBox = new GameObject[20];
	
	//PRODUCT
	public int[] pAdvertisePrices = new int[6] ;
	/// <summary>
	/// Product IDs currently being sold, one entry per sale; StopSelling removes a single matching
	/// entry each time.
	/// </summary>
	public Array pSellingProducts = (new Array());
	/// <summary>
	/// Product IDs under advertisement, kept the same way as pSellingProducts.
	/// </summary>
	public Array pAdvertisingProducts = (new Array());
	/// <summary>
	/// Holds employee IDs, not objects; UpdateEmployeeIDs rewrites these entries whenever IDs are
	/// renumbered.
	/// </summary>
	public Array pMotivatedEmployees = (new Array());
	/// <summary>
	/// Advertise tier chosen in ActionAdvertise and read by PurchaseAdvertise after the product
	/// menu calls back; it indexes pAdvertisePrices.
	/// </summary>
	public int pAdvertiseType = 0;
	
	//COMPONENTS
	
	public GameObject pEmployeeCard;
	public GameObject pTabsMenu;
	public GameObject pDialogue;
	public GameObject pMessageBox;
	public GameObject pOpportunitiesMenu;
	public GameObject pProductsMenu;
	public GameObject pEmployeesMenu;
	public GameObject pOptionsMenu;
	public GameObject pFinalSummary;
	public GameObject pOpportunity;
	public GameObject pEnterName;
	public GameObject pEnterCharacterName;
	public GameObject pProgressScreen;
	public GameObject pPromotionScreen;
	public GameObject pNewspaper;
	public GameObject pSelectEmployeeMenu;
	public GameObject pSelectProductMenu;
	public GameObject pSelectProductAdvertiseMenu;
	public GameObject pSelectOpportunityMenu;
	public GameObject pSelectBossMenu;
	public GameObject pWantedPoster;
	public GameObject pGrey;
	public GameObject pWhite;
	
	public GameObject pLoadingPanel;
	/// <summary>
	/// Employee whose card is open, set by SelectEmployee; being static and non-serialized, it is
	/// shared by all instances and not stored with the scene. The Action methods and CancelTask act
	/// on it.
	/// </summary>
	[NonSerialized]
	public static GameObject pActiveEmployee;
	
	public GameObject pHUD;
	public GameObject pHUDCash;
	public GameObject pHUDCashChange;
	public GameObject pHUDSalaries;
	public GameObject pHUDRevenue;
	public GameObject pGoalReached;
	public GameObject pEndOfMonth;
	public GameObject pEndOfMonth2;
	public GameObject pTutorial;
	public GameObject pAdvertiseResult;
	public GameObject pFireWorks;
	
	/// <summary>
	/// Cash can go negative; EndMonthDepleteSalaries warns when it does and UpdateCash turns the
	/// label red.
	/// </summary>
	public int pCash;
	/// <summary>
	/// Lifetime income: AddCash adds only positive amounts here, so spending never lowers progress
	/// toward the revenue goal.
	/// </summary>
	public int pRevenue;
	
	/// <summary>
	/// Level from the save, also used as the index into pOffices, YTBVars.pBossList and the revenue
	/// goals.
	/// </summary>
	public int pLevel;
	/// <summary>
	/// Fraction of the next salary bill waived, e.g. 0.25; EndMonthDepleteSalaries applies it once
	/// and then resets it to 0.
	/// </summary>
	public float pSalaryDiscount;
	/// <summary>
	/// Persisted flag telling Start to run the NewLevel cutscene chain instead of resuming play.
	/// </summary>
	public bool pNewLevel;
	/// <summary>
	/// Ordered product IDs; menus pass indexes into this list, and SaveGame and LoadGame key
	/// per-product data by position in it.
	/// </summary>
	public Array pProductIDs;
	/// <summary>
	/// Maps a product ID to a Hash of id, popularity (kept between 0 and 1), category, price
	/// (string) and profitLevel (int).
	/// </summary>
	public Hashtable pProducts = new Hashtable();
	/// <summary>
	/// Number of unlocked product slots, raised by UnlockProductSlot.
	/// </summary>
	public int pProductSlots;
	/// <summary>
	/// Opportunities the player holds; CheckTooManyOpportunities prompts a drop once there are more
	/// than 8.
	/// </summary>
	public Array pOpportunities;
	/// <summary>
	/// Pool still to be handed out; GetOpportunity picks from it in list order and
	/// ShuffleChanceIfNeeded refills its misc entries.
	/// </summary>
	public Array pOpportunitiesLeft;
	/// <summary>
	/// Employee objects in hiring order, index 0 being the player boss; after UpdateEmployeeIDs
	/// each pID equals the list position.
	/// </summary>
	public Array pEmployees = (new Array());
	/// <summary>
	/// Count read from the save, used only to bound the LoadGame loops.
	/// </summary>
	public int pEmployeeCount;
	
	/// <summary>
	/// Effect sprite played where the boss copy vanishes in EndSequence.
	/// </summary>
	public GameObject pPoof;
	/// <summary>
	/// Label shown when an opportunity is added and hidden when the opportunities menu opens.
	/// </summary>
	public GameObject pLabelNew;
	
	/// <summary>
	/// Stays -1 until SelectEmployee records a list index here.
	/// </summary>
	[NonSerialized]
	public static int pActiveEmployeeID = -1;
	
	/// <summary>
	/// Month end: plays the weekend banners, opens the progress screen with a shared Status object
	/// and polls it every 0.15 s until the screen sets intStatus to a non-zero value. In month 1 of
	/// year 1 the salary deduction waits behind a notice whose close button calls
	/// EndMonthDepleteSalaries; otherwise salaries are paid at once.
	/// </summary>
	public virtual IEnumerator EndMonth ()
	{
		// Month end is skipped entirely while a cutscene runs.
		if (pStatus == "cutScene") {
			yield break;
		}

		Status monthStatus = new Status();
		monthStatus.intStatus = 0;
		
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		Sounds.Weekend();
		RenlaTia.ChangeActiveWindow(2, "Main GUI Camera");
		pEndOfMonth.SetActive(true);
		// ScaleFrom makes both banners shrink from 20 times their size back to normal over 2 s;
		// the 2.5 s wait lets the elastic ease settle before they are hidden.
		iTween.ScaleFrom(pEndOfMonth, new Hashtable{
			{
				"x",
				20
			}, 
			{
				"y",
				20
			}, 
			{
				"time",
				2
			}, 
			{
				"easetype",
				"easeOutElastic"
			}
		});
		pEndOfMonth2.SetActive(true);
		iTween.ScaleFrom(pEndOfMonth2, new Hashtable{
			{
				"x",
				20
			}, 
			{
				"y",
				20
			}, 
			{
				"time",
				2
			}, 
			{
				"easetype",
				"easeOutElastic"
			}
		});
		yield return new WaitForSeconds(2.5f);
		pEndOfMonth.SetActive(false);
		pEndOfMonth2.SetActive(false);
		((ProgressScreen) pProgressScreen.GetComponent(typeof(ProgressScreen))).SetGameState(((GameState) this.gameObject.GetComponent(typeof(GameState))));
		((ProgressScreen) pProgressScreen.GetComponent(typeof(ProgressScreen))).Open(monthStatus, "endMonth");
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		while (monthStatus.intStatus == 0) {
			yield return new WaitForSeconds(0.15f);
		}

		HUD hud = pHUD.GetComponent<HUD>();
		if (hud.pMonth == 1 && hud.pYear == 1)
		{
			MessageBox messageBox = ((MessageBox) pMessageBox.GetComponent(typeof(MessageBox)));
			messageBox.AddMessage (new Hashtable {
			{
				"title",
				RenlaTia.GetString("notice")
			}, 
			{
				"message",
				RenlaTia.GetString("salariesDepleted")
			}, 
			{
				"button1Text",
				RenlaTia.GetString("close")
			}, 
			{
				"button1Target",
				this.gameObject
			}, 
			{
				"button1Function",
				"EndMonthDepleteSalaries"
			}
			});
			messageBox.Open();
		}
		else
		{
			EndMonthDepleteSalaries();
		}
	}
	
	/// <summary>
	/// Opens the promotion screen in endLevel mode; EndSequence and BossGone wait for
	/// pPromotionScreen to deactivate before going on.
	/// </summary>
	public virtual void ShowProgress ()
	{
		((ProgressScreen) pPromotionScreen.GetComponent(typeof(ProgressScreen))).SetGameState(((GameState) this.gameObject.GetComponent(typeof(GameState))));
		((ProgressScreen) pPromotionScreen.GetComponent(typeof(ProgressScreen))).Open("endLevel");
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
	}
	
	/// <summary>
	/// Same notice-or-pay choice as the end of EndMonth, but for month 2 of year 1.
	/// </summary>
	public virtual void EndMonth2 ()
	{
		MessageBox messageBox = ((MessageBox) pMessageBox.GetComponent(typeof(MessageBox)));
		if (((HUD) pHUD.GetComponent(typeof(HUD))).pMonth == 2 && ((HUD) pHUD.GetComponent(typeof(HUD))).pYear == 1) {
			messageBox.AddMessage (new Hashtable {
			{
				"title",
				RenlaTia.GetString("notice")
			}, 
			{
				"message",
				RenlaTia.GetString("salariesDepleted")
			}, 
			{
				"button1Text",
				RenlaTia.GetString("close")
			}, 
			{
				"button1Target",
				this.gameObject
			}, 
			{
				"button1Function",
				"EndMonthDepleteSalaries"
			}
			});
			messageBox.Open();
		}
		else {
			EndMonthDepleteSalaries();
		}
	}
	
	/// <summary>
	/// Charges the month's salaries minus the discount, e.g. salaries of 10,000 with
	/// pSalaryDiscount 0.2 give a reduction of 2,000 and AddCash(-8,000). If cash is then negative,
	/// a notice whose button names StartMonth is shown; otherwise StartMonth begins at once.
	/// </summary>
	public virtual void EndMonthDepleteSalaries ()
	{
		MessageBox messageBox = pMessageBox.GetComponent<MessageBox>();
		int salaryReduction = UnityBuiltins.parseInt(pSalaryDiscount * UnityBuiltins.parseFloat(CalculateSalaries()));
		AddCash(-1 * (CalculateSalaries() - salaryReduction));
		if (pCash < 0) {
			messageBox.AddMessage (new Hashtable {
			{
				"title",
				RenlaTia.GetString("notice")
			}, 
			{
				"message",
				RenlaTia.GetString("negativeMoney")
			}, 
			{
				"button1Text",
				RenlaTia.GetString("close")
			}, 
			{
				"button1Target",
				this.gameObject
			}, 
			{
				"button1Function",
				"StartMonth"
			}
			});
			messageBox.Open();
		}
		else {
			StartCoroutine(StartMonth());
		}
		// The discount applies to one payday only.
		if (pSalaryDiscount != 0) {
			pSalaryDiscount = 0;
		}
	}
	
	/// <summary>
	/// Advances the calendar, then waits for any open message box before each step so notices and
	/// the opportunity popup never overlap. The game is saved after the monthly opportunity closes,
	/// so month progress is persisted here.
	/// </summary>
	public virtual IEnumerator StartMonth ()
	{
		// Monthly income counts from zero; AddCash adds to it.
		YTBVars.pMonthlyRevenue = 0;

		((HUD) pHUD.GetComponent(typeof(HUD))).IncreaseDate();
		while (pMessageBox.activeSelf)
			yield return null;

		MessageBox messageBox = ((MessageBox) pMessageBox.GetComponent(typeof(MessageBox)));
		print("month = " + ((HUD) pHUD.GetComponent(typeof(HUD))).pMonth + "  year = " + ((HUD) pHUD.GetComponent(typeof(HUD))).pYear);
		if (((HUD) pHUD.GetComponent(typeof(HUD))).pMonth == 2 && ((HUD) pHUD.GetComponent(typeof(HUD))).pYear == 1) {
			messageBox.AddMessage (new Hashtable {
			{
				"title",
				RenlaTia.GetString("notice")
			}, 
			{
				"message",
				RenlaTia.GetString("freeOpportunity")
			}, 
			{
				"button1Text",
				RenlaTia.GetString("close")
			}, 
			{
				"button1Function",
				"none"
			}
			});
			messageBox.Open();
		}
		while (pMessageBox.activeSelf)
			yield return null;

		// The monthly draw passes research stat 100 and game level 10, so any misc opportunity
		// within those bounds qualifies, and remove is true so it leaves the pool.
		string opp = GetOpportunity("misc", 100, true, 10);
		((Opportunity) pOpportunity.GetComponent(typeof(Opportunity))).Open(opp, false);
		while (pOpportunity.activeSelf)
			yield return null;
		SaveGame();
	}

	/// <summary>
	/// Advances the level and saves with pNewLevel true before reloading the GameState scene, so
	/// the next Start reads the new level and plays its intro.
	/// </summary>
	public virtual IEnumerator LoadNewLevel ()
	{
		pLevel++;
		pNewLevel = true;
		SaveGame();
		
		RenlaTia.ActivateAll(pLoadingPanel);
		// The loading panel slides in from y 1024 over 1 s; the 1.3 s wait covers that slide and
		// the 1 s audio fade before the scene is replaced.
		iTween.MoveFrom(pLoadingPanel, new Hashtable{
			{
				"y",
				1024
			}, 
			{
				"time",
				1
			}, 
			{
				"easeType",
				"easeOutQuint"
			}
		});
		AudioController.StopAll(1);
		yield return new WaitForSeconds(1.3f);
		Application.LoadLevel("GameState");
	}
	
	public virtual void UpdateSalaries ()
	{
		int salary = CalculateSalaries();
		// The "#,#" format prints nothing for 0, so zero is written as "$0" explicitly; 12500
		// prints as "$12,500".
		if (salary == 0)
			((UILabel) pHUDSalaries.GetComponent(typeof(UILabel))).text = "$0";
		else
			((UILabel) pHUDSalaries.GetComponent(typeof(UILabel))).text = "$" + salary.ToString("#,#");
	}

	/// <summary>
	/// Sums pSalary over pEmployees, skipping pID 0, the player boss, so the player draws no
	/// salary.
	/// </summary>
	public virtual int CalculateSalaries ()
	{
		int salary = 0;
		foreach (GameObject employee in pEmployees) {
			if (((Employee) employee.GetComponent(typeof(Employee))).pID != 0) {
				salary += ((Employee) employee.GetComponent(typeof(Employee))).pSalary;
			}
		}
		return salary;
	}
	
	/// <summary>
	/// Fills the revenue bar with progress from this level's goal to the next one, e.g. goals of
	/// 50,000 and 150,000 with pRevenue 100,000 give 0.5. A value of 1 or more is capped at 1 and,
	/// outside a cutscene, starts Promotion and returns 1. Promotion sets the cutscene status, so
	/// later calls from AddCash and completeAddCash do not start it again.
	/// </summary>
	public virtual int UpdateRevenue ()
	{
		int revenue = 0;
		int goal = 0;
		float percentComplete = 0f;
		revenue = YTBVars.RevenueGoal(pLevel);
		goal = YTBVars.RevenueGoal((pLevel + 1));
		percentComplete = UnityBuiltins.parseFloat(pRevenue - revenue) / UnityBuiltins.parseFloat(goal - revenue);
		if (!(percentComplete < 1))
			percentComplete = 1;
		((UISlider) pHUDRevenue.GetComponent(typeof(UISlider))).sliderValue = percentComplete;
		pHUDRevenue.GetComponent<UISlider>().ForceUpdate();

		int status = 0;
		if (percentComplete == 1 && pStatus != "cutScene") {
			StartCoroutine(Promotion());
			status = 1;
		}
		else {
			status = 0;
		}
		return status;
	}
	
	/// <summary>
	/// Sum of the per-level amounts in YTBVars.pRevenueLevels; 0 when that list is empty.
	/// </summary>
	public virtual int TotalRevenue ()
	{
		int total = 0;
		foreach (int revenue in YTBVars.pRevenueLevels) {
			total += revenue;
		}
		return total;
	}
	
	/// <summary>
	/// Level-complete cutscene: sets the cutscene status and pNewLevel, shows the newspaper until
	/// it closes, then after 0.5 s sends the boss in with purpose levelEnd.
	/// </summary>
	public virtual IEnumerator Promotion ()
	{
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		AudioController.PlayMusic("NewsBulletin_DnR92");
		pStatus = "cutScene";
		pNewLevel = true;
		pNewspaper.SetActive(true);
		((Newspaper) pNewspaper.GetComponent(typeof(Newspaper))).Open();
		while (pNewspaper.activeSelf)
			yield return null;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(BossEnter("levelEnd"));
	}
	
	/// <summary>
	/// Cancels the task of every employee in the list, the player boss included.
	/// </summary>
	public virtual void StopAllActions ()
	{
		foreach (GameObject employee in pEmployees) {
			((Employee) employee.GetComponent(typeof(Employee))).CancelTask();
		}
	}

	/// <summary>
	/// Pauses the HOTween tweens on each employee's transform; nothing in this class resumes them.
	/// </summary>
	public virtual void StopAllEmployeeTweens ()
	{
		foreach (GameObject employee in pEmployees) {
			Holoville.HOTween.HOTween.Pause(employee.transform);
		}
	}
	
	/// <summary>
	/// Intro cutscene chain for a freshly loaded level. Level 0 first lets the player choose a boss
	/// type and name in the temporary office 5 and walks the player boss in; level 5 hands off to
	/// Level5Intro instead. Otherwise, after 3 s the officeIntro conversation plays, its last line
	/// calls EndCutscene, and then the level's boss enters with purpose levelStart.
	/// </summary>
	public virtual IEnumerator NewLevel ()
	{
		pStatus = "cutScene";
		if (pLevel == 0) {
			pOffices[pLevel].SetActive(false);
			pOffices[5].SetActive(true);
			pOffice = pOffices[5];
			((Office) pOffice.GetComponent(typeof(Office))).SetAvailableDesks();
			((JMap) pOffice.GetComponent(typeof(JMap))).UpdateMap();
			int bossType = 0;
			pSelectBossMenu.SetActive(true);
			SelectBoss compSelectBoss = (SelectBoss) pSelectBossMenu.GetComponent(typeof(SelectBoss));
			compSelectBoss.Open();
			while (compSelectBoss.pActive)
				yield return null;
			bossType = compSelectBoss.pBossType;
			pSelectBossMenu.SetActive(false);
			
			string opportunity = null;
			// The chosen type can no longer be hired, so its opportunity named employees plus the
			// type, e.g. employees3, is removed from the pool; only the first match goes.
			for (int i = 0; i < pOpportunitiesLeft.length; i++) {
				opportunity = (string) pOpportunitiesLeft[i];
				if (opportunity == "employees" + bossType) {
					pOpportunitiesLeft.RemoveAt(i);
					break;
				}
			}
			
			EnterName compEnterName = (EnterName) pEnterCharacterName.GetComponent(typeof(EnterName));
			compEnterName.pIsPlayerBoss = true;
			compEnterName.Open(bossType);
			while (compEnterName.pActive)
				yield return null;
			((Employee) pEmployeeTypes[bossType].GetComponent(typeof(Employee))).pName = compEnterName.pName;
			compEnterName.Close();
			PlayerBossEnter(bossType);
			Sounds.Hire2();
			Employee playerBoss = (Employee) ((GameObject) pEmployees[0]).GetComponent(typeof(Employee));
			// Waits until the player boss has finished walking in before the conversation starts.
			while (playerBoss.pStatus == "walking")
				yield return new WaitForSeconds(0.1f);
		}
		else if (pLevel == 5) {
			StartCoroutine(Level5Intro());
			yield break;
		}
		yield return new WaitForSeconds(3);
		ShowConversation("officeIntro" + pLevel, "EndCutscene", this.gameObject);
		// pStatus leaves cutScene only when the conversation's final callback runs EndCutscene.
		while (pStatus == "cutScene")
			yield return new WaitForSeconds(0.5f);
		// After the intro, level 0 fades to white and moves the player boss from office 5 to its
		// own office at desk0 with that office's map, then plays officeSwitch.
		if (pLevel == 0) {
			((TweenAlpha) pWhite.GetComponent(typeof(TweenAlpha))).enabled = true;
			yield return new WaitForSeconds(1.5f);
			pOffices[5].SetActive(false);
			pOffices[pLevel].SetActive(true);
			pOffice = pOffices[pLevel];
			((Office) pOffice.GetComponent(typeof(Office))).SetAvailableDesks();
			((JMap) pOffice.GetComponent(typeof(JMap))).UpdateMap();
			Employee playerBoss = (Employee) ((GameObject) pEmployees[0]).GetComponent(typeof(Employee));
			playerBoss.pCompMap = (JMap) pOffice.GetComponent(typeof(JMap));
			playerBoss.SetPosition("desk0");
			yield return new WaitForSeconds(3);
			ShowConversation("officeSwitch", "EndCutscene", this.gameObject);
			while (pDialogue.activeSelf)
				yield return new WaitForSeconds(0.5f);
		}
		AudioController.StopAll(1);
		yield return new WaitForSeconds(1);
		// EndCutscene cleared the status, so it is set back to keep input blocked while the boss
		// enters.
		pStatus = "cutScene";
		StartCoroutine(BossEnter("levelStart"));
		AudioController.PlayMusic("wanted");
	}
	
	/// <summary>
	/// Level 5 has no boss entrance: after the intro conversation it shows the wanted poster
	/// directly and clears pNewLevel once the poster closes.
	/// </summary>
	public virtual IEnumerator Level5Intro ()
	{
		yield return new WaitForSeconds(3);
		ShowConversation("officeIntro" + pLevel, "EndCutscene", this.gameObject);
		while (pStatus == "cutScene")
			yield return new WaitForSeconds(0.5f);
		AudioController.PlayMusic("wanted");
		pWantedPoster.SetActive(true);
		((WantedPoster) pWantedPoster.GetComponent(typeof(WantedPoster))).Open(pLevel, "levelIntro");
		while (pWantedPoster.activeSelf)
			yield return null;
		pNewLevel = false;
	}
	
	/// <summary>
	/// Named as the final-line callback of intro conversations; clearing pStatus releases the loops
	/// waiting on it.
	/// </summary>
	public virtual void EndCutscene ()
	{
		pStatus = "none";
	}
	
	/// <summary>
	/// Handles a click on the employee at list index id. It is ignored while the tab menu is open,
	/// during cutscenes, while the goal or month-end banner shows, or when the tutorial rejects
	/// "employee" plus id. A finished task is reported and the card closed; otherwise the card
	/// switches to this employee.
	/// </summary>
	public virtual void SelectEmployee (int id)
	{
		Employee compEmployee = null;
		print("print employee select");
		if (((TabMenu) pTabsMenu.GetComponent(typeof(TabMenu))).pStatus == "open")
			return;
		if (pStatus == "cutScene")
			return;
		if (pGoalReached.activeSelf || pEndOfMonth.activeSelf)
			return;
		compEmployee = (Employee) ((GameObject) pEmployees[id]).GetComponent(typeof(Employee));
		if (!YTBVars.pTutorial.Click("employee" + id))
			return;
		pActiveEmployeeID = id;
		pActiveEmployee = (GameObject) pEmployees[id];
		if (compEmployee.pTaskComplete) {
			compEmployee.GiveReport();
			((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
			Sounds.EmployeeCard();
		}
		else {
			((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).ChangeCharacter();
		}
	}
	
	/// <summary>
	/// Name entry starts first: the coroutine runs until the name box opens and finishes later,
	/// while AddEmployee places the employee immediately. Base stats come from the employees table
	/// under the type number, then SetSalary sets the pay and the HUD total is refreshed.
	/// </summary>
	public virtual void HireEmployee (int type)
	{
		StartCoroutine(GetEmployeeName(type));
		GameObject employee = AddEmployee(type);
		Employee compEmployee = (Employee) employee.GetComponent(typeof(Employee));
		int research = UnityBuiltins.parseInt(RenlaTia.GetData("employees", type.ToString(), "research"));
		int sell = UnityBuiltins.parseInt(RenlaTia.GetData("employees", type.ToString(), "sell"));
		int advertise = UnityBuiltins.parseInt(RenlaTia.GetData("employees", type.ToString(), "advertise"));
		int motivate = UnityBuiltins.parseInt(RenlaTia.GetData("employees", type.ToString(), "motivate"));
		compEmployee.pResearch = research;
		compEmployee.pSell = sell;
		compEmployee.pAdvertise = advertise;
		compEmployee.pMotivate = motivate;
		compEmployee.SetSalary();
		UpdateSalaries();
	}
	
	//for the player boss
	public virtual void PlayerBossEnter (int playerBossType)
	{
		// The chosen type's object becomes the player; its pID is the list length before it is
		// appended, which matches its index in pEmployees.
		GameObject playerBoss = pEmployeeTypes[playerBossType];
		((Employee) playerBoss.GetComponent(typeof(Employee))).pID = pEmployees.length;
		RenlaTia.ActivateAll(pStatusBox[playerBossType]);
		((StatusBox) pStatusBox[playerBossType].GetComponent(typeof(StatusBox))).Init();
		playerBoss.SetActive(true);
		((Employee) playerBoss.GetComponent(typeof(Employee))).pIsNew = true;
		((Employee) playerBoss.GetComponent(typeof(Employee))).pIsBoss = true;
		
		((Employee) playerBoss.GetComponent(typeof(Employee))).pEnergy = 5;
		((Employee) playerBoss.GetComponent(typeof(Employee))).Init();
		((Employee) playerBoss.GetComponent(typeof(Employee))).PlayerBossEnter();
		pEmployees.Add(playerBoss);
	}

	
	//level START/END
	public virtual IEnumerator BossEnter (string purpose)
	{
		// Stored so BossGone, started once the boss leaves, knows whether the level is starting or
		// ending.
		pBossPurpose = purpose;
		GameObject employee = null;
		// Bosses come from pBossList by level; at level 5 no boss object is prepared and the
		// levelEnd path runs EndSequence instead. The boss takes pID equal to pEmployees.length
		// but is not added to the list.
		if (pLevel != 5) {
			int employeeType = YTBVars.pBossList[pLevel];
			employee = pEmployeeTypes[employeeType];
			((Employee) employee.GetComponent(typeof(Employee))).pID = pEmployees.length;
			RenlaTia.ActivateAll(pStatusBox[employeeType]);
			((StatusBox) pStatusBox[employeeType].GetComponent(typeof(StatusBox))).Init();
			employee.SetActive(true);
			((Employee) employee.GetComponent(typeof(Employee))).pIsNew = true;
			((Employee) employee.GetComponent(typeof(Employee))).pIsBoss = true;
			((Employee) employee.GetComponent(typeof(Employee))).pEnergy = 5;
			((Employee) employee.GetComponent(typeof(Employee))).Init();
		}
		if (purpose == "levelStart") {
			print("bossEnter");
			((Employee) employee.GetComponent(typeof(Employee))).StartBossEnter();
			// Waits for the boss object to be deactivated after its entrance before BossGone runs.
			while (employee.activeSelf)
				yield return null;
			StartCoroutine(BossGone());
		}
		else {
			if (purpose == "levelEnd") {
				if (pLevel == 5) {
					StartCoroutine(EndSequence());
				}
				else {
					((Employee) employee.GetComponent(typeof(Employee))).StartBossFired();
					while (employee.activeSelf)
						yield return null;
					StartCoroutine(BossGone());
				}
			}
		}
	}
	
	/// <summary>
	/// Final-level ending: a copy of the player boss is made at the player's local position and run
	/// through the fired routine. Once its task is no longer bossFired, its animation and tweens
	/// are stopped, a poof plays 5 units in front of it and the copy is hidden. The final
	/// conversation, promotion screen and final summary follow in that order.
	/// </summary>
	public virtual IEnumerator EndSequence ()
	{
		GameObject boss = (GameObject) pEmployees[0];
		GameObject bossCopy = (GameObject) UnityEngine.Object.Instantiate(boss, boss.transform.localPosition, Quaternion.identity);
		yield return null;
		((Employee) bossCopy.GetComponent(typeof(Employee))).Init();
		yield return null;
		((Employee) bossCopy.GetComponent(typeof(Employee))).StartBossFired();
		yield return null;
		while (((Employee) bossCopy.GetComponent(typeof(Employee))).pTask == "bossFired")
			yield return null;
		((tk2dAnimatedSprite) ((Employee) bossCopy.GetComponent(typeof(Employee))).pEmployee.GetComponent(typeof(tk2dAnimatedSprite))).Stop();
		Holoville.HOTween.HOTween.Kill(bossCopy.transform);
		yield return new WaitForSeconds(0.5f);
		pPoof.SetActive(true);
		pPoof.transform.localPosition = bossCopy.transform.localPosition + new Vector3(0, 0, -5);
		((tk2dAnimatedSprite) pPoof.GetComponent(typeof(tk2dAnimatedSprite))).Play("poof");
		Sounds.Poof();
		bossCopy.SetActive(false);
		yield return new WaitForSeconds(1);
		ShowConversation("final", "DoNothing", this.gameObject);
		while (pDialogue.activeSelf)
			yield return null;
		ShowProgress();
		while (pPromotionScreen.activeSelf)
			yield return null;
		yield return new WaitForSeconds(0.2f);
		pFinalSummary.SetActive(true);
		((FinalSummary) pFinalSummary.GetComponent(typeof(FinalSummary))).Open();
	}
	
	/// <summary>
	/// Empty callback for conversations whose end needs no action, such as the final one.
	/// </summary>
	public virtual void DoNothing ()
	{
	}
	
	/// <summary>
	/// On levelStart shows the wanted poster, starts tutorial 1 or 2 on levels 0 and 1 (topping up
	/// cash for the second as Start does) and clears pNewLevel. On levelEnd shows the promotion
	/// screen and then loads the next level.
	/// </summary>
	public virtual IEnumerator BossGone ()
	{
		if (pBossPurpose == "levelStart") {
			pWantedPoster.SetActive(true);
			((WantedPoster) pWantedPoster.GetComponent(typeof(WantedPoster))).Open(pLevel, "levelIntro");
			while (pWantedPoster.activeSelf)
				yield return null;
			if (pLevel == 0) {
				pTutorial.SetActive(true);
				YTBVars.pTutorial = ((Tutorial) pTutorial.GetComponent(typeof(Tutorial)));
				YTBVars.pTutorial.Init("tut1");
			}
			if (pLevel == 1) {
				if (pCash < pAdvertisePrices[0]) {
					pCash = pAdvertisePrices[0] + 1000;
					UpdateCash();
				}
				pTutorial.SetActive(true);
				YTBVars.pTutorial = ((Tutorial) pTutorial.GetComponent(typeof(Tutorial)));
				YTBVars.pTutorial.Init("tut2");
			}
			pNewLevel = false;
		}
		else {
			yield return new WaitForSeconds(0.5f);
			ShowProgress();
			while (pPromotionScreen.activeSelf)
				yield return null;
			StartCoroutine(LoadNewLevel());
			// LoadNewLevel has already set this to true in its first step, since it runs up to its
			// first yield inside StartCoroutine.
			pNewLevel = true;
		}
	}
	
	//for the employees
	public virtual void FireEmployee (int id)
	{
		// Finds the employee by pID, not by index. Employees motivating them are released, the
		// desk returns to the office, and the object leaves the list while its firing animation is
		// still running. Later entries keep their old pIDs until UpdateEmployeeIDs runs on the
		// next hire.
		Employee compEmployee = null;
		for (int i = 1; i < pEmployees.length; i++) {
			//avoiding the player in pEmployees[0]
			compEmployee = (Employee) ((GameObject) pEmployees[i]).GetComponent(typeof(Employee));
			if (compEmployee.pID == id) {
				RemoveMotivate(id);
				((Office) pOffice.GetComponent(typeof(Office))).AddAvailableDesk(compEmployee.pDesk);
				compEmployee.StartFire();
				pEmployees.RemoveAt(i);
				((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
				break;
			}
		}
	}

	public virtual void RemoveMotivate (int id)
	{
		// IsMotivating yields the target's ID; an employee standing at the node desk plus its desk
		// number plus "Up" only has its exclamation mark and completed flag cleared, while any
		// other has its task cancelled.
		Employee compEmployee = null;
		for (int i = 1; i < pEmployees.length; i++) {
			compEmployee = ((Employee) ((GameObject) pEmployees[i]).GetComponent(typeof(Employee)));
			if (compEmployee.IsMotivating() == id) {
				if (compEmployee.pCurrentNode == "desk" + compEmployee.pDesk + "Up") {
					compEmployee.pExclamationPoint.SetActive(false);
					compEmployee.pTaskComplete = false;
				}
				else {
					compEmployee.CancelTask();
				}
			}
		}
	}
	
	//when hiring an employee
	public virtual GameObject AddEmployee (int type)
	{
		// IDs are renumbered first so the new pID, the current list length, is also its index once
		// appended, e.g. with three employees the newcomer gets ID 3. A motivated entry already
		// equal to that ID is dropped so the newcomer does not inherit it.
		GameObject employee = pEmployeeTypes[type];
		
		UpdateEmployeeIDs();
		((Employee) employee.GetComponent(typeof(Employee))).pID = pEmployees.length;

		for (int i = 0; i < pMotivatedEmployees.length; i++) {
			if (RuntimeServices.EqualityOperator(pMotivatedEmployees[i], pEmployees.length)) {
				pMotivatedEmployees.RemoveAt(i);
				break;
			}
		}
		RenlaTia.ActivateAll(pStatusBox[type]);
		((StatusBox) pStatusBox[type].GetComponent(typeof(StatusBox))).Init();
		RenlaTia.ActivateAll(employee);
		
		// The office hands out its next free desk, which is taken off the free list before it is
		// assigned.
		int closestDesk = RuntimeServices.UnboxInt32(((Office) pOffice.GetComponent(typeof(Office))).NextAvailableDesk());
		((Office) pOffice.GetComponent(typeof(Office))).RemoveAvailableDesk(closestDesk);
		((Employee) employee.GetComponent(typeof(Employee))).pDesk = closestDesk;
		((Employee) employee.GetComponent(typeof(Employee))).pIsNew = true;
		((Employee) employee.GetComponent(typeof(Employee))).Init();
		pEmployees.Add(employee);
		return employee;
	}
	
	public virtual void UpdateEmployeeIDs ()
	{
		// Renumbers pIDs to list positions 0, 1, 2 and so on, and rewrites matching motivated
		// entries to the new numbers, e.g. pIDs 0, 1, 4 become 0, 1, 2 and an entry of 4 in
		// pMotivatedEmployees becomes 2.
		Employee target = null;
		int id = 0;
		foreach (GameObject employee in pEmployees) {
			target = (Employee) employee.GetComponent(typeof(Employee));
			for (int i = 0; i < pMotivatedEmployees.length; i++) {
				if (RuntimeServices.EqualityOperator(pMotivatedEmployees[i], target.pID)) {
					pMotivatedEmployees[i] = id;
				}
			}
			target.pID = id;
			id++;
		}
	}


	
	/// <summary>
	/// Opens name entry for the hired type, waits until it closes, then names the type object and
	/// starts its introduction.
	/// </summary>
	public virtual IEnumerator GetEmployeeName (int employeeType)
	{
		EnterName compEnterName = ((EnterName) pEnterName.GetComponent(typeof(EnterName)));
		compEnterName.SetGameState(this.gameObject);
		compEnterName.pIsPlayerBoss = false;
		compEnterName.Open(employeeType);
		while (compEnterName.pActive)
			yield return null;
		Employee employee = ((Employee) pEmployeeTypes[employeeType].GetComponent(typeof(Employee)));
		Sounds.Hire2();
		employee.pName = compEnterName.pName;
		employee.StartIntroduce();
		compEnterName.Close();
	}
	
	/// <summary>
	/// Returns -1 for an empty name, 1 if any current employee, the player included, already has
	/// it, and 0 otherwise; the comparison is case sensitive.
	/// </summary>
	public virtual int CheckDuplicateEmployeeName (string name)
	{
		if (name == string.Empty)
			return -1;
		for (int i = 0; i < pEmployees.length; i++) {
			if (name == ((Employee) ((GameObject) pEmployees[i]).GetComponent(typeof(Employee))).pName) {
				return 1;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Asks for confirmation; the yes button sends CancelTask to the active employee's object and
	/// no does nothing. The active window is set to 2 while the box is open.
	/// </summary>
	public virtual void CancelTask ()
	{
		MessageBox messageBox = pMessageBox.GetComponent<MessageBox>();
		messageBox.AddMessage (new Hashtable {
		{
			"title",
			RenlaTia.GetString("areYouSure")
		}, 
		{
			"message",
			RenlaTia.GetString("cancelTaskMessage")
		}, 
		{
			"button1Text",
			RenlaTia.GetString("yes")
		}, 
		{
			"button1Target",
			pActiveEmployee
		}, 
		{
			"button1Function",
			"CancelTask"
		}, 
		{
			"button2Text",
			RenlaTia.GetString("no")
		}, 
		{
			"button2Function",
			"none"
		}
		});
		
		messageBox.Open();
		JVars.pActiveWindow = 2;
	}
	
	//for the effects and when people do actions, not voice during CUTSCENE
	public virtual void PlayVoice (object gender)
	{
		// Only "f" selects the female voice; "m", null and any other value play the male voice.
		if (object.Equals(gender, "f"))
			AudioController.Play("VoiceFemale");
		else if (object.Equals(gender, "m"))
			AudioController.Play("VoiceMale");
		else
			AudioController.Play("VoiceMale");
	}
	
	//which one did you press?
	public virtual void ActionStudy (int studyType)
	{
		string id = null;
		// Maps the button to a stat name, 0 research, 1 sell, 2 advertise, 3 motivate; if the
		// tutorial refuses the click nothing happens, otherwise the active employee studies it and
		// the card is refreshed and closed.
		switch (studyType) {
			case 0:	{
				if (!YTBVars.pTutorial.Click("studyResearch"))
					return;
				id = "research";
				break;
				}
			case 1:	{
				if (!YTBVars.pTutorial.Click("studySell"))
					return;
				id = "sell";
				break;
				}
			case 2:	{
				if (!YTBVars.pTutorial.Click("studyAdvertise"))
					return;
				id = "advertise";
				break;
				}
			case 3: {
				if (!YTBVars.pTutorial.Click("studyMotivate"))
					return;
				id = "motivate";
				break;
				}
		}
		((Employee) pActiveEmployee.GetComponent(typeof(Employee))).Study(id);
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		PlayVoice(((Employee) pActiveEmployee.GetComponent(typeof(Employee))).pGender);
	}

	public virtual void ActionMotivate (int employeeID)
	{
		// employeeID is a list index into pEmployees for the employee to be motivated; the active
		// employee starts that task.
		Employee compEmployee = ((Employee) pActiveEmployee.GetComponent(typeof(Employee)));
		compEmployee.StartMotivate(((GameObject) pEmployees[employeeID]));
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		PlayVoice(((Employee) pActiveEmployee.GetComponent(typeof(Employee))).pGender);
	}

	public virtual void ActionResearch (int type)
	{
		string strType = null;
		// Types 0 to 2 map to products, employees and misc, checked against tutorial keys such as
		// researchproducts.
		switch (type) {
			case 0:
				strType = "products";
				break;
			case 1:
				strType = "employees";
				break;
			case 2:
				strType = "misc";
				break;
		}

		Employee emp = pActiveEmployee.GetComponent<Employee>();

		if (!YTBVars.pTutorial.Click("research" + strType))
			return;
		emp.Research(strType);
		pEmployeeCard.GetComponent<EmployeeCard>().UpdateCard();
		pEmployeeCard.GetComponent<EmployeeCard>().Close();
		// The matching opportunity is looked up without removing it from the pool and stored as
		// the employee's pOpportunityEarned; GetOpportunity skips any opportunity already earned
		// by an employee, so a second researcher is not given the same one.
		string addOpportunity = GetOpportunity(strType, emp.pResearch, false);

		if (addOpportunity != "none") {
			emp.pOpportunityEarned = addOpportunity;
		}
		PlayVoice(emp.pGender);
	}

	public virtual void  ActionSell ( int id ) {

		// id indexes pProductIDs; the product is recorded in pSellingProducts while the active
		// employee sells it.
		Employee compEmployee = (Employee) pActiveEmployee.GetComponent(typeof(Employee));
		compEmployee.Sell( (string) pProductIDs[id] );

		//the employee is now selling that product
		pSellingProducts.Add(pProductIDs[id]);
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		PlayVoice(((Employee) pActiveEmployee.GetComponent(typeof(Employee))).pGender);
	}

	public virtual void StopSelling (string productID)
	{
		// Removes only the first matching entry, one per finished sale.
		for (int i = 0; i < pSellingProducts.length; i++) {
			if (RuntimeServices.EqualityOperator(pSellingProducts[i], productID)) {
				pSellingProducts.RemoveAt(i);
				break;
			}
		}
	}
	
	public virtual void StopAdvertising (string productID)
	{
		for (int i = 0; i < pAdvertisingProducts.length; i++) {
			if (RuntimeServices.EqualityOperator(pAdvertisingProducts[i], productID)) {
				pAdvertisingProducts.RemoveAt(i);
				break;
			}
		}
	}
	
	public virtual void ActionAdvertise (int type)
	{
		// Tier type indexes pAdvertisePrices; the click is ignored if cash is short or the
		// tutorial refuses "advertise" plus type. The product menu then calls PurchaseAdvertise
		// with the chosen product index, and the tier is kept in pAdvertiseType for that callback.
		if (pCash < pAdvertisePrices[type])
			return;
		if (!YTBVars.pTutorial.Click("advertise" + type))
			return;
		((SelectProductMenu) pSelectProductAdvertiseMenu.GetComponent(typeof(SelectProductMenu))).Open("selectProductAdvertise", this.gameObject, "PurchaseAdvertise");
		pAdvertiseType = type;
	}
	
	public virtual void PurchaseAdvertise (int product)
	{
		// Charges the stored tier's price, marks the product as advertised and tells the active
		// employee which product to boost.
		print("the product is " + pProductIDs[product]);
		pAdvertisingProducts.Add(pProductIDs[product]);
		((Employee) pActiveEmployee.GetComponent(typeof(Employee))).pProductIncrease = (string) pProductIDs[product];
		((Employee) pActiveEmployee.GetComponent(typeof(Employee))).Advertise(pAdvertiseType);
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
		AddCash(pAdvertisePrices[pAdvertiseType] * -1);
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		PlayVoice(((Employee) pActiveEmployee.GetComponent(typeof(Employee))).pGender);
	}
	
	public virtual void SetSalaryDiscount (float discount)
	{
		// Read and reset by EndMonthDepleteSalaries at the next payday.
		pSalaryDiscount = discount;
	}
	
	public virtual void AddOpportunity (string id)
	{
		// Adds to the held list, updates the HUD count and pulses the New label; the limit is
		// enforced separately by CheckTooManyOpportunities.
		pOpportunities.Add(id);
		((HUD) pHUD.GetComponent(typeof(HUD))).SetOpportunityText(pOpportunities.length);
		pLabelNew.SetActive(true);
		iTween.PunchScale(pLabelNew, new Vector3(20, 20, 0), 1);
	}
	
	public virtual void CheckTooManyOpportunities ()
	{
		// Nine or more held opportunities open the drop menu, which calls DropOpportunity with the
		// chosen index.
		if (pOpportunities.length > 8)
			((SelectOpportunityMenu) pSelectOpportunityMenu.GetComponent(typeof(SelectOpportunityMenu))).Open("dropOpportunityHeader", this.gameObject, "DropOpportunity");
	}
	
	public virtual void DropOpportunity (int id)
	{
		// id is a position in pOpportunities.
		pOpportunities.RemoveAt(id);
		((SelectOpportunityMenu) pSelectOpportunityMenu.GetComponent(typeof(SelectOpportunityMenu))).Close();
		((HUD) pHUD.GetComponent(typeof(HUD))).SetOpportunityText(pOpportunities.length);
	}
	
	public virtual string GetOpportunity(string type, int researchStat, bool remove)
    {
		// Uses the current level as the gameLevel bound.
		return GetOpportunity(type,researchStat,remove,pLevel);
	}
	//when a research is done, should it return an opp and remove it from the desk
	public virtual string GetOpportunity (string type, int researchStat, bool remove, int gameLevel)
	{
		// Returns the first opportunity in pool order that no employee has earned yet, has the
		// requested type, and has level at most researchStat and gameLevel at most gameLevel;
		// "none" when nothing fits. E.g. research stat 40 accepts level 30 but not 45. With remove
		// true it is taken out of the pool and the misc pool is topped up if low.
		string id = null;
		string opportunity = null;
		bool equal = false;

		for (int i = 0; i < pOpportunitiesLeft.length; i++) {
			opportunity = (string)pOpportunitiesLeft[i];
			equal = false;
			foreach (GameObject employee in pEmployees) {
				if (((Employee) employee.GetComponent(typeof(Employee))).pOpportunityEarned == opportunity) {
					equal = true;
					break;
				}
			}

			if (!equal
				&& RenlaTia.GetData("opportunities", opportunity, "type") == type
				&& UnityBuiltins.parseInt(RenlaTia.GetData("opportunities", opportunity, "level")) <= researchStat
				&& UnityBuiltins.parseInt(RenlaTia.GetData("opportunities", opportunity, "gameLevel")) <= gameLevel) {
				id = opportunity;
				if (remove) {
					pOpportunitiesLeft.RemoveAt(i);
					ShuffleChanceIfNeeded();
				}
				return id;
			}
		}
		return "none";
	}
	
	public virtual void ShuffleChanceIfNeeded ()
	{
		// Keeps at least three misc opportunities in the pool: once two or fewer remain, every
		// misc key in the opportunities table is appended, so misc entries can appear more than
		// once.
		int chanceLeft = 0;
		foreach (string opportunity in pOpportunitiesLeft) {
			if (RenlaTia.GetData("opportunities", opportunity, "type") == "misc") {
				chanceLeft++;
				if (chanceLeft > 2)
					return ;
			}
		}
		if (chanceLeft > 2)
			return ;
		print("Shuffling!Shuffling!Shuffling!Shuffling!Shuffling!Shuffling!Shuffling!Shuffling!Shuffling!Shuffling!");
		foreach (object key in (IEnumerable) UnityRuntimeServices.GetProperty(JVars.pData["opportunities"], "Keys")) {
			string match = (string) key;
			if (RenlaTia.GetData("opportunities", match, "type") == "misc") {
				pOpportunitiesLeft.Add(match);
			}
		}
	}
	
	public virtual int GetOpportunityStat (string type, int researchStat)
	{
		// Finds the next research threshold: the lowest level above researchStat among pool
		// opportunities of this type available at the current level. E.g. levels 20, 50 and 80
		// with researchStat 40 give 50; with nothing above, -1. Levels of 1000 or more are never
		// reported.
		string opportunity = null;
		int lowestLevel = 1000;
		for (int i = 0; i < pOpportunitiesLeft.length; i++) {
			opportunity = (string)pOpportunitiesLeft[i];
			if (RenlaTia.GetData("opportunities", opportunity, "type") == type
				&& UnityBuiltins.parseInt(RenlaTia.GetData("opportunities", opportunity, "level")) > researchStat
				&& UnityBuiltins.parseInt(RenlaTia.GetData("opportunities", opportunity, "gameLevel")) <= pLevel
				&& UnityBuiltins.parseInt(RenlaTia.GetData("opportunities", opportunity, "level")) < lowestLevel)
				lowestLevel = UnityBuiltins.parseInt(RenlaTia.GetData("opportunities", opportunity, "level"));
		}
		return lowestLevel != 1000 ? lowestLevel : -1;
	}
	
	public virtual void ShowOpportunity (int id)
	{
		// id is a position in pOpportunities; the tutorial may refuse "opportunity" plus id.
		if (!YTBVars.pTutorial.Click("opportunity" + id))
			return;
		Sounds.Click();
		Sounds.Slide();
		((Opportunity) pOpportunity.GetComponent(typeof(Opportunity))).Open((string) pOpportunities[id], true);
	}
	
	public virtual void AddProduct (string product)
	{
		// The products menu opens before the product is registered so its AddProduct coroutine can
		// animate the new entry. New products start at popularity 0.7; price stays the table's
		// string and profitLevel is parsed to int.
		ProductsMenu compProductsMenu = ((ProductsMenu) pProductsMenu.GetComponent(typeof(ProductsMenu)));
		compProductsMenu.Open();
		float popularity = 0.7f;
		pProducts[product] = new Hash
		{
			{
				"id",
				product
			}, 
			{
				"popularity",
				popularity
			}, 
			{
				"category",
				RenlaTia.GetData("products", product, "type")
			}, 
			{
				"price",
				RenlaTia.GetData("products", product, "price")
			}, 
			{
				"profitLevel",
				UnityBuiltins.parseInt(RenlaTia.GetData("products", product, "profitLevel"))
			}
		};
		
		pProductIDs.Add(product);
		StartCoroutine(compProductsMenu.AddProduct());
	}

	public virtual void DropProduct (int intProductID)
	{
		// Removes by list index from both product stores and has each employee cancel any task on
		// that product; later products shift down one index.
		string productID = (string) pProductIDs[intProductID];
		
		pProducts.Remove(productID);
		pProductIDs.RemoveAt(intProductID);

		foreach (GameObject employee in pEmployees) {
			((Employee) employee.GetComponent(typeof(Employee))).CancelProductTask(productID);
		}
	}
	
	public virtual void UnlockProductSlot ()
	{
		// Opens the products menu and raises the slot count before running the menu's unlock
		// animation.
		ProductsMenu compProductsMenu = ((ProductsMenu) pProductsMenu.GetComponent(typeof(ProductsMenu)));
		compProductsMenu.Open();
		pProductSlots++;
		StartCoroutine(compProductsMenu.UnlockProductSlot());
	}
	
	public virtual void CompleteAdvertise (string type, string productID, float increase)
	{
		// One result panel runs at a time: while it is active the call is retried by
		// WaitForAdvertiseAnimation after it closes. The popularity change is applied when the
		// animation starts and capped at 1, e.g. 0.9 plus 0.2 gives 1.
		if (pAdvertiseResult.activeSelf)
			StartCoroutine(WaitForAdvertiseAnimation(type, productID, increase));
		else {
			StartCoroutine(AnimateAdvertiseResult(productID, increase));
			Hashtable pseudoProduct = (pProducts[productID] as Hashtable);
			pseudoProduct["popularity"] = System.Convert.ToSingle(pseudoProduct["popularity"]) + increase;
			if (System.Convert.ToSingle(pseudoProduct["popularity"]) > 1)
				pseudoProduct["popularity"] = 1f;
		}
	}
	
	public virtual IEnumerator WaitForAdvertiseAnimation (string type, string productID, float increase)
	{
		// Waits for the current result animation, then repeats the call; if another panel has
		// started in the meantime it waits again.
		while (pAdvertiseResult.activeSelf)
			yield return null;
		CompleteAdvertise(type, productID, increase);
	}
	
	public virtual IEnumerator AnimateAdvertiseResult (string productID, float increase)
	{
		// The panel grows from 1 percent of its size, its meter animates by increase, and after
		// the meter finishes it shrinks and hides. The scale is reset to 1 after hiding so the
		// next ScaleFrom starts from full size.
		RenlaTia.ActivateAll(pAdvertiseResult);
		((ProductInfo) pAdvertiseResult.GetComponent(typeof(ProductInfo))).ShowInfo(productID);
		iTween.ScaleFrom(pAdvertiseResult, new Hashtable{
			{
				"x",
				0.01f
			}, 
			{
				"y",
				0.01f
			}, 
			{
				"time",
				0.5f
			}, 
			{
				"easetype",
				"easeOutBack"
			}
		});
		yield return new WaitForSeconds(0.6f);
		((ProductInfo) pAdvertiseResult.GetComponent(typeof(ProductInfo))).AnimateMeter(increase);
		while (((ProductInfo) pAdvertiseResult.GetComponent("ProductInfo")).pMeterAnimationActive)
			yield return null;
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(pAdvertiseResult, new Hashtable{
			{
				"x",
				0.01f
			}, 
			{
				"y",
				0.01f
			}, 
			{
				"time",
				0.4f
			}, 
			{
				"easetype",
				"easeInBack"
			}
		});
		yield return new WaitForSeconds(0.4f);
		pAdvertiseResult.transform.localScale = new Vector3(1, 1, 1);
		pAdvertiseResult.SetActive(false);
	}
	
	public virtual void AdjustProductPopularity (string product, float amount)
	{
		// Adds amount to a held product's popularity and clamps the result to 0..1, e.g. 0.1 minus
		// 0.3 gives 0; unknown IDs are ignored.
		if (pProducts[product] == null)
			return;
		Hashtable pseudoProduct = (Hashtable) pProducts[product];
		pseudoProduct["popularity"] = System.Convert.ToSingle(pseudoProduct["popularity"]) + amount;
		if (System.Convert.ToSingle(pseudoProduct["popularity"]) > 1f)
			pseudoProduct["popularity"] = 1f;
		if (System.Convert.ToSingle(pseudoProduct["popularity"]) < 0f)
			pseudoProduct["popularity"] = 0f;
	}
	
	public virtual int GetSellHigh (string productID, GameObject employee)
	{
		// Upper sale price: base profit for the product's profit level, times pSell as a percent,
		// times 6, times popularity plus 0.25. E.g. base 100, pSell 100 and popularity 0.75 give
		// 100 × 1 × 6 × 1 = 600. A sellBoost or allBoost effect multiplies by pEffectVar, e.g. "2"
		// gives 1200.
		Hashtable pseudoProduct = (Hashtable) pProducts[productID];
		Employee compEmployee = (Employee) employee.GetComponent(typeof(Employee));
		int profitLevel = System.Convert.ToInt32(pseudoProduct["profitLevel"]);
		int baseProfit = YTBVars.pProfitLevels[profitLevel];
		float sellFactor = UnityBuiltins.parseFloat(compEmployee.pSell) * 0.01f;
		float popularity = System.Convert.ToSingle(pseudoProduct["popularity"]);
		int profit = UnityBuiltins.parseInt(UnityBuiltins.parseFloat(baseProfit) * sellFactor * 6 * (popularity + 0.25f));
		if (compEmployee.pEffect == "sellBoost" || compEmployee.pEffect == "allBoost")
			profit = UnityBuiltins.parseInt(profit * UnityBuiltins.parseFloat(compEmployee.pEffectVar));
		return profit;
	}
	
	public virtual int GetSellLow (string productID, GameObject employee)
	{
		// Seventy percent of GetSellHigh, e.g. about 420 for 600.
		return UnityBuiltins.parseInt(UnityBuiltins.parseFloat(GetSellHigh(productID, employee)) * 0.7f);
	}
	
	public virtual void CompleteSell (int amount)
	{
		// Sale proceeds go through AddCash, so they count toward revenue and the monthly total.
		AddCash(amount);
	}
	
	public virtual void DeleteOpportunity (string opp)
	{
		// Removes the first held opportunity with this ID and refreshes the HUD count.
		for (int i = 0; i < pOpportunities.length; i++) {
			if (RuntimeServices.EqualityOperator(pOpportunities[i], opp)) {
				pOpportunities.RemoveAt(i);
				break;
			}
		}
		((HUD) pHUD.GetComponent(typeof(HUD))).SetOpportunityText(pOpportunities.length);
	}
	
	public virtual void AddCash (int amount)
	{
		Vector3 tempVector = default(Vector3);
		// Applies a cash change and animates it; zero does nothing. Positive amounts also raise
		// pRevenue and the monthly total, negative ones only lower cash. The label shows e.g.
		// "+$2,000" or "-$8,000", starts 50 units below the cash label, punches, and after 1 s
		// moves up to it; completeAddCash then hides it and refreshes the cash text.
		if (amount == 0)
			return;
		Sounds.Cash();


		pCash += amount;
		pHUDCashChange.SetActive(true);
		// localPosition is a struct copy, so each axis is edited on a local and written back.
		tempVector = pHUDCashChange.transform.localPosition;
		tempVector.x = pHUDCash.transform.localPosition.x;
		pHUDCashChange.transform.localPosition = tempVector;
		tempVector = pHUDCashChange.transform.localPosition;
		tempVector.y = pHUDCash.transform.localPosition.y - 50;
		pHUDCashChange.transform.localPosition = tempVector;

		if (amount > 0) {
			pRevenue += amount;
			YTBVars.pMonthlyRevenue += amount;
			((UILabel) pHUDCashChange.GetComponent(typeof(UILabel))).color = new Color(0, 255, 0);
			((UILabel) pHUDCashChange.GetComponent(typeof(UILabel))).text = "+$" + amount.ToString("#,#");
		}
		else {
			((UILabel) pHUDCashChange.GetComponent(typeof(UILabel))).color = new Color(255, 0, 0);
			((UILabel) pHUDCashChange.GetComponent(typeof(UILabel))).text = "-$" + (amount * -1).ToString("#,#");
		}

		iTween.PunchScale(pHUDCashChange, new Vector3(20, 20, 0), 1);
		iTween.MoveTo(pHUDCashChange, new Hashtable{
			{
				"y",
				pHUDCash.transform.position.y
			}, 
			{
				"time",
				0.4f
			}, 
			{
				"delay",
				1
			}, 
			{
				"easetype",
				"easeInQuad"
			}, 
			{
				"oncompletetarget",
				this.gameObject
			}, 
			{
				"oncomplete",
				"completeAddCash"
			}
		});
		// The revenue bar updates at once, which can start Promotion before the cash animation
		// finishes.
		UpdateRevenue();
	}

	/// <summary>
	/// Called by iTween when the move ends; the cash label text changes only here, not when pCash
	/// changes.
	/// </summary>
	public virtual void completeAddCash ()
	{
		pHUDCashChange.SetActive(false);
		UpdateCash();
		UpdateRevenue();
		iTween.PunchScale(pHUDCash, new Vector3(10, 10, 0), 0.3f);
	}


	
	public virtual void UpdateCash ()
	{
		((UILabel) pHUDCash.GetComponent(typeof(UILabel))).text = "$" + pCash.ToString("#,0");
		// The "#,0" format keeps zero as "$0" and prints negatives as "$-1,500"; negative cash
		// turns the label red.
		if (pCash < 0)
			((UILabel) pHUDCash.GetComponent(typeof(UILabel))).color = new Color(255, 0, 0);
		else
			((UILabel) pHUDCash.GetComponent(typeof(UILabel))).color = new Color(0, 255, 0);
	}


	//MENUS
	public virtual void OpenOpportunitiesMenu ()
	{
		// Checks run in the order cutscene, tutorial, banners, so the tutorial sees the click
		// before the banner check.
		if (pStatus == "cutScene")
			return;
		if (!YTBVars.pTutorial.Click("opportunities"))
			return;
		if (pGoalReached.activeSelf || pEndOfMonth.activeSelf)
			return;
		Sounds.Click();
		((OpportunitiesMenu) pOpportunitiesMenu.GetComponent(typeof(OpportunitiesMenu))).Open();
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		pLabelNew.SetActive(false);
	}
	
	public virtual void OpenOptionsMenu ()
	{
		// Options stay available during cutscenes and tutorials; only the wanted poster, final
		// summary and the goal and month-end banners block them.
		if (pWantedPoster.activeSelf || pFinalSummary.activeSelf)
			return;
		if (pGoalReached.activeSelf || pEndOfMonth.activeSelf)
			return;
		Sounds.Click();
		((Options) pOptionsMenu.GetComponent(typeof(Options))).Open();
	}
	
	public virtual void OpenProductsMenu ()
	{
		if (pStatus == "cutScene")
			return;
		if (!YTBVars.pTutorial.Click("products"))
			return;
		if (pGoalReached.activeSelf || pEndOfMonth.activeSelf)
			return;
		Sounds.Click();
		((ProductsMenu) pProductsMenu.GetComponent(typeof(ProductsMenu))).Open();
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
	}
	
	public virtual void OpenEmployeesMenu ()
	{
		if (pStatus == "cutScene")
			return;
		if (!YTBVars.pTutorial.Click("employees"))
			return;
		if (pGoalReached.activeSelf || pEndOfMonth.activeSelf)
			return;
		// The menu gets the live employee list and the office's desk count.
		Sounds.Click();
		((EmployeesMenu) pEmployeesMenu.GetComponent(typeof(EmployeesMenu)))
			.Open(pEmployees, ((Office) pOffice.GetComponent(typeof(Office))).pNumDesks);
		((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
	}
	//MENUS
	

	public virtual void ResetEmployees ()
	{
		// Sends every employee back to sitting and idle; each Sit coroutine is started on this
		// object.
		Employee compEmployee = null;
		foreach (var employee in pEmployees) {
			compEmployee  = ((Employee) ((GameObject) employee).GetComponent(typeof(Employee)));
			StartCoroutine(compEmployee.Sit());
			compEmployee.Idle(false);
		}
	}

	
	//in the beginning
	public virtual void SetDefaultEmployeeNames ()
	{
		Employee compEmployee = null;
		// Type index i matches the employees table key i, so the table must hold an entry for
		// every slot in pEmployeeTypes.
		for (int i = 0; i < pEmployeeTypes.Length; i++) {
			compEmployee = ((Employee) pEmployeeTypes[i].GetComponent(typeof(Employee)));
			compEmployee.pName = RenlaTia.GetData("employees", i.ToString(), "name");
		}
	}
	
	//only run on STARTING
	public virtual IEnumerator LoadGame ()
	{
		// Setup profile number
		pProfileID = ES2.Load<int>( "data?tag=activeProfile" );

		// Setup level
		pLevel = ES2.Load<int>( "profile" + pProfileID + "?tag=level" );
		// Values are read from the active profile's keys, the same ones SaveGame writes.
		pSalaryDiscount = ES2.Load<float>( "profile" + pProfileID + "?tag=salaryDiscount" );
		pNewLevel = ES2.Load<bool>( "profile" + pProfileID + "?tag=newLevel" );
		pRevenue = ES2.Load<int>( "profile" + pProfileID + "?tag=revenue" );
		pCash = ES2.Load<int>( "profile" + pProfileID + "?tag=cash" );
		pOpportunities = new Array( (IEnumerable) ES2.LoadArray<string>( "profile" + pProfileID + "?tag=opportunities" ) );
		pOpportunitiesLeft = new Array( (IEnumerable) ES2.LoadArray<string>( "profile" + pProfileID + "?tag=opportunitiesLeft" ) );
		pProductIDs = new Array( (IEnumerable) ES2.LoadArray<string>( "profile" + pProfileID + "?tag=productIDs" ) );
		pProductSlots = ES2.Load<int>( "profile" + pProfileID + "?tag=productSlots" );
		((HUD) pHUD.GetComponent(typeof(HUD))).pMonth = ES2.Load<int>( "profile" + pProfileID + "?tag=month" );
		((HUD) pHUD.GetComponent(typeof(HUD))).pYear = ES2.Load<int>( "profile" + pProfileID + "?tag=year" );
		((HUD) pHUD.GetComponent(typeof(HUD))).pTime = ES2.Load<float>( "profile" + pProfileID + "?tag=time" );
		((HUD) pHUD.GetComponent(typeof(HUD))).SetTime();
		YTBVars.pMonthlyRevenue = ES2.Load<int>( "profile" + pProfileID + "?tag=monthlyRevenue" );
		YTBVars.pNoticeAngry = ES2.Load<int>( "profile" + pProfileID + "?tag=noticeAngry" );
		YTBVars.pNoticeStudy = ES2.Load<int>( "profile" + pProfileID + "?tag=noticeStudy" );
		YTBVars.pNoticeSell = ES2.Load<int>( "profile" + pProfileID + "?tag=noticeSell" );
		YTBVars.pTutorial1Complete = ES2.Load<int>( "profile" + pProfileID + "?tag=tutorial1Complete" );
		YTBVars.pTutorial2Complete = ES2.Load<int>( "profile" + pProfileID + "?tag=tutorial2Complete" );
		// The office for the loaded level is shown and its desks reset before saved employees
		// claim theirs.
		pOffices[pLevel].SetActive(true);
		pOffice = pOffices[pLevel];
		((Office) pOffice.GetComponent(typeof(Office))).SetAvailableDesks();
		((JMap) pOffice.GetComponent(typeof(JMap))).UpdateMap();
		int count = 0;

		// Per-product values are read by position, product0 onward, matching the order SaveGame
		// wrote them; the ID comes from pProductIDs, not from the saved ID key.
		foreach (var product in pProductIDs) {

			pProducts[product] = new Hash
			{
				{
					"id",
					product
				}, 
				{
					"popularity",
					ES2.Load<float>( "profile" + pProfileID + "?tag=product" + count + "Popularity")
				}, 
				{
					"category",
					ES2.Load<string>( "profile" + pProfileID + "?tag=product" + count + "Category")
				}, 
				{
					"price",
					ES2.Load<string>( "profile" + pProfileID + "?tag=product" + count + "Price")
				}, 
				{
					"profitLevel",
					ES2.Load<int>( "profile" + pProfileID + "?tag=product" + count + "ProfitLevel")
				}
			};
			count++;
		}
		
		GameObject newEmployee = null;
		Employee compEmployee = null;
		int employeeType = default(int);
		// Employee i is rebuilt on the object of its saved type, so list order, and index 0 for
		// the player boss, is restored; each desk is taken off the free list.
		pEmployeeCount = ES2.Load<int>( "profile" + pProfileID + "?tag=employeeCount" );

		for (int i = 0; i < pEmployeeCount; i++) {

			employeeType = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "Type" );
			newEmployee = pEmployeeTypes[employeeType];
			compEmployee = ((Employee) newEmployee.GetComponent(typeof(Employee)));
			compEmployee.pID = pEmployees.length;
			RenlaTia.ActivateAll(pStatusBox[employeeType]);
			((StatusBox) pStatusBox[employeeType].GetComponent(typeof(StatusBox))).Init();

			newEmployee.SetActive(true);
			compEmployee.pName = ES2.Load<string>( "profile" + pProfileID + "?tag=employee" + i + "Name" );
			compEmployee.pDesk = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "Desk" );
			((Office) pOffice.GetComponent(typeof(Office))).RemoveAvailableDesk(((Employee) newEmployee.GetComponent(typeof(Employee))).pDesk);
			compEmployee.pEnergy = ES2.Load<float>( "profile" + pProfileID + "?tag=employee" + i + "Energy" );
			compEmployee.pSell = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "Sell" );
			compEmployee.pResearch = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "Research" );
			compEmployee.pAdvertise = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "Advertise" );
			compEmployee.pMotivate = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "Motivate" );
			compEmployee.pSalary = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "Salary" );
			compEmployee.pCompMap = (JMap) pOffice.GetComponent(typeof(JMap));
			compEmployee.Init();
			// Assigning at index length appends to the UnityScript Array.
			pEmployees[pEmployees.length] = newEmployee;
		}


		// Effects and leave counters are set in a second pass, one frame after every employee has
		// run Init.
		yield return null;

		for (int i = 0; i < pEmployeeCount; i++) {
			compEmployee = ((Employee) ((GameObject) pEmployees[i]).GetComponent(typeof(Employee)));
			string effect = ES2.Load<string>( "profile" + pProfileID + "?tag=employee" + i + "Effect" );
			int effectCounter = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "EffectCounter" );
			string effectVar = ES2.Load<string>( "profile" + pProfileID + "?tag=employee" + i + "EffectVar" );
			
			compEmployee.pLeaveCounter = ES2.Load<int>( "profile" + pProfileID + "?tag=employee" + i + "LeaveCounter" );
			compEmployee.SetEffect(effect, effectVar, effectCounter);
			// Index 0, the player boss, is never sent away even with a leave counter.
			if (i > 0 && compEmployee.pLeaveCounter > 0)
				compEmployee.Left();
		}
		

		UpdateSalaries();

	}
	
	public virtual void ExitToMain ()
	{
		// Saves, then loads MainState with the same slide-in transition as LoadNewLevel.
		SaveGame();
		StartCoroutine(SwitchState("MainState"));
	}

	public virtual IEnumerator SwitchState( string state )
	{
		Sounds.Click();
		RenlaTia.ActivateAll(pLoadingPanel);
		iTween.MoveFrom(pLoadingPanel, new Hashtable
		{
			{
				"y",
				1024
			},
			{
				"time",
				1
			},
			{
				"easeType",
				"easeOutQuint"
			}
		});
		AudioController.StopAll(1);
		yield return new WaitForSeconds(1.3f);
		Application.LoadLevel(state);

	}

	public virtual void SaveGame ()
	{
		// Writes the whole state under the active profile's keys. Products and employees are keyed
		// by list position, product0 and employee0 onward, and the employee count goes last; keys
		// beyond the count from an earlier, larger save stay in the file, but LoadGame reads only
		// up to the count.
		print( "Game Saved" );
		ES2.Save(pProductIDs.ToBuiltin(typeof(string)), "profile" + pProfileID + "?tag=productIDs");
		ES2.Save(pOpportunities.ToBuiltin(typeof(string)), "profile" + pProfileID + "?tag=opportunities");
		ES2.Save(pOpportunitiesLeft.ToBuiltin(typeof(string)), "profile" + pProfileID + "?tag=opportunitiesLeft");
		
		ES2.Save(pCash, "profile" + pProfileID + "?tag=cash");
		ES2.Save(pLevel, "profile" + pProfileID + "?tag=level");
		ES2.Save(pSalaryDiscount, "profile" + pProfileID + "?tag=salaryDiscount");
		ES2.Save(pNewLevel, "profile" + pProfileID + "?tag=newLevel");
		ES2.Save(pRevenue, "profile" + pProfileID + "?tag=revenue");
		ES2.Save(pProductSlots, "profile" + pProfileID + "?tag=productSlots");
		
		ES2.Save(((HUD) pHUD.GetComponent(typeof(HUD))).pMonth, "profile" + pProfileID + "?tag=month");
		ES2.Save(((HUD) pHUD.GetComponent(typeof(HUD))).pYear, "profile" + pProfileID + "?tag=year");
		ES2.Save(((HUD) pHUD.GetComponent(typeof(HUD))).pTime, "profile" + pProfileID + "?tag=time");
		ES2.Save(YTBVars.pMonthlyRevenue, "profile" + pProfileID + "?tag=monthlyRevenue");
		ES2.Save(YTBVars.pNoticeAngry, "profile" + pProfileID + "?tag=noticeAngry");
		ES2.Save(YTBVars.pNoticeStudy, "profile" + pProfileID + "?tag=noticeStudy");
		ES2.Save(YTBVars.pNoticeSell, "profile" + pProfileID + "?tag=noticeSell");
		ES2.Save(YTBVars.pTutorial1Complete, "profile" + pProfileID + "?tag=tutorial1Complete");
		ES2.Save(YTBVars.pTutorial2Complete, "profile" + pProfileID + "?tag=tutorial2Complete");
		
		Hashtable pseudoProduct = null;
		int count = 0;

		foreach (var val in pProductIDs) {
			pseudoProduct = (pProducts[val] as Hashtable);

			ES2.Save(pseudoProduct["popularity"], "profile" + pProfileID + "?tag=product" + count + "Popularity" );
			ES2.Save(pseudoProduct["id"], 	"profile" + pProfileID + "?tag=product" + count + "ID" );
			ES2.Save(pseudoProduct["category"], "profile" + pProfileID + "?tag=product" + count + "Category" );
			ES2.Save(pseudoProduct["price"], 	"profile" + pProfileID + "?tag=product" + count + "Price"  );
			ES2.Save(pseudoProduct["profitLevel"], "profile" + pProfileID + "?tag=product" + count + "ProfitLevel" );

			count++;
		}
		
		Employee compEmployee = null;
		count = 0;

		foreach (var val in pEmployees) {
			GameObject employee = (GameObject) val;
			compEmployee = ((Employee) employee.GetComponent(typeof(Employee)));
			
			ES2.Save(compEmployee.pName ,		"profile" + pProfileID + "?tag=employee" + count + "Name");
			ES2.Save(compEmployee.pResearch ,	"profile" + pProfileID + "?tag=employee" + count + "Research");
			ES2.Save(compEmployee.pMotivate ,	"profile" + pProfileID + "?tag=employee" + count + "Motivate");
			ES2.Save(compEmployee.pSell ,		"profile" + pProfileID + "?tag=employee" + count + "Sell");
			ES2.Save(compEmployee.pAdvertise ,	"profile" + pProfileID + "?tag=employee" + count + "Advertise");
			ES2.Save(compEmployee.pEnergy ,		"profile" + pProfileID + "?tag=employee" + count + "Energy");
			ES2.Save(compEmployee.pSalary ,		"profile" + pProfileID + "?tag=employee" + count + "Salary");
			ES2.Save(compEmployee.pID ,			"profile" + pProfileID + "?tag=employee" + count + "ID");
			ES2.Save(compEmployee.pType ,		"profile" + pProfileID + "?tag=employee" + count + "Type");
			ES2.Save(compEmployee.pDesk ,		"profile" + pProfileID + "?tag=employee" + count + "Desk");
			
			ES2.Save(compEmployee.pEffect ,		"profile" + pProfileID + "?tag=employee" + count + "Effect");
			ES2.Save(compEmployee.pEffectCounter ,"profile" + pProfileID + "?tag=employee" + count + "EffectCounter");
			ES2.Save(compEmployee.pEffectVar ,	"profile" + pProfileID + "?tag=employee" + count + "EffectVar");
			ES2.Save(compEmployee.pLeaveCounter ,"profile" + pProfileID + "?tag=employee" + count + "LeaveCounter");
			count++;
		}
		ES2.Save(pEmployees.length, "profile" + pProfileID + "?tag=employeeCount");
	}

	public virtual void Update ()
	{
		// Keys 1 to 4 add 2,000, 10,000, 50,000 and 100,000 cash outside cutscenes; minus and
		// equals change the active employee's energy by 5; A adds pOpportunityToAdd when it is not
		// empty; each left-button release is reported to the tutorial as "any".
		if (Input.GetKeyDown("1") && pStatus != "cutScene")
			AddCash(2000);
		if (Input.GetKeyDown("2") && pStatus != "cutScene")
			AddCash(10000);
		if (Input.GetKeyDown("3") && pStatus != "cutScene")
			AddCash(50000);
		if (Input.GetKeyDown("4") && pStatus != "cutScene")
			AddCash(100000);
		if (Input.GetKeyDown("-"))
			((Employee) pActiveEmployee.GetComponent(typeof(Employee))).AdjustEnergy(-5);
		if (Input.GetKeyDown("="))
			((Employee) pActiveEmployee.GetComponent(typeof(Employee))).AdjustEnergy(5);
		if (Input.GetKeyDown(KeyCode.A) && pOpportunityToAdd!=string.Empty)
			AddOpportunity(pOpportunityToAdd);
		if (Input.GetMouseButtonUp(0))
			YTBVars.pTutorial.Click("any");
	}

	/// <summary>
	/// Opportunity ID added by the A key in Update.
	/// </summary>
	public string pOpportunityToAdd;
	/// <summary>
	/// Set in BossEnter and read in BossGone.
	/// </summary>
	private string pBossPurpose;

	public bool pIsFast;
}

/*
 * Plays the game's flow from the main menu through the levels, saving and continuing, with the
 * same Play and Commands command layer as the task tests. The ES2 save store is read and written
 * directly. Each test starts a new profile, finishes tutorial 1 with Play.AfterTutorial1, or jumps
 * to a later level with ContinueAt, which edits the saved tags between quitting and continuing.
 * Debug keys stand in for long play: "key -" lowers energy, "key 2" and "key 4" add revenue, and
 * "key a" adds GameState.pOpportunityToAdd. Expected text is read from the tutorial, conversation
 * and string tables, so the checks follow whatever those tables hold.
 */
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own flow, played through the start's "GameState" scene and typed commands: a new game
/// (G1), the tutorials (G2), promotions (G15), the end of the last level (G16), the in-game options
/// and quitting (G17) and continuing a saved game (G18).
/// </summary>
public class GameFlowTests
{
	/// <summary>
	/// Found by name on each use, so after a scene load or Play.Restart it returns the new scene's
	/// GameState rather than a stale one.
	/// </summary>
	static GameState Game { get { return GameObject.Find("GameState").GetComponent<GameState>(); } }

	/// <summary>
	/// The type number is the same one used in the "Employees/Employee 9" paths.
	/// </summary>
	static Employee Type(int type) { return Game.pEmployeeTypes[type].GetComponent<Employee>(); }

	/// <summary>
	/// Reads a tutorial step's message column; a step id missing from the table gives null.
	/// </summary>
	static string Tut(string id) { return RenlaTia.GetData("tutorial", id, "message"); }

	/// <summary>
	/// Reads the dialogue column of a conversation row such as "officeIntro0-0".
	/// </summary>
	static string Line(string id) { return RenlaTia.GetData("conversation", id, "dialogue"); }

	/// <summary>
	/// Builds the wanted poster's goal text from the goal string, the amount exactly as given with
	/// its commas, and the revenue string; Goal("20,000") gives the goal string, then ": $20,000 ",
	/// then the revenue string.
	/// </summary>
	static string Goal(string amount) { return RenlaTia.GetString("goal") + ": $" + amount + " " + RenlaTia.GetString("revenue"); }

	/// <summary>
	/// Clicks Next once per line with no wait in between.
	/// </summary>
	static void Next(int times)
	{
		for (int i = 0; i < times; i++)
			Play.Do("click Dialogue Box/Next Button");
	}

	static void QuitToMain()
	{
		// Quitting to the main menu saves the game, as G17 checks, and the two-second wait lets
		// the main scene load.
		Play.Do("click Main HUD Panel/Options Button", "click Options/Quit To Main Button", "wait 2");
	}

	/// <summary>
	/// A game saved at a later level: tutorial 1 played, the game quit to the main menu (saved), its
	/// level and revenue tags (and cash, when not negative) set, then continued with Play.
	/// </summary>
	static void ContinueAt(int level, int revenue, int cash)
	{
		Play.AfterTutorial1();
		QuitToMain();
		// The tags are written only after QuitToMain, because the quit's own save would overwrite
		// anything written earlier.
		ES2.Save(level, "profile0?tag=level");
		ES2.Save(revenue, "profile0?tag=revenue");
		// A negative cash leaves the saved cash as tutorial 1 left it.
		if (cash >= 0)
			ES2.Save(cash, "profile0?tag=cash");
		// Play then loads the edited save.
		Play.Do("click Main Panel/Button Play", "wait 1");
	}

	[Fact]
	public void G1_NewGameChoosesAFaceNamesThePlayerPlaysTheIntroAndStartsTutorial1()
	{
		Play.StartWithProfile("Alice");
		// The new profile's game can load: its save holds an employee count.
		Assert.Equal(0, ES2.Load<int>("profile0?tag=employeeCount"));
		Play.Do("click Main Panel/Button Play", "wait 1");
		// The new game opens in office 5, and the Done button refuses clicks until a face has been
		// chosen.
		Assert.True(Play.Shown("Office 5/Background"));
		Assert.Contains("not clickable", Commands.Execute("click Select Boss/Done Button"));

		Play.Do("click Select Boss/Face Button 1", "click Select Boss/Done Button", "wait 1");
		Assert.False(Play.Shown("Select Boss"));
		// The name input starts filled with the table name of the chosen face's employee.
		Assert.Equal(RenlaTia.GetData("employees", "1", "name"), Play.Text("Enter Character Name/Name Input/Label"));
		Play.Do("type Bob", "click Enter Character Name/Done Button", "wait 6");
		Assert.Equal("Bob", Play.Text("Employees/Employee 1/Sprite/Name Tag"));
		Assert.Equal(Line("officeIntro0-0"), Play.Text("Dialogue Box/Text"));
		// The player's own face is no longer offered for hire.
		Assert.False(((IList)Game.pOpportunitiesLeft).Contains("employees1"));

		// Four Next clicks finish the office 5 intro; after twelve seconds the game has moved to
		// office 0.
		Next(4);
		Play.Do("wait 12");
		Assert.True(Play.Shown("Office 0/Background"));
		Assert.False(Play.Shown("Office 5"));
		Assert.Equal(Line("officeSwitch-0"), Play.Text("Dialogue Box/Text"));
		Assert.Equal("Bob", Play.Text("Dialogue Box/Name"));

		Next(2);
		Play.Do("wait 5");
		// Five seconds later the level-0 boss, employee 14, shows its table name; thirty seconds
		// after that the poster is up and the boss has gone.
		Assert.Equal(RenlaTia.GetData("employees", "14", "name"), Play.Text("Employees/Employee 14/Sprite/Name Tag"));
		Play.Do("wait 30");
		Assert.Equal(RenlaTia.GetString("wantedName0"), Play.Text("Wanted Poster/Label Name"));
		// Level 0's goal is $20,000.
		Assert.Equal(Goal("20,000"), Play.Text("Wanted Poster/Label Goal"));
		Assert.False(Play.Shown("Employees/Employee 14"));

		Play.Do("click Wanted Poster/Close Button", "wait 2");
		Assert.False(Play.Shown("Wanted Poster"));
		// Closing the poster starts tutorial 1 at step tut1-0.
		Assert.Equal(Tut("tut1-0"), Play.Text("Tutorial/Message"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G2_Tutorial1ShowsEachStepToTheEndAndRefusesOtherClicks()
	{
		Play.NewGame();
		Assert.Equal(Tut("tut1-0"), Play.Text("Tutorial/Message"));
		// A bare click moves past step tut1-0.
		Play.Do("click");
		Assert.Equal(Tut("tut1-1"), Play.Text("Tutorial/Message"));
		// A click on any button other than the step's target is refused: the products menu does
		// not open and the step stays.
		Play.Do("click Main HUD Panel/Products Button");
		Assert.False(Play.Shown("Products Menu/Close Button"));
		Assert.Equal(Tut("tut1-1"), Play.Text("Tutorial/Message"));

		Play.Do("click Main HUD Panel/Opportunities Button", "wait 2");
		Assert.Equal(Tut("tut1-2"), Play.Text("Tutorial/Message"));
		Play.Do("click Opportunities Menu/Card 0", "wait 2");
		Assert.Equal(Tut("tut1-3"), Play.Text("Tutorial/Message"));
		Play.Do("click Opportunity/Purchase Button", "wait 3");
		Assert.Equal(Tut("tut1-4"), Play.Text("Tutorial/Message"));
		Play.Do("type Carl", "click Enter Name/Done Button", "wait 7", "click Dialogue Box/Next Button", "wait 2");
		// Naming Carl and closing his dialogue lands on step tut1-6.
		Assert.Equal(Tut("tut1-6"), Play.Text("Tutorial/Message"));

		// The player's own character is not the one asked for.
		Play.Do("click Employees/Employee 1", "wait 1");
		// Clicking the player's own character opens no card during this step.
		Assert.False(Play.Shown("Employee Card/Name"));
		Play.Do("click Employees/Employee 9", "wait 1");
		Assert.Equal(Tut("tut1-7"), Play.Text("Tutorial/Message"));
		// Seventeen seconds let Carl's research finish and move the tutorial to tut1-9.
		Play.Do("click Research Options/Research Products", "wait 17");
		Assert.Equal(Tut("tut1-9"), Play.Text("Tutorial/Message"));
		Play.Do("click Employees/Employee 9", "wait 3");
		Assert.Equal(Tut("tut1-10"), Play.Text("Tutorial/Message"));
		Play.Do("click Opportunity/Close Button", "wait 3");
		Assert.Equal(Tut("tut1-11"), Play.Text("Tutorial/Message"));

		// Closing the last step ends the tutorial and sets pTutorial1Complete to 1.
		Play.Do("click Tutorial/Close Button", "wait 1");
		Assert.False(Play.Shown("Tutorial/Message"));
		Assert.Equal(1, YTBVars.pTutorial1Complete);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G2_TheExpectedClickMadeBeforeTheStepShowsStillLeadsOn()
	{
		Play.NewGame();
		// The card is clicked at once, within step tut1-2's one-second delay.
		Play.Do("click", "click Main HUD Panel/Opportunities Button", "click Opportunities Menu/Card 0", "wait 2");
		Play.Do("click Opportunity/Purchase Button", "wait 3");
		// Name entry opens and step tut1-4 shows, just as in the normal order.
		Assert.True(Play.Shown("Enter Name/Done Button"));
		Assert.Equal(Tut("tut1-4"), Play.Text("Tutorial/Message"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G2_Tutorial2StartsAtLevel1WithCashForAnAdvertAndRefusesOtherClicks()
	{
		// A game left at level 1 during tutorial 2 with no cash (the promotion there is G15's).
		ContinueAt(1, 20000, 0);
		// Although the save holds 0 cash, the HUD shows $2,000 on continuing into tutorial 2.
		Assert.Equal("$2,000", Play.Text("Main HUD Panel/Label Cash"));
		Assert.Equal(Tut("tut2-0"), Play.Text("Tutorial/Message"));
		Play.Do("click");
		Assert.Equal(Tut("tut2-1"), Play.Text("Tutorial/Message"));
		// Buttons other than the step's target are refused, as in tutorial 1.
		Play.Do("click Main HUD Panel/Employees Button");
		Assert.False(Play.Shown("Employees Menu/Close Button"));

		Play.Do("click Main HUD Panel/Products Button", "wait 1");
		Assert.Equal(Tut("tut2-2"), Play.Text("Tutorial/Message"));
		Play.Do("click Products Menu/Close Button", "wait 1");
		Assert.Equal(Tut("tut2-3"), Play.Text("Tutorial/Message"));
		Play.Do("click Employees/Employee 9", "wait 1");
		// Carl is not the employee this step wants, so his card does not open; Bob's does.
		Assert.False(Play.Shown("Employee Card/Name"));
		Play.Do("click Employees/Employee 1", "wait 1");
		Assert.Equal(Tut("tut2-4"), Play.Text("Tutorial/Message"));
		// The sell tab leaves the tip on research, while the advertise tab changes it and leads to
		// tut2-5.
		Play.Do("click Tab Menu/Sell Tab", "wait 1");
		Assert.Equal(RenlaTia.GetString("tipResearch"), Play.Text("Tab Menu/Tip"));
		Play.Do("click Tab Menu/Advertise Tab", "wait 1");
		Assert.Equal(RenlaTia.GetString("tipAdvertise"), Play.Text("Tab Menu/Tip"));
		Assert.Equal(Tut("tut2-5"), Play.Text("Tutorial/Message"));

		// Closing the tabs ends tutorial 2 and sets pTutorial2Complete to 1.
		Play.Do("click Tab Menu/Close Button", "wait 1");
		Assert.False(Play.Shown("Tab Menu/Close Button"));
		Assert.False(Play.Shown("Tutorial/Message"));
		Assert.Equal(1, YTBVars.pTutorial2Complete);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G2_TheMoraleAndSellTutorialsStartWhenDueOneAtATimeAndOnlyOnce()
	{
		Play.AfterTutorial1();
		Play.Do("click Employees/Employee 9", "wait 1");
		// Fourteen presses at 5 a press take Carl from 90 to 20; the range only requires him to be
		// above 0 and at most 33.
		for (int i = 0; i < 14; i++)
			Play.Do("key -");
		Assert.InRange(Type(9).pEnergy, 1, 33);
		Play.Do("click Tab Menu/Close Button", "wait 1");
		// Cash under 5000 takes months of salaries; it is set the way the game's spending sets it.
		Game.pCash = 3000;
		Game.UpdateCash();

		// Carl is worn out and cash is low: the morale tutorial runs first, the sell one waits.
		Play.Do("click Employees/Employee 1", "wait 1");
		// Both tutorials are due at once, and the morale one shows first.
		Assert.Equal(Tut("tutMorale-0"), Play.Text("Tutorial/Message"));
		Play.Do("click Tab Menu/Sell Tab", "wait 1");
		Assert.Equal(RenlaTia.GetString("tipResearch"), Play.Text("Tab Menu/Tip"));
		Play.Do("click Tab Menu/Motivate Tab", "wait 1");
		Assert.Equal(Tut("tutMorale-1"), Play.Text("Dialogue Box/Text"));
		Play.Do("click Dialogue Box/Next Button", "wait 1");
		Assert.False(Play.Shown("Dialogue Box"));
		Assert.Equal(1, YTBVars.pNoticeAngry);

		// Reopening Bob's tabs now brings up the sell tutorial, which had waited.
		Play.Do("click Tab Menu/Close Button", "wait 1", "click Employees/Employee 1", "wait 1");
		Assert.Equal(Tut("tutSell-0"), Play.Text("Tutorial/Message"));
		Play.Do("click Tab Menu/Study Tab", "wait 1");
		Assert.Equal(RenlaTia.GetString("tipResearch"), Play.Text("Tab Menu/Tip"));
		Play.Do("click Tab Menu/Sell Tab", "wait 1");
		Assert.Equal(Tut("tutSell-1"), Play.Text("Dialogue Box/Text"));
		Play.Do("click Dialogue Box/Next Button", "wait 1");
		Assert.Equal(1, YTBVars.pNoticeSell);

		// A third opening shows the tabs with no tutorial, since both have run and set their
		// notice flags.
		Play.Do("click Tab Menu/Close Button", "wait 1", "click Employees/Employee 1", "wait 1");
		Assert.True(Play.Shown("Tab Menu/Close Button"));
		Assert.False(Play.Shown("Tutorial/Message"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G15_TheRevenueGoalBringsTheNewspaperFiresTheBossAndLoadsLevel1WithTutorial2()
	{
		Play.AfterTutorial1();
		// One press of key 2 brings revenue to 50% of level 0's $20,000 goal; the second reaches
		// the goal and brings the newspaper.
		Play.Do("key 2", "wait 2");
		Assert.Equal("50%", Play.Text("Main HUD Panel/Revenue Meter/Value"));
		Assert.False(Play.Shown("Newspaper"));

		Play.Do("key 2", "wait 2");
		Assert.Equal(RenlaTia.GetString("newspaper0"), Play.Text("Newspaper/Sub Header"));
		Play.Do("click Newspaper/Close Button", "wait 4");
		// After the newspaper the boss plays its "fired" clip, and four seconds later it is gone.
		Assert.Contains("Employees/Employee 14/Sprite (fired)", Commands.Show());
		Play.Do("wait 4");
		Assert.False(Play.Shown("Employees/Employee 14"));
		// The report shows $20,000, and five seconds later poster 0 is crossed out while poster 1
		// is not.
		Assert.Equal(RenlaTia.GetString("newPromotion"), Play.Text("Promotion Report/Title"));
		Assert.Equal("$20,000", Play.Text("Promotion Report/Revenue"));
		Play.Do("wait 5");
		Assert.True(Play.Shown("Promotion Report/Poster 0/X"));
		Assert.False(Play.Shown("Promotion Report/Poster 1/X"));

		Play.Do("click Promotion Report/Close Button", "wait 2");
		// Closing the report saves level 1 with newLevel set to true and loads office 1.
		Assert.Equal(1, ES2.Load<int>("profile0?tag=level"));
		Assert.True(ES2.Load<bool>("profile0?tag=newLevel"));
		Assert.True(Play.Shown("Office 1/Background"));
		Assert.Equal("$65,000", Play.Text("Main HUD Panel/Label Cash"));
		// Carl carries over into the new level.
		Assert.Equal("Carl", Play.Text("Employees/Employee 9/Sprite/Name Tag"));
		Play.Do("wait 3");
		Assert.Equal(Line("officeIntro1-0"), Play.Text("Dialogue Box/Text"));

		Next(3);
		Play.Do("wait 5");
		// Employee 10, level 1's boss, appears after the intro, and level 1's goal is $300,000.
		Assert.Equal(RenlaTia.GetData("employees", "10", "name"), Play.Text("Employees/Employee 10/Sprite/Name Tag"));
		Play.Do("wait 20");
		Assert.Equal(RenlaTia.GetString("wantedName1"), Play.Text("Wanted Poster/Label Name"));
		Assert.Equal(Goal("300,000"), Play.Text("Wanted Poster/Label Goal"));
		Play.Do("click Wanted Poster/Close Button", "wait 2");
		// Tutorial 2 starts after the poster, and pNewLevel is cleared by then.
		Assert.Equal(Tut("tut2-0"), Play.Text("Tutorial/Message"));
		Assert.False(Game.pNewLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G15_PromotionToLevel5PlaysItsOwnIntroWithoutABoss()
	{
		// Levels 2 to 4 take hours of play: a saved level-4 game just short of its goal is continued.
		ContinueAt(4, 8750000, -1);
		// Key 4 takes the saved 8,750,000 far enough to reach the level-4 goal.
		Play.Do("key 4", "wait 2");
		Assert.Equal(RenlaTia.GetString("newspaper4"), Play.Text("Newspaper/Sub Header"));
		Play.Do("click Newspaper/Close Button", "wait 20", "click Promotion Report/Close Button", "wait 5");
		// Level 5 plays in office 5 with an intro of its own.
		Assert.True(Play.Shown("Office 5/Background"));
		Assert.Equal(Line("officeIntro5-0"), Play.Text("Dialogue Box/Text"));

		Next(2);
		Play.Do("wait 30");
		Assert.Equal(RenlaTia.GetString("wantedName5"), Play.Text("Wanted Poster/Label Name"));
		Assert.Equal(Goal("10,000,000"), Play.Text("Wanted Poster/Label Goal"));
		// The boss named by YTBVars.pBossList[5] never shows, no tutorial starts, and the game's
		// status goes back to "none".
		Assert.False(Play.Shown("Employees/Employee " + YTBVars.pBossList[5]));
		Play.Do("click Wanted Poster/Close Button", "wait 2");
		Assert.False(Play.Shown("Wanted Poster"));
		Assert.False(Play.Shown("Tutorial/Message"));
		Assert.False(Game.pNewLevel);
		Assert.Equal("none", Game.pStatus);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G16_TheLastGoalPlaysTheEndSequenceTheFinalSummaryAndReturnsToTheMainMenu()
	{
		// The last level takes hours of play: a saved level-5 game just short of its goal is continued.
		ContinueAt(5, 18750000, -1);
		Play.Do("key 4", "wait 2");
		Assert.Equal(RenlaTia.GetString("newspaper5"), Play.Text("Newspaper/Sub Header"));
		Play.Do("click Newspaper/Close Button", "wait 2");
		// A copy of the player takes the news, holding its "fired" clip, then vanishes in a poof.
		Assert.Equal("Bob", Play.Text("Employee 1(Clone)/Sprite/Name Tag"));
		Assert.Contains("Employee 1(Clone)/Sprite (fired)", Commands.Show());
		Play.Do("wait 3");
		Assert.False(Play.Shown("Employee 1(Clone)"));
		// The clone is gone three seconds later, and a poof object plays its "poof" clip.
		Assert.Contains("Poof (poof)", Commands.Show());
		Assert.Equal(Line("final-0"), Play.Text("Dialogue Box/Text"));

		Next(4);
		Play.Do("wait 20");
		// The report's $18,850,000 is the saved 18,750,000 plus the 100,000 added by the key.
		Assert.Equal("$18,850,000", Play.Text("Promotion Report/Revenue"));
		// Poster 5, the last one, is crossed out.
		Assert.True(Play.Shown("Promotion Report/Poster 5/X"));
		Play.Do("click Promotion Report/Close Button", "wait 30");
		// Thirty seconds after the report closes, the final summary shows.
		Assert.Equal(RenlaTia.GetString("congratulations"), Play.Text("Final Summary/Congrats"));
		Assert.Equal(RenlaTia.GetString("finalSummary"), Play.Text("Final Summary/Summary"));

		Play.Do("click Final Summary/Close Button", "wait 1");
		// Closing it loads MainState, with the profile button still showing Alice.
		Assert.Equal("MainState", Application.loadedLevelName);
		Assert.Equal("Alice", Play.Text("Main Panel/Button Profile/Label"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G17_InGameOptionsActAtOnceAndQuitToMainSavesTheGame()
	{
		// The volumes are static and shared between tests, so they are kept here and put back in
		// finally even when an assert fails.
		float music = YTBVars.pMusicVolume, sfx = YTBVars.pSFXVolume;
		try
		{
			YTBVars.pMusicVolume = 0.6f;
			YTBVars.pSFXVolume = 0.3f;
			Play.AfterTutorial1();
			// The chosen volumes reach the audio categories when the game loads.
			Assert.Equal(0.6f, AudioController.categoryVolumes["Music"]);
			Assert.Equal(0.3f, AudioController.categoryVolumes["SFX"]);

			Play.Do("key 1", "wait 2", "click Main HUD Panel/Options Button");
			string shown = Commands.Show();
			// Commands.Show marks switched-on toggles with "[x]", and with options open its
			// "Clickable:" section no longer lists Carl.
			Assert.Contains("Options/Music [x]", shown);
			Assert.Contains("Options/SFX [x]", shown);
			Assert.DoesNotContain("Employees/Employee 9", shown.Substring(shown.IndexOf("Clickable:")));
			// Each toggle acts at once: off sets the volume to 0, and turning Music back on
			// restores 0.6.
			Play.Do("click Options/Music", "click Options/SFX");
			Assert.Equal(0f, AudioController.categoryVolumes["Music"]);
			Assert.Equal(0f, AudioController.categoryVolumes["SFX"]);
			Play.Do("click Options/Music");
			Assert.Equal(0.6f, AudioController.categoryVolumes["Music"]);
			Play.Do("click Options/Close Button");
			Assert.False(Play.Shown("Options"));
			// Closing options saves the toggles, with music on and sfx off.
			Assert.True(ES2.Load<bool>("settings?tag=music"));
			Assert.False(ES2.Load<bool>("settings?tag=sfx"));

			QuitToMain();
			Assert.Equal("MainState", Application.loadedLevelName);
			Assert.True(Play.Shown("Main Panel/Button Play"));
			// The quit's save holds 47,000 cash, two employees, and Carl's name under
			// employee1Name.
			Assert.Equal(47000, ES2.Load<int>("profile0?tag=cash"));
			Assert.Equal(2, ES2.Load<int>("profile0?tag=employeeCount"));
			Assert.Equal("Carl", ES2.Load<string>("profile0?tag=employee1Name"));
			Assert.Empty(Engine.Errors);
		}
		finally
		{
			YTBVars.pMusicVolume = music;
			YTBVars.pSFXVolume = sfx;
		}
	}

	[Fact]
	public void G18_ContinuingRestoresCashRevenueDateProductsAndEmployeesWithEffectsAndLeave()
	{
		Play.AfterTutorial1();
		// The staplers tutorial 1's research found, then the first month played out.
		Play.Do("click Main HUD Panel/Opportunities Button", "wait 2", "click Opportunities Menu/Card 0", "wait 2",
			"click Opportunity/Purchase Button", "wait 6", "click Products Menu/Close Button", "wait 1", "wait 285",
			"click Month Report/Close Button", "wait 1", "click Message Box/Green Button", "wait 1",
			"click Message Box/Green Button", "wait 2", "click Opportunity/Close Button", "wait 1");
		// A sales boost for Carl, and Dana hired, then worn out until she leaves. Key A adds
		// GameState.pOpportunityToAdd (an inspector value), set here to those two opportunities.
		Game.pOpportunityToAdd = "misc4";
		// The misc4 card asks which employee gets it; card 1 of the select menu is Carl, who ends
		// up with sellBoost.
		Play.Do("key a", "click Main HUD Panel/Opportunities Button", "wait 2", "click Opportunities Menu/Card 1", "wait 2",
			"click Opportunity/Purchase Button", "wait 2", "click Select Employee Menu/Card 1", "wait 3");
		Game.pOpportunityToAdd = "employees0";
		// employees0 is the candidate hired here as Dana, and her card is opened for the key
		// presses.
		Play.Do("key a", "click Main HUD Panel/Opportunities Button", "wait 2", "click Opportunities Menu/Card 1", "wait 2",
			"click Opportunity/Purchase Button", "wait 3", "type Dana", "click Enter Name/Done Button", "wait 7",
			"click Dialogue Box/Next Button", "wait 2", "click Employees/Employee 0", "wait 1");
		// Twenty presses at 5 each remove up to 100 energy, so she reaches zero and walks out
		// within the five-second wait.
		for (int i = 0; i < 20; i++)
			Play.Do("key -");
		Play.Do("wait 5", "key 1", "wait 3");

		string[] hud = { "Main HUD Panel/Label Cash", "Main HUD Panel/Label Salaries", "Main HUD Panel/Revenue Meter/Value",
			"Main HUD Panel/Clock/Value", "Main HUD Panel/Label Year Month", "Main HUD Panel/Label Year" };
		string[] card = { "Research", "Sell", "Advertise", "Motivate", "Salary", "Energy" };
		// The HUD texts are captured before quitting; the month label by now reads February.
		string[] before = System.Array.ConvertAll(hud, Play.Text);
		Assert.Equal(RenlaTia.GetString("feb"), before[4]);
		Play.Do("click Employees/Employee 9", "wait 1");
		// Carl's card stats are kept as text so they can be compared after the reload.
		string[] carlCard = System.Array.ConvertAll(card, c => Play.Text("Employee Card/Info/" + c));
		Assert.All(carlCard, Assert.NotNull);
		Assert.True(Play.Shown("Employee Card/Info/Effect Icon"));
		Employee carl = Type(9), dana = Type(0);
		// Carl's effect, its value and its counter, and Dana's leave counter, are kept to show
		// they are restored rather than started again.
		var effect = (carl.pEffect, carl.pEffectVar, carl.pEffectCounter);
		int leave = dana.pLeaveCounter;
		Assert.Equal("left", dana.pStatus);
		QuitToMain();

		// Play.Restart reloads from scratch, so everything checked below can only come from the
		// save.
		Play.Restart();
		Play.Do("click Splash", "click Main Panel/Button Play", "wait 1");
		// Every HUD text matches, including the clock and the date.
		Assert.Equal(before, System.Array.ConvertAll(hud, Play.Text));
		Assert.False(Play.Shown("Employees/Employee 0/Sprite"));
		// The Employee objects are fetched again because the old ones belonged to the scene that
		// was unloaded.
		carl = Type(9);
		dana = Type(0);
		Assert.Equal("Dana", dana.pName);
		// misc4's effect is sellBoost with the value "1.5".
		Assert.Equal(("sellBoost", "1.5"), (carl.pEffect, carl.pEffectVar));
		Assert.Equal(effect, (carl.pEffect, carl.pEffectVar, carl.pEffectCounter));
		Assert.Equal("left", dana.pStatus);
		Assert.Equal(leave, dana.pLeaveCounter);

		Play.Do("click Main HUD Panel/Products Button", "wait 1");
		// The stapler is restored as the first product.
		Assert.Equal(RenlaTia.GetData("products", "stapler", "name"), Play.Text("Products Menu/Product Menu Card 0/Name"));
		Play.Do("click Products Menu/Close Button", "wait 1", "click Employees/Employee 9", "wait 1");
		Assert.Equal("Carl", Play.Text("Employee Card/Name"));
		Assert.Equal(carlCard, System.Array.ConvertAll(card, c => Play.Text("Employee Card/Info/" + c)));
		Assert.True(Play.Shown("Employee Card/Info/Effect Icon"));
		Assert.Empty(Engine.Errors);
	}
}

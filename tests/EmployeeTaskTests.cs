/*
 * Plays the employee jobs through typed commands on the scene Play.AfterTutorial1 sets up. Each
 * test checks both the UI text the player sees and the GameState and Employee fields behind it.
 * Clicks, key presses and timed waits go through Play.Do; labels are read with Play.Text and
 * visibility with Play.Shown. Employees are reached by type number, both in object paths such as
 * "Employees/Employee 9" and through Staff. Waits run in game time, so the order and length of
 * each wait decide whether a task is still running or already reported, and each test ends by
 * requiring Engine.Errors to be empty.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The employee jobs G3-G9, G13, G20 and the mail carrier C6, played through the start's
/// game scene. Play.AfterTutorial1 leaves Bob (the player, type 1, desk 0) and Carl (type 9,
/// desk 1; research 20, sell 15, advertise 10, motivate 10, energy 90) in office 0 (three desks),
/// $45,000 in cash and the stapler opportunity Carl's research found.</summary>
public class EmployeeTaskTests
{
	/// <summary>
	/// Looked up by name on every use rather than cached, so each helper reads the GameState of the
	/// scene loaded at that moment.
	/// </summary>
	static GameState Game { get { return GameObject.Find("GameState").GetComponent<GameState>(); } }

	/// <summary>
	/// Indexes pEmployeeTypes by type number: type 9 is Carl and type 1 is Bob, the same numbers
	/// the "Employees/Employee 9" and "Employee 1" paths use.
	/// </summary>
	static Employee Staff(int type) { return Game.pEmployeeTypes[type].GetComponent<Employee>(); }

	/// <summary>
	/// Gives false both when the path finds no object and when the object exists but cannot be
	/// clicked, so a hidden button and a locked one assert the same way.
	/// </summary>
	static bool Clickable(string path) { GameObject go = Commands.Find(path); return go != null && Commands.IsClickable(go); }

	/// <summary>
	/// Strips the dollar sign and the thousands commas from the HUD cash label before parsing, so
	/// "$42,000" reads as 42000; any other character left in the label makes int.Parse throw.
	/// </summary>
	static int Cash() { return int.Parse(Play.Text("Main HUD Panel/Label Cash").Replace("$", "").Replace(",", "")); }

	/// <summary>Buys the stapler Carl's research found, as a player does, and closes the products menu.</summary>
	static void BuyStapler()
	{
		// The stapler is the first opportunities card at this point. Buying it takes cash from
		// $45,000 to the $42,000 the sell and advertise tests start from, and the six-second wait
		// lets the products menu open before it is closed.
		Play.Do("click Main HUD Panel/Opportunities Button", "wait 1", "click Opportunities Menu/Card 0", "wait 1",
			"click Opportunity/Purchase Button", "wait 6", "click Products Menu/Close Button", "wait 1");
	}

	[Fact]
	public void G3_AnIdleEmployeeGetsTheCardAndTheTaskTabsWithTheirLocksAndPrices()
	{
		Play.AfterTutorial1();
		Play.Do("click Employees/Employee 9");
		Assert.Equal("Carl", Play.Text("Employee Card/Name"));
		Assert.Equal("20", Play.Text("Employee Card/Info/Research"));
		Assert.Equal("$1,375", Play.Text("Employee Card/Info/Salary"));
		Assert.Equal("90", Play.Text("Employee Card/Info/Energy"));
		// An idle employee has no task to cancel, so the card shows the tabs without the Cancel
		// button that G9 finds on a busy one.
		Assert.False(Play.Shown("Employee Card/Cancel Button"));

		// Research first: each button with its own description.
		Assert.Equal(RenlaTia.GetString("tipResearch"), Play.Text("Tab Menu/Tip"));
		Assert.Equal(RenlaTia.GetString("researchProductsDescription"), Play.Text("Research Options/Description Products"));
		Assert.Equal(RenlaTia.GetString("researchEmployeesDescription"), Play.Text("Research Options/Description Employees"));
		Assert.Equal(RenlaTia.GetString("researchMiscDescription"), Play.Text("Research Options/Description Misc"));
		Assert.True(Clickable("Research Options/Research Employees"));
		// Research is the tab already open, so its own tab button cannot be clicked again.
		Assert.False(Clickable("Tab Menu/Research Tab"));

		// Sell: two empty product slots at level 0, the rest locked.
		Play.Do("click Tab Menu/Sell Tab");
		// Slot 1 is open but empty while slot 2 is locked, and card 0 cannot be clicked because no
		// product is owned yet.
		Assert.False(Play.Shown("Sell Options/Product Card 1/Lock"));
		Assert.True(Play.Shown("Sell Options/Product Card 2/Lock"));
		Assert.False(Clickable("Sell Options/Product Card 0"));

		// Advertise without a product: every advert locked, even the one needing no skill.
		Play.Do("click Tab Menu/Advertise Tab");
		Assert.True(Play.Shown("Advertise Options/Advertise 0/Lock"));
		Assert.False(Clickable("Advertise Options/Advertise 0"));
		// With no product owned, the price carries the locked colour code and the skill line, even
		// though advert 0 needs 0 advertise.
		Assert.Equal("Price: [58b54d]$1,000[-]\nNeeds 0 advertise", Play.Text("Advertise Options/Advertise 0/Info"));

		Play.Do("click Tab Menu/Study Tab");
		Assert.Equal(RenlaTia.GetString("studyResearchInfo"), Play.Text("Study Options/Study Research/Info"));
		Assert.True(Clickable("Study Options/Study Motivate"));

		// Motivate: card i is employee i; Carl cannot motivate himself; desk 2 is empty, 3-6 locked.
		Play.Do("click Tab Menu/Motivate Tab");
		Assert.Equal("Carl", Play.Text("Motivate Options/Motivate Card 1/Name"));
		Assert.True(Play.Shown("Motivate Options/Motivate Card 1/Grey"));
		// Office 0 has three desks, numbered 0 to 2, so card 2 shows an empty desk and the cards
		// from 3 on show the lock.
		Assert.Equal("Empty desk", Play.Text("Motivate Options/Motivate Card 2/Empty"));
		Assert.True(Play.Shown("Motivate Options/Motivate Card 3/Locked"));

		// With a product: advert 1 opens at its price, advert 2 needs more skill, advert 5 costs too much.
		Play.Do("click Tab Menu/Close Button");
		// The Tab Menu is closed first so that the purchase clicks reach the HUD and the
		// opportunity menus.
		BuyStapler();
		Play.Do("click Employees/Employee 9", "click Tab Menu/Advertise Tab");
		Assert.True(Clickable("Advertise Options/Advertise 0"));
		Assert.False(Play.Shown("Advertise Options/Advertise 0/Lock"));
		// Once a product is owned and the $1,000 is covered by the $42,000 in hand, advert 0 takes
		// a different colour code and loses its skill line, because Carl meets its need of 0.
		Assert.Equal("Price: [24ff19]$1,000[-]", Play.Text("Advertise Options/Advertise 0/Info"));
		Assert.True(Play.Shown("Advertise Options/Advertise 1/Lock"));
		// Advert 1 needs 20 advertise against Carl's 10, so it keeps its lock and its need line.
		Assert.Equal("Price: [58b54d]$5,000[-]\nNeeds 20 advertise", Play.Text("Advertise Options/Advertise 1/Info"));
		// Only the start of the text is compared; the $100,000 price carries a colour code that
		// differs from both the locked and the affordable ones.
		Assert.StartsWith("Price: [ff0000]$100,000[-]", Play.Text("Advertise Options/Advertise 4/Info"));
		Play.Do("click Tab Menu/Sell Tab");
		Assert.Equal("Deluxe Stapler", Play.Text("Sell Options/Product Card 0/Name"));
		Assert.True(Clickable("Sell Options/Product Card 0"));

		// Carl and Bob find the last two products of level 0: product research is then locked.
		Play.Do("click Tab Menu/Research Tab", "click Research Options/Research Products",
			"click Employees/Employee 1", "click Research Options/Research Products", "wait 20",
			"click Employees/Employee 9", "wait 1", "click Opportunity/Close Button", "wait 1",
			"click Employees/Employee 1", "wait 1", "click Opportunity/Close Button", "wait 1", "click Employees/Employee 9");
		// Both reports are opened and closed first. After that, the products description turns
		// into noOppsAvailable and that button is greyed out, while employee research still has
		// candidates and keeps its own description.
		Assert.Equal(RenlaTia.GetString("noOppsAvailable"), Play.Text("Research Options/Description Products"));
		Assert.True(Play.Shown("Research Options/Research Products/Grey"));
		Assert.False(Clickable("Research Options/Research Products"));
		Assert.False(Play.Shown("Research Options/Research Employees/Grey"));
		Assert.Equal(RenlaTia.GetString("researchEmployeesDescription"), Play.Text("Research Options/Description Employees"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G4_ResearchRunsShowsTheMarkerAndTheReportOpensAndAddsTheOpportunity()
	{
		Play.AfterTutorial1();
		GameState game = Game;
		// Starting research closes the card at once and shows a progress bar in Carl's status box.
		Play.Do("click Employees/Employee 9", "click Research Options/Research Employees");
		Assert.False(Play.Shown("Employee Card"));
		Assert.True(Play.Shown("Status Boxes/Status Box 9/Progress Bar"));
		Assert.Equal("research", Staff(9).pTask);
		// Bob researching the same kind meanwhile finds another one.
		Play.Do("click Employees/Employee 1", "click Research Options/Research Employees", "wait 5");
		// Five seconds in, no report is ready yet; the exclamation marker appears only once the
		// research ends.
		Assert.False(Play.Shown("Employees/Employee 9/Exclamation"));

		// Twenty seconds in all finish both runs: both markers show and Carl's progress bar is
		// gone.
		Play.Do("wait 15");
		Assert.True(Play.Shown("Employees/Employee 9/Exclamation"));
		Assert.True(Play.Shown("Employees/Employee 1/Exclamation"));
		Assert.False(Play.Shown("Status Boxes/Status Box 9/Progress Bar"));

		// Opening Carl's report clears his marker and shows the found candidate. His energy now
		// reads 80, which is 10 below the 90 he started with.
		Play.Do("click Employees/Employee 9", "wait 1");
		Assert.Equal("Sara Lane", Play.Text("Opportunity/Employee Panel/Name"));
		Assert.Equal("Price: $8,000", Play.Text("Opportunity/Price"));
		// Each opened report adds one to the HUD count: the stapler from tutorial 1 makes 1, Sara
		// makes 2 and Ben makes 3.
		Assert.Equal("Opportunities (2)", Play.Text("Opportunities Button/Label Opportunities"));
		Assert.False(Play.Shown("Employees/Employee 9/Exclamation"));
		Assert.Equal(80, Staff(9).pEnergy);
		Play.Do("click Opportunity/Close Button", "wait 1", "click Employees/Employee 1", "wait 1");
		Assert.Equal("Ben Ford", Play.Text("Opportunity/Employee Panel/Name"));
		Assert.Equal("Opportunities (3)", Play.Text("Opportunities Button/Label Opportunities"));
		// pOpportunities keeps the order in which the reports were opened. Each found candidate is
		// taken out of pOpportunitiesLeft, so it cannot be found a second time.
		Assert.Equal(new object[] { "products0", "employees0", "employees4" }, game.pOpportunities.Cast<object>());
		Assert.DoesNotContain("employees0", game.pOpportunitiesLeft.Cast<object>());
		Assert.DoesNotContain("employees4", game.pOpportunitiesLeft.Cast<object>());

		// The added opportunity is in the menu to buy.
		Play.Do("click Opportunity/Close Button", "wait 1", "click Main HUD Panel/Opportunities Button", "wait 1");
		// Card 1 is Sara, second in pOpportunities, listed at the $8,000 her report showed.
		Assert.Equal("Price: $8,000", Play.Text("Opportunities Menu/Card 1/Price"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G5_StudyRaisesTheChosenStatCappedAt99AndTheSalaryFollows()
	{
		Play.AfterTutorial1();
		// Fifteen seconds run the study to its end, yet the stat stays at 20 until Carl's report
		// is opened.
		Play.Do("click Employees/Employee 9", "click Tab Menu/Study Tab", "click Study Options/Study Research", "wait 15");
		Assert.Equal(20, Staff(9).pResearch);
		Play.Do("click Employees/Employee 9");
		// Opening the report shows the gain in Carl's status box and lifts the HUD salary total to
		// $1,500, up from the $1,375 his card showed at research 20.
		Assert.Equal("+5 research", Play.Text("Status Boxes/Status Box 9/Label"));
		Assert.Equal("$1,500", Play.Text("Main HUD Panel/Label Salaries"));
		// Two seconds later the card shows research 25 (20 + 5), while sell keeps its 15.
		Play.Do("wait 2", "click Employees/Employee 9");
		Assert.Equal("25", Play.Text("Employee Card/Info/Research"));
		Assert.Equal("15", Play.Text("Employee Card/Info/Sell"));
		Assert.Equal("$1,500", Play.Text("Employee Card/Info/Salary"));

		// Near the cap (many studies of play away, set as the game's own rises leave it): 97 + 5 stops at 99.
		Staff(9).pResearch = 97;
		// This study starts from 97, so the +5 is clipped at the 99 cap and the report shows +2
		// (99 − 97).
		Play.Do("click Tab Menu/Study Tab", "click Study Options/Study Research", "wait 15", "click Employees/Employee 9");
		Assert.Equal("+2 research", Play.Text("Status Boxes/Status Box 9/Label"));
		// The salary total follows the raised stat: research going from 25 to 99 lifts it to
		// $3,350.
		Assert.Equal("$3,350", Play.Text("Main HUD Panel/Label Salaries"));
		Play.Do("wait 2", "click Employees/Employee 9", "click Tab Menu/Study Tab");
		Assert.Equal("99", Play.Text("Employee Card/Info/Research"));
		// At 99 the research study shows statMaxed and cannot be clicked, while sell, still under
		// the cap, can still be studied.
		Assert.Equal(RenlaTia.GetString("statMaxed"), Play.Text("Study Options/Study Research/Info"));
		Assert.False(Clickable("Study Options/Study Research"));
		Assert.True(Clickable("Study Options/Study Sell"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G6_SellingRaisesCashAndRevenueByAValueInTheProductsSaleRange()
	{
		Play.AfterTutorial1();
		BuyStapler();
		GameState game = Game;
		// Cash after the stapler is 45,000 − 3,000 = 42,000.
		Assert.Equal(42000, Cash());
		// Carl (sell 15) and the stapler (profit level 2, popularity 0.7): up to $4,274, at least 70% of it.
		Play.Do("click Employees/Employee 9", "click Tab Menu/Sell Tab");
		// $4,274 is the top of the sale. The lowest sale is 70% of it, 2,991.8, which gives the
		// lower bound of 2991 used below.
		Assert.Equal("Up to [24FF19]$4,274[-]", Play.Text("Sell Options/Product Card 0/Profit"));
		Play.Do("click Sell Options/Product Card 0");
		Assert.Equal("sell", Staff(9).pTask);
		// While Carl sells it, the stapler is greyed out for Bob.
		Play.Do("click Employees/Employee 1", "click Tab Menu/Sell Tab");
		// A product being sold is held by its seller: the same card is greyed out and cannot be
		// clicked for anyone else until the sale is reported.
		Assert.False(Clickable("Sell Options/Product Card 0"));
		Assert.True(Play.Shown("Sell Options/Product Card 0/Grey"));
		Play.Do("click Tab Menu/Close Button", "wait 15");
		// Cash does not move when the sale finishes, only when Carl's report is opened.
		Assert.Equal(42000, Cash());

		Play.Do("click Employees/Employee 9", "wait 2");
		// The gain is read back from the HUD label, not from GameState.
		int rise = Cash() - 42000;
		Assert.InRange(rise, 2991, 4274);
		// The gain must equal pRevenue, so revenue started at 0. The meter is a percentage of
		// $20,000, so a gain r shows r / 200; a $3,000 sale shows 15%, and the ±1 covers rounding.
		Assert.Equal(rise, game.pRevenue);
		// The promotion meter runs from $0 to the level-1 goal of $20,000.
		Assert.InRange(int.Parse(Play.Text("Revenue Meter/Value").TrimEnd('%')), rise / 200 - 1, rise / 200 + 1);
		Play.Do("click Employees/Employee 1", "click Tab Menu/Sell Tab");
		// With the sale reported, the stapler is free for Bob again.
		Assert.True(Clickable("Sell Options/Product Card 0"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G7_AdvertisingPaysThePriceAndRaisesPopularityWithTheMeterAnimation()
	{
		Play.AfterTutorial1();
		BuyStapler();
		// Picking advert 0 first opens the product chooser; no money has been taken at this point.
		Play.Do("click Employees/Employee 9", "click Tab Menu/Advertise Tab", "click Advertise Options/Advertise 0");
		// The price is paid only once the product is chosen.
		Assert.Equal("Deluxe Stapler", Play.Text("Select Advertise Menu/Card 0/Name"));
		Play.Do("wait 2");
		Assert.Equal(42000, Cash());
		// Choosing the stapler pays the $1,000, taking cash from 42,000 to 41,000, and starts
		// Carl's advertise task.
		Play.Do("click Select Advertise Menu/Card 0", "wait 2");
		Assert.Equal(41000, Cash());
		Assert.Equal("advertise", Staff(9).pTask);

		Play.Do("wait 20", "click Employees/Employee 9");
		Assert.Equal("Deluxe Stapler", Play.Text("Advertise Result/Name"));
		// The result panel opens at the old 70% before it animates.
		Assert.Equal("70%", Play.Text("Advertise Result/Meter/Value"));
		// Advert 1 by advertise 10: +0.1 * (0.5 + 0.1) = +6 points, shown rising on the meter.
		System.Collections.Generic.List<string> meter = new System.Collections.Generic.List<string>();
		// Steps one frame at a time, for at most 60 frames and only while the result panel is
		// shown, and records each new meter text once; the panel closing ends the loop.
		for (int i = 0; i < 60 && Play.Shown("Advertise Result"); i++)
		{
			Engine.Frame();
			string value = Play.Text("Advertise Result/Meter/Value");
			if (value != null && (meter.Count == 0 || meter[meter.Count - 1] != value)) meter.Add(value);
		}
		Assert.False(Play.Shown("Advertise Result"));
		// The first and last readings bound the rise. More than two distinct readings prove the
		// meter showed values between 70% and 76%.
		Assert.Equal("70%", meter[0]);
		Assert.Equal("76%", meter[meter.Count - 1]);
		Assert.True(meter.Count > 2, "the meter jumped: " + string.Join(" ", meter));
		// The stored popularity is the 0.76 fraction behind the 76% text, compared to three
		// decimals.
		Assert.Equal(0.76f, (float) ((Hashtable) Game.pProducts["stapler"])["popularity"], 3);
		Play.Do("click Main HUD Panel/Products Button", "wait 1");
		// The products menu reads the same stored popularity.
		Assert.Equal("76%", Play.Text("Products Menu/Product Menu Card 0/Meter Panel/Popularity"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G8_MotivatingGivesTheCoWorkerEnergyAndThePairIsTrackedWhileItRuns()
	{
		Play.AfterTutorial1();
		GameState game = Game;
		Employee bob = Staff(1), carl = Staff(9);
		Play.Do("click Employees/Employee 1", "click Tab Menu/Motivate Tab");
		// Carl shows 90 energy on Bob's motivate card before the talk.
		Assert.Equal("90", Play.Text("Motivate Options/Motivate Card 1/Info/Energy"));
		Play.Do("click Motivate Options/Motivate Card 1", "wait 1");
		// As soon as Bob sets off, pMotivatedEmployees holds the single entry 1 and Carl's
		// pMotivateFreeze is set.
		Assert.Equal("walking", bob.pStatus);
		Assert.Equal(new object[] { 1 }, game.pMotivatedEmployees.Cast<object>());
		Assert.True(carl.pMotivateFreeze);
		Play.Do("click Employees/Employee 1");
		// While the task runs, the card shows the motivate string followed by the target's name,
		// along with a Cancel button.
		Assert.Equal(RenlaTia.GetString("motivate") + ": Carl", Play.Text("Employee Card/Info/Task Long"));
		Assert.True(Play.Shown("Employee Card/Cancel Button"));
		Play.Do("click Employee Card/Close Button", "wait 5");
		// Five seconds later Bob stands on desk1Talk, the node named for Carl's desk 1, and his
		// status is talking.
		Assert.Equal("talking", bob.pStatus);
		Assert.Equal("desk1Talk", bob.pCurrentNode);

		Play.Do("wait 30");
		Assert.True(Play.Shown("Employees/Employee 1/Exclamation"));
		Assert.Equal("desk0", bob.pCurrentNode);
		// Bob is back at desk0 with a marker, but Carl still has 90: the energy is given only when
		// Bob's report is opened.
		Assert.Equal(90, carl.pEnergy);
		Play.Do("click Employees/Employee 1");
		// 10 + Bob's motivate 15, capped at 100: the report shows the rise Carl got.
		Assert.Equal(100, carl.pEnergy);
		// The label shows the energy actually gained, 100 − 90 = 10, not the uncapped amount.
		Assert.Equal("+10 energy", Play.Text("Status Boxes/Status Box 9/Label"));
		// Opening the report empties the tracked pair and clears Carl's freeze.
		Assert.Equal(0, game.pMotivatedEmployees.length);
		Assert.False(carl.pMotivateFreeze);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G9_CancellingATaskAsksFirstAndStopsItOnlyOnYes()
	{
		Play.AfterTutorial1();
		GameState game = Game;
		// Research is started and the card is reopened at once, so it shows the busy view instead
		// of the tabs.
		Play.Do("click Employees/Employee 9", "click Research Options/Research Employees", "click Employees/Employee 9");
		// A busy employee's card shows the task and the cancel button, not the tabs.
		Assert.Equal(RenlaTia.GetString("research"), Play.Text("Employee Card/Info/Task Short"));
		Assert.False(Play.Shown("Tab Menu"));
		// Cancelling first asks with cancelTaskMessage. The red button answers no, so the task and
		// its progress bar stay.
		Play.Do("click Employee Card/Cancel Button");
		Assert.Equal(RenlaTia.GetString("cancelTaskMessage"), Play.Text("Message Box/Message"));
		Play.Do("click Message Box/Red Button");
		Assert.Equal("research", Staff(9).pTask);
		Assert.True(Play.Shown("Status Boxes/Status Box 9/Progress Bar"));

		// The green button confirms, and pTask and pOpportunityEarned both go back to "none".
		Play.Do("click Employees/Employee 9", "click Employee Card/Cancel Button", "click Message Box/Green Button");
		Assert.Equal("none", Staff(9).pTask);
		Assert.Equal("none", Staff(9).pOpportunityEarned);
		Assert.False(Play.Shown("Status Boxes/Status Box 9/Progress Bar"));
		// Waiting past the research time shows no marker, so the cancelled run never reports
		// later.
		Play.Do("wait 20");
		Assert.False(Play.Shown("Employees/Employee 9/Exclamation"));
		Play.Do("click Employees/Employee 9");
		// Once idle again, the card shows the tabs.
		Assert.True(Play.Shown("Tab Menu/Research Options"));
		Play.Do("click Tab Menu/Close Button");

		// A motivator cancelled on the way turns back home and lets the co-worker go.
		Play.Do("click Employees/Employee 1", "click Tab Menu/Motivate Tab", "click Motivate Options/Motivate Card 1",
			"click Employees/Employee 1", "click Employee Card/Cancel Button", "click Message Box/Green Button");
		// Cancelling Bob while he is still walking empties pMotivatedEmployees and clears Carl's
		// freeze at once.
		Assert.Equal(0, game.pMotivatedEmployees.length);
		Assert.False(Staff(9).pMotivateFreeze);
		Play.Do("wait 10");
		// Ten seconds later Bob is back at desk0 with no task.
		Assert.Equal("desk0", Staff(1).pCurrentNode);
		Assert.Equal("none", Staff(1).pTask);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G13_HiringWithEveryDeskTakenFiresTheChosenOneAndTheHireGetsTheFreedDesk()
	{
		Play.AfterTutorial1();
		GameState game = Game;
		// Carl and Bob research staff: Sara ($8,000) and Ben ($10,000).
		Play.Do("click Employees/Employee 9", "click Research Options/Research Employees",
			"click Employees/Employee 1", "click Research Options/Research Employees", "wait 20",
			"click Employees/Employee 9", "wait 1", "click Opportunity/Close Button", "wait 1",
			"click Employees/Employee 1", "wait 1", "click Opportunity/Close Button", "wait 1");
		// Card 1 is Sara, the first candidate found. Buying her asks for a name and plays a
		// dialogue before she is seated.
		Play.Do("click Main HUD Panel/Opportunities Button", "wait 1", "click Opportunities Menu/Card 1", "wait 1",
			"click Opportunity/Purchase Button", "wait 3", "type Sara", "click Enter Name/Done Button", "wait 7",
			"click Dialogue Box/Next Button", "wait 1");
		// Desks 0 and 1 belong to Bob and Carl, so Sara gets desk 2, the last one in office 0.
		Assert.Equal(2, Staff(0).pDesk);

		// Office 0 has three desks, all taken: buying Ben asks whom to let go first.
		Play.Do("click Main HUD Panel/Opportunities Button", "wait 1", "click Opportunities Menu/Card 1", "wait 1",
			"click Opportunity/Purchase Button", "wait 1");
		// With every desk taken, the purchase opens the fire menu first; card 2 is the employee at
		// desk 2, Sara.
		Assert.Equal(RenlaTia.GetString("fireHeader"), Play.Text("Select Employee Menu/Tip"));
		Assert.Equal("Sara", Play.Text("Select Employee Menu/Card 2/Name"));
		// Picking her sends her walking out before Ben's naming starts.
		Play.Do("click Select Employee Menu/Card 2", "wait 1");
		Assert.Equal("walking", Staff(0).pStatus);
		Play.Do("wait 3", "type Ben", "click Enter Name/Done Button", "wait 10", "click Dialogue Box/Next Button", "wait 5");
		Assert.False(Play.Shown("Employees/Employee 0"));
		// The salary total of $3,250 now covers Bob, Carl and Ben.
		Assert.Equal("$3,250", Play.Text("Main HUD Panel/Label Salaries"));

		// Ben sits at the desk Sara left, not at Carl's.
		Employee ben = Staff(4);
		// Three employees remain: Ben takes Sara's freed desk 2, and Carl keeps desk 1.
		Assert.Equal(3, game.pEmployees.length);
		Assert.Equal(2, ben.pDesk);
		Assert.Equal("desk2", ben.pCurrentNode);
		Assert.Equal(1, Staff(9).pDesk);
		// Collects every employee's desk and requires them all to be different, so no desk is
		// shared.
		int[] desks = game.pEmployees.Cast<GameObject>().Select(e => e.GetComponent<Employee>().pDesk).ToArray();
		Assert.Equal(desks.Length, desks.Distinct().Count());
		Assert.Equal("Ben", Play.Text("Employees/Employee 4/Sprite/Name Tag"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G20_LowEnergyStartsTheMoraleTutorialAndAnEmployeeAtZeroLeavesAndComesBack()
	{
		Play.AfterTutorial1();
		Employee carl = Staff(9);
		// Carl 90 -> 30 by the debug key; opening Bob's tabs notices him.
		Play.Do("click Employees/Employee 9");
		for (int i = 0; i < 12; i++) Play.Do("key -");
		Play.Do("click Employee Card/Close Button", "click Employees/Employee 1", "wait 2");
		Assert.Equal(RenlaTia.GetData("tutorial", "tutMorale-0", "message"), Play.Text("Tutorial/Message"));
		// While this step shows, the sell tab leaves the tip on research; only the motivate tab
		// leads on.
		Play.Do("click Tab Menu/Sell Tab");
		Assert.Equal(RenlaTia.GetString("tipResearch"), Play.Text("Tab Menu/Tip"));
		Play.Do("click Tab Menu/Motivate Tab", "wait 1");
		Assert.Equal(RenlaTia.GetData("tutorial", "tutMorale-1", "message"), Play.Text("Dialogue Box/Text"));
		Play.Do("click Dialogue Box/Next Button", "wait 1");
		// Finishing the morale dialogue records pNoticeAngry as 1 and hides the tutorial message.
		Assert.Equal(1, YTBVars.pNoticeAngry);
		Assert.False(Play.Shown("Tutorial/Message"));
		Play.Do("click Tab Menu/Close Button");

		// At 0 energy Carl walks out and is gone for a third of a month (90 clock ticks).
		Play.Do("click Employees/Employee 9");
		// Six more presses take Carl from 30 to 0.
		for (int i = 0; i < 6; i++) Play.Do("key -");
		Play.Do("wait 0.5");
		// At zero his card closes by itself and he starts walking.
		Assert.False(Play.Shown("Employee Card"));
		Assert.Equal("walking", carl.pStatus);
		Play.Do("wait 10");
		// Ten seconds later he is gone. His sprite is hidden, Commands.Show lists nothing under
		// him, his status is "left", and clicking him opens no card.
		Assert.False(Play.Shown("Employees/Employee 9/Sprite"));
		Assert.DoesNotContain("Employee 9/", Commands.Show());
		Assert.Equal("left", carl.pStatus);
		Play.Do("click Employees/Employee 9");
		Assert.False(Play.Shown("Employee Card"));

		// Seventy-five seconds on he is still away; twenty more seconds and he is back.
		Play.Do("wait 75");
		Assert.Equal("left", carl.pStatus);
		Play.Do("wait 20");
		Assert.True(Play.Shown("Employees/Employee 9/Sprite"));
		// He returns to his own desk 1 with energy reset to 100.
		Assert.Equal("desk1", carl.pCurrentNode);
		Assert.Equal(100, carl.pEnergy);
		Play.Do("click Employees/Employee 9");
		Assert.Equal("100", Play.Text("Employee Card/Info/Energy"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void C6_TheMailCarrierWalksInTalksHandsOverTheNewspaperAndWalksOut()
	{
		Play.AfterTutorial1();
		GameState game = Game;
		// Nothing in the game's scripts sends the mail carrier yet: the test calls what a caller would.
		GameObject mailman = game.pMailman;
		JMap map = game.pOffice.GetComponent<JMap>();
		// The door and desk0Talk positions come from the office map's nodes and are the two ends
		// of the walk.
		Vector3 door = (Vector3) ((Hashtable) map.GetNode("door"))["loc"];
		Vector3 talk = (Vector3) ((Hashtable) map.GetNode("desk0Talk"))["loc"];
		mailman.SetActive(true);
		// Deliver starts the walk from the door. One frame is stepped before Walker reports
		// pWalking, and no dialogue shows until the carrier arrives.
		mailman.GetComponent<Mailman>().Deliver();
		Engine.Frame();
		Assert.True(mailman.GetComponent<Walker>().pWalking);
		Assert.False(Play.Shown("Dialogue Box"));

		Play.Do("wait 15");
		// After fifteen seconds the carrier stands exactly on desk0Talk, and the dialogue box
		// shows his name and the mail line.
		Assert.Equal(talk, mailman.transform.position);
		Assert.Equal(RenlaTia.GetString("mailman"), Play.Text("Dialogue Box/Name"));
		Assert.Equal(RenlaTia.GetData("dialogue", "mail", "dialogue"), Play.Text("Dialogue Box/Text"));
		// Moving past the dialogue brings up the newspaper after a short wait.
		Play.Do("click Dialogue Box/Next Button", "wait 1.5");
		Assert.True(Play.Shown("Newspaper/Close Button"));
		Play.Do("click Newspaper/Close Button");
		Assert.False(Play.Shown("Newspaper"));

		// Leave starts the walk back: half a second in, the carrier is still active and already
		// off the talk spot.
		mailman.GetComponent<Mailman>().Leave();
		Play.Do("wait 0.5");
		Assert.True(mailman.activeSelf);
		Assert.NotEqual(talk, mailman.transform.position);
		Play.Do("wait 15");
		// Once he reaches the door he is deactivated, standing on the door position.
		Assert.False(mailman.activeSelf);
		Assert.Equal(door, mailman.transform.position);
		Assert.Empty(Engine.Errors);
	}
}

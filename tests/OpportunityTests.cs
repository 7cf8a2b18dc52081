/*
 * Drives the office game from the state Play.AfterTutorial1 sets up, through clicks, typed names,
 * key presses and waits. Each test checks the HUD labels, GameState and Employee fields, and saved
 * keys. Add and Buy chain the debug key with the opportunities window, so Add sets
 * pOpportunityToAdd before pressing the key, and Buy picks cards by their place in the held list.
 * CarlsCard opens and closes the employees menu around a single read, so it fits between
 * purchases. Cash checks trace exact prices from the data table. Every test ends by requiring
 * Engine.Errors to be empty.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The game jobs G10 (opportunities), G11 (products menu), G12 (employees menu), G14 (the month)
/// and G19 (debug keys), played through the start's scene and typed commands from the point where
/// tutorial 1 is done: Bob (the player, type 1) and Carl (type 9) in office 0, $45,000, two
/// product slots, the stapler opportunity (products0) held.
/// </summary>
public class OpportunityTests
{
	/// <summary>
	/// GameState is looked up by name on each use, so it always reflects the scene currently
	/// loaded.
	/// </summary>
	static GameState Game { get { return GameObject.Find("GameState").GetComponent<GameState>(); } }

	/// <summary>
	/// Index 1 of pEmployees holds Carl's GameObject, since Bob comes first.
	/// </summary>
	static Employee Carl { get { return ((GameObject) Game.pEmployees[1]).GetComponent<Employee>(); } }

	/// <summary>
	/// Parses the price column of the data table as whole dollars, so cash checks can subtract
	/// exactly what a purchase costs.
	/// </summary>
	static int Price(string id) { return int.Parse(RenlaTia.GetData("opportunities", id, "price")); }

	/// <summary>Key A adds GameState.pOpportunityToAdd, an inspector value: set it to the wanted id first.</summary>
	static void Add(string id)
	{
		Game.pOpportunityToAdd = id;
		Play.Do("key a");
	}

	/// <summary>Opens the opportunities menu, views card n and clicks Purchase.</summary>
	static void Buy(int card)
	{
		// Cards count from 0 in the order the opportunities are held, and Purchase comes from the
		// Opportunity window that the card opens.
		Play.Do("click Main HUD Panel/Opportunities Button", "click Opportunities Menu/Card " + card, "click Opportunity/Purchase Button");
	}

	[Fact]
	public void G10_ViewingAndBuyingPaysThePriceRemovesTheCardAndAddsTheProduct()
	{
		Play.AfterTutorial1();
		Play.Do("click Main HUD Panel/Opportunities Button");
		// Only the stapler is held, so card 1 is not shown.
		Assert.Equal("Deluxe Staplers", Play.Text("Opportunities Menu/Card 0/Title"));
		Assert.Equal("Price: $3,000", Play.Text("Opportunities Menu/Card 0/Price"));
		Assert.False(Play.Shown("Opportunities Menu/Card 1"));

		Play.Do("click Opportunities Menu/Card 0");
		Assert.Equal("Deluxe Staplers", Play.Text("Opportunity/Title"));
		Assert.Equal("Deluxe Stapler", Play.Text("Opportunity/Product Panel/Name"));
		Assert.True(Play.Shown("Opportunity/Cancel Button"));

		// Purchase stamps Sold, shows -$3,000 and drops the count to 0 at once. The cash label
		// reaches $42,000 (45,000 − 3,000) only after the two-second wait.
		Play.Do("click Opportunity/Purchase Button");
		Assert.True(Play.Shown("Opportunity/Sold"));
		Assert.Equal("-$3,000", Play.Text("Main HUD Panel/Label Cash Change"));
		Assert.Equal(RenlaTia.GetString("opportunities") + " (0)", Play.Text("Main HUD Panel/Opportunities Button/Label Opportunities"));

		// The sold stamp, then the products menu: the new card shrinks, turns to the stapler and grows back.
		Play.Do("wait 2");
		Assert.False(Play.Shown("Opportunity"));
		Assert.Equal("$42,000", Play.Text("Main HUD Panel/Label Cash"));
		Assert.False(Play.Shown("Products Menu/Close Button"));
		Play.Do("wait 1");
		// One second on, the new card is mid-flip at under half width. Three more seconds bring it
		// back to full scale with the stapler's name.
		Assert.True(GameObject.Find("Product Menu Card 0").transform.localScale.x < 0.5f);
		Play.Do("wait 3");
		Assert.Equal("Deluxe Stapler", Play.Text("Products Menu/Product Menu Card 0/Name"));
		Assert.Equal(1f, GameObject.Find("Product Menu Card 0").transform.localScale.x, 3);
		Play.Do("click Products Menu/Close Button", "click Main HUD Panel/Opportunities Button");
		Assert.False(Play.Shown("Opportunities Menu/Card 0"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G10_CancelKeepsTheOpportunityAndOneTooDearCannotBeBought()
	{
		Play.AfterTutorial1();
		// products5 becomes card 1 behind the stapler, and Cancel closes the window without
		// buying.
		Add("products5");
		Play.Do("click Main HUD Panel/Opportunities Button", "click Opportunities Menu/Card 0", "click Opportunity/Cancel Button");
		Assert.False(Play.Shown("Opportunity"));
		Assert.True(Play.Shown("Opportunities Menu/Card 0"));

		// The photocopiers cost $300,000: the window offers no purchase.
		Play.Do("click Opportunities Menu/Card 1");
		Assert.Equal("Price: $300,000", Play.Text("Opportunity/Price"));
		Assert.True(Play.Shown("Opportunity/Cant Afford Button"));
		Assert.False(Play.Shown("Opportunity/Purchase Button"));
		Play.Do("click Opportunity/Cancel Button", "click Opportunities Menu/Close Button", "wait 2");
		// Nothing was bought, so both opportunities stay held and cash is still $45,000.
		Assert.Equal(2, Game.pOpportunities.length);
		Assert.Equal("$45,000", Play.Text("Main HUD Panel/Label Cash"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G10_HiringAsksTheNewcomersNameAndSeatsThemAtTheFreeDesk()
	{
		Play.AfterTutorial1();
		Add("employees0");
		// The hire card's title is "Hire " followed by type 0's name from the data table.
		string name = RenlaTia.GetData("employees", "0", "name");
		Play.Do("click Main HUD Panel/Opportunities Button");
		Assert.Equal("Hire " + name, Play.Text("Opportunities Menu/Card 1/Title"));
		Play.Do("click Opportunities Menu/Card 1");
		Assert.Equal("Hire " + name, Play.Text("Opportunity/Title"));
		Assert.Equal(name, Play.Text("Opportunity/Employee Panel/Name"));

		// Three seconds after the purchase the newcomer's name is asked. Dana then takes desk 2,
		// the empty card seen in G12.
		Play.Do("click Opportunity/Purchase Button", "wait 3");
		Assert.True(Play.Shown("Enter Name/Done Button"));
		Play.Do("type Dana", "click Enter Name/Done Button", "wait 7");
		Assert.Equal("Dana", Play.Text("Employees/Employee 0/Sprite/Name Tag"));
		// Cash falls from $45,000 to $37,000. The salaries label adds type 0's pSalary to Carl's
		// $1,375, formatted with "#,#".
		Assert.Equal("$37,000", Play.Text("Main HUD Panel/Label Cash"));
		Assert.Equal("$" + (1375 + Game.pEmployeeTypes[0].GetComponent<Employee>().pSalary).ToString("#,#"), Play.Text("Main HUD Panel/Label Salaries"));
		Assert.Equal(3, Game.pEmployees.length);
		Assert.Equal(2, Game.pEmployeeTypes[0].GetComponent<Employee>().pDesk);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>What Carl's card in the employees menu shows under Info: a label's text, "shown" for a sprite, null when hidden.</summary>
	static string CarlsCard(string label)
	{
		Play.Do("click Main HUD Panel/Employees Button");
		GameObject go = Commands.Find("Employees Menu/Card 1/Info/" + label);
		// A missing object gives null, and an object without a UILabel counts as a sprite and
		// gives "shown".
		string text = go == null ? null : go.GetComponent<UILabel>() == null ? "shown" : go.GetComponent<UILabel>().text;
		Play.Do("click Employees Menu/Close Button");
		return text;
	}

	/// <summary>Adds id, buys it and picks Carl (card 1) in the employee picker.</summary>
	static void BuyForCarl(string id)
	{
		Add(id);
		Buy(1);
		Play.Do("click Select Employee Menu/Card 1");
	}

	[Fact]
	public void G10_MoraleBoostsAndIncreasesReachTheChosenEmployeeAndAHeldEffectIsReplacedOnlyOnYes()
	{
		Play.AfterTutorial1();
		// Each "-" takes 5 energy from the selected employee, as G19's 90 to 75 shows. Twelve
		// presses take Carl from 90 to 30, leaving room for the boosts.
		Play.Do("click Employees/Employee 9");
		for (int i = 0; i < 12; i++) Play.Do("key -");
		Play.Do("click Employee Card/Close Button");
		// Every effect together costs more than level 0 lets the debug keys add before the promotion.
		Game.pCash = 200000;

		Add("misc1");
		Buy(1);
		Play.Do("wait 3");
		// misc1 asks no choice and lifts Carl from 30 to 55. misc2 asks for an employee through
		// the picker and takes him to 95, and neither leaves an effect icon.
		Assert.Equal("55", CarlsCard("Energy"));
		Add("misc2");
		Buy(1);
		Assert.Equal(RenlaTia.GetString("selectEmployee"), Play.Text("Select Employee Menu/Tip"));
		Play.Do("click Select Employee Menu/Card 1", "wait 3");
		Assert.Equal("95", CarlsCard("Energy"));
		Assert.Null(CarlsCard("Effect Icon"));

		// The boosts, then the increases (each raises its stats by effectVar), all bought for Carl:
		// the first one straight away, each later one after "Replace it?".
		string[] ids = { "misc9", "misc4", "misc5", "misc7", "misc8", "misc15", "misc11", "misc12", "misc13", "misc14", "misc16" };
		foreach (string id in ids)
		{
			// Cash is read before each purchase, so the check afterwards compares against exactly
			// one price.
			int cash = Game.pCash;
			BuyForCarl(id);
			// misc9 went first with no effect held, so no question came. misc4 is the first to
			// meet a held effect: Red declines, closes the window and charges nothing, leaving
			// speedBoost. It is then bought again from card 1 and accepted with Green.
			if (id == "misc4")
			{
				Assert.Equal("Carl already has an effect. Replace it?", Play.Text("Message Box/Message"));
				Play.Do("click Message Box/Red Button", "wait 2");
				Assert.False(Play.Shown("Opportunity"));
				Assert.Equal(cash, Game.pCash);
				Assert.Equal("speedBoost", Carl.pEffect);
				Play.Do("click Opportunities Menu/Card 1", "click Opportunity/Purchase Button", "click Select Employee Menu/Card 1");
			}
			// Every id after misc9 meets a held effect, so each needs Green to replace it.
			if (id != "misc9")
				Play.Do("click Message Box/Green Button");
			Play.Do("wait 3");
			Assert.False(Play.Shown("Opportunity"));
			// Carl's pEffect becomes the bought opportunity's effectType each time, and only the
			// stapler remains held.
			Assert.Equal(RenlaTia.GetData("opportunities", id, "effectType"), Carl.pEffect);
			Assert.Equal(cash - Price(id), Game.pCash);
			Assert.Equal(1, Game.pOpportunities.length);
		}
		Assert.Equal("shown", CarlsCard("Effect Icon"));
		Assert.Equal("35", CarlsCard("Research"));
		Assert.Equal("30", CarlsCard("Sell"));
		Assert.Equal("25", CarlsCard("Advertise"));
		Assert.Equal("25", CarlsCard("Motivate"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G10_ReplacingAHeldEffectWithTheSpeedBoostAppliesIt()
	{
		Play.AfterTutorial1();
		// Here the speed boost comes second: Green replaces misc4's effect and charges misc9's
		// price.
		BuyForCarl("misc4");
		Play.Do("wait 3");
		int cash = Game.pCash;
		BuyForCarl("misc9");
		Play.Do("click Message Box/Green Button", "wait 3");
		Assert.False(Play.Shown("Opportunity"));
		Assert.Equal("speedBoost", Carl.pEffect);
		Assert.Equal(cash - Price("misc9"), Game.pCash);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G10_BonusesDiscountsAndProductAndOpportunityEffectsActOnWhatIsPicked()
	{
		Play.AfterTutorial1();
		// Buying the stapler first puts one product on the line for misc10 to count.
		Buy(0);
		Play.Do("wait 7", "click Products Menu/Close Button");
		Assert.Equal("$42,000", Play.Text("Main HUD Panel/Label Cash"));

		// $1,500 for each employee but the player (free); $2,000 for each product ($1,000).
		Add("misc0");
		Buy(0);
		Play.Do("wait 3");
		// With Carl the only paid employee, 42,000 + 1,500 = 43,500. misc10 then adds $2,000 for
		// one product minus its $1,000 price, giving 44,500.
		Assert.Equal("$43,500", Play.Text("Main HUD Panel/Label Cash"));
		Add("misc10");
		Buy(0);
		Play.Do("wait 3");
		Assert.Equal("$44,500", Play.Text("Main HUD Panel/Label Cash"));
		Add("misc3");
		Buy(0);
		Play.Do("wait 3");
		// misc3's discount is stored as the fraction 0.25.
		Assert.Equal(0.25f, Game.pSalaryDiscount);

		// Premium packaging: the stapler picked goes from profit level 2 (one star) to 4 (two).
		Add("products9");
		Buy(0);
		Assert.Equal(RenlaTia.GetString("selectProduct"), Play.Text("Select Product Menu/Tip"));
		Play.Do("click Select Product Menu/Card 0", "wait 3", "click Main HUD Panel/Products Button");
		Assert.Equal("Star_Filled", GameObject.Find("Product Menu Card 0/Stars/Star 1").GetComponent<UISprite>().spriteName);
		Assert.Equal("Star_Empty", GameObject.Find("Product Menu Card 0/Stars/Star 2").GetComponent<UISprite>().spriteName);
		Play.Do("click Products Menu/Close Button");
		// After misc3 and the packaging are paid, cash stands at $16,500.
		Assert.Equal("$16,500", Play.Text("Main HUD Panel/Label Cash"));

		// Trade-in ($1,000) sells back the night classes held for their price ($4,000).
		Add("misc5");
		Add("misc6");
		// misc5 stays held unbought as card 0 while misc6 is bought as card 1. Selling the night
		// classes gives 16,500 − 1,000 + 4,000 = 19,500, and with both gone none remain held.
		Buy(1);
		Assert.Equal(RenlaTia.GetString("selectOpportunity"), Play.Text("Select Opportunity Menu/Tip"));
		Assert.Equal("Night Classes", Play.Text("Select Opportunity Menu/Card 0/Title"));
		Play.Do("click Select Opportunity Menu/Card 0", "wait 3");
		Assert.Equal("$19,500", Play.Text("Main HUD Panel/Label Cash"));
		Assert.Equal(0, Game.pOpportunities.length);
		Assert.False(Play.Shown("Opportunity"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G10_ANinthOpportunityAsksWhichToDrop()
	{
		Play.AfterTutorial1();
		// One held opportunity plus seven from key a make eight. The misc research Carl finishes
		// after 17 seconds is a ninth, shown in a window with a Close button.
		for (int i = 0; i < 7; i++) Play.Do("key a");
		Play.Do("click Employees/Employee 9", "click Research Options/Research Misc", "wait 17", "click Employees/Employee 9", "wait 3");
		Assert.True(Play.Shown("Opportunity/Close Button"));
		Assert.Equal(RenlaTia.GetString("opportunities") + " (9)", Play.Text("Main HUD Panel/Opportunities Button/Label Opportunities"));

		// Closing that window opens the drop picker over all nine cards, 0 to 8. Dropping card 0,
		// the stapler, leaves eight, and the next one moves up to card 0.
		Play.Do("click Opportunity/Close Button");
		Assert.Equal(RenlaTia.GetString("dropOpportunityHeader"), Play.Text("Select Opportunity Menu/Tip"));
		Assert.True(Play.Shown("Select Opportunity Menu/Card 8"));
		Play.Do("click Select Opportunity Menu/Card 0", "wait 1");
		Assert.False(Play.Shown("Select Opportunity Menu"));
		Assert.Equal(RenlaTia.GetString("opportunities") + " (8)", Play.Text("Main HUD Panel/Opportunities Button/Label Opportunities"));
		Play.Do("click Main HUD Panel/Opportunities Button");
		Assert.Equal("Pizza Party", Play.Text("Opportunities Menu/Card 0/Title"));
		Assert.Empty(Engine.Errors);
	}

	static bool Locked(int slot) { return Play.Shown("Products Menu/Product Menu Card " + slot + "/Lock"); }

	[Fact]
	public void G11_ProductsMenuShowsLockedEmptyAndStockedSlotsAndAFullLineDropsOneForTheNewProduct()
	{
		Play.AfterTutorial1();
		Play.Do("click Main HUD Panel/Products Button");
		// Slot 0 is empty with a blank name and slot 1 is open, while slots 2 to 6 are locked: two
		// product slots.
		Assert.Equal("", Play.Text("Products Menu/Product Menu Card 0/Name"));
		Assert.False(Locked(1));
		for (int i = 2; i < 7; i++) Assert.True(Locked(i));
		Play.Do("click Products Menu/Close Button");

		// The stapler and the coffee maker fill slots 0 and 1 in buying order.
		Buy(0);
		Play.Do("wait 7", "click Products Menu/Close Button");
		Add("products1");
		Buy(0);
		Play.Do("wait 7");
		Assert.Equal("Deluxe Stapler", Play.Text("Products Menu/Product Menu Card 0/Name"));
		Assert.Equal("Coffee Maker", Play.Text("Products Menu/Product Menu Card 1/Name"));
		Assert.True(Play.Shown("Products Menu/Product Menu Card 1/Stars"));
		Play.Do("click Products Menu/Close Button");

		// Both slots stocked: the swivel chairs ask which product to drop.
		Add("products2");
		Buy(0);
		Assert.Equal(RenlaTia.GetString("dropProductHeader"), Play.Text("Select Product Menu/Tip"));
		// Dropping card 0 removes the stapler. The coffee maker moves up to slot 0, and the swivel
		// chair takes slot 1 at 70% popularity.
		Play.Do("click Select Product Menu/Card 0", "wait 7");
		Assert.Equal("Coffee Maker", Play.Text("Products Menu/Product Menu Card 0/Name"));
		Assert.Equal("Swivel Chair", Play.Text("Products Menu/Product Menu Card 1/Name"));
		Assert.Equal("70%", Play.Text("Products Menu/Product Menu Card 1/Meter Panel/Popularity"));
		Play.Do("click Products Menu/Close Button");

		// A bigger stockroom: slot 2 turns from locked to empty, the close button back at the end.
		Add("products6");
		Buy(0);
		Play.Do("wait 2");
		// Mid-flip, slot 2 still reads locked and the close button is hidden. After the flip slot
		// 2 is open while slot 3 stays locked.
		Assert.True(Locked(2));
		Assert.False(Play.Shown("Products Menu/Close Button"));
		Play.Do("wait 1");
		Assert.True(GameObject.Find("Product Menu Card 2").transform.localScale.x < 0.5f);
		Play.Do("wait 3");
		Assert.False(Locked(2));
		Assert.True(Locked(3));
		Assert.Equal(1f, GameObject.Find("Product Menu Card 2").transform.localScale.x, 3);
		Assert.True(Play.Shown("Products Menu/Close Button"));
		// Cash ends at $4,000 after the stapler, coffee maker, swivel chairs and stockroom are
		// paid.
		Assert.Equal("$4,000", Play.Text("Main HUD Panel/Label Cash"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G12_EmployeesMenuShowsHiredEmptyAndLockedCards()
	{
		Play.AfterTutorial1();
		Play.Do("click Main HUD Panel/Employees Button");
		// Carl's salary of $1,375 and energy of 90 are the values the other tests start from.
		Assert.Equal("Carl", Play.Text("Employees Menu/Card 1/Name"));
		Assert.Equal("$1,375", Play.Text("Employees Menu/Card 1/Info/Salary"));
		Assert.Equal("90", Play.Text("Employees Menu/Card 1/Info/Energy"));
		Assert.False(Play.Shown("Employees Menu/Card 1/Locked"));
		// Office 0 has three desks: Bob's, Carl's and an empty one; cards 3 to 6 are locked.
		Assert.Equal("Empty desk", Play.Text("Employees Menu/Card 2/Empty"));
		Assert.False(Play.Shown("Employees Menu/Card 2/Info"));
		for (int i = 3; i <= 6; i++)
		{
			Assert.True(Play.Shown("Employees Menu/Card " + i + "/Locked"));
			Assert.False(Play.Shown("Employees Menu/Card " + i + "/Empty"));
		}
		Play.Do("click Employees Menu/Close Button");
		Assert.False(Play.Shown("Employees Menu"));
		// Closing the menu leaves JVars.pActiveWindow at 1.
		Assert.Equal(1, JVars.pActiveWindow);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Strips the dollar sign and commas, so "$10,000" gives 10000. A leading minus stays, and
	/// int.Parse reads "-875" as −875.
	/// </summary>
	static int Dollars(string path) { return int.Parse(Play.Text(path).Replace("$", "").Replace(",", "")); }

	/// <summary>
	/// Drops the percent sign, so "10%" gives 10.
	/// </summary>
	static int Percent(string path) { return int.Parse(Play.Text(path).TrimEnd('%')); }

	[Fact]
	public void G14_TheMonthEndsWithTheReportSalariesNoticesAndItsMiscOpportunityThenSaves()
	{
		Play.AfterTutorial1();
		int clock = Percent("Main HUD Panel/Clock/Value");
		// Key 2 adds $10,000, as G19 shows, which matches the month's $10,000 revenue below. The
		// 27 seconds move the clock by 9 to 11 points.
		Play.Do("key 2", "wait 27");
		Assert.InRange(Percent("Main HUD Panel/Clock/Value") - clock, 9, 11);
		// Salaries leave cash below zero only after long spending: set the cash a purchase would leave.
		Game.pCash = 500;

		// The clock moved about a tenth in 27 seconds, so 232 more bring the month near its end.
		// The loop then polls for up to 20 more seconds for the End Of Month banner.
		Play.Do("wait 232");
		for (int i = 0; i < 20 && !Play.Shown("End Of Month"); i++) Play.Do("wait 1");
		Assert.True(Play.Shown("End Of Month"));
		Play.Do("wait 3");
		Assert.Equal("Sales Report - January, Year 1", Play.Text("Month Report/Title"));
		Assert.False(Play.Shown("Month Report/Close Button"));
		Play.Do("wait 2");
		// The revenue counts up, lying between $1 and $9,999 after two seconds. Seven seconds
		// later it settles at $10,000, equal to the total.
		Assert.InRange(Dollars("Month Report/Revenue"), 1, 9999);
		Play.Do("wait 7");
		Assert.Equal("$10,000", Play.Text("Month Report/Revenue"));
		Assert.Equal("$10,000", Play.Text("Month Report/Total"));

		// The first month's payday notice; salaries paid, cash below zero, its notice.
		Play.Do("click Month Report/Close Button");
		Assert.Equal(RenlaTia.GetString("salariesDepleted"), Play.Text("Message Box/Message"));
		Play.Do("click Message Box/Green Button", "wait 2");
		// Carl's $1,375 is the only salary, so 500 − 1,375 = −875.
		Assert.Equal("$-875", Play.Text("Main HUD Panel/Label Cash"));
		Assert.Equal(RenlaTia.GetString("negativeMoney"), Play.Text("Message Box/Message"));
		Play.Do("click Message Box/Green Button");
		Assert.Equal("Feb", Play.Text("Main HUD Panel/Label Year Month"));
		Assert.Equal(RenlaTia.GetString("freeOpportunity"), Play.Text("Message Box/Message"));

		// The month's misc opportunity is announced and added; closing it saves the game.
		Play.Do("click Message Box/Green Button", "wait 1");
		Assert.True(Play.Shown("Opportunity/Close Button"));
		Assert.True(Play.Shown("Opportunity/Icon Misc"));
		Assert.Equal(RenlaTia.GetString("opportunities") + " (2)", Play.Text("Main HUD Panel/Opportunities Button/Label Opportunities"));
		// While the misc window is open the stored month is still 1. Closing it saves month 2,
		// cash −875 and both held opportunities.
		Assert.Equal(1, ES2.Load<int>("profile0?tag=month"));
		Play.Do("click Opportunity/Close Button");
		Assert.Equal(2, ES2.Load<int>("profile0?tag=month"));
		Assert.Equal(-875, ES2.Load<int>("profile0?tag=cash"));
		Assert.Equal(2, ES2.LoadArray<string>("profile0?tag=opportunities").Length);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void G19_DebugKeysAddCashChangeTheActiveEmployeesEnergyAndAddTheOpportunity()
	{
		Play.AfterTutorial1();
		// The four cash keys together pass level 0's $20,000 goal: continue the game saved at level 2.
		Play.Do("click Main HUD Panel/Options Button", "click Options/Quit To Main Button", "wait 2");
		ES2.Save(2, "profile0?tag=level");
		Play.Do("click Main Panel/Button Play", "wait 2");
		Assert.True(Play.Shown("Office 2/Background"));
		Assert.Equal("$45,000", Play.Text("Main HUD Panel/Label Cash"));

		int[] adds = { 2000, 10000, 50000, 100000 };
		int cash = 45000;
		// Keys 1 to 4 add 2,000, 10,000, 50,000 and 100,000, giving 47,000, 57,000, 107,000 and
		// 207,000. Revenue rises by the same 162,000.
		for (int key = 1; key <= 4; key++)
		{
			Play.Do("key " + key, "wait 2");
			cash += adds[key - 1];
			Assert.Equal("$" + cash.ToString("#,#"), Play.Text("Main HUD Panel/Label Cash"));
		}
		Assert.Equal(162000, Game.pRevenue);

		// Three "-" presses take 5 each from 90, giving 75, and "=" adds 5 back to reach 80.
		Play.Do("click Employees/Employee 9", "key -", "key -", "key -");
		Assert.Equal("75", Play.Text("Employee Card/Info/Energy"));
		Play.Do("key =");
		Assert.Equal("80", Play.Text("Employee Card/Info/Energy"));

		// Key a adds pOpportunityToAdd, left at misc1 here, behind the stapler at index 0.
		Play.Do("key a");
		Assert.Equal(RenlaTia.GetString("opportunities") + " (2)", Play.Text("Main HUD Panel/Opportunities Button/Label Opportunities"));
		Assert.Equal("misc1", Game.pOpportunities[1]);
		Assert.Empty(Engine.Errors);
	}
}

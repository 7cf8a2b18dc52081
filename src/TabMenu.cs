/// <summary>
/// Drives a five-tab panel that slides in, shows one option group at a time and refreshes that
/// group from the shared GameState and the active employee. Open looks up GameState again, hides
/// every option group, selects tab 0 and plays a slide tween. It then may start the angry or sell
/// tutorial, based on employee energy, tasks and cash. Each Click handler first passes through
/// YTBVars.pTutorial.Click, then calls SwitchTab. SwitchTab moves the two tab markers, swaps which
/// tab collider is clickable and calls one refresh method for the chosen tab. pStatus keeps an open
/// panel from being reopened, and Close resets it.
/// </summary>
[System.Serializable]
public class TabMenu : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject pTab;
    /// <summary>
    /// Index into pTabs, pOptions, pTabLocs and pGreenTabLocs. SwitchTab uses it to undo the
    /// previously selected tab, so it must hold a valid index from 0 to 4 whenever SwitchTab runs.
    /// </summary>
    public int pCurrentTab;
    public UnityEngine.GameObject pGreenTab;
    public UnityEngine.GameObject[] pTabs;
    public UnityEngine.GameObject pTipLabel;
    public UnityEngine.GameObject[] pOptions;
    /// <summary>
    /// Only compared with "open" in Open. A null or "closed" value both count as not open.
    /// </summary>
    public string pStatus;
    /// <summary>
    /// One marker position per tab ID from 0 to 4. Both location arrays have five entries, so a tab
    /// ID above 4 indexes out of range.
    /// </summary>
    private UnityEngine.Vector2[] pTabLocs;
    private UnityEngine.Vector2[] pGreenTabLocs;
    public UnityEngine.GameObject pProductCard;
    /// <summary>
    /// The advertise arrays are parallel by slot index, and SetAdvertiseLocks walks all six slots.
    /// pAdvertiseStats[i] is the advertise stat the active employee needs to unlock slot i.
    /// </summary>
    public UnityEngine.GameObject[] pAdvertiseButtons = new UnityEngine.GameObject[6];
    public UnityEngine.GameObject[] pAdvertiseLocks = new UnityEngine.GameObject[6];
    public UnityEngine.GameObject[] pAdvertiseGreys = new UnityEngine.GameObject[6];
    public int[] pAdvertiseStats = new int[6];
    public UnityEngine.GameObject[] pAdvertiseInfo = new UnityEngine.GameObject[6];
    /// <summary>
    /// Indexed in the order of the types array in SetResearchLocks: products, employees, misc.
    /// </summary>
    public UnityEngine.GameObject[] pResearchGreys = new UnityEngine.GameObject[3];
    public UnityEngine.GameObject[] pResearchButtons = new UnityEngine.GameObject[3];
    public UnityEngine.GameObject[] pResearchDescriptions = new UnityEngine.GameObject[3];
    /// <summary>
    /// Indexed as SetStudyButtons uses them: 0 research, 1 sell, 2 advertise, 3 motivate.
    /// </summary>
    public UnityEngine.GameObject[] pStudyButtons = new UnityEngine.GameObject[4];
    public UnityEngine.GameObject[] pStudyGreys = new UnityEngine.GameObject[4];
    public UnityEngine.GameObject[] pStudyInfo = new UnityEngine.GameObject[4];
    /// <summary>
    /// Card k shows employee k+1 of pEmployees, because ShowEmployees starts at index 1.
    /// </summary>
    public UnityEngine.GameObject[] pEmployeeCards = new UnityEngine.GameObject[6];
    private GameState pCompGameState;
    public virtual void Start()
    {
        // Both location tables are filled before anything can call SwitchTab, which indexes them.
        pTabLocs = new UnityEngine.Vector2[]{new UnityEngine.Vector2(320.5f, 680), new UnityEngine.Vector2(447.5f, 680), new UnityEngine.Vector2(578.5f, 680), new UnityEngine.Vector2(707.5f, 680), new UnityEngine.Vector2(829.5f, 680)};
        pGreenTabLocs = new UnityEngine.Vector2[]{new UnityEngine.Vector2(321.5f, 667.5f), new UnityEngine.Vector2(449f, 667.5f), new UnityEngine.Vector2(580f, 667.5f), new UnityEngine.Vector2(709f, 667.5f), new UnityEngine.Vector2(831f, 667.5f)};
        // The next SwitchTab re-enables this tab's collider and hides its options before it moves,
        // so this start value decides which tab gets undone first.
        pCurrentTab = 2;
        ClearTabs();
        // Looked up by object name. GameObject.Find returns null when no such object is active,
        // and GetComponent on it would then throw.
        pCompGameState = ((GameState)UnityEngine.GameObject.Find("GameState").GetComponent(typeof(GameState)));
    }

    public virtual void Open()
    {
        // Reassigned on every Open, so the tutorial checks below never depend on Start having run
        // first.
        pCompGameState = ((GameState)UnityEngine.GameObject.Find("GameState").GetComponent(typeof(GameState)));
        // A second Open while the panel is open does nothing: no sound, no tab reset and no tween.
        if (pStatus == "open") return;
        Sounds.Slide();
        // The panel and its children are activated first, then ClearTabs hides every option group,
        // so only the group that SwitchTab(0) activates stays visible.
        RenlaTia.ActivateAll(this.gameObject);
        ClearTabs();
        SwitchTab(0);
        // transform.localPosition returns a struct copy, so each axis change is written back
        // through the property.
        UnityEngine.Vector3 pos = this.transform.localPosition;
        pos.x = -512;
        this.transform.localPosition = pos;
        pos = this.transform.localPosition;
        pos.y = -386;
        this.transform.localPosition = pos;
        System.Collections.Hashtable tweenArgs = new System.Collections.Hashtable();
        // MoveFrom animates from the given y back to the current position. With a world y of 0,
        // the panel starts at 100 and slides down over 0.7 seconds.
        tweenArgs.Add("y", this.gameObject.transform.position.y + 100);
        tweenArgs.Add("time", 0.7f);
        iTween.MoveFrom(this.gameObject, tweenArgs);
        pStatus = "open";
        Employee compEmp = null;
        foreach (UnityEngine.GameObject emp in pCompGameState.pEmployees)
        {
            compEmp = ((Employee)emp.GetComponent(typeof(Employee)));
            // Matches an employee whose ID is not 0, who is not the active employee and whose
            // energy is 33 or less, while the angry notice flag is 0. Energy 33 matches and 34
            // does not. The break lets at most one angry tutorial start per Open.
            if (compEmp.pID != 0 && YTBVars.pNoticeAngry == 0 && compEmp.pID != ((Employee)GameState.pActiveEmployee.GetComponent(typeof(Employee))).pID && !(compEmp.pEnergy > 33))
            {
                pCompGameState.AngryTutorial();
                break;
            }
        }

        bool isSelling = false;
        foreach (UnityEngine.GameObject emp in pCompGameState.pEmployees)
        {
            compEmp = ((Employee)emp.GetComponent(typeof(Employee)));
            // The scan stops at the first employee whose task is "sell".
            if (compEmp.pTask == "sell")
            {
                isSelling = true;
                break;
            }
        }

        // Starts only when no one is selling, the sell notice flag is 0 and cash is under 5000.
        // Cash of 4999 starts it and 5000 does not.
        if (!isSelling && YTBVars.pNoticeSell == 0 && pCompGameState.pCash < 5000) pCompGameState.SellTutorial();
    }

    public virtual void Close()
    {
        // Only deactivates the panel. Position, tab state and tutorials are restored by the next
        // Open.
        this.gameObject.SetActive(false);
        pStatus = "closed";
    }

    public virtual void CloseButton()
    {
        // When the tutorial gate returns false, the click is dropped entirely, including the
        // sound.
        if (!YTBVars.pTutorial.Click("tabClose")) return;
        Sounds.Close();
        Close();
    }

    public virtual void ClickResearch()
    {
        if (!YTBVars.pTutorial.Click("tabResearch")) return;
        // Tab IDs map to Research 0, Sell 1, Advertise 2, Study 3 and Motivate 4.
        SwitchTab(0);
    }

    public virtual void ClickSell()
    {
        if (!YTBVars.pTutorial.Click("tabSell")) return;
        SwitchTab(1);
    }

    public virtual void ClickAdvertise()
    {
        if (!YTBVars.pTutorial.Click("tabAdvertise")) return;
        SwitchTab(2);
    }

    public virtual void ClickStudy()
    {
        if (!YTBVars.pTutorial.Click("tabStudy")) return;
        SwitchTab(3);
    }

    public virtual void ClickMotivate()
    {
        if (!YTBVars.pTutorial.Click("tabMotivate")) return;
        SwitchTab(4);
    }

    public virtual void ClearTabs()
    {
        // Touches only the option groups: colliders and pCurrentTab stay as they were.
        for (int i = 0; i < pOptions.Length; i++) pOptions[i].SetActive(false);
    }

    public virtual void SwitchTab(int tabID)
    {
        Sounds.Click();
        ((UnityEngine.BoxCollider)pTabs[pCurrentTab].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = true;
        // The old tab is undone before pCurrentTab is overwritten, because afterwards its index is
        // lost. If tabID equals pCurrentTab, the same tab is re-enabled and then disabled again,
        // which just refreshes it.
        pOptions[pCurrentTab].SetActive(false);
        // Only x and y come from the table; the marker keeps its own z.
        pTab.transform.localPosition = new UnityEngine.Vector3(pTabLocs[tabID].x, pTabLocs[tabID].y, pTab.transform.localPosition.z);
        pGreenTab.transform.localPosition = new UnityEngine.Vector3(pGreenTabLocs[tabID].x, pGreenTabLocs[tabID].y, pGreenTab.transform.localPosition.z);
        pCurrentTab = tabID;
        ((UnityEngine.BoxCollider)pTabs[pCurrentTab].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = false;
        RenlaTia.ActivateAll(pOptions[pCurrentTab]);
        // Each branch sets the tip text from a string key, then refreshes that tab's contents.
        if (tabID == 0)
        {
            ((UILabel)pTipLabel.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("tipResearch");
            SetResearchLocks();
        }
        else if (tabID == 1)
        {
            ((UILabel)pTipLabel.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("tipSell");
            ShowProducts();
        }
        else if (tabID == 2)
        {
            ((UILabel)pTipLabel.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("tipAdvertise");
            SetAdvertiseLocks();
        }
        else if (tabID == 3)
        {
            ((UILabel)pTipLabel.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("tipStudy");
            SetStudyButtons();
        }
        else if (tabID == 4)
        {
            ((UILabel)pTipLabel.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("tipMotivate");
            ShowEmployees();
        }
    }

    public virtual void ShowProducts()
    {
        UnityEngine.GameObject card = null;
        string productID = null;
        for (int i = 0; i < 7; i++)
        {
            // The seven cards are found by the names "Product Card 0" to "Product Card 6".
            card = UnityEngine.GameObject.Find("Product Card " + i);
            // Slots at or beyond pProductSlots are locked, slots with a product ID show that
            // product, and the rest are empty. With 4 slots and 2 products, cards 0–1 show
            // products, 2–3 are empty and 4–6 are locked.
            if (i >= pCompGameState.pProductSlots) ((ProductCard)card.GetComponent(typeof(ProductCard))).SetCard(i, "locked", 0);
            else if (pCompGameState.pProductIDs.length > i)
            {
                productID = ((string)pCompGameState.pProductIDs[i]);
                ((ProductCard)card.GetComponent(typeof(ProductCard))).SetCard(i, productID, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(((System.Collections.Hashtable)pCompGameState.pProducts[productID])["popularity"]), pCompGameState.pSellingProducts);
            }
            else ((ProductCard)card.GetComponent(typeof(ProductCard))).SetCard(i, "empty", 0);
        }
    }

    public virtual void SetResearchLocks()
    {
        Employee emp = ((Employee)GameState.pActiveEmployee.GetComponent(typeof(Employee)));
        string[] types = new string[]{"products", "employees", "misc"};
        string textString = null;
        for (int i = 0; i < 3; i++)
        {
            // A type is greyed out when GetOpportunity returns "none" for the active employee's
            // research stat.
            if (pCompGameState.GetOpportunity(types[i], emp.pResearch, false) == "none")
            {
                pResearchGreys[i].SetActive(true);
                ((UnityEngine.BoxCollider)pResearchButtons[i].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = false;
                int stat = pCompGameState.GetOpportunityStat(types[i], emp.pResearch);
                // A stat of -1 shows the no-opportunities text. Any other value fills the
                // (EMPLOYEE), (TYPE) and (STAT) placeholders.
                if (stat == -1) textString = RenlaTia.GetString("noOppsAvailable");
                else
                {
                    textString = RenlaTia.GetString("researchCantAfford");
                    textString =  textString.Replace("(EMPLOYEE)", emp.pName);
                    textString =  textString.Replace("(TYPE)", RenlaTia.GetString(types[i]));
                    textString =  textString.Replace("(STAT)", stat.ToString());
                }

                ((UILabel)pResearchDescriptions[i].GetComponent(typeof(UILabel))).text = textString;
                ((UIWidget)pResearchDescriptions[i].GetComponent(typeof(UIWidget))).color = new UnityEngine.Color(1f, 1f, 1f);
            }
            else
            {
                pResearchGreys[i].SetActive(false);
                ((UnityEngine.BoxCollider)pResearchButtons[i].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = true;
                // Descriptions are picked by index, in the order of types.
                switch (i)
                {
                    case 0: textString = RenlaTia.GetString("researchProductsDescription"); break;
                    case 1: textString = RenlaTia.GetString("researchEmployeesDescription"); break;
                    case 2: textString = RenlaTia.GetString("researchMiscDescription"); break;
                    default: break;
                }

                ((UILabel)pResearchDescriptions[i].GetComponent(typeof(UILabel))).text = textString;
                ((UIWidget)pResearchDescriptions[i].GetComponent(typeof(UIWidget))).color = new UnityEngine.Color(1f, 1f, 1f);
            }
        }
    }

    public virtual void SetAdvertiseLocks()
    {
        Employee emp = ((Employee)GameState.pActiveEmployee.GetComponent(typeof(Employee)));
        string textString = null;
        string color = null;
        for (int i = 0; i < 6; i++)
        {
            // A slot unlocks when the employee's advertise stat reaches pAdvertiseStats[i] and at
            // least one product exists.
            if (emp.pAdvertise >= pAdvertiseStats[i] && pCompGameState.pProductIDs.length > 0)
            {
                pAdvertiseLocks[i].SetActive(false);
                pAdvertiseGreys[i].SetActive(false);
                ((UnityEngine.BoxCollider)pAdvertiseButtons[i].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = true;
                // An unlocked slot can still be disabled and greyed. With a price of 2000 and cash
                // of 1500, the button is off and the alternate color string is used.
                if (pCompGameState.pAdvertisePrices[i] > pCompGameState.pCash)
                {
                    ((UnityEngine.BoxCollider)pAdvertiseButtons[i].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = false;
                    pAdvertiseGreys[i].SetActive(true);
                    color = "ff0000";
                }
                else color = "24ff19";
                textString = RenlaTia.GetString("advertisePrice");
                textString =  textString.Replace("(COLOR)", color);
                // "#,#" groups digits, so 12000 becomes "$12,000" with a comma separator. A price
                // of 0 formats as an empty string, giving just "$".
                textString =  textString.Replace("(PRICE)", "$" + pCompGameState.pAdvertisePrices[i].ToString("#,#"));
                ((UILabel)pAdvertiseInfo[i].GetComponent(typeof(UILabel))).text = textString;
            }
            else
            {
                // Lock and grey are shown and the collider is off regardless of cash. Cash only
                // picks the color. The text adds a second line whose (STAT) is the required stat.
                pAdvertiseLocks[i].SetActive(true);
                pAdvertiseGreys[i].SetActive(true);
                ((UnityEngine.BoxCollider)pAdvertiseButtons[i].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = false;
                if (pCompGameState.pAdvertisePrices[i] > pCompGameState.pCash)
                {
                    ((UnityEngine.BoxCollider)pAdvertiseButtons[i].GetComponent(typeof(UnityEngine.BoxCollider))).enabled = false;
                    pAdvertiseGreys[i].SetActive(true);
                    color = "ff0000";
                }
                else color = "58b54d";
                textString = RenlaTia.GetString("advertisePrice") + "\n" + RenlaTia.GetString("advertiseCantAfford");
                textString =  textString.Replace("(COLOR)", color);
                textString =  textString.Replace("(PRICE)", "$" + pCompGameState.pAdvertisePrices[i].ToString("#,#"));
                textString =  textString.Replace("(STAT)", pAdvertiseStats[i].ToString());
                ((UILabel)pAdvertiseInfo[i].GetComponent(typeof(UILabel))).text = textString;
            }
        }
    }

    public virtual void SetStudyButtons()
    {
        Employee emp = ((Employee)GameState.pActiveEmployee.GetComponent(typeof(Employee)));
        // Each of the four stats is handled alike. At 99 or more, the button is disabled through
        // UIButton.isEnabled, grey is shown and the text says the stat is maxed. Otherwise the
        // button is enabled with its stat's info text.
        if (emp.pResearch >= 99)
        {
            ((UIButton)pStudyButtons[0].GetComponent(typeof(UIButton))).isEnabled = false;
            pStudyGreys[0].SetActive(true);
            ((UILabel)pStudyInfo[0].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("statMaxed");
        }
        else
        {
            ((UIButton)pStudyButtons[0].GetComponent(typeof(UIButton))).isEnabled = true;
            pStudyGreys[0].SetActive(false);
            ((UILabel)pStudyInfo[0].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("studyResearchInfo");
        }

        if (emp.pSell >= 99)
        {
            ((UIButton)pStudyButtons[1].GetComponent(typeof(UIButton))).isEnabled = false;
            pStudyGreys[1].SetActive(true);
            ((UILabel)pStudyInfo[1].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("statMaxed");
        }
        else
        {
            ((UIButton)pStudyButtons[1].GetComponent(typeof(UIButton))).isEnabled = true;
            pStudyGreys[1].SetActive(false);
            ((UILabel)pStudyInfo[1].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("studySellInfo");
        }

        if (emp.pAdvertise >= 99)
        {
            ((UIButton)pStudyButtons[2].GetComponent(typeof(UIButton))).isEnabled = false;
            pStudyGreys[2].SetActive(true);
            ((UILabel)pStudyInfo[2].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("statMaxed");
        }
        else
        {
            ((UIButton)pStudyButtons[2].GetComponent(typeof(UIButton))).isEnabled = true;
            pStudyGreys[2].SetActive(false);
            ((UILabel)pStudyInfo[2].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("studyAdvertiseInfo");
        }

        if (emp.pMotivate >= 99)
        {
            ((UIButton)pStudyButtons[3].GetComponent(typeof(UIButton))).isEnabled = false;
            pStudyGreys[3].SetActive(true);
            ((UILabel)pStudyInfo[3].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("statMaxed");
        }
        else
        {
            ((UIButton)pStudyButtons[3].GetComponent(typeof(UIButton))).isEnabled = true;
            pStudyGreys[3].SetActive(false);
            ((UILabel)pStudyInfo[3].GetComponent(typeof(UILabel))).text = RenlaTia.GetString("studyMotivateInfo");
        }
    }

    public virtual void ShowEmployees()
    {
        UnityScript.Lang.Array employees = pCompGameState.pEmployees;
        Employee compEmp = null;
        Employee activeEmp = ((Employee)GameState.pActiveEmployee.GetComponent(typeof(Employee)));
        // i runs from 1 to the card count and fills card i-1. With 6 cards and 4 employees, cards
        // 0–2 show employees 1–3 and cards 3–5 fall to the else branch.
        for (int i = 1; i <= pEmployeeCards.Length; i++)
        {
            if (i < employees.length)
            {
                compEmp = ((Employee)((UnityEngine.GameObject)employees[i]).GetComponent(typeof(Employee)));
                ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetEmployee(((UnityEngine.GameObject)employees[i]));
                // A card is disabled if the active employee's motivate freeze is set, AtDesk
                // returns 0, the employee is the active one, or their ID is already in
                // pMotivatedEmployees.
                if (activeEmp.pMotivateFreeze || compEmp.AtDesk() == 0 || compEmp.pID == GameState.pActiveEmployeeID || RenlaTia.Contains(pCompGameState.pMotivatedEmployees, compEmp.pID) != 0) ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).Disable();
                else ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).Enable();
            }
            else
            {
                // Indexes below pNumDesks show an empty desk and the rest are locked, and both
                // kinds stay disabled. With 5 desks and 4 employees, i=4 is empty and i=5 and 6
                // are locked.
                if (i < ((Office)pCompGameState.pOffice.GetComponent(typeof(Office))).pNumDesks) ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetEmptyEmployee();
                else ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetLockedEmployee();
                ((EmployeeCard)pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).Disable();
            }
        }
    }
}

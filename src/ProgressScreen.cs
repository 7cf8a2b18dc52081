/*
 * Shows a sliding progress panel in one of two modes, chosen by the type string passed to Open: a
 * monthly sales report or a promotion screen. Open fills the labels, posters and meter through
 * SetEndOfMonthMenu or SetEndOfLevelMenu, then starts the matching coroutine. That coroutine
 * slides the panel in, counts figures or fills the meter with iTween, and finally reveals the
 * close button. During those tweens iTween calls UpdateMonthly, UpdateTotal and SetMeter on this
 * object by name. SetGameState must supply the game state before Open, and Close hands input back
 * to window 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Xml.Serialization;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable()]
public class ProgressScreen : MonoBehaviour
{

    public GameObject pGreyPanel;
    /// <summary>
    /// Read for the level, revenue and HUD, and assigned only by SetGameState, so that call must
    /// come before Open.
    /// </summary>
    GameState pCompGameState;

    /// <summary>
    /// Mode stored by Open: "endMonth" selects the monthly report and any other value the promotion
    /// screen. Close branches on it as well.
    /// </summary>
    string pType;

    public GameObject pLabelRevenue;
    public GameObject pLabelTotal;
    public GameObject pMeter;

    public Status pStatus;

    public GameObject pClose;

    public GameObject pTitle;

    public GameObject pLabelLeft;
    public GameObject pLabelRight;

    /// <summary>
    /// Amount still needed for the next promotion, measured before this month's sales are taken
    /// off. SetEndOfMonthMenu sets it and AnimateEndMonth uses it as the start of its second count.
    /// </summary>
    int pTotal;

    public GameObject pRevenueIcon;
    public GameObject pTotalIcon;

    /// <summary>
    /// Matched by index to pPosterXs and pPosterNames. The cross loops run i from 0 to 5, so
    /// pPosterXs needs at least six entries.
    /// </summary>
    public GameObject[] pPosters= new GameObject[6];
    public GameObject[] pPosterXs = new GameObject[6];
    /// <summary>
    /// Sprite shown for poster i once the level has reached i; posters above the level show
    /// pSilhouetteName instead.
    /// </summary>
    string[] pPosterNames = new string[] { "poster_dwight", "poster_heidi", "poster_juan", "poster_tycoon", "poster_girlnerd", "poster_questionmark" };
    string pSilhouetteName = "poster_sillouette";

    bool pAnimationWait;

	public virtual void Start()
	{
    }

    /// <summary>
    /// Single-argument overload that pairs the type with a fresh Status. The cast means a
    /// non-string argument throws InvalidCastException.
    /// </summary>
    public virtual void Open(object type)
    {
        this.Open(new Status(), (string)type);
        Sounds.Slide();
    }

    public virtual void Open(Status status, string type)
    {
        pType = type;
        pStatus = status;

        RenlaTia.ActivateAll(gameObject);

        // Every cross starts hidden; the setup or the end-of-level animation turns on the ones
        // that should show.
        for (int i = 0; i < 6; i++)        
            pPosterXs[i].SetActive(false);

        // The grey backdrop is placed one unit further along z than this panel, so it sits behind
        // it.
        pGreyPanel.SetActive(true);
        float zPos = gameObject.transform.position.z + 1;
        Vector3 tempPosition = pGreyPanel.transform.position;
        pGreyPanel.transform.position = new Vector3(tempPosition.x, tempPosition.y, zPos);

        RenlaTia.ChangeActiveWindow(2, "Main GUI Camera");

        if (pType == "endMonth") {
            SetEndOfMonthMenu();
            StartCoroutine_Auto(AnimateEndMonth());
        } else {
            SetEndOfLevelMenu();
            StartCoroutine_Auto(AnimateEndLevel());
        }
    }

    

    /// <summary>
    /// Monthly sequence: slide in, count this month's sales up from $0, count the remaining amount
    /// down by the same sales, then show the close button. Each count takes 3 s, or 0.5 s when
    /// sales were zero, and each wait matches its tween time so the sounds stop as the count ends.
    /// </summary>
    public virtual IEnumerator AnimateEndMonth()
    {
        ((UILabel)pLabelRevenue.GetComponent(typeof(UILabel))).text= "$0";

        // Resetting to the rest position first makes MoveFrom start 100 units higher and land on
        // the same spot every time.
        gameObject.transform.localPosition = new Vector3(0, 7, gameObject.transform.localPosition.z);
        iTween.MoveFrom(gameObject, new Hash() { { "y", gameObject.transform.position.y + 100 }, { "time", 0.7f } });

        yield return new WaitForSeconds(1);

        float totalTime= 0;
        if (YTBVars.pMonthlyRevenue == 0) totalTime = 0.5f;
        else totalTime = 3.0f;

        // Numbers 1
        Vector3 startingScale = new Vector3();
        // Saved so the icon can be scaled back exactly after its 1.25x pulse.
        startingScale = pRevenueIcon.transform.localScale;
        iTween.ScaleBy(pRevenueIcon, new Hash() { { "x", 1.25f }, { "y", 1.25f }, { "time", 0.1f }, { "easetype", "linear" } });
        Sounds.MoneyChurn();

        // Tweens a value from 0 to the month's revenue and passes each step to UpdateMonthly.
        iTween.ValueTo(gameObject, new Hash() { { "from", 0 }, { "to", YTBVars.pMonthlyRevenue }, { "time", totalTime }, { "easeType", "linear" }, { "onupdate", "UpdateMonthly" }, { "onupdatetarget", gameObject } });
        yield return new WaitForSeconds(totalTime);
        Sounds.StopMoneyChurn();
        Sounds.Ching();
        iTween.ScaleTo(pRevenueIcon, new Hash() { { "scale", startingScale }, { "time", 0.1f }, { "easetype", "linear" } });
        yield return new WaitForSeconds(0.5f);


        startingScale = new Vector3();
        startingScale = pTotalIcon.transform.localScale;
        iTween.ScaleBy(pTotalIcon, new Hash() { { "x", 1.25f }, { "y", 1.25f }, { "time", 0.1f }, { "easetype", "linear" } });
        Sounds.MoneyChurn();

        // Numbers 2
        iTween.ValueTo(gameObject, new Hash() { { "from", pTotal }, { "to", pTotal - YTBVars.pMonthlyRevenue }, { "time", totalTime }, { "easeType", "linear" }, { "onupdate", "UpdateTotal" }, { "onupdatetarget", gameObject } });
        // Waits while the total label counts down by the month's revenue. For example, $3,000
        // becomes $2,000 when the month brought in 1,000, which is what is still needed after this
        // month.
        yield return new WaitForSeconds(totalTime);
        Sounds.StopMoneyChurn();
        Sounds.Ching();
        iTween.ScaleTo(pTotalIcon, new Hash() { { "scale", startingScale }, { "time", 0.1f }, { "easetype", "linear" } });

        yield return new WaitForSeconds(0.75f);

        // Show close button
        pClose.SetActive(true);
        yield break;
    }

    /// <summary>
    /// iTween callback for the total count. Zero gets its own case because the "#,#" format writes
    /// nothing for 0, which would leave a bare "$".
    /// </summary>
    public virtual void UpdateTotal(float updateVal)
    {
        int intVal= UnityBuiltins.parseInt(updateVal);
        if (intVal == 0) ((UILabel)pLabelTotal.GetComponent(typeof(UILabel))).text = "$0";
        else ((UILabel)pLabelTotal.GetComponent(typeof(UILabel))).text = "$" + intVal.ToString("#,#");
    }

    /// <summary>
    /// Same formatting as UpdateTotal, applied to the monthly sales label during the first count.
    /// </summary>
    public virtual void UpdateMonthly(float updateVal)
    {
        int intVal = UnityBuiltins.parseInt(updateVal);
        if (intVal == 0) ((UILabel)pLabelRevenue.GetComponent(typeof(UILabel))).text = "$0";
        else ((UILabel)pLabelRevenue.GetComponent(typeof(UILabel))).text = "$" + intVal.ToString("#,#");
    }

    /// <summary>
    /// Promotion sequence: slide in, fill the meter one segment per second up to the new level
    /// while crossing out one poster per second, then show the close button.
    /// </summary>
    public virtual IEnumerator AnimateEndLevel()
    {
        for (int i = 0; i < 6; i++)        
            pPosterXs[i].SetActive(false);
        

        // Slide in panel
        gameObject.transform.localPosition = new Vector3(0, 7, gameObject.transform.localPosition.z);
        iTween.MoveFrom(gameObject, new Hash() { { "y", gameObject.transform.position.y + 100 }, { "time", 0.7f } });

        yield return new WaitForSeconds(1);

        // Move meter
        int level = pCompGameState.pLevel + 1;
        // Meter fractions at the end of each of the six levels. Segment i runs from the previous
        // fraction, or 0, up to levels[i].
        float[] levels = new float[6];
        levels[0] = 0.16f;
        levels[1] = 0.325f;
        levels[2] = 0.49f;
        levels[3] = 0.665f;
        levels[4] = 0.84f;
        levels[5] = 1.0f;
        float from = new float();

        iTween.ScaleTo(pMeter, new Hash() { { "x", 1.1f }, { "y", 1.1f }, { "time", 0.1f }, { "easetype", "linear" } });

        // Each segment tween starts i seconds in and lasts 1 s, so the segments run back to back.
        // With pLevel 2 the meter goes 0 to 0.16, then to 0.325, then to 0.49, over 3 s.
        for (int i = 0; i < level; i++)
        {
            if (i == 0) from = 0;
            else from = levels[i - 1];
            iTween.ValueTo(gameObject, new Hash() { { "from", from }, { "to", levels[i] }, { "time", 1 }, { "delay", i }, { "easeType", "linear" }, { "onupdate", "SetMeter" }, { "onupdatetarget", gameObject } });
        }
        Sounds.Meter();

        // There is one 1 s wait per segment, so cross i appears as segment i finishes. This
        // includes the poster at the current level, which the monthly setup leaves uncrossed.
        for (int i = 0; i < level; i++) {
            yield return new WaitForSeconds(1);
            pPosterXs[i].SetActive(true);
            Sounds.PromotionX();
            // Scaling from double size makes the cross shrink onto the poster; both punches wait
            // 0.25 s until it has landed.
            iTween.ScaleFrom(pPosterXs[i], new Hash() { { "x", pPosterXs[i].transform.localScale.x * 2 }, { "y", pPosterXs[i].transform.localScale.y * 2 }, { "time", 0.25f }, { "easetype", "linear" } });

            iTween.PunchScale(pPosters[i], new Hash() { { "amount", new Vector3(10, 10, 0) }, { "delay", 0.25f }, { "time", 0.3f } });
            iTween.PunchScale(pPosterXs[i], new Hash() { { "amount", new Vector3(10, 10, 0) }, { "delay", 0.25f }, { "time", 0.3f } });
        }

        Sounds.StopMeter();


        yield return new WaitForSeconds(0.3f);
        // Returns the meter to normal size after the 1.1x enlargement made before filling.
        iTween.ScaleTo(pMeter, new Hash() { { "x", 1.0f }, { "y", 1.0f }, { "time", 0.1f }, { "easetype", "linear" } });

        yield return new WaitForSeconds(0.75f);

        // Show close button
        pClose.SetActive(true);

        yield break;
    }
    

    


    /// <summary>
    /// Fills the monthly report: the title with the HUD's month and year, the side labels, the
    /// poster states, the meter and the starting figures. SetEndOfLevelMenu reuses it and then
    /// overrides the parts that differ.
    /// </summary>
    public virtual void SetEndOfMonthMenu()
    {
        HUD hud = (HUD)pCompGameState.pHUD.GetComponent(typeof(HUD));

        // Kept hidden until the animation finishes, so the panel cannot be closed mid-sequence.
        pClose.SetActive(false);

        UpdateMeter();

        ((UILabel)pTitle.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("salesReport") +" - " + RenlaTia.GetString(YTBVars.pMonths[hud.pMonth]+"Full") + ", " + RenlaTia.GetString("year") + " " + hud.pYear.ToString();

        if (pLabelLeft != null)  ((UILabel)pLabelLeft.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("salesThisMonth");
        if (pLabelRight != null) ((UILabel)pLabelRight.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("toNextPromotion");

       int revenueLevel;
        revenueLevel = 0;
        // Sums pRevenueLevels[0] through pRevenueLevels[pLevel + 1] to get the cumulative revenue
        // that reaches the next promotion.
        for (int i = 0; i <= pCompGameState.pLevel + 1; i++)
        {
            revenueLevel += YTBVars.pRevenueLevels[i];
        }

        GameObject poster = null;
        for (int i = 0; i < pPosters.Length; i++)
        {
            poster = pPosters[i];
            pPosterXs[i].SetActive(false);

            // Posters up to the current level show their character, and those below it also get a
            // cross. With pLevel 2, posters 0 to 2 show characters, 0 and 1 are crossed, and 3 to
            // 5 are silhouettes.
            if (pCompGameState.pLevel >= i)
            {
                ((UISprite)poster.GetComponent(typeof(UISprite))).spriteName = pPosterNames[i];
                if (pCompGameState.pLevel > i) pPosterXs[i].SetActive(true);
            }
            else ((UISprite)poster.GetComponent(typeof(UISprite))).spriteName = pSilhouetteName;

            ((UISprite)poster.GetComponent(typeof(UISprite))).MakePixelPerfect();
        }


        if (pLabelRevenue != null)
        {
            if (YTBVars.pMonthlyRevenue == 0) ((UILabel)pLabelRevenue.GetComponent(typeof(UILabel))).text= "$0";
            else ((UILabel)pLabelRevenue.GetComponent(typeof(UILabel))).text= "$" + YTBVars.pMonthlyRevenue.ToString("#,#");

            // Equals target minus revenue to date plus this month's revenue: a target of 5,000,
            // revenue of 3,000 and a month of 1,000 give 3,000. pTotal only changes when
            // pLabelRevenue is assigned.
            pTotal = revenueLevel - pCompGameState.pRevenue + YTBVars.pMonthlyRevenue;
        }

        if (pLabelTotal != null) ((UILabel)pLabelTotal.GetComponent(typeof(UILabel))).text ="$" + pTotal.ToString("#,#");

    }

    /// <summary>
    /// Builds the monthly layout first for the posters and meter, then replaces the title, labels
    /// and figures for the promotion screen.
    /// </summary>
    public virtual void SetEndOfLevelMenu()
    {
        SetEndOfMonthMenu();

        ((UILabel)pTitle.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("newPromotion");

        if (pLabelLeft != null) ((UILabel)pLabelLeft.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("salesToDate");
        if (pLabelRight != null) ((UILabel)pLabelRight.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("toNextPromotion");

        if (pLabelRevenue != null) {
            if (pCompGameState.pRevenue == 0) ((UILabel)pLabelRevenue.GetComponent(typeof(UILabel))).text = "$0";
            else ((UILabel)pLabelRevenue.GetComponent(typeof(UILabel))).text = "$" + pCompGameState.pRevenue.ToString("#,#");
        }

        // The slider starts at 0 so AnimateEndLevel fills the meter from empty.
        if (pLabelTotal != null) ((UILabel)pLabelTotal.GetComponent(typeof(UILabel))).text="$0";
        ((UISlider)pMeter.GetComponent(typeof(UISlider))).sliderValue = 0;
    }

    /// <summary>
    /// Sets the meter from current revenue. The value is the start of the current level's segment
    /// plus the revenue above the current threshold divided by the next threshold, scaled to one
    /// sixth of the meter.
    /// </summary>
    public virtual void UpdateMeter()
    {
        float startLevel = 0;
        float endLevel = 0;
        float diffLevel = 0;

        int tempRevenue;
        tempRevenue = pCompGameState.pRevenue;
        // Leaves tempRevenue as the revenue above the cumulative sum of pRevenueLevels[0] through
        // pRevenueLevels[pLevel].
        for (int i = 0; i <= pCompGameState.pLevel; i++)
        {
            tempRevenue -= YTBVars.pRevenueLevels[i];
        }

        float percentage;
        percentage = new float();
        float[] levels= new float[] { 0, 0.16f, 0.325f, 0.49f, 0.665f, 0.84f, 1.0f};

        startLevel = YTBVars.pRevenueLevels[pCompGameState.pLevel];
        endLevel = YTBVars.pRevenueLevels[pCompGameState.pLevel + 1];

        diffLevel = endLevel - startLevel;

        // Example: pLevel 1, pRevenueLevels starting 0, 1000, 2000 and revenue 2,000 give
        // tempRevenue 1,000 and 0.16 + (1000 / 2000) / 6 ≈ 0.243. endLevel is a float, so the
        // division is not integer division.
        percentage = levels[pCompGameState.pLevel] + ((tempRevenue/endLevel)/6);

        print(pCompGameState.pRevenue);
        print(levels[pCompGameState.pLevel]+" + " +" (("+ tempRevenue + "/"+diffLevel+") / 6)");

        SetMeter(percentage);

    }

    /// <summary>
    /// Target of the iTween onupdate callbacks in AnimateEndLevel and also called by UpdateMeter;
    /// it writes straight to the slider.
    /// </summary>
    public virtual void SetMeter(float meterValue)
    {
        ((UISlider)pMeter.GetComponent(typeof(UISlider)))  .sliderValue = meterValue;
    }



    /// <summary>
    /// Must run before Open, since pCompGameState is assigned nowhere else in this class and both
    /// menu setups dereference it.
    /// </summary>
    public virtual void SetGameState(GameState compGameState)
    {
        pCompGameState = compGameState;
    }

    /// <summary>
    /// Counts a label up one unit per step, from the number it shows to endValue, aiming to finish
    /// in about three seconds. "$" and "," are stripped from both values before Convert.ToInt32, so
    /// any other non-numeric text throws FormatException. A label already at or above endValue is
    /// left unchanged.
    /// </summary>
    public virtual IEnumerator AnimateDigits(GameObject label, string endValue)
    {
        string currentValue;
        string tempString;
        

        int currentNumber;
        int endNumber;
        int startNumber = 0;

        endValue = endValue.Replace("$", "");
        endValue = endValue.Replace(",", "");

        endNumber = Convert.ToInt32(endValue);

        currentValue = ((UILabel)label.GetComponent(typeof(UILabel))).text;
        tempString = currentValue.Replace("$", "");
        tempString = tempString.Replace(",", "");
        currentNumber = Convert.ToInt32(tempString);
        startNumber = currentNumber;

        int step = 0;
        float speedMod = 1;
        float timeTotal = 3.0f;
        int timeScale;
        float timeStep;
        float timeDistribution;
        float realTimeTotal= 0;
        float timeToWait =0;

        timeScale = 4;
        timeStep = 1 / timeScale;
        timeDistribution = (float)1 / (float)(currentNumber.ToString().Length);
        step = 1;
        speedMod = 0.03f;

        int lastGreenDigit = -1;

        int counter = 0;

        // The loop stops once the label shows the end value.
        while (currentNumber < endNumber)
        {
            // Animation updates
            counter++;
            currentNumber += step;
            // N0 with the invariant culture inserts comma group separators, so 12345 becomes
            // "12,345".
            currentValue = currentNumber.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
            ((UILabel)label.GetComponent(typeof(UILabel))).text = "$" + currentValue;

            
            yield return new WaitForSeconds(speedMod);

            // Check if we can speed up the animation
            realTimeTotal += speedMod;

            if (realTimeTotal > timeDistribution) timeScale += 1;
            timeDistribution = ((currentNumber - startNumber) * timeStep) / (endNumber-startNumber);

            timeToWait = timeTotal  - realTimeTotal ;
            // Spreads the time that is left over the units that are left, so the count aims to
            // finish near timeTotal. When the two numbers meet, the loop ends before this wait is used.
            speedMod = ((timeToWait  / (endNumber - currentNumber)));
            // (timeTotal - realTimeTotal) / (endNumber - currentNumber)
            //      = average time per digit left

            if (counter == 50)
            {
                // Every 50 steps this logs the elapsed time, the time left and the units left.
                print(realTimeTotal);
                print((timeTotal - realTimeTotal));
                print((endNumber - currentNumber));
                counter = 0;
            }
            
        }

        yield break;
    }



    /// <summary>
    /// Returns the panel to its rest position and hides it, handing input back to window 1.
    /// </summary>
    public virtual void Close()
    {
        Sounds.Click();
        gameObject.transform.localPosition = new Vector3(0, 7, gameObject.transform.localPosition.z);

        // Only the monthly report advances intStatus on the Status given to Open and hides the
        // grey panel; the promotion branch leaves the grey panel active.
        if (pType == "endMonth")
        {
            RenlaTia.ChangeActiveWindow(1, "Main GUI Camera");
            pStatus.intStatus = pStatus.intStatus + 1;
            pGreyPanel.SetActive(false);
        }
        else
        {
            RenlaTia.ChangeActiveWindow(1, "Main GUI Camera");
        }

        gameObject.SetActive(false);
    }
}

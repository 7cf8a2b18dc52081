/*
 * Holds shared game state and lookup tables as static fields, read and written without an
 * instance. RevenueGoal turns a level index into a running revenue total from pRevenueLevels.
 * SaveSettings and LoadSettings move the three on/off settings to and from ES2 storage under
 * matching tags.
 */
using System;
using UnityEngine;

[Serializable]
public class YTBVars : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public static int MAINMENUSTATE = 1;

    [NonSerialized]
    public static int MAINMENUOPTIONS = 2;

    [NonSerialized]
    public static string[] pFaceStrings = new string[] { "00 Main Female", "01 Main Male", "02 Woman in Suit", "03 Texas Tycoon", "04 Sweater and Jeans", "05 Suave Man", "06 Business Woman", "07 Woman Glasses", "08 Mailman", "09 Jeans and Button Up", "10 Heidi", "11 Girl Nerd", "12 Dr Bane", "13 Computer Nerd", "14 Dwight", "15 Cadence", "16 Salesman 1", "18 Fat Boss", "Silhouette" };

    [NonSerialized]
    public static int[] pRevenueLevels = new int[] { 0, 20000, 300000, 1000000, 2500000, 5000000, 10000000, 98394587 };

    [NonSerialized]
    public static int[] pBossList = new int[] { 14, 10, 5, 3, 11, 8 };

    /// <summary>
    /// The leading empty entry lets month numbers 1 to 12 index their abbreviation directly, e.g.
    /// pMonths[3] is "mar".
    /// </summary>
    [NonSerialized]
    public static string[] pMonths = new string[] { string.Empty, "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };

    [NonSerialized]
    public static int[] pProfitLevels = new int[] { 0, 0, 5000, 7500, 10000, 12500, 15000, 17500, 20000, 22500, 25000 };

    [NonSerialized]
    public static bool pLevelIntro;

    [NonSerialized]
    public static int pMonthlyRevenue;

    [NonSerialized]
    public static Tutorial pTutorial;

    [NonSerialized]
    public static int pNoticeAngry;

    [NonSerialized]
    public static int pNoticeStudy;

    [NonSerialized]
    public static int pNoticeSell;

    [NonSerialized]
    public static int pTutorial1Complete;

    [NonSerialized]
    public static int pTutorial2Complete;

    [NonSerialized]
    public static string pBossBonus;

    [NonSerialized]
    public static bool pFullScreen;

    [NonSerialized]
    public static bool pMusic;

    [NonSerialized]
    public static bool pSFX;

    [NonSerialized]
    public static float pSFXVolume = 0.75f;

    [NonSerialized]
    public static float pMusicVolume = 1f;

    [NonSerialized]
    public static bool pSplashShown;

    public YTBVars()
    {
    }

    /// <summary>
    /// Sums entries 0 through level inclusive. Level 2 gives 0 + 20000 + 300000 = 320000. A
    /// negative level skips the loop and returns 0. A level above 7 indexes past the eight-entry
    /// array and throws. The total of all eight entries, 117214587, fits in an int.
    /// </summary>
    public static int RevenueGoal(int level)
    {
        int goal = 0;

        for (int i = 0; i <= level; i++)
        {
            goal += YTBVars.pRevenueLevels[i];
        }

        return goal;
    }

    /// <summary>
    /// Only the three bool flags are written; pSFXVolume and pMusicVolume are not saved. Each tag
    /// string must match the one LoadSettings reads.
    /// </summary>
    public static void SaveSettings()
    {
        ES2.Save<bool>(YTBVars.pFullScreen, "settings?tag=fullScreen");
        ES2.Save<bool>(YTBVars.pMusic, "settings?tag=music");
        ES2.Save<bool>(YTBVars.pSFX, "settings?tag=sfx");
    }

    /// <summary>
    /// Overwrites the static flags directly, so any values set before this call are replaced by the
    /// stored ones.
    /// </summary>
    public static void LoadSettings()
    {
        YTBVars.pFullScreen = ES2.Load<bool>("settings?tag=fullScreen");
        YTBVars.pMusic = ES2.Load<bool>("settings?tag=music");
        YTBVars.pSFX = ES2.Load<bool>("settings?tag=sfx");
    }
}

/*
 * Drives the main menu. Start loads the XML data tables, then either opens profile creation on a
 * first run (writing default settings) or fills the profile picker from saved data. Profiles are
 * stored through ES2: a "data" file holds the active id and the list of ids, and each name sits in
 * its own "profile<id>" file. Several handlers do nothing while the splash sprite is active, and
 * Update lets a mouse release dismiss it. Message boxes call back into this object by method name,
 * which is how StartCreateProfile and DeleteProfile get invoked from dialogs.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

using System;
using Boo.Lang.Runtime;

[Serializable]
public class MainMenuState : MonoBehaviour
{
    /// <summary>
    /// True while the profile drop-down is shown. DropDownClick flips it, and every path that hides
    /// the drop-down clears it.
    /// </summary>
    private bool pDropDownOpen;
    public GameObject pSaveManager;
    /// <summary>
    /// Set by ShowDeleteDialogue and read by DeleteProfile. The yes button calls DeleteProfile by
    /// name with no argument, so the id has to wait here.
    /// </summary>
    private int pProfileToDelete;
    /// <summary>
    /// Cached in Start, together with pCompUIEnterNameInput, from the objects assigned in the
    /// inspector.
    /// </summary>
    private SaveManager pCompSaveManager;
    public GameObject pUICamera;
    public GameObject pDropDownPanel;
    public GameObject pEnterNamePanel;
    public GameObject pMainPanel;
    public GameObject pUIEnterNameInput;
    private UIInput pCompUIEnterNameInput;
    public GameObject pEnterNameLabel;
    public GameObject pPlayButtonLabel;
    public GameObject pMessageBox;
    public GameObject pGreyPanel;
    public GameObject pLoadingPanel;
    public GameObject pSplash;
    public GameObject pWhite;
    public GameObject pActiveNameLabel;
    /// <summary>
    /// SetProfileNames fills exactly these three slots, so each index must hold a NameButton.
    /// </summary>
    public GameObject[] pNameButtons = new GameObject[3];
    public GameObject pOptionsMenu;
    public GameObject pCreditsMenu;

    public virtual IEnumerator Start()
    {
        // The string table loads first so that later RenlaTia.GetString calls for dialogs and buttons
        // can find their text.
        RenlaTia.XMLToData("strings", "strings");
        RenlaTia.XMLToData("opportunities", "opportunities");
        RenlaTia.XMLToData("products", "products");
        RenlaTia.XMLToData("employees", "employees");
        // Window id 1 is the menu itself. Credits (4) and Options (5) save the current id and
        // restore it when they close.
        JVars.pActiveWindow = 1;
        pCompSaveManager = (SaveManager)pSaveManager.GetComponent(typeof(SaveManager));
        pCompUIEnterNameInput = (UIInput)pUIEnterNameInput.GetComponent(typeof(UIInput));
        // On a first run the defaults are saved before LoadSettings below, so that load reads them
        // back.
        if (pCompSaveManager.pFirstRun)
        {
            StartCreateProfile();
            YTBVars.pFullScreen = true;
            YTBVars.pMusic = true;
            YTBVars.pSFX = true;
            YTBVars.SaveSettings();
            Screen.fullScreen = true;
        }
        else
        {
            SetProfileNames();
            ShowNormalUI();
        }
        YTBVars.LoadSettings();
        // Pushes the loaded flags to the audio categories and the screen mode.
        StartCoroutine(this.ApplySettings());
        StartCoroutine(this.ShowSplashOnlyGF());

        yield return null;

        // Music waits until the splash is hidden, either by the end of its sequence or by a click
        // handled in Update.
        while (pSplash.activeSelf)
            yield return null;
        AudioController.PlayMusic("Main Menu");
    }

    public virtual IEnumerator ShowSplash()
    {
        string splash1 = "PellaRa";
        string splash2 = "LorviVia";
        // Once YTBVars.pSplashShown is set, by either splash coroutine or by a click, later calls
        // skip the sequence entirely.
        if (YTBVars.pSplashShown)
            yield break;
        pWhite.SetActive(true);
        pSplash.SetActive(true);
        ((UISprite)pSplash.GetComponent(typeof(UISprite))).spriteName = splash1;
        yield return new WaitForSeconds(2);
        // The white overlay fades to alpha 0 over 0.5 s to reveal the sprite, and fading it back
        // to 1 hides the sprite swap.
        TweenAlpha.Begin(pWhite, 0.5f, 0);
        yield return new WaitForSeconds(2.5f);
        TweenAlpha.Begin(pWhite, 0.5f, 1);
        yield return new WaitForSeconds(0.5f);
        ((UISprite)pSplash.GetComponent(typeof(UISprite))).spriteName = splash2;
        TweenAlpha.Begin(pWhite, 0.5f, 0);
        yield return new WaitForSeconds(2.5f);
        TweenAlpha.Begin(pWhite, 0.5f, 1);
        yield return new WaitForSeconds(0.5f);
        pSplash.SetActive(false);
        TweenAlpha.Begin(pWhite, 0.5f, 0);
        YTBVars.pSplashShown = true;
    }

    /// <summary>
    /// Runs the same sequence as ShowSplash but shows only the second sprite, held longer: 2 s,
    /// then a 3.5 s wait that contains the 0.5 s reveal, then 0.5 s to cover it again, about 6 s in
    /// all.
    /// </summary>
    public virtual IEnumerator ShowSplashOnlyGF()
    {
        string splash2 = "LorviVia";
        if (YTBVars.pSplashShown)
            yield break;
        pWhite.SetActive(true);
        pSplash.SetActive(true);
        ((UISprite)pSplash.GetComponent(typeof(UISprite))).spriteName = splash2;
        yield return new WaitForSeconds(2);
        TweenAlpha.Begin(pWhite, 0.5f, 0);
        yield return new WaitForSeconds(3.5f);
        TweenAlpha.Begin(pWhite, 0.5f, 1);
        yield return new WaitForSeconds(0.5f);
        pSplash.SetActive(false);
        // With the splash hidden, the overlay fades out once more to uncover the menu.
        TweenAlpha.Begin(pWhite, 0.5f, 0);
        YTBVars.pSplashShown = true;
    }

    public virtual void QuitGame()
    {
        Application.Quit();
    }

    public virtual IEnumerator ApplySettings()
    {
        // A disabled category is set to volume 0, so enabling it again only has to restore the
        // stored volume. Options toggles audio the same way.
        if (!YTBVars.pSFX)
            AudioController.SetCategoryVolume("SFX", 0);
        else
            AudioController.SetCategoryVolume("SFX", YTBVars.pSFXVolume);
        if (!YTBVars.pMusic)
            AudioController.SetCategoryVolume("Music", 0);
        else
            AudioController.SetCategoryVolume("Music", YTBVars.pMusicVolume);
        Screen.fullScreen = YTBVars.pFullScreen;
        yield return null;
    }

    public virtual void OpenOptionsMenu()
    {
        if (pSplash.activeSelf)
            return;
        Sounds.Click();
        pOptionsMenu.SetActive(true);
        ((Options)pOptionsMenu.GetComponent(typeof(Options))).Open();
    }

    public virtual void OpenCreditsMenu()
    {
        if (pSplash.activeSelf)
            return;
        Sounds.Click();
        pCreditsMenu.SetActive(true);
        ((Credits)pCreditsMenu.GetComponent(typeof(Credits))).Open();
    }

    /// <summary>
    /// Ignored while the splash shows. Otherwise it slides the loading panel in from y 1024 over 1
    /// s and waits 1.3 s, so the tween has finished before the GameState scene loads.
    /// </summary>
    public virtual IEnumerator Play()
    {
        if (pSplash.activeSelf)
            yield break;
        Sounds.Click();
        RenlaTia.ActivateAll(pLoadingPanel);
        iTween.MoveFrom(pLoadingPanel, new Hash { { "y", 1024 }, { "time", 1 }, { "easeType", "easeOutQuint" } });
        AudioController.StopAll(1);
        yield return new WaitForSeconds(1.3f);
        Application.LoadLevel("GameState");
    }

    /// <summary>
    /// Returns to the main panel with the drop-down and name entry closed. The grey panel is left
    /// as it is, and CreateProfile hides it itself.
    /// </summary>
    public virtual void ShowNormalUI()
    {
        pDropDownPanel.SetActive(false);
        pEnterNamePanel.SetActive(false);
        RenlaTia.ActivateAll(pMainPanel);
        pDropDownOpen = false;
    }

    /// <summary>
    /// Also the close target of the blank-name and duplicate-name dialogs, so the player comes back
    /// to name entry.
    /// </summary>
    public virtual void StartCreateProfile()
    {
        if (pSplash.activeSelf)
            return;
        pDropDownPanel.SetActive(false);
        RenlaTia.ActivateAll(pEnterNamePanel);
        pMainPanel.SetActive(false);
        pDropDownOpen = false;
        RenlaTia.ActivateAll(pGreyPanel);
        var position = pGreyPanel.transform.localPosition;
        // The grey panel goes one unit beyond the entry panel in z.
        position.z = pEnterNamePanel.transform.localPosition.z + 1;

        pGreyPanel.transform.localPosition = position;
    }

    /// <summary>
    /// Closes the drop-down and shows the Play label again, which DropDownClick had hidden.
    /// </summary>
    public virtual void SwitchActiveProfile(int id)
    {
        pCompSaveManager.SwitchActiveProfile(id);
        SetProfileNames();
        pDropDownPanel.SetActive(false);
        pDropDownOpen = false;
        RenlaTia.ActivateAll(pPlayButtonLabel);
    }

    public virtual void SetProfileNames()
    {
        // Uses the same ES2 keys as SaveManager's data: tag activeProfile and tag profiles in the
        // "data" file.
        int activeID = ES2.Load< int > ("data?tag=activeProfile");
        int[] profiles = ES2.LoadArray< int > ("data?tag=profiles");
        ((UILabel)pActiveNameLabel.GetComponent(typeof(UILabel))).text = ES2.Load< string > ("profile" + activeID + "?tag=name");
        // Fills the buttons with every profile except the active one, in stored order, and gives
        // the rest -1 ("create"). With profiles [5,7,9] and active 7, slot 0 gets 5, slot 1 swaps
        // to [5,9,7] and gets 9, and slot 2 meets 7 at the end and gets -1. With profiles [7] all
        // three slots get -1.
        for (int i = 0; i < 3; i++)
            if (i < profiles.Length && profiles[i] != activeID)
                ((NameButton)pNameButtons[i].GetComponent(typeof(NameButton))).SetProfile(profiles[i]);
            else if(i < profiles.Length && profiles[i] == activeID)
                if (profiles.Length > i+1)
                {
                    // The swap pushes the active id one slot later so the next pass meets it
                    // again. It changes only this local array.
                    profiles[i] = profiles[i+1];
                    profiles[i+1] = activeID;
                    ((NameButton)pNameButtons[i].GetComponent(typeof(NameButton))).SetProfile(profiles[i]);
                }
                else
                    ((NameButton)pNameButtons[i].GetComponent(typeof(NameButton))).SetProfile(-1);
            else
                ((NameButton)pNameButtons[i].GetComponent(typeof(NameButton))).SetProfile(-1);
    }

    public virtual void DropDownClick()
    {
        if (pSplash.activeSelf)
            return;
        Sounds.Click();
        if (!pDropDownOpen)
        {
            RenlaTia.ActivateAll(pDropDownPanel);
            pPlayButtonLabel.SetActive(false);
        }
        else
        {
            pDropDownPanel.SetActive(false);
            RenlaTia.ActivateAll(pPlayButtonLabel);
        }
        // The names are reloaded on every toggle, so they reflect profiles created or deleted
        // since the last open.
        SetProfileNames();
        pDropDownOpen = !pDropDownOpen;
    }

    public virtual void CreateProfile()
    {
        var profileName = ((UILabel)pEnterNameLabel.GetComponent(typeof(UILabel))).text;
        // -1 means blank, 1 means the name already exists, and 0 means it can be created.
        var duplicateStatus = CheckDuplicateProfileName(profileName);
        var msgBox = (MessageBox)pMessageBox.GetComponent(typeof(MessageBox));
        Sounds.Click();
        if (duplicateStatus == -1)
        {
            msgBox.AddMessage(new Hash {
                { "title", RenlaTia.GetString("notice") },
                { "message", RenlaTia.GetString("cantLeaveBlank") },
                { "button1Text", RenlaTia.GetString("close") },
                { "button1Target", gameObject },
                { "button1Function", "StartCreateProfile" }
            });
            msgBox.Open();
        }
        else if (duplicateStatus == 1)
        {
            msgBox.AddMessage(new Hash {
                { "title", RenlaTia.GetString("notice") },
                { "message", RenlaTia.GetString("duplicateEmployeeName") },
                { "button1Text", RenlaTia.GetString("close") },
                { "button1Target", gameObject },
                { "button1Function", "StartCreateProfile" }
            });
            msgBox.Open();
        }
        else
        {
            // On success the entry label is cleared so the next profile starts from an empty
            // field.
            pGreyPanel.SetActive(false);
            pCompSaveManager.CreateProfile(profileName);
            SetProfileNames();
            ShowNormalUI();
            ((UILabel)pEnterNameLabel.GetComponent(typeof(UILabel))).text = string.Empty;
        }
    }

    public virtual int CheckDuplicateProfileName(object name)
    {
        string n = null;
        int[] profiles = ES2.LoadArray< int > ("data?tag=profiles");
        // The blank check runs before any stored name is compared, so an empty name reports -1
        // even when no profiles exist.
        if (RuntimeServices.EqualityOperator(name, string.Empty))
            return -1;
        foreach (int profile in profiles)
        {
            n = ES2.Load< string > ("profile" + profile + "?tag=name");
            // The first stored profile whose name equals the given one ends the search with 1.
            if (RuntimeServices.EqualityOperator(n, name))
                return 1;
        }
        return 0;
    }

    public virtual void ShowDeleteDialogue(int profileID, string profileName)
    {
        print("showDeleteDialogue");
        // The yes button calls DeleteProfile, and the cancel button gets "none" as its function.
        pProfileToDelete = profileID;
        ((MessageBox)pMessageBox.GetComponent(typeof(MessageBox))).AddMessage(new Hash {
            { "title", RenlaTia.GetString("areYouSure") },
            { "message", RenlaTia.GetString("sureDeleteProfile") },
            { "button1Text", RenlaTia.GetString("yes") },
            { "button1Target", gameObject },
            { "button1Function", "DeleteProfile" },
            { "button2Text", RenlaTia.GetString("cancel") },
            { "button2Function", "none" }
        });
        ((MessageBox)pMessageBox.GetComponent(typeof(MessageBox))).Open();
    }

    public virtual void DeleteProfile()
    {
        pCompSaveManager.DeleteProfile(pProfileToDelete);
        SetProfileNames();
        ShowNormalUI();
    }

    public virtual void Update()
    {
        // Keeps keyboard focus in the name field for as long as the entry panel is visible.
        if (pUIEnterNameInput.activeSelf)
            pCompUIEnterNameInput.selected = true;
        // Ctrl+A toggles the screen mode directly and does not change YTBVars.pFullScreen.
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            if (Input.GetKeyDown(KeyCode.A))
                Screen.fullScreen = !Screen.fullScreen;
        // A click skips the splash and sets the shown flag, which also releases Start's wait for
        // music.
        if (Input.GetMouseButtonUp(0) && pSplash.activeSelf)
        {
            pSplash.SetActive(false);
            pWhite.SetActive(false);
            YTBVars.pSplashShown = true;
        }
    }

    public virtual void Main()
    {
    }
}

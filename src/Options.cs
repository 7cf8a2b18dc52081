/*
 * Options window. Open copies the saved YTBVars flags into three checkboxes, and each toggle takes
 * effect at once. The checkbox states reach YTBVars only through SaveSettings, which Close and
 * both quit handlers call. Like Credits, it records the current window id, switches to window 5,
 * places a grey panel one z unit beyond itself, and restores the id on Close.
 */
using UnityEngine;

[System.Serializable]
public class Options : MonoBehaviour
{
    public GameObject pFullScreenBox;
    public GameObject pSFXBox;
    public GameObject pMusicBox;
    public GameObject pGreyPanel;
    private int pPreviousWindow;

    public virtual void Open()
    {
        RenlaTia.ActivateAll(gameObject);
        ((UICheckbox)pFullScreenBox.GetComponent(typeof(UICheckbox))).isChecked = YTBVars.pFullScreen;
        ((UICheckbox)pMusicBox.GetComponent(typeof(UICheckbox))).isChecked = YTBVars.pMusic;
        ((UICheckbox)pSFXBox.GetComponent(typeof(UICheckbox))).isChecked = YTBVars.pSFX;
        pPreviousWindow = JVars.pActiveWindow;
        // pPreviousWindow must be recorded before this switch so Close can return to it.
        RenlaTia.ChangeActiveWindow(5, "Main GUI Camera");
        RenlaTia.ActivateAll(pGreyPanel);
        var z = gameObject.transform.position.z + 1;
        var position = pGreyPanel.transform.position;
        position.z = z;

        pGreyPanel.transform.position = position;
    }

    public virtual void SwitchFullScreen()
    {
        Sounds.Click();
        // Only the screen changes here. YTBVars.pFullScreen follows when SaveSettings runs.
        Screen.fullScreen = ((UICheckbox)pFullScreenBox.GetComponent(typeof(UICheckbox))).isChecked;
    }

    public virtual void SwitchMusic()
    {
        Sounds.Click();
        // Unticking sets the volume to 0, and ticking restores YTBVars.pMusicVolume. SwitchSFX
        // does the same for SFX.
        if (!((UICheckbox)pMusicBox.GetComponent(typeof(UICheckbox))).isChecked)
            AudioController.SetCategoryVolume("Music", 0);
        else
            AudioController.SetCategoryVolume("Music", YTBVars.pMusicVolume);
    }

    public virtual void SwitchSFX()
    {
        Sounds.Click();
        if (!((UICheckbox)pSFXBox.GetComponent(typeof(UICheckbox))).isChecked)
            AudioController.SetCategoryVolume("SFX", 0);
        else
            AudioController.SetCategoryVolume("SFX", YTBVars.pSFXVolume);
    }

    public virtual void Close()
    {
        Sounds.Click();
        SaveSettings();
        RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
        pGreyPanel.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies the current checkbox states into YTBVars and persists them through
    /// YTBVars.SaveSettings.
    /// </summary>
    public virtual void SaveSettings()
    {
        YTBVars.pFullScreen = ((UICheckbox)pFullScreenBox.GetComponent(typeof(UICheckbox))).isChecked;
        YTBVars.pMusic = ((UICheckbox)pMusicBox.GetComponent(typeof(UICheckbox))).isChecked;
        YTBVars.pSFX = ((UICheckbox)pSFXBox.GetComponent(typeof(UICheckbox))).isChecked;
        YTBVars.SaveSettings();
    }

    public virtual void QuitToMain()
    {
        // Settings and the game are saved before ExitToMain runs. GameObject.Find only finds
        // active objects, so an active object named GameState must exist.
        SaveSettings();
        ((GameState)GameObject.Find("GameState").GetComponent(typeof(GameState))).SaveGame();
        Sounds.Click();
        pGreyPanel.SetActive(false);
        ((GameState)GameObject.Find("GameState").GetComponent(typeof(GameState))).ExitToMain();
    }

    public virtual void QuitGame()
    {
        // Settings are saved first, since Application.Quit ends the program.
        SaveSettings();
        Application.Quit();
    }

    public virtual void Main()
    {
    }
}

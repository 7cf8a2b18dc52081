/*
 * One entry in the profile drop-down. SetProfile binds it either to a saved profile id or, with
 * -1, to a create-profile slot, and the click and delete handlers forward to MainMenuState using
 * that id.
 */
using UnityEngine;

[System.Serializable]
public class NameButton : MonoBehaviour
{
    public int pProfileID;
    public string pProfileName;
    public GameObject pLabel;
    public GameObject pMainMenuState;
    public GameObject pDeleteButton;

    public virtual void SetProfile(int id)
    {
        pProfileID = id;
        // A -1 slot shows the localized "createProfile" text and hides its delete button, so it
        // cannot be deleted.
        if (pProfileID == -1)
        {
            ((UILabel)pLabel.GetComponent(typeof(UILabel))).text = RenlaTia.GetString("createProfile");
            pDeleteButton.SetActive(false);
        }
        else
        {
            // Reads the name from the same "profile<id>" ES2 file that MainMenuState uses. The
            // name is cached for Delete.
            pProfileName = ES2.Load< string > ("profile" + pProfileID + "?tag=name");
            ((UILabel)pLabel.GetComponent(typeof(UILabel))).text = pProfileName;
            pDeleteButton.SetActive(true);
        }
    }

    public virtual void Clicked()
    {
        var state = (MainMenuState)pMainMenuState.GetComponent(typeof(MainMenuState));
        Sounds.Click();
        // A create slot opens name entry, and a real profile becomes the active one.
        if (pProfileID == -1)
            state.StartCreateProfile();
        else
            state.SwitchActiveProfile(pProfileID);
    }

    public virtual void Delete()
    {
        var state = (MainMenuState)pMainMenuState.GetComponent(typeof(MainMenuState));
        state.ShowDeleteDialogue(pProfileID, pProfileName);
    }

    public virtual void Main()
    {
    }
}

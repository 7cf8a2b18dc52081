/*
 * Keeps player profiles in ES2 storage. Shared records live under "data" tags, and each profile's
 * records live under "profile" plus its ID. Start detects a first run and writes the base records.
 * CreateProfile takes the next ID from profileCount, adds it to the saved list, makes it active
 * and seeds that profile's defaults. The per-profile save methods build their keys from
 * pActiveProfile, so it must be set before they run.
 */
using System.Collections;
using UnityEngine;
[System.Serializable]
public class SaveManager : MonoBehaviour
{
    public string pMainFolder = "YoureTheBoss";
    public int maxProfiles = 4;
    /// <summary>
    /// Holds profile IDs as ints and is written back to "data?tag=profiles" after each change.
    /// </summary>
    public UnityScript.Lang.Array pProfiles = new UnityScript.Lang.Array();//list of all data profiles
    public int pActiveProfile;//current profile being used
    public bool pFirstRun;//if this is the first time playing or not

    public virtual void  Awake()
    {
        // Keeps this manager alive across scene loads so profile state persists.
        Object.DontDestroyOnLoad(gameObject);
    }

    public virtual void  Start()
    {
        //way of checking if any profiles have been saved or not
        //player preferences doesn't work properly on android
        if (ES2.Exists("data"))
        {
            pProfiles = ES2.LoadArray<int>("data?tag=profiles");
            int[] profiles = ES2.LoadArray<int>("data?tag=profiles");
            // An existing but empty list also counts as a first run, for example after every
            // profile is deleted.
            if (profiles.Length != 0)
                pFirstRun = false;
            else
                pFirstRun = true;
        }
        else
        {
            pFirstRun = true;
            // Writes the empty list and a count of 0, which CreateProfile reads later.
            CreateInitialData();
        }
    }

    public virtual void  CreateInitialData()
    {
        //save base game data
        ES2.Save(pProfiles.ToBuiltin(typeof(int)), "data?tag=profiles");
        ES2.Save(0, "data?tag=profileCount");
    }

    public virtual void  CreateProfile(string name)
    {
        // The counter only grows, so IDs are not reused: after creating 0 and 1 and deleting 0,
        // the next profile gets 2.
        int profileCount = ES2.Load<int>("data?tag=profileCount");
        // Reloads the list from storage before appending to it.
        pProfiles = new UnityScript.Lang.Array(ES2.LoadArray<int>("data?tag=profiles"));
        pProfiles.Add(profileCount);
        ES2.Save(pProfiles.ToBuiltin(typeof(int)), "data?tag=profiles");
        ES2.Save(name, "profile" + profileCount + "?tag=name");
        pActiveProfile = profileCount;
        ES2.Save(pActiveProfile, "data?tag=activeProfile");
        profileCount++;
        ES2.Save(profileCount, "data?tag=profileCount");
        // Must come after pActiveProfile is set above, because every default is saved under that
        // profile's key.
        CreateGameSpecificData();
    }

    public virtual void  SwitchActiveProfile(int id)
    {
        // Does not check that id is in pProfiles.
        pActiveProfile = id;
        ES2.Save(pActiveProfile, "data?tag=activeProfile");
    }

    public virtual void  DeleteProfile(int profileID)
    {
        MonoBehaviour.print("id = " + profileID);
        // Works on the in-memory list, removes only the first match and rewrites only the ID list,
        // not the profile's own tags.
        for (int i = 0; i < pProfiles.length; i++)
        {
            // object.Equals compares the boxed int by value.
            if (object.Equals(pProfiles[i], profileID))
            {
                pProfiles.RemoveAt(i);
                ES2.Save(pProfiles.ToBuiltin(typeof(int)), "data?tag=profiles");
                return;
            }
        }
        ES2.Save(pProfiles.ToBuiltin(typeof(int)), "data?tag=profiles");
    }

    //saves data unique to each game
    public virtual void  CreateGameSpecificData()
    {
        Hashtable opportunities = JVars.pData["opportunities"] as Hashtable;
        int firstEl = 9;
        string[] startingOpportunity = new string[] { "employees9" };
        SaveOppIDs(opportunities, "opportunitiesLeft", firstEl);
        ES2.Save(new string[0], "profile" + pActiveProfile + "?tag=productIDs");
        ES2.Save(startingOpportunity, "profile" + pActiveProfile + "?tag=opportunities");
        ES2.Save(50000, "profile" + pActiveProfile + "?tag=cash");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=revenue");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=level");
        ES2.Save(0f, "profile" + pActiveProfile + "?tag=salaryDiscount");
        ES2.Save(2, "profile" + pActiveProfile + "?tag=productSlots");
        ES2.Save(1, "profile" + pActiveProfile + "?tag=month");
        ES2.Save(1, "profile" + pActiveProfile + "?tag=year");
        ES2.Save(0f, "profile" + pActiveProfile + "?tag=time");
        ES2.Save(true, "profile" + pActiveProfile + "?tag=newLevel");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=monthlyRevenue");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=employeeCount");
        ES2.Save(1, "profile" + pActiveProfile + "?tag=currentOffice");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=tutorial1Complete");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=tutorial2Complete");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=noticeAngry");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=noticeStudy");
        ES2.Save(0, "profile" + pActiveProfile + "?tag=noticeSell");
    }

    //save IDs of a list
    public virtual void  SaveHashIDs(Hashtable theHash, string theTag)
    {
        UnityScript.Lang.Array theList = new UnityScript.Lang.Array();
        // Key order follows Hashtable enumeration, which is not sorted.
        foreach (string el in theHash.Keys) {
            theList.Add(el);
        }
        ES2.Save(theList.ToBuiltin(typeof(string)), "profile" + pActiveProfile + "?tag=" + theTag);
    }

    public virtual void  SaveOppIDs(Hashtable theHash, string theTag, int ignore)
    {
        UnityScript.Lang.Array theList = new UnityScript.Lang.Array();
        // Sorts by orderID, checking each value from 0 to Count-1 against every key. Keys whose
        // orderID falls outside that range are dropped. Keys that share an orderID are all added,
        // in enumeration order.
        for (int i = 0; i < theHash.Count; i++) {
            foreach (string el in theHash.Keys) {
                if (int.Parse(RenlaTia.GetData("opportunities", el, "orderID")) == i && el != "employees" + ignore) {
                    theList.Add(el);
                }
            }
        }
        print(theList);
        ES2.Save(theList.ToBuiltin(typeof(string)), "profile" + pActiveProfile + "?tag=" + theTag);
    }
}

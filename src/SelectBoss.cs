/*
 * Lets the player pick one of four bosses shown as face buttons, then confirm. Start hides the
 * check mark and disables the Done collider. BossSelect records the chosen button's value, moves
 * the check onto it and enables Done. Confirm clears the pActive flag that Open set.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Xml.Serialization;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable()]
public class SelectBoss : MonoBehaviour
{
    public GameObject[] pButtons= new GameObject[4];
    /// <summary>
    /// Face index for each button, used both to build its sprite name and as the value stored in
    /// pBossType.
    /// </summary>
    public int[] pButtonValues= new int[4];
    public GameObject[] pButtonFaces = new GameObject[4];

    public GameObject pCheck;

    public GameObject pDoneButton;
    public GameObject pDoneButtonSprite;
    public int pBossType;

    public bool pActive;
	
	// Use this for initialization
	public virtual void Start()
	{
        pCheck.SetActive(false);
        ((BoxCollider)pDoneButton.GetComponent(typeof(BoxCollider))).enabled = false;
    }

    public virtual void Open()
    {
        pActive = true;
        Sounds.Slide();

        // Each face sprite is the face string for that button's value with " L" appended.
        for (int i = 0; i < 4; i++)
        {
            ((UISprite)pButtonFaces[i].GetComponent(typeof(UISprite))).spriteName = YTBVars.pFaceStrings[pButtonValues[i]]+" L";
            ((UISprite)pButtonFaces[i].GetComponent(typeof(UISprite))).MakePixelPerfect();
        }

        // Slides in from 100 local units above over 0.5 s.
        iTween.MoveFrom(gameObject, new Hash() { { "y", gameObject.transform.localPosition.y + 100 }, { "isLocal", true }, { "time", 0.5f } });
    }

    

    public virtual void BossSelect(int buttonID)
    {
        Sounds.Click();
        ((UISprite)pDoneButtonSprite.GetComponent(typeof(UISprite))).spriteName = "Green Button";
        ((BoxCollider)pDoneButton.GetComponent(typeof(BoxCollider))).enabled = true;

        pCheck.SetActive(true);
        // Parenting the check to the chosen button lets the fixed local offset of (60, 48) place
        // it correctly on any button.
        pCheck.transform.parent = pButtons[buttonID].transform;
        pCheck.transform.localPosition = new Vector3(60, pCheck.transform.localPosition.y, pCheck.transform.localPosition.z);
        pCheck.transform.localPosition = new Vector3(pCheck.transform.localPosition.x, 48, pCheck.transform.localPosition.z);

        pBossType = pButtonValues[buttonID];
    }

    public virtual void Confirm()
    {
        Sounds.Click();
        pActive = false;        
    }
}

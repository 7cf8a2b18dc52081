/*
 * A wanted-poster popup that, when opened for a level, clears and positions its labels, dims the
 * screen behind it and runs one of two coroutine animations. The level-intro sequence plays
 * sounds, types out a title, name, crime and revenue goal, then throws two darts. The other
 * sequence types a single localized text. Open stores the previously active window and the
 * GameState component, and Close uses both to restore input and music and end the cutscene. Each
 * sequence ends by setting the close button's message to Close or ShowProgress, so the button
 * decides which exit runs.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class WantedPoster : MonoBehaviour
{
	public GameObject pDartRed;
	public GameObject pDartYellow;
	public GameObject pTackRed;
	public GameObject pTackBlue;
	public GameObject pPaper;
	public GameObject pFace;
	public GameObject pBoard;
	public GameObject pButtonClose;
	public GameObject pGreyPanel;
	public GameObject pLabelWanted;
	public GameObject pLabelName;
	public GameObject pLabelCrime;
	public GameObject pLabelGoal;
	/// <summary>
	/// Level passed to Open. It picks the face sprite and the localized name and crime keys, and
	/// pLevel + 1 indexes the revenue goal.
	/// </summary>
	int pLevel;
	JTimer pAnimationTimer;
	int pStepCounter;
	/// <summary>
	/// These four strings are filled by Open and typed out one character at a time by
	/// NextAnimation.
	/// </summary>
	string pStringWanted;
	string pStringName;
	string pStringCrime;
	string pStringGoal;
	string pType;
	/// <summary>
	/// Window that was active when Open ran, restored by Close.
	/// </summary>
	int pPreviousWindow;
	GameState pCompGameState;
	
	public void Start()
	{
	}

	public virtual void Open(int level, object type)
	{
		// Every child is hidden first, so each animation step can reveal its own piece with
		// SetActive. Only the root is then reactivated.
		RenlaTia.DeactivateAll(this.gameObject);
		this.gameObject.SetActive(true);
		pCompGameState = (GameState)GameObject.Find("GameState").GetComponent(typeof(GameState));
		pLevel = level;
		// Read before ChangeActiveWindow(3) below overwrites the active window, so Close can hand
		// input back.
		pPreviousWindow = JVars.pActiveWindow;
		((UISprite)pFace.GetComponent(typeof(UISprite))).spriteName = "Face " + level;
		pStepCounter = 0;
		RenlaTia.ChangeActiveWindow(3, "Main GUI Camera");
		pStringWanted = RenlaTia.GetString("wanted");
		pStringName = RenlaTia.GetString("wantedName" + pLevel);
		pStringCrime = RenlaTia.GetString("wantedCrime" + pLevel);
		// The goal shows the next level's revenue target: level 2 reads pRevenueLevels[3]. "#,#"
		// groups thousands, so 1500000 becomes "1,500,000" under a comma culture.
		pStringGoal = RenlaTia.GetString("goal") + ": $" + YTBVars.pRevenueLevels[pLevel + 1].ToString("#,#") + " " + RenlaTia.GetString("revenue");
		pLabelWanted.SetActive(true);
		((UILabel)pLabelWanted.GetComponent(typeof(UILabel))).text = pStringWanted;
		// Centers the title around x = 0. For example, a relativeSize.x of 4 at scale 50 is 200
		// units wide, so x becomes -100. The full text is set only so it can be measured.
		float x = (0 - ((UILabel)pLabelWanted.GetComponent(typeof(UILabel))).relativeSize.x * pLabelWanted.transform.localScale.x / 2);
		Vector3 v = pLabelWanted.transform.localPosition;
		v.x = x;
		pLabelWanted.transform.localPosition = v;
		((UILabel)pLabelWanted.GetComponent(typeof(UILabel))).text = string.Empty;
		pLabelWanted.SetActive(false);
		((UILabel)pLabelCrime.GetComponent(typeof(UILabel))).text = string.Empty;
		((UILabel)pLabelName.GetComponent(typeof(UILabel))).text = string.Empty;
		((UILabel)pLabelGoal.GetComponent(typeof(UILabel))).text = string.Empty;
		pGreyPanel.SetActive(true);
		// The grey panel is placed 5 units further along z than the poster, so it layers behind
		// the poster.
		float greyZ = ((this.gameObject.transform.position).z + 5);
		Vector3 greyPosition = pGreyPanel.transform.position;
		greyPosition.z = greyZ;
		pGreyPanel.transform.position = greyPosition;
		// type is an object, so it is compared through the runtime equality helper. Any other
		// value, including null, runs FiredAnimation.
		if (RuntimeServices.EqualityOperator(type, "levelIntro"))
			StartCoroutine(NextAnimation());
		else
			StartCoroutine(FiredAnimation());
	}

	/// <summary>
	/// Each call adds a new paused, non-looping JTimer on this object, set to call NextAnimation
	/// while window 3 is active.
	/// </summary>
	public virtual void SetAnimationTimer()
	{
		pAnimationTimer = (JTimer)this.gameObject.AddComponent(typeof(JTimer));
		pAnimationTimer.Pause();
		pAnimationTimer.pActiveWindow = 3;
		pAnimationTimer.pCallbackFunction = "NextAnimation";
		pAnimationTimer.pCallbackObject = this.gameObject;
		pAnimationTimer.pLoop = false;
	}

	/// <summary>
	/// Plays the same board, paper, punch and tack steps as NextAnimation without sounds, types the
	/// "FIRED" string, and routes the close button to ShowProgress.
	/// </summary>
	public virtual IEnumerator FiredAnimation()
	{
		pBoard.SetActive(true);
		RenlaTia.ChangeActiveWindow(3, "Main GUI Camera");
		Hashtable boardArgs = new Hashtable();
		// MoveFrom starts the board 100 units above its placed y and slides it back over 1 second.
		// The 0.5 s wait lets the next step overlap the slide.
		boardArgs.Add("y", this.gameObject.transform.position.y + 100);
		boardArgs.Add("time", 1);
		iTween.MoveFrom(pBoard, boardArgs);
		yield return new WaitForSeconds(0.5f);

		pPaper.SetActive(true);
		pFace.SetActive(true);
		Hashtable paperArgs = new Hashtable();
		// ScaleFrom starts paper and face at double size and shrinks them to their set scale in
		// 0.3 s.
		paperArgs.Add("scale", new Vector3(pPaper.transform.localScale.x * 2, pPaper.transform.localScale.y * 2, 1));
		paperArgs.Add("time", 0.3f);
		paperArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pPaper, paperArgs);
		Hashtable faceArgs = new Hashtable();
		faceArgs.Add("scale", new Vector3(pFace.transform.localScale.x * 2, pFace.transform.localScale.y * 2, 1));
		faceArgs.Add("time", 0.3f);
		faceArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pFace, faceArgs);
		yield return new WaitForSeconds(0.3f);

		iTween.PunchScale(this.gameObject, new Vector3(0.1f, 0.1f, 0), 0.2f);
		yield return new WaitForSeconds(0.4f);

		pTackRed.SetActive(true);
		Hashtable tackRedArgs = new Hashtable();
		tackRedArgs.Add("scale", new Vector3(pTackRed.transform.localScale.x * 1.1f, pTackRed.transform.localScale.y * 1.5f, 1));
		tackRedArgs.Add("time", 0.2f);
		tackRedArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pTackRed, tackRedArgs);
		yield return new WaitForSeconds(0.2f);

		pTackBlue.SetActive(true);
		Hashtable tackBlueArgs = new Hashtable();
		tackBlueArgs.Add("scale", new Vector3(pTackBlue.transform.localScale.x * 1.1f, pTackBlue.transform.localScale.y * 1.5f, 1));
		tackBlueArgs.Add("time", 0.2f);
		tackBlueArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pTackBlue, tackBlueArgs);
		yield return new WaitForSeconds(0.5f);

		string firedText = RenlaTia.GetString("FIRED");
		pLabelWanted.SetActive(true);
		UILabel wantedLabel = (UILabel)pLabelWanted.GetComponent(typeof(UILabel));
		wantedLabel.text = firedText;
		// The offset is taken while the full text is in the label, the same measure-then-clear
		// pattern Open uses.
		float offset = RenlaTia.TextCenterOffset(pLabelWanted);
		Vector3 position = pLabelWanted.transform.localPosition;
		position.x = offset;
		pLabelWanted.transform.localPosition = position;
		wantedLabel.text = string.Empty;
		// Each pass appends the character at the current length. A 5-character string takes 5
		// passes, about 1 second.
		while (wantedLabel.text.Length < firedText.Length)
		{
			wantedLabel.text = wantedLabel.text + firedText[wantedLabel.text.Length];
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(1);

		((UIButtonMessage)pButtonClose.GetComponent(typeof(UIButtonMessage))).functionName = "ShowProgress";
		RenlaTia.ActivateAll(pButtonClose);
	}

	public virtual IEnumerator NextAnimation()
	{
		// The sequence starts one frame after StartCoroutine, after Open has finished its setup.
		yield return null;

		pBoard.SetActive(true);
		Sounds.WantedStart();
		RenlaTia.ChangeActiveWindow(3, "Main GUI Camera");
		Hashtable boardArgs = new Hashtable();
		boardArgs.Add("y", this.gameObject.transform.position.y + 100);
		boardArgs.Add("time", 1);
		iTween.MoveFrom(pBoard, boardArgs);
		yield return new WaitForSeconds(0.5f);

		pPaper.SetActive(true);
		pFace.SetActive(true);
		Hashtable paperArgs = new Hashtable();
		paperArgs.Add("scale", new Vector3(pPaper.transform.localScale.x * 2, pPaper.transform.localScale.y * 2, 1));
		paperArgs.Add("time", 0.3f);
		paperArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pPaper, paperArgs);
		Hashtable faceArgs = new Hashtable();
		faceArgs.Add("scale", new Vector3(pFace.transform.localScale.x * 2, pFace.transform.localScale.y * 2, 1));
		faceArgs.Add("time", 0.3f);
		faceArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pFace, faceArgs);
		yield return new WaitForSeconds(0.3f);

		iTween.PunchScale(this.gameObject, new Vector3(0.1f, 0.1f, 0), 0.2f);
		yield return new WaitForSeconds(0.4f);

		pTackRed.SetActive(true);
		Hashtable tackRedArgs = new Hashtable();
		tackRedArgs.Add("scale", new Vector3(pTackRed.transform.localScale.x * 1.1f, pTackRed.transform.localScale.y * 1.5f, 1));
		tackRedArgs.Add("time", 0.2f);
		tackRedArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pTackRed, tackRedArgs);
		yield return new WaitForSeconds(0.2f);

		pTackBlue.SetActive(true);
		Hashtable tackBlueArgs = new Hashtable();
		tackBlueArgs.Add("scale", new Vector3(pTackBlue.transform.localScale.x * 1.1f, pTackBlue.transform.localScale.y * 1.5f, 1));
		tackBlueArgs.Add("time", 0.2f);
		tackBlueArgs.Add("easetype", "linear");
		iTween.ScaleFrom(pTackBlue, tackBlueArgs);
		yield return new WaitForSeconds(0.5f);

		pLabelWanted.SetActive(true);
		UILabel wantedLabel = (UILabel)pLabelWanted.GetComponent(typeof(UILabel));
		// This relies on Open having emptied and centered this label. The title plays its own
		// sound for each character.
		while (wantedLabel.text.Length < pStringWanted.Length)
		{
			Sounds.WantedType();
			wantedLabel.text = wantedLabel.text + pStringWanted[wantedLabel.text.Length];
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(0.5f);

		pLabelName.SetActive(true);
		UILabel nameLabel = (UILabel)pLabelName.GetComponent(typeof(UILabel));
		while (nameLabel.text.Length < pStringName.Length)
		{
			// The typing sound starts only on the first character and is stopped once after the
			// loop. An empty string plays no sound, but StopTyping still runs.
			if (nameLabel.text.Length == 0)
				Sounds.Typing();
			nameLabel.text = nameLabel.text + pStringName[nameLabel.text.Length];
			yield return new WaitForSeconds(0.07f);
		}
		Sounds.StopTyping();
		yield return new WaitForSeconds(0.5f);

		pLabelCrime.SetActive(true);
		UILabel crimeLabel = (UILabel)pLabelCrime.GetComponent(typeof(UILabel));
		while (crimeLabel.text.Length < pStringCrime.Length)
		{
			if (crimeLabel.text.Length == 0)
				Sounds.Typing();
			crimeLabel.text = crimeLabel.text + pStringCrime[crimeLabel.text.Length];
			yield return new WaitForSeconds(0.07f);
		}
		Sounds.StopTyping();
		yield return new WaitForSeconds(0.5f);

		pLabelGoal.SetActive(true);
		UILabel goalLabel = (UILabel)pLabelGoal.GetComponent(typeof(UILabel));
		while (goalLabel.text.Length < pStringGoal.Length)
		{
			if (goalLabel.text.Length == 0)
				Sounds.Typing();
			goalLabel.text = goalLabel.text + pStringGoal[goalLabel.text.Length];
			yield return new WaitForSeconds(0.07f);
		}
		Sounds.StopTyping();
		yield return new WaitForSeconds(0.5f);

		Sounds.Darts();
		pDartRed.SetActive(true);
		Hashtable dartRedArgs = new Hashtable();
		// Each dart flies in over 0.2 s from a fixed local offset, such as (-777, -222), to the
		// position it has in the scene.
		dartRedArgs.Add("x", -777);
		dartRedArgs.Add("y", -222);
		dartRedArgs.Add("time", 0.2f);
		dartRedArgs.Add("easetype", "linear");
		dartRedArgs.Add("islocal", true);
		iTween.MoveFrom(pDartRed, dartRedArgs);
		yield return new WaitForSeconds(0.7f);

		pDartYellow.SetActive(true);
		Hashtable dartYellowArgs = new Hashtable();
		dartYellowArgs.Add("x", 679);
		dartYellowArgs.Add("y", -130);
		dartYellowArgs.Add("time", 0.2f);
		dartYellowArgs.Add("easetype", "linear");
		dartYellowArgs.Add("islocal", true);
		iTween.MoveFrom(pDartYellow, dartYellowArgs);
		yield return new WaitForSeconds(1);

		((UIButtonMessage)pButtonClose.GetComponent(typeof(UIButtonMessage))).functionName = "Close";
		RenlaTia.ActivateAll(pButtonClose);
	}

	public virtual void Close()
	{
		// Fades all audio out over 0.5 s before the office music and the close sound start.
		AudioController.StopAll(0.5f);
		pCompGameState.PlayOfficeMusic();
		Sounds.Close();
		// Hand input back to the window that was active before Open switched to window 3.
		RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
		pGreyPanel.SetActive(false);
		pCompGameState.EndCutscene();
		// Hides the whole poster again, the same state Open starts from.
		RenlaTia.DeactivateAll(this.gameObject);
	}

	public virtual void ShowProgress()
	{
		// Close runs first, so the window and cutscene state are restored before GameState shows
		// progress.
		Close();
		pCompGameState.ShowProgress();
	}

	public virtual void Main()
	{
	}
}

/*
 * Builds the level-0 face picker, the two naming windows, the month and promotion reports, the
 * newspaper, the wanted poster, the final summary, the tutorial overlay and the options window.
 * Each part makes its window root switched off, adds its script, fills the script's fields with
 * children made by the SceneKit helpers, and stores the root in a field of sGame. It relies on
 * Build having set sState, sGame and sGrey first. BuildTutorialAndOptions also reads
 * sGame.pDialogue, so it must run after BuildDialogueAndMessages, as Build orders it.
 */
using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Scene "GameState", part three: the boss choice and naming dialogs, the report screens, the
/// newspaper, the wanted poster, the final summary, the tutorial overlay and the options.
/// </summary>
public static partial class GameStateScene
{
	// ------------------------------------------------------------------ boss choice and naming

	static void BuildNaming()
	{
		// Level 0: the player picks a face. Its script never switches windows, so it answers on
		// window 1, the window the game starts in.
		GameObject boss = Off(Make("Select Boss", null, W1));
		SelectBoss compBoss = boss.AddComponent<SelectBoss>();
		Label(boss, "Header", "Choose your character");
		// Four slots, one per entry of BossChoices; Face Button i is wired to BossSelect with i,
		// and pButtonValues turns that index into an employee type, e.g. button 3 gives type 4.
		for (int i = 0; i < 4; i++)
		{
			GameObject button = IntButton(boss, "Face Button " + i, boss, "BossSelect", i);
			compBoss.pButtons[i] = button;
			compBoss.pButtonFaces[i] = Sprite(button, "Face", "Silhouette L");
			compBoss.pButtonValues[i] = BossChoices[i];
		}
		compBoss.pCheck = Sprite(boss, "Check");
		compBoss.pDoneButton = Button(boss, "Done Button", boss, "Confirm", "Done");
		compBoss.pDoneButtonSprite = Sprite(compBoss.pDoneButton, "Sprite", "Grey Button");
		sGame.pSelectBossMenu = boss;

		// Both naming windows come from one builder and differ only in header text and the
		// withInfo flag: false for the player, true for a hire.
		sGame.pEnterCharacterName = EnterNameObject("Enter Character Name", "What is your name?", false);
		sGame.pEnterName = EnterNameObject("Enter Name", "Name your new employee", true);
	}

	static GameObject EnterNameObject(string name, string header, bool withInfo)
	{
		GameObject window = Off(Make(name, null, W2));
		EnterName enter = window.AddComponent<EnterName>();
		enter.pHeader = Label(window, "Header", header);
		enter.pInput = SceneKit.Input(window, "Name Input");
		// Transform.Find looks for a direct child named exactly "Label", so this depends on
		// SceneKit.Input making one; if Find returned null, reading gameObject would throw.
		enter.pNameLabel = enter.pInput.transform.Find("Label").gameObject;
		enter.pCaret = Sprite(window, "Caret");
		enter.pCaret.AddComponent<BlinkBehaviour>();
		// The player sees only its own face; a hire's panel has the stats too.
		enter.pEmployeePanel = EmployeeInfoObject(window, withInfo);
		enter.pDoneButton = Button(window, "Done Button", window, "Done", "Done");
		// Every window in this part gets the same shared grey panel object, made once in Build.
		enter.pGreyPanel = sGrey;
		return window;
	}

	// ------------------------------------------------------------------ cut scenes

	static void BuildCutScenes()
	{
		// The two reports are built by one layout and differ only in their root names, which are
		// the names a player clicks.
		sGame.pProgressScreen = ProgressScreenObject("Month Report");
		sGame.pPromotionScreen = ProgressScreenObject("Promotion Report");

		// The newspaper the promotion opens (and the mailman hands over).
		GameObject paper = Off(Make("Newspaper", null, W2));
		Newspaper compPaper = paper.AddComponent<Newspaper>();
		Label(paper, "Headline", "Extra! Extra!");
		compPaper.pSubHeader = Label(paper, "Sub Header", "");
		compPaper.pImage = Sprite(paper, "Image", "newspaper0");
		// Each close button here calls Close on its own window object, not on GameState.
		compPaper.pCloseButton = Button(paper, "Close Button", paper, "Close", "Close");
		sGame.pNewspaper = paper;

		// The wanted poster: every piece a direct child, switched on step by step.
		GameObject poster = Off(Make("Wanted Poster", null, W3));
		WantedPoster compPoster = poster.AddComponent<WantedPoster>();
		compPoster.pBoard = Sprite(poster, "Board");
		compPoster.pPaper = Sprite(poster, "Paper");
		compPoster.pFace = Sprite(poster, "Face", "Face 0");
		compPoster.pTackRed = Sprite(poster, "Tack Red");
		compPoster.pTackBlue = Sprite(poster, "Tack Blue");
		compPoster.pDartRed = Sprite(poster, "Dart Red");
		compPoster.pDartYellow = Sprite(poster, "Dart Yellow");
		compPoster.pLabelWanted = Label(poster, "Label Wanted", "");
		compPoster.pLabelName = Label(poster, "Label Name", "");
		compPoster.pLabelCrime = Label(poster, "Label Crime", "");
		compPoster.pLabelGoal = Label(poster, "Label Goal", "");
		compPoster.pButtonClose = Button(poster, "Close Button", poster, "Close", "Close");
		compPoster.pGreyPanel = sGrey;
		sGame.pWantedPoster = poster;

		// The end of the last level.
		GameObject summary = Off(Make("Final Summary", null, W4));
		FinalSummary compSummary = summary.AddComponent<FinalSummary>();
		compSummary.pBoard = Sprite(summary, "Board");
		compSummary.pPaper = Sprite(summary, "Paper");
		compSummary.pTackRed = Sprite(summary, "Tack Red");
		compSummary.pTackBlue = Sprite(summary, "Tack Blue");
		compSummary.pLabelCongrats = Label(summary, "Congrats", "");
		compSummary.pLabelSummary = Label(summary, "Summary", "");
		compSummary.pCloseButton = Button(summary, "Close Button", summary, "Close", "Main menu");
		compSummary.pGreyPanel = sGrey;
		sGame.pFinalSummary = summary;
	}

	/// <summary>The month report and the promotion report share this layout.</summary>
	static GameObject ProgressScreenObject(string name)
	{
		GameObject screen = Off(Make(name, null, W2));
		ProgressScreen compScreen = screen.AddComponent<ProgressScreen>();
		compScreen.pTitle = Label(screen, "Title", "");
		compScreen.pLabelLeft = Label(screen, "Label Left", "");
		compScreen.pLabelRight = Label(screen, "Label Right", "");
		compScreen.pRevenueIcon = Sprite(screen, "Revenue Icon");
		compScreen.pLabelRevenue = Label(screen, "Revenue", "$0");
		// Both money labels get a DigitAnimation next to their UILabel.
		compScreen.pLabelRevenue.AddComponent<DigitAnimation>();
		compScreen.pTotalIcon = Sprite(screen, "Total Icon");
		compScreen.pLabelTotal = Label(screen, "Total", "$0");
		compScreen.pLabelTotal.AddComponent<DigitAnimation>();
		compScreen.pMeter = Meter(screen, "Meter", "Fill", "Promotion Meter");
		// Slots 0-5 of pPosters and pPosterXs are filled by the same index, and each X is made as
		// a child of its poster.
		for (int i = 0; i < 6; i++)
		{
			compScreen.pPosters[i] = Sprite(screen, "Poster " + i, "poster_sillouette");
			compScreen.pPosterXs[i] = Sprite(compScreen.pPosters[i], "X", "poster_x");
		}
		compScreen.pClose = Button(screen, "Close Button", screen, "Close", "Close");
		compScreen.pGreyPanel = sGrey;
		return screen;
	}

	// ------------------------------------------------------------------ tutorial and options

	static void BuildTutorialAndOptions()
	{
		// The tutorial sits on "UI" rather than a numbered window and starts switched off like the
		// other windows.
		GameObject tutorial = Off(Make("Tutorial", null, "UI"));
		Tutorial compTutorial = tutorial.AddComponent<Tutorial>();
		compTutorial.pArrow = Sprite(tutorial, "Arrow");
		compTutorial.pArrow.AddComponent<BounceBehaviour>();
		compTutorial.pBubble = Sprite(tutorial, "Bubble");
		compTutorial.pMessage = Label(tutorial, "Message", "");
		// Its layer follows the step's window (Tutorial sets it).
		compTutorial.pClose = Off(Button(tutorial, "Close Button", tutorial, "CloseClick", "OK"));
		// This reads the dialogue box that BuildDialogueAndMessages stored; run earlier, it would
		// store null.
		compTutorial.pDialogue = sGame.pDialogue;
		sGame.pTutorial = tutorial;

		GameObject options = Off(Make("Options", null, W5));
		Options compOptions = options.AddComponent<Options>();
		Label(options, "Title", "Options");
		// Each checkbox is wired to call its Switch method on the options object, and the returned
		// object is kept so Options can reach its box.
		compOptions.pFullScreenBox = Checkbox(options, "Full Screen", options, "SwitchFullScreen", "Full screen");
		compOptions.pMusicBox = Checkbox(options, "Music", options, "SwitchMusic", "Music");
		compOptions.pSFXBox = Checkbox(options, "SFX", options, "SwitchSFX", "Sound effects");
		Button(options, "Close Button", options, "Close", "Back to work");
		Button(options, "Quit To Main Button", options, "QuitToMain", "Quit to main menu");
		Button(options, "Quit Game Button", options, "QuitGame", "Quit game");
		compOptions.pGreyPanel = sGrey;
		// Build reads this field after every part has run, to list the options window among the
		// blockers that switch off the HUD options button's collider.
		sGame.pOptionsMenu = options;
	}
}

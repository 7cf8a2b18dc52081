using UnityEngine;
using static SceneKit;

/// <summary>
/// Scene "MainState": the main menu as its scripts expect it. MainMenuState drives the panels;
/// SaveManager keeps the profiles; the name buttons, message box, options and credits windows
/// call back into it. Windows sit on the layers their ChangeActiveWindow calls name: the menu on
/// "Window 1", the message box and credits on "Window 4", the options on "Window 5".
/// </summary>
public static class MainStateScene
{
	public static void Build()
	{
		// NGUI's event camera, found by name by RenlaTia.ChangeActiveWindow; the menu starts on window 1.
		UICam("Main GUI Camera", "Window 1", "Menu Button");

		// SaveManager first: its Start decides pFirstRun before MainMenuState.Start reads it.
		GameObject saveManager = Make("SaveManager", null, "Default", typeof(SaveManager));
		GameObject state = Make("MainMenuState", null, "Default");
		MainMenuState menu = state.AddComponent<MainMenuState>();

		// Full-screen layers: the grey dimmer behind windows, the white fade and the splash logo.
		GameObject grey = Off(OnLayer(Sprite(null, "Grey Panel", "Grey"), "UI"));
		GameObject white = Off(OnLayer(Sprite(null, "White"), "UI"));
		GameObject splash = Off(OnLayer(Clickable(Sprite(null, "Splash")), "Window 1"));

		// The main panel: the active profile (opens the profiles drop-down) and the menu buttons.
		GameObject main = Make("Main Panel", null, "Window 1");
		GameObject profile = Button(main, "Button Profile", state, "DropDownClick");
		GameObject activeName = Label(profile, "Label", "");
		GameObject play = Button(main, "Button Play", state, "Play");
		LocalLabel(play, "Label", "play");
		LocalLabel(Button(main, "Button Options", state, "OpenOptionsMenu"), "Label", "options");
		LocalLabel(Button(main, "Button Credits", state, "OpenCreditsMenu"), "Label", "credits");
		LocalLabel(Button(main, "Button Quit", state, "QuitGame"), "Label", "quit");

		// The profiles drop-down: three slots, each another profile or "create profile".
		GameObject dropDown = Off(Make("Drop Down Panel", null, "Window 1"));
		GameObject[] nameButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = Button(dropDown, "Name Button " + (i + 1), null, "Clicked");
			NameButton nb = slot.AddComponent<NameButton>();
			nb.pLabel = Label(slot, "Label", "");
			nb.pMainMenuState = state;
			nb.pDeleteButton = Button(slot, "Button Delete", slot, "Delete", "X");
			nameButtons[i] = slot;
		}

		// The name prompt: the typed name shows on the input's label, which CreateProfile reads.
		GameObject enterName = Off(Make("Enter Name Panel", null, "Window 1"));
		LocalLabel(enterName, "Label Title", "enterYourName");
		GameObject input = Input(enterName, "Input Name");
		GameObject nameLabel = input.transform.Find("Label").gameObject;
		Caret caret = Sprite(input, "Caret").AddComponent<Caret>();
		caret.pLabel = nameLabel;
		caret.pXOffset = 2;
		LocalLabel(Button(enterName, "Button Done", state, "CreateProfile"), "Label", "done");

		// The message box: green = button 1, grey = button 1 in grey style, red = button 2.
		GameObject box = Off(Make("Message Box", null, "Window 4"));
		MessageBox mb = box.AddComponent<MessageBox>();
		mb.pTitle = Label(box, "Label Title", "");
		mb.pMessage = Label(box, "Label Message", "");
		mb.pButtonGreen = Button(box, "Button Green", box, "Button1Click");
		mb.pButtonGreenLabel = Label(mb.pButtonGreen, "Label", "");
		mb.pButtonGrey = Button(box, "Button Grey", box, "Button1Click");
		mb.pButtonGreyLabel = Label(mb.pButtonGrey, "Label", "");
		mb.pButtonRed = Button(box, "Button Red", box, "Button2Click");
		mb.pButtonRedLabel = Label(mb.pButtonRed, "Label", "");
		mb.pGreyPanel = grey;

		// Options: each checkbox acts at once through its switch; Close saves them.
		GameObject optionsMenu = Off(Make("Options Menu", null, "Window 5"));
		Options options = optionsMenu.AddComponent<Options>();
		LocalLabel(optionsMenu, "Label Title", "options");
		options.pFullScreenBox = Checkbox(optionsMenu, "Checkbox Full Screen", optionsMenu, "SwitchFullScreen");
		LocalLabel(options.pFullScreenBox, "Label", "fullScreen");
		options.pMusicBox = Checkbox(optionsMenu, "Checkbox Music", optionsMenu, "SwitchMusic");
		LocalLabel(options.pMusicBox, "Label", "music");
		options.pSFXBox = Checkbox(optionsMenu, "Checkbox SFX", optionsMenu, "SwitchSFX");
		LocalLabel(options.pSFXBox, "Label", "sfx");
		LocalLabel(Button(optionsMenu, "Button Close", optionsMenu, "Close"), "Label", "close");
		options.pGreyPanel = grey;

		// Credits.
		GameObject creditsMenu = Off(Make("Credits Menu", null, "Window 4"));
		Credits credits = creditsMenu.AddComponent<Credits>();
		LocalLabel(creditsMenu, "Label Title", "credits");
		Label(creditsMenu, "Label Text", "Design, code, art and sound by the game's team. Thanks for playing!");
		LocalLabel(Button(creditsMenu, "Button Close", creditsMenu, "Close"), "Label", "close");
		credits.pGreyPanel = grey;

		// The loading panel that slides in before the game scene loads.
		GameObject loading = Off(Make("Loading Panel", null, "UI"));
		Sprite(loading, "Loading Background");
		LocalLabel(loading, "Label", "loading");

		menu.pSaveManager = saveManager;
		menu.pUICamera = GameObject.Find("Main GUI Camera");
		menu.pDropDownPanel = dropDown;
		menu.pEnterNamePanel = enterName;
		menu.pMainPanel = main;
		menu.pUIEnterNameInput = input;
		menu.pEnterNameLabel = nameLabel;
		menu.pPlayButtonLabel = play.transform.Find("Label").gameObject;
		menu.pMessageBox = box;
		menu.pGreyPanel = grey;
		menu.pLoadingPanel = loading;
		menu.pSplash = splash;
		menu.pWhite = white;
		menu.pActiveNameLabel = activeName;
		menu.pNameButtons = nameButtons;
		menu.pOptionsMenu = optionsMenu;
		menu.pCreditsMenu = creditsMenu;
	}
}

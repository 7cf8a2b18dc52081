/*
 * Plays the main menu from a fresh start or a start with one profile. Clicks, typed text and waits
 * go through Play.Do, and each test checks what Play.Shown, Play.Text and Commands.Show report. It
 * also checks the stored profile and settings keys and the audio, screen and scene state. Profiles
 * are tracked by their indexes in data?tag=profiles and by the profile button's label. In message
 * boxes, Green answers yes or OK and Red answers no. Most tests end by requiring Engine.Errors to
 * be empty.
 */
using UnityEngine;
using Xunit;

/// <summary>The main menu jobs M1-M8, played through the start's scene and typed commands.</summary>
public class MainMenuTests
{
	[Fact]
	public void M1_FirstRunAsksForANameRefusesBlankAndTakenNamesAndCreatesTheProfile()
	{
		Play.Start();
		// Clicking skips the splash. On a first run with no profile, the name panel comes up in
		// place of the main panel.
		Play.Do("click Splash");
		Assert.True(Play.Shown("Enter Name Panel/Button Done"));
		Assert.False(Play.Shown("Main Panel"));

		// Done with nothing typed shows the blank-name message, and Green dismisses it so a name
		// can be typed.
		Play.Do("click Enter Name Panel/Button Done");
		Assert.Equal(RenlaTia.GetString("cantLeaveBlank"), Play.Text("Message Box/Label Message"));
		Play.Do("click Message Box/Button Green", "type Ann", "click Enter Name Panel/Button Done");
		Assert.Equal("Ann", Play.Text("Main Panel/Button Profile/Label"));
		// The name is stored under profile0 and the profiles list holds only index 0, so the first
		// profile gets slot 0.
		Assert.Equal("Ann", ES2.Load<string>("profile0?tag=name"));
		Assert.Equal(new[] { 0 }, ES2.LoadArray<int>("data?tag=profiles"));

		// Name Button 1 is an empty slot here, so clicking it opens the name panel for a second
		// profile. Typing the taken name Ann is refused.
		Play.Do("click Main Panel/Button Profile", "click Drop Down Panel/Name Button 1", "type Ann", "click Enter Name Panel/Button Done");
		Assert.Equal(RenlaTia.GetString("duplicateEmployeeName"), Play.Text("Message Box/Label Message"));
		// The refused name adds no entry, so the list still has one index.
		Assert.Single(ES2.LoadArray<int>("data?tag=profiles"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void M2_DropDownListsTheOtherProfilesSwitchesAndOffersCreateInEmptySlots()
	{
		Play.StartWithProfile("Ann");
		// Creating Bob makes him the active profile, as the profile button's label shows.
		Play.Do("click Main Panel/Button Profile", "click Drop Down Panel/Name Button 1", "type Bob", "click Enter Name Panel/Button Done");
		Assert.Equal("Bob", Play.Text("Main Panel/Button Profile/Label"));

		Play.Do("click Main Panel/Button Profile");
		// The drop-down leaves out the active profile. Button 1 holds Ann, button 2 is an empty
		// slot offering create, and an empty slot has no delete button.
		Assert.Equal("Ann", Play.Text("Drop Down Panel/Name Button 1/Label"));
		Assert.Equal(RenlaTia.GetString("createProfile"), Play.Text("Drop Down Panel/Name Button 2/Label"));
		Assert.False(Play.Shown("Drop Down Panel/Name Button 2/Button Delete"));

		Play.Do("click Drop Down Panel/Name Button 1");
		Assert.Equal("Ann", Play.Text("Main Panel/Button Profile/Label"));
		// Picking Ann stores her index 0 as activeProfile and closes the drop-down.
		Assert.Equal(0, ES2.Load<int>("data?tag=activeProfile"));
		Assert.False(Play.Shown("Drop Down Panel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void M3_DeletingAProfileAsksFirstAndRemovesItOnlyOnYes()
	{
		Play.StartWithProfile("Ann");
		Play.Do("click Main Panel/Button Profile", "click Drop Down Panel/Name Button 1", "type Bob", "click Enter Name Panel/Button Done");

		// Ann's delete button asks first. Red answers no, so the list keeps both indexes 0 and 1.
		Play.Do("click Main Panel/Button Profile", "click Drop Down Panel/Name Button 1/Button Delete");
		Assert.Equal(RenlaTia.GetString("sureDeleteProfile"), Play.Text("Message Box/Label Message"));
		Play.Do("click Message Box/Button Red");
		Assert.Equal(new[] { 0, 1 }, ES2.LoadArray<int>("data?tag=profiles"));

		// Green confirms. Index 0 goes and Bob keeps 1, so indexes are not renumbered, and Ann's
		// button now offers create.
		Play.Do("click Drop Down Panel/Name Button 1/Button Delete", "click Message Box/Button Green");
		Assert.Equal(new[] { 1 }, ES2.LoadArray<int>("data?tag=profiles"));
		Play.Do("click Main Panel/Button Profile");
		Assert.Equal(RenlaTia.GetString("createProfile"), Play.Text("Drop Down Panel/Name Button 1/Label"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void M4_OptionsActAtOnceAreSavedOnCloseAndRestoredNextStart()
	{
		string dir = Play.StartWithProfile("Ann");
		Play.Do("click Main Panel/Button Options");
		Assert.True(Play.Shown("Options Menu/Button Close"));
		// Commands.Show lists a checked box as [x] and an unchecked one as [ ].
		Assert.Contains("Checkbox Music [x]", Commands.Show());

		// Each checkbox acts at once: music and SFX drop to volume 0 and full screen goes off. The
		// stored music setting stays true until the menu closes.
		Play.Do("click Options Menu/Checkbox Music", "click Options Menu/Checkbox SFX", "click Options Menu/Checkbox Full Screen");
		Assert.Equal(0f, AudioController.categoryVolumes["Music"]);
		Assert.Equal(0f, AudioController.categoryVolumes["SFX"]);
		Assert.False(Screen.fullScreen);
		Assert.True(ES2.Load<bool>("settings?tag=music"));

		Play.Do("click Options Menu/Button Close");
		Assert.False(Play.Shown("Options Menu"));
		Assert.False(ES2.Load<bool>("settings?tag=music"));
		Assert.False(ES2.Load<bool>("settings?tag=sfx"));
		Assert.False(ES2.Load<bool>("settings?tag=fullScreen"));

		// After the restart the stored false settings come back, so music stays at volume 0 with
		// its box unchecked. Checking the box sets the volume from YTBVars.pMusicVolume.
		Play.Restart();
		Play.Do("click Splash", "click Main Panel/Button Options");
		Assert.Equal(0f, AudioController.categoryVolumes["Music"]);
		Assert.Contains("Checkbox Music [ ]", Commands.Show());
		Play.Do("click Options Menu/Checkbox Music");
		Assert.Equal(YTBVars.pMusicVolume, AudioController.categoryVolumes["Music"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void M5_CreditsOpenOverTheMenuAndClose()
	{
		Play.StartWithProfile("Ann");
		Play.Do("click Main Panel/Button Credits");
		Assert.True(Play.Shown("Credits Menu/Label Text"));
		// While the credits are open, the main panel's buttons answer not clickable. After
		// closing, Play is listed again.
		Assert.Contains("not clickable", Commands.Execute("click Main Panel/Button Play"));

		Play.Do("click Credits Menu/Button Close");
		Assert.False(Play.Shown("Credits Menu"));
		Assert.Contains("Main Panel/Button Play", Commands.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void M6_TheSplashShowsOncePerRunAndAClickSkipsIt()
	{
		Play.Start();
		Assert.True(Play.Shown("Splash"));
		Assert.Contains("Splash [LorviVia]", Commands.Show());
		// Three seconds leave the splash up with no music. The click ends the splash and starts
		// the Main Menu track.
		Play.Do("wait 3");
		Assert.True(Play.Shown("Splash"));
		Assert.Null(AudioController.music);

		Play.Do("click Splash");
		Assert.False(Play.Shown("Splash"));
		Assert.Equal("Main Menu", AudioController.music);

		// Loading the menu scene again in the same run skips the splash and goes straight to the
		// name panel, since no profile exists yet.
		Application.LoadLevel("MainState");
		Play.Do("wait 1");
		Assert.False(Play.Shown("Splash"));
		Assert.True(Play.Shown("Enter Name Panel/Button Done"));

		// On a fresh start, 6.5 seconds without a click are enough for the splash to go by itself.
		Play.Restart();
		Play.Do("wait 6.5");
		Assert.False(Play.Shown("Splash"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void M7_PlaySlidesTheLoadingPanelInAndLoadsTheGameSceneWithTheActiveProfile()
	{
		Play.StartWithProfile("Ann");
		Play.Do("click Main Panel/Button Profile", "click Drop Down Panel/Name Button 1", "type Bob", "click Enter Name Panel/Button Done");
		// Switching back to Ann means the game scene should receive her index 0, not Bob's 1.
		Play.Do("click Main Panel/Button Profile", "click Drop Down Panel/Name Button 1");
		Assert.Equal("Ann", Play.Text("Main Panel/Button Profile/Label"));

		Play.Do("click Main Panel/Button Play");
		Assert.True(Play.Shown("Loading Panel/Label"));
		// Mid-slide the loading panel sits between y 1 and 1023 and the scene is still MainState.
		// A second later GameState is loaded with Ann's ID 0.
		float y = GameObject.Find("Loading Panel").transform.localPosition.y;
		Assert.InRange(y, 1f, 1023f);
		Assert.Equal("MainState", Application.loadedLevelName);

		Play.Do("wait 1");
		Assert.Equal("GameState", Application.loadedLevelName);
		Assert.Equal(0, GameObject.Find("GameState").GetComponent<GameState>().pProfileID);
	}

	[Fact]
	public void M8_QuitEndsTheGame()
	{
		Play.StartWithProfile("Ann");
		Assert.False(Application.quitRequested);
		Play.Do("click Main Panel/Button Quit");
		Assert.True(Application.quitRequested);
	}
}

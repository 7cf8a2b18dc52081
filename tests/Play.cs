using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Boots the start the way a player runs it, in a fresh temporary save folder, and drives it
/// with the player's typed commands.
/// </summary>
public static class Play
{
	static string sLastDir;

	/// <summary>A first start: empty save folder, main menu loaded, one frame run.</summary>
	public static string Start()
	{
		if (sLastDir != null && Directory.Exists(sLastDir))
			Directory.Delete(sLastDir, true);
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		ES2.saveFolder = sLastDir = dir;
		Restart();
		return dir;
	}

	/// <summary>The next start of the program on the same save folder: a new run from scratch.</summary>
	public static void Restart()
	{
		Engine.Reset();
		// What a new process starts with: the game's statics and the audio device.
		YTBVars.pSplashShown = false;
		YTBVars.pLevelIntro = false;
		YTBVars.pTutorial = null;
		YTBVars.pBossBonus = null;
		JVars.pActiveWindow = 1;
		JVars.pData.Clear();
		AudioController.categoryVolumes.Clear();
		AudioController.playing.Clear();
		AudioController.music = null;
		Scenes.Register();
		Application.LoadLevel("MainState");
		Engine.Frame();
	}

	/// <summary>A first start past the splash with one profile made: the main panel shows it.</summary>
	public static string StartWithProfile(string name)
	{
		string dir = Start();
		Do("click Splash", "type " + name, "click Enter Name Panel/Button Done");
		return dir;
	}

	/// <summary>A first start with one profile, then Play: scene "GameState" loaded for it.</summary>
	public static string StartGame(string name)
	{
		string dir = StartWithProfile(name);
		Do("click Main Panel/Button Play", "wait 1");
		return dir;
	}

	/// <summary>A new game at level 0 as a player starts it: profile, boss face 1 named "Bob",
	/// the intro conversations, the wanted poster; tutorial 1 has just begun.</summary>
	public static string NewGame()
	{
		string dir = StartGame("Alice");
		Do("click Select Boss/Face Button 1", "click Select Boss/Done Button", "wait 1", "type Bob",
			"click Enter Character Name/Done Button", "wait 6");
		for (int i = 0; i < 8; i++) Do("click Dialogue Box/Next Button");
		Do("wait 12");
		for (int i = 0; i < 3; i++) Do("click Dialogue Box/Next Button");
		Do("wait 30", "click Wanted Poster/Close Button", "wait 2");
		return dir;
	}

	/// <summary>NewGame, then tutorial 1 played through: "Carl" (employee type 9) hired, his
	/// research reported, the tutorial closed.</summary>
	public static string AfterTutorial1()
	{
		string dir = NewGame();
		Do("click", "click Main HUD Panel/Opportunities Button", "wait 2", "click Opportunities Menu/Card 0", "wait 2",
			"click Opportunity/Purchase Button", "wait 3", "type Carl", "click Enter Name/Done Button", "wait 7",
			"click Dialogue Box/Next Button", "wait 2", "click Employees/Employee 9", "wait 1",
			"click Research Options/Research Products", "wait 17", "click Employees/Employee 9", "wait 3",
			"click Opportunity/Close Button", "wait 3", "click Tutorial/Close Button", "wait 1");
		return dir;
	}

	/// <summary>Runs typed commands in order and returns what they print.</summary>
	public static string Do(params string[] lines)
	{
		StringBuilder sb = new StringBuilder();
		foreach (string line in lines)
			sb.AppendLine(Commands.Execute(line));
		return sb.ToString();
	}

	/// <summary>The text of the label at path, or null when it is not on screen.</summary>
	public static string Text(string path)
	{
		GameObject go = Commands.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	public static bool Shown(string path)
	{
		return Commands.Find(path) != null;
	}
}

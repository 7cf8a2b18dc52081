using UnityEngine;

/// <summary>The scenes the start knows, each built by its builder when loaded.</summary>
public static class Scenes
{
	public static void Register()
	{
		Application.RegisterLevel("MainState", MainStateScene.Build);
		Application.RegisterLevel("GameState", GameStateScene.Build);
	}
}

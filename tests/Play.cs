using UnityEngine;
using Xunit;

// Plays the program as a user would, through the engine stand-in's host entry.
public static class Play
{
	public static void start(string scene = "menu")
	{
		EngineHost.start(new[] { "menu", "game", "dice" }, scene);
	}

	public static void click(string name)
	{
		Assert.True(EngineHost.tap(name), "no active object named " + name + "\n" + EngineHost.screen());
	}

	public static void wait(float seconds)
	{
		EngineHost.wait(seconds);
	}

	public static string screen()
	{
		return EngineHost.screen();
	}

	public static bool isShown(string name)
	{
		return EngineHost.findActive(name) != null;
	}

	/// <summary>
	/// From the main menu through the start menu and the seat order to the first turn of a solo
	/// game.
	/// </summary>
	public static void newSoloGame()
	{
		start();
		click("NewGameButton");
		wait(0.5f);
		click("StartMenu_StartButton");
		wait(3.5f);
		click("QueueMenu_OKButton");
		wait(1f);
	}
}

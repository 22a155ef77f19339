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
		soloGameFromMenu();
	}

	public static void soloGameFromMenu()
	{
		click("NewGameButton");
		wait(0.5f);
		click("StartMenu_StartButton");
		wait(3.5f);
		click("QueueMenu_OKButton");
		wait(1f);
	}

	public static AbstractPlayer player(int id)
	{
		return PawnController.getPlayer(id).getModel();
	}

	public static AbstractPlayer human()
	{
		return player(PawnController.humanId);
	}

	/// <summary>
	/// A new solo game played on until the human's Roll button shows.
	/// </summary>
	public static AbstractPlayer toHumanTurn()
	{
		newSoloGame();
		return nextHumanTurn();
	}

	/// <summary>
	/// Plays on until the human's Roll button shows.
	/// </summary>
	public static AbstractPlayer nextHumanTurn()
	{
		for (int i = 0; i < 240 && !isShown("RollButton"); i++) {
			wait(0.5f);
		}
		Assert.True(isShown("RollButton"), screen());
		return human();
	}

	/// <summary>
	/// Taps Roll, then lands the two dice on the given faces instead of the random throw.
	/// </summary>
	public static void roll(int a, int b)
	{
		click("RollButton");
		PawnController.instance.diceController.Reset();
		PawnController.instance.RollCompleteMessageFromRealDices(new Vector2(a, b));
		wait(3f);
	}

	/// <summary>
	/// Runs the Host program on the typed lines and returns what it printed.
	/// </summary>
	public static string host(string typed, params string[] arguments)
	{
		System.IO.TextReader input = System.Console.In;
		System.IO.TextWriter output = System.Console.Out;
		System.IO.StringWriter printed = new System.IO.StringWriter();
		System.Console.SetIn(new System.IO.StringReader(typed));
		System.Console.SetOut(printed);
		try {
			Program.Main(arguments);
		} finally {
			System.Console.SetIn(input);
			System.Console.SetOut(output);
		}
		return printed.ToString();
	}
}

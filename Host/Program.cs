using System;
using System.Globalization;
using UnityEngine;

// The console program that plays the engine's part: it loads the scenes and turns typed commands
// into taps, back-key presses and keyboard text, and lets game time pass.
public static class Program
{
	public static readonly string[] buildScenes = { "menu", "game", "dice" };
	// The game time that passes after the start and after a tap, a back-key press or typed text, as
	// between a person's taps.
	const float tapMoment = 0.2f;

	public static int Main(string[] args)
	{
		string scene = "menu";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--seed" && i + 1 < args.Length) {
				Environment.SetEnvironmentVariable("GAME_SEED", args[++i]);
			} else {
				scene = args[i];
			}
		}
		EngineHost.start(buildScenes, scene);
		EngineHost.wait(tapMoment);
		string line;
		while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (command) {
			case "":
				break;
			case "click":
				if (!EngineHost.tap(argument)) {
					Console.WriteLine("no active object named " + argument);
				}
				EngineHost.wait(tapMoment);
				break;
			case "back":
				EngineHost.back();
				EngineHost.wait(tapMoment);
				break;
			case "type":
				if (!EngineHost.type(argument)) {
					Console.WriteLine("no keyboard is open");
				}
				EngineHost.wait(tapMoment);
				break;
			case "wait":
				float seconds;
				if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
					EngineHost.wait(seconds);
				} else {
					Console.WriteLine("wait takes seconds, e.g. wait 2.5");
				}
				break;
			case "show":
				Console.WriteLine(EngineHost.screen());
				break;
			case "quit":
				return 0;
			default:
				Console.WriteLine("commands: click NAME, back, type TEXT, wait SECONDS, show, quit");
				break;
			}
		}
		if (EngineHost.quitRequested) {
			Console.WriteLine("the application quit");
		}
		return 0;
	}
}

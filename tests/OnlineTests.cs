using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// An online game: the relay stand-in and two Host processes play it as two users would.
public class OnlineTests
{
	// A child process fed through stdin whose output lines are queued as they come.
	class Proc
	{
		public Process process;
		/// <summary>
		/// Filled from the output event on another thread and emptied by line() on the test thread,
		/// so it needs a thread-safe blocking queue.
		/// </summary>
		public BlockingCollection<string> lines = new BlockingCollection<string>();

		public Proc(string dll, string arguments, string relay)
		{
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + arguments);
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.UseShellExecute = false;
			// The relay gets null here. Each Host gets the relay address, its own new prefs file
			// and English text, so the asserted strings match.
			if (relay != null) {
				info.Environment["GAME_RELAY"] = relay;
				info.Environment["GAME_PREFS"] = Sandbox.newPrefsFile();
				info.Environment["GAME_LANGUAGE"] = "English";
			}
			process = Process.Start(info);
			// Null Data only marks the end of the stream and is not queued. The handler is
			// attached before BeginOutputReadLine so no line is missed.
			process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
			process.BeginOutputReadLine();
		}

		public string line()
		{
			string text;
			// Waits up to 20 seconds for a line, then fails and names the silent process instead
			// of hanging.
			Assert.True(lines.TryTake(out text, 20000), "no output from " + process.StartInfo.Arguments);
			return text;
		}

		public void send(string command)
		{
			process.StandardInput.WriteLine(command);
		}

		// The Host's `show` output ends with the line of tappable names.
		public string screen()
		{
			send("show");
			string text = "";
			string next;
			do {
				next = line();
				text += next + "\n";
			} while (!next.StartsWith("tap:"));
			return text;
		}

		// Lets game time pass, with short real-time pauses for the relay, until the screen holds text.
		public string until(string text)
		{
			string shown = screen();
			// Up to 30 rounds of 100 ms real time plus 0.5 s game time, which is at most 15 s of
			// game time, before the assert below fails with the last screen.
			for (int i = 0; i < 30 && !shown.Contains(text); i++) {
				Thread.Sleep(100);
				send("wait 0.5");
				shown = screen();
			}
			Assert.Contains(text, shown);
			return shown;
		}
	}

	[Fact]
	public void twoHostsMeetInARoomAndEachBoardFollowsTheOthersTurn()
	{
		Sandbox.run(() => {
			// From an assembly in tests/bin/Debug/net10.0, the configuration is "Debug" (the
			// folder above) and root is four levels up, the parent of tests. Host and the relay
			// are looked up under the same configuration.
			string tests = Path.GetDirectoryName(typeof(OnlineTests).Assembly.Location);
			string configuration = Path.GetFileName(Path.GetDirectoryName(tests));
			string root = Path.GetFullPath(Path.Combine(tests, "..", "..", "..", ".."));
			string host = Path.Combine(root, "Host", "bin", configuration, "net10.0", "Host.dll");
			List<Proc> started = new List<Proc>();
			try {
				// Port 0 lets the relay pick a free port. Its first line, "relay listening on
				// <address>", is turned into the address the Hosts are given.
				Proc relay = new Proc(Path.Combine(root, "stubs", "Relay", "bin", configuration, "net10.0", "Relay.dll"), "--port 0", null);
				started.Add(relay);
				string address = relay.line().Replace("relay listening on ", "");
				Proc a = new Proc(host, "--seed 1", address);
				started.Add(a);
				Proc b = new Proc(host, "--seed 3", address);
				started.Add(b);

				a.send("click NewOnlineGameButton");
				a.until("Waiting for more players");
				b.send("click NewOnlineGameButton");
				b.until("Waiting for more players");
				// A's lobby shows its start button only once B has joined, and it must list B's
				// own name as Player1.
				string lobby = a.until("LobbyMenu_StartButton");
				Assert.Contains("Player1/Name: " + value(b.screen(), "UI/LobbyMenu/PlayerName: "), lobby);
				a.send("click LobbyMenu_StartButton");
				// B is in the game once its second info panel appears.
				b.until("InfoPanel1/Name");

				string boughtByA = playTurn(a);
				// Real time for the relay to carry the mover's last actions before the watcher's
				// screen is read.
				Thread.Sleep(300);
				followed(a, b.until("RollButton"), b, boughtByA);
				string boughtByB = playTurn(b);
				Thread.Sleep(300);
				followed(b, a.until("RollButton"), a, boughtByB);
			} finally {
				foreach (Proc p in started) {
					try {
						// Kill(true) ends each whole process tree. Errors are swallowed so one
						// process that has already exited does not stop the others from being
						// killed.
						p.process.Kill(true);
						p.process.WaitForExit(5000);
					} catch (Exception) {
					}
				}
			}
		});
	}

	// What another client reports: the card it took goes to the end of this client's deck, and a
	// leaver who holds no seat replaces nobody by a robot.
	[Fact]
	public void otherClientsTakenCardGoesLastAndALeaverWithNoSeatChangesNone()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			// cardTaken is private, so reflection calls it just as an incoming message would.
			System.Reflection.MethodInfo cardTaken = typeof(OnlineController).GetMethod("cardTaken", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			foreach (bool chance in new[] { true, false }) {
				ChanceController.Card[] deck = chance ? ChanceController.instance.chances : ChanceController.instance.chests;
				for (int i = 0; i < 2; i++) {
					if (chance) ChanceController.takeRandomChanceCard(); else ChanceController.takeRandomChestCard();
				}
				// Two draws come first, so deck[2] is the next card to deal. The card reported as
				// taken is searched from index 3 on, so it is not that card, and it is one that
				// neither moves a pawn nor involves jail.
				int taken = Array.FindIndex(deck, 3, card => !card.moveCard && !card.goToJailCard && !card.outOfJailCard);
				string title = deck[taken].textEnglish;
				string dealtNext = deck[2].textEnglish;
				cardTaken.Invoke(OnlineController.instance, new object[] { PawnController.humanId, title });
				Assert.Equal(title, deck[deck.Length - 1].textEnglish);
				Assert.Equal(dealtNext, deck[2].textEnglish);
			}

			string[] names = Array.ConvertAll(new[] { 0, 1, 2, 3 }, id => Play.player(id).playerName + Play.player(id).isConnected);
			// The constructor is internal, so reflection builds a remote player with id 9, which
			// holds none of the seats 0 to 3.
			PhotonPlayer leaver = (PhotonPlayer)Activator.CreateInstance(typeof(PhotonPlayer), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { 9, "EVE", false }, null);
			OnlineController.instance.OnPhotonPlayerDisconnected(leaver);
			Assert.Equal(names, Array.ConvertAll(new[] { 0, 1, 2, 3 }, id => Play.player(id).playerName + Play.player(id).isConnected));
		});
	}

	// Rolls, buys where it lands and ends the turn; returns the bought square's title.
	static string playTurn(Proc player)
	{
		string bought = null;
		player.send("click RollButton");
		// At most 12 one-second rounds. Each round buys when a Buy button shows and ends the turn
		// when End Turn shows. Otherwise it rolls again or closes a chance card.
		for (int i = 0; i < 12; i++) {
			player.send("wait 1");
			string shown = player.screen();
			// Only the words after the last "tap:" are searched, so a button name that appears in
			// some screen text is not taken for a tappable one.
			string[] tap = shown.Substring(shown.LastIndexOf("tap:")).Split(' ');
			if (Array.IndexOf(tap, "BuyMenu_BuyButton") >= 0) {
				bought = value(shown, "UI/BuyMenu/Title: ");
				player.send("click BuyMenu_BuyButton");
			} else if (Array.IndexOf(tap, "EndTurnButton") >= 0) {
				player.send("click EndTurnButton");
				// The turn must have bought something. Both Hosts' seeds are fixed, which the test
				// relies on to land on a square for sale.
				Assert.NotNull(bought);
				return bought;
			} else if (Array.IndexOf(tap, "RollButton") >= 0 || Array.IndexOf(tap, "ChanceMenu_OKButton") >= 0) {
				player.send("click " + (Array.IndexOf(tap, "RollButton") >= 0 ? "RollButton" : "ChanceMenu_OKButton"));
			}
		}
		Assert.Fail("the turn did not end:\n" + player.screen());
		return null;
	}

	// The watcher's info panels show the mover's cash as the mover sees it, and the square the mover
	// bought, tapped on the watcher's own turn, names the mover as its owner.
	static void followed(Proc mover, string watcherScreen, Proc watcher, string bought)
	{
		string moverScreen = mover.screen();
		string name = value(moverScreen, "UI/GameUI/InfoPanel0/Name: ");
		string cash = value(moverScreen, "UI/GameUI/InfoPanel0/Cash: ");
		// The mover's cash must not read 15.00M. The watcher's panel 1 must then hold the mover's
		// name and that cash on two lines in a row.
		Assert.NotEqual("15.00M", cash);
		Assert.Contains("InfoPanel1/Name: " + name + "\nUI/GameUI/InfoPanel1/Cash: " + cash + "\n", watcherScreen);
		// A board square is tapped by its index in BoardTable.squares, which is its object name.
		// The 0.2 s of game time lets its land card open.
		watcher.send("click " + Array.FindIndex(BoardTable.squares, square => square.title == bought));
		watcher.send("wait 0.2");
		string card = watcher.screen();
		Assert.Contains("UI/LandInfoMenu/Title: " + bought + "\n", card);
		Assert.Contains("UI/LandInfoMenu/OwnerName: " + name + "\n", card);
		watcher.send("click LandInfoMenu_CloseButton");
	}

	/// <summary>
	/// Returns the rest of the line after the prefix: "UI/X: 3.00M\n" with prefix "UI/X: " gives
	/// "3.00M". It fails, showing the screen, if the prefix is missing. The line needs an ending
	/// newline, which Proc.screen always adds.
	/// </summary>
	static string value(string screen, string prefix)
	{
		int start = screen.IndexOf(prefix);
		Assert.True(start >= 0, prefix + " not shown:\n" + screen);
		start += prefix.Length;
		return screen.Substring(start, screen.IndexOf('\n', start) - start);
	}
}

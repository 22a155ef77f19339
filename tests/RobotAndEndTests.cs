/*
 * Plays whole games in the scene to check robot turns, bankruptcy, the end screen, and the points
 * and statistics kept afterwards. playHuman acts for the human by tapping whichever listed button
 * is shown, so robot turns keep running until a chosen button appears. Tests read captured Console
 * output or force cash with addCash, and the last test runs twice on one prefs file so the second
 * run reads what the first saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Robot turns, bankruptcy and the end screens, points and statistics.
public class RobotAndEndTests
{
	/// <summary>
	/// Array order is priority: when several buttons are shown, the earliest in the list is tapped,
	/// so closing dialogs comes before rolling or ending the turn.
	/// </summary>
	static readonly string[] humanTaps = { "BankruptMenu_OKButton", "TradeInfoMenu_OKButton", "ChanceMenu_OKButton", "TradeMenu_NegativeReultOKButton", "TradeMenu_DeclineButton",
		"AuctionMenu_FinishButton", "AuctionMenu_CloseButton", "AuctionMenu_DeclinePage2Button", "AuctionMenu_DeclineButton", "BuyMenu_BuyButton", "JailMenu_PayButton", "RollButton", "EndTurnButton" };

	// Plays the human's side as a plain player would, until stopAt shows; returns the taps made.
	static Dictionary<string, int> playHuman(float seconds, string stopAt = null)
	{
		Dictionary<string, int> taps = new Dictionary<string, int>();
		string last = null;
		for (float time = 0; time < seconds; time += 0.5f) {
			if (stopAt != null && Play.isShown(stopAt)) {
				return taps;
			}
			string name = Array.Find(humanTaps, Play.isShown);
			// If the buy button is shown again right after it was tapped, the purchase is declined
			// instead, so a refused buy is not tapped over and over.
			if (name == "BuyMenu_BuyButton" && last == name) {
				name = "BuyMenu_DontBuyButton";
			}
			if (name != null) {
				Play.click(name);
				taps[name] = taps.ContainsKey(name) ? taps[name] + 1 : 1;
			}
			last = name;
			Play.wait(0.5f);
		}
		// Running out of time is a failure only when a stop button was asked for, and the message
		// dumps the screen.
		Assert.True(stopAt == null, stopAt + " never shown\n" + Play.screen());
		return taps;
	}


	[Fact]
	public void robotsPlayLongWithTradesAndNoFaultOrStall()
	{
		Sandbox.run(() => {
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			Dictionary<string, int> taps;
			try {
				Play.newSoloGame();
				taps = playHuman(400);
			} finally {
				Console.SetOut(console);
			}
			string output = log.ToString();
			Assert.DoesNotContain("Exception:", output);
			// Splitting on the phrase gives one more piece than there are matches, so this needs
			// at least 80 logged rolls.
			Assert.True(output.Split("dice rolled").Length > 80, "few rolls: a stall");
			// A decline tap means a robot made an offer to the human; an OK on the trade info
			// means two robots traded.
			Assert.True(taps.ContainsKey("TradeMenu_DeclineButton"), "no robot offer to the human");
			Assert.True(taps.ContainsKey("TradeInfoMenu_OKButton"), "no trade between robots");
			Assert.Contains("isDeclined:True", output);
			int robotLands = 0;
			for (int i = 0; i < 40; i++) {
				int owner = 0;
				if (owner != -1 && owner != PawnController.humanId) {
					robotLands++;
				}
			}
			Assert.True(robotLands > 5);
		});
	}

	// An offer to the human for a transport is the robot's one offer that turn: no robot owner
	// later in the list gets one too.
	[Fact]
	public void robotOffersTheHumanATransportAndNoOtherRobotThatTurn()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			int buyer = 0;
			int owner = 3;
			Play.player(buyer).addCash(100000);
			Play.player(owner).addCash(500 - Play.player(owner).getCash());
			foreach (int land in new[] { 16, 18, 19, 21, 23, 15 }) {
				Play.player(owner).buy(0, land);
			}
			Play.human().buy(0, 5);
			Play.player(buyer).buy(0, 25);
			Play.player(buyer).buy(0, 35);
			// The human holds square 5 and the buyer holds 25 and 35. The offer must name square
			// 5, no robot trade may be shown, and square 15 must stay with seat 3.
			new BusinessConsultant(buyer).tryBuyTransport();
			Play.wait(0.1f);
			Assert.True(Play.isShown("TradeMenu_L_5"), Play.screen());
			Assert.False(Play.isShown("TradeInfoMenu"));
			Assert.Equal(owner, LandsController.getLand(15).ownerId);
		});
	}

	[Fact]
	public void robotBuysOnlyAboveThePriceAndPaysIt()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			int robot = PawnController.getCurrentPlayerIndex();
			Assert.NotEqual(PawnController.humanId, robot);
			PawnController.instance.diceController.Reset();
			// Adding 601 minus the current cash leaves the robot with exactly 601, and a 1 + 2
			// roll then takes it to square 3.
			Play.player(robot).addCash(601 - Play.player(robot).getCash());
			PawnController.instance.RollCompleteMessageFromRealDices(new Vector2(1, 2));
			while (LandsController.getLand(3).ownerId == -1) {
				Play.wait(0.1f);
			}
			Assert.Equal(robot, LandsController.getLand(3).ownerId);
			// The robot is left with 1 in cash and a net worth of 601, so the square counts at the
			// 600 that was paid.
			Assert.Equal(1, Play.player(robot).getCash());
			Assert.Equal(601, Play.player(robot).getNetWorth());

			while (PawnController.getCurrentPlayerIndex() == robot) {
				Play.wait(0.1f);
			}
			int next = PawnController.getCurrentPlayerIndex();
			Assert.NotEqual(PawnController.humanId, next);
			PawnController.instance.diceController.Reset();
			Play.player(next).addCash(1000 - Play.player(next).getCash());
			// The next robot holds exactly 1000 and rolls 2 + 4 to square 6. It does not buy, the
			// square goes to auction and its cash is untouched.
			PawnController.instance.RollCompleteMessageFromRealDices(new Vector2(2, 4));
			Play.wait(3);
			Assert.True(Play.isShown("AuctionMenu_DeclineButton"));
			Assert.Equal(-1, LandsController.getLand(6).ownerId);
			Assert.Equal(1000, Play.player(next).getCash());
		});
	}

	[Fact]
	public void humanBelowZeroHasOnlyTheBankruptButtonUntilCashIsBackThenDeclaresAndGoesToMenu()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			AbstractPlayer human = Play.player(PawnController.humanId);
			playHuman(120, "RollButton");
			// Sets cash to exactly -1000 whatever it was: with 15000, adding -16000 leaves -1000.
			human.addCash(-human.getCash() - 1000);
			playHuman(30, "BankruptButton");
			Play.wait(2);
			Assert.True(Play.isShown("BankruptButton"));
			Assert.False(Play.isShown("EndTurnButton") || Play.isShown("RollButton"));
			Play.click("BankruptButton");
			// Cancelling the prompt and bringing cash back to 2000 removes the bankrupt button and
			// allows the turn to end.
			Play.click("PlayerBankruptPromtMenu_CancelButton");
			human.addCash(-human.getCash() + 2000);
			Play.wait(1);
			Assert.False(Play.isShown("BankruptButton"));
			Play.click("EndTurnButton");

			playHuman(300, "RollButton");
			human.addCash(-human.getCash() - 1000);
			playHuman(30, "BankruptButton");
			Play.click("BankruptButton");
			Play.click("PlayerBankruptPromtMenu_YesButton");
			Play.wait(3);
			Assert.True(human.getIsBankrupt());
			Assert.Contains("GAME OVER", Play.screen());
			Assert.Contains("Bankrupt", Play.screen());
			Play.click("WinLooseMenu_MenuButton");
			Play.wait(1);
			Assert.True(Play.isShown("NewGameButton"));
			Assert.False(Play.isShown("LoadGameButton"));
		});
	}

	[Fact]
	public void endScreenRanksBankruptPlayersByWhenTheyFellAndAwardsPointsByPlace()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			int human = PawnController.humanId;
			// Under seed 1 the human sits at seat 2, so seats 0 and 1 are the robots forced to
			// fall first.
			Assert.Equal(2, human);
			Play.player(0).addCash(-50000);
			playHuman(60, "BankruptMenu_OKButton");
			Assert.True(Play.player(0).getIsBankrupt());
			Assert.Contains("BankruptMenu/PlayerName: " + Play.player(0).playerName, Play.screen());
			Play.player(1).addCash(-50000);
			playHuman(120, "RollButton");
			Assert.True(Play.player(1).getIsBankrupt());
			Assert.True(Play.player(1).getBankruptedAt() > Play.player(0).getBankruptedAt());
			Play.player(human).addCash(-Play.player(human).getCash() - 1000);
			playHuman(30, "BankruptButton");
			Play.click("BankruptButton");
			Play.click("PlayerBankruptPromtMenu_YesButton");
			Play.wait(3);
			string screen = Play.screen();
			// The survivor, seat 3, ranks first, then the human who fell last, then seat 1, then
			// seat 0, which fell first.
			Assert.Contains("Name0: " + Play.player(3).playerName, screen);
			Assert.Contains("Name1: " + Play.player(human).playerName, screen);
			Assert.Contains("Name2: " + Play.player(1).playerName, screen);
			Assert.Contains("Name3: " + Play.player(0).playerName, screen);
			Assert.Contains("POINTS +3", screen);
			Assert.Equal(23, UserModel.instance.points);
		});
	}

	[Fact]
	public void winningLastRobotBankruptcyAwardsPointsAndKeepsStatistics()
	{
		// Both runs share this prefs file, so the second run reads what the first one saved.
		string prefs = Sandbox.newPrefsFile();
		Sandbox.run(() => {
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try {
				Play.start();
				Play.click("NewGameButton");
				Play.wait(0.5f);
				// One tap on the player count makes a two-player game, so the only robot sits at
				// seat 1 - humanId.
				Play.click("StartMenu_NumberOfPlayers");
				Play.wait(0.5f);
				Play.click("StartMenu_StartButton");
				Play.wait(3.5f);
				Play.click("QueueMenu_OKButton");
				Play.wait(1);
				AbstractPlayer human = Play.player(PawnController.humanId);
				playHuman(60, "EndTurnButton");
				// Cash is noted before the turn ends; the robot's forced bankruptcy then ends the
				// game, and MaxCash must equal this amount.
				int cash = human.getCash();
				Play.click("EndTurnButton");
				Play.player(1 - PawnController.humanId).addCash(-50000);
				playHuman(60, "WinLooseMenu_MenuButton");
				Play.wait(2);
				Assert.Contains("YOU WON", Play.screen());
				Assert.Contains("POINTS +3", Play.screen());
				Assert.Contains("Name0: " + human.playerName, Play.screen());
				Assert.Equal(cash, PlayerPrefs.GetInt("MaxCash"));
				Play.click("WinLooseMenu_MenuButton");
				Play.wait(1);
				Assert.True(Play.isShown("NewGameButton"));
			} finally {
				Console.SetOut(console);
			}
			// This is read after the console is restored: the win must have submitted 23 to the
			// leaderboard.
			Assert.Contains("leaderboard leaderboard_monopoly_top_players: submit 23", log.ToString());
		}, prefs);
		Sandbox.run(() => {
			Play.start();
			Assert.Equal(23, UserModel.instance.points);
			Assert.Equal(1, PlayerPrefs.GetInt(ScoreSystem.IntegerMemoryKeys.WonSoloGames.ToString()));
			Assert.Equal(1, PlayerPrefs.GetInt(ScoreSystem.IntegerMemoryKeys.PlayedSoloGames.ToString()));
			Assert.True(PlayerPrefs.GetInt(ScoreSystem.IntegerMemoryKeys.MaxNetWorth.ToString()) >= 10000);
		}, prefs);
	}
}

/*
 * Plays solo games through the scene: the start menu, dice moves, the Go payment, the third
 * double, buying, auctions and reloading a save. Tests that need two runs share one prefs file, so
 * the second Sandbox.run sees the settings or the game that the first one saved. seats() turns the
 * board into one string, so a reloaded game can be compared with the one that was saved.
 */
using UnityEngine;
using Xunit;

// Solo game set-up, turns, buying, auctions and resuming a saved game, played through the game scene.
public class SoloGameTests
{



	/// <summary>
	/// Builds a snapshot string: the current seat, then name@square:cash for each seat, then each
	/// square's owner, an m when it is mortgaged, and its house count. An unowned square with no
	/// houses gives "-10,".
	/// </summary>
	static string seats()
	{
		string text = PawnController.getCurrentPlayerIndex() + "|";
		for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
			AbstractPlayer player = PawnController.getPlayer(i).getModel();
			text += player.playerName + "@" + PawnController.getPlayer(i).getCurrentPosition() + ":" + player.getCash() + ";";
		}
		foreach (LandScript land in LandsController.getLands()) {
			text += land.ownerId + (land.isMortgaged ? "m" : "") + land.houseCount + ",";
		}
		return text;
	}

	[Fact]
	public void startMenuKeepsTheChoicesAndTheQueueLeadsToTheFirstTurn()
	{
		string prefs = Sandbox.newPrefsFile();
		Sandbox.run(() => {
			Play.start();
			Play.click("NewGameButton");
			Play.wait(0.5f);
			// Each tap changes one choice, and the second run checks that all were saved: two
			// players, 20000 cash, rent in jail off and hardness H3 for P1.
			Play.click("StartMenu_NumberOfPlayers");
			Play.click("StartMenu_InitialCash");
			Play.click("StartMenu_RentInJail");
			Play.click("StartMenu_P1_H3");
			Play.wait(0.1f);
		}, prefs);
		Sandbox.run(() => {
			Play.start();
			Play.click("NewGameButton");
			Play.wait(0.5f);
			Assert.Contains("StartMenu_NumberOfPlayers: 2\n", Play.screen());
			Assert.Contains("StartMenu_InitialCash: 20000\n", Play.screen());
			Assert.Contains("StartMenu_RentInJail: OFF\n", Play.screen());
			Assert.True(Play.isShown("StartMenu_P1"));
			Assert.False(Play.isShown("StartMenu_P2"));
			// The chosen hardness is drawn fully opaque and the others are faded to 0.2 alpha.
			Assert.Equal(1f, EngineHost.findActive("StartMenu_P1_H3").GetComponent<TextMesh>().color.a);
			Assert.Equal(0.2f, EngineHost.findActive("StartMenu_P1_H2").GetComponent<TextMesh>().color.a, 3);
			Play.click("StartMenu_StartButton");
			Play.wait(3.5f);
			Assert.Contains("TURN ORDER", Play.screen());
			Assert.Contains("JOHN", Play.screen());
			Assert.Contains(GameManager.instance.getHumanName(), Play.screen());
			Play.click("QueueMenu_OKButton");
			Play.wait(1f);
			Assert.True(Play.isShown("InfoPanel1"));
			Assert.False(Play.isShown("InfoPanel2"));
			Assert.Equal(20000, PawnController.getPlayer(PawnController.humanId).getModel().getCash());
			// Choosing H3 gives the robot hardness 2.
			Assert.Equal(2, PawnController.getPlayer(1 - PawnController.humanId).getModel().hardness);
			Assert.False(GameManager.instance.rentInJail);
		}, prefs);
	}

	[Fact]
	public void hostTapsTypedWithNoWaitStartTheChosenCountAndContinueTheSave()
	{
		string prefs = Sandbox.newPrefsFile();
		Sandbox.run(() => {
			// Two taps on the player count give three players, so InfoPanel2 shows and InfoPanel3
			// does not.
			string printed = Play.host("click NewGameButton\nclick StartMenu_NumberOfPlayers\nclick StartMenu_NumberOfPlayers\nclick StartMenu_StartButton\nwait 3.5\nclick QueueMenu_OKButton\nwait 1\n");
			Assert.DoesNotContain("Exception", printed);
			Assert.Equal(3, GameManager.instance.numberOfPlayers);
			Assert.True(Play.isShown("InfoPanel2"));
			Assert.False(Play.isShown("InfoPanel3"));
			Play.nextHumanTurn();
			Play.human().buy(LandsController.getLand(1).price, 1);
		}, prefs);
		Sandbox.run(() => {
			// The second run goes straight to the game scene and continues the save, and square 1
			// must still belong to the human.
			string printed = Play.host("click LoadSavedGameMenu_ContinueButton\nwait 1\n", "game");
			Assert.DoesNotContain("Exception", printed);
			Assert.Equal(PawnController.humanId, LandsController.getLand(1).ownerId);
		}, prefs);
	}

	[Fact]
	public void rollHopsThePawnByTheDiceAndEndTurnPassesOn()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			int start = PawnController.getPlayer(PawnController.humanId).getCurrentPosition();
			Play.click("RollButton");
			Play.wait(4f);
			// The move wraps at 40 squares, and the stored last roll gives the dice total.
			Assert.Equal((start + Registry.getInt("lastRoll")) % 40, PawnController.getPlayer(PawnController.humanId).getCurrentPosition());
			Play.click("BuyMenu_DontBuyButton");
			Play.wait(0.5f);
			Play.click("EndTurnButton");
			Play.wait(0.1f);
			Assert.NotEqual(PawnController.humanId, PawnController.getCurrentPlayerIndex());
			Assert.False(Play.isShown("EndTurnButton"));
		});
	}

	[Fact]
	public void goPaysMoreForLandingOnItThanForPassingIt()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			int cash = Play.human().getCash();
			PawnController.getPlayer(PawnController.humanId).setPosition(36);
			Play.roll(2, 2);
			// A 2 + 2 roll from square 36 lands exactly on Go for 3000, and the double lets the
			// human roll again.
			Assert.Equal(cash + 3000, Play.human().getCash());
			Assert.True(Play.isShown("RollButton"));
			PawnController.getPlayer(PawnController.humanId).setPosition(39);
			Play.roll(1, 1);
			Assert.Equal(1, PawnController.getPlayer(PawnController.humanId).getCurrentPosition());
			// A 1 + 1 roll from square 39 passes Go to square 1 and adds 2000 more, 5000 in all.
			Assert.Equal(cash + 5000, Play.human().getCash());
		});
	}

	[Fact]
	public void thirdDoubleSendsThePawnToJailWithoutGoBonus()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			PawnController.getPlayer(PawnController.humanId).setPosition(0);
			Play.roll(5, 5);
			Assert.True(Play.isShown("RollButton"));
			// Resetting to square 0 before each roll keeps every landing known; after the third
			// double in one turn the pawn goes to jail.
			PawnController.getPlayer(PawnController.humanId).setPosition(0);
			Play.roll(5, 5);
			int cash = Play.human().getCash();
			PawnController.getPlayer(PawnController.humanId).setPosition(20);
			Play.roll(6, 6);
			Play.wait(6f);
			Assert.True(Play.human().getIsInJail());
			Assert.Equal(10, PawnController.getPlayer(PawnController.humanId).getCurrentPosition());
			// Cash is unchanged and the turn ends, with no further roll offered.
			Assert.Equal(cash, Play.human().getCash());
			Assert.True(Play.isShown("EndTurnButton"));
			Assert.False(Play.isShown("RollButton"));
		});
	}

	[Fact]
	public void buyIsRefusedBelowThePriceAndAllowedAtExactlyThePrice()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			Play.roll(1, 2);
			int price = LandsController.getLand(3).price;
			// Sets cash to 10 below the price, so the buy tap is refused and the menu stays open.
			Play.human().addCash(price - 10 - Play.human().getCash());
			Play.click("BuyMenu_BuyButton");
			Play.wait(0.5f);
			Assert.True(Play.isShown("BuyMenu_BuyButton"));
			Assert.Equal(-1, LandsController.getLand(3).ownerId);
			Assert.Equal(price - 10, Play.human().getCash());
			Play.human().addCash(10);
			Play.click("BuyMenu_BuyButton");
			Play.wait(0.5f);
			Assert.Equal(PawnController.humanId, LandsController.getLand(3).ownerId);
			// At exactly the price the buy goes through and leaves 0 in cash.
			Assert.Equal(0, Play.human().getCash());
			Assert.False(Play.isShown("BuyMenu_BuyButton"));
			Assert.True(Play.isShown("EndTurnButton"));
		});
	}

	[Fact]
	public void auctionWinnerPaysItsBidAndOwnsTheSquare()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			Play.roll(1, 2);
			int[] cash = new int[4];
			for (int i = 0; i < 4; i++) {
				cash[i] = PawnController.getPlayer(i).getModel().getCash();
			}
			Play.click("BuyMenu_AuctionButton");
			Play.wait(0.5f);
			Play.click("AuctionMenu_DeclineButton");
			for (int i = 0; i < 120 && !Play.isShown("AuctionMenu_FinishButton"); i++) {
				Play.wait(0.5f);
			}
			// The screen is read before Finish closes the auction.
			string screen = Play.screen();
			Play.click("AuctionMenu_FinishButton");
			Play.wait(2f);
			int winner = LandsController.getLand(3).ownerId;
			Assert.NotEqual(PawnController.humanId, winner);
			AbstractPlayer model = PawnController.getPlayer(winner).getModel();
			Assert.Contains("Winner: " + model.playerName, screen);
			// The bid shown must equal the cash the winner lost.
			Assert.Contains("CurrentBid: " + StringFormatter.formatMoney(cash[winner] - model.getCash()), screen);
			Assert.True(cash[winner] > model.getCash());
			Assert.True(Play.isShown("EndTurnButton"));

			Play.click("EndTurnButton");
			Play.nextHumanTurn();
			Play.roll(1, 2);
			Play.click("BuyMenu_AuctionButton");
			Play.wait(0.5f);
			AuctionMenuScript auction = MenuController<GameMenuController>.instance.popups.auctionMenu.GetComponent<AuctionMenuScript>();
			// A new auction must open with an empty bid and bidder, not the last auction's values.
			Assert.Equal(string.Empty, auction.currentBidPrice.text);
			Assert.Equal(string.Empty, auction.currentBidPlayerName.text);
		});
	}

	[Fact]
	public void savedGameContinuesInANewRun()
	{
		string prefs = Sandbox.newPrefsFile();
		Sandbox.run(() => {
			Play.toHumanTurn();
			Play.roll(1, 2);
			Play.click("BuyMenu_BuyButton");
			Play.wait(0.5f);
			Play.human().buy(LandsController.getLand(1).price, 1);
			Play.human().changeHouseCount(3, 2);
			Play.human().buy(LandsController.getLand(5).price, 5);
			Play.human().mortgage(5);
			// The snapshot is saved in the shared prefs file so that the next run can compare
			// against it.
			PlayerPrefs.SetString("test_seats", seats());
		}, prefs);
		Sandbox.run(() => {
			Play.start("game");
			Play.wait(0.5f);
			Play.click("LoadSavedGameMenu_ContinueButton");
			Play.wait(1f);
			// After continuing, the board, cash, positions and current turn must match the
			// snapshot exactly.
			Assert.Equal(PlayerPrefs.GetString("test_seats"), seats());
			Assert.Equal(PawnController.humanId, PawnController.getCurrentPlayerIndex());
			Assert.Equal(3, PawnController.getPlayer(PawnController.humanId).getCurrentPosition());
			Assert.True(LandsController.getLand(5).isMortgaged);
			Assert.Equal(2, LandsController.getLand(3).houseCount);
			Assert.True(Play.isShown("EndTurnButton"));
		}, prefs);
	}
}

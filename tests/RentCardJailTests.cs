/*
 * Plays the game scene through the Play helper to check rent amounts, Chance and Chest cards, the
 * jail rules and the square info card. Each test runs in its own Sandbox.run, so the seed and all
 * statics start fresh. Most tests reach the human's turn, place the pawn with setPosition and
 * force a roll, so the landing square is known, then compare cash and the buttons shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Rent, Chance / Chest / Tax / Parking cards, jail and the land card, played through the game scene.
public class RentCardJailTests
{


	// A robot's seat: the one after the human's.
	static int robotId()
	{
		// With four seats and the human at seat 3, the modulo wraps the robot to seat 0.
		return (PawnController.humanId + 1) % GameManager.instance.numberOfPlayers;
	}



	[Fact]
	public void landingOnARobotsSquarePaysItTheRent()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			Play.player(robotId()).buy(1000, 6);
			int humanCash = Play.human().getCash();
			int robotCash = Play.player(robotId()).getCash();
			// Starting from square 0 makes the 2 + 4 roll land on square 6, which the robot owns.
			PawnController.getPlayer(PawnController.humanId).setPosition(0);
			Play.roll(2, 4);
			Assert.Equal(6, PawnController.getPlayer(PawnController.humanId).getCurrentPosition());
			Assert.Equal(humanCash - 60, Play.human().getCash());
			Assert.Equal(robotCash + 60, Play.player(robotId()).getCash());
			Assert.True(Play.isShown("EndTurnButton"), Play.screen());
		});
	}

	// Ends the human's turn and lets the robots play until the human's next turn starts.
	static void toNextHumanTurn()
	{
		Play.click("EndTurnButton");
		// Gives up after 240 half-second waits without failing, so a stall shows up in the
		// caller's next assertion. The jail roll button counts too, because a jailed human never
		// sees the plain one.
		for (int i = 0; i < 240 && !Play.isShown("RollButton") && !Play.isShown("JailMenu_RollButton"); i++) {
			Play.wait(0.5f);
		}
	}

	// Rent the robot gets when the human lands on landId.
	static int rentOn(int landId)
	{
		// The result is the robot's cash change, so only rent owed to the robot is measured, and
		// no pawn moves.
		int before = Play.player(robotId()).getCash();
		Play.human().payRent(LandsController.getLand(landId));
		return Play.player(robotId()).getCash() - before;
	}

	[Fact]
	public void eachKindOfRentIsCountedByTheRules()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			AbstractPlayer robot = Play.player(robotId());
			robot.buy(600, 1);
			Assert.Equal(40, rentOn(1));
			robot.buy(600, 3);
			Assert.Equal(80, rentOn(1));
			robot.changeHouseCount(3, 2);
			Assert.Equal(750, rentOn(3));
			robot.mortgage(1);
			// Mortgaged square 1 earns nothing, and the expected rent on square 3 falls from 750
			// to 50.
			Assert.Equal(0, rentOn(1));
			Assert.Equal(50, rentOn(3));

			int[] transportRents = { 250, 500, 1000, 2000 };
			for (int i = 0; i < 4; i++) {
				// Squares 5, 15, 25 and 35 are bought one per pass, and each extra one doubles the
				// rent on square 5.
				robot.buy(2000, 5 + i * 10);
				Assert.Equal(transportRents[i], rentOn(5));
			}
			// No dice are thrown here, so the stored last roll of 7 sets the rent: 280 is 7 × 40
			// with square 12 owned, and 560 is 7 × 80 once square 29 is owned as well.
			Registry.setInt("lastRoll", 7);
			robot.buy(1500, 12);
			Assert.Equal(280, rentOn(12));
			robot.buy(1500, 29);
			Assert.Equal(560, rentOn(29));

			ChanceController.instance.doubleRent = true;
			Assert.Equal(4000, rentOn(25));
			ChanceController.instance.doubleRent = false;
			robot.setInJail(true);
			Assert.Equal(250 * 8, rentOn(35));
			// While rentInJail is on, a jailed owner still collects; once it is off, the rent is 0
			// on both square 35 and square 12.
			GameManager.instance.rentInJail = false;
			Assert.Equal(0, rentOn(35));
			Assert.Equal(0, rentOn(12));
		});
	}

	[Fact]
	public void chanceCardIsShownAndAppliedOnOk()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			PawnController.getPlayer(PawnController.humanId).setPosition(0);
			int cash = Play.human().getCash();
			// A 3 + 4 roll from square 0 lands on square 7, and with seed 1 the card dealt is the
			// one whose text is asserted.
			Play.roll(3, 4);
			Assert.Contains("InfoMenu/Message: Lucky day! New investors give you 2.00M", Play.screen());
			Play.click("ChanceMenu_OKButton");
			Play.wait(1f);
			Assert.Equal(cash + 2000, Play.human().getCash());
			Assert.True(Play.isShown("EndTurnButton"), Play.screen());
		});
	}

	[Fact]
	public void goToJailSquareJailsThePawnAndPayingFreesItNextTurn()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			PawnController.getPlayer(PawnController.humanId).setPosition(26);
			// A 1 + 3 roll from square 26 lands on square 30, which sends the pawn to jail on
			// square 10; the four-second wait covers the move.
			Play.roll(1, 3);
			Play.wait(4f);
			Assert.True(Play.human().getIsInJail());
			Assert.Equal(10, PawnController.getPlayer(PawnController.humanId).getCurrentPosition());
			toNextHumanTurn();
			Assert.True(Play.isShown("JailMenu_PayButton"), Play.screen());
			Assert.False(Play.isShown("JailMenu_UseCardButton"));
			int cash = Play.human().getCash();
			Play.click("JailMenu_PayButton");
			Play.wait(0.5f);
			Assert.False(Play.human().getIsInJail());
			Assert.Equal(cash - 500, Play.human().getCash());
			Assert.True(Play.isShown("RollButton"), Play.screen());
		});
	}

	[Fact]
	public void jailEndsByCardByDoubleOrAfterThreeTurns()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			PawnScript pawn = PawnController.getPlayer(PawnController.humanId);
			pawn.setPosition(10);
			Play.human().setInJail(true);
			for (int turn = 1; turn <= 3; turn++) {
				// Each pass starts a jail roll by hand and replaces the dice result with a
				// non-double 1 + 2, so the pawn stays on square 10.
				PawnController.instance.doNextRoll();
				Play.wait(0.1f);
				Play.click("JailMenu_RollButton");
				PawnController.instance.diceController.Reset();
				PawnController.instance.RollCompleteMessageFromRealDices(new Vector2(1, 2));
				Play.wait(2f);
				Assert.True(Play.human().getIsInJail());
				Assert.Equal(10, pawn.getCurrentPosition());
				toNextHumanTurn();
			}
			// After three failed tries the jail roll is no longer offered, and the next roll frees
			// the pawn and moves it 3 squares to 13.
			Assert.False(Play.isShown("JailMenu_RollButton"), Play.screen());
			Play.roll(1, 2);
			Assert.False(Play.human().getIsInJail());
			Assert.Equal(13, pawn.getCurrentPosition());

			if (Play.isShown("BuyMenu_DontBuyButton")) {
				Play.click("BuyMenu_DontBuyButton");
			}
			Play.human().addJailCard();
			pawn.setPosition(10);
			Play.human().setInJail(true);
			toNextHumanTurn();
			Play.click("JailMenu_UseCardButton");
			Play.wait(0.1f);
			Assert.False(Play.human().getIsInJail());
			Assert.False(Play.human().hasJailCard());
			Assert.True(Play.isShown("RollButton"), Play.screen());

			Play.human().setInJail(true);
			PawnController.instance.doNextRoll();
			Play.click("JailMenu_RollButton");
			PawnController.instance.diceController.Reset();
			PawnController.instance.RollCompleteMessageFromRealDices(new Vector2(3, 3));
			Play.wait(3f);
			Assert.False(Play.human().getIsInJail());
			Assert.Equal(16, pawn.getCurrentPosition());
		});
	}

	[Fact]
	public void decksDealEveryCardOnceAndStartAgainPastTheLast()
	{
		Sandbox.run(() => {
			Play.start("game");
			for (int pass = 0; pass < 2; pass++) {
				// Each pass draws exactly the deck size and expects every text once; the second
				// pass shows that the deck starts again after its last card.
				Assert.Equal(29, Enumerable.Range(0, 29).Select(i => ChanceController.takeRandomChanceCard().textEnglish).Distinct().Count());
				Assert.Equal(27, Enumerable.Range(0, 27).Select(i => ChanceController.takeRandomChestCard().textEnglish).Distinct().Count());
			}
		});
	}

	[Fact]
	public void squareTapOpensItsCardWithTheActionsTheOwnerAllows()
	{
		Sandbox.run(() => {
			Play.toHumanTurn();
			Play.click("1");
			Assert.Contains("LandInfoMenu/Title: Nepal", Play.screen());
			Assert.Contains("LandInfoMenu/OwnerName: -", Play.screen());
			Assert.False(Play.isShown("LandInfoMenu_TradeButton") || Play.isShown("LandInfoMenu_MortgageButton") || Play.isShown("LandInfoMenu_BuildButton"));
			Play.click("LandInfoMenu_CloseButton");

			Play.human().buy(600, 1);
			Play.human().buy(600, 3);
			Play.player(robotId()).buy(1000, 6);
			Play.click("1");
			// With squares 1 and 3 both the human's, square 1 offers mortgage and build but no
			// trade, while a robot's square offers only trade.
			Assert.True(Play.isShown("LandInfoMenu_MortgageButton") && Play.isShown("LandInfoMenu_BuildButton"));
			Assert.False(Play.isShown("LandInfoMenu_TradeButton"));
			Play.click("LandInfoMenu_BuildButton");
			Assert.True(Play.isShown("BuildMenu_BuyHouseButton"), Play.screen());
			Play.click("BuildMenu_CancelButton");

			Play.click("6");
			Assert.Contains("LandInfoMenu/OwnerName: " + Play.player(robotId()).playerName, Play.screen());
			Assert.True(Play.isShown("LandInfoMenu_TradeButton"));
			Assert.False(Play.isShown("LandInfoMenu_MortgageButton") || Play.isShown("LandInfoMenu_BuildButton"));
			Play.click("LandInfoMenu_TradeButton");
			Assert.True(Play.isShown("TradeMenu_SubmitButton"), Play.screen());
		});
	}
}

/*
 * Checks rules that run without a scene: a trade offer rebuilt from its parts, points taken and
 * awarded per game, and robot names and hardness per seat.
 */
using UnityEngine;
using Xunit;

// Rules that need no scene, through the game's own classes.
public class RuleTests
{
	[Fact]
	public void tradeOfferRebuiltFromItsRpcStringsKeepsItsKey()
	{
		TradeOffer sent = new TradeOffer(2, 0, 1500, 250, "3-6-", "39-");
		TradeOffer received = new TradeOffer(sent.getAId(), sent.getBId(), sent.getCash(sent.getAId()), sent.getCash(sent.getBId()),
			sent.getCardsString(sent.getAId()), sent.getCardsString(sent.getBId()));
		// The key lists both seat ids, then every card id, then both cash amounts, each followed
		// by a dash.
		Assert.Equal("2-0-3-6-39-1500-250-", received.getBigUniqueKey());
		Assert.Equal(sent.getBigUniqueKey(), received.getBigUniqueKey());
	}

	[Fact]
	public void onlineGameTakesSevenPointsAndFinishingPlaceAwardsNeverBelowZero()
	{
		Sandbox.run(() => {
			GameManager.instance.isOnline = true;
			GameManager.instance.numberOfPlayers = 4;
			UserModel.instance.points = 20;
			// Online with four players, starting a game costs 7 points, so 20 becomes 13.
			Assert.Equal(7, UserModel.instance.takePointsOnStart());
			Assert.Equal(13, UserModel.instance.points);
			// First place returns 20 and leaves the total at 40.
			Assert.Equal(20, UserModel.instance.applyGameFinishPoints(0));
			Assert.Equal(40, UserModel.instance.points);
			UserModel.instance.points = 3;
			UserModel.instance.takePointsOnStart();
			// With only 3 points, both the start charge and the last-place result stop at zero.
			Assert.Equal(0, UserModel.instance.points);
			UserModel.instance.applyGameFinishPoints(3);
			Assert.Equal(0, UserModel.instance.points);
			GameManager.instance.isOnline = false;
			GameManager.instance.numberOfPlayers = 3;
			// Offline nothing is taken at the start, and first place with three players gives 5.
			Assert.Equal(0, UserModel.instance.takePointsOnStart());
			Assert.Equal(5, UserModel.instance.applyGameFinishPoints(0));
			Assert.Equal(5, UserModel.instance.points);
		});
	}

	[Fact]
	public void robotsAreNamedAndRatedBySeatOnlineAndOffline()
	{
		Sandbox.run(() => {
			GameManager.instance.player1Hardness = 0;
			GameManager.instance.player2Hardness = 2;
			GameManager.instance.player3Hardness = 1;
			// Seat 3 gets the same hardness as seat 2, and offline also the same name.
			Assert.Equal(new[] { 0, 2, 1, 1 }, new[] { GameManager.instance.getRobotHardness(0), GameManager.instance.getRobotHardness(1), GameManager.instance.getRobotHardness(2), GameManager.instance.getRobotHardness(3) });
			GameManager.instance.isOnline = false;
			Assert.Equal(new[] { "JOHN", "ROBERT", "AMY", "AMY" }, new[] { GameManager.instance.getRobotName(0), GameManager.instance.getRobotName(1), GameManager.instance.getRobotName(2), GameManager.instance.getRobotName(3) });
			GameManager.instance.isOnline = true;
			// Online every seat gets its own lettered name.
			Assert.Equal(new[] { "ROBOT-A", "ROBOT-B", "ROBOT-C", "ROBOT-D" }, new[] { GameManager.instance.getRobotName(0), GameManager.instance.getRobotName(1), GameManager.instance.getRobotName(2), GameManager.instance.getRobotName(3) });
		});
	}
}

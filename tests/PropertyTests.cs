/*
 * Tests building, mortgaging, trading and messages through the game scene's panels, and the money
 * rules beneath them. Most tests reach the human's turn with Play, give squares to a player with
 * buy(0, id), then tap panels by name. They check the shown texts, cash and net worth, the land's
 * state, the 3D markers counted by onSquare and the values saved in PlayerPrefs. The later tests
 * call the player model and TradeOffer directly, with no panels.
 */
using UnityEngine;
using Xunit;

// Building, mortgaging, trading and messages, played from the game scene, and the rules they rest on.
public class PropertyTests
{

	// Active copies of the board's House / Hotel / MortgageBlock template on a square.
	static int onSquare(int landId, string template)
	{
		// Counts only active children, and only those whose material name equals the template
		// exactly, so markers that are hidden, or named any other way, are not counted.
		Transform square = LandsController.instance.landObjects[landId].transform;
		int count = 0;
		for (int i = 0; i < square.childCount; i++)
		{
			GameObject item = square.GetChild(i).gameObject;
			if (item.activeSelf && item.GetComponent<MeshRenderer>().material.name == template)
				count++;
		}
		return count;
	}

	[Fact]
	public void buildPanelBuysHousesOnOwnGroupAndSellsOne()
	{
		Sandbox.run(() => {
			AbstractPlayer human = Play.toHumanTurn();
			// Squares 1 and 3 are bought for the human so it owns the whole group and may build.
			human.buy(0, 1);
			human.buy(0, 3);
			int cash = human.getCash();
			Play.click("BuildButton");
			Play.click("1");
			Play.click("BuildMenu_BuyHouseButton");
			Play.click("BuildMenu_BuyHouseButton");
			// Two houses show 1.00M and cost 1000, which is 500 each.
			Assert.Contains("UI/BuildMenu/TotalValue: 1.00M", Play.screen());
			Assert.Contains("UI/BuildMenu/BuildMenu_CloseButton: PAY", Play.screen());
			Play.click("BuildMenu_CloseButton");
			Play.wait(0.5f);
			Assert.Equal(cash - 1000, human.getCash());
			Assert.Equal(2, LandsController.getLand(1).houseCount);
			Assert.Equal(2, onSquare(1, "House"));

			Play.click("1");
			Play.click("BuildMenu_SellButton");
			Assert.Contains("UI/BuildMenu/BuildMenu_CloseButton: GET", Play.screen());
			// Selling one house shows 0.25M, half its price. Cash ends 750 below the start: 1000
			// paid minus 250 back.
			Assert.Contains("UI/BuildMenu/TotalValue: 0.25M", Play.screen());
			Play.click("BuildMenu_CloseButton");
			Play.wait(0.5f);
			Assert.Equal(cash - 750, human.getCash());
			Assert.Equal(1, onSquare(1, "House"));
			Play.click("BuildFinishButton");
			Assert.True(Play.isShown("RollButton"));
		});
	}

	[Fact]
	public void mortgagePanelMortgagesAndLandCardUnmortgages()
	{
		Sandbox.run(() => {
			AbstractPlayer human = Play.toHumanTurn();
			human.buy(0, 1);
			int cash = human.getCash();
			Play.click("MortgageButton");
			Play.click("1");
			// Mortgaging square 1 pays 0.30M. Unmortgaging it costs 0.33M, which is 10% more, so
			// cash ends 30 below the start.
			Assert.Contains("UI/MortgageMenu/Price: 0.30M", Play.screen());
			Play.click("MortgageMenu_MortgageButton");
			Play.wait(0.5f);
			Assert.True(LandsController.getLand(1).isMortgaged);
			Assert.Equal(cash + 300, human.getCash());
			Assert.Equal(1, onSquare(1, "MortgageBlock"));
			Play.click("MortgageFinishButton");

			Play.click("1");
			Assert.Contains("UI/LandInfoMenu/LandInfoMenu_MortgageButton: UNMORTGAGE", Play.screen());
			Play.click("LandInfoMenu_MortgageButton");
			Assert.Contains("UI/MortgageMenu/Price: 0.33M", Play.screen());
			Play.click("MortgageMenu_UnmortgageButton");
			Play.wait(1.5f);
			Assert.False(LandsController.getLand(1).isMortgaged);
			Assert.Equal(cash - 30, human.getCash());
			Assert.Equal(0, onSquare(1, "MortgageBlock"));
			// The unmortgaged state is also saved, under a key made of the prefix and the square
			// id.
			Assert.Equal(0, PlayerPrefs.GetInt("LAND_IS_MORTGAGED1"));
		});
	}

	[Fact]
	public void tradeMenuIsRefusedThenAcceptedWithMoreCash()
	{
		Sandbox.run(() => {
			AbstractPlayer human = Play.toHumanTurn();
			AbstractPlayer john = PawnController.getPlayer(0).getModel();
			john.buy(0, 1);
			int cash = human.getCash();
			int johnCash = john.getCash();
			Play.click("TradeButton0");
			Play.click("TradeMenu_CancelButton");
			Assert.False(Play.isShown("TradeMenu"));

			Play.click("TradeButton0");
			Assert.Contains("UI/TradeMenu/Title: TRADE WITH JOHN", Play.screen());
			// Asks for John's square 1. An offer of what the 1 key enters is refused, and John,
			// player 0, keeps the square.
			Play.click("TradeMenu_R_1");
			Play.click("TradeMenu_ChangeGiveButton");
			Play.click("MoneyInput_1Button");
			Play.click("TradeMenu_MoneyInputOKButton");
			Play.click("TradeMenu_SubmitButton");
			Assert.True(Play.isShown("NegativeResultPopup"));
			Assert.Equal(0, LandsController.getLand(1).ownerId);
			Play.click("TradeMenu_NegativeReultOKButton");

			// The keypad's dot is the decimal point whatever the phone's number format.
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// de-DE writes a comma as the decimal mark. Four deletes clear the field, then 9, dot,
			// 5 must read 9.50M, which is 9500. The culture is restored before any assert can
			// fail.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			Play.click("TradeMenu_ChangeGiveButton");
			for (int i = 0; i < 4; i++)
				Play.click("MoneyInput_DeleteButton");
			Play.click("MoneyInput_9Button");
			Play.click("MoneyInput_DotButton");
			Play.click("MoneyInput_5Button");
			Play.click("TradeMenu_MoneyInputOKButton");
			System.Globalization.CultureInfo.CurrentCulture = culture;
			Assert.Contains("UI/TradeMenu/GiveCash: 9.50M", Play.screen());
			Play.click("TradeMenu_SubmitButton");
			Assert.False(Play.isShown("TradeMenu"));
			Assert.Equal(PawnController.humanId, LandsController.getLand(1).ownerId);
			Assert.Equal(cash - 9500, human.getCash());
			Assert.Equal(johnCash + 9500, john.getCash());
			Assert.Contains("UI/GameUI/InfoPanel0/Cash: " + StringFormatter.formatMoney(cash - 9500), Play.screen());
		});
	}

	[Fact]
	public void messagesShowOnTheSendersPanel()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			// Panel 0 is the human's, and each message is shown there with the other player's name
			// after the @: MessageButton1 names ROBERT and MessageButton0 names JOHN.
			Play.click("MessageButton1");
			Play.click("MessagesMenu_LikeButton");
			Play.wait(0.5f);
			Assert.Contains("UI/GameUI/InfoPanel0/Message: @ROBERT Like!", Play.screen());
			Play.click("MessageButton0");
			Play.click("MessagesMenu_WriteCustomButton");
			Assert.True(EngineHost.type("  good game "));
			// The typed "  good game " shows trimmed.
			Assert.Contains("UI/MessagesMenu/CustomMessage: good game", Play.screen());
			Play.click("MessagesMenu_SendCustomButton");
			Play.wait(0.5f);
			Assert.False(Play.isShown("MessagesMenu"));
			Assert.Contains("UI/GameUI/InfoPanel0/Message: @JOHN good game", Play.screen());
		});
	}

	[Fact]
	public void housesCostTheirPriceSellForHalfAndFiveMakeAHotel()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			AbstractPlayer human = PawnController.getPlayer(PawnController.humanId).getModel();
			human.buy(0, 31);
			human.buy(0, 32);
			human.buy(0, 34);
			int cash = human.getCash();
			int worth = human.getNetWorth();
			// Negative means paid. Three houses on square 31 cost 6000, which is 2000 each, and
			// selling two returns 2000, half their price.
			Assert.Equal(-6000, human.getChangeHouseCountPrice(31, 3));
			Assert.Equal(2000, human.getChangeHouseCountPrice(31, -2));
			human.changeHouseCount(31, 5);
			Play.wait(0.1f);
			Assert.Equal(cash - 10000, human.getCash());
			Assert.Equal(0, onSquare(31, "House"));
			// Five houses show as one hotel and no house.
			Assert.Equal(1, onSquare(31, "Hotel"));
			human.changeHouseCount(31, -2);
			Play.wait(0.1f);
			Assert.Equal(3, LandsController.getLand(31).houseCount);
			Assert.Equal(cash - 8000, human.getCash());
			// Cash is down 8000 but net worth only 2000. So the three houses left count 6000,
			// their full price, and the 2000 lost comes from selling two at half.
			Assert.Equal(worth - 2000, human.getNetWorth());
			Assert.Equal(3, onSquare(31, "House"));
			Assert.Equal(0, onSquare(31, "Hotel"));
			Assert.Equal(3, PlayerPrefs.GetInt("LAND_HOUSE_COUNT31"));
		});
	}

	[Fact]
	public void unmortgageNeedsTheCash()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			AbstractPlayer human = PawnController.getPlayer(PawnController.humanId).getModel();
			human.buy(0, 12);
			human.mortgage(12);
			// Cash is set to exactly 824, too little to unmortgage square 12. The call must then
			// leave both cash and the mortgage unchanged.
			human.addCash(824 - human.getCash());
			human.unmortgage(12);
			Assert.Equal(824, human.getCash());
			Assert.True(LandsController.getLand(12).isMortgaged);
		});
	}

	[Fact]
	public void tradeMovesCashAndCardsBothWays()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			int me = PawnController.humanId;
			AbstractPlayer human = PawnController.getPlayer(me).getModel();
			AbstractPlayer amy = PawnController.getPlayer(3).getModel();
			human.buy(0, 6);
			amy.buy(0, 37);
			amy.buy(0, 35);
			int[] cash = { human.getCash(), amy.getCash() };
			int[] worth = { human.getNetWorth(), amy.getNetWorth() };
			// The lists end each id with "-". The first list is what the first player gives and
			// the second what the other player gives. Cash moves 1500 - 250 = 1250 from the human
			// to Amy. In net worth, square 6 counts 1000 and squares 37 and 35 count 5500 between
			// them.
			TradeOffer offer = new TradeOffer(me, 3, 1500, 250, "6-", "37-35-");
			offer.apply();
			Assert.Equal(3, LandsController.getLand(6).ownerId);
			Assert.Equal(me, LandsController.getLand(37).ownerId);
			Assert.Equal(me, LandsController.getLand(35).ownerId);
			Assert.Equal(cash[0] - 1250, human.getCash());
			Assert.Equal(cash[1] + 1250, amy.getCash());
			Assert.Equal(worth[0] - 1250 - 1000 + 5500, human.getNetWorth());
			Assert.Equal(worth[1] + 1250 + 1000 - 5500, amy.getNetWorth());
			Assert.Equal(me, PlayerPrefs.GetInt("LAND_OWNER_ID37"));

			// The same trade undone as a trade that another client sent.
			new TradeOffer(3, me, 1500, 250, "6-", "37-35-").applyForRPC();
			Assert.Equal(me, LandsController.getLand(6).ownerId);
			Assert.Equal(3, LandsController.getLand(35).ownerId);
			Assert.Equal(cash, new[] { human.getCash(), amy.getCash() });
			Assert.Equal(worth, new[] { human.getNetWorth(), amy.getNetWorth() });
		});
	}
}

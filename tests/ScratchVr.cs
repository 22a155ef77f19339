using UnityEngine;
using Xunit;

public class ScratchVr
{
	[Fact]
	public void scratch()
	{
		Sandbox.run(() => {
			Play.newSoloGame();
			for (int i = 0; i < 240 && !Play.isShown("RollButton"); i++) Play.wait(0.5f);
			AbstractPlayer h = PawnController.getPlayer(PawnController.humanId).getModel();
			h.buy(600, 1); h.buy(600, 3); h.mortgage(3);
			Play.click("3");
			string a = Play.screen();
			Play.click("LandInfoMenu_CloseButton");
			int r = (PawnController.humanId + 1) % 4;
			AbstractPlayer robot = PawnController.getPlayer(r).getModel();
			robot.buy(1000, 6); robot.buy(1000, 8); robot.buy(1000, 9); robot.changeHouseCount(9, 1);
			Play.click("6");
			Assert.Fail(a + "\n-----\n" + Play.screen());
		});
	}
}

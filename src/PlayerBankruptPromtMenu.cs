/*
 * Asks the human to confirm bankruptcy. Yes closes the prompt and declares the human player
 * bankrupt, while cancel only closes it. Both paths play the click sound first.
 */
using UnityEngine;

public class PlayerBankruptPromtMenu : MonoBehaviour {

	void Update () {
		switch(InputManager.clickedButton) {
		case "PlayerBankruptPromtMenu_YesButton":
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			MenuController<GameMenuController>.instance.popups.playerBankruptPromtMenu.SetActive(false);
			PawnController.getPlayer(PawnController.humanId).getModel().declareBankrupt();
			break;
		case "PlayerBankruptPromtMenu_CancelButton":
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			MenuController<GameMenuController>.instance.popups.playerBankruptPromtMenu.SetActive(false);
			break;
		}
	}
}

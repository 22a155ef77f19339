/*
 * Offers a jailed player three ways out: pay, roll or use a card. OnEnable closes the messages
 * popup. It shows the pay button only when cash is at least 500, so 500 shows it and 499 hides it,
 * and it shows the card button only when the player holds a jail card. Update clears the click and
 * closes this popup. Paying or using a card then calls doNextRoll, while the roll option calls
 * Roll.
 */
using UnityEngine;

public class JailMenu : MonoBehaviour {
	public GameObject payButton;
	public GameObject useCardButton;

	void OnEnable () {
		MenuController<GameMenuController>.instance.popups.messagesPage.SetActive(false);
		AbstractPlayer playerScript = PawnController.getCurrentPlayer().getModel();
		if(playerScript.getCash() < 500) {
			payButton.SetActive(false);
		} else {
			payButton.SetActive(true);
		}
		if(playerScript.hasJailCard()) {
			useCardButton.SetActive(true);
		} else {
			useCardButton.SetActive(false);
		}
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "JailMenu_PayButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.jailMenu.SetActive(false);
			PawnController.getCurrentPlayer().getModel().payJail();
			PawnController.instance.doNextRoll();
			break;
		case "JailMenu_RollButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.jailMenu.SetActive(false);
			PawnController.instance.Roll();
			break;
		case "JailMenu_UseCardButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.jailMenu.SetActive(false);
			
			PawnController.getCurrentPlayer().getModel().useJailCard();
			PawnController.instance.doNextRoll();
			break;
		}
	}
}

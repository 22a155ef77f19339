/*
 * Pauses a solo game while the popup is open. Enabling it offline shows an interstitial and pauses
 * the timer, and disabling it releases the timer in every case.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {
	
	void OnEnable () {
		if(!GameManager.instance.isOnline) {
			NativeController.loadAndShowInterstitial();
			TimerUtil.pause();
		}
	}

	void OnDisable() {
		TimerUtil.release();
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "PauseMenu_ResumeButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			MenuController<GameMenuController>.instance.popups.pauseMenu.SetActive(false);
			break;
		}
	}
}

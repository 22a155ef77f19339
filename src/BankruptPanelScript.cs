/*
 * Shows the rewarded-video debt button only when a rewarded interstitial is ready and the game is
 * offline. Pressing it plays that video and hands it the human pawn's setZeroCash method.
 */
using UnityEngine;

public class BankruptPanelScript : MonoBehaviour {
	public GameObject rewardedVideoButton;

	void OnEnable () {
		rewardedVideoButton.SetActive(NativeController.isRewardedInterstitialReady());
		if (GameManager.instance.isOnline) {
			rewardedVideoButton.SetActive (false);
		}
	}
	
	void Update () {
		switch (InputManager.clickedButton) {
		case "VideoPayDebtButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			NativeController.showRewardedInterstitial(PawnController.instance.pawns[PawnController.humanId].getModel().setZeroCash);
			break;
		}
	}
}

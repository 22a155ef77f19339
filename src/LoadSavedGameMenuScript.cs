/*
 * Restores a saved solo game behind a continue prompt. OnEnable disconnects from Photon and
 * schedules setup 0.1 seconds later. setup applies the saved settings, shuffle, current player and
 * players, then calls prepareGame. The continue click loads the land objects, closes the prompt,
 * pauses music if present and starts the game half a second later.
 */
using UnityEngine;

public class LoadSavedGameMenuScript : MonoBehaviour {
	void OnEnable() {
		Invoke("setup", 0.1f);
		if(PhotonNetwork.connected) {
			PhotonNetwork.Disconnect();
		}
	}

	void OnDisable() {
		TimerUtil.release();
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "LoadSavedGameMenu_ContinueButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			LandsController.instance.loadLandObjects();
			MenuController<GameMenuController>.instance.popups.loadSavedGameMenu.SetActive(false);
			if(MusicScript.instance != null) {
				MusicScript.instance.pause();
			}
			Invoke("startGame", 0.5f);
			break;
		}
	}

	private void setup() {
		GameManager.instance.setupSavedSettings();
		GameStateSaver.instance.loadShuffle();
		PawnController.instance.setCurrentPlayerId(GameStateSaver.instance.getCurrentPlayerId());
		MenuController<GameMenuController>.instance.popups.gameUI.SetActive(true);
		GameStateSaver.instance.loadPlayers();
		PawnController.instance.prepareGame();
	}
	
	private void startGame() {
		NativeController.trackEvent("game_solo_load");
		PawnController.instance.startGame();
	}
}

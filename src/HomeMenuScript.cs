/*
 * Drives the home popup of the main menu. The load-autosave button appears only when a saved game
 * exists, and the settings, statistics and rules buttons each log an analytics event and swap the
 * home popup for the matching page.
 */
using UnityEngine;

public class HomeMenuScript : MonoBehaviour {
	public Transform menuTransform;
	public GameObject loadAutoSaveButton;

	void Start () {
		if (GameStateSaver.instance.isGameSaved ()) {
			loadAutoSaveButton.SetActive (true);
		} else {
			loadAutoSaveButton.SetActive (false);			
		}
	}
	
	void Update () {
		switch (InputManager.clickedButton) {
			case "HomeMenu_SettingsButton":
				// Clearing clickedButton consumes the click so no other script reacts to it. Each
				// case below does the same before playing the click sound.
				InputManager.clickedButton = null;
				SoundEffects.playSound (SoundEffects.instance.buttonClick2);
				NativeController.trackEvent("settings_page");
				MenuController<MainMenuController>.instance.popups.homeMenu.SetActive (false);
				MenuController<MainMenuController>.instance.popups.settingsMenu.SetActive (true);
				break;
			case "HomeMenu_StatisticsButton":
				InputManager.clickedButton = null;
				SoundEffects.playSound (SoundEffects.instance.buttonClick2);
				NativeController.trackEvent("stats_page");
				MenuController<MainMenuController>.instance.popups.homeMenu.SetActive (false);
				MenuController<MainMenuController>.instance.popups.statisticsMenu.SetActive (true);
				break;
			case "HomeMenu_RulesButton":
				InputManager.clickedButton = null;
				SoundEffects.playSound (SoundEffects.instance.buttonClick2);
				NativeController.trackEvent("rules_page");
				MenuController<MainMenuController>.instance.popups.homeMenu.SetActive (false);
				MenuController<MainMenuController>.instance.popups.rulesMenu.SetActive (true);
				break;
		}
	}
}

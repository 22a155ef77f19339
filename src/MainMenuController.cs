/*
 * Controls the main menu scene. It forces solo mode, refreshes the player name, color and points
 * every half second, and routes menu buttons to scene loads or quitting. The back button returns
 * to the home popup or leaves the app.
 */
using UnityEngine;

public class MainMenuController : MenuController<MainMenuController> {
	[System.Serializable]
	public struct Popups {
		public GameObject homeMenu;
		public GameObject rulesMenu;
		public GameObject settingsMenu;
		public GameObject statisticsMenu;
		public GameObject loadingPage;
	}

	public TextMesh[] playerNames;
	public MeshRenderer[] coloredMeshes;
	public Color[] colors;

	public TextMesh pointsAmount;
	public MainMenuController.Popups popups;

	void Awake () {
		// turn off onlinke game mode
		GameManager.instance.isOnline = false;
		
		// Solo mode is set before base.Awake runs. NewOnlineGameButton is the case here that turns
		// online mode back on.
		base.Awake ();
	}

	void Start () {
		InvokeRepeating ("refresh", 0, 0.5f);
		popups.homeMenu.SetActive (true);
		MusicScript.instance.resume ();
		TimerUtil.release ();

		if(PhotonNetwork.connected){
			PhotonNetwork.Disconnect ();
		}

		// first run ad
		if(PlayerPrefs.GetInt("isFirstRun", 0) > 0){
			// Runs only when the first-run flag was already stored, so the very first launch shows
			// no interstitial and just sets the flag.
			NativeController.loadAndShowInterstitial();
		}else{
			PlayerPrefs.SetInt("isFirstRun", 1);
		}
	}

	void Update () {
		// While a scene load is pending, the frame swaps the home popup for the loading page and
		// calls lateOpenScene. Clearing the flag keeps this to one frame, and returning skips
		// button handling.
		if (isLoadingScene) {
			popups.homeMenu.SetActive(false);
			popups.loadingPage.SetActive(true);
			lateOpenScene ();
			isLoadingScene = false;
			return;
		}
		backButtonHandler ();
		switch (InputManager.clickedButton) {
		case "QuitButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			GameManager.instance.quit ();
			break;
		case "LoadGameButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			loadScene ("game");
			break;
		case "NewGameButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			// A new game deletes the autosave and forces solo mode before loading the game scene.
			// LoadGameButton loads the same scene and keeps the save.
			GameStateSaver.instance.removeSavedGame ();
			GameManager.instance.isOnline = false;
			loadScene ("game");
			break;
		case "NewOnlineGameButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			GameManager.instance.isOnline = true;
			loadScene ("game");
			break;
		case "BackButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			backButtonPressed ();
			break;
		}
	}

	void refresh () {
		for (int i = 0; i < playerNames.Length; i ++) {
			playerNames[i].text = GameManager.instance.getHumanName();
		}
		for (int i = 0; i < coloredMeshes.Length; i ++) {
			// colors needs an entry for every index getHumanColorIndex can return.
			coloredMeshes[i].materials[0].color = colors[GameManager.instance.getHumanColorIndex()];
		}
		pointsAmount.text = UserModel.instance.points.ToString();
	}

	protected override void backButtonPressed () {
		if (popups.homeMenu.activeSelf) {
			Application.Quit ();
			return;
		}
		closeAllPages ();
		popups.homeMenu.SetActive (true);
	}

	void closeAllPages () {
		popups.rulesMenu.SetActive (false);
		popups.settingsMenu.SetActive (false);
		popups.statisticsMenu.SetActive (false);
	}

	public void reload(){
		loadScene ("menu");
	}
}

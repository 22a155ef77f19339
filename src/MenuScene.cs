/*
 * Builds the main menu from code each time a scene named "menu" loads. It creates root objects for
 * input, camera, sound effects, music and the menu, which stay inactive while their components are
 * added and wired. The home page's name text, color mesh and points text go into
 * MainMenuController, and the home buttons and loadAutoSaveButton go into HomeMenuScript. All
 * roots are activated only at the end, so each component's Awake runs after its fields are set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the main menu scene's objects when the engine loads "menu".
/// </summary>
public static class MenuScene {
	// Home page buttons, top to bottom.
	static readonly string[,] homeButtons = {
		{ "NewGameButton", "New Game" },
		{ "LoadGameButton", "Load Game" },
		{ "NewOnlineGameButton", "New Online Game" },
		{ "HomeMenu_SettingsButton", "Settings" },
		{ "HomeMenu_StatisticsButton", "Statistics" },
		{ "HomeMenu_RulesButton", "Rules" },
		{ "QuitButton", "Quit" }
	};

	/// <summary>
	/// Runs register once when the game starts, so the handler is attached a single time and not
	/// once per load.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void register () {
		SceneManager.sceneLoaded += sceneLoaded;
	}

	/// <summary>
	/// Only the scene name is checked and mode is ignored, so loading "menu" additively also builds
	/// a full second set of objects.
	/// </summary>
	static void sceneLoaded (Scene scene, LoadSceneMode mode) {
		if (scene.name == "menu") {
			build ();
		}
	}

	static void build () {
		GameObject input = top ("InputManager");
		input.AddComponent<InputManager> ();

		GameObject camera = top ("Main Camera");
		// The MainCamera tag makes Camera.main return this camera, which InputManager needs before
		// it raycasts; z of -10 keeps the camera in front of the labels, all placed at z 0.
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();

		GameObject sounds = top ("SoundEffects");
		addSoundEffects (sounds);

		GameObject music = top ("Music");
		AudioSource musicSource = music.AddComponent<AudioSource> ();
		musicSource.clip = blankClip ("menuMusic");
		musicSource.loop = true;
		// MusicScript's Awake waits until the object is activated, by which time the AudioSource
		// above already has its looping clip.
		music.AddComponent<MusicScript> ();

		GameObject menu = top ("MainMenu");
		MainMenuController controller = menu.AddComponent<MainMenuController> ();

		GameObject home = page (menu, "HomeMenu", "Home");
		// The top row is the color mesh at x -4, the name at -2, "Points" at 2 and the amount at
		// 4, all at y 4; the name and amount start empty.
		TextMesh playerName = label (home, "PlayerName", "", -2, 4);
		GameObject playerColor = new GameObject ("PlayerColor");
		playerColor.transform.SetParent (home.transform);
		playerColor.transform.localPosition = new Vector3 (-4, 4, 0);
		playerColor.AddComponent<MeshRenderer> ().material = new Material (Shader.Find ("Standard"));
		label (home, "PointsLabel", "Points", 2, 4);
		TextMesh points = label (home, "PointsAmount", "", 4, 4);
		for (int i = 0; i < homeButtons.GetLength (0); i++) {
			// Button i sits at y 2 - i, so New Game is at 2 and Quit, index 6, at -4. The object
			// name is what InputManager reports in clickedButton, so the first table column must
			// match the names that scripts compare against.
			button (home, homeButtons[i, 0], homeButtons[i, 1], 0, 2 - i);
		}
		HomeMenuScript homeMenu = home.AddComponent<HomeMenuScript> ();
		homeMenu.menuTransform = home.transform;
		// This depends on the homeButtons table holding "LoadGameButton"; if it doesn't, Find
		// returns null and reading .gameObject throws.
		homeMenu.loadAutoSaveButton = home.transform.Find ("LoadGameButton").gameObject;

		controller.playerNames = new TextMesh[] { playerName };
		controller.coloredMeshes = new MeshRenderer[] { playerColor.GetComponent<MeshRenderer> () };
		controller.colors = new Color[] { Color.red, Color.blue, Color.green, Color.yellow };
		controller.pointsAmount = points;
		controller.popups.homeMenu = home;
		// page() builds on top(), so every page, home included, stays inactive when MainMenu is
		// activated.
		controller.popups.rulesMenu = page (menu, "RulesMenu", "Rules");
		controller.popups.settingsMenu = page (menu, "SettingsMenu", "Settings");
		controller.popups.statisticsMenu = page (menu, "StatisticsMenu", "Statistics");
		controller.popups.loadingPage = page (menu, "LoadingPage", "Loading...");
		// All three Back buttons have the same name, so clickedButton is "BackButton" whichever of
		// them is tapped.
		button (controller.popups.rulesMenu, "BackButton", "Back", 0, -4);
		button (controller.popups.settingsMenu, "BackButton", "Back", 0, -4);
		button (controller.popups.statisticsMenu, "BackButton", "Back", 0, -4);

		input.SetActive (true);
		camera.SetActive (true);
		sounds.SetActive (true);
		music.SetActive (true);
		menu.SetActive (true);
	}

	/// <summary>
	/// A new GameObject is active, so it is switched off at once; components added later don't
	/// Awake until SetActive(true).
	/// </summary>
	static GameObject top (string name) {
		GameObject item = new GameObject (name);
		item.SetActive (false);
		return item;
	}

	// An inactive page under the menu with a title.
	static GameObject page (GameObject menu, string name, string title) {
		GameObject item = top (name);
		item.transform.SetParent (menu.transform);
		label (item, "Title", title, 0, 5);
		return item;
	}

	static TextMesh label (GameObject parent, string name, string text, float x, float y) {
		GameObject item = new GameObject (name);
		item.transform.SetParent (parent.transform);
		item.transform.localPosition = new Vector3 (x, y, 0);
		TextMesh textMesh = item.AddComponent<TextMesh> ();
		textMesh.text = text;
		return textMesh;
	}

	static void button (GameObject parent, string name, string text, float x, float y) {
		// The collider lets InputManager's Physics.Raycast hit this label and report its name.
		label (parent, name, text, x, y).gameObject.AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// SoundEffects on holder, with its two sources and a blank clip for every sound.
	/// </summary>
	public static SoundEffects addSoundEffects (GameObject holder) {
		// Both AudioSources must exist before SoundEffects is added, because its Awake reads
		// sources[0] and sources[1] and would go out of range with fewer. On an active holder,
		// Awake runs during AddComponent.
		holder.AddComponent<AudioSource> ();
		holder.AddComponent<AudioSource> ();
		SoundEffects soundEffects = holder.AddComponent<SoundEffects> ();
		soundEffects.buttonClick = blankClip ("buttonClick");
		soundEffects.buttonClick2 = blankClip ("buttonClick2");
		soundEffects.buttonClickFail = blankClip ("buttonClickFail");
		soundEffects.switchClick = blankClip ("switchClick");
		soundEffects.showPawnInOrder = blankClip ("showPawnInOrder");
		soundEffects.setPlayerTurn = blankClip ("setPlayerTurn");
		soundEffects.humanPlayerTurnNotifySound = blankClip ("humanPlayerTurnNotifySound");
		soundEffects.chance = blankClip ("chance");
		soundEffects.fly = blankClip ("fly");
		soundEffects.police = blankClip ("police");
		soundEffects.sell = blankClip ("sell");
		soundEffects.unmortgage = blankClip ("unmortgage");
		soundEffects.tradeOffer = blankClip ("tradeOffer");
		soundEffects.tradeSuccess = blankClip ("tradeSuccess");
		soundEffects.message = blankClip ("message");
		soundEffects.bell = blankClip ("bell");
		soundEffects.win = blankClip ("win");
		soundEffects.loose = blankClip ("loose");
		soundEffects.screenshotSound = blankClip ("screenshotSound");
		return soundEffects;
	}

	public static AudioClip blankClip (string name) {
		// One sample, one channel, 44100 Hz and no data written: a silent clip about 1/44100 s
		// long.
		return AudioClip.Create (name, 1, 1, 44100, false);
	}
}

/*
 * Drives the solo game settings screen. Start loads the saved settings into GameManager, seeds the
 * player-count and cash sliders and the rent-in-jail checkbox with them, and paints the player
 * rows. Each frame, Update first handles a clicked button: a difficulty choice for one of three
 * player rows, or the start button. It then compares each control's value with GameManager and,
 * only when they differ, stores the new value and writes it to PlayerPrefs. The start button hands
 * over to the queue menu, whose OnEnable sets up the players.
 */
using UnityEngine;

public class StartMenuScript : MonoBehaviour {
	public TextMesh number2;
	public TextMesh number3;
	public TextMesh number4;

	public GameObject player1;
	public TextMesh[] player1Hardness;
	public MeshRenderer[] player1HardnessButtons;

	public GameObject player2;
	public TextMesh[] player2Hardness;
	public MeshRenderer[] player2HardnessButtons;

	public GameObject player3;
	public TextMesh[] player3Hardness;
	public MeshRenderer[] player3HardnessButtons;

	public SliderScript numberOfPlayers;
	public SliderScript initialCash;
	public CheckBoxScript rentInJail;

	public Material activeButtonMaterial;
	public Material passiveButtonMaterial;

	/// <summary>
	/// Both colors reuse number2's RGB, with alpha 1 for the chosen difficulty and 0.2 for the
	/// others. They are set in Start before the first setupPlayerHardness call, which reads them.
	/// </summary>
	Color activeColor;
	Color passiveColor;
	
	void Start () {
		MenuController<GameMenuController>.instance.popups.gameUI.SetActive(false);
		TimerUtil.release ();
		
		if (MusicScript.instance) {
			MusicScript.instance.resume ();
		}
		
        // Leaves any open Photon connection, so the solo game starts with no network session.
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }

		// Must run before the defaults are copied into the controls, or the sliders and checkbox
		// would open with the values held before loading.
		GameManager.instance.setupSavedSettings ();
		
		numberOfPlayers.defaultValue = GameManager.instance.numberOfPlayers;
		initialCash.defaultValue = GameManager.instance.initialCash;
		rentInJail.defaultValue = GameManager.instance.rentInJail;
		
		numberOfPlayers.setup ();
		initialCash.setup ();
		rentInJail.setup ();

		activeColor = new Color (number2.color.r, number2.color.g, number2.color.b, 1.0f);
		passiveColor = new Color (number2.color.r, number2.color.g, number2.color.b, 0.2f);

		setupNumberOfPlayers ();
		setupPlayerHardness ();

		NativeController.trackEvent ("game_solo_start");
	}

    void Update ()
    {
		// Each case clears clickedButton first so the same click is not handled again on the next
		// frame. A case named P<n>_H<k> sets row n's level to k-1 (for example StartMenu_P2_H3
		// sets player2Hardness to 2), then setupPlayerHardness saves the level and repaints the
		// row.
		switch (InputManager.clickedButton) {
		case "StartMenu_P1_H1":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player1Hardness = 0;
			setupPlayerHardness ();
			break;
		case "StartMenu_P1_H2":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player1Hardness = 1;
			setupPlayerHardness ();
			break;
		case "StartMenu_P1_H3":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player1Hardness = 2;
			setupPlayerHardness ();
			break;
		case "StartMenu_P2_H1":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player2Hardness = 0;
			setupPlayerHardness ();
			break;
		case "StartMenu_P2_H2":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player2Hardness = 1;
			setupPlayerHardness ();
			break;
		case "StartMenu_P2_H3":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player2Hardness = 2;
			setupPlayerHardness ();
			break;
		case "StartMenu_P3_H1":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player3Hardness = 0;
			setupPlayerHardness ();
			break;
		case "StartMenu_P3_H2":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player3Hardness = 1;
			setupPlayerHardness ();
			break;
		case "StartMenu_P3_H3":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.switchClick);
			GameManager.instance.player3Hardness = 2;
			setupPlayerHardness ();
			break;

		case "StartMenu_StartButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);
			// Clears any saved game and writes initialCash again before the session counters
			// change and the queue menu opens.
			GameStateSaver.instance.removeSavedGame ();
			PlayerPrefs.SetInt ("initialCash", GameManager.instance.initialCash);

			ScoreSystem.instance.increment (ScoreSystem.IntegerMemoryKeys.PlayedSoloGames, 1);
			UserModel.instance.takePointsOnStart ();
			MenuController<GameMenuController>.instance.popups.startMenu.SetActive (false);
			MenuController<GameMenuController>.instance.popups.queueMenu.SetActive (true);
			if (MusicScript.instance) {
				MusicScript.instance.pause ();
			}
			break;
		}

		// Save
		if (GameManager.instance.numberOfPlayers != numberOfPlayers.getValue ()) {
			// Runs every frame, even on a frame where a button was handled. It writes only on a
			// change, so idle frames leave PlayerPrefs untouched. A new player count also reshows
			// the player rows.
			GameManager.instance.numberOfPlayers = numberOfPlayers.getValue ();
			PlayerPrefs.SetInt ("numberOfPlayers", GameManager.instance.numberOfPlayers);
			setupNumberOfPlayers ();
		}
		if (GameManager.instance.initialCash != initialCash.getValue ()) {
			GameManager.instance.initialCash = initialCash.getValue ();
			PlayerPrefs.SetInt ("initialCash", GameManager.instance.initialCash);
		}
        if (GameManager.instance.rentInJail != rentInJail.getValue())
        {
            GameManager.instance.rentInJail = rentInJail.getValue();
            // PlayerPrefs has no bool setter, so true is stored as 1 and false as 0.
            PlayerPrefs.SetInt ("rentInJail", GameManager.instance.rentInJail ? 1 : 0);
        }
    }

    /// <summary>
    /// The visible rows number one fewer than the players: 2 shows player1 only, 3 shows player1
    /// and player2, and any other count shows all three. Each pass of the loop does the same thing,
    /// so the result does not depend on i.
    /// </summary>
    void setupNumberOfPlayers () {
		for (int i = 1; i < 4; i++) {
			if (GameManager.instance.numberOfPlayers == 2) {
				player1.SetActive (true);
				player2.SetActive (false);
				player3.SetActive (false);
			} else if (GameManager.instance.numberOfPlayers == 3) {
				player1.SetActive (true);
				player2.SetActive (true);
				player3.SetActive (false);
			} else {
				player1.SetActive (true);
				player2.SetActive (true);
				player3.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Saves all three levels, then for each row marks only the button whose index (0 to 2) equals
	/// that row's level as active. A level outside 0 to 2 leaves all three buttons of the row
	/// passive. Each label and button array needs three entries.
	/// </summary>
	void setupPlayerHardness () {
		PlayerPrefs.SetInt ("player1Hardness", GameManager.instance.player1Hardness);
		PlayerPrefs.SetInt ("player2Hardness", GameManager.instance.player2Hardness);
		PlayerPrefs.SetInt ("player3Hardness", GameManager.instance.player3Hardness);
		
		for (int j = 0; j < 3; j++) {
			if (j == GameManager.instance.player1Hardness) {
				player1Hardness [j].color = activeColor;
				player1HardnessButtons [j].material = activeButtonMaterial;
			} else {
				player1Hardness [j].color = passiveColor;
				player1HardnessButtons [j].material = passiveButtonMaterial;
			}
		}

		for (int j = 0; j < 3; j++) {
			if (j == GameManager.instance.player2Hardness) {
				player2Hardness [j].color = activeColor;
				player2HardnessButtons [j].material = activeButtonMaterial;
			} else {
				player2Hardness [j].color = passiveColor;
				player2HardnessButtons [j].material = passiveButtonMaterial;
			}
		}
		
		for (int j = 0; j < 3; j++) {
			if (j == GameManager.instance.player3Hardness) {
				player3Hardness [j].color = activeColor;
				player3HardnessButtons [j].material = activeButtonMaterial;
			} else {
				player3Hardness [j].color = passiveColor;
				player3HardnessButtons [j].material = passiveButtonMaterial;
			}
		}
	}
}

/*
 * Shows the player order popup before a solo game starts. On enable it resets up to four rows of
 * number, name and pawn, and hides the rows past the player count. A coroutine then reveals each
 * active row in turn with its player color, material and name, and shows the OK button only after
 * the last row. Pressing OK swaps this popup for the game UI, prepares the pawns and starts the
 * game half a second later.
 */
using UnityEngine;
using System.Collections;

public class QueueMenuScript : MonoBehaviour {
	public TextMesh[] numbers;
	public TextMesh[] names;
	public MeshRenderer[] pawns;
	public GameObject okButton;
	private Material defaultMaterial;
	private Color defaultColor;

	/// <summary>
	/// Takes the first row's material and color as the neutral look, so prepareItems can undo the
	/// previous reveal each time the popup reopens.
	/// </summary>
	void Awake () {
		defaultMaterial = pawns [0].material;
		defaultColor = numbers [0].color;
	}

	void OnEnable () {
		GameManager.instance.shuffle ();
		// Stays hidden until showItems finishes, so the game cannot be started halfway through the
		// reveal.
		okButton.SetActive (false);
		GameManager.instance.setupPlayers ();
		prepareItems ();
		StartCoroutine ("showItems");
	}
	
	void Update () {
		switch (InputManager.clickedButton) {
		case "QueueMenu_OKButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.queueMenu.SetActive (false);
			MenuController<GameMenuController>.instance.popups.gameUI.SetActive (true);
			PawnController.instance.prepareGame ();
			// Waits 0.5 s after prepareGame before startGame runs.
			Invoke ("startGame", 0.5f);
			break;
		}
	}

	private void startGame () {
		PawnController.instance.startGame ();
	}

	private void prepareItems () {
		// The count of four is fixed, so each of the three arrays needs at least four entries,
		// whatever the player count.
		for (int i = 0; i < 4; i++) {
			numbers [i].color = defaultColor;
			numbers [i].GetComponent<MeshRenderer> ().enabled = false;
			pawns [i].material = defaultMaterial;
			names [i].color = defaultColor;
			names [i].text = string.Empty;
			
			if (i >= GameManager.instance.numberOfPlayers) {
				names [i].gameObject.SetActive (false);
				numbers [i].gameObject.SetActive (false);
				pawns [i].gameObject.SetActive (false);
			} else {
				names [i].gameObject.SetActive (true);
				numbers [i].gameObject.SetActive (true);
				pawns [i].gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Each row takes 0.7 s (0.35 s before it appears and 0.35 s after). With three players the OK
	/// button appears after 2.1 s.
	/// </summary>
	private IEnumerator showItems () {
		for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
			yield return new WaitForSeconds (0.35f);
			numbers [i].color = PawnController.instance.colors [i];
			numbers [i].GetComponent<MeshRenderer> ().enabled = true;
			pawns [i].material = PawnController.instance.materials [i];
			names [i].color = PawnController.instance.colors [i];
			names [i].text = PawnController.getPlayer (i).getModel ().playerName;
			SoundEffects.playSound (SoundEffects.instance.showPawnInOrder);
			yield return new WaitForSeconds (0.35f);
		}
		okButton.SetActive (true);
	}
}

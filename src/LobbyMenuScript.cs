/*
 * Runs the online waiting room. Enabling it connects through OnlineController after one second.
 * After joinedRoomEvent, updateRoomInfo repeats every second and redraws the four seats from the
 * photon-id-to-pawn map. The master client gets a start button at two players and starts
 * automatically at four. Starting closes the room and sends the startGame RPC to all clients.
 */
using UnityEngine;

public class LobbyMenuScript : MonoBehaviour {
	public TextMesh infoText;
	public TextMesh playerName;
	public GameObject[] playerGameObjects;
	public TextMesh[] players;
	public TextMesh[] playerNumbers;
	public MeshRenderer[] pawns;
	private Material defaultMaterial;
	private Color defaultColor;
	public GameObject startButton;
	public GameObject retryButton;

	void OnEnable() {
		Invoke("connect", 1f);
	}

	private void connect() {
		OnlineController.instance.connect();
		reset();
	}

	private void reset() {
		defaultColor = players[0].color;
		defaultMaterial = pawns[0].material;
		startButton.SetActive(false);
		for(int i=0;i<4;i++) {
			playerGameObjects[i].SetActive(false);
			players[i].text = string.Empty;
		}
		playerName.text = GameManager.instance.getHumanName();
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "LobbyMenu_StartButton":
			InputManager.clickedButton = null;
			
			startButtonPressed();
			break;
		case "LobbyMenu_ChangeButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			NativeController.trackEvent("game_online_change_room");
			// CancelInvoke stops both any pending connect and the repeating updateRoomInfo before
			// reconnecting two seconds later.
			CancelInvoke();
			infoText.text = "Changing the room...";
			PhotonNetwork.Disconnect();
			Invoke("connect", 2f);
			NativeController.loadAndShowInterstitial();
			break;
		case "LobbyMenu_RetryButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			NativeController.trackEvent("game_online_retry_connect");
			CancelInvoke();
			PhotonNetwork.Disconnect();
			Invoke("connect", 1f);
			break;
		}
	}

	private void startButtonPressed() {
		SoundEffects.playSound(SoundEffects.instance.buttonClick);
		// Closing the room before sending the RPC stops more players from joining it.
		PhotonNetwork.room.open = false;
		NativeController.trackEvent("game_online_start");
		CancelInvoke();
		OnlineController.photonViewInstance.RPC("startGame", PhotonTargets.All);
	}

	public void showInfo(string text) {
		text = TranslatorUtil.translate(text);
		infoText.text = text;
	}

	public void joinedRoomEvent() {
		InvokeRepeating("updateRoomInfo", 0f, 1f);
		SoundEffects.playSound(SoundEffects.instance.setPlayerTurn);
		infoText.text = TranslatorUtil.translate("Waiting for more players...");
	}

	private void updateRoomInfo() {
		// While disconnected, only the retry button is updated; the seats and start button keep
		// their last state.
		if(PhotonNetwork.connected) {
			retryButton.SetActive(false);
		} else {
			retryButton.SetActive(true);
			return;
		}

		if(PhotonNetwork.isMasterClient && OnlineController.instance.playerPhotonIdToPawnId.Count >= 2) {
			startButton.SetActive(true);
		} else {
			startButton.SetActive(false);
		}

		for(int i=0;i<4;i++) {
			playerGameObjects[i].SetActive(false);
			players[i].text = string.Empty;
			// Seats are numbered 1 to 4, empty or occupied.
			playerNumbers[i].text = (i+1).ToString();
			pawns[i].material = defaultMaterial;
		}
		// Each map value is used directly as the seat index, which picks the seat, colour and
		// material. For example, pawn index 2 fills the third seat and is labelled 3.
		foreach(System.Collections.Generic.KeyValuePair<int, int> pair in OnlineController.instance.playerPhotonIdToPawnId) {
			playerGameObjects[pair.Value].SetActive(true);
			players[pair.Value].text = PhotonPlayer.Find(pair.Key).name;
			// The local name label takes a seat's colour when that seat's name matches the human's
			// name.
			if(players[pair.Value].text == GameManager.instance.getHumanName()) {
				playerName.color = PawnController.instance.colors[pair.Value];
			}
			players[pair.Value].color = PawnController.instance.colors[pair.Value];
			playerNumbers[pair.Value].text = (pair.Value+1).ToString();
			playerNumbers[pair.Value].color = PawnController.instance.colors[pair.Value];
			pawns[pair.Value].material = PawnController.instance.materials[pair.Value];
		}

		// This check runs after the seats are drawn, so the fourth player is shown before the game
		// starts automatically.
		if(PhotonNetwork.isMasterClient && OnlineController.instance.playerPhotonIdToPawnId.Count >= 4) {
			startButtonPressed();
		}
	}
}

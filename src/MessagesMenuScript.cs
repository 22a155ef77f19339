/*
 * Lets the human send quick reactions or a typed message to one opponent. The static setup must
 * store the opponent id before the popup is enabled, because OnEnable draws that opponent's pawn,
 * colour and name from it. Each reaction is applied locally through OnlineController and then sent
 * to the other clients by RPC with the same arguments. close releases the timer and hides the
 * popup. In offline games the timer stays paused while the popup is open.
 */
using UnityEngine;

public class MessagesMenuScript : MonoBehaviour {
	public TextMesh playerName;
	public MeshRenderer pawn;
	private static int opponentId;
	public TextMesh customMessage;
	private TouchScreenKeyboard keyboard;

	public static void setup (int opponentIdParam) {
		opponentId = opponentIdParam;
	}

	void OnEnable () {
		pawn.material = PawnController.instance.materials[opponentId];
		playerName.color = PawnController.instance.colors[opponentId];
		playerName.text = PawnController.getPlayer(opponentId).getModel().playerName;
		if(!GameManager.instance.isOnline) {
			TimerUtil.pause();
		}
		customMessage.text = string.Empty;
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "MessagesMenu_CancelButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			close();
			break;
		case "MessagesMenu_WriteCustomButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.setPlayerTurn);
			NativeController.trackEvent("message_write_custom");
			// The keyboard is kept in a field so Update can poll it in later frames. Its text is
			// copied into customMessage once it is done.
			keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
			break;
		case "MessagesMenu_SendCustomButton":
			InputManager.clickedButton = null;
			NativeController.trackEvent("message_send_custom");
			// If the label is still empty, the keyboard's current text is sent instead, so text
			// that was typed but not confirmed still goes out. With no keyboard, an empty label
			// sends an empty string.
			sendCustomMessage(customMessage.text == string.Empty && keyboard != null ? keyboard.text : customMessage.text);
			if(keyboard != null) {
				keyboard.active = false;
			}
			close();
			break;
		case "MessagesMenu_LikeButton":
			InputManager.clickedButton = null;
			// The local call runs first, then the RPC to Others, so the sender sees the reaction
			// without receiving its own RPC.
			OnlineController.instance.likeMessage(PawnController.humanId, opponentId);
			OnlineController.photonViewInstance.RPC("likeMessage", PhotonTargets.Others, PawnController.humanId, opponentId);
			NativeController.trackEvent("message_like");
			close();
			break;
		case "MessagesMenu_DislikeButton":
			InputManager.clickedButton = null;
			OnlineController.instance.dislikeMessage(PawnController.humanId, opponentId);
			OnlineController.photonViewInstance.RPC("dislikeMessage", PhotonTargets.Others, PawnController.humanId, opponentId);
			NativeController.trackEvent("message_dislike");
			close();
			break;
		case "MessagesMenu_DonkeyButton":
			InputManager.clickedButton = null;
			OnlineController.instance.donkeyMessage(PawnController.humanId, opponentId);
			OnlineController.photonViewInstance.RPC("donkeyMessage", PhotonTargets.Others, PawnController.humanId, opponentId);
			NativeController.trackEvent("message_donkey");
			close();
			break;
		case "MessagesMenu_BellButton":
			InputManager.clickedButton = null;
			OnlineController.instance.bellMessage(PawnController.humanId, opponentId);
			OnlineController.photonViewInstance.RPC("bellMessage", PhotonTargets.Others, PawnController.humanId, opponentId);
			NativeController.trackEvent("message_bell");
			close();
			break;
		case "MessagesMenu_HelpButton":
			InputManager.clickedButton = null;
			sendCustomMessage("HELP!");
			close();
			break;
		case "MessagesMenu_WhyButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			sendCustomMessage("WHY?");
			close();
			break;
		case "MessagesMenu_HahahaButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			sendCustomMessage("HAHAHA!");
			close();
			break;
		}

		// Input is accepted only when it is non-blank after trimming; then the keyboard reference
		// is dropped. Blank input keeps the reference, so this check repeats every frame.
		if(keyboard != null && keyboard.done) {
			string str = keyboard.text;
			str = str.Trim();
			if(str.Length > 0) {
				customMessage.text = str;
				keyboard = null;
			}
		}
	}

	private void sendCustomMessage(string message) {
		OnlineController.instance.customMessage(PawnController.humanId, opponentId, message);
		OnlineController.photonViewInstance.RPC("customMessage", PhotonTargets.Others, PawnController.humanId, opponentId, message);
		NativeController.trackEvent("message_custom");
	}

	private void close() {
		TimerUtil.release();
		MenuController<GameMenuController>.instance.popups.messagesPage.SetActive(false);
	}
}

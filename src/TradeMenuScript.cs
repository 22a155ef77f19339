/*
 * Edits a trade between the human player and one opponent. The static setup or setupClean must run
 * before the popup is enabled: it fixes the offer, a copy kept as initialOffer, the initiator and
 * the opponent. OnEnable pauses or syncs the timer, fills in the names, cash and values, and
 * rebuilds both card panels from land ownership. Update toggles cards through cardClickEvent,
 * edits either side's cash through the money input, and on submit applies the offer, asks the
 * opponent's model to review it, sends it over the network, or shows the refusal popup.
 */
using UnityEngine;

public class TradeMenuScript : MonoBehaviour {
	public TextMesh title;
	public TextMesh[] opponentNames;
	public TextMesh giveCash;
	public TextMesh getCash;
	public TextMesh giveValue;
	public TextMesh getValue;
	public Transform leftPanel;
	public Transform rightPanel;
	public GameObject cardCheckRightPrefab;
	public GameObject cardCheckLeftPrefab;
	public GameObject mortgagedPrefab;
	public GameObject housedPrefab;
	public MoneyInputScript moneyInput;
	public GameObject negativeResultPopup;

	public GameObject cancelButton;
	public GameObject declineButton;

	private AbstractPlayer opponent;
	/// <summary>
	/// Static fields outlive the popup, so they keep the last setup until setup or setupClean runs
	/// again.
	/// </summary>
	static int opponentId;
	/// <summary>
	/// Holds "ChangeGiveButton" or "ChangeGetButton". The money input OK uses it to decide whether
	/// the amount is the human's cash or the opponent's.
	/// </summary>
	private string changeMode;
	/// <summary>
	/// A copy of the offer taken at setup. Submit compares keys with it to tell whether the offer
	/// is still unchanged.
	/// </summary>
	static TradeOffer initialOffer;
	static TradeOffer offer;
	static int initiatorId;

	void Start () {
	}

	void OnEnable () {
		MenuController<GameMenuController>.instance.popups.messagesPage.SetActive (false);
		
		// An offline game just pauses the timer. An online game, only while the time is not yet
		// adjusted, adjusts it and tells the other clients that this human opened the trade popup.
		if (!GameManager.instance.isOnline) {
			TimerUtil.pause ();
		} else {
			if (!TimeController.instance.isTimeAdjusted) {
				TimeController.instance.adjustTime ();
				OnlineController.photonViewInstance.RPC ("openedTradePopup", PhotonTargets.Others, PawnController.humanId);
			}
		}

		// When the human started the trade, it can be cancelled; an incoming offer instead gets a
		// sound and a decline button.
		if (initiatorId == PawnController.humanId) {
			title.text = TranslatorUtil.translate ("TRADE WITH") + " " + PawnController.getPlayer (opponentId).getModel ().playerName;
			cancelButton.SetActive (true);
			declineButton.SetActive (false);
		} else {
			SoundEffects.playSound (SoundEffects.instance.tradeOffer);

			title.text = TranslatorUtil.translate ("TRADE OFFER FROM") + " " + PawnController.getPlayer (opponentId).getModel ().playerName;
			cancelButton.SetActive (false);
			declineButton.SetActive (true);
		}
		giveCash.text = StringFormatter.formatMoney (offer.getCash (PawnController.humanId));
		getCash.text = StringFormatter.formatMoney (offer.getCash (opponentId));
		giveValue.text = TranslatorUtil.translate ("Total Value") + ": " + StringFormatter.formatMoney (offer.getTotalValue (PawnController.humanId));
		getValue.text = TranslatorUtil.translate ("Total Value") + ": " + StringFormatter.formatMoney (offer.getTotalValue (opponentId));

		opponent = PawnController.getPlayer (opponentId).getModel ();
		for (int i = 0; i < opponentNames.Length; i++) {
			opponentNames [i].text = opponent.playerName;
			opponentNames [i].color = PawnController.instance.colors [opponentId];
		}

		moneyInput.gameObject.SetActive (false);
		negativeResultPopup.SetActive (false);
		
		// Passing true includes inactive children and the panel itself, hence the check against
		// leftPanel below. Each card child is named with a 12-character prefix and a land id, so
		// "TradeMenu_L_5" parses to 5.
		Transform[] listLeft = leftPanel.GetComponentsInChildren<Transform> (true);
		foreach (Transform child in listLeft) {	
			GameObject childObject = child.gameObject;
			string childName = childObject.name;
			// Any other child is destroyed, which includes the check, mortgaged and housed marks
			// added under cards on the previous opening, so each opening rebuilds the marks from
			// the current offer and land state.
			if (childName.Length > 12 && childName.Substring (0, 12) == "TradeMenu_L_") {
				int cardId;
				if (int.TryParse (childName.Substring (12), out cardId)) {
					if (LandsController.getLand (cardId).ownerId == PawnController.humanId) {
						childObject.SetActive (true);
						// A card already in the offer gets its check mark again.
						if (offer.getCards (PawnController.humanId).ContainsKey (cardId)) {
							addMark (true, childObject.transform);
						}

						if (LandsController.getLand (cardId).isMortgaged) {
							addMortgagedMark (childObject.transform);
						}
						if (LandsController.getLand (cardId).houseCount > 0) {
							addHousedMark (childObject.transform);
						}
					} else {
						childObject.SetActive (false);
					}
				} else {
					// A child with the prefix but no numeric id is destroyed as well.
					Destroy (childObject);
				}
			} else if (child != leftPanel.transform) {
				Destroy (childObject);
			}
		}
		// The same pass for the opponent's panel, keyed on the opponent's ownership and cards.
		Transform[] listRight = rightPanel.GetComponentsInChildren<Transform> (true);
		foreach (Transform child in listRight) {	
			GameObject childObject = child.gameObject;
			string childName = childObject.name;
			if (childName.Length > 12 && childName.Substring (0, 12) == "TradeMenu_R_") {
				int cardId;
				if (int.TryParse (childName.Substring (12), out cardId)) {
					if (LandsController.getLand (cardId).ownerId == opponentId) {
						childObject.SetActive (true);
						if (offer.getCards (opponentId).ContainsKey (cardId)) {
							addMark (false, childObject.transform);
						}
						if (LandsController.getLand (cardId).isMortgaged) {
							addMortgagedMark (childObject.transform);
						}
						if (LandsController.getLand (cardId).houseCount > 0) {
							addHousedMark (childObject.transform);
						}
					} else {
						childObject.SetActive (false);
					}
				} else {
					Destroy (childObject);
				}
			} else if (child != rightPanel.transform) {
				Destroy (childObject);
			}
		}
	}

	void Update () {
		// A card click is cleared once handled; the switch below matches none of its cases.
		if (InputManager.clickedButton != null && InputManager.clickedButton.Length > 12) {
			if (InputManager.clickedButton.Substring (0, 12) == "TradeMenu_L_" ||
			    InputManager.clickedButton.Substring (0, 12) == "TradeMenu_R_") {
				SoundEffects.playSound (SoundEffects.instance.buttonClick);
				int cardId;
				bool isLeft = true;
				// The side comes from the prefix; an id that fails to parse still plays the click
				// sound and clears the click, but changes nothing.
				if (InputManager.clickedButton.Substring (0, 12) == "TradeMenu_R_") {
					isLeft = false;
				}
				if (int.TryParse (InputManager.clickedButton.Substring (12), out cardId)) {
					cardClickEvent (cardId, isLeft);
				}
				InputManager.clickedButton = null;
			}
		}

		switch (InputManager.clickedButton) {
		case "TradeMenu_MoneyInputOKButton":
			InputManager.clickedButton = null;
			// A give amount above the human's cash is refused and the input stays open. A get
			// amount is not checked against the opponent's cash here, only at submit. Both totals
			// are redrawn in every case.
			if ((moneyInput.getInputMoney () > PawnController.getPlayer (PawnController.humanId).getModel ().getCash ()) &&
			    changeMode == "ChangeGiveButton") {
				SoundEffects.playSound (SoundEffects.instance.buttonClickFail);
			} else {
				SoundEffects.playSound (SoundEffects.instance.buttonClick);
				moneyInput.gameObject.SetActive (false);
				if (changeMode == "ChangeGiveButton") {
					offer.setCash (PawnController.humanId, moneyInput.getInputMoney ());
					giveCash.text = StringFormatter.formatMoney (moneyInput.getInputMoney ());
				} else {
					offer.setCash (opponentId, moneyInput.getInputMoney ());
					getCash.text = StringFormatter.formatMoney (moneyInput.getInputMoney ());
				}
			}
			giveValue.text = TranslatorUtil.translate ("Total Value") + ": " + StringFormatter.formatMoney (offer.getTotalValue (PawnController.humanId));
			getValue.text = TranslatorUtil.translate ("Total Value") + ": " + StringFormatter.formatMoney (offer.getTotalValue (opponentId));
			break;
		case "TradeMenu_ChangeGiveButton":
			InputManager.clickedButton = null;
			// Cash edits are refused while the refusal popup is open.
			if (negativeResultPopup.activeSelf) {
				SoundEffects.playSound (SoundEffects.instance.buttonClickFail);
			} else {
				SoundEffects.playSound (SoundEffects.instance.buttonClick2);
				changeMode = "ChangeGiveButton";
				moneyInput.setup (offer.getCash (PawnController.humanId));
				moneyInput.gameObject.SetActive (true);
			}
			break;
		case "TradeMenu_ChangeGetButton":
			InputManager.clickedButton = null;
			if (negativeResultPopup.activeSelf) {
				SoundEffects.playSound (SoundEffects.instance.buttonClickFail);
			} else {
				SoundEffects.playSound (SoundEffects.instance.buttonClick2);
				changeMode = "ChangeGetButton";
				moneyInput.setup (offer.getCash (opponentId));
				moneyInput.gameObject.SetActive (true);
			}
			break;
			
		case "TradeMenu_NegativeReultOKButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			negativeResultPopup.SetActive (false);
			break;
		case "TradeMenu_SubmitButton":
			InputManager.clickedButton = null;
			// Refused while the money input is open, or while either side offers more cash than it
			// holds.
			if (moneyInput.gameObject.activeSelf ||
			    PawnController.getPlayer (offer.getAId ()).getModel ().getCash () < offer.getCash (offer.getAId ()) ||
			    PawnController.getPlayer (offer.getBId ()).getModel ().getCash () < offer.getCash (offer.getBId ())) {
				SoundEffects.playSound (SoundEffects.instance.buttonClickFail);
			} else {
				SoundEffects.playSound (SoundEffects.instance.buttonClick);

				// An offer still equal to the one the opponent sent is an acceptance, so it is
				// applied without asking reviewOffer. Online, the trade is broadcast and then
				// applied with applyForRPC; offline, apply does it.
				if (initialOffer.getBigUniqueKey () == offer.getBigUniqueKey () && initiatorId == opponentId) {
					if (GameManager.instance.isOnline) {
						TradeOffer.doRPC (
							"tradeOfferApplied",
							PhotonTargets.Others,
							0,
							offer.getAId (),
							offer.getBId (),
							offer.getCash (offer.getAId ()),
							offer.getCash (offer.getBId ()),
							offer.getCardsString (offer.getAId ()),
							offer.getCardsString (offer.getBId ())
						);
						offer.applyForRPC ();
					} else {
						offer.apply ();
					}
					MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive (false);
					TimerUtil.release ();
					Debug.Log ("offer applied without review " + initialOffer.getUniqueKey ());
				} else {
					// Otherwise the opponent's model reviews the offer. YES applies it the same
					// way. WAITING sends it over the network as a new offer from the human, closes
					// the popup and shows a short notice. Any other answer shows the refusal popup
					// and leaves the menu open for edits.
					TradeOffer.Answer answer = PawnController.instance.pawns [opponentId].getModel ().reviewOffer (offer);
					if (answer == TradeOffer.Answer.YES) {
						if (GameManager.instance.isOnline) {
							TradeOffer.doRPC (
								"tradeOfferApplied",
								PhotonTargets.Others,
								0,
								offer.getAId (),
								offer.getBId (),
								offer.getCash (offer.getAId ()),
								offer.getCash (offer.getBId ()),
								offer.getCardsString (offer.getAId ()),
								offer.getCardsString (offer.getBId ())
							);
							offer.applyForRPC ();
						} else {
							offer.apply ();
						}
						MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive (false);
						TimerUtil.release ();
					} else if (answer == TradeOffer.Answer.WAITING) {
						TradeOffer.doRPC (
							"tradeOffer",
							PhotonTargets.Others,
							PawnController.humanId,
							opponentId,
							offer.getAId (),
							offer.getCash (offer.getAId ()),
							offer.getCash (offer.getBId ()),
							offer.getCardsString (offer.getAId ()),
							offer.getCardsString (offer.getBId ())
						);
						MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive (false);
						TimerUtil.release ();
						MenuController<GameMenuController>.instance.miniInfo.showInfo (
							TranslatorUtil.translate ("trade offer is sent"),
							Color.black,
							2.5f
							);
					} else {
						negativeResultPopup.SetActive (true);
					}
				}
			}
			break;
		case "TradeMenu_CancelButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive (false);
			TimerUtil.release ();
			break;
		case "TradeMenu_DeclineButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive (false);
			// Tells the other clients, then records initialOffer, the offer as received, as
			// declined, not any edits made to it here.
			OnlineController.photonViewInstance.RPC ("offerDeclined", PhotonTargets.Others, PawnController.humanId, initiatorId);
			TradeWatcher.getInstance ().addDeclinedOffer (initialOffer);
			TimerUtil.release ();
			break;
		}
	}

	void cardClickEvent (int id, bool isLeft) {
		// A land whose group has any houses cannot be moved, so the click is refused before any
		// change.
		if (LandsController.getHouseCountsByGroup (LandsController.getLand (id).group) > 0) {
			SoundEffects.playSound (SoundEffects.instance.buttonClickFail);
			return;
		}
		
		SoundEffects.playSound (SoundEffects.instance.buttonClick);

		Transform parent;
		bool isAdd = true;
		if (isLeft) {
			parent = leftPanel.Find ("TradeMenu_L_" + id);
			if (offer.getCards (PawnController.humanId).ContainsKey (id)) {
				isAdd = false;
			}
		} else {
			parent = rightPanel.Find ("TradeMenu_R_" + id);
			if (offer.getCards (opponentId).ContainsKey (id)) {
				isAdd = false;
			}
		}
		
		// Toggles the land in the side's card set: an absent id is added with itself as value and
		// marked, a present id is removed.
		if (isAdd) {
			if (isLeft) {
				offer.getCards (PawnController.humanId).Add (id, id);
			} else {
				offer.getCards (opponentId).Add (id, id);
			}
			addMark (isLeft, parent);
		} else {
			if (isLeft) {
				offer.getCards (PawnController.humanId).Remove (id);
			} else {
				offer.getCards (opponentId).Remove (id);
			}

			// The result includes the card itself, hence the parent check. Children named
			// Mortgaged or Housed are kept, so only the check mark is destroyed.
			Transform[] items = parent.GetComponentsInChildren<Transform> ();
			foreach (Transform item in items) {
				if (parent != item && item.gameObject.name != "Mortgaged" && item.gameObject.name != "Housed") {
					Destroy (item.gameObject);
				}
			}
		}

		giveValue.text = TranslatorUtil.translate ("Total Value") + ": " + StringFormatter.formatMoney (offer.getTotalValue (PawnController.humanId));
		getValue.text = TranslatorUtil.translate ("Total Value") + ": " + StringFormatter.formatMoney (offer.getTotalValue (opponentId));
	}

	void addMark (bool isLeft, Transform parent) {
		// Cards on the left get cardCheckRightPrefab and cards on the right get
		// cardCheckLeftPrefab.
		GameObject mark = Instantiate (isLeft ? cardCheckRightPrefab : cardCheckLeftPrefab) as GameObject;
		mark.transform.parent = parent;
		mark.transform.localPosition = new Vector3 (0, -0.23f, -0.1f);
		mark.transform.localScale = new Vector3 (0.65f, 0.45f, 1.0f);
		mark.SetActive (true);
	}

	void addHousedMark (Transform parent) {
		GameObject mark = Instantiate (housedPrefab) as GameObject;
		// The fixed name lets cardClickEvent keep this mark when it removes a check mark.
		mark.gameObject.name = "Housed";
		mark.transform.parent = parent;
		mark.transform.localPosition = new Vector3 (0, -0.24f, -0.1f);
		mark.transform.localScale = new Vector3 (0.7f, 0.5f, 1.0f);
		mark.SetActive (true);
	}

	void addMortgagedMark (Transform parent) {
		GameObject mark = Instantiate (mortgagedPrefab) as GameObject;
		// Named so that cardClickEvent keeps it when it removes a check mark.
		mark.gameObject.name = "Mortgaged";
		mark.transform.parent = parent;
		mark.transform.localPosition = new Vector3 (0, 0, -0.1f);
		mark.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		mark.SetActive (true);
	}

	/// <summary>
	/// The opponent is whichever side of the offer is not the human; if A is not the human, B is
	/// taken as the human side. The copy kept in initialOffer lets submit detect an unchanged
	/// offer.
	/// </summary>
	public static void setup (TradeOffer setupOffer, int initiatorIdParam) {
		initiatorId = initiatorIdParam;
		offer = setupOffer;
		if (offer.getAId () == PawnController.humanId) {
			opponentId = offer.getBId ();
		} else {
			opponentId = offer.getAId ();
		}
		initialOffer = new TradeOffer (offer);
	}

	/// <summary>
	/// Starts an empty offer from the human to the given player, with the human as initiator, so
	/// submit takes the unchanged-acceptance path only if id is the human's own id.
	/// </summary>
	public static void setupClean (int id) {
		initiatorId = PawnController.humanId;
		opponentId = id;
		offer = new TradeOffer (PawnController.humanId, opponentId);
		initialOffer = new TradeOffer (offer);
	}
}

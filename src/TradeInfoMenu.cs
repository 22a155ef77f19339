/*
 * Shows a completed trade between players A and B, taken from the offer given to setup before the
 * popup is enabled. Each column has the player's name in their color, then their cash if it is
 * positive, then the titles of their traded lands, with blank lines between entries. OK closes the
 * popup and releases the timer, and only an offline game applies the offer here.
 */
using UnityEngine;

public class TradeInfoMenu : MonoBehaviour {
	public TextMesh aTitle;
	public TextMesh bTitle;
	public TextMesh aCash;
	public TextMesh bCash;
	public Transform leftPanel;
	public Transform rightPanel;
	private AbstractPlayer aPlayer;
	private AbstractPlayer bPlayer;
	/// <summary>
	/// Static, so setup can store the offer before this popup is enabled. OnEnable reads it without
	/// a null check.
	/// </summary>
	static TradeOffer offer;

	void Start () {
	}
	
	void OnEnable () {
		MenuController<GameMenuController>.instance.popups.messagesPage.SetActive (false);
		
		SoundEffects.playSound (SoundEffects.instance.tradeSuccess);

		aTitle.text = PawnController.getPlayer (offer.getAId ()).getModel ().playerName;
		bTitle.text = PawnController.getPlayer (offer.getBId ()).getModel ().playerName;
		aTitle.color = PawnController.instance.colors [offer.getAId ()];
		bTitle.color = PawnController.instance.colors [offer.getBId ()];
		
		// Zero or negative cash is left out, so a side giving only two lands lists just the two
		// titles.
		if (offer.getCash (offer.getAId ()) > 0) {
			aCash.text = StringFormatter.formatMoney (offer.getCash (offer.getAId ())) + "\n\n";
		} else {
			aCash.text = string.Empty;
		}
		if (offer.getCash (offer.getBId ()) > 0) {
			bCash.text = StringFormatter.formatMoney (offer.getCash (offer.getBId ())) + "\n\n";
		} else {
			bCash.text = string.Empty;
		}

		// Lands are appended after the cash text, which is why the cash lines end with a blank
		// line.
		int[] cardsA = offer.getCardIdsArray (offer.getAId ());
		for (int i = 0; i < cardsA.Length; i++) {
			aCash.text += LandsController.getLand (cardsA [i]).title + "\n\n";
		}
		
		int[] cardsB = offer.getCardIdsArray (offer.getBId ());
		for (int i = 0; i < cardsB.Length; i++) {
			bCash.text += LandsController.getLand (cardsB [i]).title + "\n\n";
		}
	}

	void Update () {
		switch (InputManager.clickedButton) {
		case "TradeInfoMenu_OKButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound (SoundEffects.instance.buttonClick2);
			MenuController<GameMenuController>.instance.popups.tradeInfoMenu.SetActive (false);
			TimerUtil.release ();
			// In an online game the offer is not applied by this popup.
			if (!GameManager.instance.isOnline) {
				offer.apply ();
			}
			break;
		}
	}

	public static void setup (TradeOffer offer) {
		TradeInfoMenu.offer = offer;
	}
}

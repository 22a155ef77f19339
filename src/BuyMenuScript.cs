/*
 * Drives the purchase popup for the land the current player stands on. OnEnable fills the image,
 * title and one price panel from LandsController's current land. Update then polls InputManager's
 * clicked-button name each frame and clears it to null, so each click is handled once. Buying,
 * declining and auctioning all close the popup. Buying and declining end the turn through
 * PawnController, while the auction path passes the land id to the auction popup instead.
 */
using UnityEngine;

public class BuyMenuScript : MonoBehaviour {
	public MeshRenderer popupImageMeshRenderer;
	public TextMesh title;

	public PriceDetailsScript landPriceDetails;
	public PriceDetailsScript transportPriceDetails;
	public PriceDetailsScript companyPriceDetails;

	public GameObject rewardedVideoButton;

	void Start() {}

	void OnEnable () {
		popupImageMeshRenderer.material = LandsController.getCurrentLand().popupImage;
		LandScript landScript = LandsController.getCurrentLand();
		// Only plain land shows a title; company and transport tiles get an empty title.
		if(landScript.type == LandScript.LandType.Land) {
			title.text = landScript.title;
		} else {
			title.text = string.Empty;
		}

		//hide details
		landPriceDetails.gameObject.SetActive(false);
		companyPriceDetails.gameObject.SetActive(false);
		transportPriceDetails.gameObject.SetActive(false);

		// show details
		if(landScript.type == LandScript.LandType.Land) {
			// All three panels were just hidden, so at most one ends up visible. A tile of any
			// other type shows no panel.
			landPriceDetails.gameObject.SetActive(true);
			landPriceDetails.setup(landScript);
		} else if(landScript.type == LandScript.LandType.Company) {
			companyPriceDetails.gameObject.SetActive(true);
			companyPriceDetails.setup(landScript);
		} else if(landScript.type == LandScript.LandType.Transport) {
			transportPriceDetails.gameObject.SetActive(true);
			transportPriceDetails.setup(landScript);
		}

		rewardedVideoButton.SetActive(NativeController.isRewardedInterstitialReady());
		if(GameManager.instance.isOnline) {
			rewardedVideoButton.SetActive(false);
		}
		rewardedVideoButton.SetActive(false);
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "BuyMenu_BuyButton":
			InputManager.clickedButton = null;
			// Cash is checked before buy(). With too little cash only the fail sound plays and the
			// popup stays open, so the player can still auction or decline.
			if(PawnController.getCurrentPlayer().getModel().getCash() >= LandsController.getCurrentLand().price) { 
				SoundEffects.playSound(SoundEffects.instance.buttonClick);
				doBuyAction();
			} else {
				SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
			}
			break;
		case "BuyMenu_VideoBuyButton":
			InputManager.clickedButton = null;
			// doVideoBuyAction is passed as a callback, so the purchase happens only when the
			// rewarded video calls back.
			NativeController.showRewardedInterstitial(doVideoBuyAction);
			break;
		case "BuyMenu_AuctionButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			// The buy popup closes first, and the land id is set on the auction script before its
			// object is activated, so the id is already in place when the auction popup becomes
			// active.
			MenuController<GameMenuController>.instance.popups.buyMenu.SetActive(false);
			AuctionMenuScript auctionMenuScript = MenuController<GameMenuController>.instance.popups.auctionMenu.GetComponent<AuctionMenuScript>();
			auctionMenuScript.currentLandId = LandsController.getCurrentLand().id;
			MenuController<GameMenuController>.instance.popups.auctionMenu.SetActive(true);
			break;
		case "BuyMenu_DontBuyButton":
			InputManager.clickedButton = null;
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.buyMenu.SetActive(false);
			PawnController.instance.turnCompleted();
			break;
		}
	}

	void doBuyAction() {
		MenuController<GameMenuController>.instance.popups.buyMenu.SetActive(false);
		PawnController.getCurrentPlayer().getModel().buy(); 
		PawnController.instance.turnCompleted();
	}

	void doVideoBuyAction() {
		MenuController<GameMenuController>.instance.popups.buyMenu.SetActive(false);
		// Unlike doBuyAction, this calls buy with an argument of 0 instead of calling buy().
		PawnController.getCurrentPlayer().getModel().buy(0); 
		PawnController.instance.turnCompleted();
	}
}

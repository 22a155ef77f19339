/*
 * Shows details for any board tile and sends the human player on to the trade, mortgage or build
 * popups. The static setup must be called with a land id before the popup is enabled, because
 * OnEnable reads the currentLand it stores. OnEnable sets the owner text, title, image, mortgage
 * overlay and which action buttons appear, depending on whether the human owns the tile. Update
 * clears the click, closes this popup and passes the same land id to the next popup's static setup
 * before activating it.
 */
using UnityEngine;

public class LandInfoMenu : MonoBehaviour {
	public TextMesh ownerLabel;
	public TextMesh ownerName;
	public MeshRenderer popupImageMeshRenderer;
	public TextMesh title;

	public PriceDetailsScript landPriceDetails;
	public PriceDetailsScript transportPriceDetails;
	public PriceDetailsScript companyPriceDetails;

	/// <summary>
	/// Static so that setup can set it without an instance. It keeps the last chosen land until
	/// setup is called again.
	/// </summary>
	static LandScript currentLand;
	public GameObject tradeButton;
	public GameObject mortgageButton;
	public GameObject buildButton;
	public GameObject mortgagedLayer;

	public static void setup(int landId) {
		currentLand = LandsController.instance.landObjects[landId];
	}

	
	void OnEnable () {		
		// An ownerId of zero or more means the tile is owned. Ownable types with no owner show a
		// dash, and other tiles show no owner line.
		if(currentLand.ownerId >= 0) {
			ownerName.text = PawnController.getPlayer(currentLand.ownerId).getModel().playerName;
			ownerName.color = PawnController.instance.colors[currentLand.ownerId];
			ownerLabel.text = TranslatorUtil.translate("Owner") + ":";
			ownerLabel.color = PawnController.instance.colors[currentLand.ownerId];
		} else if(currentLand.type == LandScript.LandType.Land || currentLand.type == LandScript.LandType.Company || currentLand.type == LandScript.LandType.Transport){
			ownerName.text = "-";
			ownerName.color = Color.white;
			ownerLabel.text = TranslatorUtil.translate("Owner") + ":";
			ownerLabel.color = Color.white;
		} else {
			ownerName.text = string.Empty;
			ownerName.color = Color.white;
			ownerLabel.text = string.Empty;
			ownerLabel.color = Color.white;
		}

		if(currentLand.type == LandScript.LandType.Land) {
			title.text = currentLand.title;
		} else if(currentLand.type == LandScript.LandType.Company || currentLand.type == LandScript.LandType.Transport) {
			title.text = string.Empty;
		} else {
			// For tiles that are not land, company or transport, the tile name goes in the owner
			// label slot instead of the title.
			title.text = string.Empty;
			ownerLabel.text = currentLand.title;
		}

		if(currentLand.popupImage != null) {
			popupImageMeshRenderer.gameObject.SetActive(true);
			popupImageMeshRenderer.material = currentLand.popupImage;
		} else {
			popupImageMeshRenderer.gameObject.SetActive(false);
		}

		if(currentLand.isMortgaged) {
			mortgagedLayer.SetActive(true);
		} else {
			mortgagedLayer.SetActive(false);
		}
		// The button is reset to visible with the MORTGAGE caption each time, because an earlier
		// showing may have hidden it or relabelled it UNMORTGAGE.
		mortgageButton.SetActive(true);
		mortgageButton.transform.GetComponentInChildren<TextMesh>().text = TranslatorUtil.translate("MORTGAGE");

		// Only the human owner gets build and mortgage options. Build needs an unmortgaged
		// monopoly. Mortgage is hidden while the tile's group has any houses, so one house on a
		// sibling tile blocks mortgaging this one.
		if(currentLand.ownerId == PawnController.humanId) {
			tradeButton.SetActive(false);
			if(LandsController.isUnmortgagedMonopoly(currentLand)) {
				buildButton.SetActive(true);
			} else {
				buildButton.SetActive(false);
			}
			if(LandsController.getHouseCountsByGroup(currentLand.group) > 0) {
				mortgageButton.SetActive(false);
			} else {
				mortgageButton.SetActive(true);
				if(currentLand.isMortgaged) {
					mortgageButton.GetComponentInChildren<TextMesh>().text = TranslatorUtil.translate("UNMORTGAGE");
				}
			}
		} else {
			// For a tile the human does not own, trade is offered only when some player owns it
			// and its group has no houses.
			if(currentLand.ownerId == -1) {
				tradeButton.SetActive(false);
			} else if(LandsController.getHouseCountsByGroup(currentLand.group) > 0) {
				tradeButton.SetActive(false);
			} else {
				tradeButton.SetActive(true);
			}
			mortgageButton.SetActive(false);
			buildButton.SetActive(false);
		}

		//hide details
		landPriceDetails.gameObject.SetActive(false);
		companyPriceDetails.gameObject.SetActive(false);
		transportPriceDetails.gameObject.SetActive(false);
		
		// show details
		if(currentLand.type == LandScript.LandType.Land) {
			landPriceDetails.gameObject.SetActive(true);
			landPriceDetails.setup(currentLand);
		} else if(currentLand.type == LandScript.LandType.Company) {
			companyPriceDetails.gameObject.SetActive(true);
			companyPriceDetails.setup(currentLand);
		} else if(currentLand.type == LandScript.LandType.Transport) {
			transportPriceDetails.gameObject.SetActive(true);
			transportPriceDetails.setup(currentLand);
		}
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "LandInfoMenu_TradeButton":
			InputManager.clickedButton = null;

			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.landInfoMenu.SetActive(false);
			// The offer goes from the human to the owner, with this tile already placed on the
			// owner's side under its land id.
			TradeOffer offer = new TradeOffer(PawnController.humanId, currentLand.ownerId);
			offer.getCards(currentLand.ownerId).Add(currentLand.id, currentLand.id);
			TradeMenuScript.setup(offer, PawnController.humanId);
			MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);
			break;
		case "LandInfoMenu_MortgageButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.landInfoMenu.SetActive(false);
			MortgageMenuScript.setup(currentLand.id);
			MenuController<GameMenuController>.instance.popups.mortgageMenu.SetActive(true);
			break;
		case "LandInfoMenu_BuildButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.landInfoMenu.SetActive(false);
			BuildMenuScript.setup(currentLand.id);
			MenuController<GameMenuController>.instance.popups.buildMenu.SetActive(true);
			break;
		case "LandInfoMenu_CloseButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.landInfoMenu.SetActive(false);
			break;
		}
	}

}

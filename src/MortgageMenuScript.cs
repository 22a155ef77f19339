/*
 * Mortgages or unmortgages one land chosen through the static setup, which must run before the
 * popup is enabled. Depending on isMortgaged, OnEnable shows either the unmortgage price with the
 * unmortgage button or the mortgage value with the mortgage button. Update applies the chosen
 * action to the current player's model and closes the popup.
 */
using UnityEngine;

public class MortgageMenuScript : MonoBehaviour {
	public MeshRenderer popupImageMeshRenderer;
	public TextMesh title;
	public TextMesh mortgagePrice;
	public GameObject mortgageButton;
	public GameObject unmortageButton;

	static LandScript currentLand;
	
	public static void setup(int landId) {
		currentLand = LandsController.instance.landObjects[landId];
	}
	
	
	void OnEnable () {		
		popupImageMeshRenderer.material = currentLand.popupImage;
		title.text = currentLand.title;
		if(currentLand.isMortgaged) {
			mortgagePrice.text = StringFormatter.formatMoney(currentLand.getUnmortgagePrice());
			unmortageButton.SetActive(true);
			mortgageButton.SetActive(false);
		} else {
			mortgagePrice.text = StringFormatter.formatMoney(currentLand.getMortgageValue());
			unmortageButton.SetActive(false);
			mortgageButton.SetActive(true);
		}
	}
	
	void Update () {
		switch(InputManager.clickedButton) {
		case "MortgageMenu_CloseButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			MenuController<GameMenuController>.instance.popups.mortgageMenu.SetActive(false);
			break;
		case "MortgageMenu_MortgageButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			PawnController.getCurrentPlayer().getModel().mortgage(currentLand.id);
			MenuController<GameMenuController>.instance.popups.mortgageMenu.SetActive(false);
			break;
		case "MortgageMenu_UnmortgageButton":
			InputManager.clickedButton = null;
			// Unmortgaging needs cash of at least the unmortgage price. Otherwise only the fail
			// sound plays and the popup stays open.
			if(PawnController.getCurrentPlayer().getModel().getCash() >= currentLand.getUnmortgagePrice()) {
				SoundEffects.playSound(SoundEffects.instance.buttonClick);
				PawnController.getCurrentPlayer().getModel().unmortgage(currentLand.id);
				MenuController<GameMenuController>.instance.popups.mortgageMenu.SetActive(false);
			} else {
				SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
			}
			break;
		}
	}
}

/*
 * Shows the result of landing on a chance, chest, tax or parking tile and applies it when the
 * player confirms. For chance and chest tiles, OnEnable draws a card into currentCard and colours
 * both message lines from the card's flags. On the OK click, Update checks the current land's type
 * again to choose the effect. Because of this, the card drawn in OnEnable is the one useCard later
 * applies, so OnEnable must run before the click.
 */
using UnityEngine;

public class InfoMenuScript : MonoBehaviour {
	public MeshRenderer popupImage;
	public TextMesh playerName;
	public TextMesh title;
	public TextMesh message;
	public TextMesh message2;
	private Color defaultColor;
	private ChanceController.Card currentCard;

	/// <summary>
	/// The inspector colour of message is captured once, so each OnEnable can reset both lines
	/// after a previous card tinted them.
	/// </summary>
	void Awake() {
		defaultColor = message.color;
	}

	void OnEnable () {
		AbstractPlayer player = PawnController.getCurrentPlayer().getModel();
		LandScript land = LandsController.getCurrentLand();

		playerName.text = player.playerName;
		playerName.color = PawnController.instance.colors[player.getId()];

		message.color = defaultColor;
		message2.color = defaultColor;
		if(LandsController.getCurrentLand().type == LandScript.LandType.Chance) {			
			SoundEffects.playSound(SoundEffects.instance.chance);
			currentCard = ChanceController.takeRandomChanceCard();
			title.text = TranslatorUtil.translate("Chance");
			popupImage.material = land.popupImage;
			message.text = currentCard.text;
			message2.text = currentCard.text2;
			// Negative is checked first, so a card flagged as both shows red. A card flagged as
			// neither keeps the default colour.
			if(currentCard.isNegative) {
				message.color = Color.red;
				message2.color = Color.red;
			} else if(currentCard.isPositive) {
				message.color = Color.green;
				message2.color = Color.green;
			}		
		} else if(LandsController.getCurrentLand().type == LandScript.LandType.Chest) {
			SoundEffects.playSound(SoundEffects.instance.chance);
			currentCard = ChanceController.takeRandomChestCard();
			title.text = TranslatorUtil.translate("Chest");
			popupImage.material = land.popupImage;
			message.text = currentCard.text;
			message2.text = currentCard.text2;
			if(currentCard.isNegative) {
				message.color = Color.red;
				message2.color = Color.red;
			} else if(currentCard.isPositive) {
				message.color = Color.green;
				message2.color = Color.green;
			}
		} else if(LandsController.getCurrentLand().type == LandScript.LandType.Tax) {
			SoundEffects.playSound(SoundEffects.instance.chance);
			title.text = land.title;
			popupImage.material = land.popupImage;
			message.text = string.Empty;
			message2.text = string.Empty;
		} else if(LandsController.getCurrentLand().type == LandScript.LandType.Parking) {
			SoundEffects.playSound(SoundEffects.instance.chance);
			title.text = TranslatorUtil.translate("Parking");
			popupImage.material = land.popupImage;
			message.text = string.Empty;
			message2.text = string.Empty;
		}
	}

	void Update () {
		switch(InputManager.clickedButton) {
		case "ChanceMenu_OKButton":
			InputManager.clickedButton = null;

			SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			MenuController<GameMenuController>.instance.popups.infoMenu.SetActive(false);
			// Chance and chest apply the stored card. This handler ends the turn only when the
			// card neither sends the player to jail nor moves the pawn.
			if(LandsController.getCurrentLand().type == LandScript.LandType.Chance || LandsController.getCurrentLand().type == LandScript.LandType.Chest) {
				ChanceController.useCard(currentCard, PawnController.getCurrentPlayerIndex());
				if(!currentCard.goToJailCard && !currentCard.moveCard) {
					PawnController.instance.turnCompleted();
				}
			} else if(LandsController.getCurrentLand().type == LandScript.LandType.Tax) {
				// Tax is applied as a negative addCash amount: a tax of 200 passes -200. Parking
				// adds the land's bonus instead. No cash check is made before the deduction.
				PawnController.getCurrentPlayer().getModel().addCash(-LandsController.getCurrentLand().tax);
				PawnController.instance.turnCompleted();
			} else if(LandsController.getCurrentLand().type == LandScript.LandType.Parking) {
				PawnController.getCurrentPlayer().getModel().addCash(LandsController.getCurrentLand().bonus);
				PawnController.instance.turnCompleted();
			} else {
				PawnController.instance.turnCompleted();
			}
			break;
		}
	}
}

/*
 * Lets the current player add or remove houses and a hotel on one land as a pending change. Each
 * button adjusts houseCountChange, and updateHousePanel redraws the buildings, the buttons and the
 * pay or get total from it. Nothing reaches the player model until the close button applies the
 * change; cancel drops it. setup must be called with the land id before the popup is enabled.
 */
using UnityEngine;

public class BuildMenuScript : MonoBehaviour
{

    public GameObject buyHouseButton;
    public GameObject buyHotelButton;
    public GameObject sellButton;

    public GameObject closeButton;
    public TextMesh closeButtonText;

    public GameObject[] houses;
    public GameObject hotel;
    public MeshRenderer popupImageMeshRenderer;
    public TextMesh title;
    public TextMesh totalLabel;
    public TextMesh totalValue;

    /// <summary>
    /// Pending change relative to currentLand.houseCount. The level shown is their sum, with 5
    /// meaning a hotel.
    /// </summary>
    private int houseCountChange;
    private static LandScript currentLand;
    public PriceDetailsScript priceDetails;

    public static void setup(int landId)
    {
        currentLand = LandsController.instance.landObjects[landId];
    }

    void OnEnable()
    {
        houseCountChange = 0;
        totalLabel.text = string.Empty;
        totalValue.text = string.Empty;
        priceDetails.setup(currentLand);
        updateHousePanel();
        popupImageMeshRenderer.material = currentLand.popupImage;
        title.text = currentLand.title;
        // Hidden after updateHousePanel, so the popup always opens without the apply button. It
        // reappears after a change with a nonzero total.
        closeButton.gameObject.SetActive(false);
    }

    void Update()
    {
        switch (InputManager.clickedButton)
        {
        case "BuildMenu_CloseButton":
            InputManager.clickedButton = null;
            SoundEffects.playSound(SoundEffects.instance.buttonClick);
            // Applies the whole pending change in one call; the button's label reads GET or PAY to
            // match the total.
            PawnController.getCurrentPlayer().getModel().changeHouseCount(currentLand.id, houseCountChange);
            MenuController<GameMenuController>.instance.popups.buildMenu.SetActive(false);
            break;
        case "BuildMenu_CancelButton":
            InputManager.clickedButton = null;
            SoundEffects.playSound(SoundEffects.instance.buttonClick);
            MenuController<GameMenuController>.instance.popups.buildMenu.SetActive(false);
            break;
        case "BuildMenu_BuyHouseButton":
            InputManager.clickedButton = null;
            houseCountChange++;
            // The step is tried first and undone if cash plus the signed price would go below
            // zero, since a negative price is a cost. With 150 cash, a price of -200 for the new
            // change is refused and the previous count stays.
            if (PawnController.getCurrentPlayer().getModel().getCash() + PawnController.getCurrentPlayer().getModel().getChangeHouseCountPrice(currentLand.id, houseCountChange) < 0)
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
                houseCountChange--;
            }
            else
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
            }
            updateHousePanel();
            break;
        case "BuildMenu_BuyHotelButton":
            InputManager.clickedButton = null;
            // The hotel is the fifth level, so this is the same single step as buying a house.
            houseCountChange++;
            if (PawnController.getCurrentPlayer().getModel().getCash() + PawnController.getCurrentPlayer().getModel().getChangeHouseCountPrice(currentLand.id, houseCountChange) < 0)
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
                houseCountChange--;
            }
            else
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
            }
            updateHousePanel();
            break;
        case "BuildMenu_SellButton":
            InputManager.clickedButton = null;
            SoundEffects.playSound(SoundEffects.instance.buttonClick2);
            // Not checked against zero here; updateHousePanel hides the sell button once the level
            // reaches 0.
            houseCountChange--;
            updateHousePanel();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Chooses one of three layouts from the level houseCount + houseCountChange. At 5 or more it
    /// shows only the hotel and the sell button. From 1 to 4 it shows that many houses, with the
    /// hotel button replacing the house button at 4. Anything lower shows nothing to sell. It then
    /// prices the pending change: positive means the player receives money, negative means they
    /// pay, and zero hides the total and the apply button.
    /// </summary>
    private void updateHousePanel()
    {
        if (currentLand.houseCount + houseCountChange >= 5)
        {
            hideHouses();
            hotel.SetActive(true);
            buyHouseButton.SetActive(false);
            buyHotelButton.SetActive(false);
            sellButton.SetActive(true);
        }
        else if (currentLand.houseCount + houseCountChange < 5 && currentLand.houseCount + houseCountChange > 0)
        {
            showHouses();
            hotel.SetActive(false);
            if (currentLand.houseCount + houseCountChange == 4)
            {
                buyHouseButton.SetActive(false);
                buyHotelButton.SetActive(true);
            }
            else
            {
                buyHouseButton.SetActive(true);
                buyHotelButton.SetActive(false);
            }
            sellButton.SetActive(true);
        }
        else
        {
            hideHouses();
            hotel.SetActive(false);
            buyHouseButton.SetActive(true);
            buyHotelButton.SetActive(false);
            sellButton.SetActive(false);
        }

        int total = PawnController.getCurrentPlayer().getModel().getChangeHouseCountPrice(currentLand.id, houseCountChange);
        if (total > 0)
        {
            totalLabel.text = TranslatorUtil.translate("GET");
            totalValue.text = StringFormatter.formatMoney(total);
            closeButtonText.text = TranslatorUtil.translate("GET");
            closeButton.gameObject.SetActive(true);
        }
        else if (total < 0)
        {
            totalLabel.text = TranslatorUtil.translate("PAY");
            totalValue.text = StringFormatter.formatMoney(total * -1);
            closeButtonText.text = TranslatorUtil.translate("PAY");
            closeButton.gameObject.SetActive(true);
        }
        else
        {
            totalLabel.text = string.Empty;
            totalValue.text = string.Empty;
            closeButton.gameObject.SetActive(false);
        }
    }

    private void showHouses()
    {
        // Walks the four house slots and shows as many as the level; level 2 shows houses 0 and 1.
        for (int i = 0; i < 4; i++)
        {
            if (i < currentLand.houseCount + houseCountChange)
                houses[i].SetActive(true);
            else
                houses[i].SetActive(false);
        }
    }

    private void hideHouses()
    {
        for (int i = 0; i < 4; i++)
        {
            houses[i].SetActive(false);
        }
    }
}

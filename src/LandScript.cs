/*
 * Represents one board square: its prices and rents, its owner, its mortgage state and houses, and
 * the scene objects that show them. buy, mortgage, changeHouseCount and sell each spawn or destroy
 * a visual cloned from a template on LandsController. In an offline game they also write the new
 * state to PlayerPrefs under a LandMemoryKeys name followed by the land id, for example
 * LAND_HOUSE_COUNT12. load replays those keys through the same methods, and clear and deleteMemory
 * undo them. Spawned objects start 60 units above the square with a downward velocity, so they
 * drop into place.
 */
using UnityEngine;

public class LandScript : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start from the GameObject's name, so the name must be an integer; int.Parse
    /// throws on any other name.
    /// </summary>
    public int id;
    public string titleEnglish;
    public string titleRussian;
    public int price;
    public int rent;
    public int housePrice;
    public int[] houseRents;
    public int bonus;
    public int tax;

    /// <summary>
    /// -1 means unowned. Any other value indexes the owner's pawn and the owner mark templates.
    /// </summary>
    public int ownerId = -1;
    public bool isMortgaged;

    /// <summary>
    /// Values 0 to 4 count houses, and 5 means a hotel.
    /// </summary>
    public int houseCount = 0;

    public int group = -1; // group id in case of land

    public LandType type;
    public Material popupImage; // property image

    GameObject ownerMark = null; // ownership mark
    GameObject mortgageBlock = null; // mortgage block holder

    /// <summary>
    /// One slot per house, filled from index 0 by addHouse.
    /// </summary>
    GameObject[] houseObjects = new GameObject[4];
    GameObject hotelObject = null;

    [HideInInspector]
    public string title {
        get {
            // An empty Russian title falls back to the English one.
            if (TranslatorUtil.getLanguage() == SystemLanguage.Russian && titleRussian != string.Empty) {
                return titleRussian;
            }
            return titleEnglish;
        }
    }

    void Start()
    {
        id = int.Parse(this.gameObject.name);
    }

    /// <summary>
    /// A saved owner of -1, or no key at all, leaves the land unowned and skips the mortgage and
    /// house keys. A set mortgage flag restores only the mortgage block; the house count is
    /// replayed only when that flag is 0.
    /// </summary>
    public void load() {
        ownerId = PlayerPrefs.GetInt(GameStateSaver.LandMemoryKeys.LAND_OWNER_ID + "" + id, -1);
        if (ownerId == -1) {
            return;
        }
        // buy rebuilds the owner mark and the info card, and writes the owner key again.
        buy(ownerId);
        if (PlayerPrefs.GetInt(GameStateSaver.LandMemoryKeys.LAND_IS_MORTGAGED + "" + id, 0) > 0) {
            mortgage(ownerId);
        } else if (PlayerPrefs.GetInt(GameStateSaver.LandMemoryKeys.LAND_HOUSE_COUNT + "" + id, 0) > 0) {
            changeHouseCount(PlayerPrefs.GetInt(GameStateSaver.LandMemoryKeys.LAND_HOUSE_COUNT + "" + id, 0));
        }
    }

    public void deleteMemory() {
        // Keys are removed only offline, matching the writers, which also write only offline.
        if (!GameManager.instance.isOnline) {
            PlayerPrefs.DeleteKey(GameStateSaver.LandMemoryKeys.LAND_OWNER_ID + "" + id);
            PlayerPrefs.DeleteKey(GameStateSaver.LandMemoryKeys.LAND_IS_MORTGAGED + "" + id);
            PlayerPrefs.DeleteKey(GameStateSaver.LandMemoryKeys.LAND_HOUSE_COUNT + "" + id);
        }
    }

    public void buy(int playerId)
    {
        // Squares of these types cannot be owned, so the call leaves ownerId and the scene
        // unchanged.
        if (type == LandType.Chance ||
            type == LandType.Chest ||
            type == LandType.Jail ||
            type == LandType.Parking ||
            type == LandType.Start ||
            type == LandType.Tax ||
            type == LandType.GoToJail)
            return;

        ownerId = playerId;
        // Each player has a template mark, chosen by the player's index and cloned for this land.
        ownerMark = LandsController.instance.ownerMarks[ownerId];
        ownerMark = (GameObject)Instantiate(ownerMark);

        ownerMark.name = id.ToString();
        ownerMark.transform.parent = this.transform;
        ownerMark.transform.localPosition = new Vector3(0, 60, 0.02f);
        ownerMark.transform.localScale = new Vector3(0.06f, 1, 0.04f);
        ownerMark.transform.rotation = this.transform.rotation;

        ownerMark.GetComponent<Rigidbody>().velocity = Vector3.down * 10;
        ownerMark.SetActive(true);

        // Adds this land's card to the new owner's info panel.
        PawnController.getPlayer(ownerId).infoPanel.addLandCard(id);

        if (!GameManager.instance.isOnline) {
            PlayerPrefs.SetInt(GameStateSaver.LandMemoryKeys.LAND_OWNER_ID + "" + id, ownerId);
        }
    }

    public void changeHouseCount(int changeValue) {
        // Total buildings are capped at 5: with 3 houses, a change of +4 becomes +2.
        if (houseCount + changeValue > 5) {
            changeValue = 5 - houseCount;
        }
        // Reaching 5 replaces all four houses, and any old hotel, with one hotel object.
        if (houseCount + changeValue == 5) {
            // Hotel
            for (int i = 0; i < 4; i++) {
                Destroy(houseObjects[i]);
            }
            if (hotelObject != null) {
                Destroy(hotelObject);
            }
            GameObject go = LandsController.instance.hotelObject;
            go = (GameObject)Instantiate(go);

            go.name = id.ToString();
            go.transform.parent = this.transform;
            go.transform.localPosition = new Vector3(0, 60, 0.346f);
            go.transform.localScale = new Vector3(35, 170, 25);
            go.transform.rotation = this.transform.rotation;

            go.GetComponent<Rigidbody>().velocity = Vector3.down * 10;
            go.SetActive(true);
            hotelObject = go;

        } else if (houseCount == 5 && changeValue <= -1) {
            // Selling down from a hotel rebuilds the remaining houses from slot 0, so a change of
            // -2 from 5 leaves houses in slots 0 to 2.
            Destroy(hotelObject);
            for (int i = 0; i < houseCount + changeValue; i++) {
                addHouse(i);
            }
        } else if (changeValue > 0) {
            // New houses fill the slots above the current count.
            for (int i = houseCount; i < houseCount + changeValue; i++) {
                addHouse(i);
            }            
        } else {
            // Removes houses from the top slot down; a change of -1 from 3 destroys slot 2.
            for (int i = houseCount; i > (houseCount + changeValue); i--) {
                Destroy(houseObjects[i - 1]);
            }            
        }

        if (changeValue > 0) {
        } else {
            SoundEffects.playSound(SoundEffects.instance.sell);
        }

        // The count is updated only after the visuals, because every branch above reads the old
        // value.
        houseCount += changeValue;
        if (!GameManager.instance.isOnline) {
            PlayerPrefs.SetInt(GameStateSaver.LandMemoryKeys.LAND_HOUSE_COUNT + "" + id, houseCount);
        }
    }

    private void addHouse(int i) {
        GameObject go = LandsController.instance.houseObject;
        go = (GameObject)Instantiate(go);
        go.name = id.ToString();
        go.transform.parent = this.transform;
        // Houses sit in a row along x, 0.27 apart starting at -0.37, so slot 3 lands at 0.44.
        go.transform.localPosition = new Vector3(-0.37f + i * 0.27f, 60, 0.381f);
        go.transform.localScale = new Vector3(25, 125, 20);
        go.transform.rotation = this.transform.rotation;

        go.GetComponent<Rigidbody>().velocity = Vector3.down * 10;
        go.SetActive(true);
        houseObjects[i] = go;                
    }

    /// <summary>
    /// Needs a valid ownerId, because the owner's panel is looked up before the owner is cleared.
    /// Offline, it stores -1 rather than deleting the key, and load reads -1 as unowned. Houses and
    /// the mortgage block are left to the caller.
    /// </summary>
    public void sell() {
        PawnController.getPlayer(ownerId).infoPanel.removeLandCard(id);
        ownerId = -1;
        SoundEffects.playSound(SoundEffects.instance.sell);
        deleteOwnerMark();
        if (!GameManager.instance.isOnline) {
            PlayerPrefs.SetInt(GameStateSaver.LandMemoryKeys.LAND_OWNER_ID + "" + id, ownerId);
        }        
    }

    /// <summary>
    /// Clones LandsController's block template onto this square and raises the flag, which is saved
    /// as 1 offline.
    /// </summary>
    public void mortgage(int playerId) {
        isMortgaged = true;
        mortgageBlock = LandsController.instance.mortgageBlock;
        mortgageBlock = (GameObject)Instantiate(mortgageBlock);

        mortgageBlock.name = id.ToString();
        mortgageBlock.transform.parent = this.transform;
        mortgageBlock.transform.localPosition = new Vector3(0f, 60, 0f);
        mortgageBlock.transform.localScale = new Vector3(0.099f, 0.1f, 0.099f);
        mortgageBlock.transform.rotation = this.transform.rotation;

        mortgageBlock.GetComponent<Rigidbody>().velocity = Vector3.down * 10;
        mortgageBlock.SetActive(true);

        if (!GameManager.instance.isOnline) {
            PlayerPrefs.SetInt(GameStateSaver.LandMemoryKeys.LAND_IS_MORTGAGED + "" + id, isMortgaged ? 1 : 0);
        }
    }

    public void unmortgage(int playerId) {
        isMortgaged = false;
        // The collider is turned off so the block can fly up through anything above it before it
        // is destroyed.
        mortgageBlock.GetComponent<BoxCollider>().enabled = false;
        mortgageBlock.GetComponent<Rigidbody>().velocity = Vector3.up * 40;
        SoundEffects.playSound(SoundEffects.instance.unmortgage);

        if (!GameManager.instance.isOnline) {
            PlayerPrefs.SetInt(GameStateSaver.LandMemoryKeys.LAND_IS_MORTGAGED + "" + id, isMortgaged ? 1 : 0);
        }
        // Destroys the block one second later, after it has flown out of view.
        Invoke("deleteMortgageBlock", 1f);
    }

    public int calculateInvoice()
    {
        switch(type) {
            case LandType.Start:
            case LandType.Chance:
            case LandType.Chest:
            case LandType.Jail:
            case LandType.GoToJail:
            case LandType.Parking:
                return 0;

            case LandType.Land:
                break;
            case LandType.Transport:
                break;
            case LandType.Company:
                break;
            case LandType.Tax:
                break;
        }
        return 0;
    }

    /// <summary>
    /// Resets the land to unowned: removes every building, releases the owner through sell, drops
    /// the mortgage block and, offline, deletes all three saved keys.
    /// </summary>
    public void clear(){
        for (int i = 0; i < houseObjects.Length; i++)
        {
            if (houseObjects[i] != null)
            {
                Destroy(houseObjects[i]);
            }
        }

        if (hotelObject != null)
        {
            Destroy(hotelObject);
        }

        houseCount = 0;

        sell();

        deleteMortgageBlock();
        isMortgaged = false;
        // Runs after sell, so the owner key that sell writes as -1 is removed as well.
        deleteMemory();
    }

    public int getMortgageValue() {
        // Integer division: a price of 155 gives 77.
        return price / 2;
    }

    public int getUnmortgagePrice() {
        // The tenth is taken in integer division, so 77 gives 77 + 7 = 84.
        return getMortgageValue() + getMortgageValue() / 10;
    }

    public  void deleteMortgageBlock() {
        // Accepts a missing block and always leaves the field null afterwards.
        if (mortgageBlock != null) {
            Destroy(mortgageBlock);
        }
        mortgageBlock = null;
    }

    public void deleteOwnerMark() {
        // Accepts a missing mark and always leaves the field null afterwards.
        if (ownerMark != null) {
            Destroy(ownerMark);
        }
        ownerMark = null;
    }

/// <summary>
/// Kinds of board square; buy accepts only Land, Transport and Company.
/// </summary>
public enum LandType { Land, Start, Chance, Chest, Jail, GoToJail, Transport, Company, Tax, Parking }
}

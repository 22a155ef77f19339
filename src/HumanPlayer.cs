/*
 * Turns game events for the local human into UI state. Rolling and landing show or hide buttons
 * and open popups where a choice is needed, while landings that need none call turnCompleted
 * directly. At turn end it pushes best-ever values into ScoreSystem. finishTurn then either rolls
 * again on a double or shows the end-turn or bankrupt button. Offline, the PlayerPrefs flag
 * player_turn_is_done set there makes doRoll show the end-turn button instead of the roll button.
 */
using System;
using UnityEngine;


public class HumanPlayer : AbstractPlayer
{
    public HumanPlayer()
    {

    }

    public override void doRoll()
    {
        // finishTurn sets this flag offline. While it is 1, the end-turn button replaces the roll
        // button.
        if (PlayerPrefs.GetInt("player_turn_is_done") == 1 && !GameManager.instance.isOnline)
        {
            MenuController<GameMenuController>.instance.endTurnButton.SetActive(true);
            MenuController<GameMenuController>.instance.rollButton.SetActive(false);
            MenuController<GameMenuController>.instance.showPlayerActionButtons();
        }
        else
        {
            MenuController<GameMenuController>.instance.rollButton.SetActive(true);
            MenuController<GameMenuController>.instance.endTurnButton.SetActive(false);
            MenuController<GameMenuController>.instance.showPlayerActionButtons();
           
        }

        if(!GameManager.instance.isOnline)
        {
            // Offline only. The integer Random.Range(3, 5) passes 3 or 4.
            NativeController.loadAndShowInterstitial(UnityEngine.Random.Range(3, 5));
        }

    }


    public override void doLandAction(int landId)
    {
        LandScript land = LandsController.instance.landObjects[landId];

        if (land.type == LandScript.LandType.Land ||
            land.type == LandScript.LandType.Transport ||
            land.type == LandScript.LandType.Company)
        {
            // ownerId -1 means unowned. This branch opens the buy menu and does not call
            // turnCompleted.
            if (land.ownerId == -1)
            {
                MenuController<GameMenuController>.instance.popups.buyMenu.SetActive(true);
            }
            else
            {
                if (land.ownerId != id)
                {
                    payRent(land);
                    PawnController.instance.turnCompleted();
                }
                else
                {
                    PawnController.instance.turnCompleted();
                }
            }
        }
        else if (land.type == LandScript.LandType.Tax)
        {
            // Tax, parking, chest and chance only open the info menu; turnCompleted is not called
            // here.
            MenuController<GameMenuController>.instance.popups.infoMenu.SetActive(true);
        }
        else if (land.type == LandScript.LandType.Parking)
        {
            MenuController<GameMenuController>.instance.popups.infoMenu.SetActive(true);
        }
        else if (land.type == LandScript.LandType.Chest || land.type == LandScript.LandType.Chance)
        {
            MenuController<GameMenuController>.instance.popups.infoMenu.SetActive(true);
        }
        else if (land.type == LandScript.LandType.GoToJail)
        {
            // The pawn's jail move runs as a coroutine, while the model is marked as in jail
            // immediately.
            PawnController.getPlayer(this.id).StartCoroutine("goToJail");
            this.setInJail(true);
        }
        else
        {
            PawnController.instance.turnCompleted();
        }
    }


    public override void doJailAction()
    {
        MenuController<GameMenuController>.instance.popups.jailMenu.SetActive(true);
    }

    public override void declareBankrupt()
    {
        base.declareBankrupt();

        MenuController<GameMenuController>.instance.bankruptButton.SetActive(false);
        MenuController<GameMenuController>.instance.hidePlayerActionButtons();

        if (GameManager.instance.isOnline)
        {
            OnlineController.photonViewInstance.RPC("turnFinished", PhotonTargets.Others, PawnController.humanId);
        }

        WinLooseMenuScript.setup(false);
        MenuController<GameMenuController>.instance.popups.winLooseMenu.SetActive(true);
    }

    /// <summary>
    /// Updates ScoreSystem maxima from the current board. A land with 5 houses counts as one hotel
    /// and adds nothing to houses, so lands with 5, 3 and 2 houses give 1 hotel and 5 houses.
    /// Monopolies are groups 0 to 7 where getRemainingCountForMonopoly is 0.
    /// </summary>
    public override float doTurnFinishActions()
    {
        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxCash, getCash());
        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxNetWorth, getNetWorth());
        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxCompaniesCount, getOwnedCompaniesCount());
        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxTransportsCount, getOwnedTransportsCount());

        int ownedLandsCount = 0;
        int ownedHousesCount = 0;
        int ownedHotelsCount = 0;
        for (int i = 0; i < 40; i++)
        {
            LandScript land = LandsController.instance.landObjects[i];
            if (land.ownerId == id && land.type == LandScript.LandType.Land)
            {
                ownedLandsCount++;
                if (land.houseCount == 5)
                {
                    ownedHotelsCount++;
                }
                else
                {
                    ownedHousesCount += land.houseCount;
                }
            }
        }
        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxLandsCount, ownedLandsCount);
        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxHotelsCount, ownedHotelsCount);
        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxHousesCount, ownedHousesCount);

        int ownedMonopoliesCount = 0;
        for (int i = 0; i < 8; i++)
        {
            if (getRemainingCountForMonopoly(i) == 0)
            {
                ownedMonopoliesCount++;
            }
        }

        ScoreSystem.instance.setIfMaximum(ScoreSystem.IntegerMemoryKeys.MaxMonopoliesCount, ownedMonopoliesCount);
        Debug.Log("monopolies " + ownedMonopoliesCount);

        return 0;
    }

    public override void finishTurn(int doublesCount)
    {
        // Rolls again after a double unless doublesCount has reached 3.
        if (Registry.getInt("isDouble") > 0 && doublesCount < 3)
        {
            PawnController.instance.doNextRoll();
        }
        else
        {
            if (getCash() >= 0)
            {
                MenuController<GameMenuController>.instance.bankruptButton.SetActive(false);
                MenuController<GameMenuController>.instance.endTurnButton.SetActive(true);
                MenuController<GameMenuController>.instance.rollButton.SetActive(false);

                if (!GameManager.instance.isOnline)
                {
                    PlayerPrefs.SetInt("player_turn_is_done", 1);
                }
            }
            else
            {
                MenuController<GameMenuController>.instance.bankruptButton.SetActive(true);
                MenuController<GameMenuController>.instance.endTurnButton.SetActive(false);
                // With negative cash only the bankrupt button is offered. removeBankruptButton is
                // invoked every 0.5 s, starting after 0.5 s.
                PawnController.instance.InvokeRepeating("removeBankruptButton", 0.5f, 0.5f);
            }

            MenuController<GameMenuController>.instance.showPlayerActionButtons();
        }
    }
}

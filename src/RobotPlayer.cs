/*
 * Plays a computer seat on its own. It rolls, resolves each landing, and hands money decisions to
 * a lazily created BusinessConsultant for end-of-turn management, trade reviews and auction bids.
 * Landings that finish the move schedule PawnController.Invoke("turnCompleted") after a short
 * delay. Auctions, moving or jail cards, and go-to-jail do not schedule it here.
 */
using System;
using UnityEngine;

public class RobotPlayer : AbstractPlayer
{
    BusinessConsultant _businessConsultant;

    /// <summary>
    /// Created with this.id on first access, so id must already be set by then.
    /// </summary>
    protected BusinessConsultant businessConsultant
    {
        get
        {
            if (_businessConsultant == null)
            {
                _businessConsultant = new BusinessConsultant(this.id);
            }
            return _businessConsultant;
        }
    }

    public RobotPlayer()
    {

    }

    public override void doRoll()
    {
        MenuController<GameMenuController>.instance.hidePlayerActionButtons();
        PawnController.instance.Roll();
    }

    public override void doLandAction(int landId)
    {
        float duration = 0.7f;
        LandScript land = LandsController.instance.landObjects[landId];

        if (land.type == LandScript.LandType.Land ||
            land.type == LandScript.LandType.Transport ||
            land.type == LandScript.LandType.Company)
        {
            if (land.ownerId == -1)
            {
                // Buys outright only with strictly more cash than the price, waiting 2 s instead
                // of 0.7 s. Otherwise the auction menu opens for this land.
                if (getCash() > land.price)
                {
                    duration = 2;
                    buy();
                    PawnController.instance.Invoke("turnCompleted", duration);
                }
                else
                {
                    AuctionMenuScript auctionMenu = MenuController<GameMenuController>.instance.popups.auctionMenu.GetComponent<AuctionMenuScript>();
                    auctionMenu.currentLandId = landId;
                    MenuController<GameMenuController>.instance.popups.auctionMenu.SetActive(true);
                }
            }
            else
            {
                payRent(land);
                PawnController.instance.Invoke("turnCompleted", duration);
            }
        }
        else if (land.type == LandScript.LandType.Tax)
        {
            GameMenuController.showMiniInfo(land.title);
            addCash(-land.tax);
            PawnController.instance.Invoke("turnCompleted", duration);
        }
        else if (land.type == LandScript.LandType.Parking)
        {
            addCash(land.bonus);
            PawnController.instance.Invoke("turnCompleted", duration);
        }
        else if (land.type == LandScript.LandType.Chest || land.type == LandScript.LandType.Chance)
        {
            SoundEffects.playSound(SoundEffects.instance.chance);

            ChanceController.Card card;
            string cardPrefix;

            if (land.type == LandScript.LandType.Chest)
            {
                card = ChanceController.takeRandomChestCard();
                cardPrefix = TranslatorUtil.translate("Chest") + ": ";
            }
            else
            {
                card = ChanceController.takeRandomChanceCard();
                cardPrefix = TranslatorUtil.translate("Chance") + ": ";
            }

            ChanceController.useCard(card, this.id);
            
            // Cards that move the pawn or send it to jail get a 4 s message and no turnCompleted
            // here. Others show for 2.8 s and complete after 1.8 s.
            if (!(card.moveCard || card.goToJailCard))
            {
                MenuController<GameMenuController>.instance.miniInfo.showInfo(cardPrefix + card.text + "\n" +
                    card.text2, Color.black, 2.8f);

                PawnController.instance.Invoke("turnCompleted", 1.8f);
            }
            else
            {
                MenuController<GameMenuController>.instance.miniInfo.showInfo(cardPrefix + card.text + "\n" +
                    card.text2, Color.black, 4f);
            }
        }
        else if (land.type == LandScript.LandType.GoToJail)
        {
            PawnController.getPlayer(this.id).StartCoroutine("goToJail");
            this.setInJail(true);
        }
        else
        {
            PawnController.instance.Invoke("turnCompleted", duration);
        }
    }

    public override float doTurnFinishActions()
    {
        businessConsultant.doTurnFinishActions();
        return 0;
    }

    public override void finishTurn(int doublesCount)
    {
        // Rolls again after a double until doublesCount reaches 3; otherwise the next player
        // rolls, in jail or not.
        if (Registry.getInt("isDouble") > 0 && doublesCount < 3)
        {
            PawnController.instance.doNextRoll();
        }
        else
        {
            if (getIsInJail())
            {
                PawnController.instance.setNextPlayer();
                PawnController.instance.doNextRoll();
            }
            else
            {
                PawnController.instance.setNextPlayer();
                PawnController.instance.doNextRoll();
            }
        }
    }

    public override TradeOffer.Answer reviewOffer(TradeOffer offer)
    {
        return businessConsultant.reviewOffer(offer);
    }

    public override void doJailAction()
    {
        // Leaves jail with a card if one is held, otherwise pays when cash is above 1000,
        // otherwise rolls.
        if (hasJailCard())
        {
            Debug.Log("robot jail use card action");   
            useJailCard();
            PawnController.instance.doNextRoll();
        }
        else
        {
            if (getCash() > 1000)
            {
                Debug.Log("robot jail pay action");
                payJail();
                PawnController.instance.doNextRoll();
            }
            else
            {
                PawnController.instance.Roll();
            }
        }
    }

    /// <summary>
    /// The bid is drawn between currentMaxBidValue + 100 and + 1000, both capped at the
    /// consultant's maximum, and the integer Random.Range excludes the top. Example: current 500
    /// and maximum 900 give Range(600, 900), so 600 to 899. If the maximum is below current + 100,
    /// both ends equal it and the bid is exactly the maximum. The bid is passed to the auction menu
    /// after 0.8 s.
    /// </summary>
    public override void doAuctionBid(int currentMaxBidValue)
    {
        int maxBid = businessConsultant.getAuctionMaxBid();
        int minIncreaseValue = 100;
        int randomBaseValue = 1000;

        int minRandomValue = currentMaxBidValue + minIncreaseValue > maxBid ? maxBid : currentMaxBidValue + minIncreaseValue;
        int maxRandomValue = currentMaxBidValue + randomBaseValue > maxBid ? maxBid : currentMaxBidValue + randomBaseValue;

        int bid = UnityEngine.Random.Range(minRandomValue, maxRandomValue);

        AuctionMenuScript auctionMenu = MenuController<GameMenuController>.instance.popups.auctionMenu.GetComponent<AuctionMenuScript>();
        auctionMenu.StartCoroutine(auctionMenu.bidCallbackFromPlayer(this.id, bid, 0.8f));
    }

    public override void declareBankrupt()
    {
        base.declareBankrupt();

        // If the human has won, the win menu is shown; otherwise the bankrupt notice for this
        // player is shown.
        if (PawnController.isHumanWin())
        {
            WinLooseMenuScript.setup(true);
            MenuController<GameMenuController>.instance.popups.winLooseMenu.SetActive(true);
        }
        else
        {
            BankruptMenuScript.setup(id);
            MenuController<GameMenuController>.instance.popups.bankruptMenu.SetActive(true);
        }
    }
}

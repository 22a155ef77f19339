/*
 * A player seat that behaves one of two ways depending on isConnected. While isConnected is set,
 * most methods do nothing locally: only tax, parking and go-to-jail effects are applied, and trade
 * reviews answer WAITING. Once it is false, every method falls back to the RobotPlayer logic, so
 * the seat plays itself.
 */
using UnityEngine;

public class OnlinePlayer : RobotPlayer
{
    public OnlinePlayer()
    {

    }

    public override void doRoll()
    {
        if (isConnected)
        {
            MenuController<GameMenuController>.instance.hidePlayerActionButtons();
        }
        else
        {
            // When disconnected, PawnController.SimulateRoll is called in place of a roll.
            PawnController.instance.SimulateRoll(this.id);
        }
    }

    public override void doLandAction(int landId)
    {
        if (isConnected)
        {
            LandScript land = LandsController.instance.landObjects[landId];
            if (land.type == LandScript.LandType.Tax)
            {
                GameMenuController.showMiniInfo(land.title);
                addCash(-land.tax);
            }
            else if (land.type == LandScript.LandType.Parking)
            {
                addCash(land.bonus);
            }
            else if (land.type == LandScript.LandType.GoToJail)
            {
                PawnController.getPlayer(this.id).StartCoroutine("goToJail");
                this.setInJail(true);
            }
        }
        else
        {
            base.doLandAction(landId);
        }
    }

    public override void doJailAction()
    {
        if (isConnected)
        {
                
        }
        else
        {
            base.doJailAction();
        }
    }

    public override float doTurnFinishActions()
    {
        if (isConnected)
        {
                
        }
        else
        {
            return base.doTurnFinishActions();
        }
        return 0;
    }

    public override void finishTurn(int doublesCount)
    {
        if (isConnected)
        {
            // While connected, only a double under three or being in jail triggers doNextRoll
            // here.
            if ((Registry.getInt("isDouble") > 0 && doublesCount < 3) || getIsInJail())
            {
                PawnController.instance.doNextRoll();
            }
        }
        else
        {
            // Other clients are told the turn ended only when no further roll follows, using the
            // same doubles test as RobotPlayer.finishTurn.
            if (Registry.getInt("isDouble") <= 0 || doublesCount >= 3)
            {
                OnlineController.photonViewInstance.RPC("turnFinished", PhotonTargets.Others, this.id);
            }

            base.finishTurn(doublesCount);
        }
    }

    public override TradeOffer.Answer reviewOffer(TradeOffer offer)
    {
        if(isConnected)
        {
            return TradeOffer.Answer.WAITING;
        }
        // A new consultant is built on each call, so its behaviour is drawn at random again for
        // every review.
        return new BusinessConsultant(this.id).reviewOffer(offer);
    }

    public override void declareBankrupt()
    {
        // Both flags are cleared first, so later calls take the robot paths; only the master
        // client sends the RPC.
        isConnected = false;
        isOnlineRobot = false;

        if (PhotonNetwork.isMasterClient)
        {
            OnlineController.photonViewInstance.RPC("declareBankrupt", PhotonTargets.Others, this.id);
        }

        declareBankruptForRPC();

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

    public override void doAuctionBid(int currentMaxBidValue)
    {
        if (isConnected)
        {
            
        }
        else
        {
            base.doAuctionBid(currentMaxBidValue);
        }
    }
}

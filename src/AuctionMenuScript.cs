/*
 * Runs a property auction popup in two pages: the first offers the auction to the local human, and
 * the second passes bidding turns around the players. maxBids holds each seat's state: -1 means
 * out (bankrupt, declined, timed out or bid too low), 0 means still in without a bid, and a
 * positive value is that seat's highest bid. waitForBid picks the next active seat,
 * bidCallbackFromPlayer records each answer and hands the turn on, and getWinnerId ends the loop
 * by calling applyWinner. Local actions are sent to other clients over Photon RPCs, and the finish
 * button applies the purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AuctionMenuScript : MonoBehaviour
{
    public GameObject page1;
    public GameObject page2;
    public GameObject inputPanel;

    public MoneyInputScript moneyInput;
    public TextMesh[] landNames;
    public MeshRenderer[] popupImages;
    public MeshRenderer landIcon;
    public TextMesh priceText;
    public TextMesh page2LandTitle;
    public TextMesh[] currentBidColorTexts;
    public TextMesh currentBidPlayerName;
    public TextMesh currentBidPrice;
    public TextMesh winnerName;
    public GameObject finishButton, closeButton;
    public PriceDetailsScript priceDetails;

    /// <summary>
    /// Both are -1 when unset, and OnEnable then fills them with the current land and the current
    /// player. OnDisable puts them back to -1, so a later opening starts from those defaults unless
    /// they are set first.
    /// </summary>
    public int currentLandId = -1, auctionStarterId = -1;

	private int currentMaxBidderId;
    private int currentMaxBidValue;
    /// <summary>
    /// Indexed by player seat. OnEnable allocates four slots, so seat numbers must stay below four.
    /// </summary>
    private int[] maxBids;
    /// <summary>
    /// The seat whose answer is awaited. cancelWaiting marks this seat out when its time runs out.
    /// </summary>
    private int activePlayerId;

    void Start()
    {
    }

    void OnEnable()
    {
		MenuController<GameMenuController>.instance.popups.messagesPage.SetActive(false);
        // Stops the game clock for the auction; applyWinner starts it again.
        TimeController.instance.isTicking = false;

        // Bidding state is rebuilt on every opening. Bankrupt seats start at -1, so getWinnerId
        // counts them out and waitForBid passes over them.
        currentMaxBidderId = -1;
        currentMaxBidValue = 0;
        maxBids = new int[4];
        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++)
        {
            if (PawnController.getPlayer(i).getModel().getIsBankrupt() == true)
                maxBids[i] = -1;
        }

        page1.SetActive(true);
        moneyInput.setup();
        page2.SetActive(false);

        for (int i = 0; i < popupImages.Length; i++)
		{
			popupImages[i].material = LandsController.getCurrentLand().popupImage;
		}

        // Only plain lands show their title on page one. Companies show their title on page two
        // alone, and transports show a translated generic label there.
        if (LandsController.getCurrentLand().type == LandScript.LandType.Land)
        {
            for (int i = 0; i < landNames.Length; i++)
            {
                landNames[i].text = LandsController.getCurrentLand().title;
            }
            page2LandTitle.text = LandsController.getCurrentLand().title;
        }
        else
        {
            for (int i = 0; i < landNames.Length; i++)
            {
                landNames[i].text = string.Empty;
            }

            if (LandsController.getCurrentLand().type == LandScript.LandType.Company)
                page2LandTitle.text = LandsController.getCurrentLand().title;
            if (LandsController.getCurrentLand().type == LandScript.LandType.Transport)
                page2LandTitle.text = TranslatorUtil.translate("Transport");
        }
        
        Debug.Log(PawnController.getCurrentPlayer().infoPanel.landIcons[LandsController.getCurrentLand().id].name);
        // The icon is taken from the current player's info panel, whose landIcons list is indexed
        // by land id.
        landIcon.material = PawnController.getCurrentPlayer().infoPanel.landIcons[LandsController.getCurrentLand().id].GetComponent<MeshRenderer>().material;
        
        priceText.text = StringFormatter.formatMoney(LandsController.getCurrentLand().price);

        for (int i = 0; i < currentBidColorTexts.Length; i++)
        {
            currentBidColorTexts[i].text = string.Empty;
        }
        inputPanel.SetActive(false);
        winnerName.text = "-";
        winnerName.color = Color.white;
        currentBidPlayerName.text = string.Empty;
        finishButton.SetActive(false);
        closeButton.SetActive(false);


        if (currentLandId == -1)
            currentLandId = LandsController.getCurrentLand().id;

        priceDetails.setup(LandsController.getLand(currentLandId));

        if (auctionStarterId == -1)
            auctionStarterId = PawnController.getCurrentPlayerIndex();
        activePlayerId = auctionStarterId;
    }

    void OnDisable()
    {
        currentLandId = -1;
        auctionStarterId = -1;
    }



    /// <summary>
    /// Timing out on page one is handled as a decline.
    /// </summary>
    public void page1TimerFinished()
    {
        declinePage1();
    }

    public void page2TimerFinished()
    {
        declinePage2();
    }

    void Update()
    {
        switch (InputManager.clickedButton)
        {
		// Accepting switches to page two, tells the other clients the auction has begun, and opens
		// the first bidding turn on the current player.
		case "AuctionMenu_SubmitButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			
			page1.SetActive(false);
			page2.SetActive(true);

			OnlineController.photonViewInstance.RPC("auctionStarted", PhotonTargets.Others, new object[]{auctionStarterId, currentLandId});

			waitForBid(PawnController.getCurrentPlayerIndex());
			break;
		case "AuctionMenu_DeclineButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);

			// Declining still broadcasts auctionStarted so the other clients open the auction;
			// then the human is marked out.
			OnlineController.photonViewInstance.RPC("auctionStarted", PhotonTargets.Others, new object[]{auctionStarterId, currentLandId});
			declinePage1();
			break;
		case "AuctionMenu_BidButton":
			InputManager.clickedButton = null;
			Debug.Log(PawnController.instance.pawns[PawnController.humanId].getModel().getCash() + ">" + currentMaxBidValue);
			// A bid is taken only if the human can pay it and it beats the standing maximum. With
			// 500 cash and a maximum of 300, an entry of 400 passes and 600 fails.
			if (PawnController.instance.pawns[PawnController.humanId].getModel().getCash() >= moneyInput.getInputMoney() && moneyInput.getInputMoney() > currentMaxBidValue)
			{
				SoundEffects.playSound(SoundEffects.instance.buttonClick);
				
				StartCoroutine (bidCallbackFromPlayer(PawnController.humanId, moneyInput.getInputMoney(), 0f));
				inputPanel.SetActive(false);
			}
			else
			{
				SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
			}
			
			break;
		case "AuctionMenu_DeclinePage2Button":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);

			declinePage2();
			break;
		case "AuctionMenu_FinishButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);

			// The finishing client reports the outcome. The purchase below happens only when
			// someone bid, and in that case the turn ends after 1.5 s instead of 0.5 s.
			OnlineController.photonViewInstance.RPC("auctionEnded", PhotonTargets.Others, new object[]{PawnController.humanId, currentMaxBidderId, currentMaxBidValue, LandsController.getCurrentLand().id});

			float waitTime = 0.5f;
			if (currentMaxBidValue > 0)
			{
				PawnController.instance.pawns[currentMaxBidderId].getModel().buy(currentMaxBidValue);
				waitTime = 1.5f;
			}

			// The turn is completed from here only when the current player is disconnected or this
			// client's human started the auction.
			if (PawnController.getCurrentPlayer().getModel().isConnected == false || PawnController.humanId == auctionStarterId)
				PawnController.instance.Invoke("turnCompleted", waitTime);
			MenuController<GameMenuController>.instance.popups.auctionMenu.SetActive(false);
			break;
		case "AuctionMenu_CloseButton":
			InputManager.clickedButton = null;
			
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
			if (PawnController.getCurrentPlayer().getModel().isConnected == false || PawnController.humanId == auctionStarterId)
				PawnController.instance.Invoke("turnCompleted", 0.5f);
			MenuController<GameMenuController>.instance.popups.auctionMenu.SetActive(false);
			break;
		default:
			break;
        }
    }

    /// <summary>
    /// Marks the human out and shows page two. It then feeds a -1 bid through the common callback,
    /// so the turn moves on like any other answer.
    /// </summary>
    void declinePage1()
    {
        maxBids[PawnController.humanId] = -1;

        page1.SetActive(false);
        page2.SetActive(true);
        inputPanel.SetActive(false);

        StartCoroutine (bidCallbackFromPlayer(PawnController.humanId, -1, 0f));
    }

    void declinePage2()
    {
        maxBids[PawnController.humanId] = -1;

        inputPanel.SetActive(false);

        StartCoroutine (bidCallbackFromPlayer(PawnController.humanId, -1, 0f));
    }

    /// <summary>
    /// Hands the turn to playerId. It first checks for a winner, then recurses past seats already
    /// out. A human gets the input panel primed 100 above the standing bid (100 when there is
    /// none), so a maximum of 300 suggests 400. Any other seat is asked through doAuctionBid and
    /// gets a 12 s limit.
    /// </summary>
    public void waitForBid(int playerId)
    {
        activePlayerId = playerId;

        if (getWinnerId() != -1)
        {
            applyWinner();
            return;
        }

        if (maxBids[activePlayerId] == -1)
        {
            waitForBid(getNextBidderId(activePlayerId));
            return;
        }

        
        if (playerId == PawnController.humanId)
        {
            inputPanel.SetActive(true);
            moneyInput.setup(currentMaxBidValue == 0 ? 100 : currentMaxBidValue + 100);
        }
        else
        {
            PawnController.getPlayer(playerId).getModel().doAuctionBid(currentMaxBidValue);
            Invoke("cancelWaiting", 12f);
        }
    }

    /// <summary>
    /// Timeout for a non-human seat: the seat is marked out and bidding moves to the next seat.
    /// </summary>
    void cancelWaiting()
    {
        maxBids[activePlayerId] = -1;

        waitForBid(getNextBidderId(activePlayerId));
    }

    /// <summary>
    /// Common path for every answer, human or not. It broadcasts the bid when the model requires
    /// it, waits waitTime, cancels the pending timeout, and keeps the bid only if it beats the
    /// maximum. Anything else, including -1 for a decline, puts the seat out: with a maximum of
    /// 300, a bid of 300 puts the seat out and a bid of 350 becomes the new maximum.
    /// </summary>
    public IEnumerator bidCallbackFromPlayer(int playerId, int bidValue, float waitTime)
    {
        if (PawnController.getPlayer(playerId).getModel().isNeededToDoRPC())
        {
            OnlineController.photonViewInstance.RPC("auctionNewBid", PhotonTargets.Others, new object[]{playerId, bidValue});
        }

        yield return new WaitForSeconds(waitTime);
        CancelInvoke("cancelWaiting");

        if (bidValue > currentMaxBidValue)
        {
			SoundEffects.playSound(SoundEffects.instance.buttonClick);
            maxBids[playerId] = bidValue;

            setupMaxBidder(playerId, bidValue);
        }
        else
        {
            maxBids[playerId] = -1;
        }
        waitForBid(getNextBidderId(playerId));
    }

    /// <summary>
    /// Stores the new leader and shows their name, amount and colour on page two.
    /// </summary>
    private void setupMaxBidder(int bidderId, int bidValue)
    {
        currentMaxBidValue = bidValue;
        currentMaxBidderId = bidderId;

        currentBidPlayerName.text = PawnController.instance.pawns[bidderId].getModel().playerName;
        currentBidPrice.text = StringFormatter.formatMoney(currentMaxBidValue);
        for (int i = 0; i < currentBidColorTexts.Length; i++)
        {
            currentBidColorTexts[i].color = PawnController.instance.colors[bidderId];
        }
    }

    /// <summary>
    /// Only the master client, or an offline game, gets the finish button that applies the
    /// purchase; other clients can only close. With no positive bid the winner label stays a dash.
    /// </summary>
    private void applyWinner()
    {
        inputPanel.SetActive(false);
        
        if (currentMaxBidValue > 0)
        {
            winnerName.text = PawnController.instance.pawns[currentMaxBidderId].getModel().playerName;
            winnerName.color = PawnController.instance.colors[currentMaxBidderId];
        }
        else
        {
            winnerName.text = " - ";
            winnerName.color = Color.white;
        }

        if (PhotonNetwork.player.isMasterClient || !GameManager.instance.isOnline)
            finishButton.SetActive(true);
        else
            closeButton.SetActive(true);

        TimeController.instance.isTicking = true;
    }

    /// <summary>
    /// Returns -1 while bidding should continue. When all but one seat are out, it returns the last
    /// seat holding a positive bid; that is -1 if the remaining seat has not bid yet, so that seat
    /// still gets a turn. When every seat is out, it returns the current player index so the
    /// auction ends, and applyWinner then reads currentMaxBidValue. With four seats at [-1, 300,
    /// -1, -1], three are out and the winner is seat 1.
    /// </summary>
    private int getWinnerId()
    {
        int winnerId = -1;
        int outPlayerCount = 0;
        for (int i = 0; i < GameManager.instance.numberOfPlayers; i++)
        {
            if (maxBids[i] > 0)
                winnerId = i;
            else if (maxBids[i] == -1)
                outPlayerCount++;
        }

        if (outPlayerCount == GameManager.instance.numberOfPlayers - 1)
            return winnerId;
        else if (outPlayerCount == GameManager.instance.numberOfPlayers)
            return PawnController.getCurrentPlayerIndex();
        else
            return -1;
    }

    /// <summary>
    /// Gives the next seat in turn order, wrapping from the last seat to 0 and recursing past
    /// bankrupt players. With four seats, moving on from seat 3 while seat 0 is bankrupt gives seat
    /// 1.
    /// </summary>
    private int getNextBidderId(int currentBidderId)
    {
        int nextBidderId = currentBidderId + 1;
        if (nextBidderId >= GameManager.instance.numberOfPlayers)
        {
            nextBidderId = 0;
        }

        if (PawnController.getPlayer(nextBidderId).getModel().getIsBankrupt() == true)
            return getNextBidderId(nextBidderId);
        else
            return nextBidderId;
    }
}

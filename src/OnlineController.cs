/*
 * Runs the Photon side of online play: it connects, joins a random room or creates one, and maps
 * each Photon player id to a pawn index. Joins and leaves in the room rebuild that mapping while
 * the lobby is open. During a game, a player who leaves has their pawn turned into a robot, and
 * the master client runs that robot. The PunRPC methods repeat a remote player's dice rolls,
 * purchases, trades, auctions and chat messages on the local game state. Turn timeouts end the
 * turn, and a local player who times out twice in a row is disconnected.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class OnlineController : Photon.PunBehaviour
{
    private static OnlineController _instance;

    public static OnlineController instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Passed to ConnectUsingSettings when connecting.
    /// </summary>
    private string gameVersion = "0.1";

    private static PhotonView _photonView;

    public static PhotonView photonViewInstance
    {
        get
        {
            return _photonView;
        }
    }

    private LobbyMenuScript lobbyMenu;

    /// <summary>
    /// Maps a Photon player id to a pawn index from 0 to 3, rebuilt from scratch by
    /// setupNetworkPlayers.
    /// </summary>
    public Dictionary<int, int> playerPhotonIdToPawnId = new Dictionary<int, int>();

    /// <summary>
    /// Counts the local human's timed-out turns in a row; turnTakesTooLong disconnects when it
    /// passes 1.
    /// </summary>
    private int tooLongTurnsCountInRaw;

    void Awake()
    {
        // singleton assignment
        _instance = GetComponent<OnlineController>();
        _photonView = GetComponent<PhotonView>();

        // GameMenuController's lobby popup must already exist when Awake runs.
        lobbyMenu = MenuController<GameMenuController>.instance.popups.lobbyMenu.GetComponent<LobbyMenuScript>();
        resetLongTurnCounter();
    }

    public void resetLongTurnCounter()
    {
        tooLongTurnsCountInRaw = 0;
    }

    public int getPawnIdByPhotonId(int photonId)
    {
        int result = -1;
        // TryGetValue writes 0 on a miss, which is a valid pawn index, so the result is set back
        // to -1.
        if (!playerPhotonIdToPawnId.TryGetValue(photonId, out result))
            result = -1;
        return result;
    }

    public int getPhotonIdByPawnId(int pawnId)
    {
        // Reverse lookup by linear scan; returns -1 when no Photon player holds that pawn.
        foreach(KeyValuePair<int, int> entry in playerPhotonIdToPawnId)
        {
            if(entry.Value == pawnId)
            {
                return entry.Key;
            }
        }
        return -1;
    }

    public void connect()
    {
        lobbyMenu.showInfo("Connecting, please wait...");
        PhotonNetwork.ConnectUsingSettings(gameVersion);
    }

    public void disconnect()
    {
        // Disconnect is only called while connected or connecting.
        if(PhotonNetwork.connected || PhotonNetwork.connecting)
        {
            PhotonNetwork.Disconnect();
        }
    }
    
    public override void OnConnectedToMaster()
    {
        lobbyMenu.showInfo("Connected! Joining random room...");       
        // Joining a random room either succeeds into OnJoinedRoom or fails into
        // OnPhotonRandomJoinFailed, which creates a room.
        PhotonNetwork.JoinRandomRoom(); 
    } 

    public override void OnConnectionFail(DisconnectCause cause)
    {
        if(lobbyMenu.gameObject.activeSelf)
        {
            lobbyMenu.showInfo("Connection failed");
        }
        else
        {
            // The lobby is hidden, so a game is running; the turn timer is stopped so no turn
            // times out while offline.
            MenuController<GameMenuController>.instance.miniInfo.showInfo("connection failed", Color.red, 10f);
            //burada oyunu durdurmak lazimmis
            TimeController.instance.isTicking = false;
            TimeController.instance.enabled = false;
        }

        base.OnConnectionFail(cause);
    }

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        lobbyMenu.showInfo("Connection failed");
        base.OnFailedToConnectToPhoton(cause);
    }

    public override void OnJoinedLobby()
    {
        lobbyMenu.showInfo("Connected! Joining random room...");
        PhotonNetwork.JoinRandomRoom();
    }

    public void OnPhotonRandomJoinFailed()
    {
        lobbyMenu.showInfo("Creating room...");
        // A null room name lets Photon pick one.
        PhotonNetwork.CreateRoom(null);
    }

    public override void OnJoinedRoom()
    {
        lobbyMenu.showInfo("You have \u200Bjoined to a room!");
        PhotonNetwork.player.name = GameManager.instance.getHumanName();
        // The mapping is built before joinedRoomEvent so the lobby sees the current players.
        setupNetworkPlayers();
        lobbyMenu.joinedRoomEvent();
    }

    private void setupNetworkPlayers()
    {
        //odaya ilk giren master olarak kabul edilebilir. bu da master client mantigini o sekilde ayarlamaya yetecektir.
        List<int> sortedPlayersList = new List<int>();
        foreach (PhotonPlayer photonPlayer in PhotonNetwork.playerList)
        {
            sortedPlayersList.Add(photonPlayer.ID);
        }
        if (sortedPlayersList.Count > 0)
        {
            // Sorted ascending, so Photon ids 1, 3 and 4 map to pawns 0, 1 and 2.
            sortedPlayersList.Sort(
            delegate (int a, int b)
            {
                return a.CompareTo(b);
            });
        }

        int pawnId = 0;
        playerPhotonIdToPawnId = new Dictionary<int, int>();
        foreach (int playerPhotonId in sortedPlayersList)
        {
            // Only the first four ids get a pawn; any later player is left out of the mapping.
            if (pawnId < 4)
            {
                if (PhotonNetwork.player.ID == playerPhotonId)
                {
                    // The local player's pawn index becomes humanId, which the turn and RPC code
                    // compare against.
                    PawnController.humanId = pawnId;
                }
                playerPhotonIdToPawnId.Add(playerPhotonId, pawnId);
                pawnId++;
            }
        }

        Dictionary<string, string> usedNames = new Dictionary<string, string>();
        foreach (KeyValuePair<int, int> entry in playerPhotonIdToPawnId)
        {
            PhotonPlayer photonPlayer = PhotonPlayer.Find(entry.Key);
            AbstractPlayer model = PawnController.instance.pawns[entry.Value].getModel();
            if (model != null)
            {
                if (photonPlayer != null)
                {
                    string name = PhotonPlayer.Find(entry.Key).name;
                    string uniqueName = name;
                    // A repeated name gets a suffix from 1 up to 9: a second "Player" becomes
                    // "Player1" and a third "Player2".
                    for (int i = 1; usedNames.ContainsKey(uniqueName) && i < 10; i++)
                    {
                        uniqueName = name + i;
                    }
                    usedNames.Add(uniqueName,uniqueName);
                    model.playerName = uniqueName;
                    model.isConnected = true;
                }
                else //robotlar olusturuluyor.
                {
                    // A mapped pawn with no matching Photon player is marked as not connected.
                    model.isConnected = false;
                }
            }
        }

        // The master then sets isConnected for every pawn up to numberOfPlayers from the mapping,
        // so pawns with no Photon player are treated as robots.
        if (PhotonNetwork.player.isMasterClient)
        {
            for (int i = 0; i < GameManager.instance.numberOfPlayers; i++)
            {
                AbstractPlayer model = PawnController.instance.pawns[i].getModel();
                if (model != null)
                {
                    //photon id'si var ve connectedsa isonline true yapiliyor.
                    if (getPhotonIdByPawnId(model.getId()) != -1)
                    {
                        model.isConnected = true;
                    }
                    else
                    {
                        model.isConnected = false;
                    }
                }
            }
        }
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer photonPlayer)
    {
        base.OnPhotonPlayerConnected(photonPlayer);
        Debug.Log(photonPlayer.name + " connected");
        // The mapping is only rebuilt while the lobby is open; once a game runs, pawn indices stay
        // fixed.
        if (lobbyMenu.gameObject.activeSelf)
        {
            setupNetworkPlayers();
          
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer photonPlayer)
    {
        base.OnPhotonPlayerDisconnected(photonPlayer);
        Debug.Log(photonPlayer.name + " disconnected");

        int pawnId = getPawnIdByPhotonId(photonPlayer.ID);
        // Only a mapped pawn that is still in the game gets a robot; a bankrupt pawn is left as it
        // is.
        if (pawnId != -1 && PawnController.getPlayer(pawnId).getModel() != null && !PawnController.getPlayer(pawnId).getModel().getIsBankrupt())
        {
            GameMenuController.showMiniInfo(photonPlayer.name + " " + TranslatorUtil.translate("replaced by robot"));

            // Both the model name and the info panel title switch to the robot name for that pawn
            // index.
            PawnController.getPlayer(pawnId).getModel().playerName = GameManager.instance.getRobotName(pawnId);
            Debug.Log(pawnId + " id disconnected");
            PawnController.instance.pawns[pawnId].infoPanel.title.text = GameManager.instance.getRobotName(pawnId);
            
            //master handle this disconnect.
            if (PhotonNetwork.isMasterClient)
            {
                // On the master the pawn becomes a local robot: not connected, not an online
                // robot, and hardness 0.
                PawnController.getPlayer(pawnId).getModel().isConnected = false;
                PawnController.getPlayer(pawnId).getModel().isOnlineRobot = false;
                
                PawnController.getPlayer(pawnId).getModel().hardness = 0;

                if(!lobbyMenu.gameObject.activeSelf)
                { 
                    NativeController.trackEvent("game_online_player_disconnect");
                }
            }
            else
            {
                // Other clients flag the pawn as an online robot run elsewhere; if one of them
                // becomes master, OnMasterClientSwitched turns these flagged pawns into local
                // robots.
                PawnController.getPlayer(pawnId).getModel().isConnected = true;
                PawnController.getPlayer(pawnId).getModel().isOnlineRobot = true;
            }
        }

        if (lobbyMenu.gameObject.activeSelf)
        {
            setupNetworkPlayers();
        }
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        base.OnMasterClientSwitched(newMasterClient);
        // Only the client that became master takes over the robots.
        if (newMasterClient.ID == PhotonNetwork.player.ID)
        {
            //ai switch
            for (int i = 0; i < GameManager.instance.numberOfPlayers; i++)
            {
                AbstractPlayer player = PawnController.instance.pawns[i].getModel();
                if (player != null && player.isConnected &&player.isOnlineRobot)
                {
                    player.isConnected = false;
                    player.isOnlineRobot = false;
                }
            }
        }

        if (!lobbyMenu.gameObject.activeSelf)
        {
            NativeController.trackEvent("game_online_master_changed");
        }
    }

    public void turnTakesTooLong()
    {
        // Every popup and action button is closed so the timed-out turn can't be played on.
        MenuController<GameMenuController>.instance.endTurnButton.SetActive(false);
        MenuController<GameMenuController>.instance.hidePlayerActionButtons();
        MenuController<GameMenuController>.instance.popups.auctionMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.bankruptMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.buildMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.buyMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.infoMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.jailMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.landInfoMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.mortgageMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.pauseMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.playerBankruptPromtMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.rulesMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.tradeInfoMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(false);

        if (PawnController.getCurrentPlayerIndex() == PawnController.humanId)
        {
            // A human with no cash left is declared bankrupt before the turn is ended.
            if(PawnController.getPlayer(PawnController.humanId).getModel().getCash()<=0)
            {
                PawnController.getPlayer(PawnController.humanId).getModel().declareBankrupt();
            }
            // Example: the first timeout brings the counter to 1; a second timeout in a row brings
            // it to 2 and disconnects.
            tooLongTurnsCountInRaw++;
            // Zero waits, so the coroutine checks the turn at once; only the master ends it there.
            StartCoroutine(forceNextTurn(0, 0, PawnController.getCurrentPlayerIndex()));

            if (tooLongTurnsCountInRaw > 1)
            {
                PhotonNetwork.Disconnect();
            }
            // Others are told the local turn ended, then the turn moves on locally.
            photonViewInstance.RPC("turnFinished", PhotonTargets.Others, PawnController.humanId);
            PawnController.instance.setNextPlayer();
            PawnController.instance.doNextRoll();
        }
        else
        {
            // For another player's turn, the master waits 5 plus 5 seconds before forcing the turn
            // to end.
            StartCoroutine(forceNextTurn(5f, 5f, PawnController.getCurrentPlayerIndex()));
            MenuController<GameMenuController>.instance.miniInfo.showInfo("waiting for opponent's turn...",Color.red,4.5f);
        }
    }
    private IEnumerator forceNextTurn(float waitTime1, float waitTime2, int playerId)
    {
        yield return new WaitForSeconds(waitTime1);
        
        // The wait notice is shown only if the turn is still not the local human's after the first
        // wait.
        if (PawnController.getCurrentPlayerIndex() != PawnController.humanId)
        {
            MenuController<GameMenuController>.instance.miniInfo.showInfo("waiting for few seconds...",Color.red,4f);
        }
        yield return new WaitForSeconds(waitTime2);

        // The turn is only ended if the same player is still current after the waits and this
        // client is master, so a turn that already ended is not skipped twice.
        if (PawnController.getCurrentPlayerIndex() == playerId && PhotonNetwork.isMasterClient)
        {
            photonViewInstance.RPC("turnFinished", PhotonTargets.Others, PawnController.getCurrentPlayerIndex());
            PawnController.instance.setNextPlayer();
            PawnController.instance.doNextRoll();
        }
	}

	// network: pun rpc methods.
	[PunRPC]
    private void startGame()
    {
        // Runs on each client when the game starts; the player count is taken from the room's
        // player list.
        Debug.Log(PawnController.humanId);
        SoundEffects.playSound(SoundEffects.instance.buttonClick);
        GameManager.instance.numberOfPlayers = PhotonNetwork.playerList.Length;

        if (MusicScript.instance)
        {
            MusicScript.instance.pause();
        }

        // Online games use a fixed starting cash and no rent collected while in jail.
        GameManager.instance.initialCash = 15000;
        GameManager.instance.rentInJail = false;

        // Player models are set up before setupNetworkPlayers, which reads them to set names and
        // connection flags.
        GameManager.instance.setupPlayers();
        setupNetworkPlayers();

        MenuController<GameMenuController>.instance.popups.lobbyMenu.SetActive(false);
        MenuController<GameMenuController>.instance.popups.gameUI.SetActive(true);

        // Stops any pending Invoke calls on the lobby menu before it is left.
        lobbyMenu.CancelInvoke();

        PawnController.instance.prepareGame();

        // The pawn game starts half a second after the menus switch, in startGameInvoked.
        Invoke("startGameInvoked", 0.5f);
    }

    private void startGameInvoked()
    {
        UserModel.instance.takePointsOnStart();
        ScoreSystem.instance.increment(ScoreSystem.IntegerMemoryKeys.PlayedOnlineGames, 1);
        PawnController.instance.startGame();
    }

    [PunRPC]
    void diceRolled(int playerId, int currentPosition, Vector3 transformPosition, int dice1, int dice2, int cash, int netWorth)
    {
        // The sender's cash and net worth overwrite the local values before the move is replayed.
        PawnController.getPlayer(playerId).getModel().forceSetMoneyData(cash, netWorth);
        
        StartCoroutine(diceRolledInvoked(playerId, currentPosition, transformPosition, dice1, dice2));
    }

    private IEnumerator diceRolledInvoked(int playerId, int currentPosition, Vector3 transformPosition, int dice1, int dice2)
    {
        // Waits up to 10 seconds, checking every 0.5 seconds (20 checks), for a moving pawn to
        // stop before snapping it to the sender's position.
        float remainingTime = 10f;
        while (PawnController.getPlayer(playerId).isMoving && remainingTime > 0)
        {
            Debug.Log("is moving waiting for synch");

            remainingTime -= 0.5f;
            yield return new WaitForSeconds(0.5f);
        }   
        
        PawnController.getPlayer(playerId).setPosition(currentPosition);
        PawnController.getPlayer(playerId).thisTransform.position = transformPosition;
        
        // The sender's dice values are replayed, so every client moves the pawn the same way.
        PawnController.instance.SimulateRoll(playerId, dice1,dice2);
    }

    [PunRPC]
    void turnFinished(int playerId)
    {
        // The local human's own turn end is ignored, and so is one for a pawn that is not
        // connected.
        if (playerId == PawnController.humanId || !PawnController.getPlayer(playerId).getModel().isConnected )
        {
            return;
        }
        // The turn only moves on if that player is still current, so a late or repeated message
        // does not skip a turn.
        if (PawnController.getCurrentPlayerIndex() == playerId)
        {
            PawnController.instance.setNextPlayer();
            PawnController.instance.doNextRoll();
        }
    }
    
    [PunRPC]
    void buyLand(int playerId, int landId, int price)
    {
        PawnController.getPlayer(playerId).getModel().buy(price, landId);
    }

    [PunRPC]
    void sellLand(int playerId, int landId, int price)
    {
        PawnController.getPlayer(playerId).getModel().sellLand(LandsController.getLand(landId), LandsController.getLand(landId).price);
    }

    [PunRPC]
    void changeHouseCount(int playerId, int landId, int changeValue)
    {
        PawnController.getPlayer(playerId).getModel().changeHouseCount(landId,changeValue);
    }

    [PunRPC]
    void mortgage(int playerId, int landId)
    {
        PawnController.getPlayer(playerId).getModel().mortgage(landId);
    }

    [PunRPC]
    void unmortgage(int playerId, int landId)
    {
        PawnController.getPlayer(playerId).getModel().unmortgage(landId);
    }
    [PunRPC]
    void payRent(int playerId, int landId)
    {
        PawnController.getPlayer(playerId).getModel().payRent(LandsController.getLand(landId));
    }
    [PunRPC]
    void jailCardUsed(int playerId)
    {
        PawnController.getPlayer(playerId).getModel().setInJail(false);
    }

    [PunRPC]
    void payJail(int playerId)
    {
        PawnController.getPlayer(playerId).getModel().payJail();
    }

    [PunRPC]
    void setInJail(int playerId, bool value)
    {
        // Only a release from jail is applied from this message; a value of true changes nothing.
        if (!value)
        {
            PawnController.getPlayer(playerId).getModel().setInJail(value);
        }
    }

    [PunRPC]
    void declareBankrupt(int playerId)
    {
        PawnController.getPlayer(playerId).getModel().declareBankruptForRPC();
        // After the bankruptcy, the win menu is shown if the human has won; otherwise the bankrupt
        // menu for that player is shown.
        if (PawnController.isHumanWin())
        {
            WinLooseMenuScript.setup(true);
            MenuController<GameMenuController>.instance.popups.winLooseMenu.SetActive(true);
        }
        else
        {
            BankruptMenuScript.setup(playerId);
            MenuController<GameMenuController>.instance.popups.bankruptMenu.SetActive(true);
        }
    }

    [PunRPC]
    void cardTaken(int playerId, string cardEnglishTitle)
    {
        // Cards are matched by English text, chance cards first and then chest cards, and i tracks
        // the match's index. The first match is moved, used and shown, and no match does nothing.
        int i = 0;
        foreach (ChanceController.Card card in ChanceController.instance.chances)
        {
            if(card.textEnglish == cardEnglishTitle)
            {
                ChanceController.instance.moveCardToEndIfNeeded("chance", i);
                ChanceController.useCard(card, playerId);
                MenuController<GameMenuController>.instance.miniInfo.showInfo(card.text + "\n" + card.text2, Color.black, 3.3f);
                return;
            }
            i++;
        }

        i = 0;
        foreach (ChanceController.Card card in ChanceController.instance.chests)
        {
            if (card.textEnglish == cardEnglishTitle)
            {
                ChanceController.instance.moveCardToEndIfNeeded("chest",i);
                ChanceController.useCard(card, playerId);
                MenuController<GameMenuController>.instance.miniInfo.showInfo(card.text + "\n" + card.text2, Color.black, 3.3f);
                return;
            }
            i++;
        }
    }

    [PunRPC]
    void auctionStarted(int playerId, int landId)
    {
        // A remote auction opens on the second page with the starter and land filled in.
        AuctionMenuScript auctionMenu = MenuController<GameMenuController>.instance.popups.auctionMenu.GetComponent<AuctionMenuScript>();
        auctionMenu.auctionStarterId = playerId;
        auctionMenu.currentLandId = landId;

        MenuController<GameMenuController>.instance.popups.auctionMenu.SetActive(true);
        auctionMenu.page1.SetActive(false);
        auctionMenu.page2.SetActive(true);
    }

    [PunRPC]
    void auctionEnded(int playerId, int currentMaxBidderId, int currentMaxBidValue, int landId)
    {
        // A negative bidder id means nobody bid, so the land is not sold.
        if (currentMaxBidderId >= 0 && PawnController.instance.pawns[currentMaxBidderId] != null)
        {
            PawnController.instance.pawns[currentMaxBidderId].getModel().buyForRPC(currentMaxBidValue, landId);
        }
    }

    [PunRPC]
    void auctionNewBid(int playerId, int bidValue)
    {
        AuctionMenuScript auctionMenu = MenuController<GameMenuController>.instance.popups.auctionMenu.GetComponent<AuctionMenuScript>();
        // The remote bid runs through the auction menu's own bid handling with no delay.
        auctionMenu.StartCoroutine(auctionMenu.bidCallbackFromPlayer(playerId, bidValue, 0f));
    }

    [PunRPC]
    void tradeOffer(int initiatorId, int sentToPlayerId, 
                                int aId, int aCash, int bCash, 
                                string aCards, string bCards)
    {
        int receiverId;
        // The receiver is whichever party is not aId: if player 1 sends to player 2 with aId 1,
        // the receiver is 2; with aId 2, it is 1.
        if (aId == initiatorId)
        {
            receiverId = sentToPlayerId;
        }
        else
        {
            receiverId = initiatorId;
        }
        TradeOffer offer = new TradeOffer(aId, receiverId, aCash, bCash, aCards, bCards);
        // If the local human is the recipient, the trade menu is shown and answering it runs its
        // callback.
        if (sentToPlayerId == PawnController.humanId)
        {
            TradeMenuScript.setup(offer, initiatorId); //burda basilinca callback calisiyor
            MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);
        }
        else if (!PawnController.getPlayer(sentToPlayerId).getModel().isConnected)
        {
            //ai player takes the offer
            TradeOffer.Answer answer = PawnController.instance.pawns[sentToPlayerId].getModel().reviewOffer(offer);
            // When the robot accepts, the result is sent to others and applied here; a declined
            // offer sends nothing from this method.
            if (answer == TradeOffer.Answer.YES)
            {
                TradeOffer.doRPC("tradeOfferApplied", PhotonTargets.Others,
                    0, offer.getAId(), offer.getBId(),
                    offer.getCash(offer.getAId()), offer.getCash(offer.getBId()),
                    offer.getCardsString(offer.getAId()), offer.getCardsString(offer.getBId())
                    );
                offer.applyForRPC();
                MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(false);

                TimerUtil.release();
            }
        }
    }

    [PunRPC]
    void tradeOfferApplied(int sentToPlayerId,
        int aId, int bId, int aCash, int bCash,
        string aCards, string bCards)
    {
        Debug.Log("trade offer applied in network");
        TradeOffer offer = new TradeOffer(aId, bId, aCash, bCash, aCards, bCards);
        offer.applyForRPC();

        // Clients not taking part in the trade are shown what was traded.
        if (aId != PawnController.humanId && bId != PawnController.humanId)
        {
            offer.showInfoMenuForRPC();
        }
    }

    [PunRPC]
    void openedTradePopup(int playerId)
    {
        // If the time is already adjusted, the notice and the time change are both skipped.
        if (TimeController.instance.isTimeAdjusted)
        {
            return;
        }
        MenuController<GameMenuController>.instance.miniInfo.showInfo(PawnController.getPlayer(playerId).getModel().playerName + TranslatorUtil.translate(" is trading"), Color.white, 1.9f);
        TimeController.instance.adjustTime();
    }

    [PunRPC]
    void offerDeclined(int senderId, int initiatorId)
    {
        // Only the player who made the offer is told it was declined.
        if (PawnController.humanId == initiatorId)
        {
            MenuController<GameMenuController>.instance.miniInfo.showInfo(PawnController.getPlayer(senderId).getModel().playerName + " " + TranslatorUtil.translate("declined the offer"), Color.red, 1.9f);
        }
    }

    [PunRPC]
    public void likeMessage(int senderId, int receiverId)
    {
        // The message shows on the sender's panel, tagged with the receiver's name and drawn in
        // the receiver's color.
        PawnController.getPlayer(senderId).infoPanel.messageText.showInfo("@"
            + PawnController.getPlayer(receiverId).getModel().playerName + " " + TranslatorUtil.translate("Like!"), PawnController.instance.colors[receiverId]);
        SoundEffects.playSound(SoundEffects.instance.message, 0.5f);
    }

    [PunRPC]
    public void dislikeMessage(int senderId, int receiverId)
    {
        PawnController.getPlayer(senderId).infoPanel.messageText.showInfo("@"
            + PawnController.getPlayer(receiverId).getModel().playerName + " " + TranslatorUtil.translate("Dislike!"), PawnController.instance.colors[receiverId]);
        SoundEffects.playSound(SoundEffects.instance.message, 0.5f);
    }

    [PunRPC]
    public void bellMessage(int senderId, int receiverId)
    {
        PawnController.getPlayer(senderId).infoPanel.messageText.showInfo("@"
            + PawnController.getPlayer(receiverId).getModel().playerName + " " + TranslatorUtil.translate("Wakeup!!!"), PawnController.instance.colors[receiverId]);
        // The bell message plays the bell sound at full volume, unlike the other messages.
        SoundEffects.playSound(SoundEffects.instance.bell);
    }

    [PunRPC]
    public void donkeyMessage(int senderId, int receiverId)
    {
        PawnController.getPlayer(senderId).infoPanel.messageText.showInfo("@"
            + PawnController.getPlayer(receiverId).getModel().playerName + " " + TranslatorUtil.translate("Donkey"), PawnController.instance.colors[receiverId]);
        SoundEffects.playSound(SoundEffects.instance.message);
    }

    [PunRPC]
    public void customMessage(int senderId, int receiverId, string text)
    {
        // The custom text is passed through the translator before it is shown.
        PawnController.getPlayer(senderId).infoPanel.messageText.showInfo("@"
            + PawnController.getPlayer(receiverId).getModel().playerName + " " + TranslatorUtil.translate(text), PawnController.instance.colors[receiverId]);
        SoundEffects.playSound(SoundEffects.instance.message);
    }
}

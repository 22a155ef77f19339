/*
 * Runs the turn loop on the scene's PawnController singleton. It reads the roll and end-turn
 * buttons and rolls real or simulated dice. RollComplete applies doubles and jail rules and then
 * moves the pawn. Finished turns pass through the player's hooks and setNextPlayer, and doNextRoll
 * starts the next turn. currentPlayerId and doublesCount are shared by all of these steps. Pawns
 * and info panels must be set up by prepareGame before startGame.
 */
using UnityEngine;
using System.Collections;

public class PawnController : MonoBehaviour
{
    public PawnScript[] pawns;
	public Color[] colors;
	public Material[] materials;
	public InfoPanelScript[] infoPanels;
    private int currentPlayerId;
    private int doublesCount;
	public static int humanId;

    public DiceController diceController;
    
    private static PawnController _instance;
    public static PawnController instance
    {
        get
        {
            return _instance;
        }
    }
    
    void Awake()
    {
        _instance = this.GetComponent<PawnController>();
    }
	
	public void prepareGame()
	{
        // activate pawns
		for(int index = 0; index < GameManager.instance.numberOfPlayers; index++)
		{
			if(!pawns[index].getModel().getIsBankrupt())
			{
				// Both branches activate the pawn; only bankrupt players stay inactive.
				if(index == humanId)
				{
					pawns[index].activate();
				}
				else
				{
                    pawns[index].activate();
				}
			}
		}

        // setup infoPanels
		int id = humanId;
		for(int index = 0; index < GameManager.instance.numberOfPlayers; index++)
		{
			infoPanels[index].activate(id);
			pawns[id].infoPanel = infoPanels[index];

            pawns[id].getModel().refreshInfoPanelTexts();

			id++;
			if(id >= GameManager.instance.numberOfPlayers)
			{
				id = 0;
			}
        }
    }

    public void startGame()
    {
        doNextRoll();
    }

    void Update()
    {
        switch(InputManager.clickedButton)
        {
        case "RollButton":
            SoundEffects.playSound(SoundEffects.instance.buttonClick2);
            Roll();
			OnlineController.instance.resetLongTurnCounter();

            MenuController<GameMenuController>.instance.rollButton.SetActive(false);
            MenuController<GameMenuController>.instance.hidePlayerActionButtons();
            break;
        case "EndTurnButton":
            SoundEffects.playSound(SoundEffects.instance.buttonClick2);
			// Offline, the saved turn-done flag is cleared before the next player's turn begins.
			if(!GameManager.instance.isOnline) {
				PlayerPrefs.SetInt("player_turn_is_done", 0);
			}
			OnlineController.instance.resetLongTurnCounter();
            MenuController<GameMenuController>.instance.endTurnButton.SetActive(false);
			MenuController<GameMenuController>.instance.hidePlayerActionButtons();
			if(GameManager.instance.isOnline) {
				OnlineController.photonViewInstance.RPC("turnFinished", PhotonTargets.Others, PawnController.humanId);
			}
            setNextPlayer();
            doNextRoll();
            break;
        }
    }

    public void RollCompleteMessageFromRealDices(Vector2 result)
    {
        StartCoroutine(RollComplete(currentPlayerId, result));
    }
	
	public IEnumerator RollComplete(int rollerId, Vector2 result)
	{
		// Waits up to 10 seconds, checking every 0.5 seconds, for the pawn to stop moving before
		// the roll is applied.
		float remainingTime = 10;
		while(pawns[rollerId].isMoving && remainingTime > 0)
		{
			Debug.Log("is moving waiting for doing roll");
			remainingTime -= 0.5f;
			yield return new WaitForSeconds(0.5f);
		}

        int total = (int)result.x + (int)result.y;
        bool isDouble = ((int)result.x == (int)result.y);

        // payRent reads lastRoll for company rent, and setInJail clears isDouble.
        Registry.setInt("lastRoll", total);
		
		Registry.setInt("isDouble", isDouble ? 1 : 0);

        getCurrentPlayer().getModel().addJailTurn();

        // The client that drives the roller broadcasts the dice, position, cash and net worth.
        if (rollerId == humanId || !pawns[rollerId].getModel().isConnected)
        {
			OnlineController.photonViewInstance.RPC("diceRolled", PhotonTargets.Others, rollerId, pawns[rollerId].getCurrentPosition(), pawns[rollerId].thisTransform.position, (int)result.x, (int)result.y, pawns[rollerId].getModel().getCash(), pawns[rollerId].getModel().getNetWorth() );
        }
        
        if (Registry.getInt("isDouble") > 0)
        {
            // Each double restores the full turn time. The third double in one turn sends the
            // player to jail instead of moving, and a double while in jail releases the player,
            // who then moves.
            doublesCount++;
			
			TimeController.instance.currentTurnRemainingTime = TimeController.instance.turnMaxTime;

            if (doublesCount >= 3)
            {
                getPlayer(rollerId).getModel().setInJail(true);
                getPlayer(rollerId).StartCoroutine("goToJail");
                yield break;
            }
            else if (getPlayer(rollerId).getModel().getIsInJail())
            {
                getPlayer(rollerId).getModel().setInJail(false);
            }
        }
        else if (getPlayer(rollerId).getModel().getIsInJail())
        {
			// A non-double in jail ends the turn without moving. Online, only the client that
			// drives this player calls turnCompleted.
			if(!GameManager.instance.isOnline || PawnController.humanId == getCurrentPlayer().getModel().getId())
			{
				turnCompleted();
			}
			else
			{
				if(GameManager.instance.isOnline && !getPlayer(rollerId).getModel().isConnected)
				{
					turnCompleted();
				}
			}
            yield break;
        }

        if (getPlayer(rollerId).getModel().getIsBankrupt())
        {
            setNextPlayer();
            doNextRoll();
            yield break;
        }

        yield return pawns[rollerId].StartCoroutine("moveDoSteps", total);
	}
	
	public void turnCompleted()
	{
		turnCompleted(currentPlayerId);
	}

    /// <summary>
    /// Waits for the seconds returned by doTurnFinishActions, then calls the player's finishTurn
    /// hook with the current doublesCount. The current player id is saved first.
    /// </summary>
    public void turnCompleted(int playerId)
    {
        float waitTime = getPlayer(playerId).getModel().doTurnFinishActions();
        GameStateSaver.instance.saveCurrentPlayerId(playerId);
        StartCoroutine(finishTurn(playerId, waitTime));
    }
    
	public void finishTurn()
	{
		getCurrentPlayer().getModel().finishTurn(doublesCount);
	}

    public IEnumerator finishTurn(int playerId, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        getPlayer(playerId).getModel().finishTurn(doublesCount);
    }

    /// <summary>
    /// Shows the bankrupt button while cash is negative. Once cash is zero or more, it restores the
    /// end-turn button and stops the repeated invocation of this method.
    /// </summary>
    void removeBankruptButton()
    {
        if (getCurrentPlayer().getModel().getCash() < 0)
        {
            MenuController<GameMenuController>.instance.bankruptButton.SetActive(true);
            MenuController<GameMenuController>.instance.endTurnButton.SetActive(false);
        }
        else
        {
            CancelInvoke("removeBankruptButton");
            MenuController<GameMenuController>.instance.bankruptButton.SetActive(false);
            MenuController<GameMenuController>.instance.endTurnButton.SetActive(true);
        }
    }

    /// <summary>
    /// Advances with wraparound and recurses past bankrupt players. doublesCount is reset only when
    /// a non-bankrupt player is reached.
    /// </summary>
    public void setNextPlayer()
    {
        if(!getCurrentPlayer().getModel().getIsBankrupt())
        {
            getCurrentPlayer().infoPanel.setTurnEnded();
        }

        currentPlayerId++;
        if (currentPlayerId >= GameManager.instance.numberOfPlayers)
            currentPlayerId = 0;
		
        GameStateSaver.instance.saveCurrentPlayerId(currentPlayerId);

        if (getCurrentPlayer().getModel().getIsBankrupt())
        {
            setNextPlayer();
        }
        else
        {
			TimeController.instance.nextTurnStarted();
			getCurrentPlayer().infoPanel.setTurnStarted();
            doublesCount = 0;
        }
    }

    public void setCurrentPlayerId(int id)
    {
        currentPlayerId = id;
    }

    public void doNextRoll()
    {
		TimeController.instance.nextTurnStarted();
        diceController.Reset();
        // The Chance double-rent effect lasts only for the turn in which it was drawn.
        ChanceController.instance.doubleRent = false;

        // Jail actions are offered while fewer than 3 jail turns have been counted; after that the
        // jailed player simply rolls.
        if (getCurrentPlayer().getModel().getIsInJail() && getCurrentPlayer().getModel().getJailTurnsCount() < 3)
        {
            Debug.Log("do jail actions");
            getCurrentPlayer().getModel().doJailAction();
        }
        else
        {
            getCurrentPlayer().getModel().doRoll();
        }
    }

    public void Roll()
    {
        // Online games use simulated dice shown in the UI, while offline games roll physical dice
        // through diceController.
        if(GameManager.instance.isOnline)
        {
            SimulateRoll(getCurrentPlayerIndex());
            return;
        }

        diceController.Reset();
        diceController.AddDice(1, 1, 2);
		diceController.Roll();
    }

    public void SimulateRoll(int playerId, int dice1, int dice2)
    {
        MenuController<GameMenuController>.instance.uiDices.roll(playerId, new Vector2(dice1, dice2));
    }

    public void SimulateRoll(int playerId)
    {        
        // Random.Range with integer bounds excludes the upper bound, so each die gives 1 to 6.
        int dice1 = Random.Range(1, 7);
        int dice2 = Random.Range(1, 7);
		SimulateRoll(playerId, dice1, dice2);
    }

    public static PawnScript getCurrentPlayer()
    {
        return instance.pawns[instance.currentPlayerId];
    }

    public static PawnScript getPlayer(int id)
    {
        return instance.pawns[id];
    }

    public static int getCurrentPlayerIndex()
    {
        return instance.currentPlayerId;
    }
	
	/// <summary>
	/// The human wins when every other player is bankrupt, for example 3 bankrupt opponents in a
	/// 4-player game.
	/// </summary>
	public static bool isHumanWin()
	{
		int count = 0;
		
		for(int index = 0; index < GameManager.instance.numberOfPlayers; index++)
		{
			if(instance.pawns[index].getModel().getIsBankrupt() && instance.pawns[index].getModel().getId() != humanId)
			{
				count++;
			}
		}
		
		if(count == GameManager.instance.numberOfPlayers - 1)
		{
			return true;
		}
		
		return false;
	}
}

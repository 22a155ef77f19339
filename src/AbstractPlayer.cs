/*
 * Holds one player's money, jail, bankruptcy and land-ownership state, and applies every money
 * move (buying, selling, houses, mortgages, rent, jail fees) to both the player and the affected
 * LandScript. Net worth is cash plus ownedValue, and each operation adjusts both so they stay
 * consistent. Offline, every change is written to PlayerPrefs under a key suffixed with the player
 * id, and load reads it back. Online, an operation first sends a Photon RPC when isNeededToDoRPC
 * is true; the receiving side uses the ForRPC variants, which apply the change without sending it
 * again. Turn behaviour is left to subclasses through the virtual hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AbstractPlayer
{
    protected int id;
    public string playerName;
    
    /// <summary>
    /// Starting balance; setupPlayers replaces it through setInitialCash and load replaces it from
    /// saved data.
    /// </summary>
    private int cash = 15000;
    /// <summary>
    /// Value held in lands, houses and mortgages. Net worth is cash plus this, so a mortgage moves
    /// value between the two without changing net worth.
    /// </summary>
    private int ownedValue = 0;
    private bool isInJail = false;
    private int jailTurnCount = 0;
    private bool isBankrupt = false;
    private float bankruptedAt = 0;

    public int hardness = 0;

    /// <summary>
    /// Two slots for get-out-of-jail cards, so a player holds at most two.
    /// </summary>
    private bool[] jailCards = new bool[2];

    public bool isConnected = false;

    public bool isOnlineRobot = false;

    #region virtual functions
    /// <summary>
    /// Turn hooks for subclasses. The base versions do nothing; doTurnFinishActions returns 0,
    /// which PawnController uses as the delay in seconds before finishTurn, and reviewOffer refuses
    /// every offer.
    /// </summary>
    public virtual void doRoll()
    {
        // stub
    }
    
    public virtual void doLandAction(int landId)
    {
		// stub
	}

    public virtual float doTurnFinishActions()
    {
        // stub
        return 0;
    }

    public virtual void finishTurn(int doublesCount)
    {
        // stub
    }
    
    public virtual void doJailAction()
    {
        // stub
    }

    // robot override this to make tradeoff decisions
    public virtual TradeOffer.Answer reviewOffer(TradeOffer offer)
    {
        // stub
        return TradeOffer.Answer.NO;
    }

    public virtual void doAuctionBid(int currentMaxBid)
    {
        // stub
    }

    #endregion

    public void refreshInfoPanelTexts()
    {
        // The panel is only assigned in PawnController.prepareGame, so earlier calls do nothing.
        if(PawnController.instance.pawns[id].infoPanel != null)
        {
            PawnController.instance.pawns[id].infoPanel.cashValue.text = StringFormatter.formatMoney(getCash());
            PawnController.instance.pawns[id].infoPanel.netWorthValue.text = StringFormatter.formatMoney(getNetWorth());
            PawnController.instance.pawns[id].infoPanel.bankruptMarker.SetActive(PawnController.getPlayer(id).getModel().getIsBankrupt());
        }
    }

    public void setId(int index)
    {
        this.id = index;
    }

    public int getId()
    {
        return this.id;
    }

    public int getCash()
    {
        return this.cash;
    }

    /// <summary>
    /// Negative values are payments. Cash may go below zero here; PawnController shows the bankrupt
    /// button while it stays negative.
    /// </summary>
    public void addCash(int value)
    {
        this.cash += value;
		if(!GameManager.instance.isOnline) {
			PlayerPrefs.SetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_CASH.ToString() + id, this.cash);
		}
		// Unlike refreshInfoPanelTexts, this line does not check that an info panel is assigned.
		PawnController.instance.pawns[id].infoPanel.showCashChangeMiniInfo(value);
        refreshInfoPanelTexts();
    }

    public void setZeroCash()
    {
        this.cash = 0;
		if(!GameManager.instance.isOnline) {
			PlayerPrefs.SetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_CASH.ToString() + id, this.cash);
		}
        refreshInfoPanelTexts();
    }

    public int getNetWorth()
    {
        return this.cash + this.ownedValue;
    }

    public void addOwnedValue(int value)
    {
        this.ownedValue += value;
		if(!GameManager.instance.isOnline) {
			PlayerPrefs.SetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_OWNED_VALUE.ToString() + id, this.ownedValue);
		}
        refreshInfoPanelTexts();
    }
    
    /// <summary>
    /// Sets cash without saving it or refreshing the panel.
    /// </summary>
    public void setInitialCash(int ammount)
    {
        this.cash = ammount;
    }

    public void forceSetMoneyData(int cash, int netWorth)
    {
        this.cash = cash;
        // Derives ownedValue so that getNetWorth returns the given net worth, e.g. cash 5000 and
        // netWorth 12000 give ownedValue 7000.
        this.ownedValue = netWorth - cash;
    }

    public void setBankrupt()
    {
        this.isBankrupt = true;
        // Time.fixedTime is saved with the bankrupt flag so getBankruptedAt survives a reload.
        this.bankruptedAt = Time.fixedTime;
        Debug.Log("bankrupt: " + id);
		if(!GameManager.instance.isOnline) {
			PlayerPrefs.SetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_IS_BANKRUPT.ToString() + id, this.isBankrupt ? 1 : 0);
			PlayerPrefs.SetFloat(GameStateSaver.PlayerMemoryKeys.PLAYER_BANKRUPTED_AT.ToString() + id, bankruptedAt);
		}
        refreshInfoPanelTexts();
    }

    public bool getIsBankrupt()
    {
        return this.isBankrupt;
    } 
    
    public float getBankruptedAt()
    {
        return bankruptedAt;
    }

    public bool getIsInJail()
    {
        return this.isInJail;
    }
    
    public int getJailTurnsCount()
    {
        return this.jailTurnCount;
    }
    
    public void setInJail(bool value)
    {
        if(isNeededToDoRPC())
        {
			OnlineController.photonViewInstance.RPC("setInJail", PhotonTargets.Others, this.id, value);
		}
		
		// Entering jail clears the isDouble flag that RollComplete set for this roll.
		if(value)
		{
			Registry.setInt("isDouble", 0);
		}
		
        this.isInJail = value;
		if(!GameManager.instance.isOnline) {
			PlayerPrefs.SetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_IS_IN_JAIL.ToString() + id, this.isInJail ? 1 : 0);
		}    
    }

    public void load()
    {
        PawnController.instance.pawns[id].setPosition(PlayerPrefs.GetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_POSITION.ToString() + id, 0));
        // Players with no saved cash fall back to the stored initialCash setting, or to ten times
        // the manager's initialCash when that setting is missing.
        int defaultCash = PlayerPrefs.GetInt("initialCash", GameManager.instance.initialCash * 10);
        cash = PlayerPrefs.GetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_CASH.ToString() + id, defaultCash);
        ownedValue = PlayerPrefs.GetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_OWNED_VALUE.ToString() + id, 0);
        isInJail = PlayerPrefs.GetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_IS_IN_JAIL.ToString() + id, 0) > 0 ? true : false;
        isBankrupt = PlayerPrefs.GetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_IS_BANKRUPT.ToString() + id, 0) > 0 ? true : false;
        bankruptedAt = PlayerPrefs.GetFloat(GameStateSaver.PlayerMemoryKeys.PLAYER_BANKRUPTED_AT.ToString() + id, 0);
    }
	
	/// <summary>
	/// Sends the bankruptcy to other clients when this client drives the player; receivers call
	/// declareBankruptForRPC directly.
	/// </summary>
	public virtual void declareBankrupt()
	{
		if(isNeededToDoRPC())
		{
			OnlineController.photonViewInstance.RPC("declareBankrupt", PhotonTargets.Others, this.id);
		}
		
		declareBankruptForRPC();
	}

	public void declareBankruptForRPC()
	{
		setBankrupt();
		// Every one of the 40 board squares owned by this player is cleared. This does not change
		// ownedValue.
		for(int index = 0; index < 40; index++)
		{
			LandScript land = LandsController.instance.landObjects[index];
			if(land.ownerId == this.id)
			{
				land.clear();
			}
		}
		
		PawnController.instance.pawns[id].infoPanel.miniInfo.gameObject.SetActive(false);
		PawnController.instance.pawns[id].gameObject.SetActive(false);
	}
    
    /// <summary>
    /// For each of the 8 colour groups, returns how many lands the player still lacks. For example,
    /// owning 1 of a 3-land group gives 2, and 0 means the whole group is owned. Lands whose group
    /// lies outside 0 to 7 are ignored.
    /// </summary>
    public int[] getRemainingCountsForMonopoly()
    {
		int[] ret = new int[8];
		int[] ownedCounts = new int[8];
		int[] groupCounts = new int[8];
		
		for(int index = 0; index < 40; index++)
		{
			LandScript land = LandsController.instance.landObjects[index];
			
			if(land.group >= 0 && land.group < 8)
			{
				groupCounts[land.group]++;
				if(land.ownerId == this.id)
				{
					ownedCounts[land.group]++;
				}
			}
		}
		
		for(int index = 0; index < 8; index++)
		{
			ret[index] = groupCounts[index] - ownedCounts[index];
        }
		
		return ret;
    }
    
    /// <summary>
    /// Same count for one group, using LandsController's group lookup instead of scanning the
    /// board.
    /// </summary>
    public int getRemainingCountForMonopoly(int groupId)
    {
        int ownedCount = 0;
        int count = 0;
		
        LandScript[] lands = LandsController.getLandsByGroup(groupId);
        foreach (LandScript land in lands)
        {
            count++;
            if (land.ownerId == this.id)
            {
                ownedCount++;
            }
        }
        return count - ownedCount;
    }

    public int getOwnedLandsCount(int groupId)
    {
        int ownedCount = 0;
		
        LandScript[] lands = LandsController.getLandsByGroup(groupId);
        foreach (LandScript land in lands)
        {
            if (land.ownerId == this.id)
            {
                ownedCount++;
            }
        }
		
		return ownedCount;
    }
	
	public int getOwnedCompaniesCount()
	{
		int count = 0;
		// Squares 12 and 29 are the two Company lands; payRent counts the same two squares.
		if(LandsController.instance.landObjects[12].ownerId == this.id)
		{
			count++;
		}
		
		if(LandsController.instance.landObjects[29].ownerId == this.id)
		{
			count++;
		}
		
		return count;
	}
	
	public int getOwnedTransportsCount()
	{
		int count = 0;
		
		// Visits squares 5, 15, 25 and 35, the four transport lands.
		for(int index = 5; index <= 35; index += 10)
		{
			if(LandsController.instance.landObjects[index].ownerId == this.id)
			{
				count++;
			}
		}
		
		return count;
	}
	
	public int getOwnedCountriesCount()
	{
		int count = 0;
		
		for(int index = 0; index < 40; index++)
		{
			LandScript land = LandsController.instance.landObjects[index];
			if(land.ownerId == this.id && land.type == LandScript.LandType.Land)
			{
				count++;
			}
		}
		
		return count;
    }

    /// <summary>
    /// Keyed by land.id; a repeated id would make Add throw.
    /// </summary>
    public Dictionary<int, LandScript> getOwnedLands()
    {
        Dictionary<int, LandScript> ret = new Dictionary<int, LandScript>();
        for (int index = 0; index < 40; index++)
        {
            LandScript land = LandsController.instance.landObjects[index];
            if (land.ownerId == this.id)
            {
                ret.Add(land.id, land);
            }
        }
        return ret;
    }
    
    /// <summary>
    /// True online when this client drives the player: either its isConnected flag is false, or it
    /// is the local human. RollComplete uses the same test.
    /// </summary>
    public bool isNeededToDoRPC()
    {
        return GameManager.instance.isOnline && (!isConnected || id == PawnController.humanId);
    }
    
    public void buy()
    {
        buy(LandsController.getCurrentLand().price);
    }

    public void buy(int price)
    {
        buy(price, LandsController.getCurrentLand().id);
    }

    /// <summary>
    /// The price can differ from land.price, as in trades and auctions. Cash moves by price, while
    /// ownedValue always rises by land.price.
    /// </summary>
    public void buy(int price, int landId)
    {
        if (isNeededToDoRPC())
        {
            // The RPC is sent before the ownership check below, so it is sent even when the method
            // then returns early.
            OnlineController.photonViewInstance.RPC("buyLand", PhotonTargets.Others, id, landId, price);
        }

        LandScript land = LandsController.instance.landObjects[landId];
		
		if(land.ownerId == this.id)
		{
			return;
		}
		if (land.ownerId != -1)
        {
            // A previous owner is paid through sellLand, which also removes the land's value from
            // that owner.
            PawnController.getPlayer(land.ownerId).getModel().sellLand(land, price);
        }
        
        addCash(-price);
        addOwnedValue(land.price);

        land.buy(id);
    }

    /// <summary>
    /// The receiving side of buyLand: the seller gets the price and loses the land's value, as in
    /// buy, without sending the change again.
    /// </summary>
    public void buyForRPC(int price, int landId)
    {
        LandScript land = LandsController.instance.landObjects[landId];

        if (land.ownerId == id) return;
        
        if (land.ownerId != -1)
        {
            PawnController.getPlayer(land.ownerId).getModel().addCash(price);
            PawnController.getPlayer(land.ownerId).getModel().addOwnedValue(0 - land.price);
            land.sell();
        }
        
        addCash(-price);
        addOwnedValue(land.price);

        land.buy(id);
    }

    public void sellLand(LandScript land, int price)
    {
        if (isNeededToDoRPC())
        {
            OnlineController.photonViewInstance.RPC("sellLand", PhotonTargets.Others, id, land.id, price);
        }

        addCash(price);
        addOwnedValue(0 - land.price);

        land.sell();
    }
    
    public void changeHouseCount(int landId, int changeValue)
    {
        if (isNeededToDoRPC())
        {
            OnlineController.photonViewInstance.RPC("changeHouseCount", PhotonTargets.Others, id, landId, changeValue);
        }
        // Adds 30 seconds to the online turn timer, at most once per turn (see
        // TimeController.adjustTime).
        TimeController.instance.adjustTime();
        
        LandScript land = LandsController.instance.landObjects[landId];
        if (changeValue<0)
        {
            // Selling houses refunds half the house price. housePrice / 2 is integer division, so
            // 150 gives 75. With changeValue -2, cash rises by 150.
            addCash(0 - land.housePrice / 2 * changeValue);
            addOwnedValue(land.housePrice * changeValue);
        }
        else if (changeValue>0)
        {
            addCash(0 - land.housePrice * changeValue);
            addOwnedValue(land.housePrice * changeValue);
        }

        land.changeHouseCount(changeValue);
    }
	
	/// <summary>
	/// Returns the signed cash change that changeHouseCount would make, without applying it. With
	/// housePrice 100, changeValue 2 gives -200 and changeValue -2 gives +100.
	/// </summary>
	public int getChangeHouseCountPrice(int landId, int changeValue)
	{
		LandScript land = LandsController.instance.landObjects[landId];
		
        int price = 0;
        if (changeValue < 0)
        {
            price -= land.housePrice / 2 * changeValue;
        }
        else if (changeValue > 0)
        {
            price -= land.housePrice * changeValue;
        }

		return price;
	}

    public void mortgage(int landId)
    {
        if (isNeededToDoRPC())
        {
            OnlineController.photonViewInstance.RPC("mortgage", PhotonTargets.Others, id, landId);
        }
        TimeController.instance.adjustTime();
        
        LandScript land = LandsController.instance.landObjects[landId];
        // Cash rises and ownedValue falls by the same mortgage value, so net worth stays the same.
        addCash(land.getMortgageValue());
        addOwnedValue(0 - land.getMortgageValue());

        land.mortgage(id);
    }

    public void unmortgage(int landId)
    {
        LandScript land = LandsController.instance.landObjects[landId];
        // Lifting a mortgage costs the mortgage value plus 10 percent, with integer division: 1000
        // costs 1100 and 1005 costs 1105.
        int price = land.getMortgageValue() + land.getMortgageValue() / 10;

        // The check runs before the RPC, so an unaffordable request changes nothing and is not
        // sent.
        if (price > getCash()) return;
        
        if (isNeededToDoRPC())
        {
            OnlineController.photonViewInstance.RPC("unmortgage", PhotonTargets.Others, id, landId);
        }
        TimeController.instance.adjustTime();
        
        addCash(0 - price);
        addOwnedValue(land.getMortgageValue());

        land.unmortgage(id);
    }
    
    public void payRent(LandScript land)
    {
        // There is no rent on one's own land or on mortgaged land, and nothing is sent for those
        // cases.
        if (land.ownerId == id) return;
        if (land.isMortgaged) return;

        if (isNeededToDoRPC())
        {
            OnlineController.photonViewInstance.RPC("payRent", PhotonTargets.Others, id, land.id);
        }
        
        int rent = land.rent;

        if (land.type == LandScript.LandType.Transport)
        {
            int ownedTransportCount = 0;

            // Counts only the owner's transports that are not mortgaged. The landed-on square is
            // one of them, so the count is at least 1. Rent is multiplied by 1, 2, 4 or 8, so base
            // rent 250 with three transports gives 1000.
            for (int transportId = 5; transportId <= 35; transportId += 10)
            {
                if (LandsController.instance.landObjects[transportId].ownerId == land.ownerId &&
                    !(LandsController.instance.landObjects[transportId].isMortgaged))
                {
                    ownedTransportCount++;
                }
            }

            if (ownedTransportCount <= 2)
            {
                rent = rent * ownedTransportCount;
            }
            else if (ownedTransportCount == 3)
            {
                rent = rent * 4;
            }
            else if (ownedTransportCount == 4)
            {
                rent = rent * 8;
            }
        }
        else if (land.type == LandScript.LandType.Land)
        {
            // A full unmortgaged group doubles the rent on an empty land. With houses,
            // houseRents[houseCount - 1] replaces it, e.g. 3 houses read houseRents[2]. If
            // houseRents is too short, the base rent stays.
            if (LandsController.isUnmortgagedMonopoly(land))
            {
                if (land.houseCount == 0)
                {
                    rent = rent * 2;
                }
                else if (land.houseCount > 0 && land.houseCount <= 5 && land.houseRents.Length >= (land.houseCount))
                {
                    rent = land.houseRents[land.houseCount - 1];
                }
            }
        }
        else if (land.type == LandScript.LandType.Company)
        {
            int diceRes = Registry.getInt("lastRoll");
            int ownedCompanyCount = 0;

            if (LandsController.instance.landObjects[12].ownerId == land.ownerId) ownedCompanyCount++;
            if (LandsController.instance.landObjects[29].ownerId == land.ownerId) ownedCompanyCount++;

            Debug.Log("rent on company: " + ownedCompanyCount + "x" + diceRes + "x" + rent);

            // Company rent is the number of companies owned times the last dice total times the
            // base rent. For example, 2 companies, a roll of 8 and rent 4 give 64. lastRoll is the
            // Registry value written by RollComplete.
            rent = ownedCompanyCount * diceRes * rent;
        }
		
		// The Chance double-rent flag applies after the type-specific rent; doNextRoll resets it
		// each turn.
		if(ChanceController.instance.doubleRent)
		{
			rent *= 2;
		}
		
		// A jailed owner collects nothing unless the rentInJail setting allows it. The RPC above
		// has already been sent by this point.
		if(PawnController.getPlayer(land.ownerId).getModel().isInJail && !GameManager.instance.rentInJail)
		{
			return;
		}
		
		PawnController.getPlayer(land.ownerId).getModel().addCash(rent);
		addCash(0 - rent);
    }

    /// <summary>
    /// Called once per roll from RollComplete. A player who is not in jail has the counter reset.
    /// On the fourth counted roll in jail the counter passes 3 and the player is released.
    /// doNextRoll already stops offering jail actions once the count reaches 3.
    /// </summary>
    public void addJailTurn()
    {
        if (!isInJail)
        {
            jailTurnCount = 0;
            return;
        }
        
        jailTurnCount++;
        if (jailTurnCount > 3)
        {
            jailTurnCount = 0;
            isInJail = false;
			if(!GameManager.instance.isOnline) {
				PlayerPrefs.SetInt(GameStateSaver.PlayerMemoryKeys.PLAYER_IS_IN_JAIL.ToString() + id, this.isInJail ? 1 : 0);
			}
		}
		
		Debug.Log("add jail turn: " + playerName + " - " + jailTurnCount);
	}
	
	/// <summary>
	/// A third card is ignored when both slots are full.
	/// </summary>
	public void addJailCard()
	{
		if(!jailCards[0])
		{
			jailCards[0] = true;
		}
		else if(!jailCards[1])
		{
			jailCards[1] = true;
		}
	}
	
	public bool hasJailCard()
	{
		if(jailCards[0] || jailCards[1])
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The first slot is used first. Without a card nothing happens: no RPC is sent and the player
	/// stays in jail.
	/// </summary>
	public void useJailCard()
	{
		bool isUsed = false;
		
		if(jailCards[0])
		{
			jailCards[0] = false;
			isUsed = true;
		}
		else if(jailCards[1])
		{
			jailCards[1] = false;
			isUsed = true;
		}
		
		if(isUsed)
		{
			if(isNeededToDoRPC())
			{
				OnlineController.photonViewInstance.RPC("jailCardUsed", PhotonTargets.Others, id);
			}
			
			setInJail(false);
		}
	}
	
	public void payJail()
	{
		if(isNeededToDoRPC())
		{
			OnlineController.photonViewInstance.RPC("payJail", PhotonTargets.Others, id);
		}
		// The jail fee is the tax field of square 10.
		addCash(0 -LandsController.instance.landObjects[10].tax);
		setInJail(false);
    }
}

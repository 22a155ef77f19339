/*
 * Runs a computer player's economy. On first use it picks one behaviour at random. At each turn
 * end it resets the per-turn deal counter, rebuilds PropertyCounter's view of the groups, and lets
 * the behaviour call back into the mortgage, house and trade methods here. A trade is a TradeOffer
 * with the land's owner as side A and this player as side B paying cash. A robot owner answers
 * through its own reviewOffer, while an offer to the human opens the trade menu; TradeWatcher
 * keeps declined offers so they are repeated only one time in ten, 30% dearer. The same land
 * estimates drive reviewOffer and getAuctionMaxBid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class BusinessConsultant
{
	int playerId;
	AbstractBehaviour _behaviour;
	PropertyCounter _propertyCounter;
	/// <summary>
	/// Any non-zero value makes the three tryBuy methods return immediately, so each end-of-turn
	/// pass starts at most one trade. Only doTurnFinishActions resets it.
	/// </summary>
	int tradeAgreementsCount;
	
	public BusinessConsultant(int playerId)
	{
		this.playerId = playerId;
	}
	
	
	
	public AbstractPlayer playerModel
	{
		get
		{
			return PawnController.getPlayer(playerId).getModel();
		}
	}
	
	/// <summary>
	/// The behaviour is chosen once per consultant. The integer Random.Range(0, 4) yields 0 to 3,
	/// so each of the four behaviours is equally likely. setup links it back to this consultant
	/// before it is returned.
	/// </summary>
	AbstractBehaviour behaviour
	{
		get
		{
			if(_behaviour == null)
			{		
				switch (Random.Range(0, 4))
				{
					case 0:
						_behaviour = new BuyerBehaviour();
						Debug.Log("BuyerBehaviour");
						break;
					case 1:
						_behaviour = new ExchangerBehaviour();
						Debug.Log("ExchangerBehaviour");
						break;
					case 2:
						_behaviour = new PassiveBehaviour();
						Debug.Log("PassiveBehaviour");
						break;
					case 3:
						_behaviour = new StandardBehaviour();
						Debug.Log("StandardBehaviour");
						break;	
					default:
						_behaviour = new StandardBehaviour();	
						Debug.Log("Default Behaviour");
						break;
				}
				_behaviour.setup(this);
			}
			return _behaviour;
		}
	}
	
	#region watcher


	public PropertyCounter propertyCounter
	{
		get
		{
			if(_propertyCounter == null)
			{
				_propertyCounter = new PropertyCounter(playerModel);
			}
			return _propertyCounter;
		}
	}

	/// <summary>
	/// refreshData must run before the behaviour, because the behaviour's choices read
	/// propertyCounter's collections.
	/// </summary>
	public void doTurnFinishActions()
	{
		tradeAgreementsCount = 0;
		propertyCounter.refreshData();
		behaviour.doTurnFinishActions();
	}
	
    /// <summary>
    /// Accepts when the estimated value received is at least the value given and this player has
    /// more cash than it must pay. Given side: own cash plus, for each own card, estimateOwnLand ×
    /// getOwnEstimationParam. Received side: the sender's cash plus estimateOpponentsLand for each
    /// of the sender's cards. Example: giving a card estimated at 800 with param 1.25 (1000) for
    /// 900 cash gives 900 &lt; 1000, so the answer is NO.
    /// </summary>
    public TradeOffer.Answer reviewOffer(TradeOffer offer)
    {		
		propertyCounter.refreshData();
		int senderId;
		
		// Whichever side is not this player counts as the sender, so this works whether the player
		// is A or B.
		if(offer.getAId() == playerId)
		{
			senderId = offer.getBId();
		}else
		{
			senderId = offer.getAId();
		}
		
		// ownListValue and cashOfReceiver add up list prices but are not used in the decision; only
		// cashOfOwn and cashReceivers are compared.
		int cashOfReceiver = offer.getCash(senderId);
		int ownListValue = offer.getCash(playerId);
		int cashReceivers = cashOfReceiver;
		int cashOfOwn = ownListValue;
		int[] cards = offer.getCardIdsArray(playerId);
		
		//count values
		foreach(int id in cards)
		{
			cashOfOwn += Mathf.RoundToInt(behaviour.estimateOwnLand(id)*behaviour.getOwnEstimationParam(senderId));
			ownListValue += LandsController.getLand(id).price;
		}
		cards = offer.getCardIdsArray(senderId);
		foreach(int id in cards)
		{
			cashReceivers += behaviour.estimateOpponentsLand(id, senderId);
			cashOfReceiver += LandsController.getLand(id).price;
		}
		
		Debug.Log("review - give: "+cashOfOwn +" , get: "+cashReceivers);

        if (cashReceivers >= cashOfOwn && playerModel.getCash() > offer.getCash(playerId))
            return TradeOffer.Answer.YES;
		else
    	   	return TradeOffer.Answer.NO;
	}
	
	/// <summary>
	/// Offers to buy, at estimateOpponentsLand price, one land PropertyCounter lists as wanted for
	/// a monopoly. Offers the player cannot afford are skipped, and a robot's refusal moves on to
	/// the next land. After the first robot deal or the first offer shown to the human,
	/// madeOffersCount stops any further offers.
	/// </summary>
	public void tryBuyMonopolies()
	{
		if(tradeAgreementsCount>0)
			return; 
		int madeOffersCount = 0;
		
		foreach(var land in propertyCounter.remainingLandsForMonopoly)
		{
			if(madeOffersCount == 0)
			{
				TradeOffer tradeOffer = new TradeOffer(land.Value.ownerId, playerId);
				tradeOffer.setCash(playerId, behaviour.estimateOpponentsLand(land.Value.id, land.Value.ownerId));
				tradeOffer.getCards(land.Value.ownerId).Add(land.Value.id, land.Value.id);
                if (tradeOffer.getCash(playerId) > playerModel.getCash())
                    continue;
                if(land.Value.ownerId != PawnController.humanId)
				{
					TradeOffer.Answer answer = PawnController.instance.pawns[land.Value.ownerId].getModel().reviewOffer(tradeOffer);
					
					if(answer == TradeOffer.Answer.YES)
					{
						tradeAgreementsCount++;
						tradeOffer.showInfoMenu();
						madeOffersCount ++;
					}
				}else
				{
					// isDeclined matches on getUniqueKey, which leaves out cash. A land the human
					// refused is offered again only when isNeededSameOfferAgain succeeds and the
					// player can pay 1.3 × the estimate; for example, an estimate of 600 gives
					// 780.
					if(TradeWatcher.getInstance().isDeclined(tradeOffer))
					{
						int cashToAdd = Mathf.RoundToInt(behaviour.estimateOpponentsLand(land.Value.id, land.Value.ownerId)*1.3f);
						if(isNeededSameOfferAgain() && playerModel.getCash() > cashToAdd)
						{
							tradeAgreementsCount++;
							madeOffersCount+=1;
							tradeOffer.setCash(playerId, cashToAdd);
							
							TradeMenuScript.setup(tradeOffer, playerId);
							MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);
						}
					}else
					{
						tradeAgreementsCount++;
						madeOffersCount+=1;
						TradeMenuScript.setup(tradeOffer, playerId);
						MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);	
					}
				}
			}
			
		}
	}
	/// <summary>
	/// Same flow as tryBuyMonopolies, over companies held by another player (ownerId -1 means
	/// unowned). Unlike it, this returns as soon as a robot accepts.
	/// </summary>
	public void tryBuyCompany()
	{
		if(tradeAgreementsCount>0)
			return; 
		int madeOffersCount = 0;
		
		
		foreach(LandScript land in LandsController.getCompanies())
		{
			if(madeOffersCount == 0 && land.ownerId != -1 && land.ownerId != playerId)	
			{
				TradeOffer tradeOffer = new TradeOffer(land.ownerId, playerId);
				tradeOffer.setCash(playerId, behaviour.estimateOpponentsLand(land.id, land.ownerId));
				tradeOffer.getCards(land.ownerId).Add(land.id, land.id);
                if (tradeOffer.getCash(playerId) > playerModel.getCash())
                    continue;
                if(land.ownerId != PawnController.humanId)
				{
					TradeOffer.Answer answer = 
						PawnController.instance.pawns[land.ownerId].getModel().reviewOffer(tradeOffer);
					
					if(answer == TradeOffer.Answer.YES)
					{
						tradeAgreementsCount++;
						madeOffersCount+=1;
						tradeOffer.showInfoMenu();
						return;
					}
				}else
				{
					if(TradeWatcher.getInstance().isDeclined(tradeOffer))
					{
						int cashToAdd = Mathf.RoundToInt(behaviour.estimateOpponentsLand(land.id, land.ownerId)*1.3f);
						if(isNeededSameOfferAgain() && playerModel.getCash() > cashToAdd)
						{
							tradeAgreementsCount++;
							madeOffersCount+=1;
							tradeOffer.setCash(playerId, cashToAdd);
							
							TradeMenuScript.setup(tradeOffer, playerId);
							MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);
						}
					}else
					{
						tradeAgreementsCount++;
						madeOffersCount+=1;
						TradeMenuScript.setup(tradeOffer, playerId);
						MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);	
					}
				}
			}
		}
	}
	public void tryBuyTransport()
	{
		if(tradeAgreementsCount>0)
			return; 
		int madeOffersCount = 0;
		
		
		foreach(LandScript land in LandsController.getTransports())
		{
			if(madeOffersCount == 0 && land.ownerId != -1 && land.ownerId != playerId)	
			{
				TradeOffer tradeOffer = new TradeOffer(land.ownerId, playerId);
				tradeOffer.setCash(playerId, behaviour.estimateOpponentsLand(land.id, land.ownerId));
				tradeOffer.getCards(land.ownerId).Add(land.id, land.id);
                if (tradeOffer.getCash(playerId) > playerModel.getCash())
                    continue;
                // Asks only owners who hold no more transports than this player.
                if(PawnController.getPlayer(land.ownerId).getModel().getOwnedTransportsCount() <= playerModel.getOwnedTransportsCount())
				{
					if(land.ownerId != PawnController.humanId)
					{
						TradeOffer.Answer answer = 
							PawnController.instance.pawns[land.ownerId].getModel().reviewOffer(tradeOffer);
						
						if(answer == TradeOffer.Answer.YES)
						{
							tradeAgreementsCount++;
							madeOffersCount+=1;
							tradeOffer.showInfoMenu();
							return;
						}
					}else
					{
						if(TradeWatcher.getInstance().isDeclined(tradeOffer))
						{
							int cashToAdd = Mathf.RoundToInt(behaviour.estimateOpponentsLand(land.id, land.ownerId)*1.3f);
							if(isNeededSameOfferAgain() && playerModel.getCash() > cashToAdd)
							{
								tradeAgreementsCount++;
								madeOffersCount+=1;
								tradeOffer.setCash(playerId, cashToAdd);
								
								TradeMenuScript.setup(tradeOffer, playerId);
								MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);
							}
						}else
						{
							tradeAgreementsCount++;
							madeOffersCount+=1;
							TradeMenuScript.setup(tradeOffer, playerId);
							MenuController<GameMenuController>.instance.popups.tradeMenu.SetActive(true);	
						}
					}
				}
			}
		}
	}
	#endregion watcher

    /// <summary>
    /// Random.Range(0, 10) returns 0 to 9, so this is true one time in ten.
    /// </summary>
    bool isNeededSameOfferAgain()
    {
        if(Random.Range(0,10) == 6)
            return true;
    	   else
        	   	return false;
    }

	#region auction
	
	/// <summary>
	/// Highest bid for the land currently landed on, built from estimateOwnLand and cash. Worked
	/// example with estimate 2000. Cash over 2200 gives 2000 plus 0 to 199. Cash over 1000 gives
	/// 667 to 999, and cash over 40 gives from cash/1.3 to just under cash. Otherwise the bid is 10
	/// to 29. Each random part passes through roundMoney, and a bankrupt player bids 0.
	/// </summary>
	public int getAuctionMaxBid()
	{
		if(playerModel.getIsBankrupt())
		{
			return 0;
		}
		int estimate = behaviour.estimateOwnLand(LandsController.getCurrentLand().id);
		
		if(playerModel.getCash() > estimate+Mathf.RoundToInt(estimate/10f))
			return estimate + NumberFormatter.roundMoney(Random.Range(0, Mathf.RoundToInt(estimate/10f)));
		if(playerModel.getCash() > Mathf.RoundToInt(estimate/2f))
			return NumberFormatter.roundMoney(Random.Range(Mathf.RoundToInt(estimate/3f), Mathf.RoundToInt(estimate/2f)));
		if(playerModel.getCash() > 40)
			return NumberFormatter.roundMoney(Random.Range(Mathf.RoundToInt(playerModel.getCash()/1.3f), playerModel.getCash()));
		return NumberFormatter.roundMoney(Random.Range(10, 30));
	}
	
	#endregion
	
	/// <summary>
	/// Frees cash in escalating stages, each returning once cash is above zero. First come
	/// non-monopoly lands plus a lone transport or company. While cash stays negative, it then
	/// mortgages lands in groups without houses and transports (when under 4 companies are owned),
	/// then transports and companies, then sells all houses, then mortgages everything, and finally
	/// calls declareBankrupt. With positive cash the first stage returns after the first owned
	/// land; cash of exactly 0 skips every later stage.
	/// </summary>
	public void tryToMortgage()
	{
		foreach(KeyValuePair<int, LandScript> p in playerModel.getOwnedLands())
		{
			LandScript land = p.Value;
			if(!land.isMortgaged)
			{
				if(land.type == LandScript.LandType.Land)
				{
					if(!LandsController.isMonopoly(land))
					{
						playerModel.mortgage(land.id);
					}
				}else if(land.type == LandScript.LandType.Transport)
				{
					if(playerModel.getOwnedTransportsCount() == 1)
					{
						playerModel.mortgage(land.id);
					}
				}else if(land.type == LandScript.LandType.Company)
				{
					if(playerModel.getOwnedCompaniesCount() == 1)
					{
						playerModel.mortgage(land.id);
					}
				}
			}
			if(playerModel.getCash()>0)
			{
				return;
			}
			
		}
		
		int ownedCompaniesCount = playerModel.getOwnedCompaniesCount();

		if(playerModel.getCash()<0)
		{
			foreach(KeyValuePair<int, LandScript> p in playerModel.getOwnedLands())
			{
				LandScript land = p.Value;
				if(!land.isMortgaged)
				{
					if(land.type == LandScript.LandType.Transport && ownedCompaniesCount< 4)
					{
						playerModel.mortgage(land.id);
					}else if(land.type == LandScript.LandType.Land)
					{
						// Lands in groups that still carry houses are left for the house-selling
						// stage.
						if(LandsController.getHouseCountsByGroup(land.group) == 0)
						{
							playerModel.mortgage(land.id);
						}
					}
				}
				if(playerModel.getCash()>0)
				{
					return;
				}
			}
		}
		
		if(playerModel.getCash()<0 && playerModel.getOwnedCompaniesCount() < 4)
		{
			foreach(KeyValuePair<int, LandScript> p in playerModel.getOwnedLands())
			{
				LandScript land = p.Value;
				if(!land.isMortgaged)
				{
					if(land.type == LandScript.LandType.Transport)
					{
						playerModel.mortgage(land.id);
					}else if(land.type == LandScript.LandType.Company)
					{
						playerModel.mortgage(land.id);
					}
				}
				if(playerModel.getCash()>0)
				{
					return;
				}
			}
		}
		
		if(playerModel.getCash()<0)
		{
			foreach(KeyValuePair<int, LandScript> p in playerModel.getOwnedLands())
			{
				LandScript land = p.Value;
				if(!land.isMortgaged)
				{
					if(land.type == LandScript.LandType.Land && land.houseCount > 0)
					{
						playerModel.changeHouseCount(land.id, -land.houseCount);
					}
				}
				if(playerModel.getCash()>0)
				{
					return;
				}
			}
		}
		
		//mortgage all
		if(playerModel.getCash()<0)
		{
			foreach(KeyValuePair<int, LandScript> p in playerModel.getOwnedLands())
			{
				LandScript land = p.Value;
				if(!land.isMortgaged)
				{
					playerModel.mortgage(land.id);
				}
				if(playerModel.getCash()>0)
				{
					return;
				}
			}
		}
		//final (bankrupt)
		if(playerModel.getCash()<0)
		{
			playerModel.declareBankrupt();
		}
	}
	
	/// <summary>
	/// Unmortgages only when cash is at least desiredCashAfterAction, in this order: full
	/// monopolies, transports, lands, companies. The last three stop once cash falls below
	/// desiredCashAfterAction - 1000, and a property whose getUnmortgagePrice is not covered ends
	/// the method. Example: a request of 3000 starts only from 3000 cash and goes on while 2000
	/// remains.
	/// </summary>
	public void tryToUnmortgage(int desiredCashAfterAction)
	{        
		if(playerModel.getCash() < desiredCashAfterAction)
			return;
	    foreach(int groupId in propertyCounter.ownedFullMonopolies)
	    {
	        foreach (LandScript land in LandsController.getLandsByGroup(groupId))
	        {
	            if (land.isMortgaged)
	            {
	                if (playerModel.getCash() > land.getUnmortgagePrice())
	                {
	                    playerModel.unmortgage(land.id);
	                }else
	                {
	                	return;
	                }
	            }
	        }
	    }

	    // transports
	    foreach (LandScript land in LandsController.getTransports())
	    {
			if(playerModel.getCash() < desiredCashAfterAction - 1000)
				return;
	        if (land.ownerId == playerId)
	        {
	            if (land.isMortgaged)
	            {
	                if (playerModel.getCash() > land.getUnmortgagePrice())
	                {
	                    playerModel.unmortgage(land.id);
	                }else
	                {
	                	return;
	                }
	            }
	        }
	    }

	    // lands
	    foreach (var pair in playerModel.getOwnedLands())
	    {
			if(playerModel.getCash() < desiredCashAfterAction - 1000)
				return;
	        if (pair.Value.ownerId == playerId)
	        {
	            if (pair.Value.isMortgaged && pair.Value.type == LandScript.LandType.Land)
	            {
	                if (playerModel.getCash() > pair.Value.getUnmortgagePrice())
	                {
	                    playerModel.unmortgage(pair.Value.id);
	                }else
	                {
	                	return;
	                }
	            }
	        }
	    }

	    // companies
	    foreach (LandScript land in LandsController.getCompanies())
	    {
			if(playerModel.getCash() < desiredCashAfterAction - 1000)
				return;
	        if (land.ownerId == playerId)
	        {
	            if (land.isMortgaged)
	            {
	                if (playerModel.getCash() > land.getUnmortgagePrice())
	                {
	                    playerModel.unmortgage(land.id);
	                }
	               	else
	                {
	                	return;
	                }
	            }
	        }
	    }
	}

	/// <summary>
	/// For each owned group with free house slots and no mortgaged land, walks its lands from last
	/// to first and buys where cash is strictly greater than the cost. The integer Random.Range
	/// excludes its maximum. So 0 to 2 houses buys 1 or 2, while 3 or 4 houses gives Range(1, 2) or
	/// Range(1, 1), both 1, and no land goes past 5.
	/// </summary>
	public void buyMoreHouses()
	{
	    foreach(KeyValuePair<int, int> inProgressMonopolyPair in propertyCounter.ownedInProgressMonopolies)
	    {
	    	int groupId = inProgressMonopolyPair.Key;
	        bool hasMortgagedInGroup = false;
	        foreach (LandScript land in LandsController.getLandsByGroup(groupId))
	        {
	            if (land.isMortgaged)
	            {
	                hasMortgagedInGroup = true;
	            }
	        }
	        if (!hasMortgagedInGroup)
	        {
	        	LandScript[] lands = LandsController.getLandsByGroup(groupId);
	            for (int j = lands.Length - 1; j >= 0 ; j--)
	            {
	                if (lands[j].houseCount < 5)
	                {
	                    int houseCountWillBuy = Random.Range(1, Mathf.Clamp(5 - lands[j].houseCount, 1, 3));
	                    if (playerModel.getCash() > houseCountWillBuy*lands[j].housePrice)
	                    {
	                        playerModel.changeHouseCount(lands[j].id, houseCountWillBuy);
	                    }
	                }
	            }
	        }
	    }
	}
}

/// <summary>
/// Per-group snapshot of this player's position, rebuilt from scratch by refreshData. Complete
/// groups are split into those with free house slots and those fully built, alongside other
/// players' lands wanted to complete a group.
/// </summary>
public class PropertyCounter
{
	AbstractPlayer playerModel;
	public Dictionary<int, LandScript> remainingLandsForMonopoly = new Dictionary<int, LandScript>();//<id, land>
	public Dictionary<int, int> ownedInProgressMonopolies = new Dictionary<int, int>();//<group, houseCount>
	public List<int> ownedFullMonopolies = new List<int>();
	
	public PropertyCounter(AbstractPlayer playerModel)
	{
		this.playerModel = playerModel;
	}
	
	public void refreshData()
	{
		remainingLandsForMonopoly = new Dictionary<int, LandScript>();
		ownedInProgressMonopolies = new Dictionary<int, int>();
		ownedFullMonopolies = new List<int>();
		
		int[] counts = playerModel.getRemainingCountsForMonopoly();
		
		for(int i = 0; i < counts.Length; i++)
		{
			if(counts[i] == 0)
			{
				addOwnedMonopoly(i);
			}else if(playerModel.hardness > 1)
			{
				// Above hardness 1, groups missing two lands are targeted as well, except groups 0
				// and 7.
				if(counts[i] == 1 || (counts[i] == 2 && i!=0 && i != 7))
				{
					addRemainingLandForMonopolyByGroup(i);
				}
			}else if(counts[i] == 1)
			{
				addRemainingLandForMonopolyByGroup(i);
			}
		}
	}
	/// <summary>
	/// The stored value is the number of free house slots. Lands with 5, 4 and 3 houses total 12 of
	/// 15, so the group is stored in progress with 3; 15 of 15 goes to ownedFullMonopolies.
	/// </summary>
	public void addOwnedMonopoly(int groupId)
	{
		int ownedHouseCount = 0;
		int landCount = 0;
		foreach(LandScript land in LandsController.getLandsByGroup(groupId))
		{
			landCount++;
			ownedHouseCount += land.houseCount;
		}
		if(ownedHouseCount < landCount*5)
		{
			ownedInProgressMonopolies.Add(groupId, (landCount*5)-ownedHouseCount);
		}else
		{
			ownedFullMonopolies.Add(groupId);
		}
	}
	public void addRemainingLandForMonopolyByGroup(int groupId)
	{
		// Scans all 40 squares, keyed by square index, keeping the group's lands held by another
		// player; unowned ones (ownerId -1) are skipped.
		for(int i=0; i < 40; i++)
		{
			LandScript land = LandsController.getLand(i);
			if(land.group == groupId && land.ownerId != playerModel.getId() && land.ownerId != -1)
			{
				remainingLandsForMonopoly.Add(i, land);
			}
		}
	}
}

/// <summary>
/// Two-sided trade. Each side pays its own cash to the other and hands over its cards, which are
/// stored with the land id as both key and value.
/// </summary>
[Serializable]
public class TradeOffer
{
    int aId;
    int bId;
    int aCash;
    int bCash;
    Dictionary<int, int> aCards = new Dictionary<int, int>();
    Dictionary<int, int> bCards = new Dictionary<int, int>();

    public TradeOffer(int aId, int bId)
    {
        this.aId = aId;
        this.bId = bId;
    }

    public TradeOffer(TradeOffer offer)
    {
        aId = offer.aId;
        bId = offer.bId;
        aCash = offer.aCash;
        bCash = offer.bCash;
        foreach (KeyValuePair<int, int> p in offer.aCards)
            aCards.Add(p.Key, p.Value);
        foreach (KeyValuePair<int, int> p in offer.bCards)
            bCards.Add(p.Key, p.Value);
    }

    /// <summary>
    /// Rebuilds an offer from strings in getCardsString's format, ids each followed by '-', as sent
    /// through doRPC. The empty piece after the last dash is skipped.
    /// </summary>
    public TradeOffer(int aId, int bId, int aCash, int bCash, string aCards, string bCards)
    {
        this.aId = aId;
        this.bId = bId;
        this.aCash = aCash;
        this.bCash = bCash;
        string[] list = aCards.Split('-');
        foreach (string card in list)
        {
	        if(card != string.Empty)
	        {
	            int newId = -1;
	            int.TryParse(card, out newId);
	            if (newId != -1)
	                this.aCards.Add(newId, newId);
	        }
        }
        list = bCards.Split('-');
        foreach (string card in list)
        {
	        if(card != string.Empty)
	        {
	            int newId = -1;
	            int.TryParse(card, out newId);
	            if (newId != -1)
	                this.bCards.Add(newId, newId);
	        }
        }
    }

    
    public void showInfoMenuForRPC()
    {
		TradeInfoMenu.setup(this);
        MenuController<GameMenuController>.instance.popups.tradeInfoMenu.SetActive(true);
		if(!GameManager.instance.isOnline)
		{
			TimerUtil.pause();
		}
    }
    
    /// <summary>
    /// Online, the offer goes to the other clients with playerId 0 and is applied locally through
    /// applyForRPC. Offline, it only opens the menu and pauses the timer.
    /// </summary>
    public void showInfoMenu()
    {
		showInfoMenuForRPC();
        if(GameManager.instance.isOnline)
        {
			doRPC("tradeOfferApplied", PhotonTargets.Others, 0, getAId(), getBId(), this.getCash(getAId()), 
						this.getCash(getBId()), getCardsString(getAId()), getCardsString(getBId()));
			applyForRPC();
		}
	}

	/// <summary>
	/// A pays aCash to B and B pays bCash to A. Then A's cards go to B and B's to A through buy at
	/// price 0; applyForRPC does the same with buyForRPC.
	/// </summary>
	public void apply()
	{
		PawnController.getPlayer(aId).getModel().addCash(-aCash);
		PawnController.getPlayer(bId).getModel().addCash(aCash);
		PawnController.getPlayer(bId).getModel().addCash(-bCash);
		PawnController.getPlayer(aId).getModel().addCash(bCash);
		foreach (int id in getACardIdsArray())
		{
			PawnController.getPlayer(bId).getModel().buy(0, id);
		}
		foreach (int id in getBCardIdsArray())
		{
			PawnController.getPlayer(aId).getModel().buy(0, id);
		}
	}
	public void applyForRPC()
	{
		PawnController.getPlayer(aId).getModel().addCash(-aCash);
		PawnController.getPlayer(bId).getModel().addCash(aCash);
		PawnController.getPlayer(bId).getModel().addCash(-bCash);
		PawnController.getPlayer(aId).getModel().addCash(bCash);
		foreach (int id in getACardIdsArray())
		{
			PawnController.getPlayer(bId).getModel().buyForRPC(0, id);
		}
		foreach (int id in getBCardIdsArray())
		{
			PawnController.getPlayer(aId).getModel().buyForRPC(0, id);
		}
	}

    public void setCash(int playerId, int cash)
    {
        if (playerId == aId)
            aCash = cash;
        else if (playerId == bId)
            bCash = cash;
    }

    public int getCash(int playerId)
    {
        if (playerId == aId)
            return aCash;
        else if (playerId == bId)
            return bCash;
        else
            return 0;
    }

	public int getTotalValue(int playerId)
	{
	    Dictionary<int, int> curCards = getCards(playerId);
	    int totalValue = getCash(playerId);
		
		foreach (KeyValuePair<int, int> pair in curCards)
		{
			LandScript land = LandsController.getLand(pair.Key);			
			if(land.isMortgaged)
			{
				totalValue += land.getMortgageValue();
			}else
			{
				totalValue += land.price;
			}
		}
		
	    return totalValue;
	}

    public Dictionary<int, int> getCards(int playerId)
    {
        return playerId == aId ? aCards : bCards;
    }

    public int[] getCardIdsArray(int playerId)
    {
        Dictionary<int, int> dict = getCards(playerId);
        int[] outArr = new int[dict.Count];
        int i = 0;
        foreach (KeyValuePair<int, int> pair in dict)
        {
            outArr[i] = pair.Key;
            i++;
        }
        return outArr;
    }

    private int[] getACardIdsArray()
    {
        int[] outArr = new int[aCards.Count];
        int i = 0;
        foreach (KeyValuePair<int, int> pair in aCards)
        {
            outArr[i] = pair.Key;
            i++;
        }
        return outArr;
    }

    private int[] getBCardIdsArray()
    {
        int[] outArr = new int[bCards.Count];
        int i = 0;
        foreach (KeyValuePair<int, int> pair in bCards)
        {
            outArr[i] = pair.Key;
            i++;
        }
        return outArr;
    }

    public int getAId()
    {
        return aId;
    }

    public int getBId()
    {
        return bId;
    }

    /// <summary>
    /// Holds the ids and card ids but no cash, so offers differing only in price share a key: A 1,
    /// B 2 and A's card 5 give "1-2-5-". getBigUniqueKey appends both cash amounts.
    /// </summary>
    public string getUniqueKey()
    {
        string key = aId + "-" + bId + "-";
        foreach (KeyValuePair<int, int> pair in aCards)
        {
            key = key + pair.Key + "-";
        }
        foreach (KeyValuePair<int, int> pair in bCards)
        {
            key = key + pair.Key + "-";
        }
        return key;
    }

    public string getBigUniqueKey()
    {
        string key = getUniqueKey();
        key += aCash + "-";
        key += bCash + "-";
        return key;
    }
    public string getCardsString(int id)
    {
		Dictionary<int, int> cards = getCards(id);
        string outStr = string.Empty;
        foreach (KeyValuePair<int, int> pair in cards)
        {
            outStr += pair.Key + "-";
        }
        return outStr;
    }
    public enum Answer
    {
        YES,
        NO,
        WAITING
    }
    public static void doRPC(string method, PhotonTargets targets, int playerId, int aId, int bId, int aCash, int bCash, string aCards, string bCards)
    {
        OnlineController.photonViewInstance.RPC(method, targets, playerId, aId, bId, aCash, bCash, aCards, bCards);
    }
}
/// <summary>
/// Single, lazily created set of keys of offers recorded as declined, which BusinessConsultant
/// checks before repeating an offer to the human.
/// </summary>
public class TradeWatcher
{
    static TradeWatcher instance;
    Dictionary<string, bool> declinedOffers = new Dictionary<string, bool>();

    TradeWatcher()
    {
    }

    public static TradeWatcher getInstance()
    {
        if (instance == null)
        {
            instance = new TradeWatcher();
        }
        return instance;
    }

    public void addDeclinedOffer(TradeOffer offer)
    {
        string key = offer.getUniqueKey();
        Debug.Log(key);
        if (declinedOffers.ContainsKey(key))
        {
            declinedOffers.Remove(key);
        }
        declinedOffers.Add(key, true);
    }

    public bool isDeclined(TradeOffer offer)
    {
        bool outValue = false;
        string key = offer.getUniqueKey();
        declinedOffers.TryGetValue(key, out outValue);
        Debug.Log("isDeclined:" + outValue);
        return outValue;
    }
}

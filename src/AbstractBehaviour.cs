/// <summary>
/// Works out what properties are worth to a computer player and runs that player's end-of-turn
/// routine through a BusinessConsultant. Call setup first, because every method reads consultant.
/// The two estimators turn a land's list price into a money value by chaining multipliers for
/// monopoly progress, company and transport holdings, mortgage state, cash and difficulty. The
/// consultant uses these values to price trades, judge incoming offers and cap auction bids. Each
/// subclass sets its own sequence of consultant calls at turn end and a fixed multiplier for the
/// value of its own cards in trades.
/// </summary>
public abstract class AbstractBehaviour
{
    protected BusinessConsultant consultant;

    public void setup(BusinessConsultant consultant)
    {
        this.consultant = consultant;
    }

    public abstract void doTurnFinishActions();

    /// <summary>
    /// The consultant's reviewOffer multiplies the estimated value of each card this player would
    /// give away by this scale. Hardness matters only against the human: 0 gives 0.75, 1 leaves 1,
    /// and any other value gives 1.25. The result is then multiplied by the subclass constant, so
    /// hardness 2 with PassiveBehaviour gives 1.25 × 1.4 = 1.75.
    /// </summary>
    public float getOwnEstimationParam(int opponentId)
    {
        float multiplier = 1;

        if (opponentId == PawnController.humanId)
        {
            if (consultant.playerModel.hardness == 0)
            {
                multiplier *= 0.75f;
            }
            else if (consultant.playerModel.hardness == 1)
            {

            }
            else
            {
                multiplier *= 1.25f;
            }
        }

        return multiplier * getOwnBehaviourEstimationParamMultipier();
    }

    /// <summary>
    /// This per-behaviour constant feeds getOwnEstimationParam. Larger values raise the worth put
    /// on what the player gives, so reviewOffer accepts fewer trades.
    /// </summary>
    public abstract float getOwnBehaviourEstimationParamMultipier();

    /// <summary>
    /// Value of a land to its own player, used when reviewing trades and capping auction bids.
    /// Factors stack in this order: type and holdings, getOwnedCountriesCount, mortgage, then cash,
    /// and roundMoney rounds the result. Example: a Land priced 200 with one group member missing
    /// becomes 800. Owning 3 countries takes it to 1120, and with cash under 1000 (and below the
    /// initialCash tests) it drops back to 800 before rounding.
    /// </summary>
    public virtual int estimateOwnLand(int landId)
    {
        LandScript land = LandsController.getLand(landId);
        AbstractPlayer model = PawnController.getPlayer(consultant.playerModel.getId()).getModel();

        float price = land.price;

        if (land.type == LandScript.LandType.Land)
        {
            // remaining is how many lands of the group the player still lacks. 0 gives ×7, 1 gives
            // ×4, and any other count gives ×2.
            int remaining = model.getRemainingCountForMonopoly(land.group);

            if (remaining == 0)
            {
                //hotels here
                price = price * 7;
            }
            else if (remaining == 1)
            {
                price = price * 4;
            }
            else
            {
                price = price * 2;
            }
        }
        else if (land.type == LandScript.LandType.Company)
        {
            int ownedCount = model.getOwnedCompaniesCount();
            if (ownedCount > 0)
            {
                price = price * 2.5f;
            }
            else
            {
                price = price * 1.3f;
            }
        }
        else if (land.type == LandScript.LandType.Transport)
        {
            int ownedCount = model.getOwnedTransportsCount();
            if (ownedCount > 0)
            {
                // The value grows linearly with transports already owned: owning 2 gives price ×
                // 3.6.
                price = price * 1.8f * ownedCount;
            }
            else
            {
                price = price * 1.4f;
            }
        }

        // Small holdings raise the value: at most 1 doubles it, 2 to 4 add 40%, and 5 or more
        // leave it unchanged.
        if (model.getOwnedCountriesCount() <= 1)
        {
            price *= 2;
        }
        else if (model.getOwnedCountriesCount() <= 4)
        {
            price *= 1.4f;
        }

        if (land.isMortgaged)
        {
            price /= 1.7f;
        }

        // Cash above initialCash + 1000 adds 20%. The ×2 branch runs only when that test fails and
        // cash is above twice initialCash. The under-1000 cut that follows applies on its own.
        if (model.getCash() > GameManager.instance.initialCash + 1000)
        {
            price *= 1.2f;
        }
        else if (model.getCash() > GameManager.instance.initialCash * 2)
        {
            price *= 2f;
        }

        if (model.getCash() < 1000)
        {
            price /= 1.4f;
        }

        return NumberFormatter.roundMoney(price);
    }

    /// <summary>
    /// Cash this player offers for an opponent's land, and the value it credits for receiving one.
    /// For a Land it looks first at its own stake in the group, then at how close the opponent is
    /// to completing it. With neither, hardness 2 values the land at 60% over list and other levels
    /// at 25% under. Against the human the scale runs opposite to getOwnEstimationParam: ×1.25 at
    /// hardness 0 and ×0.75 at levels other than 0 or 1.
    /// </summary>
    public virtual int estimateOpponentsLand(int landId, int opponentId)
    {
        LandScript land = LandsController.getLand(landId);
        float price = land.price;

        if (land.type == LandScript.LandType.Land)
        {
            int ownedRemaining = PawnController.getPlayer(consultant.playerModel.getId()).getModel().getRemainingCountForMonopoly(land.group);
            int ownedCount = PawnController.getPlayer(consultant.playerModel.getId()).getModel().getOwnedLandsCount(land.group);

            // If this player holds part of the group, one missing gives ×3.5 and two missing gives
            // ×2.5; anything else keeps list price. Example: price 200 with one missing gives 700,
            // mortgaged it gives 350, and against the human at hardness 0 it gives 437.5 before
            // rounding.
            if (ownedCount > 0)
            {
                if (ownedRemaining == 1)
                {
                    price *= 3.5f;
                }
                else if (ownedRemaining == 2)
                {
                    price *= 2.5f;
                }
            }
            else
            {
                // With no stake in the group, the opponent's progress raises the value: ×2.2 if
                // they hold the whole group and ×1.7 if they are one land short.
                if (PawnController.getPlayer(opponentId).getModel().getRemainingCountForMonopoly(land.group) == 0)
                {
                    price *= 2.2f;
                }
                else if (PawnController.getPlayer(opponentId).getModel().getRemainingCountForMonopoly(land.group) == 1)
                {
                    price *= 1.7f;
                }
                else
                {
                    if (consultant.playerModel.hardness == 2)
                    {
                        price *= 1.6f;
                    }
                    else
                    {
                        price *= 0.75f;
                    }
                }
            }
        }
        else if (land.type == LandScript.LandType.Company)
        {
            int ownedCount = PawnController.getPlayer(consultant.playerModel.getId()).getModel().getOwnedCompaniesCount();

            if (ownedCount > 0)
            {
                price *= 2.3f;
            }
            else
            {
                if (consultant.playerModel.hardness == 2)
                {
                    price *= 1.6f;
                }
                else
                {
                    price *= 0.75f;
                }
            }
        }
        else if (land.type == LandScript.LandType.Transport)
        {
            int ownedCount = PawnController.getPlayer(consultant.playerModel.getId()).getModel().getOwnedTransportsCount();

            if (ownedCount > 0)
            {
                price = price * 1.5f * ownedCount;
            }
            else
            {
                if (consultant.playerModel.hardness == 2)
                {
                    price *= 1.6f;
                }
                else
                {
                    price *= 0.75f;
                }
            }
        }

        if (land.isMortgaged)
        {
            price /= 2;
        }

        if (opponentId == PawnController.humanId)
        {
            if (consultant.playerModel.hardness == 0)
            {
                price *= 1.25f;
            }
            else if (consultant.playerModel.hardness == 1)
            {

            }
            else
            {
                price *= 0.75f;
            }
        }

        return NumberFormatter.roundMoney(price);
    }
}

/// <summary>
/// Cautious profile. It mortgages below 700 cash and chases transports only once it owns two. It
/// never calls tryBuyCompany. It waits for more than 14 owned lands (6 at hardness 2) before
/// monopoly trades, and unmortgages only from 5000 cash.
/// </summary>
public class PassiveBehaviour : AbstractBehaviour
{
    public PassiveBehaviour()
    {
        
    }

    /// <summary>
    /// Mortgaging comes first, so cash it raises is available to buyMoreHouses and the trades.
    /// tryToUnmortgage runs last and uses only what is left.
    /// </summary>
    public override void doTurnFinishActions()
    {
        if (consultant.playerModel.getCash() < 700)
        {
            consultant.tryToMortgage();
        }

        if (consultant.propertyCounter.ownedInProgressMonopolies.Count > 0)
        {
            consultant.buyMoreHouses();
        }

        if (consultant.playerModel.getOwnedTransportsCount() >= 2 && LandsController.countOwnedLands(LandsController.getLands()) > 8)
        {
            consultant.tryBuyTransport();
        }

        if (consultant.propertyCounter.remainingLandsForMonopoly.Count > 0)
        {
            int requiredCount = 14;
            if (consultant.playerModel.hardness == 2)
            {
                requiredCount = 6;
            }

            if (LandsController.countOwnedLands(LandsController.getLands()) > requiredCount)
            {
                consultant.tryBuyMonopolies();
            }
        }

        consultant.tryToUnmortgage(5000);
    }

    public override float getOwnBehaviourEstimationParamMultipier()
    {
        return 1.4f;
    }
}

/// <summary>
/// Baseline profile. It mortgages below 700, trades for companies and transports once it holds one,
/// and tries monopoly trades past 12 owned lands (5 at hardness 2). It unmortgages from 3000, and a
/// multiplier of 1 leaves its own card values unscaled.
/// </summary>
public class StandardBehaviour : AbstractBehaviour
{
    public StandardBehaviour()
    {
        
    }

    /// <summary>
    /// tryBuyCompany runs before tryBuyTransport and tryBuyMonopolies. Once one of them starts a
    /// deal, the consultant's tradeAgreementsCount makes the later ones return immediately.
    /// </summary>
    public override void doTurnFinishActions()
    {
        if (consultant.playerModel.getCash() < 700)
        {
            consultant.tryToMortgage();
        }

        if (consultant.propertyCounter.ownedInProgressMonopolies.Count > 0)
        {
            consultant.buyMoreHouses();
        }

        if (consultant.playerModel.getOwnedCompaniesCount() > 0)
        {
            consultant.tryBuyCompany();
        }

        if (consultant.playerModel.getOwnedTransportsCount() > 0 && LandsController.countOwnedLands(LandsController.getLands()) > 8)
        {
            consultant.tryBuyTransport();
        }

        if (consultant.propertyCounter.remainingLandsForMonopoly.Count > 0)
        {
            int requiredCount = 12;
            if (consultant.playerModel.hardness == 2)
            {
                requiredCount = 5;
            }

            if (LandsController.countOwnedLands(LandsController.getLands()) > requiredCount)
            {
                consultant.tryBuyMonopolies();
            }
        }

        consultant.tryToUnmortgage(3000);
    }

    public override float getOwnBehaviourEstimationParamMultipier()
    {
        return 1;
    }
}

/// <summary>
/// Same sequence and thresholds as StandardBehaviour, except it mortgages below 1000. Its 0.7
/// multiplier discounts its own cards, so reviewOffer accepts more trades.
/// </summary>
public class ExchangerBehaviour : AbstractBehaviour
{
    public ExchangerBehaviour()
    {

    }

    public override void doTurnFinishActions()
    {
        if (consultant.playerModel.getCash() < 1000)
        {
            consultant.tryToMortgage();
        }

        if (consultant.propertyCounter.ownedInProgressMonopolies.Count > 0)
        {
            consultant.buyMoreHouses();
        }

        if (consultant.playerModel.getOwnedCompaniesCount() > 0)
        {
            consultant.tryBuyCompany();
        }

        if (consultant.playerModel.getOwnedTransportsCount() > 0 && LandsController.countOwnedLands(LandsController.getLands()) > 8)
        {
            consultant.tryBuyTransport();
        }

        if (consultant.propertyCounter.remainingLandsForMonopoly.Count > 0)
        {
            int requiredCount = 12;
            if (consultant.playerModel.hardness == 2)
            {
                requiredCount = 5;
            }

            if (LandsController.countOwnedLands(LandsController.getLands()) > requiredCount)
            {
                consultant.tryBuyMonopolies();
            }
        }

        consultant.tryToUnmortgage(3000);
    }

    public override float getOwnBehaviourEstimationParamMultipier()
    {
        return 0.7f;
    }
}

/// <summary>
/// Keeps a 3000 cash floor before mortgaging and tries monopoly trades past 10 owned lands (4 at
/// hardness 2). It unmortgages from 5000 and values its own cards 20% higher in reviews.
/// </summary>
public class BuyerBehaviour : AbstractBehaviour
{
    public BuyerBehaviour()
    {
        
    }

    public override void doTurnFinishActions()
    {
        if (consultant.playerModel.getCash() < 3000)
        {
            consultant.tryToMortgage();
        }

        if (consultant.propertyCounter.ownedInProgressMonopolies.Count > 0)
        {
            consultant.buyMoreHouses();
        }

        if (consultant.playerModel.getOwnedCompaniesCount() > 0)
        {
            consultant.tryBuyCompany();
        }

        if (consultant.playerModel.getOwnedTransportsCount() > 0 && LandsController.countOwnedLands(LandsController.getLands()) > 8)
        {
            consultant.tryBuyTransport();
        }

        if (consultant.propertyCounter.remainingLandsForMonopoly.Count > 0)
        {
            int requiredCount = 10;
            if (consultant.playerModel.hardness == 2)
            {
                requiredCount = 4;
            }

            if (LandsController.countOwnedLands(LandsController.getLands()) > requiredCount)
            {
                consultant.tryBuyMonopolies();
            }
        }

        consultant.tryToUnmortgage(5000);
    }

    public override float getOwnBehaviourEstimationParamMultipier()
    {
        return 1.2f;
    }
}

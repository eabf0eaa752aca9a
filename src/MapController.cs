/*
 * Prices and sells map tiers, chosen by name string, against the player's total reset multiplier.
 * Tier 2 costs 700, tier 3 costs 10000, tier 4 costs 6660000 and tier 5 costs 120000000. Ownership
 * is kept in the GameController's ownsTier flags. A name other than the four tier strings costs 0,
 * cannot be afforded, buys nothing and counts as unlocked.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    double Tier2Cost = 700;
    string Tier2String = "MapTier2";
    double Tier3Cost = 10000;
    string Tier3String = "MapTier3";
    double Tier4Cost = 6660000;
    string Tier4String = "MapTier4";
    double Tier5Cost = 120000000;
    string Tier5String = "MapTier5";

    public double GetTierCost(string whichTier)
    {
        if (whichTier == Tier2String)
            return Tier2Cost;
        else if (whichTier == Tier3String)
            return Tier3Cost;
        else if (whichTier == Tier4String)
            return Tier4Cost;
        else if (whichTier == Tier5String)
            return Tier5Cost;
        else
            return 0;
    }

    /// <summary>
    /// Compares the total reset multiplier with the named tier's cost, with equality counting as
    /// affordable; for example, a total of 10000 affords MapTier3 but not MapTier4.
    /// </summary>
    public bool CanAffordTier(string whichTier)
    {
        if (whichTier == Tier2String && Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() >= Tier2Cost)
            return true;
        else if (whichTier == Tier3String && Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() >= Tier3Cost)
            return true;
        else if (whichTier == Tier4String && Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() >= Tier4Cost)
            return true;
        else if (whichTier == Tier5String && Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() >= Tier5Cost)
            return true;

        return false;
    }

    // Deduct amount required and mark the tier as owned
    public void BuyTier(string whichTier)
    {
        // No affordability check is made here, so callers should check CanAffordTier first. Each
        // branch deducts the cost, flags the reset amount as changed, marks the tier as owned and
        // logs a short level code.
        if (whichTier == Tier2String)
        {
            Singleton<GameController>.Instance.currencyController.RemoveResetMultiplierAmount(Tier2Cost);
            Singleton<GameController>.Instance.currencyController.SetHasResetAmountChanged(true);
            Singleton<GameController>.Instance.ownsTier2 = true;
            Singleton<GameController>.Instance.analyticsCont.BoughtNewLevelEvent("WW");
        }
        else if (whichTier == Tier3String)
        {
            Singleton<GameController>.Instance.currencyController.RemoveResetMultiplierAmount(Tier3Cost);
            Singleton<GameController>.Instance.currencyController.SetHasResetAmountChanged(true);
            Singleton<GameController>.Instance.ownsTier3 = true;
            Singleton<GameController>.Instance.analyticsCont.BoughtNewLevelEvent("IP");
        }
        else if (whichTier == Tier4String)
        {
            Singleton<GameController>.Instance.currencyController.RemoveResetMultiplierAmount(Tier4Cost);
            Singleton<GameController>.Instance.currencyController.SetHasResetAmountChanged(true);
            Singleton<GameController>.Instance.ownsTier4 = true;
            Singleton<GameController>.Instance.analyticsCont.BoughtNewLevelEvent("ZF");
        }
        else if (whichTier == Tier5String)
        {
            Singleton<GameController>.Instance.currencyController.RemoveResetMultiplierAmount(Tier5Cost);
            Singleton<GameController>.Instance.currencyController.SetHasResetAmountChanged(true);
            Singleton<GameController>.Instance.ownsTier5 = true;
            Singleton<GameController>.Instance.analyticsCont.BoughtNewLevelEvent("Moon");
        }
    }

    /// <summary>
    /// Any string other than the four tier names returns true, so such a name counts as unlocked.
    /// </summary>
    public bool IsTierUnlocked(string whichTier)
    {
        if (whichTier == Tier2String)
            return Singleton<GameController>.Instance.ownsTier2;
        else if (whichTier == Tier3String)
            return Singleton<GameController>.Instance.ownsTier3;
        else if (whichTier == Tier4String)
            return Singleton<GameController>.Instance.ownsTier4;
        else if (whichTier == Tier5String)
            return Singleton<GameController>.Instance.ownsTier5;

        return true;
    }
}

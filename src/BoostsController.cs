using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boosts the player owns; their multipliers multiply together into totalMultiplier, which taps
/// and pod rewards are multiplied by.
/// </summary>
public class BoostsController : MonoBehaviour
{
    public double totalMultiplier = 1;
    public List<string> ownedBoosts = new List<string>();

    public void GrantBoost(string id)
    {
        ownedBoosts.Add(id);
        WorkOutTotalMultiplier();
    }

    private void WorkOutTotalMultiplier()
    {
        totalMultiplier = 1;
        for (int i = 0; i < ownedBoosts.Count; i++)
        {
            totalMultiplier *= GetBoostMultiplier(ownedBoosts[i]);
        }
    }

    /// <summary>
    /// "x2" and "x3" are bought with skulls; "onetime1" comes with the starter pack and
    /// "supermega1" with the mega pack.
    /// </summary>
    public double GetBoostMultiplier(string id)
    {
        switch (id)
        {
            case "x2":
                return 2;
            case "x3":
                return 3;
            case "onetime1":
                return 2;
            case "supermega1":
                return 5;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Skull price of a boost bought in the shop.
    /// </summary>
    public double GetBoostPrice(string id)
    {
        switch (id)
        {
            case "x2":
                return 100;
            case "x3":
                return 250;
            default:
                return 0;
        }
    }
}

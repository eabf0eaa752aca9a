using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds every currency total plus the prestige multiplier, works out the per-second rate once a
/// second and formats big numbers with letter suffixes for the labels.
/// </summary>
public class CurrencyController : MonoBehaviour
{
    //The different types of currency that the player can have, no cap on the numbers of each one at the moment, even may increase skull rewards because shield does not cost skulls any more. 
    #region CURRENCY
    public enum CurrencyType
    {
        Brains,
        Toxins,
        Skulls
    }

    private double totalSkulls;
    private double totalBrainsEver;
    private double totalBrainsThisRound;
    private double totalBrains;
    private double totalToxins;
    #endregion

    public double totalCandy;

    //This shows how many prestige features the player has, what their current reset mulitplier is and informs the game what is added or subtracted from this on a reset. 
    #region RESET INFO
    private double resetAmount = 1;
    private double resetMultiplier = 0.000000001;
    private int timesGameReset;
    #endregion

    //Controls how the game spawns the brains that you gain from tapping on the eggs as well as informing how many brains you gain per second and how many brains you have in total. 
    #region REWARD GAINED RELATED
    private bool isRunningCoroutine;
    [SerializeField]
    private GameObject rewardObject;
    [SerializeField]
    private Transform rewardObjectParentTransform;
    [SerializeField]
    private Text currencyPerSecLabel;
    [SerializeField]
    private Text totalCandyLabel;
    private double currencyBeforeWait;
    private List<GameObject> rewardObjectPool = new List<GameObject>();
    private double perSecondValue;
    private static string[] suffix = new string[] { string.Empty,
        "k", "m", "b", "t", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "AA", "BB", "CC", "DD", "EE", "FF", "GG", "HH", "II", "JJ", "KK", "LL", "MM", "NN"};
    private double totalEverFromTaps;

    #endregion

    private double tapsCurrencyBeforeWait;

    //This primarily monitors the tap value reset amount stuff as of 02/11/19 cba. 
    #region TAPVALUESTUFF
    
    private bool hasResetAmountChanged;
    #endregion

    //Start is used, really just to set the base cost of things and fire off methods that would look like crap in this method. 
    #region SET UP STUFF
    private void Start()
    {
        //Make sure the player has the starting amount of brains, which is the base cost, so they can buy the first thing in the game :) 
        totalBrains = 50;
        totalBrainsEver = 0;
        totalBrainsThisRound = 50;
    }

    public void LoadCandy(double _amt)
    {
        totalCandy = _amt;

        totalCandyLabel.text = CurrencyToString(totalCandy);
    }

    public void RemoveCandy(double _amt)
    {
        LoadCandy(totalCandy - _amt);
    }

    public void AddSingleCandy()
    {
        LoadCandy(totalCandy + 1);
    }

    private void Update()
    {
        //Runs the coroutine to work out the currnecy per sec. 
        if (!isRunningCoroutine)
        {
            isRunningCoroutine = true;
            StartCoroutine(WorkOutCurrencyPerSec());
        }
    }
    #endregion

    #region CurrencyPerSec
    private IEnumerator WorkOutCurrencyPerSec()
    {
        
        tapsCurrencyBeforeWait = totalEverFromTaps;
        yield return new WaitForSeconds(1f);
        // The rate is the tap income over the last second plus the per-second output of all
        // levels, so a burst of taps shows up only for the one second it fell in.
        perSecondValue = (totalEverFromTaps - tapsCurrencyBeforeWait) + Singleton<GameController>.Instance.GetPerSecOfAllLevels();

        // Brains can go below zero when a subtraction through AddCurrency overshoots, and this
        // clamps them back to zero at most a second later.
        if(totalBrains < 0)
        {
            totalBrains = 0;
        }

        // Each scene adds the per-second tiers of the other four scenes and leaves out one tier,
        // so for the "Zombies" scene tier 1 is the one left out.
        if (Singleton<GameController>.Instance.GetOpenedSceneName() == "Zombies")
        {
            perSecondValue += Singleton<GameController>.Instance.perSecTier2;
            perSecondValue += Singleton<GameController>.Instance.perSecTier3;
            perSecondValue += Singleton<GameController>.Instance.perSecTier4;
            perSecondValue += Singleton<GameController>.Instance.perSecTier5;
        }
        else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesIcePeaks")
        {
            perSecondValue += Singleton<GameController>.Instance.perSecTier1;
            perSecondValue += Singleton<GameController>.Instance.perSecTier2;
            perSecondValue += Singleton<GameController>.Instance.perSecTier4;
            perSecondValue += Singleton<GameController>.Instance.perSecTier5;
        }
        else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesTestScene")
        {
            perSecondValue += Singleton<GameController>.Instance.perSecTier1;
            perSecondValue += Singleton<GameController>.Instance.perSecTier3;
            perSecondValue += Singleton<GameController>.Instance.perSecTier4;
            perSecondValue += Singleton<GameController>.Instance.perSecTier5;
        }
        else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesForest")
        {
            perSecondValue += Singleton<GameController>.Instance.perSecTier1;
            perSecondValue += Singleton<GameController>.Instance.perSecTier2;
            perSecondValue += Singleton<GameController>.Instance.perSecTier3;
            perSecondValue += Singleton<GameController>.Instance.perSecTier5;
        }
        else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesMoon")
        {
            perSecondValue += Singleton<GameController>.Instance.perSecTier1;
            perSecondValue += Singleton<GameController>.Instance.perSecTier2;
            perSecondValue += Singleton<GameController>.Instance.perSecTier3;
            perSecondValue += Singleton<GameController>.Instance.perSecTier4;
        }


        //Work out the amount of currency gained per second, but run it in a coroutine. 


        currencyPerSecLabel.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().
            GetFormattedString("AvPerSec",PerSecCurrencyToString(perSecondValue));

        //Once done, make it so the coroutine is not being run. Adding the timing means that the amount added to the currency is at a nice constant, rather if the player taps lots to add more at once. 
        isRunningCoroutine = false;
    }

    //This loads the currency when the player presses continue after the loading screen. 
    public void LoadCurrency(double amtOfBrains, double amtOfBrainsEver, double amtOfBThisRound, double amtOfSkulls, double resetAmt)
    {
        totalBrains = amtOfBrains;
        totalBrainsEver = amtOfBrainsEver;
        totalBrainsThisRound = amtOfBThisRound;
        totalSkulls = amtOfSkulls;
        resetAmount = resetAmt;
    }

    #endregion

    #region RESET STUFF
    //START RESET STUFF

    public double WorkOutResetReward()
    {
        double amountOfMultipliersToGrant;

        // For example, 2e10 brains times 1e-9 gives 20, which is above 10, so 10 is kept and the
        // other 10 is scaled by 0.75, returning 17.5.
        amountOfMultipliersToGrant = totalBrainsThisRound * resetMultiplier;
    
        double freeThingy = 0;

        // Each test is made against the already scaled remainder, not the raw amount, so reaching
        // a later band needs far more brains than its threshold suggests.
        if(amountOfMultipliersToGrant > 10)
        {
            freeThingy += 10;
            amountOfMultipliersToGrant -= 10;
            amountOfMultipliersToGrant *= 0.75f;
        }

        if (amountOfMultipliersToGrant > 40)
        {
            freeThingy += 40;
            amountOfMultipliersToGrant -= 40;
            amountOfMultipliersToGrant *= 0.5f;
        }

        if (amountOfMultipliersToGrant > 50)
        {
            freeThingy += 50;
            amountOfMultipliersToGrant -= 50;
            amountOfMultipliersToGrant *= 0.25f;
        }

        if (amountOfMultipliersToGrant > 100)
        {
            freeThingy += 100;
            amountOfMultipliersToGrant -= 100;
            amountOfMultipliersToGrant *= 0.05f;
        }

        if (amountOfMultipliersToGrant > 200)
        {
            freeThingy += 200;
            amountOfMultipliersToGrant -= 200;
            amountOfMultipliersToGrant *= 0.5f;
        }

        if (amountOfMultipliersToGrant > 200)
        {
            freeThingy += 200;
            amountOfMultipliersToGrant -= 200;
            amountOfMultipliersToGrant *= 0.25f;
        }

        if (amountOfMultipliersToGrant > 400)
        {
            freeThingy += 400;
            amountOfMultipliersToGrant -= 400;
            amountOfMultipliersToGrant *= 0.25f;
        }

        if (amountOfMultipliersToGrant > 500)
        {
            freeThingy += 500;
            amountOfMultipliersToGrant -= 500;
            amountOfMultipliersToGrant *= 0.001f;
        }

        if (amountOfMultipliersToGrant > 1000)
        {
            freeThingy += 1000;
            amountOfMultipliersToGrant -= 1000;
            amountOfMultipliersToGrant *= 0.01f;
        }


        if (amountOfMultipliersToGrant > 5000)
        {
            freeThingy += 5000;
            amountOfMultipliersToGrant -= 5000;
            amountOfMultipliersToGrant *= 0.1f;
        }

        if (amountOfMultipliersToGrant > 10000)
        {
            freeThingy += 10000;
            amountOfMultipliersToGrant -= 10000;
            amountOfMultipliersToGrant *= 0.05f;
        }

        if (amountOfMultipliersToGrant > 15000)
        {
            freeThingy += 15000;
            amountOfMultipliersToGrant -= 15000;
            amountOfMultipliersToGrant *= 0.05f;
        }

        if (amountOfMultipliersToGrant > 30000)
        {
            freeThingy += 30000;
            amountOfMultipliersToGrant -= 30000;
            amountOfMultipliersToGrant *= 0.05f;
        }

        if (amountOfMultipliersToGrant > 100000)
        {
            freeThingy += 100000;
            amountOfMultipliersToGrant -= 100000;
            amountOfMultipliersToGrant *= 0.05f;
        }

        if (amountOfMultipliersToGrant > 500000)
        {
            freeThingy += 500000;
            amountOfMultipliersToGrant -= 500000;
            amountOfMultipliersToGrant *= 0.05f;
        }

        if (amountOfMultipliersToGrant > 1000000)
        {
            freeThingy += 1000000;
            amountOfMultipliersToGrant -= 1000000;
            amountOfMultipliersToGrant *= 0.4f;
        }

        // Past the last fixed band the loop keeps halving the remainder per million, so it always
        // ends, even for very large totals.
        while(amountOfMultipliersToGrant > 1000000)
        {
            freeThingy += 1000000;
            amountOfMultipliersToGrant -= 1000000;
            amountOfMultipliersToGrant *= 0.5f;
        }

        return amountOfMultipliersToGrant += freeThingy;
    }

    /// <summary>
    /// The reward is worked out from totalBrainsThisRound before that value is reset, so the reward
    /// must be taken before the brains are restored.
    /// </summary>
    public void PrestigeCurrency()
    {
        resetAmount += WorkOutResetReward();

        timesGameReset++;

        //Reset the amount of brains down to their starting point. 
        totalBrains = 50;
        totalBrainsThisRound = 50;

    }

    //END RESET STUFF


    #endregion

    #region ADD AND GET STUFF

    //Function to add to the currency that can jump through the different kinds of currency, but then spawn in the currency gained visually. 


    public void AddCurrency(double amtToAdd, CurrencyType type, bool visually = true)
    {
        // A zero amount leaves everything alone, with no achievement update, no floating reward
        // and no change to the totals.
        if (amtToAdd != 0)
        {
            switch (type)
            {

                case CurrencyType.Brains:
                    totalBrains += amtToAdd;
                    // Progress counts the brains gained, so spending them leaves it as it is.
                    if (amtToAdd > 0)
                    {
                        Singleton<GameController>.Instance.achievementController.IncrementAchievementProgress("HarvestBrains", amtToAdd);
                    }

                    // The service is asked about the achievement only while saving to it is on,
                    // and no further progress is sent once it reports 100.
                    if (!Singleton<GameController>.Instance.saveLoadDC.turnOffGPSaving)
                    {
                        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.GetAchievementProgress("CgkIlu7oko8ZEAIQAQ") != 100)
                        {
                            if (totalBrainsEver > 10000)
                            {
                                Singleton<GameController>.Instance.achievementController.IncrementAchievement(UltimateMobileSettings.Instance.GetAchievementById("CgkIlu7oko8ZEAIQAQ"), 100);
                            }
                        }
                    }

                    break;

                case CurrencyType.Toxins:
                    totalToxins += amtToAdd;
                    break;

                case CurrencyType.Skulls:
                    totalSkulls += amtToAdd;
                    break;

                default:
                    break;

            }

            if (visually)
            {
                // Negative amounts are taken off the total but never shown as a floating reward.
                if (amtToAdd > 0)
                {
                    SpawnReward(amtToAdd, type);
                }
            }

            if (type == CurrencyType.Brains)
            {
                // Only gains count towards the ever and this-round totals, so spending never
                // lowers the prestige base.
                if (amtToAdd > 0)
                {
                    totalBrainsEver += amtToAdd;
                    totalBrainsThisRound += amtToAdd;
                }

            }
        }
    }

    public void AddTapCurrency(double amtToAdd, CurrencyType type, bool visually = true)
    {
        // Taps are also added to a separate running total so the per-second coroutine can measure
        // the tap income over each second.
        totalEverFromTaps += amtToAdd;

        AddCurrency(amtToAdd, type, visually);
    }

    public double GetCurrency(CurrencyType type)
    {
        switch (type)
        {

            case CurrencyType.Brains:
                return totalBrains;

            case CurrencyType.Toxins:
                return totalToxins;

            case CurrencyType.Skulls:
                return totalSkulls;

            default:
                return 0;
        }
    }

    public double GetTotalTapResetMultiplier()
    {
        return resetAmount;
    }

    public void SetTimeReset(int oohlala)
    {
        timesGameReset = oohlala;
    }

    public int GetTimesGameReset()
    {
        return timesGameReset;
    }

    public double GetTotalResetMultiplier()
    {
        return resetAmount;
    }

    public bool HasResetAmountChanged()
    {
        return hasResetAmountChanged;
    }

    public void SetHasResetAmountChanged(bool which)
    {
        hasResetAmountChanged = which;
    }
    public void RemoveResetMultiplierAmount(double amtToRemove)
    {
        resetAmount -= amtToRemove;

        if(resetAmount < 0)
        {
            resetAmount = 0;
        }
    }

    /// <summary>
    /// Every point of reset amount adds one percent, so 250 points gives 3.5, and the result is
    /// never below 1.
    /// </summary>
    public double GetTotalResetMultiplierToApply()
    {
        double returnAmount = resetAmount;

        returnAmount *= 0.01;
        returnAmount++;

        if (returnAmount < 1)
        {
            returnAmount = 1;
        }
        return returnAmount;
    }

    public double GetTotalBrainsEver()
    {
        return totalBrainsEver;
    }

    public double GetTotalBrainsThisRound()
    {
        return totalBrainsThisRound;
    }
    #endregion

    #region Number Conversion
    //Large number system and method. Should work without any need to worry about reaching the max.
    public static string CurrencyToString(double valueToConvert)
    {
        int sIndex = 0;
        double sValue = valueToConvert;
        while (sValue >= 1000)
        {
            sValue /= 1000;
            sIndex++;
            // Values past the last suffix are shown in exponent form, as 1.00e+138, so the suffix
            // lookup cannot go out of range.
            if (sIndex >= suffix.Length)
            {
                return valueToConvert.ToString("e2");
            }
        }
        string valString = string.Empty;

        if (sIndex == 0)
        {
            valString = sValue.ToString("0");
        }
        else
        {
            valString = sValue.ToString("0.###");
        }


        // Cuts the text to four characters, so "12.345" becomes "12.3", and a trailing point left
        // by the cut is removed, so "123.4" becomes "123".
        if (valString.Contains("."))
        {
            if (valString.Length > 4)
            {
                valString = valString.Remove(valString.Length - (valString.Length - 4));
            }

            if (valString[valString.Length - 1] == ".".ToCharArray()[0])
            {
                valString = valString.Replace(".", string.Empty);
            }
        }

        return valString + suffix[sIndex];
    }

    /// <summary>
    /// Gives the same result as CurrencyToString for any input, so a change in one has to be made
    /// in the other as well.
    /// </summary>
    public static string PerSecCurrencyToString(double valueToConvert)
    {
        int sIndex = 0;
        double sValue = valueToConvert;
        while (sValue >= 1000)
        {
            sValue /= 1000;
            sIndex++;
            if (sIndex >= suffix.Length)
            {
                return valueToConvert.ToString("e2");
            }
        }
        string valString = string.Empty;

        if (sIndex == 0)
        {
            valString = sValue.ToString("0");
        }
        else
        {
            valString = sValue.ToString("0.###");
        }


        if (valString.Contains("."))
        {
            if (valString.Length > 4)
            {
                valString = valString.Remove(valString.Length - (valString.Length - 4));
            }

            if (valString[valString.Length - 1] == ".".ToCharArray()[0])
            {
                valString = valString.Replace(".", string.Empty);
            }
        }

        return valString + suffix[sIndex];
    }
    #endregion

    #region Spawn Reward Gained
    //Not pooled to start with so more would be spawned as the player taps more as needed, then automatically recyled as the player waits or taps less. 
    private void SpawnReward(double amtToAdd, CurrencyType type)
    {
        bool foundOne = false;
        foreach (GameObject go in rewardObjectPool)
        {
            if (!go.activeSelf)
            {
                go.SetActive(true);
                foundOne = true;
                go.GetComponent<RewardGained>().Setup(type, amtToAdd, false);
                break;
            }
            
        }

        if (!foundOne)
        {
            GameObject go1 = Instantiate(rewardObject, rewardObjectParentTransform, false);

            //Get the reward gained script and set the proper parameters.
         
            go1.GetComponent<RewardGained>().Setup(type, amtToAdd, false);

            go1.SetActive(true);

            rewardObjectPool.Add(go1);
        }

    }
    #endregion
}

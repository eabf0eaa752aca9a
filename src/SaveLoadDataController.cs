/*
 * Keeps the game's progress in PlayerPrefs under string keys and restores it into the other
 * controllers. Save writes every value each time it runs, but only once Load or StartNewGame has
 * reached FinishLoading and set hasLoaded. Load treats a missing "saveTime" key as no saved game,
 * and otherwise reads the values back in an order the controllers depend on. Doubles are stored as
 * round-trip invariant strings, dates as DateTime.ToBinary longs in strings, and bools as 0/1
 * ints. Pod keys are prefixed with the opened scene's name, so each dig site keeps its own pods.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the player's progress in PlayerPrefs and puts it back through each controller's own load
/// methods. Pods are kept per dig site; everything else is shared by all sites.
/// </summary>
public class SaveLoadDataController : MonoBehaviour
{
    /// <summary>
    /// Picked once in StartNewGame as 1 to 4, because Random.Range with ints excludes its maximum
    /// of 5, and saved under "abGroup".
    /// </summary>
    public int aBTestGroup;
    /// <summary>
    /// One flag per calendar day, saved as a string of '1' and '0' characters in the same order.
    /// </summary>
    public bool[] adventCalendarOpened = new bool[31];
    /// <summary>
    /// Snapshots taken in FinishLoading, so they hold the totals as they stood when the game was
    /// loaded or started.
    /// </summary>
    public double brainsAtLoad;
    public double skullsAtLoad;
    public bool hasBoughtStarterPack;
    public bool leavingForAd;
    public bool turnOffGPSaving;

    // Nothing is saved before the saved game has been put back, so an early save can't overwrite it.
    private bool hasLoaded;

    // The sites in tier order, perSecTier1 to perSecTier5.
    public string[] allSites = new string[] { "Zombies", "ZombiesTestScene", "ZombiesIcePeaks", "ZombiesForest", "ZombiesMoon" };

    /// <summary>
    /// Passed to the session end event as the session length.
    /// </summary>
    public double GetTimeSinceOpening()
    {
        // Real seconds since the app started, unaffected by Time.timeScale.
        return Time.realtimeSinceStartup;
    }

    /// <summary>
    /// isPausing also ends the analytics session after the data is written; the tutorial saves with
    /// false, so it sends no session event.
    /// </summary>
    public void Save(bool isPausing)
    {
        if (!hasLoaded)
        {
            return;
        }

        GameController gc = Singleton<GameController>.Instance;
        CurrencyController cc = gc.currencyController;

        SaveDouble("brains", cc.GetCurrency(CurrencyController.CurrencyType.Brains));
        SaveDouble("brainsEver", cc.GetTotalBrainsEver());
        SaveDouble("brainsThisRound", cc.GetTotalBrainsThisRound());
        SaveDouble("skulls", cc.GetCurrency(CurrencyController.CurrencyType.Skulls));
        SaveDouble("resetAmount", cc.GetTotalResetMultiplier());
        SaveDouble("candy", cc.totalCandy);
        PlayerPrefs.SetInt("timesReset", cc.GetTimesGameReset());

        // Pod keys look like "ZombiesForest_pod3", so saving in one scene leaves the other sites'
        // pods untouched.
        string site = gc.GetOpenedSceneName();
        for (int i = 0; i < gc.allLevelControllers.Length; i++)
        {
            PlayerPrefs.SetInt(site + "_pod" + i, gc.allLevelControllers[i].GetPodLevel());
            SaveBool(site + "_hat" + i, gc.allLevelControllers[i].hasXMasHat);
            SaveBool(site + "_beard" + i, gc.allLevelControllers[i].hasXMasBeard);
            SaveDouble(site + "_skins" + i, gc.allLevelControllers[i].zombieSkinsBonus);
        }

        SaveBool("ownsTier2", gc.ownsTier2);
        SaveBool("ownsTier3", gc.ownsTier3);
        SaveBool("ownsTier4", gc.ownsTier4);
        SaveBool("ownsTier5", gc.ownsTier5);
        SaveDouble("perSecTier1", gc.perSecTier1);
        SaveDouble("perSecTier2", gc.perSecTier2);
        SaveDouble("perSecTier3", gc.perSecTier3);
        SaveDouble("perSecTier4", gc.perSecTier4);
        SaveDouble("perSecTier5", gc.perSecTier5);

        PlayerPrefs.SetInt("researchLevel", gc.researchController.currentResearchLevel);
        foreach (ResearchItem item in gc.researchController.allResearchItems)
        {
            PlayerPrefs.SetInt("research_" + item.ID, item.Level);
        }

        SaveDate("chestTimer", gc.tapController.chestTimer);
        for (int i = 0; i < gc.chestController.chestSlots.Length; i++)
        {
            ChestSlot slot = gc.chestController.chestSlots[i];
            // A slot counts as taken only if it has a chest attached. For an empty slot only the
            // "chest" flag is rewritten, and Load then ignores any older rarity, state and time
            // keys.
            bool taken = slot.GetSlotState() == ChestSlot.SlotState.Taken && slot.associatedChestBase != null;
            SaveBool("chest" + i, taken);
            if (taken)
            {
                PlayerPrefs.SetInt("chestRarity" + i, (int)slot.associatedChestBase.chestRarity);
                PlayerPrefs.SetInt("chestState" + i, (int)slot.associatedChestBase.chestState);
                SaveDate("chestTime" + i, slot.associatedChestBase.GetRawDateTime());
            }
        }

        SaveDate("dailyNext", gc.eggDataController.nextDailyRewardDateTime);
        SaveDate("dailyEnd", gc.eggDataController.nextDailyRewardDateTimeFinishes);
        PlayerPrefs.SetInt("dailyDay", gc.eggDataController.dailyRewardCurrentDay);
        SaveDate("eggTimer", gc.eggDataController.eggTimer);

        PlayerPrefs.SetInt("tutorialState", (int)gc.tutorialController.tutorialState);
        PlayerPrefs.SetInt("notificationStatus", gc.notificationStatus);
        SaveDouble("returnSinceAway", gc.returnSinceAwayAmount);
        SaveDate("wolvesTimer", gc.adController.wolvesTimer);
        // An empty boost list is saved as "", which Load splits into one empty entry and skips.
        PlayerPrefs.SetString("boosts", string.Join(",", gc.boostsController.ownedBoosts));

        foreach (SingleAchievementData achievement in gc.achievementController.allAchievements)
        {
            SaveDouble("achProgress_" + achievement.iD, achievement.currentProgress);
            PlayerPrefs.SetInt("achLevel_" + achievement.iD, achievement.currentLevel);
        }

        string advent = string.Empty;
        foreach (bool opened in adventCalendarOpened)
        {
            // With 31 days this builds a 31-character string, such as "1100…0" when the first two
            // days are open.
            advent += opened ? "1" : "0";
        }
        PlayerPrefs.SetString("advent", advent);

        SaveBool("starterPack", hasBoughtStarterPack);
        PlayerPrefs.SetInt("abGroup", aBTestGroup);
        // Also the key Load checks to tell a saved game from none, and the start point for the
        // time-away reward.
        SaveDate("saveTime", UnbiasedTime.Instance.Now());
        gc.soundManager.SaveSoundState();

        if (isPausing)
        {
            gc.analyticsCont.SessionEndEvent(GetTimeSinceOpening());
        }
    }

    /// <summary>
    /// Puts the saved game back, or starts a new one when nothing is saved. Called by GameController
    /// once every controller's Start has run.
    /// </summary>
    public void Load()
    {
        GameController gc = Singleton<GameController>.Instance;

        if (!PlayerPrefs.HasKey("saveTime"))
        {
            StartNewGame(gc);
            return;
        }

        // Keys that were never written read as 0 through LoadDouble's default.
        gc.currencyController.LoadCurrency(LoadDouble("brains"), LoadDouble("brainsEver"), LoadDouble("brainsThisRound"), LoadDouble("skulls"), LoadDouble("resetAmount"));
        gc.currencyController.SetTimeReset(PlayerPrefs.GetInt("timesReset"));
        gc.currencyController.LoadCandy(LoadDouble("candy"));

        gc.ownsTier2 = LoadBool("ownsTier2");
        gc.ownsTier3 = LoadBool("ownsTier3");
        gc.ownsTier4 = LoadBool("ownsTier4");
        gc.ownsTier5 = LoadBool("ownsTier5");
        gc.perSecTier1 = LoadDouble("perSecTier1");
        gc.perSecTier2 = LoadDouble("perSecTier2");
        gc.perSecTier3 = LoadDouble("perSecTier3");
        gc.perSecTier4 = LoadDouble("perSecTier4");
        gc.perSecTier5 = LoadDouble("perSecTier5");

        // The tree level comes first: SetLevel compares each level with it.
        gc.researchController.currentResearchLevel = PlayerPrefs.GetInt("researchLevel");
        foreach (ResearchItem item in gc.researchController.allResearchItems)
        {
            item.SetLevel(PlayerPrefs.GetInt("research_" + item.ID));
        }

        // Boosts come before the pods, which work out their per-second amounts with them.
        foreach (string boost in PlayerPrefs.GetString("boosts").Split(','))
        {
            if (boost != string.Empty)
            {
                gc.boostsController.GrantBoost(boost);
            }
        }

        string site = gc.GetOpenedSceneName();
        for (int i = 0; i < gc.allLevelControllers.Length; i++)
        {
            gc.allLevelControllers[i].hasXMasHat = LoadBool(site + "_hat" + i);
            gc.allLevelControllers[i].hasXMasBeard = LoadBool(site + "_beard" + i);
            // Defaults to 1, the same as the field's initial value, because the bonus is a
            // multiplier and 0 would cancel the pod's income.
            gc.allLevelControllers[i].zombieSkinsBonus = LoadDouble(site + "_skins" + i, 1);
            // Called after the hat, beard and skins are set, because SetPodLevel recalculates the
            // per-second amount from them.
            gc.allLevelControllers[i].SetPodLevel(PlayerPrefs.GetInt(site + "_pod" + i));
        }
        gc.ShowBuiltAndNextPods();

        // Chests come before the chest timer, which may award one at once if it ran out while away.
        for (int i = 0; i < gc.chestController.chestSlots.Length; i++)
        {
            if (LoadBool("chest" + i))
            {
                // The stored ints are handed on as they are; LoadSlot turns them back into a
                // rarity and a state.
                gc.chestController.LoadSlot(i, PlayerPrefs.GetInt("chestRarity" + i), PlayerPrefs.GetInt("chestState" + i), LoadDate("chestTime" + i));
            }
        }
        gc.tapController.LoadChestTimer(LoadDate("chestTimer"));

        gc.eggDataController.SetUpTimersFromLoad(LoadDate("dailyNext"), LoadDate("dailyEnd"), PlayerPrefs.GetInt("dailyDay"));
        gc.eggDataController.LoadEggTimer(LoadDate("eggTimer"));

        // The stored int is cast back to the enum, so the order of TutorialState members must stay
        // the same for old saves to keep their step.
        gc.tutorialController.tutorialState = (TutorialController.TutorialState)PlayerPrefs.GetInt("tutorialState");
        // The lab starts closed, and it opens only at OpenResearch: a game saved inside it goes
        // back to that step.
        if (gc.tutorialController.tutorialState >= TutorialController.TutorialState.ClickResearch && gc.tutorialController.tutorialState <= TutorialController.TutorialState.CloseResearch)
        {
            gc.tutorialController.tutorialState = TutorialController.TutorialState.OpenResearch;
        }
        gc.notificationStatus = PlayerPrefs.GetInt("notificationStatus");
        gc.returnSinceAwayAmount = LoadDouble("returnSinceAway");
        gc.adController.wolvesTimer = LoadDate("wolvesTimer");

        foreach (SingleAchievementData achievement in gc.achievementController.allAchievements)
        {
            achievement.currentProgress = LoadDouble("achProgress_" + achievement.iD);
            achievement.currentLevel = PlayerPrefs.GetInt("achLevel_" + achievement.iD);
        }

        string advent = PlayerPrefs.GetString("advent");
        // Bounded by both lengths: a shorter stored string leaves the later days as they were, and
        // any extra characters are ignored.
        for (int i = 0; i < advent.Length && i < adventCalendarOpened.Length; i++)
        {
            adventCalendarOpened[i] = advent[i] == '1';
        }

        hasBoughtStarterPack = LoadBool("starterPack");
        if (hasBoughtStarterPack)
        {
            gc.TurnOffStarterPackTimer();
        }
        aBTestGroup = PlayerPrefs.GetInt("abGroup");

        // Sets hasLoaded before the session starts and before any time-away popup, so saves from
        // that point on are written.
        FinishLoading(gc);
        // Measures from the stored "saveTime" of the previous save, which the next Save will
        // replace.
        gc.analyticsCont.SessionStartEvent(GetSecondsSinceSave());

        // A scene switch is not a return to the game, so only a fresh open offers the time away.
        if (Singleton<DontDestroyOnLoadSaveLoad>.Instance.justSwitchingScenes)
        {
            Singleton<DontDestroyOnLoadSaveLoad>.Instance.justSwitchingScenes = false;
        }
        else
        {
            OfferTimeAway();
        }
    }

    private void StartNewGame(GameController gc)
    {
        // Gives an int from 1 to 4.
        aBTestGroup = Random.Range(1, 5);
        gc.eggDataController.SetNextDailyRewardStuff();
        foreach (ResearchItem item in gc.researchController.allResearchItems)
        {
            item.OnFirstLoad();
        }
        gc.tapController.StartChestTimer();
        gc.ShowBuiltAndNextPods();

        FinishLoading(gc);
        // Works only because FinishLoading has just set hasLoaded. It writes "saveTime", so the
        // next launch loads this game instead of starting a new one.
        Save(false);
    }

    private void FinishLoading(GameController gc)
    {
        // Read after the currencies are loaded, or on a new game before any are earned.
        brainsAtLoad = gc.currencyController.GetTotalBrainsEver();
        skullsAtLoad = gc.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls);
        gc.labScreen.UpdateNotificationSymbolAmount();
        hasLoaded = true;
    }

    /// <summary>
    /// Offers the brains the site earned since the last save; nothing for no time or no income. A
    /// popup still showing gives way to the new one, which carries its amount.
    /// </summary>
    public void OfferTimeAway()
    {
        GameController gc = Singleton<GameController>.Instance;
        // For example, 90 seconds away at 20 brains per second offers 1800.
        double amount = GetSecondsSinceSave() * gc.GetPerSecOfAllLevels();

        // Nothing is offered for less than a second away or when no pod earns anything.
        if (GetSecondsSinceSave() >= 1 && amount > 0)
        {
            gc.uIScreenManager.SpawnTimeSinceAwayPopup(amount);
        }
    }

    private double GetSecondsSinceSave()
    {
        // Both times come from UnbiasedTime, so the difference is measured on the same clock.
        return (UnbiasedTime.Instance.Now() - LoadDate("saveTime")).TotalSeconds;
    }

    /// <summary>
    /// After a prestige reset no site keeps its pods.
    /// </summary>
    public void ClearAllSites()
    {
        // Only pod keys are deleted; hats, beards and skins stay. Every site in allSites is
        // cleared using the opened scene's pod count.
        foreach (string site in allSites)
        {
            for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++)
            {
                PlayerPrefs.DeleteKey(site + "_pod" + i);
            }
        }
    }

    private void SaveDouble(string key, double value)
    {
        // "R" gives back the same double when parsed, and the invariant culture keeps the decimal
        // separator from depending on the device locale.
        PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    private double LoadDouble(string key, double defaultValue = 0)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        // Uses the same culture as SaveDouble; any key that exists must hold a number, or
        // double.Parse throws.
        return double.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture);
    }

    private void SaveBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    private bool LoadBool(string key)
    {
        // A key that was never written reads as 0 and therefore as false.
        return PlayerPrefs.GetInt(key) == 1;
    }

    private void SaveDate(string key, System.DateTime value)
    {
        // Stored as a string because PlayerPrefs has no long type; ToBinary keeps the DateTime's
        // Kind along with its ticks.
        PlayerPrefs.SetString(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    private System.DateTime LoadDate(string key)
    {
        // A missing key reads as "0", which becomes a DateTime of zero ticks instead of an error.
        return System.DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key, "0"), CultureInfo.InvariantCulture));
    }
}

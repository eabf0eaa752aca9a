using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the in-game achievements (three levels each, paid in skulls) and passes Google Play
/// achievement progress on to the game service.
/// </summary>
public class AchievementController : MonoBehaviour
{
    public List<SingleAchievementData> allAchievements = new List<SingleAchievementData>();

    [SerializeField] private OptionsScreenController optionsScreen;

    // Level states: 0 not reached, 1 reached and waiting to be collected, 2 collected.
    private const int LevelReached = 1;
    private const int LevelCollected = 2;

    private void Awake()
    {
        allAchievements.Add(NewAchievement("HarvestBrains", 1000, 5, 1000000, 10, 1000000000, 25));
        allAchievements.Add(NewAchievement("TapTapper", 100, 5, 1000, 10, 10000, 25));
        allAchievements.Add(NewAchievement("UnlockTech", 5, 5, 20, 10, 50, 25));
        allAchievements.Add(NewAchievement("ExtractGoop", 500, 5, 50000, 10, 5000000, 25));
    }

    private void Start()
    {
        // Descriptions come from the localisation data, key "ach_" plus the id.
        for (int i = 0; i < allAchievements.Count; i++)
        {
            allAchievements[i].description = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("ach_" + allAchievements[i].iD);
        }
    }

    private SingleAchievementData NewAchievement(string id, double amount1, double reward1, double amount2, double reward2, double amount3, double reward3)
    {
        SingleAchievementData data = new SingleAchievementData();
        data.iD = id;
        data.description = id;
        data.levels.Add(NewLevel(amount1, reward1));
        data.levels.Add(NewLevel(amount2, reward2));
        data.levels.Add(NewLevel(amount3, reward3));
        return data;
    }

    private SingleAchievementLevel NewLevel(double amount, double reward)
    {
        SingleAchievementLevel level = new SingleAchievementLevel();
        level.amount = amount;
        level.rewardAmount = reward;
        return level;
    }

    public SingleAchievementData GetSingleAchievement(string id)
    {
        for (int i = 0; i < allAchievements.Count; i++)
        {
            if (allAchievements[i].iD == id)
            {
                return allAchievements[i];
            }
        }

        return null;
    }

    public void SetAchievementProgress(string id, double amount)
    {
        SingleAchievementData data = GetSingleAchievement(id);
        data.currentProgress = amount;
        CheckForCollectable(data);
    }

    public void IncrementAchievementProgress(string id, double amount)
    {
        SingleAchievementData data = GetSingleAchievement(id);
        data.currentProgress += amount;
        CheckForCollectable(data);
    }

    private void CheckForCollectable(SingleAchievementData data)
    {
        // The options screen's notification is lit once, when a level first becomes collectable.
        if (data.IsNextLevelReached() && data.levels[data.currentLevel].state == 0)
        {
            data.levels[data.currentLevel].state = LevelReached;
            optionsScreen.SetNotificationOnAchievements();
        }
    }

    /// <summary>
    /// Google Play achievements: the service keeps the percentage. Settings hand back null for an
    /// achievement they don't list, which is skipped.
    /// </summary>
    public void IncrementAchievement(UM_Achievement achievement, int percent)
    {
        if (achievement != null)
        {
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement(achievement.Id, percent);
        }
    }

    public void CollectReward(string id)
    {
        SingleAchievementData data = GetSingleAchievement(id);

        if (data.IsNextLevelReached())
        {
            Singleton<GameController>.Instance.currencyController.AddCurrency(data.GetCurrentReward(), CurrencyController.CurrencyType.Skulls, true);
            data.levels[data.currentLevel].state = LevelCollected;
            data.currentLevel++;
            Singleton<GameController>.Instance.analyticsCont.Achieve(id, data.GetNumberUnlocked());
            Singleton<GameController>.Instance.soundManager.PlaySkullsAwarded();
        }
    }
}

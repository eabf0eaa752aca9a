using System.Collections.Generic;

/// <summary>
/// One achievement: progress towards its levels, and which level is collected next.
/// </summary>
public class SingleAchievementData
{
    public string iD;
    public string description;
    public double currentProgress;
    // The next level to collect; equal to levels.Count once every level is collected.
    public int currentLevel;
    public List<SingleAchievementLevel> levels = new List<SingleAchievementLevel>();

    public double GetCurrentReward()
    {
        if (currentLevel >= levels.Count)
        {
            return 0;
        }

        return levels[currentLevel].rewardAmount;
    }

    public double AmountTillNextProgress()
    {
        if (currentLevel >= levels.Count)
        {
            return 0;
        }

        return levels[currentLevel].amount;
    }

    public int GetNumberUnlocked()
    {
        return currentLevel;
    }

    public bool IsNextLevelReached()
    {
        return currentLevel < levels.Count && currentProgress >= levels[currentLevel].amount;
    }
}

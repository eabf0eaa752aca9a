/// <summary>
/// One day of the login reward cycle: what is given and how much (hours, days, skulls, or the
/// chest's rarity).
/// </summary>
public class SingleDailyReward
{
    public RewardType rewardType;
    public int count;

    public enum RewardType
    {
        BrainHours,
        BrainDays,
        Skulls,
        Hulk,
        Chest,
        Party,
        Wolves
    }
}

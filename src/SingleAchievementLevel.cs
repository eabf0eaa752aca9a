/*
 * One achievement level: a state plus target and reward amounts, defaulting to 100 and 10.
 */
using UnityEngine;

public class SingleAchievementLevel
{
	public int state;
	public double amount = 100;
	public double rewardAmount = 10;

	public SingleAchievementLevel()
	{
	}
}

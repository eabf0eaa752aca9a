/*
 * Holds the tuning numbers for one zombie type and turns them into gameplay values: move speed,
 * spawn count, brains and toxin rewards, random super and fall rolls, exponential upgrade costs
 * and brains per second. The fuller reward methods read extra multipliers from controllers on the
 * GameController singleton. The bonus multiplier and the progress helpers all use one milestone
 * table: 10, 25, 50, 100, 250, 500 and then each further 1000 levels.
 */
using UnityEngine;

public class Data_Zombie
{
    public string zombieID;
    public string prefabName;

    public float moveSpeed;
    public float moveSpeedMultiplier;
    public bool applyMoveSpeedMultiplier;
    public float spawnTime;
    public float spawnTimeMultiplier;
    public int spawnIncreaseThreshold; //Spawn another one every X levels
    private int numberToSpawn; //Math.Floor(podLevel / spawnIncreaseThreshold)

    public double baseBrainsRate;
    public double baseBrainsMultiplier;
    public double baseToxinRate;
    public double baseToxinMultiplier;
    public float chanceOfSuper;
    public float chanceOfFalling;

    public double basePodUpgradeCost;
    public double basePodUpgradeMultiplier;
    public double baseZombieUpgradeCost;
    public double baseZombieUpgradeMultiplier;

    public float GetMoveSpeed()
    {
        if (applyMoveSpeedMultiplier)
        {
            return moveSpeed * moveSpeedMultiplier;
        }
        else
        {
            return moveSpeed;
        }
    }

    public float GetSpawnTime(int podLevel)
    {   
        return spawnTime;
    }

    /// <summary>
    /// Adds one spawn per full threshold of levels and never returns fewer than one. Level 7 with
    /// threshold 3 floors 2.33 to 2. Level 2 floors to 0 and is raised to 1.
    /// </summary>
    public int GetNumberToSpawn(int podLevel)
    {
        numberToSpawn = Mathf.FloorToInt((float)podLevel / (float)spawnIncreaseThreshold);

        if (numberToSpawn < 1)
        {
            numberToSpawn = 1;
        }

        return numberToSpawn;
    }

    /// <summary>
    /// Linear in pod level, then scaled by the milestone multiplier. Rate 2 and multiplier 1.5 at
    /// level 10 give 2 × 15 × 2 = 60.
    /// </summary>
    public double GetBrainsReward(int podLevel)
    {
        return (baseBrainsRate * (podLevel * baseBrainsMultiplier)) * GetMilestoneBonusBrainsAmount(podLevel);
    }

    /// <summary>
    /// Starts from the same base as GetBrainsReward and multiplies in every active bonus, so any
    /// single zero factor, such as a zombieSkinsBonus of 0, zeroes the whole reward.
    /// </summary>
    public double GetBrainsRewardWithMultipliers(int podLevel, int depthLevel, double zombieSkinsBonus, bool hasXmasHat = false, bool hasXmasBeard = false)
    {
        double adModeMultiplier = 1.0;
        double xmassHat = 1.0;
        double xmassBeard = 1.0;

		// Month runs from 1 to 12, so hat and beard apply only in December, and each doubles the
		// reward.
		if (System.DateTime.Now.Month > 11)
		{
			if (hasXmasHat)
			{
				xmassHat = 2;
			}

			if (hasXmasBeard)
			{
				xmassBeard = 2;
			}
		}

        if (Singleton<GameController>.Instance.adController.isAdModeActive)
        {
            adModeMultiplier = 2;
        }

        return baseBrainsRate * (podLevel * baseBrainsMultiplier * GetMilestoneBonusBrainsAmount(podLevel) * Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplierToApply() * Singleton<GameController>.Instance.boostsController.totalMultiplier * Singleton<GameController>.Instance.researchController.GetZombieTierBonus(depthLevel) * zombieSkinsBonus * adModeMultiplier * xmassHat) * xmassBeard;
    }

    public double GetToxinsReward(int zombieLevel)
    {
        return baseToxinRate * (zombieLevel * baseToxinMultiplier);
    }

    /// <summary>
    /// In bonus mode every zombie is super. Otherwise supers need the lightning research, and the
    /// chance is the sum of the base chance, the caller's bonus and the research ease.
    /// </summary>
    public bool ShouldBeSuper(float superMultiplier)
    {
        if (Singleton<GameController>.Instance.bonusModeActive)
        {
            return true;
        }
        else
        {
            if (!Singleton<GameController>.Instance.researchController.isLightningActive)
            {
                return false;
            }

            // Unity's float Random.Range includes both ends. A sum of 0.2 passes about one roll in
            // five, and a sum above 1 always passes.
            float randomishValue = Random.Range(0.00f, 1.00f); //Throw to see if it should be s super!
            return randomishValue < chanceOfSuper + superMultiplier + Singleton<GameController>.Instance.researchController.lightningEase;
        }
    }

    /// <summary>
    /// Once fallReduction reaches chanceOfFalling, the threshold is 0 or less and no roll can pass.
    /// </summary>
    public bool ShouldFall(float fallReduction)
    {
        return Random.Range(0.00f, 1.00f) < chanceOfFalling - fallReduction;
    }

    /// <summary>
    /// With base 10 and multiplier 1.15, level 2 costs 10 × 1.3225 = 13.225. Level 0 costs the
    /// base.
    /// </summary>
    public double GetCostToUpgradePod(double podLevel) //Gets cost to upgrade from previous stage
    {
        return basePodUpgradeCost * System.Math.Pow(basePodUpgradeMultiplier, podLevel);
    }

    public double GetCostToUpgradeZombie(double zombieLevel)
    {
        return baseZombieUpgradeCost * System.Math.Pow(baseZombieUpgradeMultiplier, zombieLevel);
    }

    public double GetPerSecondAmount(int podLevel, double zombieLevel, int depthLevel, double totalZombieSkinBonus, bool xMasHat = false, bool xMasBeard = false)
    {
        if (podLevel == 0)
        {
            return 0;
        }
        // Spawns per second, the spawn time inverted: spawn 0.5 and reward 10 give 20.
        float delayinSpawnerPerSec = 1 / GetSpawnTime(podLevel); //THis will be 1 for every .5 seconds if the spawn time is .5

        return GetBrainsRewardWithMultipliers(podLevel, depthLevel, totalZombieSkinBonus, xMasHat, xMasBeard) * delayinSpawnerPerSec;
    }

    /// <summary>
    /// Starts at 1, becomes 2 at level 10, and doubles again at 25, 50, 100, 250 and 500, so level
    /// 500 gives 64.
    /// </summary>
    public double GetMilestoneBonusBrainsAmount(int podLevel)
    {
        int levelsLeft = 0;
        double multiplier = 1;

        if(podLevel >= 10)
        {
            multiplier++;
        }

        if (podLevel >= 25)
        {
            multiplier *= 2;
        }
        if (podLevel >= 50)
        {
            multiplier *= 2;
        }
        if (podLevel >= 100)
        {
            multiplier *= 2;
        }
        if (podLevel >= 250)
        {
            multiplier *= 2;
        }
        if (podLevel >= 500)
        {
            multiplier *= 2;
        }
        // Each whole 1000 levels doubles the multiplier once more. Level 1000 gives 128, and level
        // 2500 loops twice to give 256.
        if (podLevel >= 1000)
        {
            levelsLeft = podLevel;
            while (levelsLeft >= 1000)
            {
                levelsLeft -= 1000;
                multiplier *= 2;
            }
        }

        return multiplier;
    }

    /// <summary>
    /// Gives the fraction of the way from the previous milestone to the next. Level 30 gives 5 / 24
    /// ≈ 0.21. Next milestones sit one level below each threshold, so level 24 already gives 14 /
    /// 14 = 1.
    /// </summary>
    public float GetMilestoneProgress(int podLevel)
    {
        if(podLevel < 10)
        {
            return (float)podLevel / (float)GetNextMilestoneLevel(podLevel);
        }
        else
        {
            float prevMilestone = GetPreviousMilestoneLevel(podLevel);
            return (podLevel - prevMilestone) / (GetNextMilestoneLevel(podLevel) - prevMilestone);
        }
    }

    public int GetLevelsToNextMilestone(int podLevel)
    {
        return GetNextMilestoneLevel(podLevel) - podLevel;
    }

    /// <summary>
    /// GetMilestoneProgress calls this only from level 10 up, so the fallback of 10 covers levels
    /// 10 to 24. From 1000 up it rounds down to the thousand, so 2500 gives 2000.
    /// </summary>
    int GetPreviousMilestoneLevel(int podLevel)
    {
        if(podLevel >= 1000)
        {
            return Mathf.FloorToInt(podLevel / 1000f) * 1000;
        }
        else if (podLevel >= 500)
        {
            return 500;
        }
        else if (podLevel >= 250)
        {
            return 250;
        }
        else if (podLevel >= 100)
        {
            return 100;
        }
        else if (podLevel >= 50)
        {
            return 50;
        }
        else if (podLevel >= 25)
        {
            return 25;
        }
        else
        {
            return 10;
        }
    }

    /// <summary>
    /// Returns one level below each threshold: 9, 24, 49 and so on. Level 1000 is special-cased to
    /// 1999.
    /// </summary>
    int GetNextMilestoneLevel(int podLevel)
    {
        if (podLevel < 10)
        {
            return 9;
        }
        else if (podLevel < 25)
        {
            return 24;
        }
        else if(podLevel < 50)
        {
            return 49;
        }
        else if (podLevel < 100)
        {
            return 99;
        }else if (podLevel < 250)
        {
            return 249;
        }
        else if (podLevel < 500)
        {
            return 499;
        }else if (podLevel == 1000)
        {
            return 1999;
        }
        // Rounds up to the thousand and steps back one, so 700 gives 999 and 1500 gives 1999.
        int nextMilestone = Mathf.CeilToInt(podLevel / 1000f);
        nextMilestone = nextMilestone * 1000;
        
        nextMilestone -= 1;

        // At an exact thousand such as 2000, rounding gives 1999, which is already behind the
        // level, so the result becomes 2000 + 999 = 2999.
        if (nextMilestone < podLevel)
        {
            return podLevel + 999;
        }

        else
        {
            return nextMilestone;
        }
}
}

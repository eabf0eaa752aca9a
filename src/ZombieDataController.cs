using UnityEngine;

/// <summary>
/// Tuning data for the ten pods of a dig site, one Data_Zombie per pod, set in code.
/// </summary>
public class ZombieDataController : MonoBehaviour
{
    public Data_Zombie[] allZombies;

    private string[] zombieNames = new string[] { "Shambler", "Crawler", "Runner", "Digger", "Bloater", "Miner", "Brute", "Screamer", "Goliath", "Overlord" };

    private void Awake()
    {
        allZombies = new Data_Zombie[zombieNames.Length];

        // Each pod costs ten times the one before and earns five times as much, so later pods pay
        // back more slowly but raise the income the most.
        for (int i = 0; i < allZombies.Length; i++)
        {
            allZombies[i] = new Data_Zombie();
            allZombies[i].zombieID = zombieNames[i];
            allZombies[i].prefabName = "Zombie_" + zombieNames[i];
            allZombies[i].moveSpeed = 100;
            allZombies[i].moveSpeedMultiplier = 1;
            allZombies[i].spawnTime = 1;
            allZombies[i].spawnTimeMultiplier = 1;
            allZombies[i].spawnIncreaseThreshold = 25;
            allZombies[i].baseBrainsRate = System.Math.Pow(5, i);
            allZombies[i].baseBrainsMultiplier = 1;
            allZombies[i].baseToxinRate = 0;
            allZombies[i].baseToxinMultiplier = 1;
            allZombies[i].chanceOfSuper = 0.05f;
            allZombies[i].chanceOfFalling = 0.02f;
            allZombies[i].basePodUpgradeCost = 50 * System.Math.Pow(10, i);
            allZombies[i].basePodUpgradeMultiplier = 1.07;
            allZombies[i].baseZombieUpgradeCost = 100 * System.Math.Pow(10, i);
            allZombies[i].baseZombieUpgradeMultiplier = 1.15;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pod of a dig site: its level, the zombies it sends out each spawn time and the brains they
/// bring, and its upgrade row.
/// </summary>
public class SingleLevelController : MonoBehaviour
{
    // Which pod this is, 0 to 9; also the research tier and the index into the zombie data.
    public int depthLevel;

    public bool hasXMasHat;
    public bool hasXMasBeard;

    // Raised by chest rewards of this pod's skins; multiplied into every reward.
    public double zombieSkinsBonus = 1;

    [SerializeField] private UI_ZombieLevelController uiLevelController;
    [SerializeField] private Text podLevelLabel;
    [SerializeField] private Text perSecLabel;
    [SerializeField] private GameObject builtPodObject;
    [SerializeField] private GameObject unbuiltPodObject;
    [SerializeField] private GameObject explosionReward;
    [SerializeField] private Transform rewardParent;
    [SerializeField] private ZombieBodyPartHolder bodyPartHolder;
    [SerializeField] private ZombieSkinHolderLoader skinLoader;

    private int podLevel;
    private double zombieLevel = 1;
    private double levelUpCost;
    private double brainsPerSec;
    private float spawnTimer;

    private Data_Zombie GetData()
    {
        return Singleton<GameController>.Instance.zombieDataController.allZombies[depthLevel];
    }

    public int GetPodLevel()
    {
        return podLevel;
    }

    public double GetBrainsPerSec()
    {
        return brainsPerSec;
    }

    public double GetPodLevelUpCost()
    {
        return levelUpCost;
    }

    /// <summary>
    /// The cost of the next currentLevelUpTimes levels together.
    /// </summary>
    public void SetLevelUpCost()
    {
        levelUpCost = 0;

        for (int i = 0; i < Singleton<GameController>.Instance.currentLevelUpTimes; i++)
        {
            levelUpCost += GetData().GetCostToUpgradePod(podLevel + i);
        }
    }

    /// <summary>
    /// Adds currentLevelUpTimes levels; the cost has already been paid by the caller.
    /// </summary>
    public void LevelUpPod()
    {
        double bonusBefore = GetData().GetMilestoneBonusBrainsAmount(podLevel);

        SetPodLevel(podLevel + Singleton<GameController>.Instance.currentLevelUpTimes);

        if (GetData().GetMilestoneBonusBrainsAmount(podLevel) > bonusBefore)
        {
            Singleton<GameController>.Instance.soundManager.PlayMilestoneLevelSound();
            uiLevelController.PlayScaleTween();
        }
        else
        {
            Singleton<GameController>.Instance.soundManager.PlayPodLevelSound();
            uiLevelController.PlayScaleTween(true);
        }
    }

    /// <summary>
    /// Used by loading and by the prestige reset, which sets every pod back to 0.
    /// </summary>
    public void SetPodLevel(int level)
    {
        podLevel = level;
        builtPodObject.SetActive(podLevel > 0);
        unbuiltPodObject.SetActive(podLevel == 0);
        podLevelLabel.text = podLevel.ToString();
        ResetBrainsPerSec();
        SetLevelUpCost();
    }

    public void ResetBrainsPerSec()
    {
        brainsPerSec = GetData().GetPerSecondAmount(podLevel, zombieLevel, depthLevel, zombieSkinsBonus, hasXMasHat, hasXMasBeard);
        perSecLabel.text = CurrencyController.PerSecCurrencyToString(brainsPerSec);
    }

    /// <summary>
    /// The pod's button: an unbuilt pod asks to be built, a built one buys its next levels when
    /// they can be afforded.
    /// </summary>
    public void PressPod()
    {
        if (podLevel == 0)
        {
            Singleton<GameController>.Instance.uIScreenManager.SpawnRebuildPodPopup(this);
        }
        else if (Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) >= levelUpCost)
        {
            Singleton<GameController>.Instance.currencyController.AddCurrency(-levelUpCost, CurrencyController.CurrencyType.Brains, false);
            LevelUpPod();
        }
    }

    private void Update()
    {
        SetLevelUpCost();
        uiLevelController.SetValue(Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) >= levelUpCost, CurrencyController.CurrencyToString(levelUpCost));

        if (podLevel > 0)
        {
            spawnTimer -= Time.deltaTime;

            if (spawnTimer <= 0)
            {
                spawnTimer += GetData().GetSpawnTime(podLevel);
                SpawnZombies();
            }
        }
    }

    private void SpawnZombies()
    {
        // A fallen zombie brings nothing back; a super one, from lightning or party time, brings
        // back as many times more as the lightning research allows.
        if (GetData().ShouldFall(Singleton<GameController>.Instance.researchController.fallRateReduction))
        {
            return;
        }

        double reward = GetData().GetBrainsRewardWithMultipliers(podLevel, depthLevel, zombieSkinsBonus, hasXMasHat, hasXMasBeard) * GetData().GetNumberToSpawn(podLevel);

        if (GetData().ShouldBeSuper(0))
        {
            reward *= 1 + Singleton<GameController>.Instance.researchController.lightningEffectMultiplier;
            Singleton<GameController>.Instance.soundManager.PlayLightening();
        }

        Singleton<GameController>.Instance.currencyController.AddCurrency(reward, CurrencyController.CurrencyType.Brains, false);

        GameObject rewardObject = Instantiate(explosionReward, rewardParent, false);
        rewardObject.GetComponent<ExplosionRewardGained>().Setup(reward, gameObject);
    }

    /// <summary>
    /// Swaps every body part's sprite for the one of the given skin level, by name: "Head_0" becomes
    /// "Head_2" for level 2.
    /// </summary>
    public void DEBUGSKINUPGRADE(int level)
    {
        foreach (GameObject part in bodyPartHolder.bodyParts)
        {
            SpriteRenderer partRenderer = part.GetComponent<SpriteRenderer>();
            string partName = partRenderer.sprite.name;
            Sprite newSprite = skinLoader.GetBodyPartByName(partName.Substring(0, partName.LastIndexOf('_') + 1) + level);

            if (newSprite != null)
            {
                partRenderer.sprite = newSprite;
            }
        }
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene's hub: every controller is reached through it, it loads the saved game once the scene
/// has started, shows the totals, feeds the beaker and runs party time, the hulk and scene switches.
/// </summary>
public class GameController : Singleton<GameController>
{
    public AchievementController achievementController;
    public AdController adController;
    public SingleLevelController[] allLevelControllers;
    public AnalyticsController analyticsCont;
    public BeakerController beakerController;
    public BoostsController boostsController;
    public ChestController chestController;
    public CurrencyController currencyController;
    public EggDataController eggDataController;
    public IAPController iapController;
    public iPhoneXResolutionHelper iPhoneXCheck;
    public LabScreen labScreen;
    public MapController mapController;
    public LocalNotificationController notificationController;
    public ResearchController researchController;
    public SaveLoadDataController saveLoadDC;
    public BasicSoundManager soundManager;
    public TapMeisterGeneral tapController;
    public TutorialController tutorialController;
    public BasicScreenManager uIScreenManager;
    public ZombieDataController zombieDataController;

    public bool blockAndroidNativeBackButton;
    public bool bonusModeActive;
    public int currentLevelUpTimes = 1;
    public double goldenEggSkullAmount;
    public bool isTimeSinceAwayShowing;
    public int notificationStatus;
    public bool ownsTier2;
    public bool ownsTier3;
    public bool ownsTier4;
    public bool ownsTier5;
    public double perSecTier1;
    public double perSecTier2;
    public double perSecTier3;
    public double perSecTier4;
    public double perSecTier5;
    public GameObject researchNotificationObject;
    public double ResearchLabNextPurchaseDouble;
    public double returnSinceAwayAmount;
    public GameObject timeSinceAwayObj;

    [SerializeField] private Text brainsLabel;
    [SerializeField] private Text skullsLabel;
    [SerializeField] private Text levelUpTimesLabel;
    [SerializeField] private GameObject dripPrefab;
    [SerializeField] private Transform dripParent;
    [SerializeField] private BasicHulkController hulkController;
    [SerializeField] private DebugMenu debugMenu;
    [SerializeField] private GameObject starterPackOffer;

    // Seconds between drips at pumper speed 1; research speeds the pump up.
    private float dripInterval = 2f;
    private float dripTimer;
    private float bonusModeTimer;
    private float otherSitesTimer;

    private void Awake()
    {
        Facebook.Unity.FB.Init();
    }

    private void Start()
    {
        StartCoroutine(LoadWhenSceneStarted());
    }

    /// <summary>
    /// Waits a frame so that every controller's own Start, which sets the new-game values, has run
    /// before the saved ones are put back.
    /// </summary>
    private IEnumerator LoadWhenSceneStarted()
    {
        yield return null;
        saveLoadDC.Load();
    }

    private void Update()
    {
        brainsLabel.text = CurrencyController.CurrencyToString(currencyController.GetCurrency(CurrencyController.CurrencyType.Brains));
        skullsLabel.text = CurrencyController.CurrencyToString(currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls));

        // Shown once when the brains reach the price LabScreen stored; opening the lab hides it and
        // closing it stores the next price.
        if (ResearchLabNextPurchaseDouble > 0 && currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) >= ResearchLabNextPurchaseDouble)
        {
            researchNotificationObject.SetActive(true);
            ResearchLabNextPurchaseDouble = 0;
        }

        // Prestige points spent (a site bought, the tree upgraded) change the reset multiplier that
        // every pod works out its per-second amount with.
        if (currencyController.HasResetAmountChanged())
        {
            currencyController.SetHasResetAmountChanged(false);

            for (int i = 0; i < allLevelControllers.Length; i++)
            {
                allLevelControllers[i].ResetBrainsPerSec();
            }
        }

        // The other sites keep earning while this one is open: their tiers are paid once a second.
        otherSitesTimer -= Time.deltaTime;

        if (otherSitesTimer <= 0)
        {
            otherSitesTimer += 1f;
            currencyController.AddCurrency(GetPerSecOfOtherSites(), CurrencyController.CurrencyType.Brains, false);
        }

        if (researchController.IsPumperOn)
        {
            dripTimer -= Time.deltaTime * researchController.pumperSpeed;

            if (dripTimer <= 0)
            {
                dripTimer = dripInterval;
                Instantiate(dripPrefab, dripParent, false).GetComponent<Drip>().SetupDrip(beakerController);
            }
        }

        if (bonusModeActive)
        {
            bonusModeTimer -= Time.deltaTime;

            if (bonusModeTimer <= 0)
            {
                SetBonusModeActive(false);
            }
        }
    }

    public double GetPerSecOfAllLevels()
    {
        double total = 0;

        for (int i = 0; i < allLevelControllers.Length; i++)
        {
            total += allLevelControllers[i].GetBrainsPerSec();
        }

        return total;
    }

    /// <summary>
    /// Every tier but this scene's, as the per-sec label adds them; a scene that is no site gets
    /// none.
    /// </summary>
    public double GetPerSecOfOtherSites()
    {
        double[] tiers = new double[] { perSecTier1, perSecTier2, perSecTier3, perSecTier4, perSecTier5 };
        int thisTier = System.Array.IndexOf(saveLoadDC.allSites, GetOpenedSceneName());
        double total = 0;

        for (int i = 0; thisTier >= 0 && i < tiers.Length; i++)
        {
            if (i != thisTier)
            {
                total += tiers[i];
            }
        }

        return total;
    }

    public double GetXHoursIncome(int hours)
    {
        return GetPerSecOfAllLevels() * 3600 * hours;
    }

    public double GetXDaysIncome(int days)
    {
        return GetXHoursIncome(24 * days);
    }

    public void TappyTappster(double amount)
    {
        currencyController.AddTapCurrency(amount, CurrencyController.CurrencyType.Brains, false);
    }

    public void TapFillBarComplete()
    {
        chestController.RewardRandomChest();
    }

    public void TurnOnTapper()
    {
        tapController.gameObject.SetActive(true);
    }

    /// <summary>
    /// Party time: every zombie comes back super and taps count double until the research's party
    /// time runs out.
    /// </summary>
    public void SetBonusModeActive(bool active)
    {
        bonusModeActive = active;

        if (active)
        {
            bonusModeTimer = researchController.partyTimeTimer;
            soundManager.PlayMainMusicSuperFast();
        }
        else if (adController.isAdModeActive)
        {
            soundManager.PlayMainMusicFast();
        }
        else
        {
            soundManager.PlayMainMusicNormal();
        }
    }

    public void SpawnHulk()
    {
        hulkController.SetHulkActive();
    }

    /// <summary>
    /// Each smash of the building pays a minute of the site's income, and never less than 1.
    /// </summary>
    public void HulkSmash()
    {
        double amount = GetPerSecOfAllLevels() * 60;

        if (amount < 1)
        {
            amount = 1;
        }

        soundManager.PlayExplosionSound();
        currencyController.AddCurrency(amount, CurrencyController.CurrencyType.Brains, true);
    }

    /// <summary>
    /// Once a pod is built the next unbuilt one is shown, ready to be built.
    /// </summary>
    public void BuyNextUnownedLevel(SingleLevelController levelController)
    {
        ShowBuiltAndNextPods();
    }

    public void ShowBuiltAndNextPods()
    {
        bool nextShown = false;

        for (int i = 0; i < allLevelControllers.Length; i++)
        {
            if (allLevelControllers[i].GetPodLevel() > 0)
            {
                allLevelControllers[i].gameObject.SetActive(true);
            }
            else
            {
                allLevelControllers[i].gameObject.SetActive(!nextShown);
                nextShown = true;
            }
        }
    }

    /// <summary>
    /// The x1 / x10 / x100 button: how many levels one press of a pod buys.
    /// </summary>
    public void ToggleLevelUpTimes()
    {
        currentLevelUpTimes *= 10;

        if (currentLevelUpTimes > 100)
        {
            currentLevelUpTimes = 1;
        }

        levelUpTimesLabel.text = "x" + currentLevelUpTimes;
    }

    /// <summary>
    /// The prestige reset: the reward is added, brains go back to 50, every pod of every site is
    /// unbuilt and research starts again. Bought sites stay bought.
    /// </summary>
    public void Reset(bool isInAnotherScene)
    {
        currencyController.PrestigeCurrency();

        for (int i = 0; i < allLevelControllers.Length; i++)
        {
            allLevelControllers[i].SetPodLevel(0);
        }

        researchController.ResetResearch();

        perSecTier1 = 0;
        perSecTier2 = 0;
        perSecTier3 = 0;
        perSecTier4 = 0;
        perSecTier5 = 0;

        saveLoadDC.ClearAllSites();
        ShowBuiltAndNextPods();
        saveLoadDC.Save(false);
    }

    public string GetOpenedSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// The site's tier: "Zombies" is 1, then "ZombiesTestScene", "ZombiesIcePeaks", "ZombiesForest"
    /// and "ZombiesMoon".
    /// </summary>
    public void SetPerSecTierOfThisScene()
    {
        double perSec = GetPerSecOfAllLevels();

        switch (GetOpenedSceneName())
        {
            case "Zombies":
                perSecTier1 = perSec;
                break;
            case "ZombiesTestScene":
                perSecTier2 = perSec;
                break;
            case "ZombiesIcePeaks":
                perSecTier3 = perSec;
                break;
            case "ZombiesForest":
                perSecTier4 = perSec;
                break;
            case "ZombiesMoon":
                perSecTier5 = perSec;
                break;
        }
    }

    /// <summary>
    /// Keeps this site's income as its tier, saves and loads the other site. A switch is not a
    /// fresh open, so no time-away payout is offered on arrival.
    /// </summary>
    public void SwitchScenes(string sceneName, bool isFreshOpen)
    {
        SetPerSecTierOfThisScene();
        saveLoadDC.Save(false);

        Singleton<DontDestroyOnLoadSaveLoad>.Instance.justSwitchingScenes = true;
        Singleton<DontDestroyOnLoadSaveLoad>.Instance.isFreshOpen = isFreshOpen;

        SceneManager.LoadScene(sceneName);
    }

    public void OpenKeyboardMenu()
    {
        debugMenu.OpenDebugMenu();
    }

    public void SignIntoGP()
    {
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
    }

    public void SignOutOfGP()
    {
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Disconnect();
    }

    public void TurnOffStarterPackTimer()
    {
        starterPackOffer.SetActive(false);
    }

    /// <summary>
    /// Going to the background saves and schedules the reminders, unless the player only left for
    /// an ad or a purchase; coming back offers what was earned while away.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            if (!saveLoadDC.leavingForAd)
            {
                SetPerSecTierOfThisScene();
                saveLoadDC.Save(true);
                notificationController.SetUpAllLocalNotifications();
            }
        }
        else
        {
            if (saveLoadDC.leavingForAd)
            {
                saveLoadDC.leavingForAd = false;
            }
            else
            {
                saveLoadDC.OfferTimeAway();
            }
        }
    }

    private void OnApplicationQuit()
    {
        SetPerSecTierOfThisScene();
        saveLoadDC.Save(false);
    }
}

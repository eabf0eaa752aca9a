using UnityEngine;

/// <summary>
/// Spawns the pop-up screens from their prefabs and keeps the one showing. Opening a screen
/// closes the one before it.
/// </summary>
public class BasicScreenManager : MonoBehaviour
{
    public UIScreen currentScreen;

    [SerializeField] private Transform screenParent;

    [SerializeField] private GameObject achievementsScreen;
    [SerializeField] private GameObject boostsScreen;
    [SerializeField] private GameObject creditsScreen;
    [SerializeField] private GameObject gpServicesPopup;
    [SerializeField] private GameObject rateMePopup;
    [SerializeField] private GameObject resetPopup;
    [SerializeField] private GameObject mapScreen;
    [SerializeField] private GameObject notificationsPopup;
    [SerializeField] private GameObject aobPopup;
    [SerializeField] private GameObject eventScreen;
    [SerializeField] private GameObject xMasScreen;
    [SerializeField] private GameObject eggScreen;
    [SerializeField] private GameObject noAdsPopup;
    [SerializeField] private GameObject noInternetPopup;
    [SerializeField] private GameObject partyTimePopup;
    [SerializeField] private GameObject timeSinceAwayPopup;
    [SerializeField] private GameObject rebuildPodPopup;

    [SerializeField] private ParticleSystem brainsPE;
    [SerializeField] private ParticleSystem skullsPE;

    /// <summary>
    /// A UIScreen becomes the current one; the screen showing before is told to go, without
    /// calling back here.
    /// </summary>
    private GameObject SpawnScreen(GameObject prefab)
    {
        DismissTimeSinceAwayPopup();

        if (currentScreen != null)
        {
            currentScreen.DismissScreen(true);
        }

        GameObject screen = SpawnPopup(prefab);
        currentScreen = screen.GetComponent<UIScreen>();
        currentScreen.screenMan = this;
        return screen;
    }

    /// <summary>
    /// A pop-up shown on top of whatever is showing.
    /// </summary>
    private GameObject SpawnPopup(GameObject prefab)
    {
        GameObject popup = Instantiate(prefab, screenParent, false);
        popup.SetActive(true);
        return popup;
    }

    /// <summary>
    /// The time-away popup, while it shows, gives way to another screen as on a pause: its amount
    /// is kept for the next offer, or paid when an ad has doubled it.
    /// </summary>
    private void DismissTimeSinceAwayPopup()
    {
        GameController gc = Singleton<GameController>.Instance;

        if (gc.isTimeSinceAwayShowing)
        {
            TimeSinceAwayPopup popup = gc.timeSinceAwayObj.GetComponent<TimeSinceAwayPopup>();
            popup.DoLogicStuffJesusThisIsABadName();

            // Not paid and gone already: it goes now, without calling back here.
            if (gc.isTimeSinceAwayShowing)
            {
                gc.isTimeSinceAwayShowing = false;
                popup.DismissScreen(true);
            }

            if (currentScreen == popup)
            {
                currentScreen = null;
            }
        }
    }

    public void DismissCurrentUIScreen()
    {
        currentScreen = null;
    }

    public void SpawnAchievementsScreen()
    {
        SpawnScreen(achievementsScreen);
    }

    public void SpawnBoostsScreen(bool fromSkullBar)
    {
        SpawnScreen(boostsScreen).GetComponent<BoostsScreen>().openedViaSkullBar = fromSkullBar;
    }

    /// <summary>
    /// The event shop's candy chest opens straight into the chest summary.
    /// </summary>
    public void SpawnCandyChestScreen()
    {
        Singleton<GameController>.Instance.chestController.OpenCandyChest();
    }

    public void SpawnCreditsScreenPopup()
    {
        SpawnScreen(creditsScreen);
    }

    public void SpawnGPServicesPopup()
    {
        SpawnScreen(gpServicesPopup);
    }

    public void SpawnRateMePopup()
    {
        SpawnPopup(rateMePopup);
    }

    public void SpawnResetPopup()
    {
        SpawnScreen(resetPopup).GetComponent<ResetPopup>().SetupPopup(Singleton<GameController>.Instance.currencyController.WorkOutResetReward(), this, Singleton<GameController>.Instance.currencyController.GetTotalBrainsEver());
    }

    public void SpawnMapScreen()
    {
        SpawnScreen(mapScreen);
    }

    public void SpawnNotificationsPopup()
    {
        SpawnScreen(notificationsPopup);
    }

    public void SpawnAOBPopup()
    {
        SpawnScreen(aobPopup);
        Singleton<GameController>.Instance.analyticsCont.AppOnBoardIconClicked();
    }

    public void SpawnEventScreen()
    {
        SpawnScreen(eventScreen);
    }

    public void SpawnXMasScreen()
    {
        SpawnScreen(xMasScreen);
    }

    public void SpawnEggScreen()
    {
        SpawnScreen(eggScreen);
    }

    public void SpawnNoAdsPopup()
    {
        SpawnScreen(noAdsPopup);
    }

    /// <summary>
    /// The store notice over the boosts screen, which stays the current screen and closes the
    /// notice itself (BoostsScreen.DismissNoInternet).
    /// </summary>
    public WatchAdNoInternet SpawnNoInternetPopup(BoostsScreen boostsScreenShowing)
    {
        WatchAdNoInternet notice = SpawnPopup(noInternetPopup).GetComponent<WatchAdNoInternet>();
        notice.screenMan = this;
        notice.SetBoostScreen(boostsScreenShowing);
        return notice;
    }

    public void SpawnPartyTimePopup()
    {
        SpawnPopup(partyTimePopup);
    }

    public void SpawnTimeSinceAwayPopup(double amount)
    {
        SpawnScreen(timeSinceAwayPopup).GetComponent<TimeSinceAwayPopup>().SetUpPopup(amount);
    }

    public void SpawnRebuildPodPopup(SingleLevelController pod)
    {
        SpawnScreen(rebuildPodPopup).GetComponent<RebuildPodPopup>().SetUpPopup(pod);
    }

    public void PlayBrainsPE()
    {
        brainsPE.Play();
    }

    public void PlaySkullsPE()
    {
        skullsPE.Play();
    }
}

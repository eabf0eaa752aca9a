using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Wolves ad mode: a watched ad buys hours during which pods earn double (Data_Zombie reads
/// isAdModeActive). The end time is kept on the UnbiasedTime clock.
/// </summary>
public class AdController : MonoBehaviour
{
    public bool isAdModeActive;
    public System.DateTime wolvesTimer;

    private void Update()
    {
        bool timeLeft = wolvesTimer > UnbiasedTime.Instance.Now();

        if (timeLeft != isAdModeActive)
        {
            SetAdModeActive(timeLeft);
        }
    }

    /// <summary>
    /// The pods keep their per-second amounts, so they are worked out again with or without the
    /// doubling.
    /// </summary>
    private void SetAdModeActive(bool active)
    {
        isAdModeActive = active;
        if (isAdModeActive)
        {
            Singleton<GameController>.Instance.soundManager.PlayMainMusicFast();
        }
        else
        {
            Singleton<GameController>.Instance.soundManager.PlayMainMusicNormal();
        }

        foreach (SingleLevelController pod in Singleton<GameController>.Instance.allLevelControllers)
        {
            pod.ResetBrainsPerSec();
        }
    }

    public void AddTimeToWolves(int hours)
    {
        // Time left is extended; an expired timer starts again from now.
        System.DateTime now = UnbiasedTime.Instance.Now();
        if (wolvesTimer < now)
        {
            wolvesTimer = now;
        }
        wolvesTimer = wolvesTimer.AddHours(hours);

        SetAdModeActive(true);
    }

    /// <summary>
    /// The wolves button.
    /// </summary>
    public void WatchAd()
    {
        if (Advertisement.IsReady())
        {
            // Read by the pause handler so leaving the app for the ad does not save or pay out.
            Singleton<GameController>.Instance.saveLoadDC.leavingForAd = true;
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(options);
        }
        else
        {
            Singleton<GameController>.Instance.uIScreenManager.SpawnNoAdsPopup();
        }
    }

    public void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                AddTimeToWolves(Singleton<GameController>.Instance.researchController.advertHours);
                Singleton<GameController>.Instance.analyticsCont.AdTap("watch_comp");
                break;
            case ShowResult.Skipped:
                Singleton<GameController>.Instance.analyticsCont.AdTap("watch_skip");
                break;
            case ShowResult.Failed:
                Singleton<GameController>.Instance.analyticsCont.AdTap("watch_fail");
                break;
        }

        if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.WatchAd)
        {
            Singleton<GameController>.Instance.tutorialController.IncrementTutorialState();
        }
    }

    public void TESTAppOnBoardPressed()
    {
        if (Singleton<DontDestroyOnLoadSaveLoad>.Instance.IsAppOnBoardReady())
        {
            Singleton<DontDestroyOnLoadSaveLoad>.Instance.TestAppOnBoardShow();
            Singleton<GameController>.Instance.analyticsCont.AppOnBoardClickedWatch();
        }
        else
        {
            Singleton<GameController>.Instance.uIScreenManager.SpawnNoAdsPopup();
        }
    }
}

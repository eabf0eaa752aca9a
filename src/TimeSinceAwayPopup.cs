/*
 * Popup that grants brains earned while the player was away, with an optional rewarded ad that
 * doubles the amount. SetUpPopup adds any carried-over amount stored on GameController, shows the
 * popup and flags it as showing. It offers the ad button only when an ad is ready. Dismissing adds
 * the amount as brains and clears the carried-over value. If the app is paused while the popup is
 * open and no ad was watched, the unclaimed amount is stored on GameController and saved, so the
 * next popup includes it.
 */
using UnityEngine.UI.Extensions;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public class TimeSinceAwayPopup : UIScreen
{
    [SerializeField] private Text brainsEarned;
    [SerializeField] private Text mainBody;
    [SerializeField] private UI_TweenScale tweenScale;
    [SerializeField] private Button acceptButton;
    [SerializeField] private Button otherButton;
    [SerializeField] private GameObject viewAdToDoubleText;


    /// <summary>
    /// The brains to grant on dismissal; doubled once when an ad finishes.
    /// </summary>
    private double amountToEarn;

    /// <summary>
    /// hasWatchedAd is set only by a Finished ad result. setUpForAd records which set of buttons
    /// SetUpPopup showed.
    /// </summary>
    private bool hasWatchedAd;
    private bool setUpForAd;

    private SingleLevelController levelController;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            // Pressing Escape claims the current amount, the same as ClickNo.
            DismissBro();
        }
    }

    public void SetUpPopup(double amountEarned)
    {
        

        // A stored carry-over from an earlier pause is added in; 300 earned now plus 200 left
        // unclaimed shows 500.
        if (Singleton<GameController>.Instance.returnSinceAwayAmount != 0)
        {
            amountEarned += Singleton<GameController>.Instance.returnSinceAwayAmount;
        }

        amountToEarn = amountEarned;
        screenMan = Singleton<GameController>.Instance.uIScreenManager;
        this.gameObject.SetActive(true);
        Singleton<GameController>.Instance.isTimeSinceAwayShowing = true;
        Singleton<GameController>.Instance.timeSinceAwayObj = this.gameObject;

        brainsEarned.text = CurrencyController.CurrencyToString(amountEarned);

        // Ad readiness is checked here to pick the buttons, and ClickYes checks it again before
        // showing the ad.
        if (Advertisement.IsReady())
        {
            setUpForAd = true;
            acceptButton.gameObject.SetActive(true);
            otherButton.gameObject.SetActive(false);
        }
        else
        {
            viewAdToDoubleText.gameObject.SetActive(false);
            setUpForAd = false;
            acceptButton.gameObject.SetActive(false);
            otherButton.gameObject.SetActive(true);
        }
    }

    public void ClickYes()
    {
        if (!hasWatchedAd && setUpForAd)
        {
            if (Advertisement.IsReady())
            {
                // Flags the coming pause as an ad pause, so DoLogicStuffJesusThisIsABadName, run
                // from OnApplicationPause, does nothing.
                Singleton<GameController>.Instance.saveLoadDC.leavingForAd = true;
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(options);
            }
        }
        else
        {
            // Reached once the ad has been watched, or when the popup was set up without an ad.
            // Both cases claim the amount, and only the watched case plays the brains effect.
            DismissBro();
            if (hasWatchedAd)
            {
                Singleton<GameController>.Instance.uIScreenManager.PlayBrainsPE();
            }
        }


    }

    /// <summary>
    /// Result callback passed to Advertisement.Show. Only Finished changes the popup; Failed and
    /// Skipped just log analytics and leave the ad offer in place.
    /// </summary>
    public void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Singleton<GameController>.Instance.analyticsCont.AdTap("watch_fail", "ReturnPopup");
                break;
            case ShowResult.Skipped:
                Singleton<GameController>.Instance.analyticsCont.AdTap("watch_skip", "ReturnPopup");
                break;
            case ShowResult.Finished:
                mainBody.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("BrainsDbld"); 
                // Doubling happens here, and hasWatchedAd then sends later ClickYes calls to
                // dismissal instead of another ad.
                amountToEarn *= 2;
                brainsEarned.text = CurrencyController.CurrencyToString(amountToEarn);
                acceptButton.gameObject.SetActive(false);
                viewAdToDoubleText.gameObject.SetActive(false);
                otherButton.gameObject.SetActive(true);
                hasWatchedAd = true;
                Singleton<GameController>.Instance.analyticsCont.AdTap("watch_comp", "ReturnPopup");
                break;
        }
    }

    private void DismissBro()
    {
        // Granting the brains and clearing the stored carry-over happen together, so the same
        // earnings are not added again to the next popup.
        Singleton<GameController>.Instance.currencyController.AddCurrency(amountToEarn, CurrencyController.CurrencyType.Brains, true);
        Singleton<GameController>.Instance.returnSinceAwayAmount = 0;
        Singleton<GameController>.Instance.isTimeSinceAwayShowing = false;
        DismissScreen(false);
    }

    /// <summary>
    /// Unity calls this on both pause and resume; only the pause case runs the save logic.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        
        if(paused == true)
        {
            DoLogicStuffJesusThisIsABadName();
        }
    }

    /// <summary>
    /// Skipped entirely while leavingForAd is set. Without a watched ad, the amount is parked in
    /// returnSinceAwayAmount and saved, and the popup stays open. With a watched ad, the doubled
    /// amount is granted, the flags are cleared, the game is saved and the popup is dismissed.
    /// </summary>
    public void DoLogicStuffJesusThisIsABadName()
    {
        if (!Singleton<GameController>.Instance.saveLoadDC.leavingForAd)
        {
            if (hasWatchedAd == false)
            {
                // Overwrites rather than adds, because amountToEarn already includes any earlier
                // carried-over amount.
                Singleton<GameController>.Instance.returnSinceAwayAmount = amountToEarn;
                Singleton<GameController>.Instance.saveLoadDC.Save(false);
            }
            else
            {
                Singleton<GameController>.Instance.currencyController.AddCurrency(amountToEarn, CurrencyController.CurrencyType.Brains, true);
                Singleton<GameController>.Instance.returnSinceAwayAmount = 0;
                Singleton<GameController>.Instance.isTimeSinceAwayShowing = false;
                Singleton<GameController>.Instance.saveLoadDC.Save(false);
                DismissScreen(false);
            }
            
        }
    }

    /// <summary>
    /// Claims the amount without offering the ad.
    /// </summary>
    public void ClickNo()
    {
        DismissBro();
    }
}

/*
 * Shows a timed event offer where a fixed price in skulls or candy buys a candy chest, with a
 * countdown to the end moment held in halloweenWeek. Start lays out the screen, fills in the
 * prices and the candy balance, and enables the candy button only when the balance covers
 * candyCost. Update recomputes the countdown each frame and disables both buttons once it runs
 * out. Both press handlers share pressedButton, so the first accepted press dismisses the screen
 * and later presses do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EventScreenPopup : UIScreen
{
    [SerializeField]
    private GUIAnimFREE animationThing;
    [SerializeField]
    private Text hcCostText;
    [SerializeField]
    private Text candyCostText;
    [SerializeField]
    private Button hcBuyButton;
    [SerializeField]
    private Button candyBuyButton;
    [SerializeField]
    private Text currentCandyText;
    [SerializeField]
    private Text timeLeftForEventText;
    [SerializeField]
    private Text mainDescriptionText;


    private TimeSpan eventTimer;
    private DateTime halloweenWeek;

    /// <summary>
    /// hcCost is charged in skulls and candyCost in candy, and both are shown through
    /// CurrencyController.CurrencyToString.
    /// </summary>
    private double hcCost = 50;
    private double candyCost = 100;

    /// <summary>
    /// Set by the first accepted press and never cleared here, so the screen acts on one press
    /// only.
    /// </summary>
    private bool pressedButton = false;
	// Use this for initialization
	void Start ()
    {
        eventTimer = new TimeSpan();
        halloweenWeek = new DateTime(2018, 11, 5);
        // The difference turns negative once the end moment has passed; this first label shows
        // only days and hours joined by a colon until Update replaces it.
        eventTimer = halloweenWeek - DateTime.Now;
        timeLeftForEventText.text = (eventTimer.Days.ToString() + ":" + eventTimer.Hours.ToString());
        screenMan = Singleton<GameController>.Instance.uIScreenManager;
        animationThing.m_MoveIn.EndPos = new Vector3(0, 0, 0);
        if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
        {
            animator.m_ScaleOriginal = new Vector3(1, 1, 1);
        }
        else
        {
            animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
        }
        
        animationThing.MoveIn(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);

        candyCostText.text = CurrencyController.CurrencyToString(candyCost);
        hcCostText.text = CurrencyController.CurrencyToString(hcCost);

        currentCandyText.text = CurrencyController.CurrencyToString(Singleton<GameController>.Instance.currencyController.totalCandy);

        // The skull button is left interactable whatever the balance, because PressHCButton sends
        // a player who cannot pay to the boosts screen instead.
        if (candyCost <= Singleton<GameController>.Instance.currencyController.totalCandy)
        {
            candyBuyButton.interactable = true;
        }
        else
        {
            candyBuyButton.interactable = false;
        }
	}

    public void PressHCButton()
    {
        // As on the candy path, pressedButton blocks a second press before the screen is gone.
        if (hcCost <= Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) && !pressedButton)
        {
            pressedButton = true;
            // The negative amount deducts skulls: with exactly 50 skulls the check passes and the
            // balance drops to zero.
            Singleton<GameController>.Instance.currencyController.AddCurrency(-hcCost, CurrencyController.CurrencyType.Skulls, true);
            DismissScreen(false);
            Singleton<GameController>.Instance.uIScreenManager.SpawnCandyChestScreen();
        }
        else if (!pressedButton)
        {
            pressedButton = true;
            DismissScreen(false);
            Singleton<GameController>.Instance.uIScreenManager.SpawnBoostsScreen(true);
        }

    }

    public void PressCandyButton()
    {
        if(candyCost <= Singleton<GameController>.Instance.currencyController.totalCandy && !pressedButton)
        {
            pressedButton = true;
            Singleton<GameController>.Instance.currencyController.RemoveCandy(candyCost);

            DismissScreen(false);
            Singleton<GameController>.Instance.uIScreenManager.SpawnCandyChestScreen();

        }
    }


    void Update()
    {

        eventTimer = halloweenWeek - DateTime.Now;

        // With at least one full day left the label reads days and hours; with 0 days, 3 hours and
        // 20 minutes it reads hours and minutes instead.
        if (eventTimer.Days >= 1)
        {
            timeLeftForEventText.text = (eventTimer.Days.ToString() + Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("word_Days") + " " + eventTimer.Hours.ToString() + Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("word_Hours"));
        }
        else
        {
            timeLeftForEventText.text = (eventTimer.Hours.ToString() + Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("h") + " " + eventTimer.Minutes.ToString() + Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("m"));
        }

        // After the end the difference is negative, so this branch keeps holding and reapplies the
        // event-over text every frame.
        if (eventTimer.TotalSeconds <= 1)
        {
            hcBuyButton.interactable = false;
            candyBuyButton.interactable = false;
            mainDescriptionText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("eventOver");
        }

    }
}

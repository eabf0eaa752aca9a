/*
 * Shows the daily reward cycle as a row of tiles, pays out the day's reward on claim, and runs the
 * egg's hatch and golden egg purchase. Start builds the tiles once, and ClaimDailyReward rebuilds
 * them after advancing the day. Update polls EggDataController every frame to set both buttons and
 * the countdown, so no event is needed when a reward or the egg becomes ready. The eggSkullReward
 * value is shared by the hatch payout and the golden egg purchase.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily login rewards and the egg: claims the day's reward, hatches a ready egg, sells the golden
/// egg.
/// </summary>
public class EggScreen : UIScreen
{
    /// <summary>
    /// Tile 0 is always today's reward, and the rest follow in order, so the row shifts by one
    /// after each claim.
    /// </summary>
    [SerializeField] private SingleVisualDailyReward[] tiles;
    [SerializeField] private DailyRewardPopupVisual dailyRewardPopup;
    [SerializeField] private Button claimButton;
    [SerializeField] private Text eggTimerText;
    [SerializeField] private Button hatchButton;

    /// <summary>
    /// Used by HatchEgg and BuyGoldenEgg, so both give the same number of skulls.
    /// </summary>
    private double eggSkullReward = 20;

    /// <summary>
    /// Indexed by a chest reward's count, in the same order as the ChestBase.ChestRarity cast in
    /// ClaimDailyReward: 0 is Common and 3 is Legendary.
    /// </summary>
    private string[] chestNames = { "Common", "Rare", "Epic", "Leg" };

    private void Start()
    {
        this.screenMan = Singleton<GameController>.Instance.uIScreenManager;
        this.animator.m_MoveIn.EndPos = new Vector3(0f, 0f, 0f);
        if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
        {
            this.animator.m_ScaleOriginal = new Vector3(1f, 1f, 1f);
        }
        else
        {
            this.animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
        }
        this.animator.MoveIn(GUIAnimSystemFREE.eGUIMove.Self_And_Children);

        SetUpTiles();
    }

    private void Update()
    {
        EggDataController eggData = Singleton<GameController>.Instance.eggDataController;

        // The button is set from the data every frame, so it stays off until EggDataController
        // reports a claimable day.
        claimButton.interactable = eggData.GetDailyRewardState();
        hatchButton.interactable = eggData.isReadyToHatch;

        if (eggData.isReadyToHatch)
        {
            eggTimerText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("egg_Ready");
        }
        else
        {
            System.TimeSpan left = eggData.GetEggTimespan();
            // Built from the TimeSpan's day, hour and minute parts, with seconds dropped. For
            // example, 2 days 5 hours 30 minutes 40 seconds shows as 2, days, 5, h, 30, m.
            eggTimerText.text = left.Days + Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("word_Days") + " " + left.Hours + Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("h") + " " + left.Minutes + Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("m");
        }

        // Escape is the Android back key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DismissScreen(false);
        }
    }

    /// <summary>
    /// One tile per day from today on, wrapping round the 28-day cycle.
    /// </summary>
    private void SetUpTiles()
    {
        EggDataController eggData = Singleton<GameController>.Instance.eggDataController;

        for (int i = 0; i < tiles.Length; i++)
        {
            // The modulo wraps past the end of the rewards. With 28 rewards, current day 26 and i
            // = 3, (26 + 3) % 28 = 1, and the tile is labelled "2" because labels count from 1.
            int day = (eggData.dailyRewardCurrentDay + i) % eggData.allDailyRewards.Length;
            SingleDailyReward reward = eggData.allDailyRewards[day];
            tiles[i].SetUpDailyReward(GetRewardTitle(reward), GetRewardBody(reward), (day + 1).ToString(), reward.rewardType, GetChestName(reward));
        }
    }

    private string GetRewardTitle(SingleDailyReward reward)
    {
        LocalisationManager loc = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager();

        switch (reward.rewardType)
        {
            case SingleDailyReward.RewardType.BrainHours:
                return loc.GetFormattedString("egg_BrainHours", reward.count);
            case SingleDailyReward.RewardType.BrainDays:
                return loc.GetFormattedString("egg_BrainDays", reward.count);
            case SingleDailyReward.RewardType.Skulls:
                return loc.GetFormattedString("egg_Skulls", reward.count);
            case SingleDailyReward.RewardType.Chest:
                return loc.GetString("egg_Chest");
            case SingleDailyReward.RewardType.Party:
                return loc.GetString("egg_Party");
            case SingleDailyReward.RewardType.Wolves:
                return loc.GetString("egg_Wolves");
            // Every type not matched above falls here, and this includes Hulk.
            default:
                return loc.GetString("egg_Hulk");
        }
    }

    private string GetRewardBody(SingleDailyReward reward)
    {
        switch (reward.rewardType)
        {
            case SingleDailyReward.RewardType.BrainHours:
                // The figure is today's total per-second income times 3600 times the count, so it
                // changes as pods grow.
                return CurrencyController.CurrencyToString(Singleton<GameController>.Instance.GetXHoursIncome(reward.count));
            case SingleDailyReward.RewardType.BrainDays:
                return CurrencyController.CurrencyToString(Singleton<GameController>.Instance.GetXDaysIncome(reward.count));
            default:
                return "none";
        }
    }

    private string GetChestName(SingleDailyReward reward)
    {
        if (reward.rewardType == SingleDailyReward.RewardType.Chest)
        {
            // Chest rewards use count as the rarity index, not as a quantity.
            return chestNames[reward.count];
        }

        return "nuttin";
    }

    /// <summary>
    /// The claim button. The popup's own dismiss button pays brains, skulls, wolves and the hulk;
    /// a chest goes into a slot and a party asks to start at once.
    /// </summary>
    public void ClaimDailyReward()
    {
        EggDataController eggData = Singleton<GameController>.Instance.eggDataController;

        // This check repeats the button's own state, so a press in the frame before Update
        // disables the button cannot claim twice.
        if (!eggData.GetDailyRewardState())
        {
            return;
        }

        SingleDailyReward reward = eggData.GetCurrentDailyRewardPrize();

        switch (reward.rewardType)
        {
            case SingleDailyReward.RewardType.BrainHours:
            case SingleDailyReward.RewardType.BrainDays:
                // The formatted brain amount is worked out when the claim is made, so it matches
                // the tile's figure at that moment.
                dailyRewardPopup.SetUpPopup(reward.rewardType, GetRewardBody(reward), reward.count, reward.count);
                break;
            case SingleDailyReward.RewardType.Skulls:
                dailyRewardPopup.SetUpPopup(reward.rewardType, reward.count.ToString(), 0, reward.count);
                break;
            case SingleDailyReward.RewardType.Wolves:
            case SingleDailyReward.RewardType.Hulk:
                dailyRewardPopup.SetUpPopup(reward.rewardType, string.Empty, 0, reward.count);
                break;
            case SingleDailyReward.RewardType.Chest:
                // RewardChest gives nothing when every slot is taken, but the day below is still
                // advanced.
                Singleton<GameController>.Instance.chestController.RewardChest((ChestBase.ChestRarity)reward.count);
                break;
            case SingleDailyReward.RewardType.Party:
                Singleton<GameController>.Instance.uIScreenManager.SpawnPartyTimePopup();
                break;
        }

        // The day is advanced before Save, so the stored state already has this claim. SetUpTiles
        // then runs after it, so tile 0 shows the next reward.
        eggData.SetNextDailyRewardStuff(true);
        Singleton<GameController>.Instance.saveLoadDC.Save(false);
        SetUpTiles();
    }

    /// <summary>
    /// The hatch button, once the egg's seven days are up.
    /// </summary>
    public void HatchEgg()
    {
        EggDataController eggData = Singleton<GameController>.Instance.eggDataController;

        if (eggData.isReadyToHatch)
        {
            // The skulls are added before ResetHatchStatus, and Save runs last, so the stored game
            // holds both the payout and the restarted egg.
            Singleton<GameController>.Instance.currencyController.AddCurrency(eggSkullReward, CurrencyController.CurrencyType.Skulls, true);
            Singleton<GameController>.Instance.uIScreenManager.PlaySkullsPE();
            eggData.ResetHatchStatus();
            Singleton<GameController>.Instance.analyticsCont.EggOpened();
            Singleton<GameController>.Instance.saveLoadDC.Save(false);
        }
    }

    /// <summary>
    /// The golden egg button: a store purchase of the egg's own skulls, paid out by IAPController.
    /// </summary>
    public void BuyGoldenEgg()
    {
        // The amount is stored on GameController before the purchase starts, so the payout can
        // read the same skull figure that hatching gives.
        Singleton<GameController>.Instance.goldenEggSkullAmount = eggSkullReward;
        Singleton<GameController>.Instance.iapController.PurchaseAnItem("goldenegg", null, this);
    }
}

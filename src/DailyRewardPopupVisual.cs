/*
 * Shows a daily-reward popup for one reward type and grants that reward when the popup is
 * dismissed. SetUpPopup stores the type and count in fields, shows the single matching holder with
 * its text, and plays the move-in animation. Dismiss later reads those same fields to credit the
 * player through the GameController singleton, then plays the move-out animation, so SetUpPopup
 * must run before Dismiss.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPopupVisual : MonoBehaviour
{
    [SerializeField]
    private GameObject brainHolder;
    [SerializeField]
    private Text brainText;
    [SerializeField]
    private Text brainText2;

    [SerializeField]
    private GameObject skullHolder;
    [SerializeField]
    private Text skullsText;

    [SerializeField]
    private GameObject wolvesHolder;
    [SerializeField]
    private Text wolvesText;

    [SerializeField]
    private GameObject bloatyHolder;
    [SerializeField]
    private Text bloatyText;

    [SerializeField]
    private GUIAnimFREE animatorBro;

    /// <summary>
    /// Saved by SetUpPopup for Dismiss to read. The text shown (amt) and the amount granted (count)
    /// come from separate parameters, and nothing here keeps them consistent.
    /// </summary>
    SingleDailyReward.RewardType typeyWipey;
    int countAmount;

    public void SetUpPopup(SingleDailyReward.RewardType typeOfReward, string amt , int hoursDays =0, int count = 0)
    {

		typeyWipey = typeOfReward;
		countAmount = count;

		// All holders are hidden first so a reused popup never keeps the previous reward's holder.
		// A type with no case below, such as Party or Chest, ends with no holder visible and
		// grants nothing on Dismiss.
		brainHolder.SetActive( false );
		skullHolder.SetActive( false );
		wolvesHolder.SetActive( false );
		bloatyHolder.SetActive( false );

        switch(typeOfReward)
        {
            case SingleDailyReward.RewardType.BrainHours:
			brainHolder.SetActive( true );
			// hoursDays fills the placeholder of the localised string, while amt goes to the
			// second label unchanged.
			brainText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetFormattedString("HatchedHourBoost", hoursDays);
			brainText2.text = amt;
			break;
            case SingleDailyReward.RewardType.BrainDays:
			brainHolder.SetActive( true );
			brainText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetFormattedString("HatchedDayBoost", hoursDays);
			brainText2.text = amt;
			break;
            case SingleDailyReward.RewardType.Skulls:
			skullHolder.SetActive( true );
			skullsText.text = "+" + amt;
			break;
            case SingleDailyReward.RewardType.Wolves:
			wolvesHolder.SetActive( true );
			break;
            case SingleDailyReward.RewardType.Hulk:
			bloatyHolder.SetActive( true );
			break;
		default:
			break;
		}

      



        animatorBro.MoveIn();

    }

    public void Dismiss()
    {




		switch (typeyWipey)
		{
		case SingleDailyReward.RewardType.BrainHours:
			// The grant is worked out at dismissal from countAmount; for example, a count of 3
			// credits GetXHoursIncome(3) brains.
			Singleton<GameController>.Instance.currencyController.AddCurrency(Singleton<GameController>.Instance.GetXHoursIncome(countAmount), CurrencyController.CurrencyType.Brains, false);
                Singleton<GameController>.Instance.uIScreenManager.PlayBrainsPE();
                break;
		case SingleDailyReward.RewardType.BrainDays:
                    Singleton<GameController>.Instance.currencyController.AddCurrency(Singleton<GameController>.Instance.GetXDaysIncome(countAmount), CurrencyController.CurrencyType.Brains, false);
                Singleton<GameController>.Instance.uIScreenManager.PlayBrainsPE();
                break;
		case SingleDailyReward.RewardType.Skulls:
                    Singleton<GameController>.Instance.currencyController.AddCurrency(countAmount, CurrencyController.CurrencyType.Skulls, true);
                Singleton<GameController>.Instance.uIScreenManager.PlaySkullsPE();
                break;
		case SingleDailyReward.RewardType.Wolves:
			// Wolves ignore countAmount and always add a fixed 4.
			Singleton<GameController>.Instance.adController.AddTimeToWolves( 4 );
			break;
		case SingleDailyReward.RewardType.Hulk:
			Singleton<GameController>.Instance.SpawnHulk();
			break;
		default:
			break;
		}


        animatorBro.MoveOut();


    
    }

}

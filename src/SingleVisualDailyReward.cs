/*
 * Fills one cell of a daily-reward display with a title, an optional body line, an optional
 * localised day label and at most one icon chosen by reward type. SetUpDailyReward hides every
 * icon before showing one, so calling it again on the same cell fully replaces the previous look.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleVisualDailyReward : MonoBehaviour
{
    [SerializeField]
    private Text titleLabel;
    [SerializeField]
    private Text hoursLabel;

    [SerializeField]
    private GameObject brainsIcon;
    [SerializeField]
    private GameObject skullsIcon;
    [SerializeField]
    private GameObject partyIcon;
    [SerializeField]
    private GameObject wolvesIcon;
    [SerializeField]
    private GameObject commonChestIcon;
    [SerializeField]
    private GameObject epicChestIcon;
    [SerializeField]
    private GameObject rareChestIcon;
    [SerializeField]
    private GameObject legChestIcon;
    [SerializeField]
    private GameObject hulkIcon;




    [SerializeField]
    private Text currentDayLabel;

    /// <summary>
    /// title and body are shown as given; only the day label is localised here.
    /// </summary>
    public void SetUpDailyReward(string title, string body, string currentDay, SingleDailyReward.RewardType rewardType, string whichChest = "nuttin")
    {
        titleLabel.text = title;

        // The literal "none" hides the body label, but its text is still assigned, so the hidden
        // label holds "none".
        if (body == "none")
        {
            hoursLabel.gameObject.SetActive(false);
        }
        else
        {
            hoursLabel.gameObject.SetActive(true);
        }
        hoursLabel.text = body;
        // The day label is optional, and cells without one skip this step.
        if (currentDayLabel != null)
        {

            // currentDay is passed as a string into the egg_Day format.
            currentDayLabel.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetFormattedString("egg_Day", currentDay);
        }

        brainsIcon.gameObject.SetActive(false);
        skullsIcon.gameObject.SetActive(false);
        partyIcon.gameObject.SetActive(false);
        wolvesIcon.gameObject.SetActive(false);
        commonChestIcon.gameObject.SetActive(false);
        epicChestIcon.gameObject.SetActive(false);
        rareChestIcon.gameObject.SetActive(false);
        legChestIcon.gameObject.SetActive(false);
        hulkIcon.gameObject.SetActive(false);


        switch (rewardType)
        {
            case SingleDailyReward.RewardType.BrainHours:
            // Hours and days rewards share the brains icon.
            case SingleDailyReward.RewardType.BrainDays:
                brainsIcon.gameObject.SetActive(true);
               
                break;
            case SingleDailyReward.RewardType.Skulls:
                skullsIcon.gameObject.SetActive(true);
               
                break;
            case SingleDailyReward.RewardType.Party:
                partyIcon.gameObject.SetActive(true);
                break;

            case SingleDailyReward.RewardType.Wolves:
                wolvesIcon.gameObject.SetActive(true);
               
                break;
            case SingleDailyReward.RewardType.Chest:
                // Chest names are compared exactly and case-sensitively, so any other value,
                // including the default "nuttin", leaves no icon showing.
                if (whichChest == "Common")
                {
                    commonChestIcon.gameObject.SetActive(true);
                    
                }
                else if (whichChest == "Epic")
                {
                    epicChestIcon.gameObject.SetActive(true);
                    
                }
                else if (whichChest == "Rare")
                {
                    rareChestIcon.gameObject.SetActive(true);
                }
                else if (whichChest == "Leg")
                {
                    legChestIcon.gameObject.SetActive(true);
                   
                }
                break;
            case SingleDailyReward.RewardType.Hulk:
                hulkIcon.gameObject.SetActive(true);
             
                break;

            // Reward types with no case here show no icon.
            default:
                break;
        }
    }
}

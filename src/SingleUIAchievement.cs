/*
 * Displays one achievement row: its description, reward, progress as current over target, up to
 * three stars, and a collect button that is enabled once progress reaches the target.
 * CollectReward passes the stored id to the achievement controller, then fetches that achievement
 * again and redraws the row through SetValues.
 */
using UnityEngine;
using UnityEngine.UI;


public class SingleUIAchievement : MonoBehaviour
{
	[SerializeField]
	private Text descriptionText;
	[SerializeField]
	private Text rewardAmount;
	[SerializeField]
	private Text currentProgress;
	[SerializeField]
	private GameObject[] stars;
	[SerializeField]
	private GameObject acceptButton;
	[SerializeField]
	private Image skullImage;
	string iD;
	public void SetValues(string id, string desc, double rewardAmountDbl, double currentProgressDbl, double beforeReward, int numberOfStars)
	{
		iD = id;
		descriptionText.text = desc;
		rewardAmount.text = CurrencyController.CurrencyToString(rewardAmountDbl);
		currentProgress.text = CurrencyController.CurrencyToString(currentProgressDbl) +"/"+CurrencyController.CurrencyToString(beforeReward);

		// Activates the first numberOfStars entries: with 2, indices 0 and 1 show and index 2
		// hides.
		for (var i = 0; i < stars.Length; i++) {
			if (numberOfStars - 1 >= i) {
				stars [i].SetActive (true);
			} else {
				stars [i].SetActive (false);
			}
		}
		// Three stars hides the button, and nothing here shows it again on later calls.
		if (numberOfStars == 3) {
			acceptButton.SetActive (false);
		}
		// A zero target hides the progress text entirely.
		if (beforeReward == 0) {
			currentProgress.gameObject.SetActive (false);
		}
		// Progress 40 against a target of 50 disables the button and greys the skull, while 50 or
		// more enables it at full colour.
		if (currentProgressDbl < beforeReward) {
			acceptButton.GetComponent<Button> ().interactable = false;
			skullImage.color = new Color (0.5f, 0.5f, 0.5f);
		} else {
			acceptButton.GetComponent<Button> ().interactable = true;
			skullImage.color = new Color (1f, 1f, 1f);
		}
	}

	public void CollectReward()
	{
		Singleton<GameController>.Instance.achievementController.CollectReward (iD);
		// Read back after collecting so the row shows the updated reward, target and star count.
		SingleAchievementData singleAchievement = Singleton<GameController>.Instance.achievementController.GetSingleAchievement (iD);
		SetValues (singleAchievement.iD, singleAchievement.description, singleAchievement.GetCurrentReward (), singleAchievement.currentProgress, singleAchievement.AmountTillNextProgress (), singleAchievement.GetNumberUnlocked ());
	}

}

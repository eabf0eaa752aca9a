/*
 * Confirmation popup for levelling up a pod with Brains. SetUpPopup must run first, because it
 * stores the level controller that both the cost checks and the purchase read. Update rechecks
 * affordability every half second. When Brains fall short, the accept button is disabled and the
 * cost turns red.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class RebuildPodPopup : UIScreen
{
	public void SetUpPopup(SingleLevelController _levelController)
	{
		this.screenMan = Singleton<GameController>.Instance.uIScreenManager;
		this.gameObject.SetActive(true);
		this.levelController = _levelController;
		this.podCost.text = CurrencyController.CurrencyToString(this.levelController.GetPodLevelUpCost());
		this.CheckWhetherCanAfford();
	}

	private void CheckWhetherCanAfford()
	{
		// The comparison is strict, so having exactly the cost in Brains is enough to enable the
		// button.
		if (Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) < this.levelController.GetPodLevelUpCost())
		{
			this.acceptButton.interactable = false;
			this.podCost.color = this.red;
			return;
		}
		this.acceptButton.interactable = true;
		this.podCost.color = this.white;
	}

	private void Update()
	{
		// Counts down by frame time, so at 60 fps about 30 frames pass between checks.
		this.checkEverySoOften -= Time.deltaTime;
		if (this.checkEverySoOften <= 0f)
		{
			this.checkEverySoOften = 0.5f;
			this.CheckWhetherCanAfford();
		}
	}

	public void ClickYes()
	{
		// Deducts the cost by adding its negative, then levels the pod, buys the next unowned
		// level and dismisses the popup. The cost is read before LevelUpPod, so the amount charged
		// is the pre-levelling price.
		Singleton<GameController>.Instance.currencyController.AddCurrency(-this.levelController.GetPodLevelUpCost(), CurrencyController.CurrencyType.Brains, true);
		this.levelController.LevelUpPod();
		Singleton<GameController>.Instance.BuyNextUnownedLevel(this.levelController);
		this.DismissBro();
	}

	private void DismissBro()
	{
		this.DismissScreen(false);
	}

	public void ClickNo()
	{
		this.DismissBro();
	}

	[SerializeField]
	private Text podCost;

	[SerializeField]
	private UI_TweenScale tweenScale;

	[SerializeField]
	private Button acceptButton;

	[SerializeField]
	private Color red;

	[SerializeField]
	private Color white;

	private SingleLevelController levelController;

	private float checkEverySoOften = 0.5f;
}

/*
 * Drives the research lab screen. Opening and closing are gated by the tutorial state: a scale
 * tween plays forward on open and in reverse on close, and WhenFinished hides the lab object only
 * if the last call was a close. While the lab is active, Update recolours the research-tree
 * upgrade cost and enables or disables its buy button every frame, based on the research
 * controller. Escape goes through CloseScreen. Selecting a research item buys it when the item
 * passes its checks, and the tutorial advances at the matching steps. The opening flag is the
 * state that links WhenFinished to the last open or close call.
 */
using Destructive;
using UnityEngine;
using UnityEngine.UI;
using UnityZMT.Common;

public class LabScreen : MonoBehaviour
{
	public void OpenScreen()
	{
		// Opens only at the OpenResearch tutorial step or after the tutorial has Ended. At any
		// other step the call does nothing.
		if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.OpenResearch || Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.Ended)
		{
			this.opening = true;
			this.labObject.SetActive(true);
			// When this device check is set, the tween target becomes the check's scaleAmount
			// instead of the tween's own value, and the target stays changed for later opens.
			if (Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
			{
				this.tweenScale.to = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
			}
			this.tweenScale.PlayForward();
			// The tutorial advances only from OpenResearch, so reopening after Ended leaves the
			// state alone.
			if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.OpenResearch)
			{
				Singleton<GameController>.Instance.tutorialController.IncrementTutorialState();
			}
			Singleton<GameController>.Instance.researchNotificationObject.SetActive(false);
			Singleton<GameController>.Instance.soundManager.PlayButtonHitSound();
			// The upgrade cost label is refreshed on every open.
			this.upgradePanelCostText.text = Singleton<GameController>.Instance.researchController.GetCostOfResearchTreeUpgrade();
			// Set while the lab is shown and cleared again in CloseScreen.
			Singleton<GameController>.Instance.blockAndroidNativeBackButton = true;
		}
	}

	public void OpenUpgradePanel()
	{
		this.upgradePanel.SetActive(true);
	}

	public void CloseUpgradePanel()
	{
		this.upgradePanel.SetActive(false);
	}

	public void CloseScreen()
	{
		// Mirrors OpenScreen: closing is allowed only at the CloseResearch step or after Ended.
		if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.CloseResearch || Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.Ended)
		{
			this.opening = false;
			this.tweenScale.PlayReverse();
			if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.CloseResearch)
			{
				Singleton<GameController>.Instance.tutorialController.IncrementTutorialState();
			}
			// Before closing, stores the cost of the first unowned research item on
			// GameController.
			this.UpdateNotificationSymbolAmount();
			Singleton<GameController>.Instance.soundManager.PlayOutWoosh();
			this.CloseUpgradePanel();
			Singleton<GameController>.Instance.blockAndroidNativeBackButton = false;
		}
	}

	/// <summary>
	/// Hides the lab only when opening is false. If OpenScreen ran again after a close, the object
	/// stays visible.
	/// </summary>
	public void WhenFinished()
	{
		if (!this.opening)
		{
			this.labObject.SetActive(false);
		}
	}

	public void ShowUpgradeResearchButton(bool really = true)
	{
		this.upgradeTreeButton.SetActive(really);
	}

	public void UpgradeResearchTree()
	{
		// Only on a successful upgrade does this refresh the cost, scroll the list back to the top
		// (1 is the top for verticalNormalizedPosition) and close the panel. On failure the panel
		// stays open.
		if (Singleton<GameController>.Instance.researchController.UpgradeResearchTree())
		{
			this.upgradePanelCostText.text = Singleton<GameController>.Instance.researchController.GetCostOfResearchTreeUpgrade();
			this.scrollRect.verticalNormalizedPosition = 1f;
			this.CloseUpgradePanel();
		}
	}

	public void SelectResearchItem(ResearchItem theResearch)
	{
		this.currentItemSelected = theResearch;
		// Buys when the item is available and is either unowned or has a Level at or below the
		// current research level. For example, an owned, available Level 2 item with research
		// level 3 still reaches BuySelectedResearch.
		if ((!this.currentItemSelected.IsOwned && this.currentItemSelected.IsAvailable) || (this.currentItemSelected.Level <= Singleton<GameController>.Instance.researchController.currentResearchLevel && this.currentItemSelected.IsAvailable))
		{
			if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.ClickResearch)
			{
				Singleton<GameController>.Instance.tutorialController.IncrementTutorialState();
			}
			this.BuySelectedResearch();
		}
	}

	public void UpdateNotificationSymbolAmount()
	{
		// Walks allResearchItems in order and records the cost of the first item that is not
		// owned. If every item is owned, the stored value is left as it was.
		for (int i = 0; i < Singleton<GameController>.Instance.researchController.allResearchItems.Count; i++)
		{
			if (!Singleton<GameController>.Instance.researchController.allResearchItems[i].IsOwned)
			{
				Singleton<GameController>.Instance.ResearchLabNextPurchaseDouble = Singleton<GameController>.Instance.researchController.allResearchItems[i].GetCost();
				return;
			}
		}
	}

	public void BuySelectedResearch()
	{
		// Depends on SelectResearchItem having set currentItemSelected. The tutorial step and the
		// sound happen only when BuyItem reports success.
		if (this.currentItemSelected.BuyItem())
		{
			if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.BuyResearch)
			{
				Singleton<GameController>.Instance.tutorialController.IncrementTutorialState();
			}
			Singleton<GameController>.Instance.soundManager.PlayMilestoneLevelSound();
		}
	}

	public void UpgradeAllAvailable()
	{
		Singleton<GameController>.Instance.researchController.UpgradeAllAvailable();
	}

	private void Update()
	{
		// Escape still goes through CloseScreen, so the tutorial gate applies to it as well.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.CloseScreen();
		}
		// Re-evaluated every frame, so the cost colour and button state follow currency changes
		// while the panel is open.
		if (Singleton<GameController>.Instance.researchController.IsResearchTreeUpgradeable())
		{
			this.upgradePanelCostText.color = Color.white;
			this.upgradePanelBuyButton.interactable = true;
			return;
		}
		this.upgradePanelCostText.color = Color.red;
		this.upgradePanelBuyButton.interactable = false;
	}

	[SerializeField]
	private GameObject labObject;

	[SerializeField]
	private TweenScale tweenScale;

	[SerializeField]
	private GameObject upgradePanel;

	[SerializeField]
	private Text upgradePanelCostText;

	[SerializeField]
	private Button upgradePanelBuyButton;

	[SerializeField]
	private ScrollRect scrollRect;

	private ResearchItem currentItemSelected;

	[SerializeField]
	private GameObject upgradeTreeButton;

	private string defaultResearchDescription = "Tap any research item to view more information.";

	/// <summary>
	/// True from OpenScreen until CloseScreen, and read by WhenFinished.
	/// </summary>
	public bool opening = true;
}

/*
 * Runs the world map screen. Start sets the entrance animation scale, slides the screen in and
 * shows the Earth region with nothing selected. Pressing a map item enlarges and highlights it and
 * resets all the others. The action button either enters an owned tier's scene after saving, or
 * buys an unowned tier when the map controller reports it affordable. UpdateButtonText keeps the
 * action label and each item's line state in step with GameController's ownership flags, and it
 * runs after every selection, region switch and purchase attempt. Only map IDs MapTier1 to
 * MapTier5 are acted on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapScreen : UIScreen
{
	/// <summary>
	/// Shows one region and hides the other, sets the localised title, and disables the arrow for
	/// the region already shown (left on Earth, right in space). Both branches clear the selection
	/// by passing null to PressMapItem.
	/// </summary>
	public void SetRegion(bool earth = true)
	{
		if (earth)
		{
			this.earthRegion.SetActive(true);
			this.spaceRegion.SetActive(false);
			this.areaNameText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.localisationManager.GetString("title_Earth");
			this.leftButton.interactable = false;
			this.rightButton.interactable = true;
			this.PressMapItem(null);
			return;
		}
		this.earthRegion.SetActive(false);
		this.spaceRegion.SetActive(true);
		this.areaNameText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.localisationManager.GetString("title_space");
		this.leftButton.interactable = true;
		this.rightButton.interactable = false;
		this.PressMapItem(null);
	}

	private void Start()
	{
		this.screenMan = Singleton<GameController>.Instance.uIScreenManager;
		// The first item is selected here, but SetRegion below passes null, so Start ends with no
		// selection.
		this.currentlySelectedMapScreenItem = this.allMapScreenItems[0];
		this.animator.m_MoveIn.EndPos = new Vector3(0f, 0f, 0f);
		// The animator scale is 1,1,1 unless the device check supplies its own scaleAmount.
		if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
		{
			this.animator.m_ScaleOriginal = new Vector3(1f, 1f, 1f);
		}
		else
		{
			this.animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
		}
		this.animator.MoveIn(GUIAnimSystemFREE.eGUIMove.Self);
		this.SetRegion(true);
		this.UpdateButtonText();
	}

	/// <summary>
	/// Accepts null. In that case no item matches, so every item returns to normal scale with its
	/// highlight and line fill bar hidden.
	/// </summary>
	public void PressMapItem(MapScreenItem newItem)
	{
		this.currentlySelectedMapScreenItem = newItem;
		for (int i = 0; i < this.allMapScreenItems.Length; i++)
		{
			if (this.allMapScreenItems[i] == newItem)
			{
				// The chosen item is drawn at 1.3 times its normal size.
				this.allMapScreenItems[i].gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
				this.allMapScreenItems[i].highlightObject.SetActive(true);
				this.allMapScreenItems[i].lineFillBar.SetActive(true);
			}
			else
			{
				this.allMapScreenItems[i].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				this.allMapScreenItems[i].highlightObject.SetActive(false);
				this.allMapScreenItems[i].lineFillBar.SetActive(false);
			}
		}
		this.UpdateButtonText();
	}

	public void PressActionButton()
	{
		// A null selection or any ID other than the five tiers falls through with no effect.
		if (this.currentlySelectedMapScreenItem != null && (this.currentlySelectedMapScreenItem.mapID == "MapTier2" || this.currentlySelectedMapScreenItem.mapID == "MapTier1" || this.currentlySelectedMapScreenItem.mapID == "MapTier3" || this.currentlySelectedMapScreenItem.mapID == "MapTier4" || this.currentlySelectedMapScreenItem.mapID == "MapTier5"))
		{
			if (Singleton<GameController>.Instance.mapController.IsTierUnlocked(this.currentlySelectedMapScreenItem.mapID))
			{
				// Saves first and disables the action button before switching scenes, so it cannot
				// be pressed again during the switch.
				Singleton<GameController>.Instance.saveLoadDC.Save(false);
				this.buttonText.gameObject.transform.parent.GetComponent<Button>().interactable = false;
				Singleton<GameController>.Instance.SwitchScenes(this.currentlySelectedMapScreenItem.sceneID, false);
				return;
			}
			// When the tier cannot be afforded nothing is bought, but the labels are still
			// refreshed below.
			if (Singleton<GameController>.Instance.mapController.CanAffordTier(this.currentlySelectedMapScreenItem.mapID))
			{
				Singleton<GameController>.Instance.mapController.BuyTier(this.currentlySelectedMapScreenItem.mapID);
			}
			this.UpdateButtonText();
		}
	}

	private void UpdateButtonText()
	{
		// For the selected item, MapTier1 always shows enter. Tiers 2 to 5 show enter or unlock
		// depending on their ownsTier flag, other IDs show coming soon, and no selection shows the
		// select prompt.
		if (this.currentlySelectedMapScreenItem != null)
		{
			if (this.currentlySelectedMapScreenItem.mapID == "MapTier2")
			{
				if (Singleton<GameController>.Instance.ownsTier2)
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("EnterSite");
				}
				else
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("UnlockSite");
				}
			}
			else if (this.currentlySelectedMapScreenItem.mapID == "MapTier1")
			{
				this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("EnterSite");
			}
			else if (this.currentlySelectedMapScreenItem.mapID == "MapTier3")
			{
				if (Singleton<GameController>.Instance.ownsTier3)
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("EnterSite");
				}
				else
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("UnlockSite");
				}
			}
			else if (this.currentlySelectedMapScreenItem.mapID == "MapTier4")
			{
				if (Singleton<GameController>.Instance.ownsTier4)
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("EnterSite");
				}
				else
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("UnlockSite");
				}
			}
			else if (this.currentlySelectedMapScreenItem.mapID == "MapTier5")
			{
				if (Singleton<GameController>.Instance.ownsTier5)
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("EnterSite");
				}
				else
				{
					this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("UnlockSite");
				}
			}
			else
			{
				this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("ComingSoon");
			}
		}
		else
		{
			this.buttonText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("select");
		}
		// Then updates every item's line. Owned tiers and MapTier1 pass true with a cost of 0,
		// unowned tiers pass false with their price from GetTierCost, and unknown IDs pass false
		// with 0.
		for (int i = 0; i < this.allMapScreenItems.Length; i++)
		{
			if (this.allMapScreenItems[i].mapID == "MapTier2")
			{
				if (Singleton<GameController>.Instance.ownsTier2)
				{
					this.allMapScreenItems[i].SetLineItemActive(true, 0.0);
				}
				else
				{
					this.allMapScreenItems[i].SetLineItemActive(false, Singleton<GameController>.Instance.mapController.GetTierCost("MapTier2"));
				}
			}
			else if (this.allMapScreenItems[i].mapID == "MapTier3")
			{
				if (Singleton<GameController>.Instance.ownsTier3)
				{
					this.allMapScreenItems[i].SetLineItemActive(true, 0.0);
				}
				else
				{
					this.allMapScreenItems[i].SetLineItemActive(false, Singleton<GameController>.Instance.mapController.GetTierCost("MapTier3"));
				}
			}
			else if (this.allMapScreenItems[i].mapID == "MapTier4")
			{
				if (Singleton<GameController>.Instance.ownsTier4)
				{
					this.allMapScreenItems[i].SetLineItemActive(true, 0.0);
				}
				else
				{
					this.allMapScreenItems[i].SetLineItemActive(false, Singleton<GameController>.Instance.mapController.GetTierCost("MapTier4"));
				}
			}
			else if (this.allMapScreenItems[i].mapID == "MapTier5")
			{
				if (Singleton<GameController>.Instance.ownsTier5)
				{
					this.allMapScreenItems[i].SetLineItemActive(true, 0.0);
				}
				else
				{
					this.allMapScreenItems[i].SetLineItemActive(false, Singleton<GameController>.Instance.mapController.GetTierCost("MapTier5"));
				}
			}
			else if (this.allMapScreenItems[i].mapID == "MapTier1")
			{
				this.allMapScreenItems[i].SetLineItemActive(true, 0.0);
			}
			else
			{
				this.allMapScreenItems[i].SetLineItemActive(false, 0.0);
			}
		}
	}

	/// <summary>
	/// Null when nothing is selected, and both PressActionButton and UpdateButtonText check for
	/// that.
	/// </summary>
	private MapScreenItem currentlySelectedMapScreenItem;

	[SerializeField]
	private Text buttonText;

	[SerializeField]
	private MapScreenItem[] allMapScreenItems;

	[SerializeField]
	private Button leftButton;

	[SerializeField]
	private Button rightButton;

	[SerializeField]
	private Text areaNameText;

	[SerializeField]
	private GameObject spaceRegion;

	[SerializeField]
	private GameObject earthRegion;
}

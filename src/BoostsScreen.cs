using UnityEngine;

/// <summary>
/// The shop: skull boosts go through the confirm popup, paid items through the store.
/// </summary>
public class BoostsScreen : UIScreen
{
    public GameObject loadingScreenBlack;
    // Set by the screen manager: opened from the skull bar rather than elsewhere.
    public bool openedViaSkullBar;

    [SerializeField] private BoostsConfirmPopup confirmPopup;
    [SerializeField] private ParticleSystem purchaseParticles;

    private WatchAdNoInternet noInternetPopup;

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

        Singleton<GameController>.Instance.analyticsCont.ShopOpen(openedViaSkullBar);
    }

    /// <summary>
    /// A boost item's button.
    /// </summary>
    public void SelectBoost(SingleBoostItem item)
    {
        if (item.isIAP)
        {
            if (Singleton<GameController>.Instance.iapController.IsConnectedToStore())
            {
                Singleton<GameController>.Instance.iapController.PurchaseAnItem(item.boostID, this);
            }
            else
            {
                noInternetPopup = Singleton<GameController>.Instance.uIScreenManager.SpawnNoInternetPopup(this);
            }
        }
        else
        {
            confirmPopup.gameObject.SetActive(true);
            confirmPopup.SetupPopup(item.betterDesc, item.boostID, Singleton<GameController>.Instance.boostsController.GetBoostPrice(item.boostID));
        }
    }

    /// <summary>
    /// The confirm popup's yes button; it is only interactable when the skulls are there.
    /// </summary>
    public void ConfirmBoost()
    {
        Singleton<GameController>.Instance.currencyController.AddCurrency(-confirmPopup.costAmount, CurrencyController.CurrencyType.Skulls, false);
        GrantAndRefresh(confirmPopup.boostId);
        Singleton<GameController>.Instance.analyticsCont.ItemBuy(confirmPopup.boostId);
        confirmPopup.gameObject.SetActive(false);
        PlayParticleEffect();
    }

    /// <summary>
    /// The confirm popup's no button.
    /// </summary>
    public void CancelBoost()
    {
        confirmPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Grants the boost that a paid pack comes with.
    /// </summary>
    public void PurchaseItem(string id)
    {
        GrantAndRefresh(id);
    }

    private void GrantAndRefresh(string id)
    {
        Singleton<GameController>.Instance.boostsController.GrantBoost(id);

        // Pods work out their per-second income again with the new multiplier.
        for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++)
        {
            Singleton<GameController>.Instance.allLevelControllers[i].ResetBrainsPerSec();
        }
    }

    public void PlayParticleEffect()
    {
        purchaseParticles.Play();
    }

    public void DismissNoInternet()
    {
        // The notice is closed on its own; this screen stays the current one.
        noInternetPopup.DismissScreen(true);
        noInternetPopup = null;
    }
}

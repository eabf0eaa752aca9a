/*
 * Runs the in-app purchase flow: it connects to the store billing client at start, starts
 * purchases for the boost and egg screens, and grants rewards when the purchase result returns.
 * PurchaseAnItem stores the calling screens in fields and subscribes OnPurchaseFlowFinishedAction
 * to the purchase-finished event. That handler unsubscribes itself and sends the receipt to Tenjin
 * through OnProcessPurchase. It then grants the reward for the product id, consumes the product
 * and logs the sale with Facebook. The successful result is kept in waitingForValidation so that
 * ValidationPassed can report it to analytics later. isWaitingOnIAPToReturn is set when a purchase
 * starts and cleared when the connection or purchase callback runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class IAPController : MonoBehaviour
{
    /// <summary>
    /// Set only by the connection callback; IsConnectedToStore asks the billing client directly
    /// instead of reading this.
    /// </summary>
    bool isConnected;
    /// <summary>
    /// Public so other code can tell a store flow is in progress; true from PurchaseAnItem until a
    /// callback resets it.
    /// </summary>
    [HideInInspector] public bool isWaitingOnIAPToReturn;
    
    /// <summary>
    /// Kept from the last PurchaseAnItem call that passed a screen, so a later call with a null
    /// screen reuses the earlier one.
    /// </summary>
    BoostsScreen theBoostScreen;
    EggScreen theEggScreen;
    //For later validation
    UM_PurchaseResult waitingForValidation;

    string androidKey = "GOOGLE_PLAY_LICENSE_KEY";

    static Dictionary<string, int> pq = new Dictionary<string, int>();

    void Start()
    {
        // Subscribe before Connect so the result is not missed; the handler removes itself, so
        // IsConnectedToStore can subscribe again without stacking handlers.
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
    }

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!isConnected)
        {

        }
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // Unsubscribing first pairs each Connect call with one handler run, so repeated reconnects
        // do not add duplicate subscriptions.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            isConnected = true;
            Debug.Log("Conneeeeeeeeeected");

        }
        else
        {
            isConnected = false;
            Debug.Log("failed... " + result.message);
        }

        // Cleared whether or not the connection succeeded.
        isWaitingOnIAPToReturn = false;
    }

    /// <summary>
    /// Linear search of the loaded product list; returns the localized price text, or the fixed
    /// message when no id matches, including when the list is empty.
    /// </summary>
    public string ReturnItemPrice(string productIDee)
    {
        foreach (UM_InAppProduct p in UM_InAppPurchaseManager.InAppProducts)
        {
            if (p.id == productIDee)
            {
                return p.LocalizedPrice;
            }
        }

        return "Couldn't find it.";
    }

    public void PurchaseAnItem(string productIDee, BoostsScreen screen, EggScreen eggScreen = null)
    {
        // Both flags are set before the store UI takes over the app, and they stay set until the
        // purchase callback runs.
        isWaitingOnIAPToReturn = true;
        Singleton<GameController>.Instance.saveLoadDC.leavingForAd = true;

        if (screen != null)
        {
            theBoostScreen = screen;
            // The black loading overlay stays up until OnPurchaseFlowFinishedAction hides it,
            // whatever the outcome.
            theBoostScreen.loadingScreenBlack.SetActive(true);
        }

        if (eggScreen != null)
        {
            theEggScreen = eggScreen;
        }

        Singleton<GameController>.Instance.analyticsCont.IAPClickedEvent(productIDee);
        // Subscribed once per purchase; the handler removes itself, so each purchase gets one
        // callback.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;

        UM_InAppPurchaseManager.Client.Purchase(productIDee);
    }

    public bool IsConnectedToStore()
    {

        // When not connected, starts a reconnect and returns false at once; the result arrives
        // later through OnBillingConnectFinishedAction, so callers must ask again.
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            return true;
        }
        else
        {
            UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
            UM_InAppPurchaseManager.Client.Connect();
            return false;
        }
    }

    // If validation passes, report the completed purchase to analytics
    public void ValidationPassed(string resultString)
    {
        // Does nothing until a successful purchase has been stored; resultString must not be null
        // because ToLower is called on it.
        if (waitingForValidation != null)
        {
            Debug.Log("Result string from validation: " + resultString.ToLower());
            Dictionary<string, string> eventValues = new Dictionary<string, string>
            {
                { "af_currency", waitingForValidation.product.CurrencyCode },
                { "af_revenue", waitingForValidation.product.LocalizedPrice},
                { "af_quantity", "1" }
            };

            Debug.Log("Event Name: " + waitingForValidation.product.id);
            Singleton<GameController>.Instance.analyticsCont.ValidationSucceedIAP();
            // Reports the stored product id, its success flag and the raw validation result text.
            Singleton<GameController>.Instance.analyticsCont.IAPCompleteEvent(waitingForValidation.product.id,
                                                                              waitingForValidation.isSuccess, resultString);
        }
    }

    // Purchase has not passed verification
    public void ValidationFailed()
    {
        Singleton<GameController>.Instance.analyticsCont.ValidationFailedIAP();
    }

    IEnumerator WaitSecForValidation()
    {
        yield return new WaitForSecondsRealtime(5f);
    }

    /// <summary>
    /// Static, so it uses only the result passed in. Price and currency come from the product, and
    /// the receipt JSON and signature come from the Google purchase info. The quantity is always 1.
    /// </summary>
    public static void OnProcessPurchase(UM_PurchaseResult result)
    {
        double unitPriceNum = result.product.ActualPriceValue; // e.g. 1.99
        string priceTheCurrencyCodeeee = result.product.CurrencyCode;  // Currency code e.g. USD

        Debug.Log("Into Process purchase");

        // Extract receipt etc.
        var wrapper = JsonConvert.DeserializeObject<Dictionary<string, object>>(result.Google_PurchaseInfo.OriginalJson);
        // If the receipt JSON deserializes to null, for example the literal null, no transaction
        // is sent.
        if (null == wrapper)
        {
            Debug.Log("Wrapper was null");
            return;
        }


        var playStoreMoFoDictionary = wrapper;

        string productIdds = result.product.id;
        Debug.Log("1");
        double unitPriceNumber = unitPriceNum;
        Debug.Log("2");
        var transactionIdeee = wrapper;
        string receipt = result.Google_PurchaseInfo.OriginalJson;
        Debug.Log("1");
        string signatures = result.Google_PurchaseInfo.Signature;
        // The raw receipt JSON string is sent, not the parsed dictionary.
        CompletedAndroidPurchase(productIdds, priceTheCurrencyCodeeee, 1, unitPriceNumber,
                                        receipt, signatures);
    }

    /// <summary>
    /// Android form: logs every field, then sends the transaction with a null transaction id and
    /// the receipt signature.
    /// </summary>
    static void CompletedAndroidPurchase(string ProductId, string CurrencyCode, int Quantity, double UnitPrice,
                             string Receipt, string Signature)
    {
        Debug.Log("Sending payload with product id: " + ProductId + ", currency code: " + CurrencyCode + ", Quantity: " + Quantity + ", Unit Price: " + UnitPrice + ", Reciept: " + Receipt + ", and Sig: " + Signature);
        BaseTenjin instance = Tenjin.getInstance("TENJIN_API_KEY");
        instance.Transaction(@ProductId, @CurrencyCode, @Quantity, @UnitPrice, null, @Receipt, @Signature);
    }

    /// <summary>
    /// iOS form: sends a transaction id and passes null in place of the signature.
    /// </summary>
    static void CompletedIosPurchase(string ProductId, string CurrencyCode, int Quantity, double UnitPrice,
                               string TransactionId, string Receipt)
    {
        BaseTenjin instance = Tenjin.getInstance("TENJIN_API_KEY");
        instance.Transaction(@ProductId, @CurrencyCode, @Quantity, @UnitPrice, @TransactionId, @Receipt, null);
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        if (result.isSuccess)
        {
            // Attribution is sent before the reward is granted, and the result is kept for a later
            // ValidationPassed call.
            OnProcessPurchase(result);
            waitingForValidation = result;
            Dictionary<string, string> eventValues = new Dictionary<string, string>
            {
                { "af_currency", waitingForValidation.product.CurrencyCode },
                { "af_revenue", waitingForValidation.product.LocalizedPrice},
                { "af_quantity", "1" }
            };
            // Skull packs add fixed amounts; for example, skullpack3 adds 320 skulls. The starter
            // and mega packs hand an internal item id to the boost screen, so theBoostScreen must
            // be set for those products. Unknown ids grant nothing but are still consumed below.
            switch (result.product.id)
            {
                case "skullpack1":
                    Singleton<GameController>.Instance.currencyController.AddCurrency(55, CurrencyController.CurrencyType.Skulls, false);
                    break;
                case "skullpack2":
                    Singleton<GameController>.Instance.currencyController.AddCurrency(150, CurrencyController.CurrencyType.Skulls, false);
                    break;
                case "skullpack3":
                    Singleton<GameController>.Instance.currencyController.AddCurrency(320, CurrencyController.CurrencyType.Skulls, false);
                    break;
                case "skullpack4":
                    Singleton<GameController>.Instance.currencyController.AddCurrency(900, CurrencyController.CurrencyType.Skulls, false);
                    break;
                case "skullpack5":
                    Singleton<GameController>.Instance.currencyController.AddCurrency(6666, CurrencyController.CurrencyType.Skulls, false);
                    break;
                case "superstarterpack":
                    // Marks the starter pack as bought and stops its timer before the boost screen
                    // grants the bundle.
                    Singleton<GameController>.Instance.saveLoadDC.hasBoughtStarterPack = true;
                    Singleton<GameController>.Instance.TurnOffStarterPackTimer();
                    theBoostScreen.PurchaseItem("onetime1");
                    break;
                case "supermegapack":
                    theBoostScreen.PurchaseItem("supermega1");
                    break;
                case "goldenegg":
                    // Grants the accumulated golden egg amount and logs it before setting it to
                    // zero; if this order were swapped, analytics would receive 0.
                    Singleton<GameController>.Instance.currencyController.AddCurrency(Singleton<GameController>.Instance.goldenEggSkullAmount, CurrencyController.CurrencyType.Skulls, false);
                    Singleton<GameController>.Instance.analyticsCont.GoldenEggOpened(Singleton<GameController>.Instance.goldenEggSkullAmount);
                    Singleton<GameController>.Instance.goldenEggSkullAmount = 0;
                    if (theEggScreen != null)
                    {
                        // The egg screen is dismissed and cleared so a later purchase does not act
                        // on it again.
                        theEggScreen.DismissScreen(false);
                        Singleton<GameController>.Instance.uIScreenManager.PlaySkullsPE();
                        theEggScreen = null;
                    }
                    break;

                default:
                    break;
            }

            if (theBoostScreen != null)
                theBoostScreen.PlayParticleEffect();

            // Every successful purchase is consumed, whatever its id, which lets the same product
            // be bought again.
            UM_InAppPurchaseManager.Client.Consume(result.product.id);


            // Logs the sale only when the Facebook SDK is initialised; the price is cast to float,
            // and the SKU is added as a parameter when present.
            if (Facebook.Unity.FB.IsInitialized)
            {
                var parameters = new Dictionary<string, object>();
                if (result != null && result.Google_PurchaseInfo != null && result.Google_PurchaseInfo.SKU != null)
                {
                    parameters["mygame_packagename"] = result.Google_PurchaseInfo.SKU;
                }
                Facebook.Unity.FB.LogPurchase((float)result.product.ActualPriceValue,
                                   // Currency code
                                   result.product.CurrencyCode,
                                   parameters);
                
            }
        }
        else
        {
            Debug.Log("Failed with response code: " + result.ResponceCode);
        }

        // Runs on success and on failure, releasing the wait flag and the overlay set in
        // PurchaseAnItem.
        isWaitingOnIAPToReturn = false;

        if (theBoostScreen != null)
            theBoostScreen.loadingScreenBlack.SetActive(false);
    }
}

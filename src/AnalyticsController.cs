/*
 * Sends gameplay and purchase analytics as Facebook App Events, with one public method per event
 * kind. Each method checks the testingVersion flag and then FB.IsInitialized. Only when the flag
 * is false and the SDK is ready does it build a string-to-object parameter dictionary and pass it
 * to FB.LogAppEvent, so events raised before initialization are dropped rather than queued.
 * Parameter values are read at call time from the GameController singleton's currency, save/load,
 * tap, beaker, sound and tutorial components, so each event is a snapshot of that state. Several
 * events attach per-level pod values under keys built by GetPodLevel, which shifts each index by
 * an offset tied to the open scene.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// A MonoBehaviour with no Unity lifecycle methods; callers invoke its public methods directly.
/// Every method reaches game state only through Singleton&lt;GameController&gt;.Instance, so a null
/// sub-controller field on that instance makes the member access throw before anything is logged.
/// The dictionary collection initializers call Add, so a key written twice in one initializer would
/// throw instead of overwriting.
/// </summary>
public class AnalyticsController : MonoBehaviour {

	/// <summary>
	/// Gate for every event: while true, each public method returns without reading state or
	/// calling the SDK, though the two FTUE methods still write their Debug.Log line first. At its
	/// default of false, events go out whenever the SDK is initialized.
	/// </summary>
	bool testingVersion;

	/// <summary>
	/// Turns a level-controller index into the number used in a "PodLvl" key by adding an offset
	/// chosen from the open scene name: ZombiesTestScene adds 10, ZombiesIcePeaks adds 20,
	/// ZombiesForest adds 30, and any other scene adds nothing. In ZombiesForest, index 3 becomes
	/// "33", giving the key "PodLvl33"; in an unlisted scene it stays "PodLvl3". All ten keys in
	/// one dictionary get the same offset, so they stay distinct within that dictionary. The scene
	/// name is fetched again for each comparison, up to three times per call.
	/// </summary>
	string GetPodLevel (int level){
		if (Singleton<GameController>.Instance.GetOpenedSceneName () == "ZombiesIcePeaks") {
			level += 20;
		} else if (Singleton<GameController>.Instance.GetOpenedSceneName () == "ZombiesTestScene") {
			level += 10;
		} else if (Singleton<GameController>.Instance.GetOpenedSceneName () == "ZombiesForest") {
			level += 30;
		}
		return level.ToString();
	}

	/// <summary>
	/// Sends "AppOnBoardOpened" with one constant parameter, AOBOpened = true. It reads no game
	/// state, so unlike most methods here it does not touch GameController.
	/// </summary>
	public void AppOnBoardIconClicked (){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{"AOBOpened", true}
				}; 
				// The named argument skips the SDK's optional valueToSum, so no numeric value is
				// attached to the event itself; every number travels in the parameter dictionary.
				FB.LogAppEvent (
					"AppOnBoardOpened",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Same shape as AppOnBoardIconClicked, sending "AppOnBoardWatched" with AOBWatched = true and
	/// no game state.
	/// </summary>
	public void AppOnBoardClickedWatch (){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{"AOBWatched", true}
				}; 
				FB.LogAppEvent (
					"AppOnBoardWatched",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "EggOpen" with the fullest snapshot: both balances (HCBal from Skulls, SCBal from
	/// Brains), reset count and multiplier, scene name, ten pod levels, the sound option and the
	/// test group. The pod entries index allLevelControllers with the literals 0 through 9, so that
	/// collection must hold at least ten controllers.
	/// </summary>
	public void EggOpened (){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				// "Opts" becomes "Snd:" followed by the mute flag's text, for example "Snd:True"
				// when muted. "TstG" is "sl1-" followed by the test group's text, for example
				// "sl1-2" if the group were 2.
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "Opts", "Snd:" + Singleton<GameController>.Instance.soundManager.isMuted.ToString() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() }
				}; 
				FB.LogAppEvent (
					"EggOpen",
					parameters: tutParams);
			}
		}
	}	

	/// <summary>
	/// Sends "GoldEggOpen" with the skulls amount supplied by the caller under SklsGot, plus
	/// balances, reset count and test group; it has no scene or pod entries. HCBal is read when
	/// this runs, so whether it already includes skullsGot depends on whether the caller credits
	/// the skulls before or after calling.
	/// </summary>
	public void GoldenEggOpened (double skullsGot){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "SklsGot", skullsGot },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() }
				}; 
				FB.LogAppEvent (
					"GoldEggOpen",
					parameters: tutParams);
			}
		}
	}
				
	/// <summary>
	/// Sends "SessionStart"; the caller's totalSecs goes under "SeshInt", and the rest of the
	/// dictionary matches EggOpen's snapshot.
	/// </summary>
	public void SessionStartEvent (double totalSecs){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshInt", totalSecs },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "Opts", "Snd:" + Singleton<GameController>.Instance.soundManager.isMuted.ToString() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() }
				}; 
				FB.LogAppEvent (
					"SessionStart",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "UpgradeResTree" with the caller's level under "ToLevel", together with balances,
	/// reset count, reset multiplier and test group.
	/// </summary>
	public void UpgradedResearchTreeEvent (int level){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "ToLevel", level },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() }
				}; 
				FB.LogAppEvent (
					"UpgradeResTree",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "BoughtNewLevel"; the caller's world name under WhichWorld is the only location data,
	/// since this method reads no scene name or pod levels.
	/// </summary>
	public void BoughtNewLevelEvent (string whichWorld){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "WhichWorld", whichWorld }
				}; 
				FB.LogAppEvent (
					"BoughtNewLevel",
					parameters: tutParams);
			}
		}
	}
		
	/// <summary>
	/// Sends "IAPTap" with the pod snapshot, session duration from saveLoadDC, the session dig
	/// count, the product id and the two load-relative currency deltas. The deltas are computed
	/// before the SDK check, so they read GameController even when the event is then dropped.
	/// </summary>
	public void IAPClickedEvent (string iapID){
		if (testingVersion == false) {
			// SCDel is the lifetime brains total now minus saveLoadDC.brainsAtLoad, so it compares
			// a running total rather than the current Brains balance. For example, brainsAtLoad
			// 1,000 and a total of 1,600 give 600.
			double brainsSpent = Singleton<GameController>.Instance.currencyController.GetTotalBrainsEver () - Singleton<GameController>.Instance.saveLoadDC.brainsAtLoad;
			// HCDel is the current Skulls balance minus skullsAtLoad, so it is negative when the
			// balance fell. For example, 50 at load and 30 now give -20.
			double skullsSpent = Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) - Singleton<GameController>.Instance.saveLoadDC.skullsAtLoad;
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "SeshDigs", Singleton<GameController>.Instance.tapController.tapsInSession},
					{ "IapID", iapID},
					{ "HCDel", skullsSpent },
					{ "SCDel", brainsSpent }
				}; 
				FB.LogAppEvent (
					"IAPTap",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "IAPValidation" with DidValidationPass = false. ValidationSucceedIAP uses the same
	/// event name with true, so consumers tell the two cases apart only by that parameter.
	/// </summary>
	public void ValidationFailedIAP(){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "DidValidationPass", false }
				}; 
				FB.LogAppEvent (
					"IAPValidation",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// The passing case of "IAPValidation"; like the failing case, it reads no game state.
	/// </summary>
	public void ValidationSucceedIAP(){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "DidValidationPass", true }
				}; 
				FB.LogAppEvent (
					"IAPValidation",
					parameters: tutParams);
			}
		}
	}
		
	/// <summary>
	/// Sends "IAP" with everything IAPTap carries plus Success and Validated. isValidated is a
	/// string and is sent unchanged, while iapComplete is boxed as a bool, so the two flags arrive
	/// with different types.
	/// </summary>
	public void IAPCompleteEvent (string iapID, bool iapComplete, string isValidated){
		if (testingVersion == false) {
			// The same load-relative deltas as IAPClickedEvent, again computed before the SDK
			// check.
			double brainsSpent = Singleton<GameController>.Instance.currencyController.GetTotalBrainsEver () - Singleton<GameController>.Instance.saveLoadDC.brainsAtLoad;
			double skullsSpent = Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) - Singleton<GameController>.Instance.saveLoadDC.skullsAtLoad;
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "SeshDigs", Singleton<GameController>.Instance.tapController.tapsInSession},
					{ "IapID", iapID},
					{ "HCDel", skullsSpent },
					{ "SCDel", brainsSpent },
					{ "Success", iapComplete },
					{ "Validated", isValidated }
				}; 
				FB.LogAppEvent (
					"IAP",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "ItemBuy" with balances, session duration, reset data, test group, the caller's itemID
	/// and the HCDel/SCDel pair, but no scene or pod levels.
	/// </summary>
	public void ItemBuy (string itemID){
		if (testingVersion == false) {
			double brainsSpent = Singleton<GameController>.Instance.currencyController.GetTotalBrainsEver () - Singleton<GameController>.Instance.saveLoadDC.brainsAtLoad;
			double skullsSpent = Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) - Singleton<GameController>.Instance.saveLoadDC.skullsAtLoad;
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "ItemId", itemID },
					{ "HCDel", skullsSpent },
					{ "SCDel", brainsSpent }
				}; 
				FB.LogAppEvent (
					"ItemBuy",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "ShopOpen". ViaHCBar is sent as the text "True" or "False" through bool.ToString,
	/// whereas other methods box their bools directly, so a consumer comparing types sees a string
	/// here.
	/// </summary>
	public void ShopOpen (bool viaHCBar){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "ViaHCBar", viaHCBar.ToString() }
				}; 
				FB.LogAppEvent (
					"ShopOpen",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "ChestTap". chestId goes under "ChstType", and wasReady, spedUp and the double HCCost
	/// are passed through as given. Reset data and the load-relative deltas are added alongside
	/// them.
	/// </summary>
	public void ChestTap (string chestId, bool wasReady, bool spedUp, double HCCost){
		if (testingVersion == false) {
			double brainsSpent = Singleton<GameController>.Instance.currencyController.GetTotalBrainsEver () - Singleton<GameController>.Instance.saveLoadDC.brainsAtLoad;
			double skullsSpent = Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) - Singleton<GameController>.Instance.saveLoadDC.skullsAtLoad;
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "ChstType", chestId },
					{ "WasRdy", wasReady },
					{ "SpedUp", spedUp },
					{ "HCCost", HCCost },
					{ "HCDel", skullsSpent },
					{ "SCDel", brainsSpent }
				}; 
				FB.LogAppEvent (
					"ChestTap",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "AdTap". whichAd falls back to "Wolves" when the caller omits it, and the event
	/// carries both session counters: digs from tapController and goop taps from beakerController.
	/// </summary>
	public void AdTap(string action, string whichAd = "Wolves"){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "SeshDigs", Singleton<GameController>.Instance.tapController.tapsInSession},
					{ "Action", action },
					{ "SeshGoop", Singleton<GameController>.Instance.beakerController.tapsThisSession },
					{ "WhichAd", whichAd }
				}; 
				FB.LogAppEvent (
					"AdTap",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "SessionEnd". SeshDur comes from the caller's sessionDuration, not from
	/// saveLoadDC.GetTimeSinceOpening as in the other events, so it holds whatever span the caller
	/// measured. It combines the full pod snapshot with both session tap counts and the
	/// load-relative deltas.
	/// </summary>
	public void SessionEndEvent (double sessionDuration){
		if (testingVersion == false) {
			// The deltas are taken when this runs, so they cover everything gained or lost since
			// the saved load values up to this moment.
			double brainsSpent = Singleton<GameController>.Instance.currencyController.GetTotalBrainsEver () - Singleton<GameController>.Instance.saveLoadDC.brainsAtLoad;
			double skullsSpent = Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) - Singleton<GameController>.Instance.saveLoadDC.skullsAtLoad;
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", sessionDuration },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "SeshDigs", Singleton<GameController>.Instance.tapController.tapsInSession},
					{ "SeshGoop", Singleton<GameController>.Instance.beakerController.tapsThisSession },
					{ "HCDel", skullsSpent },
					{ "SCDel", brainsSpent },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "Opts", "Snd:" + Singleton<GameController>.Instance.soundManager.isMuted.ToString() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() }
				}; 
				FB.LogAppEvent (
					"SessionEnd",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "FtueStep" with the tutorial state's numeric value as an int, alongside the pod
	/// snapshot and session tap counts.
	/// </summary>
	public void FTUEStepComplete (){
		// This console line is written before the gate, so it appears even when testingVersion is
		// true or the SDK is not initialized.
		Debug.Log ("Would output tutorial step: " + ((int)Singleton<GameController>.Instance.tutorialController.tutorialState).ToString());
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "SeshDigs", Singleton<GameController>.Instance.tapController.tapsInSession},
					{ "SeshGoop", Singleton<GameController>.Instance.beakerController.tapsThisSession },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "FtueStep", (int)Singleton<GameController>.Instance.tutorialController.tutorialState }
				}; 
				FB.LogAppEvent (
					"FtueStep",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Shares the "FtueStep" event name, but sends the FtueStep parameter as a string: the step
	/// number followed by addSomething. Step 4 with "b" gives "4b", and a null addSomething
	/// concatenates as empty, giving "4". The same parameter name therefore arrives as an int from
	/// FTUEStepComplete and as a string from this method.
	/// </summary>
	public void FTUEStepCompleteExtra (string addSomething){
		Debug.Log ("Would output tutorial step: " + ((int)Singleton<GameController>.Instance.tutorialController.tutorialState).ToString() + addSomething);

		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "SeshDigs", Singleton<GameController>.Instance.tapController.tapsInSession},
					{ "SeshGoop", Singleton<GameController>.Instance.beakerController.tapsThisSession },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() },
					{ "FtueStep", ((int)Singleton<GameController>.Instance.tutorialController.tutorialState).ToString() + addSomething }
				}; 
				FB.LogAppEvent (
					"FtueStep",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "Achieve" with the caller's achievement id and star level as AchID and AchLvl, plus
	/// balances, session duration, reset count, the load-relative deltas and test group; there are
	/// no scene or pod entries.
	/// </summary>
	public void Achieve(string itemCompleted, int starLevel){
		if (testingVersion == false) {
			double brainsSpent = Singleton<GameController>.Instance.currencyController.GetTotalBrainsEver () - Singleton<GameController>.Instance.saveLoadDC.brainsAtLoad;
			double skullsSpent = Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) - Singleton<GameController>.Instance.saveLoadDC.skullsAtLoad;
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "AchID", itemCompleted},
					{ "AchLvl", starLevel },
					{ "HCDel", skullsSpent },
					{ "SCDel", brainsSpent },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() }
				}; 
				FB.LogAppEvent (
					"Achieve",
					parameters: tutParams);
			}
		}
	}

	/// <summary>
	/// Sends "ResetTap" with resetted as DidReset and resetAmountAtTime as RstAmtAtTime, along with
	/// the pod snapshot and reset multiplier. RstCnt and RstBns are read when this runs, so whether
	/// they already reflect this reset depends on whether the caller applies it before calling.
	/// </summary>
	public void ResetTap (bool resetted, double resetAmountAtTime){
		if (testingVersion == false) {
			if (FB.IsInitialized) {
				var tutParams = new Dictionary<string, object> {
					{ "HCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls) },
					{ "SCBal", Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains) },
					{ "SeshDur", Singleton<GameController>.Instance.saveLoadDC.GetTimeSinceOpening() },
					{ "RstCnt", Singleton<GameController>.Instance.currencyController.GetTimesGameReset () },
					{ "DigSite", Singleton<GameController> .Instance.GetOpenedSceneName() },
					{ "PodLvl" + GetPodLevel(0), Singleton<GameController> .Instance.allLevelControllers[0].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(1), Singleton<GameController> .Instance.allLevelControllers[1].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(2), Singleton<GameController> .Instance.allLevelControllers[2].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(3), Singleton<GameController> .Instance.allLevelControllers[3].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(4), Singleton<GameController> .Instance.allLevelControllers[4].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(5), Singleton<GameController> .Instance.allLevelControllers[5].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(6), Singleton<GameController> .Instance.allLevelControllers[6].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(7), Singleton<GameController> .Instance.allLevelControllers[7].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(8), Singleton<GameController> .Instance.allLevelControllers[8].GetPodLevel() },
					{ "PodLvl" + GetPodLevel(9), Singleton<GameController> .Instance.allLevelControllers[9].GetPodLevel() },
					{ "DidReset", resetted },
					{ "RstAmtAtTime", resetAmountAtTime },
					{ "RstBns", Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier() },
					{ "TstG", "sl1-"+ Singleton<GameController>.Instance.saveLoadDC.aBTestGroup.ToString() }
				}; 
				FB.LogAppEvent (
					"ResetTap",
					parameters: tutParams);
			}
		}
	}
}

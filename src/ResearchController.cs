/*
 * Keeps the running totals that bought research adds to multipliers, speeds, timers and flags,
 * which other code reads from the public fields. ResearchItem.BuyItem and the load paths call
 * ReportResearchBought, which maps the item ID to its effect, refreshes the affected level
 * controllers, then checks whether every item has passed the current tree level so the lab screen
 * can offer a tree upgrade. UpgradeResearchTree spends reset multiplier to raise
 * currentResearchLevel and re-open items while keeping their levels; ResetResearch clears stats
 * and items fully. Start runs ResetStats, so anything reported before Start is wiped.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchController : MonoBehaviour {

	/// <summary>
	/// Order matters: index 0 is the tree's root and is re-made available after every reset and
	/// tree upgrade; the list also drives the upgrade check and cost reduction.
	/// </summary>
	[SerializeField] public List<ResearchItem> allResearchItems = new List<ResearchItem>();

	//all the bonuses for the bonus that are added to the zombies brains per tier per sec
	private double[] zombieTierBonuses = new double[10];//{1,1,1,1,1,1,1,1,1,1} is the default, and this is used in the calculation
	public bool IsPumperOn=true;
	public bool IsShovelOn=true;
	/// <summary>
	/// Scales every tier in GetZombieTierBonus; after zombieall_10 and zombieall_20 it is 1 + 0.05
	/// + 0.15 = 1.2.
	/// </summary>
	private double allZombieBonus=1; 
	public double tapMultiplier=1;
	public bool isLightningActive=false;
	public int advertHours=2;
	public int partyTimeTimer=30;
	public float fallRateReduction=0;
	public double fillAmountMultiplier=1;
	public float bonusMoveSpeed=1f;
	public float pumperSpeed=1;
	public int lightningEffectMultiplier=1;
	public bool goldSkullsUnlocked=false;
	public double goopExtractMulti = 1f;
	/// <summary>
	/// Tree level 0–3; picks the upgrade cost, and IsResearchTreeUpgradeable is true only at 0, 1
	/// and 2, so it stops at 3.
	/// </summary>
	public int currentResearchLevel=0;
	public double chestTimerMultiplier=1;
	public int hoursTillCaveIn=4;
	/// <summary>
	/// Compared against the currency controller's total reset multiplier, not brains.
	/// </summary>
	public double upgradeResearchTreeCost1=1500;
	public double upgradeResearchTreeCost2=10000;
	public double upgradeResearchTreeCost3=40000;
	public float lightningEase=0f;
	public float midasEase=0f;

	//ZOMBIE BONUS START************************************

	public double GetZombieTierBonus(int whichTier){
		// Example: tier 0 with zombie1_10 and zombie1_100 bought is 1 + 0.1 + 0.2 = 1.3, times
		// allZombieBonus 1.05 gives 1.365; a tier outside 0–9 throws.
		return zombieTierBonuses [whichTier]*allZombieBonus; // and the entire zombie bonus, becuase this this is THE one calculation for each zombietier. 
	}

	//ZOMBIE BONUS END************************************

	void ResetStats(){
		for (int i = 0; i < zombieTierBonuses.Length; i++) {
			zombieTierBonuses [i] = 1;
		}
		allZombieBonus=1;
		tapMultiplier=1;
		isLightningActive=false;
		advertHours=2;
		partyTimeTimer=30;
		fillAmountMultiplier=1;
		bonusMoveSpeed=1f;
		pumperSpeed=1f;
		fallRateReduction=0f;
		lightningEffectMultiplier=1;
		goopExtractMulti=1f;
		goldSkullsUnlocked=false;
		midasEase = 0f;
		lightningEase = 0f;
		chestTimerMultiplier = 1;
		hoursTillCaveIn = 4;
		currentResearchLevel = 0;
	}

	// Use this for initialization
	void Start () {
		ResetStats ();
		IsPumperOn = true;
		IsShovelOn = true;
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Effects add up, so reporting the same purchase twice applies it twice; load paths pass
	/// fromLoading true to skip live-only side effects. An unknown ID changes nothing but still
	/// runs the upgrade check at the end.
	/// </summary>
	public void ReportResearchBought(ResearchItem which, bool fromLoading=false){
		switch (which.ID) {
		case "pumperOn":
			IsPumperOn=true;
			break;
		case "getShovel":
			Singleton<GameController>.Instance.TurnOnTapper ();
			IsShovelOn = true;
			break;
		// Each zombieN_10 adds 0.1 to tier N−1 and has only that level controller reset its brains
		// per second.
		case "zombie1_10":
			zombieTierBonuses [0]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [0].ResetBrainsPerSec ();
			break;
		case "zombie2_10":
			zombieTierBonuses [1]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [1].ResetBrainsPerSec ();
			break;
		case "zombie3_10":
			zombieTierBonuses [2]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [2].ResetBrainsPerSec ();
			break;
		case "zombie4_10":
			zombieTierBonuses [3]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [3].ResetBrainsPerSec ();
			break;
		case "zombie5_10":
			zombieTierBonuses [4]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [4].ResetBrainsPerSec ();
			break;
		case "zombie6_10":
			zombieTierBonuses [5]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [5].ResetBrainsPerSec ();
			break;
		case "zombie7_10":
			zombieTierBonuses [6]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [6].ResetBrainsPerSec ();
			break;
		case "zombie8_10":
			zombieTierBonuses [7]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [7].ResetBrainsPerSec ();
			break;
		case "zombie9_10":
			zombieTierBonuses [8]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [8].ResetBrainsPerSec ();
			break;
		case "zombie10_10":
			zombieTierBonuses [9]+=0.1;
			Singleton<GameController>.Instance.allLevelControllers [9].ResetBrainsPerSec ();
			break;
		// allZombieBonus touches every tier, so every level controller is reset.
		case "zombieall_10":
			allZombieBonus+=0.05;
			for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++) {
				Singleton<GameController>.Instance.allLevelControllers [i].ResetBrainsPerSec ();
			}
			break;
		case "zombieall_10_2":
			allZombieBonus+=0.1;
			for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++) {
				Singleton<GameController>.Instance.allLevelControllers [i].ResetBrainsPerSec ();
			}
			break;
		case "zombieall_20":
			allZombieBonus+=0.15;
			for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++) {
				Singleton<GameController>.Instance.allLevelControllers [i].ResetBrainsPerSec ();
			}
			break;
			//row 2
		case "zombie1_100":
			// Row 2 adds 0.2 per tier instead of 0.1.
			zombieTierBonuses [0]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [0].ResetBrainsPerSec ();
			break;
		case "zombie2_100":
			zombieTierBonuses [1]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [1].ResetBrainsPerSec ();
			break;
		case "zombie3_100":
			zombieTierBonuses [2]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [2].ResetBrainsPerSec ();
			break;
		case "zombie4_100":
			zombieTierBonuses [3]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [3].ResetBrainsPerSec ();
			break;
		case "zombie5_100":
			zombieTierBonuses [4]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [4].ResetBrainsPerSec ();
			break;
		case "zombie6_100":
			zombieTierBonuses [5]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [5].ResetBrainsPerSec ();
			break;
		case "zombie7_100":
			zombieTierBonuses [6]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [6].ResetBrainsPerSec ();
			break;
		case "zombie8_100":
			zombieTierBonuses [7]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [7].ResetBrainsPerSec ();
			break;
		case "zombie9_100":
			zombieTierBonuses [8]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [8].ResetBrainsPerSec ();
			break;
		case "zombie10_100":
			zombieTierBonuses [9]+=0.2;
			Singleton<GameController>.Instance.allLevelControllers [9].ResetBrainsPerSec ();
			break;
		case "zombieall_100":
			allZombieBonus+=0.25;
			for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++) {
				Singleton<GameController>.Instance.allLevelControllers [i].ResetBrainsPerSec ();
			}
			break;
		case "tapx2":
			// Each of the six tap items adds 0.5, so owning all takes tapMultiplier from 1 to 4.
			tapMultiplier+=0.5f;
			break;
		case "tap2x2":
			tapMultiplier+=0.5f;
			break;
		case "tap3x2":
			tapMultiplier+=0.5f;
			break;
		case "tap4x2":
			tapMultiplier+=0.5f;
			break;
		case "tap5x2":
			tapMultiplier+=0.5f;
			break;
		case "tap6x2":
			tapMultiplier+=0.5f;
			break;
		case "lightningOn":
			isLightningActive=true;
			// Level is raised before this report, so the first purchase only switches lightning
			// on; each later purchase adds 0.01 ease.
			if (which.Level > 1) {
				lightningEase = lightningEase + 0.01f;
			}
			break;
		case "lightningx2":
			lightningEffectMultiplier=lightningEffectMultiplier+1;
			break;
		case "lightningx10":
			// With both items, lightningEffectMultiplier is 1 + 1 + 8 = 10.
			lightningEffectMultiplier = lightningEffectMultiplier + 8;
			break;
		case "wolvesDuration1":
			advertHours=advertHours+1;
			break;
		case "wolvesDuration2":
			advertHours=advertHours+1;
			break;
		case "goopAmountx10":
			// Takes the multiplier from 1 to 10, and goopAmountx20 takes it on to 20; the beaker's
			// fill is divided only on a live purchase, not on a load replay.
			fillAmountMultiplier = fillAmountMultiplier + 9;
			if(!fromLoading)
			Singleton<GameController>.Instance.beakerController.DivideFillAmount(fillAmountMultiplier);
			break;
		case "goopAmountx20":
			fillAmountMultiplier = fillAmountMultiplier + 10;
			if(!fromLoading)
			Singleton<GameController>.Instance.beakerController.DivideFillAmount(fillAmountMultiplier);
			break;
		case "goopExtractx2":
			goopExtractMulti=goopExtractMulti+1f;
			break;
		case "zombieMoveSpeed5":
			bonusMoveSpeed=bonusMoveSpeed+0.03f;
			break;
		case "pumperSpeed1.5":
			// With all three speed items, pumperSpeed is 1 + 0.05 + 0.08 + 0.12 = 1.25.
			pumperSpeed=pumperSpeed+0.05f;
			break;
		case "fallRate10":
			// Both fall-rate items give 0.01 + 0.015 = 0.025.
			fallRateReduction=fallRateReduction+0.01f;
			break;
		case "fallRate20":
			fallRateReduction=fallRateReduction+0.015f;
			break;
		case "pumperSpeed1.75":
			pumperSpeed=pumperSpeed+0.08f;
			break;
		case "pumperSpeed2":
			pumperSpeed=pumperSpeed+0.12f;
			break;
		case "unlockSkulls":
			goldSkullsUnlocked=true;
			if (which.Level > 1) {

				midasEase = midasEase + 0.05f;
			}
			break;
		case "chestMultiplier1":
			// All three chest items take the multiplier from 1 to 0.90.
			chestTimerMultiplier=chestTimerMultiplier-0.03;
			break;
		case "chestMultiplier2":
			chestTimerMultiplier=chestTimerMultiplier-0.03;
			break;
		case "chestMultiplier3":
			chestTimerMultiplier=chestTimerMultiplier-0.04;
			break;
		case "researchCostReduction":
			// Multiplies the stored costs in place, so each report compounds: two give 0.9025 of
			// the starting cost; neither reset path restores them.
			foreach (ResearchItem ri in allResearchItems) {
				ri.Cost1 =ri.Cost1*0.95;
				ri.Cost2 =ri.Cost2*0.95;
				ri.Cost3 =ri.Cost3*0.95;
				ri.Cost4 =ri.Cost4*0.95;
				ri.UpdateCostText ();
			}
			break;
		case "caveIn_1":
			// Each cave-in item adds 2 to partyTimeTimer (30 to 34 with both); hoursTillCaveIn is
			// not changed here.
			partyTimeTimer=partyTimeTimer+2;
			break;
		case "caveIn_2":
			partyTimeTimer=partyTimeTimer+2;
			break;
		default:
			break;
		}
		// Stays true only if every item's Level is above currentResearchLevel, meaning each was
		// bought at this tree level; an empty list leaves it true.
		bool canUpgrade =true;
		for (int i = 0; i < allResearchItems.Count; i++) {
			if (allResearchItems [i].Level <= currentResearchLevel) {
				canUpgrade = false;
			}
		}
		if (canUpgrade && currentResearchLevel<3) {
			Singleton<GameController>.Instance.labScreen.ShowUpgradeResearchButton (true);
		}
	}

	/// <summary>
	/// Tries BuyItem on each item not yet past this tree level, in list order; BuyItem itself
	/// checks availability and brains, so a child unlocked by a purchase is bought in the same pass
	/// only if it comes later in the list.
	/// </summary>
	public void UpgradeAllAvailable(){
		for (int i = 0; i < allResearchItems.Count; i++) {
			if (allResearchItems [i].Level <= currentResearchLevel) {
				allResearchItems [i].BuyItem ();
			}
		}
	}

	/// <summary>
	/// The cost is read before the increment because GetRawCostOfResearchTreeUpgrade indexes by
	/// currentResearchLevel. Items are reset with isUpgrading true, so they keep Level and next
	/// show their next cost.
	/// </summary>
	public bool UpgradeResearchTree(){
		if (IsResearchTreeUpgradeable ()) {
			Singleton<GameController>.Instance.currencyController.RemoveResetMultiplierAmount (GetRawCostOfResearchTreeUpgrade ());
			Singleton<GameController>.Instance.currencyController.SetHasResetAmountChanged (true);
			currentResearchLevel++;
			for (int i = 0; i < allResearchItems.Count; i++) {
				allResearchItems [i].ResetResearchItem (true);
			}
			if (currentResearchLevel < 4) {
				allResearchItems [0].IsAvailable = true;
			}

			Singleton<GameController>.Instance.labScreen.ShowUpgradeResearchButton (false);
			Singleton<GameController>.Instance.analyticsCont.UpgradedResearchTreeEvent (currentResearchLevel);
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Level 3 or above returns 0.
	/// </summary>
	public double GetRawCostOfResearchTreeUpgrade(){
		if (currentResearchLevel == 0) {
			return upgradeResearchTreeCost1;
		} else if (currentResearchLevel == 1) {
			return upgradeResearchTreeCost2;
		} else if (currentResearchLevel == 2) {
			return upgradeResearchTreeCost3;
		} else {
			return 0;
		}
	}

	public string GetCostOfResearchTreeUpgrade(){
		return CurrencyController.CurrencyToString (GetRawCostOfResearchTreeUpgrade ());
	}

	/// <summary>
	/// The balance must be strictly greater: exactly 1500 at level 0 returns false.
	/// </summary>
	public bool IsResearchTreeUpgradeable(){
		bool toReturn = false;
		if (currentResearchLevel == 0 && Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier () > upgradeResearchTreeCost1) {
			toReturn = true;
		}
		if (currentResearchLevel == 1 && Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier () > upgradeResearchTreeCost2) {
			toReturn = true;
		}
		if (currentResearchLevel == 2 && Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier () > upgradeResearchTreeCost3) {
			toReturn = true;
		}
		return toReturn;
	}

	/// <summary>
	/// Clearing items disables their links, which marks linked items unavailable, so the root is
	/// re-opened only after the loop.
	/// </summary>
	public void ResetResearch(){
		ResetStats ();
		for (int i = 0; i < allResearchItems.Count; i++) {
			allResearchItems [i].ResetResearchItem (false);
		}
		allResearchItems [0].IsAvailable = true;
		Singleton<GameController>.Instance.labScreen.ShowUpgradeResearchButton (false);
	}
}

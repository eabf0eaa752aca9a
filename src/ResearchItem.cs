/*
 * One node of the research tree: shows its name and current cost, tints the cost by whether brains
 * cover it, and on purchase pays, lights a level indicator, opens its child links and reports to
 * ResearchController. Level 0, 1, 2 and 3 or more pick Cost1 to Cost4. SetLevel and LoadBoughtItem
 * rebuild state from saved data by replaying reports with fromLoading true, and ResetResearchItem
 * either keeps Level for a tree upgrade or clears it. Availability is pushed in from the parent's
 * ResearchLinker.
 */
using UnityEngine;
using UnityEngine.UI;


public class ResearchItem : MonoBehaviour {

	public string ID; // id for switch check, also id for localisation

	public string NameDescripion; // for debug and if not localising
	public bool localiseName;//if is localising write true
	public int localiseNameNumber; // if the localisation is like that.
	public string localiseNameID=string.Empty;

	[SerializeField] private GameObject isOwnedCheckbox;
	[SerializeField] private Text costText;
	[SerializeField] private Text nameText;
	/// <summary>
	/// Read at indices 0–3, one per purchased level, so four entries are needed.
	/// </summary>
	[SerializeField] private GameObject[] levelIndicators;

	public bool IsOwned;
	public double Cost1;
	public double Cost2;
	public double Cost3;
	public double Cost4;
	public int Tier;

	public ResearchLinker BottomCenterLink; // for link creative designer stuff
	public ResearchLinker BottomLeftLink;
	public ResearchLinker BottomRightLink;
	/// <summary>
	/// Set by a parent's link through ResearchLinker.SetState and cleared after this item's own
	/// purchase, so it can be bought once until it is re-linked.
	/// </summary>
	public bool IsAvailable;
	public int Level=0;

	private Color red = new Color(0.9f,0.13f,0.13f); // cost text
	private Color yellow=new Color(0.9f,0.9f,0.13f);

	// Use this for initialization
	void Start () {
		costText.text = CurrencyController.CurrencyToString (GetCost());
		if (localiseName) {
			if (localiseNameNumber == 0) {
				nameText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager ().GetString (localiseNameID);
			} else {
				nameText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager ().GetFormattedString (localiseNameID, localiseNameNumber);
			}
		} else {
			nameText.text = NameDescripion.ToString ();
		}
		DealWithWeirdItems (ID);


	}

	public void OnFirstLoad(){
		levelIndicators [0].SetActive (false);
		levelIndicators [1].SetActive (false);
		levelIndicators [2].SetActive (false);
		levelIndicators [3].SetActive (false);
	}

	public void UpdateCostText(){
		costText.text = CurrencyController.CurrencyToString (GetCost());
	}
	
	// Update is called once per frame
	void Update () {
		// Yellow when brains are at least the cost, red otherwise.
		if (gameObject.activeInHierarchy) {
			if (Singleton<GameController>.Instance.currencyController.GetCurrency (CurrencyController.CurrencyType.Brains) >= GetCost ()) {
				costText.color = yellow;
			} else {
				costText.color = red;
			}
		}

	}

	/// <summary>
	/// The indicator at the old Level is lit before the increment, so the first purchase lights
	/// index 0; the report comes after it so the controller sees the new Level.
	/// </summary>
	public bool BuyItem(){
		if (IsAvailable && Singleton<GameController>.Instance.currencyController.GetCurrency (CurrencyController.CurrencyType.Brains) >= GetCost ()) {
			Singleton<GameController>.Instance.currencyController.AddCurrency (-GetCost (), CurrencyController.CurrencyType.Brains, false);
			IsOwned = true;
			levelIndicators [Level].SetActive (true);
			Level++;
			SetLinksToAvailable ();
			isOwnedCheckbox.SetActive (true);
			costText.gameObject.SetActive (false);
			Singleton<GameController>.Instance.researchController.ReportResearchBought (this);
			Singleton<GameController>.Instance.achievementController.IncrementAchievementProgress ("UnlockTech", 1);
			return true;
		} else {
			return false;
		}
	}

	public double GetCost(){
		if (Level == 0) {
			return Cost1;
		} else if (Level == 1) {
			return Cost2;
		} else if (Level == 2) {
			return Cost3;
		} else {
			return Cost4;
		}
	}

	/// <summary>
	/// Capped at 4; each level replays one report, but links, checkbox and cost text change only
	/// for levels above currentResearchLevel. Example: toWhat 2 at tree level 1 skips i 0 and marks
	/// the item owned at i 1.
	/// </summary>
	public void SetLevel(int toWhat){
		isOwnedCheckbox.SetActive (false);
		if (toWhat > 4) {
			toWhat = 4;
		}
		Level = toWhat;
		for (int i = 0; i < toWhat; i++) {
			// Each replayed purchase sees its own level, as a live one does.
			Level = i + 1;
			levelIndicators [i].SetActive (true);
			IsOwned = true;
			if ( i + 1>Singleton<GameController>.Instance.researchController.currentResearchLevel) {
				SetLinksToAvailable ();
				isOwnedCheckbox.SetActive (true);
				costText.gameObject.SetActive (false);
			}
			Singleton<GameController>.Instance.researchController.ReportResearchBought (this,true);
			DealWithWeirdItems (ID);
		}
	}

	/// <summary>
	/// Owned raises Level to at least 1 and replays one report; not owned hides all four
	/// indicators.
	/// </summary>
	public void LoadBoughtItem(bool isItOwned){

			IsOwned=isItOwned;
		if (isItOwned) {
			if (Level < 1) {
				Level = 1;
			}
			levelIndicators [0].SetActive (true);
			SetLinksToAvailable ();
			isOwnedCheckbox.SetActive (true);
			costText.gameObject.SetActive (false);
			Singleton<GameController>.Instance.researchController.ReportResearchBought (this,true);
		} else {
			isOwnedCheckbox.SetActive (false);
			levelIndicators [0].SetActive (false);
			levelIndicators [1].SetActive (false);
			levelIndicators [2].SetActive (false);
			levelIndicators [3].SetActive (false);
		}

	}

	/// <summary>
	/// IsOwned becomes isUpgrading; a tree upgrade keeps Level and indicators but shows the cost
	/// again, now for the next level, while a full reset returns to Level 0.
	/// </summary>
	public void ResetResearchItem(bool isUpgrading=false){
		IsOwned = isUpgrading;
		SetLinksToUnAvailable ();
		isOwnedCheckbox.SetActive (false);
		costText.gameObject.SetActive (true);
		if (!isUpgrading) {
			Level = 0;
			levelIndicators [0].SetActive (false);
			levelIndicators [1].SetActive (false);
			levelIndicators [2].SetActive (false);
			levelIndicators [3].SetActive (false);
		} else {
			if (ID == "lightningOn" || ID == "unlockSkulls") {
				DealWithWeirdItems (ID);
			}
		}
		Start ();
	}
	/// <summary>
	/// Only at Level 1 or more, replaces the name of these two IDs with the formatted lab_pcntMore
	/// string.
	/// </summary>
	public void DealWithWeirdItems(string whichID){
		if (Level >= 1) {
			if (whichID == "lightningOn") {
				nameText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager ().GetFormattedString ("lab_pcntMore", 10);
			} else if (whichID == "unlockSkulls") {
				nameText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager ().GetFormattedString ("lab_pcntMore", 5);
			}
		}
	}

	/// <summary>
	/// Marks each linked child's connector Purchased, which makes the child available, and clears
	/// this item's own IsAvailable.
	/// </summary>
	public void SetLinksToAvailable(){
		IsAvailable = false;
		if (BottomCenterLink.linkedItem != null) {
			BottomCenterLink.SetState (ResearchLinker.State.Purchased);
		}
		if (BottomLeftLink.linkedItem != null) {
			BottomLeftLink.SetState (ResearchLinker.State.Purchased);
		}
		if (BottomRightLink.linkedItem != null) {
			BottomRightLink.SetState (ResearchLinker.State.Purchased);
		}
	}

	/// <summary>
	/// Disabled links make their children unavailable.
	/// </summary>
	public void SetLinksToUnAvailable(){
		if (BottomCenterLink.linkedItem != null) {
			BottomCenterLink.SetState (ResearchLinker.State.Disabled);
		}
		if (BottomLeftLink.linkedItem != null) {
			BottomLeftLink.SetState (ResearchLinker.State.Disabled);
		}
		if (BottomRightLink.linkedItem != null) {
			BottomRightLink.SetState (ResearchLinker.State.Disabled);
		}
	}
}

/*
 * Each frame, finds the first level controller whose pod level is 0, shows its level-up cost, and
 * colours the cost by whether the player's brains cover it. When no such level exists, it hides
 * the price and shows the map button instead. The map button's text depends on whether MapTier2 is
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextUnownedLevelPrice : MonoBehaviour
{
    // Price of next unowned level
    [SerializeField]
    Image pickaxeImage;
    [SerializeField]
    Text priceLabel;
    [SerializeField]
    Image brainImage;
    /// <summary>
    /// Label colours used when the player's brains can and cannot cover the displayed cost.
    /// </summary>
    [SerializeField]
    Color canAffordTextColour, canNotAffordTextColour;

    [SerializeField]
    GameObject mapScreenObject;

    [SerializeField]
    Text mapScreenObjectText;

    string notUnlocked = "Tap to continue";
    string unlocked = "Tap to view map";

    bool needPickaxe = true;

	// Use this for initialization
	void Start ()
    {
        // Both texts are replaced with the same localized string, so the map label reads the same
        // whether or not tier 2 is unlocked.
        notUnlocked = Singleton<DontDestroyOnLoadSaveLoad>.Instance.localisationManager.GetString("title_Map");
        unlocked = Singleton<DontDestroyOnLoadSaveLoad>.Instance.localisationManager.GetString("title_Map");
    }
	
	// Check if all levels are owned
	void Update ()
    {
        // if a level is not unlocked, find it and get cost
        needPickaxe = false;
        // The loop stops at the first unowned level, so a lower index takes priority.
        for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++)
        {
            if (Singleton<GameController>.Instance.allLevelControllers[i].GetPodLevel() == 0)
            {
                needPickaxe = true;
                
                // Double check in case button glow doesn't trigger update in time
                if (Singleton<GameController>.Instance.allLevelControllers[i].GetPodLevelUpCost() < 1)
                {
                    Singleton<GameController>.Instance.allLevelControllers[i].SetLevelUpCost();
                }
                
                // A multiplier of 1 shows the bare cost, 2 to 199 adds a suffix such as " (x10)",
                // and 200 or more shows the bare cost again.
                if (Singleton<GameController>.Instance.currentLevelUpTimes == 1)
                    priceLabel.text = CurrencyController.CurrencyToString(Singleton<GameController>.Instance.allLevelControllers[i].GetPodLevelUpCost());
                else if (Singleton<GameController>.Instance.currentLevelUpTimes < 200)
                {
                    priceLabel.text = CurrencyController.CurrencyToString(Singleton<GameController>.Instance.allLevelControllers[i].GetPodLevelUpCost())
                                 + " (x" + Singleton<GameController>.Instance.currentLevelUpTimes + ")";
                }
                else
                {
                    priceLabel.text = CurrencyController.CurrencyToString(Singleton<GameController>.Instance.allLevelControllers[i].GetPodLevelUpCost());
                }


                // A cost equal to the player's brains counts as affordable.
                if (Singleton<GameController>.Instance.allLevelControllers[i].GetPodLevelUpCost()
                    <= Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains))
                {
                    priceLabel.color = canAffordTextColour;
                }
                else
                    priceLabel.color = canNotAffordTextColour;

                break;
            }
        }

        pickaxeImage.gameObject.SetActive(needPickaxe);
        brainImage.gameObject.SetActive(needPickaxe);
        priceLabel.gameObject.SetActive(needPickaxe);


        if (Singleton<GameController>.Instance.mapController.IsTierUnlocked("MapTier2"))
        {
            mapScreenObjectText.text = unlocked;
        }
        else
        {
            mapScreenObjectText.text = notUnlocked;
        }

        // The map button appears only when no level has pod level 0, including when the level list
        // is empty.
        mapScreenObject.gameObject.SetActive(!needPickaxe);
    }
}

/*
 * Debug panel whose buttons call other controllers through the GameController singleton: show the
 * achievements UI, grant huge brain amounts, shorten the egg timer, award a chest, spawn the rate
 * popup, restart daily rewards, save and switch scenes, and upgrade level skins. The only state it
 * keeps is currentLevel, which ToggleSkinLevel cycles and UpgradeSkinTexture passes on.
 */
using UnityEngine.UI;
using UnityEngine;

public class DebugMenu : MonoBehaviour {
	
	public GameObject gO;

    [SerializeField]
    private Text currentLevelText;
    public int currentLevel;

	public void OpenDebugMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseDebugMenu()
    {
        gameObject.SetActive(false);
    }

    public void Give1k()
    {
      SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();

    }

    /// <summary>
    /// This goes through AddCurrency with visually set, so a reward object spawns and the amount
    /// also raises brains ever, brains this round and harvest achievement progress.
    /// </summary>
    public void Give1m()
    {
        Singleton<GameController>.Instance.currencyController.AddCurrency(1e+56, CurrencyController.CurrencyType.Brains, true);
    }

    public void Give1b()
    {
        Singleton<GameController>.Instance.currencyController.AddCurrency(1e+65, CurrencyController.CurrencyType.Brains, true);
    }

    public void Give1t()
    {
        Singleton<GameController>.Instance.currencyController.AddCurrency(1e+45, CurrencyController.CurrencyType.Brains, true);
    }

    public void Give1AA()
    {
        Singleton<GameController>.Instance.currencyController.AddCurrency(1e+71, CurrencyController.CurrencyType.Brains, true);
    }

    public void EggTimerMinus1()
    {
        Singleton<GameController>.Instance.eggDataController.DEBUGAddTimeToEgg();
    }

    public void RandomChest()
    {
        Singleton<GameController>.Instance.chestController.RewardRandomChest();
    }

    public void ClearPlayerPrefs()
    {
        Singleton<GameController>.Instance.uIScreenManager.SpawnRateMePopup();
    }

    /// <summary>
    /// SetNextDailyRewardStuff is called with its default false, which puts the daily reward back
    /// to day 0 and marks it as reset.
    /// </summary>
    public void Particlestoggle()
    {
        Singleton<GameController>.Instance.eggDataController.SetNextDailyRewardStuff();
    }

    public void LoadScene1()
    {
        // Saving first keeps the current scene's progress before the scene is switched.
        Singleton<GameController>.Instance.saveLoadDC.Save(false);
        Singleton<GameController>.Instance.SwitchScenes("Zombies",false);
    }

    public void LoadScene2()
    {
        Singleton<GameController>.Instance.saveLoadDC.Save(false);
        Singleton<GameController>.Instance.SwitchScenes("ZombiesForest", false);
    }

    public void ToggleSkinLevel()
    {
        // The level cycles from 0 to 3: from 3 the increment gives 4, which wraps to 0.
        currentLevel++;

        if (currentLevel > 3)
        {
            currentLevel = 0;
        }

        currentLevelText.text = "Skin lvl: " + currentLevel;
    }

    public void UpgradeSkinTexture(int whichLevel)
    {
        Singleton<GameController>.Instance.allLevelControllers[whichLevel].DEBUGSKINUPGRADE(currentLevel);
    }
}

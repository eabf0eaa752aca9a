/*
 * A persistent singleton that outlives scene loads, owns the localisation manager and starts the
 * AppOnboard and Tenjin services. Start overwrites the static AppOnboard ids before initialising,
 * and the show and readiness checks read the zone id afterwards, so they depend on Start having
 * run.
 */
using UnityEngine;

public class DontDestroyOnLoadSaveLoad : Singleton<DontDestroyOnLoadSaveLoad> {

    public static string APPONBOARD_ZONE_ID = "ZID1";
    public static string APPONBOARD_APP_ID = "NoWayMan";
    public bool justSwitchingScenes;

    public LocalisationManager localisationManager;

    public bool isFreshOpen = true;

    protected DontDestroyOnLoadSaveLoad()
    {
    }

    public bool CheckIsAround()
    {
        return true;
    }

    /// <summary>
    /// The component is added on first use when none is assigned, so callers that reach this before
    /// Start still get a manager; Start then finds it set and adds no second one.
    /// </summary>
    public LocalisationManager GetLocManager()
    {
        if (localisationManager != null)
        {
            return localisationManager;
        }
        else
        {
            localisationManager = gameObject.AddComponent<LocalisationManager>();
            return localisationManager;
        }
    }

    void Start()
    {
        Debug.Log("Yeah Dont destroy is here buddy.");

        APPONBOARD_ZONE_ID = "YOUR_APPONBOARD_ZONE_ID";
        APPONBOARD_APP_ID = "YOUR_APPONBOARD_APP_ID";

        AppOnboard.Instance.InitWithAppIdZoneIds(APPONBOARD_APP_ID, new string[]{ APPONBOARD_ZONE_ID});

        BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
        instance.Connect();

        gameObject.name = "AppsFlyerTrackerCallbacks";
        // DontDestroyOnLoad keeps this object alive when a new scene loads.
        DontDestroyOnLoad(gameObject);

        if(localisationManager == null)
        {
            localisationManager = gameObject.AddComponent<LocalisationManager>();
        }
    }

    public bool TestAppOnBoardShow()
    {
        if (AppOnboard.Instance.ShowPresentationForZoneId(APPONBOARD_ZONE_ID))
        {
            return true;
        }
        return false;
    }

    public bool IsAppOnBoardReady()
    {
        // This returns false instead of reaching the zone check when the AppOnboard instance is
        // missing.
        if(AppOnboard.Instance != null)
        {
            if (AppOnboard.Instance.IsZoneIdReady(APPONBOARD_ZONE_ID))
            {
                return true;
            }

            return false;
        }
        return false;
    }

    public void TestAppsFlyerCallbackStuff(string validateResult)
    {
        Debug.Log("Hmm?");
    }

    public void TestAppsFlyerCallbackStuffFailed(string validateResult)
    {
        Debug.Log("Double Hmm?");
        Debug.Log("The validation result: " + validateResult);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // A false pauseStatus means the app is resuming, so Tenjin is connected again.
        if (!pauseStatus)
        {

            BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
            instance.Connect();
        }
    }


}

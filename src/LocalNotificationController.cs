/*
 * Schedules local reminder notifications. Start begins initialising the notification manager and
 * loads the localized message texts into fields. The initialisation callback cancels pending
 * notifications and sets areNotificationsSetup, which SetUpAllLocalNotifications needs along with
 * a notificationStatus of 1. Each call of SetUpAllLocalNotifications cancels all notifications and
 * schedules a fresh set. That set holds return reminders at 1, 2, 3, 5 and 7 days, one
 * notification per opening chest, a daily egg reminder and a new chest reminder, with integer ids
 * from 0 to 10.
 */
using System;
using UnityEngine;
using LocalNotifications;


public class LocalNotificationController : MonoBehaviour
{
    string notificationTitle = "Zombie Labs";

    /// <summary>
    /// Array sizes match the number of keys loaded into each in Start; scheduling picks one entry
    /// at random by Length.
    /// </summary>
    string[] oneDayStrings = new string[5], twoDayStrings = new string[2], threeDayStrings = new string[2], fiveDayStrings = new string[2];
    string sevenDayString, eggHatch,
        eggHatch3Days, chestReady, instaChestReady, caveIn, newChest,
        dailyEggMessage1, dailyEggMessage2, dailyEggMessage3;

    bool areNotificationsSetup;

    void Start()
    {
        if (Singleton<GameController>.Instance.notificationStatus == 1)
        {
        }

        // areNotificationsSetup stays false until this callback runs, so scheduling calls made
        // before then do nothing.
        LocalNotificationManager.Initialise(OnLocalNotificationManagerInitialised);

        oneDayStrings[0] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_1");
        oneDayStrings[1] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_2");
        oneDayStrings[2] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_3");
        oneDayStrings[3] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_4");
        oneDayStrings[4] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_5");

        twoDayStrings[0] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_6");
        twoDayStrings[1] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_7");

        threeDayStrings[0] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_8");
        threeDayStrings[1] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_9");

        fiveDayStrings[0] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_10");
        fiveDayStrings[1] = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_11");
        sevenDayString = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_12");
        eggHatch = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_13");
        eggHatch3Days = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_14");
        chestReady= Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_15");
        instaChestReady= Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_16");
        newChest= Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_17");
        caveIn= "If we don't dig in the next 15 minutes we'll have a cave-in and lose lots of Brains!";
        dailyEggMessage1= Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_18");
        dailyEggMessage2= Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Note_19");
        // Holds a localisation key rather than text; it is formatted with the current reward day
        // when the notification is scheduled.
        dailyEggMessage3= "Note_Streak";
    }

    public void OnLocalNotificationManagerInitialised()
    {
        // Local notifications can schedule once LocalNotificationManager is initialised so this is the earliest

        UM_NotificationController.Instance.CancelAllLocalNotifications();
        // This flag gates both scheduling and cancelling.
        areNotificationsSetup = true;
    }

    /// <summary>
    /// Cancels only after initialisation has finished; before that it does nothing.
    /// </summary>
    public void OnLocalNotificationAllCancelButtonPressed()
    {
        if (areNotificationsSetup)
        {
            LocalNotificationManager.CancelAllNotifications();
        }
    }

    public void SetUpAllLocalNotifications()
    {
        // Only set notifications if player has them turned on
        if (Singleton<GameController>.Instance.notificationStatus == 1 && areNotificationsSetup)
        {
            // Cancel notifications before adding new ones
            UM_NotificationController.Instance.CancelAllLocalNotifications();

            // One day gives 86400 seconds; the later delays give 172800, 259200, 432000 and 604800
            // seconds, with ids 0 to 4 in that order.
            TimeSpan delay = new TimeSpan(1, 0, 0, 0);
            // The integer overload of Random.Range excludes its upper bound, so the index here is
            // 0 to 4.
            LocalNotificationFromTimespan dayWindow = new LocalNotificationFromTimespan((int)delay.TotalSeconds, 0, notificationTitle, oneDayStrings[UnityEngine.Random.Range(0, oneDayStrings.Length)]);
            LocalNotificationManager.ScheduleNotification(dayWindow);
            
            delay = new TimeSpan(2, 0, 0, 0);
            dayWindow = new LocalNotificationFromTimespan((int)delay.TotalSeconds, 1, notificationTitle, twoDayStrings[UnityEngine.Random.Range(0, twoDayStrings.Length)]);
            LocalNotificationManager.ScheduleNotification(dayWindow);

            delay = new TimeSpan(3, 0, 0, 0);
            dayWindow = new LocalNotificationFromTimespan((int)delay.TotalSeconds, 2, notificationTitle, threeDayStrings[UnityEngine.Random.Range(0, threeDayStrings.Length)]);
            LocalNotificationManager.ScheduleNotification(dayWindow);

            delay = new TimeSpan(5, 0, 0, 0);
            dayWindow = new LocalNotificationFromTimespan((int)delay.TotalSeconds, 3, notificationTitle, fiveDayStrings[UnityEngine.Random.Range(0, fiveDayStrings.Length)]);
            LocalNotificationManager.ScheduleNotification(dayWindow);

            delay = new TimeSpan(7, 0, 0, 0);
            dayWindow = new LocalNotificationFromTimespan((int)delay.TotalSeconds, 4, notificationTitle, sevenDayString);
            LocalNotificationManager.ScheduleNotification(dayWindow);

            if (Singleton<GameController>.Instance.eggDataController.GetEggTimespan().TotalSeconds > 1)
            {
            }

            // Only slots that have a chest in the Opening state schedule a notification. A chest
            // with 1 second or less left gets a 2-second notification with the instant text and id
            // 5. Any other chest fires when its remaining seconds run out and uses id 6, so
            // several opening chests share id 6.
            for(int i = 0; i < Singleton<GameController>.Instance.chestController.chestSlots.Length; i++)
            {
                if(Singleton<GameController>.Instance.chestController.chestSlots[i].associatedChestBase != null)
                {
                    if (Singleton<GameController>.Instance.chestController.chestSlots[i].associatedChestBase.chestState == ChestBase.ChestState.Opening)
                    {
                        if (Singleton<GameController>.Instance.chestController.chestSlots[i].associatedChestBase.GetTimeLeft().TotalSeconds <= 1)
                        {
                            LocalNotificationFromTimespan chestWindow = new LocalNotificationFromTimespan((int)new TimeSpan(0, 0, 0, 2).TotalSeconds, 5, notificationTitle, instaChestReady);
                            LocalNotificationManager.ScheduleNotification(chestWindow);
                        }
                        else
                        {
                            // Remaining time is truncated to whole seconds; for example, 90.7
                            // seconds left schedules at 90.
                            LocalNotificationFromTimespan chestWindow = new LocalNotificationFromTimespan((int)Singleton<GameController>.Instance.chestController.chestSlots[i].associatedChestBase.GetTimeLeft().TotalSeconds, 6, notificationTitle, chestReady);
                            LocalNotificationManager.ScheduleNotification(chestWindow);
                        }
                    }
                }
            }

            // Before day 3, Random.Range(0, 2) returns 0 or 1 and picks one of two texts with id 7
            // or 8. From day 3 on, the streak text is formatted with the day number and uses id 9.
            // All three fire after dailyRewardTimeSpan.
            if (Singleton<GameController>.Instance.eggDataController.dailyRewardCurrentDay < 3)
            {
                int randInt = UnityEngine.Random.Range(0,2);
                if(randInt == 0)
                {
                    LocalNotificationFromTimespan dXWindow = new LocalNotificationFromTimespan((int)Singleton<GameController>.Instance.eggDataController.dailyRewardTimeSpan.TotalSeconds, 7, notificationTitle, dailyEggMessage1);
                    LocalNotificationManager.ScheduleNotification(dXWindow);
                }
                else
                {
                    LocalNotificationFromTimespan dXWindow = new LocalNotificationFromTimespan((int)Singleton<GameController>.Instance.eggDataController.dailyRewardTimeSpan.TotalSeconds, 8, notificationTitle, dailyEggMessage2);
                    LocalNotificationManager.ScheduleNotification(dXWindow);
                }
            }
            else
            {
                LocalNotificationFromTimespan dXWindow = new LocalNotificationFromTimespan((int)Singleton<GameController>.Instance.eggDataController.dailyRewardTimeSpan.TotalSeconds, 9, notificationTitle, Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetFormattedString(dailyEggMessage3, Singleton<GameController>.Instance.eggDataController.dailyRewardCurrentDay));
                LocalNotificationManager.ScheduleNotification(dXWindow);
            }

            // New chest creation necessary + removes doubling notifications from constantly playing game
            delay = new TimeSpan(0, 0, (int)Singleton<GameController>.Instance.tapController.GetChestTimespan().TotalSeconds);
            LocalNotificationFromTimespan newChestWindow = new LocalNotificationFromTimespan((int)delay.TotalSeconds, 10, notificationTitle, newChest);
            LocalNotificationManager.ScheduleNotification(newChestWindow);
        }
    }

    public void SetNotificationForPopup()
    {
    }
}

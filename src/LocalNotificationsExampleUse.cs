/*
 * Example MonoBehaviour that shows one of three UI panels as LocalNotificationManager moves from
 * not initialised to initialising to initialised. UI callbacks then schedule or cancel timespan
 * notifications configured in the inspector, chosen by array index.
 */
using UnityEngine;
using LocalNotifications;

public class LocalNotificationsExampleUse : MonoBehaviour
{
    [SerializeField]
    LocalNotificationFromTimespan[] localNotifications;

    [SerializeField]
    GameObject initialiseUiObject;

    [SerializeField]
    GameObject initialisingUiObject;

    [SerializeField]
    GameObject initialisedUiObject;

    void Awake()
    {
        initialiseUiObject.SetActive(true);
        initialisingUiObject.SetActive(false);
        initialisedUiObject.SetActive(false);
    }

    public void InitialiseLocalNotifications()
    {
        initialiseUiObject.SetActive(false);
        initialisingUiObject.SetActive(true);
        initialisedUiObject.SetActive(false);

        // A second call throws NotSupportedException, because the manager rejects repeated
        // Initialise calls.
        LocalNotificationManager.Initialise(OnLocalNotificationManagerInitialised);
    }

    public void OnLocalNotificationManagerInitialised()
    {
        initialiseUiObject.SetActive(false);
        initialisingUiObject.SetActive(false);
        initialisedUiObject.SetActive(true);
    }

    public void OnLocalNotificationButtonPressed(int localNotificationIndex)
    {
        // The index must lie within localNotifications, and calling this before initialisation
        // completes throws ApplicationException.
        LocalNotificationManager.ScheduleNotification(localNotifications[localNotificationIndex]);
    }

    public void OnLocalNotificationCancelButtonPressed(int localNotificationIndex)
    {
        // Cancellation goes by the notification's Id, so entries that share an Id cancel each
        // other.
        LocalNotificationManager.CancelNotification(localNotifications[localNotificationIndex].Id);
    }

    public void OnLocalNotificationAllCancelButtonPressed()
    {
        LocalNotificationManager.CancelAllNotifications();
    }
}

/*
 * Counts frame time from StartTimer until the target in seconds is reached. It then invokes
 * TimerCompleteAction once and disables itself, so Update stops running.
 */
using UnityEngine;
using System;

public class LocalNotificationsiOSInitialisationTimer : MonoBehaviour
{
    public Action TimerCompleteAction;

    float timerValue;
    float timerTarget;

    void Awake()
    {
        enabled = false;
    }

    public void StartTimer(float timerTarget)
    {
        this.timerTarget = timerTarget;
        timerValue = 0f;
        enabled = true;
    }

    void Update()
    {
        timerValue += Time.deltaTime;
        if (timerValue >= timerTarget)
        {
            TimerCompleteAction();
            enabled = false;
        }
    }
}

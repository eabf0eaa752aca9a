/*
 * Tracks one chest's rarity, opening state and an absolute finish time. Start turns the rarity
 * into an opening duration in hours, and OpenChest stamps a deadline of UnbiasedTime's current
 * time plus that duration. GetTimeLeft measures the gap from now to that deadline. Nothing here
 * moves the chest to Complete when time runs out; FinishChest must be called for that. The load
 * methods restore rarity, state and deadline from saved values.
 */
using UnityEngine;

public class ChestBase : MonoBehaviour
    {
    public ChestRarity chestRarity = ChestRarity.Common;
    public ChestState chestState = ChestState.Ready;

    [SerializeField]
    public GameObject chestPrefab;

    [SerializeField]
    Texture2D chestSpriteImage;

    [SerializeField]
    public Sprite chestSprite;

    System.DateTime timer;
    System.TimeSpan timerTimeSpan;
    /// <summary>
    /// Duration in hours. Start overwrites it for Common, Rare, Epic and Legendary, so an Event
    /// chest keeps whatever the inspector set (99 by default).
    /// </summary>
    public int openingDuration = 99;

    // Use this for initialization
    void Start()
    {
        switch (chestRarity)
        {
            case ChestRarity.Common:
                openingDuration = 2;
                break;
            case ChestRarity.Rare:
                openingDuration = 6;
                break;
            case ChestRarity.Epic:
                openingDuration = 12;
                break;
            case ChestRarity.Legendary:
                openingDuration = 24;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called once to attempt to open the chest
    /// </summary>
    public virtual void OpenChest()
    {
        //Cant double open, ignore this function call
        if (chestState == ChestState.Opening)
            return;


        StartChestTimer();
    }

    public virtual void StartChestTimer()
    {
        // For a Rare chest this stores the current time plus 6 hours.
        timer = UnbiasedTime.Instance.Now().AddHours(openingDuration);
        chestState = ChestState.Opening;
    }

    public void SetTimerTo0()
    {
        // From here GetTimeLeft gives about zero, then negative values.
        timer = UnbiasedTime.Instance.Now();
    }

    public void SetDateTime(System.DateTime _time)
    {
        timer = _time;
    }

    public virtual System.TimeSpan GetTimeLeft()
    {
        // A deadline 3 hours ahead gives 03:00:00. Once the deadline has passed the span is
        // negative.
        timerTimeSpan = timer - UnbiasedTime.Instance.Now();

        return timerTimeSpan;
    }

    public virtual System.DateTime GetRawDateTime()
    {
        return timer;
    }

    public virtual void FinishChest()
    {
        chestState = ChestState.Complete;
    }

    public enum ChestRarity
    {
        Common,
        Rare,
        Epic,
        Legendary,
        Event
    };


    public enum ChestState
    {
        Ready,
        Opening,
        Complete
    };


    /// <summary>
    /// Despite its name, timeLeft is an absolute deadline and is stored as-is. When not opening,
    /// the stored timer is left unchanged.
    /// </summary>
    public virtual void LoadChestState(bool isOpening, System.DateTime timeLeft)
    {
        if(isOpening)
        {
            timer = timeLeft;

            chestState = ChestState.Opening;
        }
        else
        {
            chestState = ChestState.Ready;
        }
    }

    public void LoadChestFromSaveData(int rarity, int state)
    {
        // The ints are cast by declaration order (Common is 0 through Event at 4, Ready 0 to
        // Complete 2), with no range check.
        chestRarity = (ChestRarity)rarity;
        chestState = (ChestState)state;
    }

    public void LoadChestFromSaveData(int rarity, int state, System.DateTime timeLeft)
    {
        LoadChestFromSaveData(rarity, state);
        timer = timeLeft;
    }
}

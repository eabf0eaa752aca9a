using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the 28-day login reward cycle, the egg hatch timer and the egg colour cycle, all timed by
/// UnbiasedTime.
/// </summary>
public class EggDataController : MonoBehaviour
{
    //These four variables are all to do with the 'game day' stuff that the player can batch on a daily basis and do not really have to worry about the addiction that the eggs do. 
    #region EGG REWARD STUFF
    #region VARS
    private bool testVersion = false;

    public bool hasBeenReset;

    //NextDailyRewardDateTime is the time of when the player can next levae the game and receive a reward. The time span is the time left between the time now and next daily rewards, e.g. the time until they can next get a reward. 
    public System.DateTime nextDailyRewardDateTime, nextDailyRewardDateTimeFinishes;
    public System.TimeSpan dailyRewardTimeSpan;

    //Daily reward index, which one from the below array are they on, should be 0 - 27 at any time, when the player confirms they have clicked  on the array reward, this increments until it passes 27 and wraps back to 0. Set nextDailyRewardDateTime after each time.
    public int dailyRewardCurrentDay;

    //Is the player ready to open one of the daily rewards. 
    public bool isReadyToOpen;
    #endregion

    #region VARS
    public bool dailyRewardsSetUp;
    public SingleDailyReward[] allDailyRewards;
    
    #endregion
    #endregion

    #region EGG HATCHING RELATED
    [SerializeField]
    private Image smallEggFore;
    [SerializeField]
    private Image smallEggBack;

    private Color[] color1s = new Color[5];
    private Color[] color2s = new Color[5];

    public System.DateTime eggTimer;
    private System.TimeSpan eggTimeSpan;
    public bool isReadyToHatch;

    private int currentColour;
    #endregion

    private void Start()
    {
        //Each colour has a set of two colours, one is the colour of the egg and the other is the colour of the circle around it, that is why there are two colour arrays.
        color1s[0] = new Color(0.196f, 1, 0.169f);
        color2s[0] = new Color(1, 0.169f, 0.804f);
        
        color1s[1] = new Color(0.184f, 0.184f, 0.184f);
        color2s[1] = new Color(0.792f, 0.792f, 0.792f);

        color1s[2] = new Color(0.125f, 0.612f, 0.106f);
        color2s[2] = new Color(0.988f, 1, 0.059f);

        color1s[3] = new Color(1, 0.929f, 0);
        color2s[3] = new Color(1, 0.584f, 0.059f);

        color1s[4] = new Color(0.663f, 0.647f, 0.463f);
        color2s[4] = new Color(0.294f, 0.169f, 0.012f);


        SetSmallEggColor();



        //Daily login rewards
        #region DAILY TIMER STUFFS

        allDailyRewards = new SingleDailyReward[28];

        allDailyRewards[0] = new SingleDailyReward();
        allDailyRewards[0].rewardType = SingleDailyReward.RewardType.BrainHours;
        allDailyRewards[0].count = 6;

        allDailyRewards[1] = new SingleDailyReward();
        allDailyRewards[1].rewardType = SingleDailyReward.RewardType.Skulls;
        allDailyRewards[1].count = 5;

        allDailyRewards[2] = new SingleDailyReward();
        allDailyRewards[2].rewardType = SingleDailyReward.RewardType.Hulk;
        allDailyRewards[2].count = 0;

        allDailyRewards[3] = new SingleDailyReward();
        allDailyRewards[3].rewardType = SingleDailyReward.RewardType.Chest;
        allDailyRewards[3].count = 0;

        allDailyRewards[4] = new SingleDailyReward();
        allDailyRewards[4].rewardType = SingleDailyReward.RewardType.Party;
        allDailyRewards[4].count = 20;

        allDailyRewards[5] = new SingleDailyReward();
        allDailyRewards[5].rewardType = SingleDailyReward.RewardType.Wolves;
        allDailyRewards[5].count = 4;

        allDailyRewards[6] = new SingleDailyReward();
        allDailyRewards[6].rewardType = SingleDailyReward.RewardType.BrainHours;
        allDailyRewards[6].count = 12;

        allDailyRewards[7] = new SingleDailyReward();
        allDailyRewards[7].rewardType = SingleDailyReward.RewardType.Skulls;
        allDailyRewards[7].count = 10;

        allDailyRewards[8] = new SingleDailyReward();
        allDailyRewards[8].rewardType = SingleDailyReward.RewardType.Hulk;
        allDailyRewards[8].count = 0;

        allDailyRewards[9] = new SingleDailyReward();
        allDailyRewards[9].rewardType = SingleDailyReward.RewardType.Chest;
        allDailyRewards[9].count = 1;

        allDailyRewards[10] = new SingleDailyReward();
        allDailyRewards[10].rewardType = SingleDailyReward.RewardType.Party;
        allDailyRewards[10].count = 20;

        allDailyRewards[11] = new SingleDailyReward();
        allDailyRewards[11].rewardType = SingleDailyReward.RewardType.Wolves;
        allDailyRewards[11].count = 4;

        allDailyRewards[12] = new SingleDailyReward();
        allDailyRewards[12].rewardType = SingleDailyReward.RewardType.BrainDays;
        allDailyRewards[12].count = 1;

        allDailyRewards[13] = new SingleDailyReward();
        allDailyRewards[13].rewardType = SingleDailyReward.RewardType.Skulls;
        allDailyRewards[13].count = 15;

        allDailyRewards[14] = new SingleDailyReward();
        allDailyRewards[14].rewardType = SingleDailyReward.RewardType.Hulk;
        allDailyRewards[14].count = 0;

        allDailyRewards[15] = new SingleDailyReward();
        allDailyRewards[15].rewardType = SingleDailyReward.RewardType.Chest;
        allDailyRewards[15].count = 2;

        allDailyRewards[16] = new SingleDailyReward();
        allDailyRewards[16].rewardType = SingleDailyReward.RewardType.Party;
        allDailyRewards[16].count = 20;

        allDailyRewards[17] = new SingleDailyReward();
        allDailyRewards[17].rewardType = SingleDailyReward.RewardType.Wolves;
        allDailyRewards[17].count = 4;


        allDailyRewards[18] = new SingleDailyReward();
        allDailyRewards[18].rewardType = SingleDailyReward.RewardType.BrainDays;
        allDailyRewards[18].count = 3;

        allDailyRewards[19] = new SingleDailyReward();
        allDailyRewards[19].rewardType = SingleDailyReward.RewardType.Skulls;
        allDailyRewards[19].count = 20;

        allDailyRewards[20] = new SingleDailyReward();
        allDailyRewards[20].rewardType = SingleDailyReward.RewardType.Hulk;
        allDailyRewards[20].count = 0;

        allDailyRewards[21] = new SingleDailyReward();
        allDailyRewards[21].rewardType = SingleDailyReward.RewardType.Chest;
        allDailyRewards[21].count = 3;

        allDailyRewards[22] = new SingleDailyReward();
        allDailyRewards[22].rewardType = SingleDailyReward.RewardType.Party;
        allDailyRewards[22].count = 20;

        allDailyRewards[23] = new SingleDailyReward();
        allDailyRewards[23].rewardType = SingleDailyReward.RewardType.Wolves;
        allDailyRewards[23].count = 4;

        allDailyRewards[24] = new SingleDailyReward();
        allDailyRewards[24].rewardType = SingleDailyReward.RewardType.BrainDays;
        allDailyRewards[24].count = 5;

        allDailyRewards[25] = new SingleDailyReward();
        allDailyRewards[25].rewardType = SingleDailyReward.RewardType.Skulls;
        allDailyRewards[25].count = 25;

        allDailyRewards[26] = new SingleDailyReward();
        allDailyRewards[26].rewardType = SingleDailyReward.RewardType.Hulk;
        allDailyRewards[26].count = 0;

        allDailyRewards[27] = new SingleDailyReward();
        allDailyRewards[27].rewardType = SingleDailyReward.RewardType.Chest;
        allDailyRewards[27].count = 3;
        #endregion
    }

    #region GETTERS SETTERS FOR DAILY REWARDS

    /// <summary>
    /// Are we using the test version, primarily this means the times required to gain daily rewards are very fast. 
    /// </summary>
    /// <returns></returns>
    public bool GetTestVersion()
    {
        return testVersion;
    }

    /// <summary>
    /// Sets up the daily reward stuff. 
    /// </summary>
    public void SetNextDailyRewardStuff(bool incrementReward = false)
    {
        Debug.Log("Test version is... " + testVersion);

        if (testVersion)
        {
            nextDailyRewardDateTime = UnbiasedTime.Instance.Now().AddSeconds(20);
            nextDailyRewardDateTimeFinishes = UnbiasedTime.Instance.Now().AddSeconds(40);
        }
        else
        {
            nextDailyRewardDateTime = UnbiasedTime.Instance.Now().AddDays(1);

            nextDailyRewardDateTimeFinishes = UnbiasedTime.Instance.Now().AddDays(2);
        }

        if (incrementReward)
        {
            isReadyToOpen = false;

            dailyRewardCurrentDay++;

            if (dailyRewardCurrentDay > 27)
            {
                dailyRewardCurrentDay = 0;
            }
        }
        else
        {
            isReadyToOpen = false;
            dailyRewardCurrentDay = 0;
            hasBeenReset = true;
        }


        dailyRewardsSetUp = true;
    }

    /// <summary>
    /// Sets the times from player prefs for the next daily reward date time. 
    /// </summary>
    /// <param name="_nextDailyRewardDateTime"></param>
    public void SetUpTimersFromLoad(System.DateTime _nextDailyRewardDateTime, System.DateTime _nextDailyRewardDateTimeFinishes, int whichDay)
    {
        nextDailyRewardDateTime = _nextDailyRewardDateTime;
        nextDailyRewardDateTimeFinishes = _nextDailyRewardDateTimeFinishes;
        dailyRewardCurrentDay = whichDay;
        dailyRewardsSetUp = true;

        // A reward already due on load is marked ready, and one whose window has also closed
        // resets the cycle.
        dailyRewardTimeSpan = nextDailyRewardDateTime - UnbiasedTime.Instance.Now();

        if (dailyRewardTimeSpan.TotalSeconds < 1.0f)
        {
            //Set up the daily reward type that the player gets. 
            isReadyToOpen = true;
            dailyRewardTimeSpan = nextDailyRewardDateTimeFinishes - UnbiasedTime.Instance.Now();

            if (dailyRewardTimeSpan.TotalSeconds < 1.0f)
            {
                SetNextDailyRewardStuff(false);
            }
        }
    }

    /// <summary>
    /// Get if the daily reward is ready to be clicked on or not. 
    /// </summary>
    /// <returns></returns>
    public bool GetDailyRewardState()
    {
        return isReadyToOpen;
    }

    ///<summary>
    ///Return the variables for the designated daily rewards based on a set mechanic that the player can not cheat. 
    /// </summary>
    public SingleDailyReward GetCurrentDailyRewardPrize()
    {
        return allDailyRewards[dailyRewardCurrentDay];
    }

    ///<summary>
    ///Return the variables for the next daily rewards based on size and want. 
    /// </summary>
    public SingleDailyReward GetXDailyRewardPrize(int daysOff)
    {
        return allDailyRewards[(dailyRewardCurrentDay + daysOff) % allDailyRewards.Length];
    }
    #endregion

    #region GETTERS SETTERS FOR EGG FARMING STUFF

    #region EGG COLOURS
    public void SetSmallEggColor()
    {
        smallEggFore.color = color1s[currentColour];

        smallEggBack.color = color2s[currentColour];
    }
    #endregion

    #region EGG TIMER STUFF
    public void LoadEggTimer(System.DateTime timerThing)
    {
        eggTimer = timerThing;

        eggTimeSpan = eggTimer - UnbiasedTime.Instance.Now();

        if (eggTimeSpan.TotalSeconds < 1)
        {
            isReadyToHatch = true;
        }
    }

    /// <summary>
    /// Once the remaining time is under one second, a new seven-day timer is started.
    /// </summary>
    private System.DateTime GetEggTimer()
    {
        if (eggTimeSpan.TotalSeconds < 1)
        {
            eggTimer = UnbiasedTime.Instance.Now().AddDays(7);
        }

        return eggTimer;
    }

    public System.TimeSpan GetEggTimespan()
    {
        return eggTimeSpan;
    }

    /// <summary>
    /// Takes one day off the timer, so seven presses hatch a fresh egg.
    /// </summary>
    public void DEBUGAddTimeToEgg()
    {
        if (!isReadyToHatch)
        {
            eggTimer = GetEggTimer().AddDays(-1);
            eggTimeSpan = eggTimer - UnbiasedTime.Instance.Now();

            if (eggTimeSpan.TotalSeconds < 1)
            {
                isReadyToHatch = true;
            }
        }
    }
    #endregion



    public Color GetEggColour1()
    {
        return color1s[currentColour];
    }

    public Color GetEggColour2()
    {
        return color2s[currentColour];
    }

    public void IncrementEggColour()
    {
        currentColour++;

        if (currentColour >= color1s.Length)
        {
            currentColour = 0;
        }

        SetSmallEggColor();


    }
    #endregion

    void Update()
    {
        //Check to see if teh egg is ready to be tapped on. 
        #region New READING STUFF
        if (dailyRewardsSetUp)
        {
            if (isReadyToOpen)
            {
                // While the reward is ready, this counts down to the end of its window, and
                // letting it lapse resets the cycle to day 0.
                dailyRewardTimeSpan = nextDailyRewardDateTimeFinishes - UnbiasedTime.Instance.Now();
                eggReadyObject.SetActive(true);

                if (dailyRewardTimeSpan.TotalSeconds < 0)
                {

                    SetNextDailyRewardStuff();
                }
            }
            else
            {
                dailyRewardTimeSpan = nextDailyRewardDateTime - UnbiasedTime.Instance.Now();

                if (dailyRewardTimeSpan.TotalSeconds < 1)
                {
                    
                    isReadyToOpen = true;
                    eggReadyObject.SetActive(true);

                    if (testVersion)
                    {
                        nextDailyRewardDateTimeFinishes = UnbiasedTime.Instance.Now().AddSeconds(20);
                    }
                    else
                    {
                        // Once the reward becomes ready it stays open for one day, or 20 seconds
                        // in test mode, counted from this moment.
                        nextDailyRewardDateTimeFinishes = UnbiasedTime.Instance.Now().AddDays(1);
                    }
                }
                else
                {
                    eggReadyObject.SetActive(false);
                }
            }
        }
        #endregion

        #region READING STUFF
        if (!isReadyToHatch)
        {
            eggTimeSpan = GetEggTimer() - UnbiasedTime.Instance.Now();

            if (eggTimeSpan.TotalSeconds < 1)
            {
                isReadyToHatch = true;
            }
        }
        #endregion
    }

    [SerializeField]
    private GameObject eggReadyObject;

    #region EGG HATCH STUFF
    public void CheatEggTimer()
    {
        isReadyToHatch = true;
        eggTimer = UnbiasedTime.Instance.Now();

        eggTimeSpan = eggTimer - UnbiasedTime.Instance.Now();
    }

    /// <summary>
    /// After a hatch this starts a new seven-day timer straight away, since the remaining time is
    /// still under one second.
    /// </summary>
    public void ResetHatchStatus(bool incrementEggColor = true)
    {
        isReadyToHatch = false;
        GetEggTimer();

        if (incrementEggColor)
        {
            IncrementEggColour();
        }
    }
    #endregion
}

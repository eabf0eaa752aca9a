/*
 * Handles a tappable, draggable UI element. Each Tap moves a chest countdown 30 seconds closer and
 * computes a currency amount that GameController awards. It also spawns a pooled reward popup and
 * fires one of three particle emitters in rotation. Update keeps the element under the drag point
 * and recomputes the remaining chest time from UnbiasedTime. The ratio of remaining time to the
 * full duration drives a fill bar, which notifies GameController and resets when full.
 * GetChestTimer starts a new countdown once the remaining span is not positive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TapMeisterGeneral : MonoBehaviour
{
    /// <summary>
    /// Reset to zero whenever the app resumes from pause, so it counts taps since the last resume.
    /// </summary>
    public double tapsInSession;

    [SerializeField] private GameObject reward;
    [SerializeField] private Transform rewardObjectParentTrans;
    [SerializeField] private DragEventTrigger dragEventThing;
    [SerializeField] private Image fillbar;

    [SerializeField] private SpriteParticlesEmitter particleEmit1;
    [SerializeField] private SpriteParticlesEmitter particleEmit2;
    [SerializeField] private SpriteParticlesEmitter particleEmit3;

    /// <summary>
    /// Emitter index 0 to 2 for the next tap; Tap advances it and wraps after 2.
    /// </summary>
    private int whichParticleEmitterNow = 0;

    private float chanceOfCrit = 0.1f;

    private double todaysTapAmount;
    /// <summary>
    /// Set by GetTapAmount and read by SpawnReward in the same Tap, so GetTapAmount must run first.
    /// </summary>
    private bool wasCrit;

    private Vector2 tapPosition;

    private RectTransform thisRectTrans;

    public System.DateTime chestTimer;
    private System.TimeSpan chestTimeSpan;
    /// <summary>
    /// Full chest duration, set by StartChestTimer or LoadChestTimer and used as the fill bar's
    /// denominator.
    /// </summary>
    private System.TimeSpan originalTimeSpan;

    /// <summary>
    /// Reward popups are reused; SpawnReward reactivates an inactive one before creating another.
    /// </summary>
    private List<GameObject> rewardObjectPool = new List<GameObject>();

    private double amountPerTap = 1;

    private float fillIncrement = 0.01f;

    private bool beingDragged;

    System.TimeSpan timeToRemove = new System.TimeSpan(0, 0, 30);

    private void Start()
    {
        thisRectTrans = this.gameObject.GetComponent<RectTransform>();
    }

    public void StartChestTimer()
    {
        // Sets only the full duration used to scale the fill bar; the end time itself is created
        // lazily by GetChestTimer once the remaining span has run out.
        originalTimeSpan = System.TimeSpan.FromHours(4 * Singleton<GameController>.Instance.researchController.chestTimerMultiplier);
    }

    /// <summary>
    /// Restores a saved end time and recomputes both spans; if that time has already passed, a
    /// random chest is awarded at once.
    /// </summary>
    public void LoadChestTimer(System.DateTime timerThing)
    {
        chestTimer = timerThing;
        chestTimeSpan = chestTimer - UnbiasedTime.Instance.Now();
        originalTimeSpan = System.TimeSpan.FromHours(4 * Singleton<GameController>.Instance.researchController.chestTimerMultiplier);

        if (this.chestTimeSpan.TotalSeconds <= 0)
        {
            Singleton<GameController>.Instance.chestController.RewardRandomChest();
        } 
    }

    /// <summary>
    /// When the remaining span is zero or negative, starts a new countdown of 4 hours times the
    /// research multiplier; a multiplier of 0.5 gives 2 hours.
    /// </summary>
    private System.DateTime GetChestTimer()
    {
        if(chestTimeSpan.TotalSeconds <= 0)
        {
            chestTimer = UnbiasedTime.Instance.Now().AddHours(4 * Singleton<GameController>.Instance.researchController.chestTimerMultiplier);
        }

        return chestTimer;
    }

    public System.TimeSpan GetChestTimespan()
    {
        return this.chestTimeSpan;
    }

    private void Update()
    {      
        if (beingDragged)
        {
            // Only x follows the drag point, clamped so half the rect's width stays on screen;
            // width 200 on a 1080-wide screen limits x to 100 to 980.
            float xPos = Mathf.Clamp(dragEventThing.position.x, thisRectTrans.rect.width / 2, Screen.width - thisRectTrans.rect.width / 2);

            this.tapPosition = new Vector2(xPos, this.transform.position.y);
            this.transform.position = this.tapPosition;
        }

        chestTimeSpan = GetChestTimer() - UnbiasedTime.Instance.Now();

        
        DoFillBarStuff(); 

    }

    private void DoFillBarStuff()
    {
        // Fill is the elapsed fraction: with 4 h in total and 1 h left it is 0.75.
        // Image.fillAmount clamps to 0 to 1, so an overdue span reads as full.
        this.fillbar.fillAmount = 1f - (float)(chestTimeSpan.TotalSeconds / originalTimeSpan.TotalSeconds);

        if (fillbar.fillAmount >= 1)
        {
            Singleton<GameController>.Instance.TapFillBarComplete();
            fillbar.fillAmount = 0;
        }

    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            tapsInSession = 0;
        }
    }

    public void Tap()
    {
        tapsInSession++;

        // Recomputing the span and fill here shows the 30-second cut at once instead of waiting
        // for Update.
        this.chestTimer = this.chestTimer.Subtract(timeToRemove);
        chestTimeSpan = chestTimer - UnbiasedTime.Instance.Now();
        DoFillBarStuff();

        // Base amount, possibly a crit, times the boosts multiplier and doubled in bonus mode;
        // base 10 with boosts 1.5 in bonus mode gives 30.
        todaysTapAmount = GetTapAmount();
        todaysTapAmount *= Singleton<GameController>.Instance.boostsController.totalMultiplier;

        if (Singleton<GameController>.Instance.bonusModeActive)
        {
            todaysTapAmount *= 2;
        }

        Singleton<GameController>.Instance.TappyTappster(todaysTapAmount);
        Singleton<GameController>.Instance.achievementController.IncrementAchievementProgress("TapTapper", 1);

        if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.ShovelOpened)
        {
            Singleton<GameController>.Instance.tutorialController.TapTapper();       
        }

        Singleton<GameController>.Instance.soundManager.PlayStoneTap();

        SpawnReward(todaysTapAmount);

        switch (whichParticleEmitterNow)
        {
            case 0:
                particleEmit1.emitParticles();
                break;
            case 1:
                particleEmit2.emitParticles();
                break;
            case 2:
                particleEmit3.emitParticles();
                break;
            default:
                break;
        }

        whichParticleEmitterNow++;
        if (whichParticleEmitterNow > 2)
        {
            whichParticleEmitterNow = 0;
        }
    }

    /// <summary>
    /// Divides the all-levels income by 100. Each listed scene adds four of the five tier incomes,
    /// each divided by 100 and leaving out a different tier; other scenes add none. The total is
    /// raised to at least 1, multiplied by the research tap multiplier and doubled on a crit.
    /// Example: 300 plus tiers summing 200 gives 3 + 2 = 5.
    /// </summary>
    private double GetTapAmount()
    {
        amountPerTap = Singleton<GameController>.Instance.GetPerSecOfAllLevels() / 100;

        if (Singleton<GameController>.Instance.GetOpenedSceneName() == "Zombies")
        {
            amountPerTap += Singleton<GameController>.Instance.perSecTier2 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier3 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier4 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier5 / 100;

        } else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesIcePeaks")
        {
            amountPerTap += Singleton<GameController>.Instance.perSecTier1 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier2 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier4 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier5 / 100;
        } else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesTestScene")
        {
            amountPerTap += Singleton<GameController>.Instance.perSecTier1 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier3 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier4 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier5 / 100;
        } else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesForest")
        {
            amountPerTap += Singleton<GameController>.Instance.perSecTier1 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier3 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier2 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier5 / 100;
        } else if (Singleton<GameController>.Instance.GetOpenedSceneName() == "ZombiesMoon")
        {
            amountPerTap += Singleton<GameController>.Instance.perSecTier1 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier3 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier2 / 100;
            amountPerTap += Singleton<GameController>.Instance.perSecTier4 / 100;
        }

        if (amountPerTap < 1)
        {
            amountPerTap = 1;
        }

        // A uniform draw below 0.1 happens on about one tap in ten.
        if (UnityEngine.Random.Range(0f, 1f) < chanceOfCrit)
        {
            
            wasCrit = true;
            return amountPerTap * 2 * Singleton<GameController>.Instance.researchController.tapMultiplier;
        }

        wasCrit = false;
        return amountPerTap * Singleton<GameController>.Instance.researchController.tapMultiplier;

    }

    /// <summary>
    /// Reuses the first inactive popup; only when none is free is a new one created and pooled, so
    /// the pool grows to the most popups shown at once.
    /// </summary>
    private void SpawnReward(double amtToAdd)
    {
        bool foundOne = false;
        foreach (GameObject obj in rewardObjectPool)
        {
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
                foundOne = true;
                obj.GetComponent<RewardGained>().Setup(CurrencyController.CurrencyType.Brains, amtToAdd, wasCrit);
                break;
            }
        }

        if (!foundOne)
        {
            var go = GameObject.Instantiate(reward, rewardObjectParentTrans, false);
            go.GetComponent<RewardGained>().Setup(CurrencyController.CurrencyType.Brains, amtToAdd, wasCrit);
            go.SetActive(true);
            rewardObjectPool.Add(go);
        }
    }

    public void DragStartedInnit()
    {
        beingDragged = true;
        dragEventThing.counter = 0;
        // Seeding the drag position with the current position keeps the first dragged frame from
        // jumping to a stale point.
        dragEventThing.position = this.transform.position;
    }

    public void DragEndedInnit()
    {
        beingDragged = false;
    }
}

/*
 * Turns holding the beaker into Brains currency. While a hold is active, Update drains the fill
 * image in steps of up to 0.1, one step at once and then one every 0.2 seconds. Each step is
 * scaled by the per-second rate of all levels and by two research multipliers, raised to at least
 * 1, and paid out. Each payout also shows a pooled reward popup and adds to the ExtractGoop
 * achievement. DripRecieved adds to the fill, and BeginDrag and EndDrag start and stop the hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BeakerController : MonoBehaviour {
    [SerializeField] private Image fillSprite;
    [SerializeField] private HoldBeakerEventTrigger holdTrigger;
    [SerializeField] private ParticleSystem deathPuff;
    [SerializeField] private GameObject reward;
    [SerializeField] private Transform rewardObjectParentTrans = null;

    private bool holdStarted = false;
    private bool previousHoldStatus = false;

    /// <summary>
    /// Not reset when a hold ends. For example, if a hold is released with 0.05 left, the next hold
    /// pays out at once and then pays again 0.05 seconds later.
    /// </summary>
    private float waitTimer = .2f;
    
    private List<GameObject> rewardObjectPool = new List<GameObject>();
    
    public double tapsThisSession;

    private bool tutorialIncState;

    private void Update() {
        if (holdStarted == true) {
            // The first frame of a hold pays out at once, without waiting for the timer.
            if (previousHoldStatus == false)
            {
                CheckAndSpawnRewards();
            }
            else
            {
                waitTimer -= Time.deltaTime;
                if (waitTimer <= 0)
                {
                    waitTimer = .2f;
                    CheckAndSpawnRewards();
                }
            }
            
        }

        // Recorded after the checks, so the next frame can tell a new hold apart from one that is
        // still going.
        previousHoldStatus = holdStarted;
        
    }
    
    void OnApplicationPause(bool paused) {
        if (!paused)
        {
            // Cleared when the app comes back from the background; it counts payouts, not separate
            // touches.
            tapsThisSession = 0;
        }
    }

    private void CheckAndSpawnRewards() {
        if (fillSprite.fillAmount > 0) {
            double total = RemoveContents();
            //Multiply by Per Second of all levels
            total *= GameController.Instance.GetPerSecOfAllLevels();
            //Multiply by Research Multi
            total *= GameController.Instance.researchController.fillAmountMultiplier;
            total *= GameController.Instance.researchController.goopExtractMulti;

            // Example: RemoveContents returns 0.1 with a per-second rate of 5 and both multipliers
            // at 1, giving 0.5, which is raised to 1.
            if (total < 1) {
                total = 1;
            }

            SpawnReward(total);
            GameController.Instance.currencyController.AddCurrency(total, CurrencyController.CurrencyType.Brains, false);
            //Achievement
            GameController.Instance.achievementController.IncrementAchievementProgress("ExtractGoop", total);

            if (GameController.Instance.tutorialController.tutorialState ==
                TutorialController.TutorialState.GoopStart && tutorialIncState == false) {
                tutorialIncState = true;
                StartCoroutine(WaitTimeThenIncrementTutorial());
            }

            tapsThisSession++;
        }
    }

    IEnumerator WaitTimeThenIncrementTutorial() {
        yield return new WaitForSeconds(1f);

        GameController.Instance.tutorialController.IncrementTutorialState();
    }
    
    public void DripRecieved() {
        if (GameController.Instance.researchController.fillAmountMultiplier > 1) {
            // A larger multiplier fills the beaker more slowly. For example, a multiplier of 2
            // adds 0.025 per drip, but the same multiplier doubles the payout in
            // CheckAndSpawnRewards.
            fillSprite.fillAmount += 0.05f / (float)GameController.Instance.researchController.fillAmountMultiplier;
        }
        else {
            fillSprite.fillAmount += 0.05f;
        }
    }

    public void DivideFillAmount(double howMuchBro) {
        fillSprite.fillAmount /= (float) howMuchBro;
    }

    public void SetDripToSpecificAmtForTutorial() {
        fillSprite.fillAmount = 0.20f;
    }

    public float RemoveContents() {
        // Example: a fill of 0.25 gives 0.1 and leaves 0.15, and a fill of 0.07 gives 0.07 and
        // leaves the beaker empty.
        if (fillSprite.fillAmount > 0.1f) {
            fillSprite.fillAmount -= 0.1f;
            return 0.1f;
        }
        else {
            float countToFill = fillSprite.fillAmount;
            fillSprite.fillAmount -= countToFill;
            return countToFill;
        }
    }

    public void BeginDrag() {
        holdStarted = true;
    }

    public void EndDrag() {
        holdStarted = false;
    }

    public void PlayDeathPuff() {
        deathPuff.Play(true);
    }

    private void SpawnReward(double amtToAdd) {
        bool spawnedReward = false;

        // Reuses the first inactive popup in the pool. A new one is created under
        // rewardObjectParentTrans only when all pooled popups are active, so the pool only ever
        // grows.
        foreach(var rewardObj in rewardObjectPool) {
            if (!rewardObj.activeSelf)
            {
                rewardObj.SetActive(true);
                spawnedReward = true;
                rewardObj.GetComponent<RewardGained>().Setup(CurrencyController.CurrencyType.Brains, amtToAdd, false);
                break;
            }
        }

        if (!spawnedReward)
        {
            var rewardObj = Instantiate(reward, rewardObjectParentTrans, false);
            rewardObj.GetComponent<RewardGained>().Setup(CurrencyController.CurrencyType.Brains, amtToAdd, false);
            rewardObj.SetActive(true);
            rewardObjectPool.Add(rewardObj);
        }
    }
}

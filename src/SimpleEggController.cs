/*
 * Tints two stacked egg images at startup with the two colours supplied by the egg data controller
 * on the shared GameController instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleEggController : MonoBehaviour
{
    [SerializeField] private Animator eggAnimator = default;
    [SerializeField] private Image eggLayer1 = default;
    [SerializeField] private Image eggLayer2 = default;
    [SerializeField] private Text eggTimerText = default;
    [SerializeField] private Text eggTimerTitle = default;
    [SerializeField] private Button unleashButton = default;
    /// <summary>
    /// Serialized, so a value set in the Inspector replaces the default of 20.
    /// </summary>
    [SerializeField] private int chanceOfTwitch = 20;
    float waitTime = 5f;
    
    void Start()
    {
        // GameController.Instance and its eggDataController must exist before Start runs.
        eggLayer1.color = GameController.Instance.eggDataController.GetEggColour1();
        eggLayer2.color = GameController.Instance.eggDataController.GetEggColour2();
    }

    void Update()
    {
    }
}

/*
 * Shows a floating brains reward label that rises from a given object's position and then destroys
 * itself. Setup places the label at that object's world position and sets a goal 500 units higher
 * in local space. It then writes the formatted amount and switches to Travelling. Update moves the
 * label at 500 units per second, so the trip takes about one second.
 */
using UnityEngine.UI;
using UnityEngine;

public class ExplosionRewardGained : MonoBehaviour
{
    public enum RewardState { Waiting, Travelling }
    public RewardState thisState = RewardState.Waiting;

    [SerializeField]
    private Vector3 brainsGoal;

    private Vector3 theGoal;

    [SerializeField]
    private Text label;

    [SerializeField]
    private Image brainImage;

    private Vector3 startPos = new Vector3(0, 0, 0);

    private Color normalTextColor = new Color(1, 1, 1);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Setup(double amount, GameObject zombieToSpawnWith)
    {
        brainImage.gameObject.SetActive(true);
        // The world position is copied first so that the local-space goal on the next line is
        // computed from the reward's new spot.
        this.transform.position = zombieToSpawnWith.transform.position;
        theGoal = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y+500, this.transform.localPosition.z);

        // The colour is reset on each Setup, and unlike RewardGained the text has no plus sign.
        label.color = normalTextColor;
        label.text = CurrencyController.CurrencyToString(amount);
        thisState = RewardState.Travelling;
    }

    private void Reset()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (thisState)
        {
            case RewardState.Waiting:
                break;
            case RewardState.Travelling:

                transform.localPosition = Vector3.MoveTowards(transform.localPosition, theGoal, 500 * Time.deltaTime);
                // Once the label is within 0.1 units of the goal, the object is destroyed, so each
                // instance is used only once.
                if (Vector3.Distance(transform.localPosition, theGoal) < 0.1f)
                {
                    thisState = RewardState.Waiting;
                    Destroy(this.gameObject);
                }
                break;
            default:
                break;
        }
    }
}

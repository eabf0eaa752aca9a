/*
 * Shows a plus-amount label with a brains or toxins icon that flies from startPos to that
 * currency's goal and then hides itself. Setup picks the icon and goal by currency type. It
 * colours the text green for a crit and white otherwise, resets position and scale, then switches
 * to Travelling. Update moves the label at 500 units per second and deactivates it within 0.1
 * units of the goal, so the same object can be set up again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class RewardGained : MonoBehaviour
{
    public enum RewardState { Waiting, Travelling }
    public RewardState thisState = RewardState.Waiting;

    [SerializeField]
    private Vector3 brainsGoal;

    [SerializeField]
    private Vector3 toxinGoal;

    private Vector3 theGoal;

    [SerializeField]
    private Text label;

    [SerializeField]
    private Image brainImage;

    [SerializeField]
    private Image toxinImage;

    private Vector3 startScale = new Vector3(1, 0, 1);

    private Vector3 startPos = new Vector3(0, 0, 0);

    private Color normalTextColor = new Color(1, 1, 1);
    private Color critTextColor = new Color(0,0.77f,0);

    private string plusText = "+";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Setup(CurrencyController.CurrencyType currencyType, double amount, bool crit = false)
    {
        switch (currencyType)
        {
            case CurrencyController.CurrencyType.Brains:
                brainImage.gameObject.SetActive(true);
                toxinImage.gameObject.SetActive(false);
                // Any currency type other than Brains or Toxins leaves theGoal and the icons as
                // the last Setup left them.
                theGoal = brainsGoal;
                break;
            case CurrencyController.CurrencyType.Toxins:
                brainImage.gameObject.SetActive(false);
                toxinImage.gameObject.SetActive(true);
                theGoal = toxinGoal;
                break;
            default:
                break;
        }

        if (crit == false)
        {
            label.color = normalTextColor;
        }
        else
        {
            label.color = critTextColor;
        }

        label.text = plusText + CurrencyController.CurrencyToString(amount);

        // Reset runs before Travelling is set, so movement begins from startPos.
        Reset();
        thisState = RewardState.Travelling;
    }

    private void Reset()
    {
        // The object must be active here, since Unity will not start a coroutine on an inactive
        // object. The coroutine sets the position again one frame later.
        StartCoroutine(WaitFrameBeforePositioning());
        
        this.transform.localPosition = startPos;
        this.transform.localScale = new Vector3(1, 1, 1);
    }

    private IEnumerator WaitFrameBeforePositioning()
    {
        // yield return 0 waits one frame; the position is then set back to startPos, undoing any
        // movement Update made during that frame.
        yield return 0;
        this.transform.localPosition = startPos;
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
                if (Vector3.Distance(transform.localPosition, theGoal) < 0.1f)
                {
                    thisState = RewardState.Waiting;
                    // The object is deactivated rather than destroyed, so the same instance can be
                    // passed to Setup again once it is reactivated.
                    this.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
}

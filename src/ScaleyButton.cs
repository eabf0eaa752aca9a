/*
 * Makes a UI element pulse sideways. Update moves its RectTransform's X scale back and forth
 * between minXScale and maxXScale at speed units per second. After two pulses it eases the scale
 * back to 1 and holds it there for three seconds, then starts again. OnDisable sets the scale back
 * to 1.
 */
using UnityEngine;

public class ScaleyButton : MonoBehaviour
{
    private RectTransform thisRectTrans;
    private int counter;
    private bool waiting;

    private float currentXScale = 1;
    [SerializeField] private float maxXScale = 1.1f;
    [SerializeField] private float minXScale = 0.9f;
    [SerializeField] private float speed = 5f;
    private bool headingToMax = true;
    /// <summary>
    /// Seconds left in the current pause. It is reset to 3 each time a pause begins.
    /// </summary>
    private float waitCounter = 3f;
    // Use this for initialization
    void Start()
    {
        thisRectTrans = this.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (waiting)
        {
            // A pause begins just below minXScale, so the scale climbs back to 1 and then stays
            // pinned at 1.
            if (currentXScale < 1)
            {
                currentXScale += speed * Time.deltaTime;
            }
            else
            {
                currentXScale = 1;
            }

            waitCounter -= Time.deltaTime;
            if (waitCounter < 0)
            {
                waiting = false;
            }
        }
        else
        {
            if (headingToMax)
            {
                currentXScale += speed * Time.deltaTime;
                // The direction flips only after the limit is passed, so the scale overshoots by
                // up to one frame's step.
                if (currentXScale > maxXScale)
                {
                    headingToMax = false;
                }
            }
            else
            {
                currentXScale -= speed * Time.deltaTime;
                if (currentXScale < minXScale)
                {
                    headingToMax = true;
                    counter += 1;
                    // The counter rises at each low point, so a pause follows every second full
                    // pulse.
                    if (counter > 1) //3 for other one
                    {
                        counter = 0;
                        waiting = true;
                        waitCounter = 3f;
                    }
                }
            }
        }

        thisRectTrans.localScale = new Vector3(currentXScale, 1, 1);
    }

    private void OnDisable()
    {
        if (thisRectTrans != null)
        {
            thisRectTrans.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            thisRectTrans = this.gameObject.GetComponent<RectTransform>();
        }
    }
}

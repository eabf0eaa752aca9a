/*
 * Wobbles a UI element around Z. Update swings its rotation between minXRotation and maxXRotation
 * at speed degrees per second. After three swings it eases back to 0 and rests for
 * waitCounterValue seconds. OnDisable sets the rotation to 0, fetching the RectTransform first if
 * none is cached.
 */
using UnityEngine;

public class ShakeyButton : MonoBehaviour
{
    private RectTransform thisRectTrans;

    private float currentRotation;
    private int counter;
    private bool waiting;

    [SerializeField] private float maxXRotation = 15;
    [SerializeField] private float minXRotation = -15;
    [SerializeField] private float speed = 5f;
    private bool headingToMax = true;
    [SerializeField] private float waitCounterValue = 1f;
    private float waitCounter = 1f;
    // Use this for initialization
    void Start()
    {
        // Copies the inspector value so the first pause lasts as long as later ones.
        waitCounter = waitCounterValue;
        thisRectTrans = this.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (waiting)
        {
            // A pause begins just below minXRotation, so the rotation climbs back up to 0 and then
            // holds there.
            if (currentRotation < 0)
            {
                currentRotation += speed * Time.deltaTime;
            }
            else
            {
                currentRotation = 0;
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
                currentRotation += speed * Time.deltaTime;
                if (currentRotation > maxXRotation)
                {
                    headingToMax = false;
                }
            }
            else
            {
                currentRotation -= speed * Time.deltaTime;
                if (currentRotation < minXRotation)
                {
                    headingToMax = true;
                    counter += 1;
                    // Counts the low points, and the third one starts a pause.
                    if (counter > 2)
                    {
                        counter = 0;
                        waiting = true;
                        waitCounter = waitCounterValue;
                    }
                }
            }
        }


        // eulerAngles is the world rotation, so this replaces any rotation inherited from a parent
        // instead of adding to it.
        thisRectTrans.eulerAngles = new Vector3(0, 0, currentRotation);
    }

    private void OnDisable()
    {
        if (thisRectTrans == null)
        {
            thisRectTrans = this.GetComponent<RectTransform>();
        }

        thisRectTrans.eulerAngles = new Vector3(0, 0, 0);
    }
}

/*
 * Makes an object breathe in size. Start picks a base scale, using scaleyWaley if it is nonzero
 * and the current X scale otherwise, then derives the limits from the multipliers. Update swings X
 * and Y together between those limits. OnDisable restores the base scale.
 */
using UnityEngine;

public class ScaleyIcons : MonoBehaviour
{
    private bool ready;
    private float startScale;
    public float scaleyWaley;
    private float diff;

    private float currentXScale = 1;
    [SerializeField] private float maxXScale = 1.1f;
    [SerializeField] private float minXScale = 0.9f;
    [SerializeField] private float speed = 5f;
    [SerializeField] private float maxMultiplier = 1.1f;
    [SerializeField] private float minMultiplier = 0.9f;
    private bool headingToMax = true;
    // Use this for initialization
    void Start()
    {
        if(scaleyWaley != 0)
        {
            startScale = scaleyWaley;
        }
        else
        {
            startScale = this.gameObject.transform.localScale.x;
        }
        currentXScale = startScale;
        // These lines overwrite the serialized limits, so only the multipliers set the range. A
        // base of 2 with 1.1 and 0.9 gives 2.2 and 1.8.
        maxXScale = currentXScale * maxMultiplier;
        minXScale = currentXScale * minMultiplier;
        diff = maxXScale - minXScale;
        ready = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (ready)
        {
            if (headingToMax)
            {
                // Scaling the step by diff keeps the time for one swing the same whatever the base
                // size.
                currentXScale += speed * diff * Time.deltaTime;
                if (currentXScale > maxXScale)
                {
                    headingToMax = false;
                }
            }
            else
            {
                currentXScale -= speed * diff * Time.deltaTime;
                if (currentXScale < minXScale)
                {
                    headingToMax = true;
                }
            }

            this.gameObject.transform.localScale = new Vector3(currentXScale, currentXScale, 1);
        }
    }

    private void OnDisable()
    {
        this.gameObject.transform.localScale = new Vector3(startScale, startScale, 1);
    }
}

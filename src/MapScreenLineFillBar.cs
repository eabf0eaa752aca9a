/*
 * Pulses an image's fill amount up to 1 and back down to 0 without stopping, flipping the sign of
 * speed at each end.
 */
using UnityEngine.UI;
using UnityEngine;

public class MapScreenLineFillBar : MonoBehaviour
{
    [SerializeField]
    private Image fillbar;

    [SerializeField]
    private float speed = 0.01f;

    private bool wayUp = true;

    void Update()
    {
        if (wayUp)
        {
            if (fillbar.fillAmount < 1)
            {
                // Steps by a fixed amount per frame, not per second, so the pulse rate follows the
                // frame rate. Image clamps fillAmount to the 0 to 1 range, which lets the end
                // checks trigger.
                fillbar.fillAmount += speed;
            }
            else
            {
                // Flipping the sign makes the same += in the other branch lower the fill.
                speed *= -1;
                wayUp = false;
            }
        }
        else
        {
            if(fillbar.fillAmount > 0)
            {
                fillbar.fillAmount += speed;
            }
            else
            {
                speed *= -1;
                wayUp = true;
            }
        }
    }
}

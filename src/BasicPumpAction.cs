/*
 * Makes a pump image bob by growing and shrinking its height while the research controller reports
 * the pumper as on; the width stays at 129.7. The height ping-pongs, rising at speed units per
 * second until it passes maxHeight, then falling until it is below minHeight.
 */
using UnityEngine.UI;
using UnityEngine;

public class BasicPumpAction : MonoBehaviour
{
    [SerializeField]
    private Image pumpImage;

    private float minHeight = 40.2f;
    private float maxHeight = 50.2f;
    private float currentHeight = 40.2f;

    [SerializeField]
    private float speed = 0;

    private Vector2 widthAndHeight = new Vector2(129.7f, 40.2f);

    private bool forwards = true;

    /// <summary>
    /// Signed rate: speed with the sign of the current direction. With the default speed of 0 the
    /// height never changes.
    /// </summary>
    private float forwardser = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Singleton<GameController>.Instance.researchController.IsPumperOn == true)
        {
            if (forwards == true)
            {
                forwardser = 1 * speed;
            }
            else
            {
                forwardser = -1 * speed;
            }

            widthAndHeight.y += (Time.deltaTime * forwardser);

            // The direction flips only after a limit is crossed, so the height can overshoot by up
            // to one frame's step.
            if (widthAndHeight.y > maxHeight && forwards == true)
            {
                forwards = false;
            }

            if (widthAndHeight.y < minHeight && forwards == false)
            {
                forwards = true;
            }

            // The width comes from widthAndHeight as well, so any width set elsewhere is
            // overwritten on each active frame.
            pumpImage.rectTransform.sizeDelta = widthAndHeight;
        }
    }
}

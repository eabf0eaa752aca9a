/*
 * Makes an image pulse by sweeping the alpha of a fixed colour between about 0 and 1 on the
 * image's own copy of the material.
 */
using UnityEngine;
using UnityEngine.UI;

public class PulseButton : MonoBehaviour
{
    [SerializeField] private Image theImage;
    [SerializeField] private Vector3 theColour;

    private Material newInstance;
    private float currentAlpha = 1f;
    private bool goingDown = true;
    [SerializeField] private float glowSpeed = 0.01f;

    // Start is called before the first frame update
    void Start()
    {
        // The copy keeps colour changes off the shared material, and OnDestroy frees it.
        newInstance = Instantiate(theImage.material);
        theImage.material = newInstance;


    }

    // Update is called once per frame
    void Update()
    {
        // Alpha moves one step per frame, so the pulse speed follows the frame rate, and alpha can
        // overshoot by one step: with glowSpeed 0.3 it runs 1, 0.7, 0.4, 0.1, -0.2, then turns.
        if (goingDown)
        {
            if (currentAlpha > 0)
            {
                currentAlpha = currentAlpha - glowSpeed;
            }
            else
            {
                goingDown = !goingDown;
            }
        }
        else
        {
            if (currentAlpha < 1)
            {
                currentAlpha = currentAlpha + glowSpeed;
            }
            else
            {
                goingDown = !goingDown;
            }
        }



        theImage.material.SetColor("_Color", new Color(theColour.x, theColour.y, theColour.z, currentAlpha));
    }

    private void OnDestroy()
    {
        Destroy(newInstance);
    }
}

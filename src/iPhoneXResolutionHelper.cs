using UnityEngine;

public class iPhoneXResolutionHelper : MonoBehaviour
{
    private float screenWidth;
    private float screenHeight;

    // Change these to the object you want to be scalable
    [SerializeField]
    private GameObject[] allScaleableUI;
    [SerializeField]
    private GameObject topBarUI;

    // Change this scale amount
    public Vector3 scaleAmount = new Vector3(0.75f, 0.75f, 1);
    public bool isThisAMentalResolution;


    // At first we need to get the device resolution
    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;


        // caclulate aspec ratio
        if ((screenHeight / screenWidth) > 2)
        {
            // Set the size scale of the ui elements
            isThisAMentalResolution = true;
                RunScalingOnAll();
        }
        else
        {
            isThisAMentalResolution = false;
        }

    }

   public void RunScalingOnAll()
    {
        foreach (GameObject knob in allScaleableUI)
        {

            knob.transform.localScale = scaleAmount;
            if (knob.GetComponent<GUIAnimFREE>() != null)
            {
                // The animator's original scale is overwritten too, so its animations return to
                // the reduced size.
                knob.GetComponent<GUIAnimFREE>().m_ScaleOriginal = scaleAmount;
            }
        }
    }
}

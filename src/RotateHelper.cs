/*
 * Rocks an object back and forth around the z axis between rotateFrom.z and rotateTo.z, stepping
 * by speed degrees per frame. Each step also resets the x and y rotation to 0.
 */
using UnityEngine.UI;
using UnityEngine;

public class RotateHelper : MonoBehaviour
{
    [SerializeField]
    private Vector3 rotateFrom;

    [SerializeField]
    private Vector3 rotateTo;

    [SerializeField]
    private float speed;


    private bool forward = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (forward)
        {
            // eulerAngles reads back in the 0 to 360 range, so the limits are compared against
            // values in that range; for example, -10 degrees reads back as 350.
            if (transform.eulerAngles.z > rotateTo.z)
            {
                forward = false;
            }
            else
            {
                // The direction flips only after the angle passes a limit, so it can overshoot by
                // up to one step.
                this.transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + speed);
            }
        }
        else
        {
            if (transform.eulerAngles.z < rotateFrom.z)
            {
                forward = true;
            }
            else
            {
                this.transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z - speed);
            }
        }
    }
}

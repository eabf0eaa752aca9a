/*
 * Drives an eye graphic through a Waiting, Opening, Paused, Closing loop by scaling its
 * RectTransform vertically. It stays in Waiting until other code sets state to Opening. It then
 * grows the y scale to 1 over about a second, holds for three seconds, shrinks back to 0 and
 * returns to Waiting.
 */
using UnityEngine;

public class BasicSpookyEyesController : MonoBehaviour
{
    public enum EyeState { Waiting, Opening, Paused, Closing}
    public EyeState state = EyeState.Waiting;

    [SerializeField]
    private RectTransform rectTrans;

    private float waitTimer = 3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case EyeState.Waiting:
                break;
            case EyeState.Opening:
                if (rectTrans.localScale.y < 1)
                {
                    // Adds deltaTime each frame, so opening takes about one second and the last
                    // step can overshoot past 1; this two-argument Vector3 sets the z scale to 0.
                    rectTrans.localScale = new Vector3(1, rectTrans.localScale.y + Time.deltaTime);
                }
                else
                {
                    state = EyeState.Paused;
                    // Re-armed here so every pause lasts three seconds, whatever the timer's
                    // starting value.
                    waitTimer = 3;
                }
                break;
            case EyeState.Paused:
                waitTimer -= Time.deltaTime;
                if (waitTimer <= 0)
                {
                    state = EyeState.Closing;
                }
                break;
            case EyeState.Closing:
                if (rectTrans.localScale.y > 0)
                {
                    // The scale may go below 0 before Waiting is entered, and the next Opening
                    // starts from that value.
                    rectTrans.localScale = new Vector3(1, rectTrans.localScale.y - Time.deltaTime);
                }
                else
                {
                    state = EyeState.Waiting;
                }
                break;
            default:
                break;
        }
    }
}

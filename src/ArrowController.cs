using UnityEngine;

public class ArrowController : MonoBehaviour
{
    /// <summary>
    /// Child graphic that SetupArrow rotates; the object itself is what gets moved.
    /// </summary>
    [SerializeField] RectTransform arrowAssetRT;
    Vector3 moveTo;
    Vector3 moveFrom;
    Vector3 rotation;
    [SerializeField] ParticleSystem pulse;
    /// <summary>
    /// Toggled by DebugTest so the pulse fires only on every other callback; both setup methods
    /// reset it to true.
    /// </summary>
    bool movingForwards = true;

    public void SetupArrow(Vector3 _to, Vector3 _from, Vector3 _rot)
    {
        moveTo = _to;
        moveFrom = _from;
        rotation = _rot;

        arrowAssetRT.localRotation = Quaternion.Euler(rotation);
        GetComponent<RectTransform>().localPosition = _from;
        movingForwards = true;

        // Clears any running tween on this object so repeated setups don't stack competing
        // motions.
        iTween.Stop(gameObject);
        // Ping-pongs the local position between _from and _to every 0.75 seconds.
        iTween.MoveTo(gameObject, iTween.Hash("x", _to.x, "y", _to.y, "z", _to.z, "time", 0.75f, "loopType", "pingPong", "easetype", "easeInSine", "islocal", true));
    }

    /// <summary>
    /// Rotates the arrow in place instead of moving it, with a pulse effect.
    /// </summary>
    public void CrappyRotationThing(Vector3 pulsePos, Vector3 _from, Vector3 _startRot, float _endZ, bool worldPos = false, bool isFlipped = false)
    {
        if (!worldPos)
        {
            pulse.gameObject.transform.localPosition = pulsePos;
        }
        else
        {
            // With worldPos, x comes from pulsePos in world space while y and z are taken as local
            // values.
            pulse.gameObject.transform.position = new Vector3(pulsePos.x, pulse.gameObject.transform.position.y, pulse.gameObject.transform.position.z);
            pulse.gameObject.transform.localPosition = new Vector3(pulse.gameObject.transform.localPosition.x, pulsePos.y, pulsePos.z);
        }

        if (isFlipped)
        {
            pulse.gameObject.transform.eulerAngles = new Vector3(0, 180f, 0);
        }
        else
        {
            pulse.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        GetComponent<RectTransform>().localPosition = _from;
        GetComponent<RectTransform>().eulerAngles = _startRot;
        movingForwards = true;
        // DebugTest is named as the completion callback, so renaming it breaks the pulse.
        iTween.RotateTo(gameObject, iTween.Hash("z", _endZ, "time", 0.75f, "loopType", "pingPong", "easetype", "easeInSine", "islocal", true, "oncomplete", "DebugTest"));
    }

    public void DebugTest()
    {
        // Calls alternate: the first, third and fifth calls restart the pulse, and the others only
        // flip the flag back.
        if (movingForwards)
        {
            pulse.Stop();
            pulse.Play();
            movingForwards = false;
        }
        else
        {
            movingForwards = true;
        }
    }

    void Update()
    {
        
    }
}

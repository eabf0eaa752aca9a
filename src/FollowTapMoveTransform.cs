/*
 * Mirrors a target's horizontal local movement onto this object at a reduced scale, pinning y and
 * z to fixed values.
 */
using UnityEngine;

public class FollowTapMoveTransform : MonoBehaviour
{

    [SerializeField]
    Transform toFollow;

    Vector3 newPos;
    Vector3 previousPos;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (previousPos != toFollow.transform.localPosition)
        {
            newPos = toFollow.transform.localPosition;

            // For example, a target x of 1000 gives 1000/250 - 450.4083 = -446.4083.
            newPos.x = (newPos.x / 250f) - 450.4083f;
            newPos.y = -800.6699f;
            newPos.z = 75;

            this.transform.localPosition = newPos;
        }
        previousPos = toFollow.transform.localPosition;
    }
}

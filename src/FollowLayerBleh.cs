/*
 * While a target is set, places this object over the target each frame using NGUI's overlay
 * positioning, then shifts it by a fixed offset.
 */
using UnityEngine;

public class FollowLayerBleh : MonoBehaviour
{
    [SerializeField]
    public Transform which;
    [SerializeField]
    Camera worldCam;
    [SerializeField]
    Camera my;
    [SerializeField]
    Vector3 offset;
    private void Start()
    {
      
    }
    void Update()
    {
        if (which != null)
        {
            NGUIMath.OverlayPosition(this.transform, which);
            this.transform.position += offset;
        }
    }
}

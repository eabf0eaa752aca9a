using UnityEngine;

public class LoadingAnimation : MonoBehaviour
{
    [SerializeField]
    private GameObject objectToAnimate;
    [SerializeField]
    private Vector3 whereTo = new Vector3(0,0,0);
    [SerializeField]
    private float time = 1f;
    // Start is called before the first frame update
    void Start()
    {
        // Both tweens loop forever on one object. Local y ping-pongs to whereTo.y, while z turns
        // one full revolution every time seconds.
        iTween.MoveTo(objectToAnimate, iTween.Hash("y", whereTo.y, "time", time, "looptype", "pingPong", "easetype", "easeOutSine" , "islocal" , true));
        iTween.RotateBy(objectToAnimate, iTween.Hash("z", 1f, "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "islocal", true));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

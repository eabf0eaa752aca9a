/*
 * Drifts this object leftward while it bobs and sways on sine waves, and jumps it back to its
 * start once it is far enough left.
 */
using UnityEngine;

public class MoveBalloonBox : MonoBehaviour
{
    private Vector3 startPos;
    private Vector3 startRot;

    [SerializeField]
    private float xSpeed = 5f;
    [SerializeField]
    private float ySpeed = 5f;
    [SerializeField]
    private float yMax = 20f;
    [SerializeField]
    private float yMin = 20f;

    [SerializeField]
    private float zRotationSpeed = 5f;
    void Start()
    {
        startPos = this.transform.localPosition;
        // Until this point the serialized values are offsets; here they become absolute bounds
        // around the start height.
        yMax = startPos.y + yMax;
        yMin = startPos.y - yMin;

        startRot = this.transform.eulerAngles;

    }

    // Update is called once per frame
    void Update()
    {

        // The two-argument Vector3 sets local z to 0, and y swings by up to ySpeed either side of
        // the start height.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x - xSpeed * Time.deltaTime, startPos.y + Mathf.Sin(Time.time) * ySpeed);
        if (this.transform.localPosition.x < -2000)
        {
            this.transform.localPosition = startPos;
        }
        this.transform.eulerAngles = new Vector3(0, 0,  startRot.z + Mathf.Sin(Time.time) * zRotationSpeed);
    }
}

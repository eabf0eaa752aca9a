/*
 * Moves a drip object downward from one of three preset start points and tells its
 * BeakerController when it reaches targetY. SetupDrip must run first: it stores the controller,
 * activates the object and picks a start point. Update then drops the drip at dripSpeed units per
 * second, calls DripRecieved and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Drip : MonoBehaviour
{
    [SerializeField]
    private Vector3 pos2;

    [SerializeField]
    private Vector3 pos1;

    [SerializeField]
    private Vector3 pos3;

    [SerializeField]
    private float targetY;

    [SerializeField]
    private float dripSpeed;

    private BeakerController bC;

    public void SetupDrip(BeakerController controller)
    {
        bC = controller;
        gameObject.SetActive(true);

        // Integer Random.Range excludes 4, so v is 1, 2 or 3 with equal chance.
        int v = Random.Range(1, 4);
        if (v == 1)
        {
            gameObject.transform.localPosition = pos1;
        }
        else if (v == 2)
        {
            gameObject.transform.localPosition = pos2;
        }
        else
        {
            gameObject.transform.localPosition = pos3;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.transform.localPosition.y > targetY)
        {
            transform.Translate(0, -dripSpeed * Time.deltaTime, 0);
        }
        else
        {
            // Relies on bC having been set by SetupDrip. Destroy removes the object after this
            // frame, so DripRecieved fires once per drip.
            bC.DripRecieved();
            Destroy(this.gameObject);
        }
    }
}

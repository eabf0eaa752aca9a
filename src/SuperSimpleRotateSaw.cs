using UnityEngine;

/// <summary>
/// Spins the object every frame by rotationSpeed degrees per second on each axis.
/// </summary>
public class SuperSimpleRotateSaw : MonoBehaviour
{
    [SerializeField] private Vector3 rotationSpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotationSpeed * Time.deltaTime);
    }
}

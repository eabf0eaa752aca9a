/*
 * Holds a public array of body-part GameObjects, set in the inspector.
 */
using UnityEngine;

public class ZombieBodyPartHolder : MonoBehaviour
{
    public GameObject[] bodyParts;
}

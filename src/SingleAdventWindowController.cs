/*
 * Holds an advent window's type, number and target object, and on request turns that object to 270
 * degrees about its local Y axis.
 */
using UnityEngine;

public class SingleAdventWindowController : MonoBehaviour
{
    public TypeOfAdventWindow myTypeOfWindow;
    public GameObject windowToOpen;
    public int number;

    public enum TypeOfAdventWindow
    {
        Hat,
        Beard,
        Skulls
    }

    public void SetWindowToOpen()
    {
        windowToOpen.transform.localEulerAngles = new Vector3(0,270,0);
    }
}

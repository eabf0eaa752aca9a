/*
 * Keeps the latest pointer position from every drag event, with no delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HoldBeakerEventTrigger : EventTrigger
{
    public Vector2 position;
    public override void OnDrag(PointerEventData data)
    {
        position = data.position;


    }
}

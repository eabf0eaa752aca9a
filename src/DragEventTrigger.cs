/*
 * Records the pointer position during a drag, but only once the public counter has accumulated
 * more than 0.1 s of frame time; nothing here resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragEventTrigger : EventTrigger
{
    public Vector2 position;
    public float counter;
    public override void OnDrag(PointerEventData data)
    {
        counter += Time.deltaTime;
        if (counter > 0.1f)
        {
            position = data.position;
        }

    }
}

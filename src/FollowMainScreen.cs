/*
 * Slides a screen in at startup through a GUIAnimFREE component, then resizes it to match its
 * parent. Start caches the RectTransform, plays the move-in and starts a coroutine. One second
 * later the coroutine centres the anchors and pivot and sizes the rect to the parent's rect.
 * MoveScreen alternates between move-in and move-out on each call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FollowMainScreen : MonoBehaviour
{
    [SerializeField]
    private RectTransform parentRect;

    [SerializeField]
    private GUIAnimFREE moveScreenOut;
    private RectTransform thisRect;

    private bool isScreenIn = false;


    void Start()
    {
        thisRect = this.GetComponent<RectTransform>();
        MoveScreen();
        StartCoroutine(Wait1Sec());
    }

    private IEnumerator Wait1Sec()
    {
        yield return new WaitForSeconds(1);

        // The anchors and pivot are centred before resizing because SetSizeWithCurrentAnchors
        // works relative to the current anchors; with both anchors at one point, the size becomes
        // exactly the given width and height.
        thisRect.anchorMin = new Vector2(0.5f, 0.5f);
        thisRect.anchorMax = new Vector2(0.5f, 0.5f);
        thisRect.pivot = new Vector2(0.5f, 0.5f);
        thisRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRect.rect.width);
        thisRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRect.rect.height);
    }

    public void MoveScreen()
    {
        if(isScreenIn == false)
        {
            moveScreenOut.MoveIn(GUIAnimSystemFREE.eGUIMove.Self);
        }
        else
        {
            moveScreenOut.MoveOut(GUIAnimSystemFREE.eGUIMove.Self);
        }

        // Tracks the last direction requested, not whether the animation has finished, so two
        // quick calls send the screen in and then out.
        isScreenIn = !isScreenIn;
    }

    void Update()
    {
        
    }
}

/*
 * Base behaviour for a closable UI screen. DismissScreen plays the exit sound and advances the
 * tutorial if it is in one of four listed states. It then tells the screen manager, and either
 * animates the screen out and destroys it after one second or destroys it at once. Pressing Escape
 * follows the same path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreen : MonoBehaviour
{
    public BasicScreenManager screenMan;
    public GUIAnimFREE animator;
    private bool isDismissing;

    public void DismissScreen(bool cameFromScreenMan = false)
    {
        isDismissing = true;
        Singleton<GameController>.Instance.soundManager.PlayOutWoosh();

        if(Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.WantNotfications || 
            Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.CloseEggScreen ||
            Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.ExplainAchievements ||
            Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.WatchAd)
        {
            Singleton<GameController>.Instance.tutorialController.IncrementTutorialState();
        }

        // When the manager itself started the dismissal, it is not called back, so its current
        // screen is not dismissed a second time.
        if (!cameFromScreenMan)
        {
            screenMan.DismissCurrentUIScreen();
        }
        if(animator != null)
        {
            animator.MoveOut(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);
            StartCoroutine(DestroySelf());
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void Update()
    {
        // Once dismissed, the screen waits out its move-out without taking Escape again.
        if (Input.GetKeyDown(KeyCode.Escape) && !isDismissing)
        {
            DismissScreen();
        }
    }

    /// <summary>
    /// Skips the sound, the tutorial step and the manager call.
    /// </summary>
    public void DismissInstant()
    {
        Destroy(this.gameObject);
    }

    IEnumerator DestroySelf()
    {
        // The one-second wait gives the move-out animation time to play before the object is
        // destroyed.
        yield return new WaitForSeconds(1);
        Destroy(this.gameObject);
    }
}

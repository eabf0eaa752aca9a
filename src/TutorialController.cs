using System.Collections;
using UnityEngine;

/// <summary>
/// First-time tutorial: one step at a time, each shown with the arrow and the typed text. Steps
/// move on from the callers (taps, goop, lab, closing screens).
/// </summary>
public class TutorialController : MonoBehaviour
{
    public TutorialState tutorialState;

    [SerializeField] private ArrowController arrow;
    [SerializeField] private UITextTypeWriter typeWriter;
    [SerializeField] private GameObject tutorialPanel;

    // Where the arrow points for each step, indexed by step; steps past the end get no arrow.
    [SerializeField] private Vector3[] arrowTargets = new Vector3[0];

    private int tapsToAdvance = 5;
    private int tutorialTaps;

    private bool stepShown;
    private TutorialState shownState;

    public enum TutorialState
    {
        ShovelOpened,
        GoopStart,
        OpenResearch,
        ClickResearch,
        BuyResearch,
        CloseResearch,
        WantNotfications,
        CloseEggScreen,
        ExplainAchievements,
        WatchAd,
        Ended
    }

    private void Update()
    {
        // Loading sets tutorialState directly, so a step that was never shown is shown here.
        if (!stepShown || shownState != tutorialState)
        {
            ShowStep();
        }
    }

    public void TapTapper()
    {
        tutorialTaps++;

        if (tutorialTaps >= tapsToAdvance)
        {
            tutorialTaps = 0;
            IncrementTutorialState();
        }
    }

    public void IncrementTutorialState()
    {
        if (tutorialState == TutorialState.Ended)
        {
            return;
        }

        tutorialState++;

        Singleton<GameController>.Instance.analyticsCont.FTUEStepComplete();
        Singleton<GameController>.Instance.saveLoadDC.Save(false);

        ShowStep();
    }

    private void ShowStep()
    {
        stepShown = true;
        shownState = tutorialState;

        if (tutorialState == TutorialState.Ended)
        {
            tutorialPanel.SetActive(false);
            return;
        }

        tutorialPanel.SetActive(true);
        typeWriter.UpdateText(Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("tut_" + tutorialState.ToString()));

        int step = (int)tutorialState;
        if (step < arrowTargets.Length)
        {
            arrow.gameObject.SetActive(true);
            arrow.SetupArrow(arrowTargets[step], arrowTargets[step] + new Vector3(0, 60f, 0), Vector3.zero);
        }
        else
        {
            arrow.gameObject.SetActive(false);
        }

        switch (tutorialState)
        {
            case TutorialState.GoopStart:
                // Gives the beaker something to hold on to.
                Singleton<GameController>.Instance.beakerController.SetDripToSpecificAmtForTutorial();
                break;
            case TutorialState.WantNotfications:
            case TutorialState.CloseEggScreen:
            case TutorialState.ExplainAchievements:
                StartCoroutine(SpawnScreenForStep(tutorialState));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits for the last screen to move out, then opens the screen the step is about. Closing it
    /// moves the tutorial on (UIScreen.DismissScreen).
    /// </summary>
    IEnumerator SpawnScreenForStep(TutorialState step)
    {
        yield return new WaitForSeconds(1f);

        // Any screen the player already has open closes the step just as well.
        if (tutorialState != step || Singleton<GameController>.Instance.uIScreenManager.currentScreen != null)
        {
            yield break;
        }

        switch (step)
        {
            case TutorialState.WantNotfications:
                Singleton<GameController>.Instance.uIScreenManager.SpawnNotificationsPopup();
                break;
            case TutorialState.CloseEggScreen:
                Singleton<GameController>.Instance.uIScreenManager.SpawnEggScreen();
                break;
            case TutorialState.ExplainAchievements:
                Singleton<GameController>.Instance.uIScreenManager.SpawnAchievementsScreen();
                break;
        }
    }
}

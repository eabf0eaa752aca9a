/*
 * Runs the credits screen: it slides in, holds its scroll view at the top for its first second,
 * removes the iOS sign-in note from the body text, and shows a data version built from a localized
 * label and the save's A/B test group. Escape dismisses it, and two buttons open a keyboard menu
 * or a services popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreditsScreen : UIScreen
{
    [SerializeField]
    GUIAnimFREE animationThing;

    [SerializeField]
    private ScrollRect scroller;

    [SerializeField]
    private Text mainBody;
    [SerializeField]
    private Text dataVersion;

    [SerializeField]
    private GameObject GPCloudSaveButton;

    bool forceTop;

    private void Start()
    {
        forceTop = true;
        screenMan = Singleton<GameController>.Instance.uIScreenManager;
        animationThing.m_MoveIn.EndPos = new Vector3(0,0,0);

        // Uses unit scale unless the isThisAMentalResolution check is set, in which case it takes
        // that check's scaleAmount.
        if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
        {
            animator.m_ScaleOriginal = new Vector3(1,1,1);
        }
        else
        {
            animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
        }

        GPCloudSaveButton.SetActive(false);
        mainBody.text = mainBody.text.Replace("<color=#E7D922FF>iOS Users:</color> Sign in to iCloud to store your progress on multiple iOS devices.", "");
        GPCloudSaveButton.SetActive(true);

        animationThing.MoveIn(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);
        scroller.verticalNormalizedPosition = 1f;
        // Update keeps the view at the top until this coroutine clears forceTop one second later.
        StartCoroutine(WaitForAnimsThenStopForcing());

        // With aBTestGroup 3, the text reads "<label>: 1.1.3".
        dataVersion.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("DataVersion") + ": " + "1.1." + Singleton<GameController>.Instance.saveLoadDC.aBTestGroup;
    }

    private IEnumerator WaitForAnimsThenStopForcing()
    {
        yield return new WaitForSeconds(1f);
        forceTop = false;
    }

    private void Update()
    {
        if (forceTop)
        {
            scroller.verticalNormalizedPosition = 1f;
        }
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            DismissScreen(false);
        }
    }

    public void OpenCheatsMenu()
    {
        Singleton<GameController>.Instance.OpenKeyboardMenu();
    }
    public void OpenGPServicesMenu()
    {
        Singleton<GameController>.Instance.uIScreenManager.SpawnGPServicesPopup();
        // The popup is spawned before this screen's object is destroyed.
        Destroy(gameObject);
    }
}

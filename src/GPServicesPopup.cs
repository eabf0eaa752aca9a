/*
 * Shows a popup that toggles the Google Play connection. The button label shows the localized
 * Activate or Deactivate string according to GooglePlayConnection.Instance.IsConnected, and
 * pressing the button signs in or out through GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;

public class GPServicesPopup : UIScreen
{
    [SerializeField]
    private Text signInOrOutGPText;
    [SerializeField]
    private GUIAnimFREE animationThing;
	// Use this for initialization
	void Start ()
    {
        AssignTextToButton();

        screenMan = Singleton<GameController>.Instance.uIScreenManager;
        animationThing.m_MoveIn.EndPos = new Vector3(0, 0, 0);
        if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
        {
            animator.m_ScaleOriginal = new Vector3(1, 1, 1);
        }
        else
        {
            animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
        }
        
        animationThing.MoveIn(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);
        // The coroutine only waits one second and then ends with no further effect.
        StartCoroutine(WaitForAnimsThenStopForcing());
    }


    IEnumerator WaitForAnimsThenStopForcing()
    {
        yield return new WaitForSeconds(1);

    }

    private void Update()
    {
        // In Unity the Escape key also maps to the Android back button, so either one dismisses
        // the popup.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DismissScreen(false);
        }

    }

    private void AssignTextToButton()
    {
        if (GooglePlayConnection.Instance.IsConnected)
        {
            signInOrOutGPText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Deactivate");
        }
        else
        {
            signInOrOutGPText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("Activate");
        }
    }

    public void PressButton()
    {
        if(GooglePlayConnection.Instance.IsConnected)
        {
            Singleton<GameController>.Instance.SignOutOfGP();
            
            // The label is refreshed right after sign-out, but not after a sign-in request, so it
            // keeps its old text until AssignTextToButton runs again.
            AssignTextToButton();
        }
        else
        {
            Singleton<GameController>.Instance.SignIntoGP();
            
        }
    }

}

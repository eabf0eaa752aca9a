/*
 * Popup asking whether to allow notifications. It slides in on Start using the same
 * device-dependent scale rule as the other screens, and its buttons record the answer.
 */
using UnityEngine;

public class NotificationsPopup : UIScreen
{
	private void Start()
	{
		this.screenMan = Singleton<GameController>.Instance.uIScreenManager;
		this.animator.m_MoveIn.EndPos = new Vector3(0f, 0f, 0f);
		if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
		{
			this.animator.m_ScaleOriginal = new Vector3(1f, 1f, 1f);
		}
		else
		{
			this.animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
		}
		this.animator.MoveIn(GUIAnimSystemFREE.eGUIMove.Self_And_Children);
	}

	public void AcceptButton()
	{
		// Accepting sets notificationStatus to 1 before calling SetNotificationForPopup, logs the
		// analytics step only during the WantNotfications tutorial state, then dismisses the
		// popup.
		Singleton<GameController>.Instance.notificationStatus = 1;
		Singleton<GameController>.Instance.notificationController.SetNotificationForPopup();
		if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.WantNotfications)
		{
			Singleton<GameController>.Instance.analyticsCont.FTUEStepCompleteExtra("_allowNotifs");
		}
		this.DismissScreen(false);
	}

	public void DeclineNotifications()
	{
		// Declining only logs the analytics step, and only during the WantNotfications state.
		// notificationStatus is left unchanged here.
		if (Singleton<GameController>.Instance.tutorialController.tutorialState == TutorialController.TutorialState.WantNotfications)
		{
			Singleton<GameController>.Instance.analyticsCont.FTUEStepCompleteExtra("_disallowNotifs");
		}
	}
}

/*
 * Slides this popup in when it starts, using the iPhoneXCheck scale on flagged resolutions and
 * unit scale otherwise; accepting notifies the ad controller and then dismisses the screen.
 */
using UnityEngine;
using UnityEngine.UI;



public class AOBPopupScreen : UIScreen {

	// Use this for initialization
	void Start () {
		screenMan = Singleton<GameController>.Instance.uIScreenManager;
		this.animator.m_MoveIn.EndPos=new Vector3(0f,0,0);
		if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution) {
			this.animator.m_ScaleOriginal = new Vector3(1f,1f,1f);
		}else{
			this.animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
		}
		this.animator.MoveIn (GUIAnimSystemFREE.eGUIMove.SelfAndChildren);
	}

	public void AcceptButton(){
		Singleton<GameController>.Instance.adController.TESTAppOnBoardPressed ();
		this.DismissScreen (false);
	}
}

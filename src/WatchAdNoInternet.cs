/*
 * A message screen whose body text is looked up under NoAdsAvail, or under NoInternetStore when
 * isFromIAP is set. Start attaches it to the shared screen manager, sets up its move-in animation
 * and plays it. The accept button either closes it like any screen or passes the close to the
 * boosts screen given through SetBoostScreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdNoInternet : UIScreen
{
    [SerializeField] private Text bodyText;
    [SerializeField] private bool isFromIAP;
    private BoostsScreen whichScreenHmm;

    private void Start()
    {
        //get a reference to the screenMan
        this.screenMan = Singleton<GameController>.Instance.uIScreenManager;

        this.animator.m_MoveIn.EndPos = new Vector3(0, 0, 0);

        if(Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution == false)
        {
            this.animator.m_ScaleOriginal = new Vector3(1, 1, 1);
        }else{
            // On devices flagged by iPhoneXCheck, the original scale comes from its scaleAmount
            // instead of 1.
            this.animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
        }

        this.animator.MoveIn(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);

        if (!isFromIAP)
        {
            bodyText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("NoAdsAvail");
        }
        else
        {
            bodyText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("NoInternetStore");
        }
    }

    public void SetBoostScreen(BoostsScreen parent)
    {
        this.whichScreenHmm = parent;
    }

    public void AcceptButton()
    {
        if (!isFromIAP)
        {
            DismissScreen();
        }
        else
        {
            DismissIAPScreen();
        }
    }

    /// <summary>
    /// SetBoostScreen must have been called first. Otherwise whichScreenHmm is null.
    /// </summary>
    public void DismissIAPScreen()
    {
        this.whichScreenHmm.DismissNoInternet();
    }
}

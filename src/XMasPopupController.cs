/*
 * Runs the advent calendar screen. On start it decides from today's date and the saved opened
 * flags which window buttons can be pressed. Pressing a button disables it and fills in the reward
 * popup. A coroutine then marks the window as opened, grants its beard, hat or skull reward, and
 * swings the window open over several frames before showing the popup. CloseRewardWindow hides the
 * popup again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class XMasPopupController : UIScreen
{

	/// <summary>
	/// Indexed by calendar day from zero, and matched index for index against
	/// saveLoadDC.adventCalendarOpened.
	/// </summary>
	[SerializeField] private GameObject[] allXmasButtons;

	[SerializeField] private GameObject rewardPopup;

	[SerializeField] private Text rewardPopupTextSkulls;
	[SerializeField] private Text rewardPopupTextZombieName;
	[SerializeField] private Text rewardPopupTextItemDescription;
	[SerializeField] private GameObject rewardPopupx2Text;

	[SerializeField] private GameObject iconForHat;
	[SerializeField] private GameObject iconForBeard;
	[SerializeField] private GameObject iconForSkulls;

	private void Start()
	{
		// The popup starts hidden and only appears once a window's opening animation finishes.
		rewardPopup.SetActive(false);
		SetupWindows();

		// screenMan and animator are not declared in this class, so they come from the UIScreen
		// base.
		screenMan = Singleton<GameController>.Instance.uIScreenManager;
		
		animator.m_MoveIn.EndPos = new Vector3(0,0,0);

		// Resolutions flagged by iPhoneXCheck use its scaleAmount instead of unit scale.
		if(!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
			animator.m_ScaleOriginal = new Vector3(1,1,1);
		else animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
		
		animator.MoveIn(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);
	}


	/// <summary>
	/// Shows the texts and icon that match the window's type. For Beard and Hat, number is an index
	/// into allZombies. For Skulls, number is the amount of skulls. Any other type leaves the popup
	/// unchanged.
	/// </summary>
	public void SetupRewards(SingleAdventWindowController whichWindow)
	{
		switch (whichWindow.myTypeOfWindow)
		{
			case SingleAdventWindowController.TypeOfAdventWindow.Beard:
				rewardPopupTextSkulls.gameObject.SetActive(false);
				rewardPopupTextZombieName.gameObject.SetActive(true);
				rewardPopupTextItemDescription.gameObject.SetActive(true);
				rewardPopupx2Text.SetActive(true);
				
				iconForHat.SetActive(false);
				iconForBeard.SetActive(true);
				iconForSkulls.SetActive(false);
				
				rewardPopupTextZombieName.text = Singleton<GameController>.Instance.zombieDataController.allZombies[whichWindow.number].zombieID;
				rewardPopupTextItemDescription.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.localisationManager.GetString("beardFor");
				break;
			case SingleAdventWindowController.TypeOfAdventWindow.Hat:
				rewardPopupTextSkulls.gameObject.SetActive(false);
				rewardPopupTextZombieName.gameObject.SetActive(true);
				rewardPopupTextItemDescription.gameObject.SetActive(true);
				rewardPopupx2Text.SetActive(true);
				
				iconForHat.SetActive(true);
				iconForBeard.SetActive(false);
				iconForSkulls.SetActive(false);
				
				rewardPopupTextZombieName.text = Singleton<GameController>.Instance.zombieDataController.allZombies[whichWindow.number].zombieID;
				rewardPopupTextItemDescription.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.localisationManager.GetString("hatFor");
				break;
			case SingleAdventWindowController.TypeOfAdventWindow.Skulls:
				rewardPopupTextSkulls.gameObject.SetActive(true);
				rewardPopupTextZombieName.gameObject.SetActive(false);
				rewardPopupTextItemDescription.gameObject.SetActive(false);
				rewardPopupx2Text.SetActive(false);
				
				iconForHat.SetActive(false);
				iconForBeard.SetActive(false);
				iconForSkulls.SetActive(true);
				// With number 50 the label reads "50" followed by a space and the localised
				// "word_Skulls" string.
				rewardPopupTextSkulls.text = whichWindow.number.ToString() + " " +  Singleton<DontDestroyOnLoadSaveLoad>.Instance.localisationManager.GetString("word_Skulls");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Outside month 12 the loop changes nothing, so every button keeps whatever interactable state
	/// it already has.
	/// </summary>
	private void SetupWindows()
	{
		for (int i = 0; i < allXmasButtons.Length; i++)
		{		
			if(System.DateTime.Now.Month == 12)
			{
				// Button i is unlocked from day i+1 onward, unless it has already been opened. On
				// day 5, buttons 0 to 4 qualify.
				if(i <= System.DateTime.Now.Day - 1 && !Singleton<GameController>.Instance.saveLoadDC.adventCalendarOpened[i])
				{
					allXmasButtons[i].GetComponent<Button>().interactable = true;
				}
				else
				{
					allXmasButtons[i].GetComponent<Button>().interactable = false;
					// Windows that were already opened are locked and shown in their open state.
					// Future days are simply locked.
					if(Singleton<GameController>.Instance.saveLoadDC.adventCalendarOpened[i])
					{
						allXmasButtons[i].GetComponent<SingleAdventWindowController>().SetWindowToOpen();
					}
				}
			}
		}
	}

	private void Update()
	{
	
	}

	/// <summary>
	/// Finds the pressed button by reference. The button is disabled before the coroutine starts,
	/// so it cannot be pressed again while it animates.
	/// </summary>
	public void PressButton(GameObject whichOne)
	{
		for (int i = 0; i < allXmasButtons.Length; i++)
		{
			if(allXmasButtons[i] == whichOne)
			{
				allXmasButtons[i].GetComponent<Button>().interactable = false;
				SetupRewards(allXmasButtons[i].GetComponent<SingleAdventWindowController>());
				StartCoroutine(StartAnimatingWindow(i));
			}
		}
	}

	IEnumerator StartAnimatingWindow(int whichOneBro)
	{
		SingleAdventWindowController temp = allXmasButtons[whichOneBro].GetComponent<SingleAdventWindowController>();

		// The opened flag and the reward are applied at once, before any frame of the animation
		// runs.
		Singleton<GameController>.Instance.saveLoadDC.adventCalendarOpened[whichOneBro] = true;
		switch (allXmasButtons[whichOneBro].GetComponent<SingleAdventWindowController>().myTypeOfWindow)
		{
			
			case SingleAdventWindowController.TypeOfAdventWindow.Beard:
				Singleton<GameController>.Instance.allLevelControllers[allXmasButtons[whichOneBro].GetComponent<SingleAdventWindowController>().number].hasXMasBeard = true;
				break;
			case SingleAdventWindowController.TypeOfAdventWindow.Hat:
				Singleton<GameController>.Instance.allLevelControllers[allXmasButtons[whichOneBro].GetComponent<SingleAdventWindowController>().number].hasXMasHat = true;
				break;
			case SingleAdventWindowController.TypeOfAdventWindow.Skulls:
				Singleton<GameController>.Instance.currencyController.AddCurrency(allXmasButtons[whichOneBro].GetComponent<SingleAdventWindowController>().number, CurrencyController.CurrencyType.Skulls, false);
				break;
		}

		// Runs on every level controller after the beard or hat flag is set.
		for (int i = 0; i < Singleton<GameController>.Instance.allLevelControllers.Length; i++)
		{
			Singleton<GameController>.Instance.allLevelControllers[i].ResetBrainsPerSec();
		}

		// Sets the window's y angle to 359 so the countdown below always starts from the same
		// point.
		temp.windowToOpen.transform.localEulerAngles = new Vector3(temp.windowToOpen.transform.localEulerAngles.x,359, temp.windowToOpen.transform.localEulerAngles.z);

		// The angle drops by 2 each frame: 359, 357 and so on, down to 271, then 269. That is 45
		// frames before the loop exits.
		while (temp.windowToOpen.transform.localEulerAngles.y > 270)
		{
			temp.windowToOpen.transform.localEulerAngles = new Vector3(temp.windowToOpen.transform.localEulerAngles.x, temp.windowToOpen.transform.localEulerAngles.y-2, temp.windowToOpen.transform.localEulerAngles.z);
			yield return 0;
		}
		
		// The popup appears only after the window has finished turning.
		rewardPopup.SetActive(true);
	}

	/// <summary>
	/// Only hides the popup. The reward and the opened flag were already applied when the window
	/// was pressed.
	/// </summary>
	public void CloseRewardWindow()
	{
		rewardPopup.SetActive(false);
	}


}

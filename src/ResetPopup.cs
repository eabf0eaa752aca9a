/*
 * Handles the reset confirmation. SetupPopup fills in the amount to gain and the current bonus,
 * and disables reset below 50. Accepting switches to a dark overlay and runs a count-up of the
 * gain alongside a timer. When the timer runs out it calls GameController.Reset, then either
 * dismisses the popup or loads the Zombies scene if another scene is open. Tapping the overlay
 * zeroes the timer to skip the wait.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResetPopup : UIScreen
{
	private void Start()
	{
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

	public void SetupPopup(double amt, BasicScreenManager screenManYo, double humansInfected)
	{
		this.amountToRecieve.text = "+" + CurrencyController.CurrencyToString(amt);
		this.amountToGain = amt;
		// Below 50 the reset button is disabled and an explanatory message is shown. An amount of
		// exactly 50 is allowed.
		if (amt < 50.0)
		{
			this.resetButton.interactable = false;
			this.speechBubbleText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("p_WeCanOnly");
		}
		else
		{
			this.resetButton.interactable = true;
			this.speechBubbleText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("p_EachInf");
		}
		this.screenMan = screenManYo;
		this.currentBonus.text = CurrencyController.CurrencyToString(Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier());
		this.mainBodyText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetFormattedString("p_sacrifice", CurrencyController.CurrencyToString(amt));
	}

	public void AcceptButton()
	{
		// isMidProcess is never cleared in this class, so repeated taps start the sequence only
		// once.
		if (!this.isMidProcess)
		{
			this.isMidProcess = true;
			this.mainPopup.SetActive(false);
			this.blackTextPopup.SetActive(true);
			StartCoroutine(this.ScreenDarkenEtc());
			// Started by name so that ScreenDarkenEtc can stop it with the string form of
			// StopCoroutine.
			StartCoroutine("TallyUpStrength");
			Singleton<GameController>.Instance.analyticsCont.ResetTap(true, Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier());
		}
	}

	public void BackedOut()
	{
		Singleton<GameController>.Instance.analyticsCont.ResetTap(false, Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier());
	}

	public void ClickDarkeningScreen()
	{
		// Zeroing the counter ends ScreenDarkenEtc's wait loop on its next frame. Taps in the
		// first second are overwritten when that coroutine sets the counter to 10.
		this.counter = 0f;
	}

	private IEnumerator TallyUpStrength()
	{
		double increment = 0.0;
		double current = 0.0;
		// Counts up in about 30 steps, 0.1 seconds apart. For example, 600 gives an increment of
		// 20 and 30 ticks, while below 30 the step is 1, so 12 takes 12 ticks. The final step is
		// clamped to the total.
		if (this.amountToGain < 30.0)
		{
			increment = 1.0;
		}
		else
		{
			increment = this.amountToGain / 30.0;
		}
		while (current < this.amountToGain)
		{
			current += increment;
			if (current > this.amountToGain)
			{
				current = this.amountToGain;
			}
			this.zombieStrengthDisplay.text = "+" + CurrencyController.CurrencyToString(current) + "%";
			yield return new WaitForSeconds(0.1f);
		}
	}

	private IEnumerator ScreenDarkenEtc()
	{
		this.screenDarkenThing.raycastTarget = true;
		yield return new WaitForSeconds(1f);
		// After the first second, waits up to 10 more seconds, decremented per frame.
		this.counter = 10f;
		while (this.counter > 0f)
		{
			this.counter -= Time.deltaTime;
			yield return 0;
		}
		// Reset is told whether a scene other than Zombies is open. If so, the game switches to
		// Zombies instead of dismissing the popup.
		bool isInAnotherScene = false;
		if (Singleton<GameController>.Instance.GetOpenedSceneName() != "Zombies")
		{
			isInAnotherScene = true;
		}
		Singleton<GameController>.Instance.Reset(isInAnotherScene);
		StopCoroutine("TallyUpStrength");
		if (!isInAnotherScene)
		{
			this.animator.MoveOut();
			this.DismissScreen(false);
		}
		else
		{
			Singleton<GameController>.Instance.SwitchScenes("Zombies", false);
		}
	}

	[SerializeField]
	private Text amountToRecieve;

	[SerializeField]
	private Text speechBubbleText;

	[SerializeField]
	private Text currentBonus;

	[SerializeField]
	private Image screenDarkenThing;

	[SerializeField]
	private Text textOnDarkScreen;

	[SerializeField]
	private Text mainBodyText;

	[SerializeField]
	private GameObject mainPopup;

	[SerializeField]
	private GameObject blackTextPopup;

	[SerializeField]
	private Button resetButton;

	private double amountToGain;

	private bool isMidProcess;

	private float alpha;

	[SerializeField]
	private Text zombieStrengthDisplay;

	private float counter = 4f;
}

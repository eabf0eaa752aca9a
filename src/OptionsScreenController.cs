/*
 * Backs the options screen. It restores the saved sound setting on Start, toggles mute while
 * keeping the speaker icon in step, opens the credits and achievements screens through the screen
 * manager and external links through Application.OpenURL, and shows or hides the achievement
 * notification badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsScreenController : MonoBehaviour
{
	private void Start()
	{
		this.SetSoundToSavedState();
		this.exitOnAndroid.SetActive(false);
		this.exclamationMark.SetActive(true);
		this.exitOnAndroid.SetActive(true);
		this.exclamationMark.SetActive(false);
	}

	public void SetSoundToSavedState()
	{
		// With no soundState key saved, both mute and icon are left untouched. A value of 0 means
		// sound on, and any other value means muted.
		if (PlayerPrefs.HasKey("soundState"))
		{
			if (PlayerPrefs.GetInt("soundState") == 0)
			{
				Singleton<GameController>.Instance.soundManager.Mute(false);
				this.soundSprite.sprite = this.soundOnSprite.sprite;
				return;
			}
			Singleton<GameController>.Instance.soundManager.Mute(true);
			this.soundSprite.sprite = this.soundOffSprite.sprite;
		}
	}

	public void QuitApplicationBro()
	{
		Application.Quit();
	}

	public void SetNotificationOnAchievements()
	{
		// The badge is shown only when its parent is active in the hierarchy. A zero x scale is
		// reset to 1 before MoveIn plays.
		if (this.achievementNotificationSymbol.transform.parent.gameObject.activeInHierarchy)
		{
			this.achievementNotificationSymbol.SetActive(true);
			this.achievementNotificationGlow.SetActive(true);
			if (this.achievementNotificationSymbol.transform.localScale.x == 0f)
			{
				this.achievementNotificationSymbol.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			this.achievementNotificationSymbol.GetComponent<GUIAnimFREE>().MoveIn();
		}
	}

	public void OpenCreditsScreen()
	{
		Singleton<GameController>.Instance.uIScreenManager.SpawnCreditsScreenPopup();
	}

	public void OpenAchievementsScreen()
	{
		Singleton<GameController>.Instance.uIScreenManager.SpawnAchievementsScreen();
		// Opening the achievements screen hides the badge and its glow.
		this.achievementNotificationSymbol.SetActive(false);
		this.achievementNotificationGlow.SetActive(false);
	}

	public void PressChatButton()
	{
		Application.OpenURL("https://m.me/100000000000000");
	}

	public void PressDiscordButton()
	{
		Application.OpenURL("https://discord.gg/exampleinvite");
	}

	public void ToggleSound()
	{
		// Flips mute based on soundManager.isMuted and swaps the icon sprite to match the new
		// state.
		if (Singleton<GameController>.Instance.soundManager.isMuted)
		{
			Singleton<GameController>.Instance.soundManager.Mute(false);
			this.soundSprite.sprite = this.soundOnSprite.sprite;
			return;
		}
		Singleton<GameController>.Instance.soundManager.Mute(true);
		this.soundSprite.sprite = this.soundOffSprite.sprite;
	}

	private void Update()
	{
	}

	[SerializeField]
	private Image soundOnSprite;

	[SerializeField]
	private Image soundOffSprite;

	[SerializeField]
	private Image soundSprite;

	[SerializeField]
	private GameObject mainNotificationSymbol;

	[SerializeField]
	private GameObject achievementNotificationSymbol;

	[SerializeField]
	private GameObject achievementNotificationGlow;

	[SerializeField]
	private GameObject exitOnAndroid;

	[SerializeField]
	private GameObject exclamationMark;
}

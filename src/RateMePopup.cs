/*
 * Two-step rating popup. The first Yes or No moves currentState from Start to Yes or No and
 * replaces the body text with a follow-up question while the faces are hidden. The second answer
 * either opens an external page or simply destroys the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RateMePopup : MonoBehaviour
{
	private void Start()
	{
	}

	public void ClickedYes()
	{
		switch (this.currentState)
		{
		case State.Start:
			this.currentState = State.Yes;
			this.mainBodyText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("WouldYa");
			this.happyFace.SetActive(false);
			this.sadFace.SetActive(false);
			this.yesText.SetActive(true);
			this.noText.SetActive(true);
			return;
		// After a first No, a Yes opens a messenger link and closes the popup.
		case State.No:
			Application.OpenURL("fb-messenger://user/100000000000000");
			Destroy(gameObject);
			return;
		// After a first Yes, a second Yes opens the store listing and closes the popup.
		case State.Yes:
			Application.OpenURL("market://details?id=com.example.zombiegame");
			Destroy(gameObject);
			break;
		default:
			return;
		}
	}

	public void ClickedNo()
	{
		switch (this.currentState)
		{
		case State.Start:
			this.currentState = State.No;
			this.mainBodyText.text = Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("WouldYaFeedb");
			this.happyFace.SetActive(false);
			this.sadFace.SetActive(false);
			this.yesText.SetActive(true);
			this.noText.SetActive(true);
			return;
		// A second No always closes the popup without opening anything.
		case State.No:
			Destroy(gameObject);
			return;
		case State.Yes:
			Destroy(gameObject);
			break;
		default:
			return;
		}
	}

	private void Update()
	{
	}

	[SerializeField]
	private Text mainBodyText;

	[SerializeField]
	private GameObject happyFace;

	[SerializeField]
	private GameObject sadFace;

	[SerializeField]
	private GameObject yesText;

	[SerializeField]
	private GameObject noText;

	/// <summary>
	/// Starts at Start, the enum's first value.
	/// </summary>
	private State currentState;

	private enum State
	{
		Start,
		No,
		Yes
	}
}

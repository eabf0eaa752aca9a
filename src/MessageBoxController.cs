/*
 * Shows one timed message at a time. SpawnMessage sets the text and slides it in, and
 * WaitThenMoveOut slides it out after two real-time seconds, then clears showingMessage half a
 * second later. Messages sent while one is showing are dropped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxController : MonoBehaviour
{
	public void SpawnMessage(string messageToShow)
	{
		if (!this.showingMessage)
		{
			this.message.text = messageToShow;
			this.animator.MoveIn();
			this.showingMessage = true;
			StartCoroutine(this.WaitThenMoveOut());
		}
	}

	private IEnumerator WaitThenMoveOut()
	{
		yield return new WaitForSecondsRealtime(2f);
		this.animator.MoveOut();
		yield return new WaitForSecondsRealtime(0.5f);
		this.showingMessage = false;
	}

	[SerializeField]
	private Text message;

	[SerializeField]
	private GUIAnimFREE animator;

	private bool showingMessage;
}

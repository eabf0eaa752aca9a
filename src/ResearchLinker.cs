/*
 * Draws one connector to a child research item and keeps the child's IsAvailable in step: Disabled
 * shows grey at half alpha and locks the child, Available shows full grey, and Purchased shows
 * yellow; the last two unlock it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchLinker : MonoBehaviour {
	public enum State{
		Disabled,
		Available,
		Purchased
	}
	public State status;

		[SerializeField] private Image greyLinker;
		[SerializeField] private GameObject yellowLinker;
	public ResearchItem linkedItem;

	public void SetState(State newState){
		status = newState;
		switch (newState) {
		case State.Disabled:
			yellowLinker.SetActive (false);
			greyLinker.color = new Color (greyLinker.color.r, greyLinker.color.g, greyLinker.color.b, 0.5f);
			linkedItem.IsAvailable = false;
			break;
		case State.Available:
			yellowLinker.SetActive (false);
			greyLinker.color = new Color (greyLinker.color.r, greyLinker.color.g, greyLinker.color.b, 1);
			linkedItem.IsAvailable = true;
			break;
		case State.Purchased:
			yellowLinker.SetActive (true);
			linkedItem.IsAvailable = true;
			break;
		}
	}
}

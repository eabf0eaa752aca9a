/*
 * Starts bonus mode, then removes this popup's own GameObject.
 */
using UnityEngine;

public class AcceptPartyTimePopup : MonoBehaviour 
{
	public void Accept()
	{
		Singleton<GameController>.Instance.SetBonusModeActive(true);
		Destroy(gameObject);
	}
}

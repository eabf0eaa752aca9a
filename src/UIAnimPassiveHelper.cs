/*
 * On Awake, starts the animator's MoveIn when startPassiveOnAwake is ticked.
 */
using UnityEngine;

public class UIAnimPassiveHelper : MonoBehaviour {
    [SerializeField] private GUIAnimFREE animator;
    [SerializeField] private bool startPassiveOnAwake;

    void Awake () {
		if(startPassiveOnAwake)
        {
            animator.MoveIn();
        }
	}
	
	void Update () {
		
	}
}

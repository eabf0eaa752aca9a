/*
 * Reveals a string in a UI Text one character every 0.015 seconds; calling UpdateText again stops
 * the running reveal and restarts from an empty text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour {
    [SerializeField] private Text txt;
    private string story;

    private Coroutine theRoutine;

    void Awake () {
        
	}
	
	public void UpdateText(string toWhatPlease)
    {
        if(this.theRoutine != null)
        {
            // Stopping the previous reveal keeps two coroutines from appending into the same text.
            StopCoroutine(this.theRoutine);
        }

        txt.text = string.Empty;
        story = string.Empty;

        story = toWhatPlease;

        this.theRoutine = StartCoroutine(PlayText());
    }

    IEnumerator PlayText()
    {
        foreach(char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.015f);
        }
    }
}

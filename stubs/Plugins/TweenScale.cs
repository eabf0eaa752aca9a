// Stands in for NGUI's TweenScale and the project's UI_TweenScale field type. A stand-in written for
// this project: PlayForward scales from `from` toward `to` over `duration` seconds of real time,
// PlayReverse back toward `from`; each time a play reaches its end the onFinished handlers run.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 0.2f;

	/// <summary>Handlers run each time a play finishes (either direction).</summary>
	public List<Action> onFinished = new List<Action>();

	private float factor;
	private int direction;

	public void AddOnFinished(Action handler)
	{
		onFinished.Add(handler);
	}

	public void PlayForward()
	{
		direction = 1;
	}

	public void PlayReverse()
	{
		direction = -1;
	}

	public void ResetToBeginning()
	{
		factor = 0f;
		transform.localScale = from;
	}

	private void Update()
	{
		if (direction == 0)
		{
			return;
		}
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		factor = Mathf.Clamp01(factor + direction * step);
		transform.localScale = Vector3.Lerp(from, to, factor);
		if ((direction > 0 && factor >= 1f) || (direction < 0 && factor <= 0f))
		{
			direction = 0;
			foreach (Action handler in onFinished.ToArray())
			{
				handler();
			}
		}
	}
}

/// <summary>
/// Field type only (TimeSinceAwayPopup, RebuildPodPopup); nothing calls it.
/// </summary>
public class UI_TweenScale : MonoBehaviour
{
}

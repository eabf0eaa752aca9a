// Stands in for the GUIAnim FREE plug-in (GUIAnimFREE, GUIAnimSystemFREE.eGUIMove). A stand-in
// written for this project: MoveIn puts the object at once at m_MoveIn.EndPos (local position) and
// m_ScaleOriginal scale; MoveOut takes it out of view by scaling it to zero. Neither changes whether
// the object is active nor touches its coroutines.
using UnityEngine;

public static class GUIAnimSystemFREE
{
	public enum eGUIMove
	{
		Self,
		SelfAndChildren,
		Self_And_Children
	}
}

[System.Serializable]
public struct GUIAnimMove
{
	public Vector3 EndPos;
}

public class GUIAnimFREE : MonoBehaviour
{
	public GUIAnimMove m_MoveIn;
	public Vector3 m_ScaleOriginal;

	/// <summary>
	/// Until someone sets them, the shown place and scale are the ones the object wakes with.
	/// </summary>
	private void Awake()
	{
		if (m_ScaleOriginal == Vector3.zero && m_MoveIn.EndPos == Vector3.zero)
		{
			m_ScaleOriginal = transform.localScale;
			m_MoveIn.EndPos = transform.localPosition;
		}
	}

	public void MoveIn()
	{
		MoveIn(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);
	}

	public void MoveIn(GUIAnimSystemFREE.eGUIMove how)
	{
		foreach (GUIAnimFREE anim in Targets(how))
		{
			anim.transform.localPosition = anim.m_MoveIn.EndPos;
			anim.transform.localScale = anim.m_ScaleOriginal;
		}
	}

	public void MoveOut()
	{
		MoveOut(GUIAnimSystemFREE.eGUIMove.SelfAndChildren);
	}

	public void MoveOut(GUIAnimSystemFREE.eGUIMove how)
	{
		foreach (GUIAnimFREE anim in Targets(how))
		{
			anim.transform.localScale = Vector3.zero;
		}
	}

	private GUIAnimFREE[] Targets(GUIAnimSystemFREE.eGUIMove how)
	{
		if (how == GUIAnimSystemFREE.eGUIMove.Self)
		{
			return new GUIAnimFREE[] { this };
		}
		return GetComponentsInChildren<GUIAnimFREE>(true);
	}
}

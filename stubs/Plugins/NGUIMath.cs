// Stands in for NGUI's NGUIMath. A stand-in written for this project: OverlayPosition places the
// first transform over the second by copying its world position.
using UnityEngine;

public static class NGUIMath
{
	public static void OverlayPosition(Transform trans, Transform target)
	{
		trans.position = target.position;
	}
}

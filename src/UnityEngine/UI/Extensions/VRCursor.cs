/*
 * Moves a cursor object to the scaled mouse position and publishes that position to VRInputModule.
 * It reports hover through trigger enter and exit, and sends a submit on a left click over the
 * touched collider.
 */
namespace UnityEngine.UI.Extensions {
	[AddComponentMenu("UI/Extensions/VR Cursor")]
	public class VRCursor : MonoBehaviour {
		public float xSens;
		public float ySens;
		private Collider currentCollider;

		private void Update()
		{
			Vector3 newPosition;
			newPosition.x = (Input.mousePosition.x * xSens);
			// After scaling, y is shifted down by one, and z keeps the cursor's current depth.
			newPosition.y = (Input.mousePosition.y * ySens) - 1f;
			newPosition.z = transform.position.z;
			// mouse input
			transform.position = newPosition;
			VRInputModule.cursorPosition = transform.position;
			if (Input.GetMouseButtonDown(0) && currentCollider)
			{
				VRInputModule.PointerSubmit(currentCollider.gameObject);
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			VRInputModule.PointerEnter(other.gameObject);
			currentCollider = other;

		}

		private void OnTriggerExit(Collider other)
		{
			VRInputModule.PointerExit(other.gameObject);
			// Leaving any collider clears the target, even if another overlap is still active.
			currentCollider = null;
		}
	}
}

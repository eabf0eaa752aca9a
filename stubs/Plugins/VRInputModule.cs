// Stands in for the UI Extensions VRInputModule (UnityEngine.UI.Extensions). A stand-in written for
// this project: VRCursor hands it the pointer events, and it passes them to the object under the
// cursor: enter and exit to its pointer handlers (EventTrigger, ...), submit to its submit handlers
// (a Button presses when active and interactable).
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	public class VRInputModule : BaseInputModule
	{
		public static Vector3 cursorPosition;

		public static void PointerEnter(GameObject obj)
		{
			ExecuteEvents.Execute(obj, NewPointer(), ExecuteEvents.pointerEnterHandler);
		}

		public static void PointerExit(GameObject obj)
		{
			ExecuteEvents.Execute(obj, NewPointer(), ExecuteEvents.pointerExitHandler);
		}

		public static void PointerSubmit(GameObject obj)
		{
			ExecuteEvents.Execute(obj, NewPointer(), ExecuteEvents.submitHandler);
		}

		private static PointerEventData NewPointer()
		{
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = new Vector2(cursorPosition.x, cursorPosition.y);
			return data;
		}
	}
}

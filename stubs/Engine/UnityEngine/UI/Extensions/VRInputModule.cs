// Stand-in for the UI extensions' VRInputModule: the VR cursor's position and the pointer events a
// cursor sends to the objects it touches.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	public class VRInputModule : UIBehaviour
	{
		public static Vector3 cursorPosition;

		// No component of the game handles a pointer entering.
		public static void PointerEnter(GameObject obj)
		{
		}

		public static void PointerExit(GameObject obj)
		{
			foreach (IPointerExitHandler handler in obj.GetComponentsInChildren<IPointerExitHandler>(true))
			{
				if (((Component)handler).gameObject == obj)
					handler.OnPointerExit(new PointerEventData(EventSystem.current));
			}
		}

		// A submit presses the object's button.
		public static void PointerSubmit(GameObject obj)
		{
			Button button = obj.GetComponent<Button>();
			if (button != null && button.IsActive() && button.interactable)
				button.onClick.Invoke();
		}
	}
}

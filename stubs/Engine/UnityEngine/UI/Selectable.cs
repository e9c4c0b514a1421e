// Stand-in for the engine's UnityEngine.UI.Selectable, the base of the controls the player works.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		// The graphic the control tints: an Image on the same object.
		public Image image
		{
			get { return GetComponent<Image>(); }
		}

		// Makes this object the current event system's selection, as a press or a tab would.
		public virtual void Select()
		{
			if (EventSystem.current != null)
				EventSystem.current.Select(gameObject);
		}
	}
}

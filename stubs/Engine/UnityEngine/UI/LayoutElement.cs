// Stand-in for the engine's UnityEngine.UI.LayoutElement: the preferred size kept and read back
// (-1 is unset). Nothing is laid out here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		public float preferredWidth = -1f;
		public float preferredHeight = -1f;
	}
}

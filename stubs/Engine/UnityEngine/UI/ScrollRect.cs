// Stand-in for the engine's UnityEngine.UI.ScrollRect: the content and scroll position kept and
// read back. Nothing is laid out here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public float verticalNormalizedPosition;
	}
}

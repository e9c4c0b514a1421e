// Stand-in for the engine's UnityEngine.UI.CanvasScaler: the reference resolution kept and read back.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}
}

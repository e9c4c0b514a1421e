// Stand-in for the engine's UnityEngine.UI.Outline effect: its settings kept and read back.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Outline : UIBehaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2(1f, -1f);
		public bool useGraphicAlpha = true;
	}
}

// Stand-in for the engine's UnityEngine.UI.Graphic, the base of what the UI draws: its colour and
// whether it takes pointer hits. Nothing is drawn here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		Material m_material;

		public Color color = Color.white;
		public bool raycastTarget = true;

		// A graphic with no material of its own draws with the default UI material.
		public Material material
		{
			get
			{
				if (m_material == null)
					m_material = new Material(Shader.Find("UI/Default"));
				return m_material;
			}
		}
	}
}

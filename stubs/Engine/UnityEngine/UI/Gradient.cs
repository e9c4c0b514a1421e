// Stand-in for the UI gradient effect the files reach as UnityEngine.UI.Gradient: the two colours
// a text is shaded between, kept and read back.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Gradient : UIBehaviour
	{
		public Color StartColor = Color.white;
		public Color EndColor = Color.white;
	}
}

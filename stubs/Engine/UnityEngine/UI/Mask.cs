// Stand-in for the engine's UnityEngine.UI.Mask. Nothing is drawn, so it only holds its enabled flag.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Mask : UIBehaviour
	{
	}
}

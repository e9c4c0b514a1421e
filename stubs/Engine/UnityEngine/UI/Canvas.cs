// Stand-in for the engine's UnityEngine.Canvas, the root of a UI. Nothing is drawn or laid out here.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		// Screen pixels per canvas unit, as the canvas scaler sets it.
		public float scaleFactor = 1f;

		// Brings the layout up to date; there is none to update here.
		public static void ForceUpdateCanvases()
		{
		}
	}
}

// Stand-in for the engine's UI point conversions (UnityEngine.RectTransformUtility): screen points and rectangle-local points, computed for real.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// With no camera a screen point is the world point's x and y.
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		// The screen point's ray meets the rectangle's plane, and the meeting point is taken into the rectangle's local space;
		// with no camera the screen point lies in that plane, at the rectangle's depth.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			if (cam != null)
			{
				Ray ray = cam.ScreenPointToRay(screenPoint);
				Vector3 normal = rect.rotation * Vector3.forward;
				float denominator = Vector3.Dot(ray.direction, normal);
				if (Mathf.Abs(denominator) < 1E-06f)
					return false;
				float distance = Vector3.Dot(rect.position - ray.origin, normal) / denominator;
				if (distance < 0f)
					return false;
				worldPoint = ray.origin + ray.direction * distance;
			}
			localPoint = rect.InverseTransformPoint(worldPoint);
			return true;
		}
	}
}

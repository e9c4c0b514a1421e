// Stand-in for the engine's UI hierarchy node (UnityEngine.RectTransform): anchors, size and offsets held as values.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		internal RectTransform() { }

		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			// In this stub anchoredPosition is read and written straight through localPosition,
			// ignoring anchors and the parent's rect, while in Unity the two differ unless the
			// anchor point lies on the parent's pivot.
			get { return new Vector2(m_localPosition.x, m_localPosition.y); }
			set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Scale(sizeDelta, pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Scale(offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Scale(offset, pivot);
			}
		}

		public Rect rect
		{
			get
			{
				RectTransform parentRect = m_parent as RectTransform;
				Vector2 size = sizeDelta;
				if (parentRect != null)
				{
					Rect pr = parentRect.rect;
					size += Scale(new Vector2(pr.width, pr.height), anchorMax - anchorMin);
				}
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
	}
}

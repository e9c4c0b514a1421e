// Stand-in for the UI extensions' ScrollSnap: a paged list that tells onPageChange of the page it
// moves to; a swipe turns one page at its end, in its direction, within its pages (its ScrollRect's
// content's active children). Nothing is laid out here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public delegate void PageSnapChange(int page);

		public event PageSnapChange onPageChange;

		int m_page;
		float m_listContainerSize;

		public void ChangePage(int page)
		{
			if (page < 0)
				return;
			m_page = page;
			if (onPageChange != null)
				onPageChange(page);
		}

		public void SetListContainerSize(float size)
		{
			m_listContainerSize = size;
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
		}

		public void OnDrag(PointerEventData eventData)
		{
		}

		// 끌기가 끝나면 그 방향으로 한 쪽: 왼쪽이면 다음, 오른쪽이면 앞 (at the swipe's end one page its way: left the next, right the previous)
		public void OnEndDrag(PointerEventData eventData)
		{
			int nPage = m_page + (eventData.pressPosition.x > eventData.position.x ? 1 : -1);
			RectTransform content = GetComponent<ScrollRect>().content;
			int nPages = 0;
			if (content != null)
				foreach (Transform page in content)
					if (page.gameObject.activeSelf)
						nPages++;
			if (nPage < nPages)
				ChangePage(nPage);
		}
	}
}

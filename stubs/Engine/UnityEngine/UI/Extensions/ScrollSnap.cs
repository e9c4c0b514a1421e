// Stand-in for the UI extensions' ScrollSnap: a paged list that tells onPageChange of the page it
// moves to. Nothing is laid out or dragged here.
namespace UnityEngine.UI.Extensions
{
	public class ScrollSnap : MonoBehaviour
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
	}
}

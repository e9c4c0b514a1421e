/*
 * Turns a content RectTransform one child page at a time from swipes, offsetting content by the
 * negated anchored position of the chosen child. Paging wraps by reordering siblings. Moving on
 * from page 2 snaps back to page 1, slides to 2 and sends the first child to the end. Moving back
 * from page 1 or 0 does the mirror, so after each step the current index is 1 or 2. OnChangedPage
 * receives the child at the new index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class SlowSwipeCircularScroll : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public delegate void ChangedPageDelegate(Transform currentPageTransform);

    public event ChangedPageDelegate OnChangedPage;

    public enum ScrollDirection
    {
        Horizontal,
        Vertical
    }

    public RectTransform content;

    /// <summary>
    /// Screen-pixel distance a drag must cover from its start point before it turns a page.
    /// </summary>
    public float dragThreshold = 30;

    public ScrollDirection scrollDirection;
    public bool canSwipe = true;

    RectTransform m_rectTransform;

    Vector2 m_startTouchPos = new Vector2();

    int m_nCurrentPage;
    /// <summary>
    /// Limits each drag to one page turn until OnEndDrag clears it.
    /// </summary>
    bool m_bMovedInDrag;

    void Awake()
    {
        m_rectTransform = GetComponent<RectTransform>();
    }

    IEnumerator Start()
    {
        // The wrapping paths use child indices 1 and 2, so with fewer than three children the
        // component is disabled and a sibling named Toggle under the parent is hidden.
        if (content.childCount < 3)
        {
            enabled = false;
            transform.parent.Find("Toggle").gameObject.SetActive(false);

        }

        yield return new WaitForEndOfFrame();
        // After the frame ends, snaps to the page after m_nCurrentPage: page 1 if it is still 0,
        // page 2 if Init set it to 1.
        SetPage(m_nCurrentPage + 1, false);
    }
    
    public void Init()
    {        
        content.localPosition = new Vector3(-364, 0, 0);
        content.anchoredPosition3D = new Vector3(-364, 0, 0);
        content.localScale = Vector3.one;
        m_nCurrentPage = 1;

        
    }

    public void SetPage(int page, bool bLerp)
    {
        // With four children, page 5 clamps to 3 and -1 clamps to 0; both paths stop any running
        // slide first.
        m_nCurrentPage = Mathf.Clamp(page, 0, content.childCount - 1);

        if (bLerp)
        {
            StopAllCoroutines();
            StartCoroutine(MovePageSequence(content.GetChild(m_nCurrentPage).GetComponent<RectTransform>()));
        }
        else
        {
            StopAllCoroutines();
            content.anchoredPosition = GetElementPos(m_nCurrentPage);
            
        }
    }

    public void ToNextPage(bool bLerp = true)
    {
       
        // The slide's end position is read as soon as its coroutine starts, before FirstToLast
        // reorders the children.
        if (m_nCurrentPage >= 2)
        {
            SetPage(1, false);
            SetPage(2, bLerp);
            FirstToLast();
        }
        else
        {
            SetPage(m_nCurrentPage + 1, bLerp);
            
        }

        if (OnChangedPage != null)
        {
            OnChangedPage(content.GetChild(m_nCurrentPage));
        }
    }

    public void ToPreviousPage(bool bLerp = true)
    {
       
        if (m_nCurrentPage <= 1)
        {
            SetPage(2, false);
            SetPage(1, bLerp);
            LastToFirst();
        }
        else
        {
            SetPage(m_nCurrentPage - 1, bLerp);
        }

        if (OnChangedPage != null)
        {
            OnChangedPage(content.GetChild(m_nCurrentPage));
        }
    }

    // First child(page index 0) is swapped to last child low level
    void FirstToLast()
    {
        content.GetChild(0).SetAsLastSibling();
    }

    // Last child is swapped to first child low level
    void LastToFirst()
    {
        content.GetChild(content.childCount - 1).SetAsFirstSibling();
    }

    Vector2 GetElementPos(int nIdx)
    {
        return GetElementPos(content.GetChild(nIdx).GetComponent<RectTransform>());        
    }

    /// <summary>
    /// A child at x = 728 on a horizontal scroll gives content x = -728, keeping content's current
    /// y.
    /// </summary>
    Vector2 GetElementPos(RectTransform rtrnf)
    {
        switch (scrollDirection)
        {
            case ScrollDirection.Horizontal:
                return new Vector2(rtrnf.anchoredPosition.x * -1f, content.anchoredPosition.y);

            case ScrollDirection.Vertical:
                return new Vector2(content.anchoredPosition.x, rtrnf.anchoredPosition.y * -1f);
            default:
                return new Vector2();
            
        }
        
    }

    IEnumerator MovePageSequence(RectTransform target)
    {
        Vector2 startPos = content.anchoredPosition;
        Vector2 endPos = GetElementPos(target);

        float t = 0.0f;
        
        while (t < 1.0f)
        {
            // The factor -t(t-2) eases out: at t = 0.5 it is 0.75 of the way, and the slide lasts
            // about one second.
            content.anchoredPosition = Vector2.Lerp(startPos, endPos, (-1) * t * (t - 2));
            yield return null;
            t += Time.deltaTime;

        }
        content.anchoredPosition = endPos;
        yield return null;        
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (canSwipe == false)
            return;

        m_startTouchPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (canSwipe == false)
            return;

        if (m_bMovedInDrag)
            return;

        // Dragging right or up beyond the threshold goes back a page, and dragging left or down
        // goes forward; with a start x of 100 and a threshold of 30, reaching x 131 turns back.
        switch (scrollDirection)
        {
            case ScrollDirection.Horizontal:
                if (m_startTouchPos.x + dragThreshold < eventData.position.x)
                {
                    ToPreviousPage();
                    m_bMovedInDrag = true;
                }
                else if(eventData.position.x < m_startTouchPos.x - dragThreshold)
                {
                    ToNextPage();
                    m_bMovedInDrag = true;
                }
                break;

            case ScrollDirection.Vertical:
                if (m_startTouchPos.y + dragThreshold < eventData.position.y)
                {
                    ToPreviousPage();
                    m_bMovedInDrag = true;
                }
                else if (eventData.position.y < m_startTouchPos.y - dragThreshold)
                {
                    ToNextPage();
                    m_bMovedInDrag = true;
                }
                break;

            default:
                break;
         }

        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (canSwipe == false)
            return;

        m_bMovedInDrag = false;
    }
}

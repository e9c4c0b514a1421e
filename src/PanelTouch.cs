/*
 * Keeps track of the pointers currently pressed on this UI element. Each pointer-down fires
 * OnPanelTouchDown and then records its event data and pointer id in arrival order. Pointer-up
 * fires OnPanelTouchUp and removes both. TouchCount and the lookup methods index into that arrival
 * order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelTouch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void PanelTouchDelegate(PointerEventData eventData);

    public event PanelTouchDelegate OnPanelTouchDown;
    public event PanelTouchDelegate OnPanelTouchUp;


    [SerializeField]
    private List<int> m_fingerIdList = new List<int>();

    public List<PointerEventData> eventDatas = new List<PointerEventData>();

    public int TouchCount
    {
        get { return m_fingerIdList.Count; }
    }

    private void Start()
    {
        // Moving to first sibling draws this panel behind its siblings, so they receive raycasts
        // before it does.
        this.transform.SetAsFirstSibling();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnPanelTouchDown != null)
        {
            OnPanelTouchDown(eventData);
        }

        // Listeners run before recording, so during OnPanelTouchDown, TouchCount excludes this
        // pointer.
        eventDatas.Add(eventData);
        m_fingerIdList.Add(eventData.pointerId);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (OnPanelTouchUp != null)
        {
            OnPanelTouchUp(eventData);
        }
        
        eventDatas.Remove(eventData);
        m_fingerIdList.Remove(eventData.pointerId);
    }

    /// <summary>
    /// pointerIndex is a position in arrival order, not a finger id, and an out-of-range index
    /// throws.
    /// </summary>
    public Touch GetFingerTouch(int pointerIndex)
    {
        for (int i = 0; i < Input.touches.Length; ++i)
        {
            if (Input.touches[i].fingerId == m_fingerIdList[pointerIndex])
            {
                return Input.touches[i];
            }
        }

        // A default Touch is returned when no live touch has that finger id.
        return new Touch();
    }

    public PointerEventData GetMouseTouch(int pointerIndex)
    {
        for (int i = 0; i < eventDatas.Count; ++i)
        {
            if (eventDatas[i].pointerId == m_fingerIdList[pointerIndex])
            {
                return eventDatas[i];
            }
        }

        return null;
    }

    public int GetFingerId(int pointerIndex)
    {
        return m_fingerIdList[pointerIndex];
    }
}

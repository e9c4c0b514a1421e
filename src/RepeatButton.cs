/*
 * Fires OnRepeatClick once per click and repeatedly while the pointer is held down, faster the
 * longer it is held; releasing the pointer or leaving the button stops the repeats.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;

public class RepeatButton : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerExitHandler
{
    public UnityEvent OnRepeatClick = new UnityEvent();

    public float minInterval = 0.0f;

    private bool m_bMouseDown = false;
    private float m_fDelay = 0.0f;
    private float startInterval = 0.2f;
    private float intervalDecrement = 0.035f;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_bMouseDown = true;
        m_fDelay = startInterval;

        StartCoroutine(Repeat());
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StopRepeat();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnRepeatClick.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StopRepeat();
    }

    IEnumerator Repeat()
    {
        while (m_bMouseDown)
        {
            if (m_fDelay > Time.deltaTime)
            {
                yield return new WaitForSeconds(m_fDelay);
            }
            else
            {
                yield return null;
            }

            // The wait shrinks by 0.035 s per repeat, clamped between minInterval and 0.2 s, so
            // waits run 0.2, 0.165, 0.13 and so on; once the wait is no longer than a frame's
            // deltaTime, each repeat waits a single frame.
            m_fDelay = Mathf.Clamp(m_fDelay - intervalDecrement, minInterval, startInterval);
            OnRepeatClick.Invoke();
        }
    }

    void StopRepeat()
    {
        m_bMouseDown = false;
        StopAllCoroutines();
    }
}

/*
 * Shows system messages as a right-to-left marquee inside a mask. AddMessage puts a message on
 * screen at once when none is showing and queues it otherwise. FixedUpdate scrolls every text
 * left, spawns the next queued message once the last text has fully entered, and destroys the
 * front text once it has left. The background is hidden again when no text remains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SystemMessageControl : MonoBehaviour
{
    private Transform m_trnfBackground;
    private RectTransform m_rtrnfMask;
    private float m_fTextMargin = 20.0f;
    private float m_fMarqueeSpeed = 2.0f;
    private bool m_bOnMessage = false;

    private Queue<string> m_messageQueue = new Queue<string>();
    private List<RectTransform> m_rtrnfTextList = new List<RectTransform>();

    void Awake () {
        m_trnfBackground = this.transform.Find("SystemMessage");
        m_rtrnfMask = m_trnfBackground.Find("Mask").GetComponent<RectTransform>();

        m_trnfBackground.gameObject.SetActive(false);
    }

    /// <summary>
    /// Texts are anchored on the mask's right edge with a left pivot, so x = 0 starts just outside
    /// the right side. The width is preferredWidth plus the 20 margin, for example 300 becomes 320,
    /// which leaves a gap before the next text.
    /// </summary>
    RectTransform GenerateText(string message)
    {
        Transform newText = Config.instance.LoadBundleAsset<GameObject>("gui_game", "MessageText").transform;
        newText = Instantiate(newText);
        newText.SetParent(m_rtrnfMask);
        newText.position = Vector3.zero;
        newText.localScale = Vector3.one;

        RectTransform newTextRect = newText.GetComponent<RectTransform>();

        newTextRect.anchorMin = new Vector2(1.0f, 0.5f);
        newTextRect.anchorMax = new Vector2(1.0f, 0.5f);
        newTextRect.pivot = new Vector2(0.0f, 0.5f);
        newTextRect.anchoredPosition3D = Vector3.zero;

        UnityEngine.UI.Text textComponent = newTextRect.GetComponent<UnityEngine.UI.Text>();
        textComponent.text = message;
        newTextRect.sizeDelta = new Vector2(textComponent.preferredWidth + m_fTextMargin, newTextRect.sizeDelta.y);
        
        return newTextRect;
    }

    public void AddMessage(string message)
    {
        if(m_rtrnfTextList.Count == 0)
        {
            m_rtrnfTextList.Add(GenerateText(message));
            m_bOnMessage = true;
        }
        else
        {
            m_messageQueue.Enqueue(message);
        }
    }

    void FixedUpdate()
    {
        if(m_bOnMessage)
        {
            // An x below minus the width means the text's right end has passed the right edge. A
            // message queued after that point spawns on the next step.
            if((m_rtrnfTextList[m_rtrnfTextList.Count - 1].anchoredPosition.x < m_rtrnfTextList[m_rtrnfTextList.Count - 1].sizeDelta.x * -1.0f) && (m_messageQueue.Count > 0))
            {
                m_rtrnfTextList.Add(GenerateText(m_messageQueue.Dequeue()));
            }

            // A text is gone once x is below minus the mask width minus its own width. Only one
            // text is removed per step.
            if (m_rtrnfTextList[0].anchoredPosition.x < m_rtrnfMask.sizeDelta.x * -1.0f - m_rtrnfTextList[0].sizeDelta.x)
            {
                RectTransform targetText = m_rtrnfTextList[0];
                m_rtrnfTextList.RemoveAt(0);
                Destroy(targetText.gameObject);
            }

            if (m_rtrnfTextList.Count == 0)
            {
                m_trnfBackground.gameObject.SetActive(false);
                m_bOnMessage = false;
                return;
            }
            else
            {
                if(m_trnfBackground.gameObject.activeSelf == false)
                {
                    m_trnfBackground.gameObject.SetActive(true);
                }
                for(int i=0; i<m_rtrnfTextList.Count; i++)
                {
                    // Moves 2 units per fixed step, so the speed is tied to the physics timestep
                    // rather than the frame rate.
                    m_rtrnfTextList[i].anchoredPosition += Vector2.left * m_fMarqueeSpeed;
                }
            }
        }
    }
}

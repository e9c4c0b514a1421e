/*
 * Shows an animated toast for a battle power change. SetToast chooses the up or down arrow and
 * gradient colours by sign, resets the scale and starts a coroutine with the absolute value. The
 * coroutine counts the number up in steps and pops the scale. It then eases toward moveTo while
 * shrinking, raises OnEndSequence once past the halfway point, and finally deactivates the object.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class BattlePowerToast : MonoBehaviour
{
    public delegate void EndSequenceDelegate();

    /// <summary>
    /// Raised at most once per sequence, halfway through the final move.
    /// </summary>
    public event EndSequenceDelegate OnEndSequence;


    Text m_messageTextComponent;
    Gradient m_messageTextGradient;
    Image m_arrowImageComponent;

    RectTransform m_rectTransform;

    void Awake()
    {
        m_rectTransform = GetComponent<RectTransform>();

        m_messageTextComponent = transform.Find("Message/Text").GetComponent<Text>();
        m_messageTextGradient = m_messageTextComponent.gameObject.GetComponent<Gradient>();

        m_arrowImageComponent = transform.Find("Message/Image").GetComponent<Image>();
    }

    public void SetToast(int nBattlePower, Vector2 moveTo)
    {
        // A change of zero hides the arrow and leaves the previous gradient colours in place.
        m_arrowImageComponent.gameObject.SetActive(nBattlePower != 0);

        if (nBattlePower > 0)
        {
            m_arrowImageComponent.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_toast", "ico_up");
            m_messageTextGradient.StartColor = new Color32(227, 255, 42, 255);
            m_messageTextGradient.EndColor = new Color32(116, 229, 33, 255);
        }
        else if (nBattlePower < 0)
        {
            m_arrowImageComponent.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_toast", "ico_down");
            m_messageTextGradient.StartColor = new Color32(255, 176, 5, 255);
            m_messageTextGradient.EndColor = new Color32(255, 0, 0, 255);
        }

        transform.localScale = Vector3.one;

        nBattlePower = Mathf.Abs(nBattlePower);

        StartCoroutine(BattlePowerSequence(nBattlePower, moveTo));
    }

    IEnumerator BattlePowerSequence(int nBattlePower, Vector2 moveTo)
    {
        float startTime = Time.time;
        int BATTLE_POWER_NUMBER_INCREASING_ITERATION = 25;                                          // 수치의 증가 속도에 따른 반복횟수.
        // Uses integer division. For example, 1000 gives 1000/25 = 40, and 40 × 0.97 = 38.8 rounds
        // up to 39. The count then shows 0 to 936 before the exact value is set.
        int messageBattlePowerIncrease = Mathf.CeilToInt((nBattlePower / BATTLE_POWER_NUMBER_INCREASING_ITERATION) * 0.97f);
        int messageBattlePower = 0;
        float increaseBattlePowerInterval = 0.025f;
        // 기존에 25번 반복하는 부분 하지만 전투력이 작다할 시 5번에 끝난다. 그 구간에서 배율에 따라 조정.
        if (nBattlePower <= BATTLE_POWER_NUMBER_INCREASING_ITERATION)
        {
            // Small values step by 1 but keep roughly the same total time. For example, 5 gives
            // (25/5) × 0.025 = 0.125 s per step. For 0, Max gives 1 and the loop runs zero times.
            increaseBattlePowerInterval = (BATTLE_POWER_NUMBER_INCREASING_ITERATION / Mathf.Max(nBattlePower, 1)) * increaseBattlePowerInterval;
            BATTLE_POWER_NUMBER_INCREASING_ITERATION = nBattlePower;
            messageBattlePowerIncrease = 1;
        }

        // Increase battle power number.
        for (int i = 0; i < BATTLE_POWER_NUMBER_INCREASING_ITERATION; i++)
        {
            m_messageTextComponent.text = string.Format(Config.instance.Dic["A02_TXT_013"], messageBattlePower);

            messageBattlePower += messageBattlePowerIncrease;

            yield return new WaitForSeconds(increaseBattlePowerInterval);
        }

        // The count never lands exactly on the target, so the exact value is written here.
        messageBattlePower = nBattlePower;
        m_messageTextComponent.text = string.Format(Config.instance.Dic["A02_TXT_013"], messageBattlePower);

        // Pops the scale to 1.5 over 0.2 s, then back to 1 over 0.4 s, and holds 0.4 s more before
        // moving.
        m_rectTransform.DOScale(1.5f, 0.2f);
        yield return new WaitForSeconds(0.2f);

        m_rectTransform.DOScale(1, 0.4f);
        yield return new WaitForSeconds(0.8f);

        // Declare values for MoveTo sequence.
        float duration = 1;     //if change anim speed, need to change anim speed on ToastControl.CheckLastToast()
        Vector2 startPosition = m_rectTransform.anchoredPosition;

        bool endEventDispatched = false;

        float t = 0;
        Vector2 MoveVector;
        // t grows by frame time after each yield. Position eases from the start to moveTo, and the
        // scale 1 − tween shrinks to nearly zero.
        while (t < duration)
        {
            float tween = TweenFunctions.EaseExpoOut(0, 1, t, duration);

            //현재 위치표현
            MoveVector = Vector2.Lerp(startPosition, moveTo, tween);

            //자연스럽게 이동
            m_rectTransform.anchoredPosition = MoveVector;

            //자연스럽게 크기 조정
            transform.localScale = Vector3.one * (1 - tween);

            //진행 시간이 0.5초 넘기면 Toast 갯수 갱신.(Toast ClearUp())
            if (t > duration * 0.5f && !endEventDispatched)
            {
                if (OnEndSequence != null)
                {
                    OnEndSequence();
                }

                endEventDispatched = true;
            }

            yield return null;

            t += Time.deltaTime;
        }

        // Deactivating the toast allows it to be reused, since SetToast resets the scale before
        // starting again.
        gameObject.SetActive(false);
    }
}

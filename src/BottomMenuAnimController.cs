/*
 * Animates a row of bottom-menu items that rise from a hidden base position. Each child of this
 * object holds one item at its own first child. On enable, the active items are moved to the front
 * of the arrays and spring out from the centre toward both ends, using DOTween moves and punch
 * scales. EndCenterAnim is public and run as a coroutine by a caller. It plays the parent's Image
 * tween backwards and collapses the items from both ends inward back to the base. Both animations
 * only touch indices 0 to ActiveCount - 1, which OnEnable establishes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class BottomMenuAnimController : MonoBehaviour
{
    /// <summary>
    /// These are parallel arrays, indexed alike and sized to the child count in Awake.
    /// </summary>
    private Transform[] Items;
    private RectTransform[] ItemRects;

    /// <summary>
    /// Only y differs among the three positions: -270 for base, 20 for the vertex and 0 for the
    /// target. Items overshoot to the vertex, then settle at the target.
    /// </summary>
    private Vector3 BasePositions;          //하단에 가있는자리
    private Vector3 VerticesPosition;       //각 모서리 자리
    private Vector3 TargetPositions;        //목표지점

    public float duration = 0.2f;           //Anim duration
    /// <summary>
    /// EndCenterAnim overwrites this with its computed final wait.
    /// </summary>
    public float delay = 1.5f;              //주기

    //정점시 Punch크기
    private Vector3 StartPunchScaleSize = new Vector3(0.3f, 0.3f, 0.3f);
    private Vector3 EndPunchScaleSize = new Vector3(0.2f, 0.2f, 0.2f);

    /// <summary>
    /// Number of active items, counted in OnEnable and used by both animations to pick the centre.
    /// </summary>
    private int ActiveCount;
    
    private void Awake ()
    {
        // The fill below is provisional; OnEnable reorders both arrays each time the object is
        // enabled.
        Items = new Transform[this.transform.childCount];
        ItemRects = new RectTransform[this.transform.childCount];
        TargetPositions = Vector3.zero;
        VerticesPosition = TargetPositions;
        VerticesPosition.y = 20;
        BasePositions = TargetPositions;
        BasePositions.y = -270;        
        for (int i = 0; i < transform.childCount; i++)
        {
            Items[i] = transform.GetChild(i).GetChild(0);
            ItemRects[i] = Items[i].GetComponent<RectTransform>();
        }
	}

    private void OnEnable()
    {
        // Counts the active items and places them first, in child order, because the animations
        // use indices 0 to ActiveCount-1. All items are first reset to the base position.
        ActiveCount = 0;
        int hiddenIndex = transform.childCount;
        for(int i = 0; i<transform.childCount;i++)
        {
            Transform item = transform.GetChild(i).GetChild(0);
            item.localPosition = BasePositions;
            // For example, with five children where child 1 is hidden, children 0, 2, 3 and 4 take
            // slots 0 to 3 and child 1 takes slot 4.
            int slot = (item.gameObject.activeSelf == true) ? ActiveCount++ : --hiddenIndex;
            Items[slot] = item;
            ItemRects[slot] = item.GetComponent<RectTransform>();
        }
        StartCoroutine(StartCenterAnim(duration));
    }

    /// <summary>
    /// The wait matches the rise to the vertex, so the drop to the target starts when that move
    /// ends and takes half as long.
    /// </summary>
    private IEnumerator OpenEndAnim(int index,float duration)
    {
        ItemRects[index].localScale = Vector3.one;
        yield return new WaitForSeconds(duration);
        Items[index].DOLocalMove(TargetPositions, duration * 0.5f);
    }

    /// <summary>
    /// After the rise to the vertex, the item falls back to the base over a full duration.
    /// </summary>
    private IEnumerator CloseEndAnim(int index, float duration)
    {
        ItemRects[index].localScale = Vector3.one;
        yield return new WaitForSeconds(duration);
        Items[index].DOLocalMove(BasePositions, duration);
    }

    /// <summary>
    /// Pairs spread from the middle outward, staggered by 0.15 × duration. With four items,
    /// centerNum is 2, giving pairs (2,1) then (3,0). With five, centerNum is 2, so item 2 goes
    /// alone and then (3,1) and (4,0) follow. With zero items the loop does not run.
    /// </summary>
    private IEnumerator StartCenterAnim(float duration)
    {
        int centerNum;
        //짝수 홀수 동작모션이 다름
        if (ActiveCount % 2 == 0)
        {
            centerNum = ActiveCount - (ActiveCount / 2);
            for (int i = 0; i < centerNum; i++)
            {
                Items[centerNum + i].DOLocalMove(VerticesPosition, duration);
                Items[centerNum - i - 1].DOLocalMove(VerticesPosition, duration);
                StartCoroutine(OpenEndAnim(centerNum + i, duration));
                StartCoroutine(OpenEndAnim(centerNum - i - 1, duration));
                yield return new WaitForSeconds(duration*0.15f);
                // The punch starts after the stagger wait, while the item is still moving toward
                // the vertex.
                Items[centerNum + i].DOPunchScale(StartPunchScaleSize, 0.3f);
                Items[centerNum - i - 1].DOPunchScale(StartPunchScaleSize, 0.3f);
            }
        }
        else
        {
            centerNum = (ActiveCount - (ActiveCount / 2)) - 1;
            bool isFirst = true;
            for (int i = 0; i <= centerNum; i++)
            {
                if (isFirst == true)
                {
                    isFirst = false;
                    Items[centerNum].DOLocalMove(VerticesPosition, duration);
                    StartCoroutine(OpenEndAnim(centerNum, duration));
                    yield return new WaitForSeconds(duration*0.15f);
                    Items[centerNum].DOPunchScale(StartPunchScaleSize, 0.3f);
                }
                else
                {
                    Items[centerNum + i].DOLocalMove(VerticesPosition, duration);
                    Items[centerNum - i].DOLocalMove(VerticesPosition, duration);
                    StartCoroutine(OpenEndAnim(centerNum + i, duration));
                    StartCoroutine(OpenEndAnim(centerNum - i, duration));
                    yield return new WaitForSeconds(duration * 0.15f);
                    Items[centerNum + i].DOPunchScale(StartPunchScaleSize, 0.3f);
                    Items[centerNum - i ].DOPunchScale(StartPunchScaleSize, 0.3f);
                }                
            }
        }               
    }

    /// <summary>
    /// Pairs close from both ends inward as (i, lastNum - i). On the last step the coroutine waits
    /// delay - 0.1 so the caller resumes near the end of the final drops. For example, a duration
    /// of 0.2 with four items gives centerNum 2, so delay is 0.46 and the wait is 0.36 s.
    /// </summary>
    public IEnumerator EndCenterAnim(float duration)
    {
        transform.parent.FindChild("Image").GetComponent<DOTweenAnimation>().DOPlayBackwards();
        int centerNum;
        int lastNum;
        //짝수 홀수 동작모션이 다름
        if (ActiveCount % 2 == 0)
        {
            centerNum = ActiveCount - (ActiveCount / 2);
            lastNum = ActiveCount - 1;
            for (int i = 0; i < centerNum; i++)
            {
                if (i == centerNum - 1)
                {
                    Items[i].DOPunchScale(EndPunchScaleSize, 0.2f);
                    Items[lastNum - i].DOPunchScale(EndPunchScaleSize, 0.2f);
                    Items[i].DOLocalMove(VerticesPosition, duration * 0.5f);
                    Items[lastNum - i].DOLocalMove(VerticesPosition, duration * 0.5f);
                    StartCoroutine(CloseEndAnim(i, duration));
                    StartCoroutine(CloseEndAnim(lastNum - i, duration));
                    delay = (duration*2) + (centerNum * duration * 0.15f);
                    yield return new WaitForSeconds(delay-0.1f);
                }
                else
                {
                    Items[i].DOPunchScale(EndPunchScaleSize, 0.2f);
                    Items[lastNum - i].DOPunchScale(EndPunchScaleSize, 0.2f);
                    Items[i].DOLocalMove(VerticesPosition, duration*0.5f);
                    Items[lastNum - i].DOLocalMove(VerticesPosition, duration * 0.5f);
                    StartCoroutine(CloseEndAnim(i,duration));
                    StartCoroutine(CloseEndAnim(lastNum - i,duration));
                    yield return new WaitForSeconds(duration * 0.15f);
                }

            }
        }
        else
        {
            // With five items, centerNum is 2, so (0,4) and (1,3) close first and item 2 closes
            // alone at i == 2. With zero items the even branch runs no steps.
            centerNum = (ActiveCount - (ActiveCount / 2)) - 1;
            lastNum = ActiveCount - 1;
            for (int i = 0; i <= centerNum; i++)
            {
                if (i == centerNum)
                {
                    Items[centerNum].DOPunchScale(EndPunchScaleSize, 0.2f);
                    Items[centerNum].DOLocalMove(VerticesPosition, duration * 0.5f);
                    StartCoroutine(CloseEndAnim(centerNum, duration));
                    delay = (duration * 2) + (centerNum * duration * 0.15f);
                    yield return new WaitForSeconds(delay-0.1f);
                }
                else
                {
                    Items[i].DOPunchScale(EndPunchScaleSize, 0.2f);
                    Items[lastNum - i].DOPunchScale(EndPunchScaleSize, 0.2f);
                    Items[i].DOLocalMove(VerticesPosition, duration*0.5f);
                    Items[lastNum - i].DOLocalMove(VerticesPosition, duration * 0.5f);
                    StartCoroutine(CloseEndAnim(i, duration));
                    StartCoroutine(CloseEndAnim(lastNum - i, duration));
                    yield return new WaitForSeconds(duration * 0.15f);
                }
            }
        }
    }


    
}

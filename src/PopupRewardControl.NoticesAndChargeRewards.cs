/*
 * Runs a reward popup that animates two roulettes, keeps red notice marks in step with reward
 * state and rebuilds the four charge-reward lists. Each frame, Update slides the consecutive-login
 * and daily-access roulette slots toward a fixed height. When a slot lands, it shows a toast,
 * redraws that display and tells _gameUI the roulette finished. UpdateToggleNoticeMark recomputes
 * every notice mark from Config.instance data and the selected character. Each charge category
 * pairs a Send method, which forwards an entry id to _gameUI, with a Receive method that refreshes
 * the marks and then rebuilds that category's rows and button listeners. A small item info popup
 * is built from a bundle asset, and GetTextColor tints its text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 보상 팝업 UI 스크립트
/// </summary>
public partial class PopupRewardControl : MonoBehaviour
{

    /// <summary>
    /// Picks which rich-text colour tag GetTextColor wraps around a message; only Normal and
    /// Warning are passed in this class.
    /// </summary>
    private enum ColorType : int
    {
        Normal = 0,
        Magic,
        Rare,
        Unique,
        Warning,
    }

    void Update()
    {
        // 연속 로그인 보상 룰렛 체크
        if(m_bIsContinuationRoullet == true)
        {
            // The roulette animates at most seven slots, so a ConLoginCount of 10 still stops the
            // loop below at index 6.
            int tmp = Math.Min(7, m_character.ConLoginCount);

            // 아이템 높이
            RectTransform itemRect = m_trnfCntLogin[0].GetChild(0).GetComponent<RectTransform>();
            // The slot pitch is the first child's height plus a 3-unit gap. For example, a height
            // of 97 gives fItem 100, so the target y computed below is 900.
            float fItem = itemRect.rect.height + 3;
            
            // The roller stops after moving nine slot pitches upward; both the SmoothDamp target
            // and the landing test below use this count.
            int nSlot = 9;

            // Only slots from m_nContinuationRulletStartCount up to the capped login count move,
            // so slots before the start index keep their positions.
            for(int i = m_nContinuationRulletStartCount; i < tmp; i++)
            {
                // 위치 보간
                RectTransform Trans = m_trnfCntLogin[i].GetComponent<RectTransform>();
                // A fresh velocity is created every frame, so SmoothDamp starts from (0, 0.1) each
                // call instead of carrying speed over between frames.
                Vector2 velocity = new Vector2(0, 0.1f);
                // SmoothDamp moves toward y = fItem * nSlot with smooth time 10 and max speed 100.
                // The delta time is multiplied by 80, which makes each frame's step much larger
                // than real time alone would.
                m_trnfCntLogin[i].GetComponent<RectTransform>().anchoredPosition = Vector2.SmoothDamp(Trans.anchoredPosition,
                                                                                                       new Vector2(0, (fItem * nSlot)),
                                                                                                       ref velocity,
                                                                                                       10.0f,
                                                                                                       100.0f,
                                                                                                       Time.deltaTime * 80);

                // 롤러의 값을 기다린다.
                Vector2 a1 = Trans.anchoredPosition;
                // The landing test uses the truncated target minus 0.1. With fItem 100 the target
                // is 900, so the slot counts as landed once y reaches 899.9.
                if (a1.y >= (int)(fItem * nSlot) - 0.1f)
                {
                    // The delegate runs inside Find, so it sees the current i; the slot at index i
                    // matches the reward row whose LoginCount is i + 1 and that already has a
                    // received reward number.
                    ContinuationLoginRewardItem rewardItem = Config.instance.ContinuationLoginRewardItemList.Find(
                         delegate (ContinuationLoginRewardItem a) { return a.LoginCount == (i + 1) && a.ReceivedRewardNo > 0; });

                    // Looks up the item definition for the reward, so the toast can show the
                    // item's display name next to the reward count.
                    Item item = Config.instance.ItemList.Find(
                        delegate (Item a) { return a.ItemId == rewardItem.ItemId; });

                    // 룰렛 표시 중지
                    m_bIsContinuationRoullet = false;

                    // 토스트 팝업 표시
                    _gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, rewardItem.Count), 0, ToastPosition.Center);

                    // 표시 갱신
                    InitDisplay4();

                    // Tells _gameUI the roulette has finished. This comes only after InitDisplay4
                    // has redrawn the display with the new reward state.
                    _gameUI.FinishedRullet();
                }
            }
        }

        // 일일 출석 보상
        if (m_bIsDailyAccessRewardRoullet == true)
        {
            // 아이템 높이
            RectTransform itemRect = m_trnfDailyLogin[0].GetChild(0).GetComponent<RectTransform>();
            // Uses the same slot pitch as the login roulette: the first child's height plus 3.
            float fItem = itemRect.rect.height + 3;

            // The daily roller also travels nine slot pitches before it counts as landed.
            int nSlot = 9;

            // Indexes m_arrayRewardNos in landing order. It starts at 0 on every frame, so within
            // one frame the first landed slot reads the first reward number.
            int nRewardNum = 0;
            // Only slots from m_nDailyAccessRewardRulletStartCount up to
            // m_nDailyAccessMaxRoulletCnt move; the caller sets both bounds.
            for (int i = m_nDailyAccessRewardRulletStartCount; i < m_nDailyAccessMaxRoulletCnt; i++)
            {
                // 위치 보간
                RectTransform Trans = m_trnfDailyLogin[i].GetComponent<RectTransform>();
                // As with the login roller, the velocity is reset every frame instead of being
                // kept between calls.
                Vector2 velocity = new Vector2(0, 0.1f);
                // Writes the damped position back through the same RectTransform that it reads
                // from.
                Trans.anchoredPosition = Vector2.SmoothDamp(Trans.anchoredPosition,
                                                            new Vector2(0, (fItem * nSlot)),
                                                            ref velocity,
                                                            10.0f,
                                                            100.0f,
                                                            Time.deltaTime * 80);

                // 롤러의 값을 기다린다.
                Vector2 a1 = Trans.anchoredPosition;
                // Landing uses the same 0.1 tolerance below the truncated target height.
                if (a1.y >= (int)(fItem * nSlot) - 0.1f)
                {
                    // Selects the reward by the number stored in m_arrayRewardNos rather than by
                    // slot index, so the array order decides which reward each landing reports.
                    DailyAccessReward rewardItem = Config.instance.DailyAccessRewardList.Find(
                         delegate (DailyAccessReward a) 
                         { 
                             // Here the delegate reads nRewardNum. Find calls it straight away, so
                             // it sees the value from the current landing.
                             return a.RewardNo == m_arrayRewardNos[nRewardNum]; 
                         });

                    // Resolves the item name for the toast from the reward's ItemId.
                    Item item = Config.instance.ItemList.Find(
                     delegate (Item a) { return a.ItemId == rewardItem.ItemId; });

                    // 룰렛 표시 중지
                    m_bIsDailyAccessRewardRoullet = false;

                    // 토스트 팝업 표시
                    _gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, rewardItem.Count), 0, ToastPosition.Center);

                    // 표시 갱신
                    InitDisplay6();

                    // Moves to the next stored reward number, so a second slot landing in the same
                    // frame reports the next entry.
                    nRewardNum++;

                    // Signals completion to _gameUI after InitDisplay6 has redrawn the daily
                    // display.
                    _gameUI.FinishedRullet();
                }
            }
        }

        // 출석부 열기 제한
        if (m_bIsTimer == true)
        {
            // While m_bIsTimer is set, Display6Timer runs once per frame; Update does not clear
            // the flag.
            Display6Timer();
        }
    }


    /// <summary>
    /// 알림 표시 ON
    /// </summary>
    /// <param name="nToggleNo"></param>
    public void ActiveNoticeMark(int nToggleNo)
    {
        // Switches on the mark for one left-list toggle. The next UpdateToggleNoticeMark clears
        // every left-list mark first, so this mark lasts only until that refresh.
        m_trnfBg.Find("Toggles/Toggle" + nToggleNo + "/ContentsNoticeMark").gameObject.SetActive(true);
    }

    /// <summary>
    /// 알림 표시 갱신
    /// </summary>
    private void UpdateToggleNoticeMark()
    {
        // Holds the left toggle list; the clearing loop and the later sections look up child
        // toggles here by name.
        Transform trnfToggles = m_trnfBg.Find("Toggles");

        // Runs before the daily active section, so m_nTotalActivePoint is current when it is
        // compared with each reward's ActivePoint.
        UpdateTotalActivePoint();

        // 왼쪽 리스트 알림마크 초기화
        for (int i = 0; i < trnfToggles.childCount; i++)
        {
            // Clears the marks of the children named Toggle0 up to Toggle(childCount-1). After
            // this, sections that only switch marks on can leave unmet cases untouched.
            trnfToggles.Find("Toggle" + i + "/ContentsNoticeMark").gameObject.SetActive(false);
        }

        // 연속 충전
        bool bRet = false;
        // bRet collects, across all four charge categories, whether any met entry is still
        // unrewarded; that result drives the Toggle0 mark.
        for (int i = 0; i < Config.instance.ContinuationChargeEntryList.Count; i++)
        {
            ContinuationChargeEntry entry = Config.instance.ContinuationChargeEntryList[i];

            // Consecutive charge counts only if the character charged on the current server date.
            // With no charge time, or a charge on another day, every entry is skipped.
            if (Config.instance.SelectedPlayCharacter.LastChargeTime == null)
                continue;

            // Compares dates only, so a charge made at any time on the current server date passes
            // this check.
            if (Config.instance.SelectedPlayCharacter.LastChargeTime.Value.Date != Config.instance.GameConfig.GetCurrentServerTime().Date)
                continue;

            // An entry is met once the consecutive charge day count reaches its DayCount; an entry
            // with DayCount 3 needs at least 3.
            if (Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount < entry.DayCount)
                continue;

            // Once an unrewarded met entry is found, bRet stays true for the rest of the method.
            bRet = bRet || !entry.IsRewarded;

            // 표시 여부
            if (m_trnfBg.Find("Displays/Display0") != null)
            {
                // Each met entry writes the same sub-tab mark, so the last met entry in list order
                // decides whether it shows. The check above skips this when Display0 is absent.
                m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle0/ContentsNoticeMark").gameObject.SetActive(entry.IsRewarded == false);
            }
        }

        // 일일 충전
        for (int i = 0; i < Config.instance.DailyChargeEntryList.Count; i++)
        {
            // Daily charge entries are met when today's accumulated dia reaches the entry's
            // ChargeDia.
            DailyChargeEntry entry = Config.instance.DailyChargeEntryList[i];

            // Unmet entries are skipped, so they neither set bRet nor touch the sub-tab mark.
            if (Config.instance.SelectedPlayCharacter.DailyAccumulateChargeDia < entry.ChargeDia)
                continue;

            // Merges this category into the shared Toggle0 result.
            bRet = bRet || !entry.IsRewarded;

            // 표시 여부
            if (m_trnfBg.Find("Displays/Display0") != null)
            {
                // As above, the last met daily entry in list order decides the Toggle1 sub-tab
                // mark.
                m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle1/ContentsNoticeMark").gameObject.SetActive(entry.IsRewarded == false);
            }
        }

        // 누적 충전
        for (int i = 0; i < Config.instance.AccumulateChargeEntryList.Count; i++)
        {
            AccumulateChargeEntry entry = Config.instance.AccumulateChargeEntryList[i];

            // Accumulated charge compares the character's all-time purchased dia with each entry's
            // ChargeDia.
            if (Config.instance.SelectedPlayCharacter.TotalPurchasedDia < entry.ChargeDia)
                continue;

            // Merges this category into the shared Toggle0 result.
            bRet = bRet || !entry.IsRewarded;

            // 표시 여부
            if (m_trnfBg.Find("Displays/Display0") != null)
            {
                // The last met entry in list order sets the Toggle2 sub-tab mark.
                m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle2/ContentsNoticeMark").gameObject.SetActive(entry.IsRewarded == false);
            }
        }

        // 누적 사용
        for (int i = 0; i < Config.instance.AccumulateConsumeEntryList.Count; i++)
        {
            AccumulateConsumeEntry entry = Config.instance.AccumulateConsumeEntryList[i];

            // Accumulated consumption compares total consumed dia with each entry's ConsumeDia.
            if (Config.instance.SelectedPlayCharacter.TotalConsumedDia < entry.ConsumeDia)
                continue;

            // Merges this category into the shared Toggle0 result.
            bRet = bRet || !entry.IsRewarded;

            // 표시 여부
            if (m_trnfBg.Find("Displays/Display0") != null)
            {
                // The last met entry in list order sets the Toggle3 sub-tab mark.
                m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle3/ContentsNoticeMark").gameObject.SetActive(entry.IsRewarded == false);
            }
        }

        // Sets the left-list charge toggle mark on or off from the combined result of all four
        // categories.
        m_trnfBg.Find("Toggles/Toggle0/ContentsNoticeMark").gameObject.SetActive(bRet);


        // 30일 보상
        double nDay = 0;
        // nDay stays 0 without a start date. Otherwise the start date counts as day 1, so a start
        // date of yesterday gives 2.
        if (Config.instance.Day30RewardEvent.StartDate != null)
            nDay = (Config.instance.GameConfig.GetCurrentServerTime().Date - Config.instance.Day30RewardEvent.StartDate.Value.Date).TotalDays + 1; // 시작일을 1일차로 계산

        // Finds the reward row for today's day number; the result is null if no row matches.
        Day30Reward day30 = Config.instance.Day30RewardEvent.Day30RewardList.Find(
                            delegate (Day30Reward match) { return match.Day == nDay; });

        // The mark shows only while the event has started, today's row exists and that row is not
        // yet rewarded; otherwise it is switched off.
        m_trnfBg.Find("Toggles/Toggle1/ContentsNoticeMark").gameObject.SetActive(Config.instance.Day30RewardEvent.StartDate != null &&
                                                                                 day30 != null && day30.IsRewarded == false);


        // 30일 보상 Dia
        nDay = 0;
        // Same day numbering as above, with the start date as day 1, applied to the dia event.
        if (Config.instance.Day30DiaRewardEvent.StartDate != null)
            nDay = (Config.instance.GameConfig.GetCurrentServerTime().Date - Config.instance.Day30DiaRewardEvent.StartDate.Value.Date).TotalDays + 1; // 시작일을 1일차로 계산

        // Looks up today's row in the dia event's list.
        Day30DiaReward day30Dia = Config.instance.Day30DiaRewardEvent.Day30DiaRewardList.Find(
                            delegate (Day30DiaReward match) { return match.Day == nDay; });

        // Toggle7 carries the dia event mark, using the same three conditions as Toggle1.
        m_trnfBg.Find("Toggles/Toggle7/ContentsNoticeMark").gameObject.SetActive(Config.instance.Day30DiaRewardEvent.StartDate != null &&
                                                                                 day30Dia != null && day30Dia.IsRewarded == false);

        // 일일 활동 이벤트
        for (int i = 0; i < Config.instance.DailyActiveRewardList.Count; i++)
        {
            // 수령 가능 && 받지 않았다.
            if (m_nTotalActivePoint >= Config.instance.DailyActiveRewardList[i].ActivePoint && Config.instance.DailyActiveRewardList[i].ReceivedRewardNo == 0)
            {
                // Any reward whose point threshold is reached and whose ReceivedRewardNo is still
                // 0 turns the mark on; it is never switched off here.
                trnfToggles.Find("Toggle2/ContentsNoticeMark").gameObject.SetActive(true);
            }
        }

        // 레벨 이벤트
        for (int i = 0; i < Config.instance.HeroLevelRewardList.Count; i++)
        {
            // 수령 가능 && 받지 않았다.
            if (m_character.TotalLevel >= Config.instance.HeroLevelRewardList[i].HeroLevel && Config.instance.HeroLevelRewardList[i].ReceivedRewardNo == 0)
            {
                // The same rule applies to hero level rewards: a level that is reached but not yet
                // received turns the mark on.
                trnfToggles.Find("Toggle3/ContentsNoticeMark").gameObject.SetActive(true);
            }
        }

        // 연속 출석 보상
        int nConLogin = Math.Min(7, m_character.ConLoginCount);
        // Searches for a received reward at the capped login count. For example, with a
        // ConLoginCount of 9, nConLogin is 7, so it looks for rows with LoginCount 7.
        List<ContinuationLoginRewardItem> rewardItemList = Config.instance.ContinuationLoginRewardItemList.FindAll(
            delegate (ContinuationLoginRewardItem a) { return a.LoginCount == nConLogin && a.ReceivedRewardNo > 0; });

        // The mark shows when no received reward exists yet for the current count.
        if (rewardItemList.Count <= 0)
            trnfToggles.Find("Toggle4/ContentsNoticeMark").gameObject.SetActive(true);

        // 누적 출석 보상
        for (int i = 0; i < Config.instance.AccumulateLoginRewardList.Count; i++)
        {
            // Skips login-count thresholds that the character's accumulated login count has not
            // reached yet.
            if (Config.instance.AccumulateLoginRewardList[i].LoginCount > m_character.AccLoginCount)
                continue;

            // A nonzero ReceivedLoginCount means this reward is already taken.
            if (Config.instance.AccumulateLoginRewardList[i].ReceivedLoginCount != 0)
                continue;

            trnfToggles.Find("Toggle5/ContentsNoticeMark").gameObject.SetActive(true);
        }

        // 일일 출석 보상
        List<DailyAccessReward> dailyRewardList = Config.instance.DailyAccessRewardList.FindAll(delegate (DailyAccessReward a) { return a.ReceivedRewardNo > 0; });
        // This check runs only while fewer than four daily access rewards have a received number.
        if (dailyRewardList.Count < 4)
        {
            // Keeps rewards whose AccessTime scaled by 60 is at most m_nLoginTime. For example,
            // AccessTime 10 needs m_nLoginTime of at least 600.
            List<DailyAccessReward> RewardList = Config.instance.DailyAccessRewardList.FindAll(
                delegate (DailyAccessReward a) { return a.AccessTime * 60 <= m_nLoginTime; });

            // Narrows the reachable rewards down to those already received.
            RewardList = RewardList.FindAll(delegate (DailyAccessReward a) { return a.ReceivedRewardNo > 0; });

            // Compares received count with floor(m_nLoginTime) / 600 using integer division. At
            // 1300 the limit is 2, so one received reward turns the mark on.
            if (RewardList.Count < Mathf.FloorToInt(m_nLoginTime) / 600)
                trnfToggles.Find("Toggle6/ContentsNoticeMark").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 연속충전 보상 수령
    /// </summary>
    /// <param name="entryID"></param>
    public void SendContinuationChargeRewardReceive(int entryID)
    {
        // Forwards the entry id to _gameUI; the row rebuild happens in
        // ReceiveContinuationChargeRewardReceive.
        _gameUI.SendContinuationChargeRewardReceive(entryID);
    }

    /// <summary>
    /// 연속충전 보상 수령
    /// </summary>
    public void ReceiveContinuationChargeRewardReceive()
    {
        // Refreshes all notice marks before the continuation rows are rebuilt.
        UpdateToggleNoticeMark();

        // 연속충전
        for (int i = 0; i < Config.instance.ContinuationChargeEntryList.Count; i++)
        {
            // 비수령 && 달성 -> 활성화
            // 비수령 && 미달 -> 비활성화
            //  수령 -> 완료화
            ContinuationChargeEntry entry = Config.instance.ContinuationChargeEntryList[i];
            // Row i of the list matches entry i of ContinuationChargeEntryList, and
            // OnGetRewardItems gets the same index.
            Transform item = m_trnfBg.Find("Displays/Display0/ImageBottom0/ImageItems/Scroll View/Viewport/Content/List" + i);

            // 달성
            if (Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount >= entry.DayCount)
            {
                // 수령
                if (entry.IsRewarded == true)
                {
                    item.Find("ButtonGetItem").gameObject.SetActive(false);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    item.Find("ImageComplete").gameObject.SetActive(true);
                }
                else
                {
                    // The lambda needs a copy of i, because a for loop shares one variable across
                    // all its iterations; without it, every button would see the final count.
                    int rewardItemNum = i;

                    item.Find("ButtonGetItem").gameObject.SetActive(true);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    // Clears old listeners first, so repeated rebuilds don't stack extra sound and
                    // reward calls on the same button.
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnGetRewardItems(0, rewardItemNum); });
                }
            }
            else // 미달
            {
                item.Find("ButtonGetItem").gameObject.SetActive(false);

                item.Find("ButtonCharge").GetComponent<Image>().enabled = true;
                item.Find("ButtonCharge/Text").gameObject.SetActive(true);

                item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { DisplayChargeDia(); });

                // Only unmet rows with an index below both the day count and the list length can
                // be clicked. For example, a day count of 2 with five entries enables rows 0 and 1
                // only.
                item.Find("ButtonCharge").GetComponent<Button>().interactable = i < Math.Min(Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount, Config.instance.ContinuationChargeEntryList.Count);

            }
        }
    }

    /// <summary>
    /// 일일충전 보상 수령
    /// </summary>
    /// <param name="entryID"></param>
    public void SendDailyChargeRewardReceive(int entryID)
    {
        // Forwards the entry id to _gameUI; ReceiveDailyChargeRewardReceive redraws the rows.
        _gameUI.SendDailyChargeRewardReceive(entryID);
    }

    /// <summary>
    /// 일일충전 보상 수령
    /// </summary>
    public void ReceiveDailyChargeRewardReceive()
    {
        // Refreshes the notice marks before the daily rows are rebuilt.
        UpdateToggleNoticeMark();

        // 일일충전
        for (int i = 0; i < Config.instance.DailyChargeEntryList.Count; i++)
        {
            // 비수령 && 달성 -> 활성화
            // 비수령 && 미달 -> 비활성화
            //  수령 -> 완료화
            DailyChargeEntry entry = Config.instance.DailyChargeEntryList[i];
            // Daily charge rows sit under ImageBottom1, and their index i matches
            // DailyChargeEntryList.
            Transform item = m_trnfBg.Find("Displays/Display0/ImageBottom1/ImageItems/Scroll View/Viewport/Content/List" + i);

            // 달성
            if (Config.instance.SelectedPlayCharacter.DailyAccumulateChargeDia >= entry.ChargeDia)
            {
                // 수령
                if (entry.IsRewarded == true)
                {
                    item.Find("ButtonGetItem").gameObject.SetActive(false);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    item.Find("ImageComplete").gameObject.SetActive(true);
                }
                else
                {
                    // A per-iteration copy, so each button passes its own row index.
                    int rewardItemNum = i;

                    item.Find("ButtonGetItem").gameObject.SetActive(true);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    // Removing old listeners keeps one sound call and one reward call per click
                    // after repeated rebuilds.
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnGetRewardItems(1, rewardItemNum); });
                }
            }
            else // 미달
            {
                item.Find("ButtonGetItem").gameObject.SetActive(false);

                item.Find("ButtonCharge").GetComponent<Image>().enabled = true;
                item.Find("ButtonCharge/Text").gameObject.SetActive(true);

                item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { DisplayChargeDia(); });
            }
        }
    }


    /// <summary>
    /// 누적충전 보상 수령
    /// </summary>
    /// <param name="entryID"></param>
    public void SendAccumulateChargeRewardReceive(int entryID)
    {
        // Forwards the entry id to _gameUI; ReceiveAccumulateChargeRewardReceive redraws the rows.
        _gameUI.SendAccumulateChargeRewardReceive(entryID);
    }

    /// <summary>
    /// 누적충전 보상 수령
    /// </summary>
    public void ReceiveAccumulateChargeRewardReceive()
    {
        // Refreshes the notice marks before the accumulated charge rows are rebuilt.
        UpdateToggleNoticeMark();

        // 누적충전
        for (int i = 0; i < Config.instance.AccumulateChargeEntryList.Count; i++)
        {
            // 비수령 && 달성 -> 활성화
            // 비수령 && 미달 -> 비활성화
            //  수령 -> 완료화
            AccumulateChargeEntry entry = Config.instance.AccumulateChargeEntryList[i];
            // Accumulated charge rows sit under ImageBottom2, and their index matches
            // AccumulateChargeEntryList.
            Transform item = m_trnfBg.Find("Displays/Display0/ImageBottom2/ImageItems/Scroll View/Viewport/Content/List" + i);

            // 달성
            if (Config.instance.SelectedPlayCharacter.TotalPurchasedDia >= entry.ChargeDia)
            {
                // 수령
                if (entry.IsRewarded == true)
                {
                    item.Find("ButtonGetItem").gameObject.SetActive(false);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    item.Find("ImageComplete").gameObject.SetActive(true);
                }
                else
                {
                    // A per-iteration copy, for the same closure reason as in the other
                    // categories.
                    int rewardItemNum = i;

                    item.Find("ButtonGetItem").gameObject.SetActive(true);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    // Category 2 passed to OnGetRewardItems matches ImageBottom2 and sub-tab
                    // Toggle2.
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnGetRewardItems(2, rewardItemNum); });
                }
            }
            else // 미달
            {
                item.Find("ButtonGetItem").gameObject.SetActive(false);

                item.Find("ButtonCharge").GetComponent<Image>().enabled = true;
                item.Find("ButtonCharge/Text").gameObject.SetActive(true);

                item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { DisplayChargeDia(); });
            }
        }
    }

    /// <summary>
    /// 누적소비 보상 수령
    /// </summary>
    /// <param name="entryID"></param>
    public void SendAccumulateConsumeRewardReceive(int entryID)
    {
        // Forwards the entry id to _gameUI; ReceiveAccumulateConsumeRewardReceive redraws the
        // rows.
        _gameUI.SendAccumulateConsumeRewardReceive(entryID);
    }

    /// <summary>
    /// 누적소비 보상 수령
    /// </summary>
    public void ReceiveAccumulateConsumeRewardReceive()
    {
        // Refreshes the notice marks before the consumption rows are rebuilt.
        UpdateToggleNoticeMark();

        // 누적소비
        for (int i = 0; i < Config.instance.AccumulateConsumeEntryList.Count; i++)
        {
            // 비수령 && 달성 -> 활성화
            // 비수령 && 미달 -> 비활성화
            //  수령 -> 완료화
            AccumulateConsumeEntry entry = Config.instance.AccumulateConsumeEntryList[i];
            // Consumption rows sit under ImageBottom3, and their index matches
            // AccumulateConsumeEntryList.
            Transform item = m_trnfBg.Find("Displays/Display0/ImageBottom3/ImageItems/Scroll View/Viewport/Content/List" + i);

            // 달성
            if (Config.instance.SelectedPlayCharacter.TotalConsumedDia >= entry.ConsumeDia)
            {
                // 수령
                if (entry.IsRewarded == true)
                {
                    item.Find("ButtonGetItem").gameObject.SetActive(false);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    item.Find("ImageComplete").gameObject.SetActive(true);
                }
                else
                {
                    // A per-iteration copy, so each button's listener keeps its own index.
                    int rewardItemNum = i;

                    item.Find("ButtonGetItem").gameObject.SetActive(true);

                    item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                    item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                    // Category 3 passed to OnGetRewardItems matches ImageBottom3 and sub-tab
                    // Toggle3.
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                    item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate () { OnGetRewardItems(3, rewardItemNum); });
                }
            }
            else // 미달
            {
                item.Find("ButtonGetItem").gameObject.SetActive(false);

                item.Find("ButtonCharge").GetComponent<Image>().enabled = true;
                item.Find("ButtonCharge/Text").gameObject.SetActive(true);

                item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { OnPlaySound("BTN"); });
                item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(delegate () { DisplayChargeDia(); });
            }
        }
    }


    /// <summary>
    /// 30일 보상 수령
    /// </summary>
    /// <param name="isSucceeded"></param>
    public void ReceiveDay30RewardReceive(bool isSucceeded)
    {
        // Redraws the 30-day display whatever isSucceeded is, since the argument is not read.
        InitDisplay1();
    }

    /// <summary>
    /// 30일 다이아 보상 수령
    /// </summary>
    public void ReceiveDay30DiaRewardReceive()
    {
        // Redraws the 30-day dia display.
        InitDisplay7();
    }

    /// <summary>
    /// Used as the close button's listener; it destroys the popup object only when _popupItemInfo
    /// is set.
    /// </summary>
    void DestroyInfoPopup()
    {
        if (_popupItemInfo != null)
        {
            GameObject.Destroy(_popupItemInfo.gameObject);
        }
    }
    /// <summary>
    /// Builds an item info popup for the given item id. An id of 0 is ignored before anything is
    /// created.
    /// </summary>
    void CreateInfoPopup(int ID)
    {
        if (ID == 0)
            return;

        RectTransform trfRect = null;
        Transform tmpPopup = null;

        // Each call makes a new instance from the bundle prefab and stores it in _popupItemInfo.
        _popupItemInfo = ((GameObject)GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "PopupInfo"))).transform;
        tmpPopup = _popupItemInfo.Find("ImageItemInfo");
        trfRect = _popupItemInfo.GetComponent<RectTransform>();
        // Parenting under m_trnfBg keeps world position, so the lines below reset position,
        // offsets, rotation and scale to fill the parent exactly.
        trfRect.SetParent(m_trnfBg);
        trfRect.name = "PopupInfo";
        trfRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        trfRect.offsetMax = new Vector2(0f, 0f);
        trfRect.offsetMin = new Vector2(0f, 0f);
        trfRect.localEulerAngles = new Vector3(0f, 0f, 0f);
        trfRect.localScale = new Vector3(1f, 1f, 1f);
        tmpPopup.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
        tmpPopup.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];

        tmpPopup.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        tmpPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(DestroyInfoPopup);

        // Finds the item definition by id; the fields read below all come from this lookup.
        Item tmpItem = Config.instance.ItemList.Find(delegate (Item match) { return match.ItemId == ID; });

        tmpPopup.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + tmpItem.ItemId);
        // The frame sprite name pads the grade to two digits, so Grade 3 loads "grd_03".
        tmpPopup.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + tmpItem.Grade.ToString("D2"));
        tmpPopup.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
        tmpPopup.Find("Item/TextType").GetComponent<Text>().text = tmpItem.ItemTypeName;
        tmpPopup.Find("ItemName").GetComponent<Text>().text = tmpItem.Name;
        tmpPopup.Find("Item/ImageEquipment").gameObject.SetActive(true);

        // 아이템의 착용 가능 레벨이 영웅 레벨보다 높을 시 경고 표시
        if (tmpItem.CsRequiredHeroLevel != null && tmpItem.CsRequiredHeroLevel.Value > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            // Warning colouring applies only when a required level exists and is above the
            // character's TotalLevel.
            tmpPopup.Find("Item/TextLvl").GetComponent<Text>().text = GetTextColor(ColorType.Warning, Config.instance.Dic["A03_TXT_058"]);
            tmpPopup.Find("Item/TextLvl/Text").GetComponent<Text>().text = GetTextColor(ColorType.Warning, string.Format(Config.instance.Dic["A03_TXT_187"], tmpItem.CsRequiredHeroLevel.ToString()));
        }
        else
        {
            tmpPopup.Find("Item/TextLvl").GetComponent<Text>().text = GetTextColor(ColorType.Normal, Config.instance.Dic["A03_TXT_058"]);
            // With no required level, the nullable's ToString gives an empty string, so the format
            // argument is blank.
            tmpPopup.Find("Item/TextLvl/Text").GetComponent<Text>().text = GetTextColor(ColorType.Normal, string.Format(Config.instance.Dic["A03_TXT_187"], tmpItem.CsRequiredHeroLevel.ToString()));
        }

        tmpPopup.Find("TextDescription").GetComponent<Text>().text = tmpItem.Description;
    }
    /// <summary>
    /// Wraps the message in a Unity rich-text colour tag chosen by colorType.
    /// </summary>
    string GetTextColor(ColorType colorType, string message)
    {
        switch (colorType)
        {
            case ColorType.Normal:
                return "<color=#FFFFFFFF>" + message + "</color>";
            case ColorType.Magic:
                return "<color=#74E521FF>" + message + "</color>";
            case ColorType.Rare:
                return "<color=#10D5FFFF>" + message + "</color>";
            case ColorType.Unique:
                return "<color=#FC29FFFF>" + message + "</color>";
            case ColorType.Warning:
                return "<color=#FF0000FF>" + message + "</color>";

            // An unmatched value returns an empty string, so the message itself is dropped.
            default:
                return string.Empty;
        }
    }
}

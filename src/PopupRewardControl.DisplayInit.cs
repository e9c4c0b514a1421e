/*
 * Fills in four reward displays under m_trnfBg: a 30-day event, daily activity points, hero-level
 * rewards and a consecutive-login bonus. Each Init method reads reward tables from Config.instance
 * and character state, finds child objects by path, and sets texts, bundle sprites and active
 * flags. Generated list rows are created only while their container is still in its initial state,
 * so the methods can be called again to refresh. Button listeners are always cleared before new
 * ones are added, so repeated calls do not stack handlers. Claims go to OnGetRewardItems with a
 * type code of 4 to 7 and an id, and every Init method calls UpdateToggleNoticeMark.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public partial class PopupRewardControl : MonoBehaviour
{
    /// <summary>
    /// Shows the 30-day event: header texts, today's two reward items, the 30-day grid, and either
    /// a claim button or a purchase button depending on whether the event is running today.
    /// </summary>
    public void InitDisplay1()
    {
        // Prepare Data ---------------------------------------------------------------------------------
        if (m_trnfBg.Find("Displays/Display1") == null)
        {
            // When the layout has no Display1 node, nothing is set up.
            return;
        }

        int i, length;

        //스크롤뷰 
        Transform transformischootheevent;

        //상자들
        Transform[] box = new Transform[30];

        if (Config.instance.Day30RewardEvent.StartDate != null)
        {
            // An event whose end date is before today's server date gives a negative day count.
            // For example, an end one day before today gives -1, so both dates are cleared and the
            // event data is reset before anything is drawn. The end date is read only when a start
            // date exists, so the two are expected to be set together.
            if ((Config.instance.Day30RewardEvent.EndDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays < 0)
            {
                Config.instance.Day30RewardEvent.StartDate = null;
                Config.instance.Day30RewardEvent.EndDate = null;
                Config.instance.Day30RewardEvent.Reset();
            }
        }

        // Called after the expiry reset, so the notice marks reflect the cleared event state.
        UpdateToggleNoticeMark();

        m_trnfBg.Find("Displays/Display1/ImageTopBanner/TextBannerTitle0").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_021"];
        m_trnfBg.Find("Displays/Display1/ImageTopBanner/TextBannerTitle1").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_022"];
        // Days left is end minus today plus one, so an event ending today shows 1. With no start
        // date, 0 is shown and neither date is read.
        m_trnfBg.Find("Displays/Display1/ImageTopBanner/TextDay").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_023"] + ' ' + (String.Format(Config.instance.Dic["A20_TXT_024"], (Config.instance.Day30RewardEvent.StartDate == null ? "0" : ((Config.instance.Day30RewardEvent.EndDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays + 1).ToString()))); ;
        m_trnfBg.Find("Displays/Display1/ImageReward/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_025"];//오늘의 보상
        // Shows the price of the first product with Type 2, the same product that the charge
        // button buys further down.
        m_trnfBg.Find("Displays/Display1/ImageReward/ButtonCharge/Text").GetComponent<Text>().text = Config.instance.PurchaseProductList.Find(match => match.Type == 2).PriceString;
        m_trnfBg.Find("Displays/Display1/ImageReward/ButtonGetReward/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_020"];


        // Day number counted from the start date, with the start day as day 1. An event that
        // started two days ago gives 3. With no event it defaults to 1. The value is a double, and
        // the Find below compares it with each entry's Day.
        double today = (Config.instance.Day30RewardEvent.StartDate == null ? 1 : (Config.instance.GameConfig.GetCurrentServerTime().Date - Config.instance.Day30RewardEvent.StartDate.Value.Date).TotalDays + 1);

        Day30Reward todayReward = Config.instance.Day30RewardEvent.Day30RewardList.Find(match =>
    {
        return match.Day == today;
    });

        transformischootheevent = m_trnfBg.Find("Displays/Display1/ImageItems/Scroll View/Viewport/Content");
        
        //아이템 모자람. item0,1 
        if (transformischootheevent.childCount == 2)
        {
            for (i = 2; i < 30; i = i + 1)
            {
                box[i] = ((GameObject)Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "itemDay30Plus"))).transform;
                RectTransform rt1 = box[i].GetComponent<RectTransform>();
                box[i].name = "item" + (i);
                box[i].SetParent(transformischootheevent);
                rt1.anchoredPosition3D = Vector3.zero;
                rt1.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        // With no entry for today, the today panel keeps whatever it showed before. Each of its
        // two slots shows an item sprite, a frame chosen by the item's Grade as two digits, and a
        // count.
        if (todayReward != null)
        {
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item0" + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + todayReward.ItemId);
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item0" + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == todayReward.ItemId).Grade.ToString("D2"));
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item0" + "/TextCount").GetComponent<Text>().text = (todayReward.ItemCount).ToString();

            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item1" + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + todayReward.FixedItemId);
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item1" + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == todayReward.FixedItemId).Grade.ToString("D2"));
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item1" + "/TextCount").GetComponent<Text>().text = (todayReward.FixedItemCount).ToString();
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item0").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item0").GetComponent<Button>().onClick.AddListener(() => CreateInfoPopup(todayReward.ItemId));
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item1").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("Displays/Display1/ImageReward/ImageItems/item1").GetComponent<Button>().onClick.AddListener(() => CreateInfoPopup(todayReward.FixedItemId));
        }

        // Reads Day30RewardList by index 0 to 29, so the list must hold at least 30 entries in day
        // order. Grid slot i shows day i+1.
        for (i = 0; i < 30; i = i + 1)
        {
            // Declared inside the loop, so each click listener captures its own day's reward
            // rather than the last one.
            Day30Reward reward = Config.instance.Day30RewardEvent.Day30RewardList[i];
            transformischootheevent.Find("item" + i + "/ImageDayIndicate/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A20_TXT_067"], i + 1);
            transformischootheevent.Find("item" + i + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + reward.ItemId);
            transformischootheevent.Find("item" + i + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == reward.ItemId).Grade.ToString("D2"));
            transformischootheevent.Find("item" + i + "/TextCount").GetComponent<Text>().text = reward.ItemCount.ToString();

            transformischootheevent.Find("item" + i).GetComponent<Button>().onClick.RemoveAllListeners();
            transformischootheevent.Find("item" + i).GetComponent<Button>().onClick.AddListener(() => CreateInfoPopup(reward.ItemId));

            // The day badge is shown only on even indices, which are days 1, 3, 5 and so on.
            transformischootheevent.Find("item" + i + "/ImageDayIndicate").gameObject.SetActive(i % 2 == 0);
            // Highlights today's slot. For today = 3, only item2 gets the active frame. When no
            // event is running, today is 1, so item0 is highlighted.
            transformischootheevent.Find("item" + i + "/ImageActiveFrame").gameObject.SetActive(i == today - 1);
        }

        // The event counts as running when start is on or before today and end is on or after
        // today.
        if (Config.instance.Day30RewardEvent.StartDate != null && (Config.instance.Day30RewardEvent.StartDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0 && (Config.instance.Day30RewardEvent.EndDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0)
        {
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonCharge").gameObject.SetActive(false);
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonGetReward").gameObject.SetActive(true);

            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonGetReward").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
            // Sends type 4 with the day number as an int, so the claim targets the day computed
            // above, not a day stored on the button.
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(4, Convert.ToInt32(today)));

            // todayReward is dereferenced here, so while the event runs the list must contain an
            // entry whose Day equals today. The image shows whether today's reward is already
            // claimed.
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonGetReward/Image").gameObject.SetActive(todayReward.IsRewarded);

            // Covers days 1 through today. Claimed days get a check. Past days that were not
            // claimed get an uncheck. Today's unclaimed slot gets neither, because it can still be
            // claimed. For today = 3, item0 and item1 get a check or an uncheck, and item2 gets a
            // check only if it was claimed.
            for (i = 0; i < today; i = i + 1)
            {
                Day30Reward reward = Config.instance.Day30RewardEvent.Day30RewardList[i];
                if (reward.IsRewarded)
                {
                    transformischootheevent.Find("item" + i + "/ImageCheck").gameObject.SetActive(true);
                }
                else if (i < today - 1)
                {
                    transformischootheevent.Find("item" + i + "/ImageUnCheck").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonCharge").gameObject.SetActive(true);
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonGetReward").gameObject.SetActive(false);
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonCharge").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN")); 
            m_trnfBg.Find("Displays/Display1/ImageReward/ButtonCharge").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Starts the purchase of the Type 2 product, passing its ProductId, its
                // InAppProductId and a quantity of 1.
                _gameUI.SendPurchaseProductBegin(Config.instance.PurchaseProductList.Find(id => id.Type == 2).ProductId, Config.instance.PurchaseProductList.Find(id => id.Type == 2).InAppProductId, 1);
            }); 
            // With no running event, every check and uncheck mark is hidden, so stale marks from
            // an earlier event are not shown.
            for (i = 0; i < 30; i = i + 1)
            {
                Day30Reward reward = Config.instance.Day30RewardEvent.Day30RewardList[i];
                transformischootheevent.Find("item" + i + "/ImageCheck").gameObject.SetActive(false);
                transformischootheevent.Find("item" + i + "/ImageUnCheck").gameObject.SetActive(false);
            }            
        }
    }

    /// <summary>
    /// Recomputes m_nTotalActivePoint from scratch as the sum of points for every finished daily
    /// activity entry.
    /// </summary>
    void UpdateTotalActivePoint()
    {
        m_nTotalActivePoint = 0;

        for (int i = 0; i < Config.instance.DailyActiveEntryList.Count; i++)
        {
            // Progress for this entry comes from CheckActivitiesAttrValue and is compared with the
            // entry's target count.
            int nCount = CheckActivitiesAttrValue(Config.instance.DailyActiveEntryList[i]);
            int nObjectValue = Config.instance.DailyActiveEntryList[i].ObjectValue;
            int nObjectCount = Config.instance.DailyActiveEntryList[i].ObjectCount;

            // For ObjectType 1, the target is ObjectValue divided by 60 using integer division. An
            // ObjectValue of 600 needs a progress of 10, and 90 needs a progress of 1.
            if (Config.instance.DailyActiveEntryList[i].ObjectType == 1)
                nObjectCount = (Config.instance.DailyActiveEntryList[i].ObjectValue / 60);

            if (nObjectCount <= nCount)
            {
                int mine = 0;
				// Only characters with a VIP level above zero get the extra AdditionalActivePoint
				// from their VIP level data. The bonus is added once per finished entry.
				if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
				{
					mine = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalActivePoint;
				}

				// For example, an entry worth 10 points with a VIP bonus of 2 adds 12 to the
				// total.
				m_nTotalActivePoint += Config.instance.DailyActiveEntryList[i].ActivePoint + mine; 
            }
        }
    }

    /// <summary>
    /// Builds the daily activity view: the activity rows on the left, the reward tiers on the
    /// right, claim buttons for reached tiers, and a title showing the point total.
    /// </summary>
    void InitDisplay2()
    {
        Transform transformActivities = m_trnfBg.Find("Display2/ImageRight/ImageAttr/Scroll View/Viewport/Content");
        Transform transformAttr = m_trnfBg.Find("Displays/Display2/ImageLeft/ImageAttr/Scroll View/Viewport/Content");
        // The total starts at zero here. OnSetActivitiesAttr runs between this reset and the tier
        // loop, and the tier checks below read whatever m_nTotalActivePoint holds once those calls
        // finish.
        m_nTotalActivePoint = 0;

        // Rows are created only while the left content is empty. Each is named ActivitiesAttr plus
        // its index so the loop below can find it by name.
        if (transformAttr.childCount == 0)
        {
            for (int i = 0; i < Config.instance.DailyActiveEntryList.Count; i++)
            {
                Transform transformInst = ((GameObject)Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "ActivitiesAttr"))).transform;
                RectTransform rt1 = transformInst.GetComponent<RectTransform>();
                transformInst.name = "ActivitiesAttr" + i;
                transformInst.SetParent(transformAttr);
                rt1.anchoredPosition3D = Vector3.zero;
                rt1.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        
        // 일일 활동 엔트리 가져오기
        for (int i = 0; i < Config.instance.DailyActiveEntryList.Count; i++)
        {
            Transform transformInst = transformAttr.Find("ActivitiesAttr" + i);

            OnSetActivitiesAttr(transformInst, i); 
        }

        Transform transformActivit = m_trnfBg.Find("Displays/Display2/ImageRight/ImageAttr/Scroll View/Viewport/Content");

        // The number of prebuilt reward tiers decides how far DailyActiveRewardList is read, so
        // the list needs at least that many entries in the same order.
        int iChildCount = transformActivit.childCount;
        for (int i = 0; i < iChildCount; ++i)
        {
            transformActivit.Find("ActivitiesReward" + i + "/TextNeedPoint").GetComponent<Text>().text = String.Format(Config.instance.Dic["A20_TXT_031"], Config.instance.DailyActiveRewardList[i].ActivePoint);
            transformActivit.Find("ActivitiesReward" + i + "/ButtonGetReward/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_021"];
            transformActivit.Find("ActivitiesReward" + i + "/ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_030"];

            transformActivit.Find("ActivitiesReward" + i + "/ImageGold/Text").GetComponent<Text>().text = Config.instance.DailyActiveRewardList[i].OwnGold.ToString("#,##0");
            transformActivit.Find("ActivitiesReward" + i + "/ImageMagicPowder/Text").GetComponent<Text>().text = Config.instance.DailyActiveRewardList[i].MagicPowder.ToString("#,##0");
            transformActivit.Find("ActivitiesReward" + i + "/ImageVIPPoint/Text").GetComponent<Text>().text = Config.instance.DailyActiveRewardList[i].VIPPoint.ToString("#,##0");

            // Fills item slots 0 through n-1 for a tier with n reward items. A count label is
            // shown only for counts above zero.
            for (int j = 0; j < Config.instance.DailyActiveRewardList[i].DailyActiveRewardItemList.Count; j++)
            {
                transformActivit.Find("ActivitiesReward" + i + "/item" + j + "/ImageBelong").gameObject.SetActive(true);
                transformActivit.Find("ActivitiesReward" + i + "/item" + j + "/ImageEquipment").gameObject.SetActive(true);
                transformActivit.Find("ActivitiesReward" + i + "/item" + j + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.DailyActiveRewardList[i].DailyActiveRewardItemList[j].ItemId);

                if (Config.instance.DailyActiveRewardList[i].DailyActiveRewardItemList[j].Count > 0)
                {
                    transformActivit.Find("ActivitiesReward" + i + "/item" + j + "/TextCount").gameObject.SetActive(true);
                    transformActivit.Find("ActivitiesReward" + i + "/item" + j + "/TextCount").GetComponent<Text>().text = Config.instance.DailyActiveRewardList[i].DailyActiveRewardItemList[j].Count.ToString();
                }
            }

            // A tier is reached once the point total is at least the tier's ActivePoint. A
            // ReceivedRewardNo of 0 means the tier has not been claimed yet.
            if (m_nTotalActivePoint >= Config.instance.DailyActiveRewardList[i].ActivePoint)
            {
                transformActivit.Find("ActivitiesReward" + i + "/TextNeedPoint").gameObject.SetActive(false);

                if (Config.instance.DailyActiveRewardList[i].ReceivedRewardNo == 0)
                {
                    // Copies i because a C# for loop shares one variable across iterations.
                    // Without the copy, the listener would read the final value of i when clicked.
                    int rewardItemNum = i;
                    transformActivit.Find("ActivitiesReward" + i + "/ButtonGetReward").gameObject.SetActive(true);
                    transformActivit.Find("ActivitiesReward" + i + "/ButtonGetReward").GetComponent<Button>().onClick.RemoveAllListeners();
                    transformActivit.Find("ActivitiesReward" + i + "/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                    transformActivit.Find("ActivitiesReward" + i + "/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(5, Config.instance.DailyActiveRewardList[rewardItemNum].RewardNo));

                    // Any reached and unclaimed tier turns on the notice mark of the second
                    // toggle.
                    m_trnfBg.Find("Toggles/Toggle2/ContentsNoticeMark").gameObject.SetActive(true);
                }
                else
                {
                    transformActivit.Find("ActivitiesReward" + i + "/ButtonGetReward").gameObject.SetActive(false);
                    transformActivit.Find("ActivitiesReward" + i + "/ImageComplete").gameObject.SetActive(true);
                }
            }
            else
            {
                transformActivit.Find("ActivitiesReward" + i + "/TextNeedPoint").gameObject.SetActive(true);
                transformActivit.Find("ActivitiesReward" + i + "/ButtonGetReward").gameObject.SetActive(false);
                transformActivit.Find("ActivitiesReward" + i + "/ImageComplete").gameObject.SetActive(false);
            }
        }

        // The title shows the point total after all rows and tiers have been processed.
        m_trnfBg.Find("Displays/Display2/ImageRight/ImageTitle/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A20_TXT_029"], m_nTotalActivePoint);

        UpdateToggleNoticeMark();
    }

    /// <summary>
    /// Refreshes each prebuilt hero-level reward row: claimable, completed, or locked by level.
    /// </summary>
    void InitDisplay3()
    {
        Transform transformItems = m_trnfBg.Find("Displays/Display3/ImageBackground/ImageItems/Scroll View/Viewport/Content");

        // Reads HeroLevelRewardList by the row index, so the list must have at least as many
        // entries as there are List rows.
        int iChildCount = transformItems.childCount;

        for (int i = 0; i < iChildCount; i++)
        {
            // A row unlocks once the character's TotalLevel reaches the row's HeroLevel.
            // ReceivedRewardNo 0 then means it can be claimed.
            if (m_character.TotalLevel >= Config.instance.HeroLevelRewardList[i].HeroLevel)
            {
                if (Config.instance.HeroLevelRewardList[i].ReceivedRewardNo == 0)
                {
                    transformItems.Find("List" + i + "/ButtonGetItem/ImageNeededLv").gameObject.SetActive(false);
                    transformItems.Find("List" + i + "/ImageComplete").gameObject.SetActive(false);
                    transformItems.Find("List" + i + "/ButtonGetItem").gameObject.SetActive(true);
                    transformItems.Find("List" + i + "/ButtonGetItem/Image").gameObject.SetActive(false);
                    transformItems.Find("List" + i + "/ButtonGetItem").GetComponent<Button>().interactable = true;
                    // RewardNo is copied into a local so the listener sends this row's number with
                    // type 6.
                    int rewardNum = Config.instance.HeroLevelRewardList[i].RewardNo;
                    transformItems.Find("List" + i + "/ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                    transformItems.Find("List" + i + "/ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                    transformItems.Find("List" + i + "/ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(6, rewardNum));
                }
                else
                {
                    transformItems.Find("List" + i + "/ImageComplete").gameObject.SetActive(true);
                    transformItems.Find("List" + i + "/ButtonGetItem").gameObject.SetActive(false);
                }
            }
            else
            {
                // Rows below the level requirement show the level overlay and keep their button
                // non-interactable.
                transformItems.Find("List" + i + "/ButtonGetItem/Image").gameObject.SetActive(true);
                transformItems.Find("List" + i + "/ButtonGetItem").GetComponent<Button>().interactable = false;
            }
        }

        UpdateToggleNoticeMark();
    }

    /// <summary>
    /// Shows the consecutive-login bonus for days 1 to 7, with one claim button whose state depends
    /// on today's streak day.
    /// </summary>
    void InitDisplay4()
    {
        // 접속 카운터.
        int nConLogin = m_character.ConLoginCount > 7 ? 7 : m_character.ConLoginCount;

        // Picks text 043 when no entry for the capped streak day has been received, and text 044
        // when one has.
        if (Config.instance.ContinuationLoginRewardItemList.FindAll(a => a.LoginCount == nConLogin && a.ReceivedRewardNo > 0).Count == 0)
        {
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageBackground/TextDescript").GetComponent<Text>().text = String.Format(Config.instance.Dic["A20_TXT_043"], m_character.ConLoginCount);
        }
        else
        {
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageBackground/TextDescript").GetComponent<Text>().text = String.Format(Config.instance.Dic["A20_TXT_044"], m_character.ConLoginCount);
        }

        // Once the current streak day's reward has been received, the button shows an overlay and
        // stops accepting clicks.
        if (Config.instance.ContinuationLoginRewardItemList.FindAll(a => a.LoginCount == nConLogin && a.ReceivedRewardNo > 0).Count > 0)
        {
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward/Image").gameObject.SetActive(true);
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward").GetComponent<Button>().interactable = false;
        }
        else {
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward/Image").gameObject.SetActive(false);
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward").GetComponent<Button>().interactable = true;
        }

        m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        // Sends type 7 with -1 instead of a specific reward number.
        m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(7, -1));


        // Slots 0 to nConLogin-1 stand for login days 1 to n. A received day shows the complete
        // mark, and any other day is shown as claimable. The day label is hidden in both cases.
        for (int i = 0; i < nConLogin; i++)
        {
            if (Config.instance.ContinuationLoginRewardItemList.FindAll(a => a.LoginCount == i + 1 && a.ReceivedRewardNo > 0).Count > 0)
            {
                m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/TextDay").gameObject.SetActive(false);
                m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/TextPossible").gameObject.SetActive(false);
                m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageComplete").gameObject.SetActive(true);

            }
            else
            {
                m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/TextDay").gameObject.SetActive(false);
                m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/TextPossible").gameObject.SetActive(true);
                m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageComplete").gameObject.SetActive(false);



            }


        }

        // Days past the streak get the not-interactable overlay. With a capped streak of 7, this
        // loop does not run. With a streak of 3, slots 3 to 6 are covered.
        for (int i = nConLogin; i < 7; i++)
        {
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageNotInteractable").gameObject.SetActive(true);
        }

        UpdateToggleNoticeMark(); 
    }
}

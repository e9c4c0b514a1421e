/*
 * Builds and refreshes the event panels of the reward popup: the cumulative login reward list
 * (Display5), the access-time roulette panel (Display6) and the 30-day diamond reward panel
 * (Display7). It also handles the toggles that switch which display or Display0 bottom panel is
 * visible, and the handlers that start the two roulettes. Every widget is found by path under
 * m_trnfBg. List rows are instantiated once from bundle prefabs, and later calls only rewrite
 * their texts, images and buttons. Reward buttons call OnGetRewardItems with a numeric code and a
 * key: 8 with a login count here, 10 with a day number. The roulette start flags change how
 * CheckDisplay6RewardBtn behaves on later calls.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ClientCommon;
using WebCommon;


public partial class PopupRewardControl : MonoBehaviour
{
    //출석 이벤트
    private void InitDisplay5()
    {
        // Rows are built only while the content is empty, so reopening the display reuses them and
        // only the second loop below runs again.
        Transform trnfContent = m_trnfBg.Find("Displays/Display5/ImageItem/Scroll View/Viewport/Content");
        if (trnfContent.childCount == 0)
        {
            // Each row is named "CumulativeAttr" plus its list index, and the refresh loop below
            // finds rows by that name. Row order therefore follows AccumulateLoginRewardList
            // order.
            for (int nIndex = 0; nIndex < Config.instance.AccumulateLoginRewardList.Count; nIndex++)
            {
                var trnfRewardSet = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "CumulativeAttr").transform);
                RectTransform rectTransform = trnfRewardSet.GetComponent<RectTransform>();
                trnfRewardSet.name = "CumulativeAttr" + nIndex;
                // SetParent keeps the world position, so the anchored position and scale are reset
                // right after to place the row cleanly in the layout.
                trnfRewardSet.SetParent(trnfContent);
                rectTransform.anchoredPosition3D = Vector3.zero;
                rectTransform.localScale = new Vector3(1f, 1f, 1f);

                // nItemIndex counts only the slots actually filled, so a skipped entry leaves no
                // gap. For entries [gear for another hero, item], the item lands in item0.
                int nItemIndex = 0;

                for (int nRewardItemIndex = 0; nRewardItemIndex < Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList.Count; nRewardItemIndex++)
                {
                    // Type 1 is gear and is shown only when its HeroId matches the current
                    // character. Type 2 is an item and is always shown. Any other type is ignored.
                    if (Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].Type == 1)
                    {
                        if (Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].HeroId == m_character.CharacterId)
                        {
                            trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageEquipment").gameObject.SetActive(true);
                            trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageBelong").gameObject.SetActive(true);

                            trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].GearId);
                            trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].GearGrade.ToString("00"));

                            // Listeners are cleared first so that a repeated setup cannot stack
                            // duplicate click handlers on the same slot.
                            trnfRewardSet.Find("Items/item" + nItemIndex).GetComponent<Button>().onClick.RemoveAllListeners();
                            // The gear object is built once here, and the closure captures this
                            // local, so each slot's click shows its own gear.
                            var heroGear = SetHeroGear(Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex]);
                            trnfRewardSet.Find("Items/item" + nItemIndex).GetComponent<Button>().onClick.AddListener(() =>
                            {
                                OnPlaySound("BTN");
                            });
                            trnfRewardSet.Find("Items/item" + nItemIndex).GetComponent<Button>().onClick.AddListener(() =>
                            {
                                DisplayHeroGear(heroGear, false);
                            });
                            nItemIndex++;
                        }
                    }
                    else if (Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].Type == 2)
                    {
                        trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageEquipment").gameObject.SetActive(true);
                        trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageBelong").gameObject.SetActive(true);

                        trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].ItemId);
                        trnfRewardSet.Find("Items/item" + nItemIndex + "/TextCount").GetComponent<Text>().text = "" + Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].ItemCount;
                        // The frame grade comes from a lookup in ItemList by ItemId. Find returns
                        // null when the id is not listed there.
                        trnfRewardSet.Find("Items/item" + nItemIndex + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].ItemId).Grade.ToString("00"));

                        var heroItem = SetHeroItem(Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].ItemId, true);
                        // The count is copied into a per-iteration local so the click closure
                        // keeps this entry's value.
                        int itemCount = Config.instance.AccumulateLoginRewardList[nIndex].AccumulateLoginRewardItemList[nRewardItemIndex].ItemCount;
                        trnfRewardSet.Find("Items/item" + nItemIndex).GetComponent<Button>().onClick.RemoveAllListeners();
                        trnfRewardSet.Find("Items/item" + nItemIndex).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnPlaySound("BTN");
                        });
                        trnfRewardSet.Find("Items/item" + nItemIndex).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            DisplayHeroItem(heroItem, itemCount, true);
                        });
                        nItemIndex++;
                    }
                }
            }
        }

        int nNow = 0;
        for (int nIndex = 0; nIndex < Config.instance.AccumulateLoginRewardList.Count; nIndex++)
        {
            // The number format adds group separators, so 12500 is shown as "12,500".
            trnfContent.Find("CumulativeAttr" + nIndex + "/ImageMagicPowder/Text").GetComponent<Text>().text =  "" + Config.instance.AccumulateLoginRewardList[nIndex].MagicPowder.ToString("#,##0");
            if(Config.instance.AccumulateLoginRewardList[nIndex].LoginCount <= m_character.AccLoginCount)
            {
                nNow = nIndex;
            }
            trnfContent.Find("CumulativeAttr" + nIndex + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_049"], Config.instance.AccumulateLoginRewardList[nIndex].LoginCount);
            // A row has three states. Reached and already received shows the complete image and
            // hides the button. Reached but not received shows an active claim button. Not yet
            // reached shows a disabled button with its overlay image.
            if(Config.instance.AccumulateLoginRewardList[nIndex].LoginCount <= m_character.AccLoginCount)
            {
                if(Config.instance.AccumulateLoginRewardList[nIndex].ReceivedLoginCount != 0)
                {
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_047"];
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ImageComplete").gameObject.SetActive(true);
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").gameObject.SetActive(false);
                }
                else
                {
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_026"];
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ImageComplete").gameObject.SetActive(false);
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").gameObject.SetActive(true);
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem/Image").gameObject.SetActive(false);
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").GetComponent<Button>().enabled = true;
                    // The copy is needed because a C# for loop shares one nIndex variable across
                    // iterations. A closure over nIndex would see the final count when clicked,
                    // not this row's index.
                    int rewardNum = nIndex;
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnPlaySound("BTN");
                    });
                    trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Code 8 is sent with the row's LoginCount as the key of the reward to
                        // claim.
                        OnGetRewardItems(8, Config.instance.AccumulateLoginRewardList[rewardNum].LoginCount);
                    });
                }
            }
            else
            {
                trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_048"];
                trnfContent.Find("CumulativeAttr" + nIndex + "/ImageComplete").gameObject.SetActive(false);
                trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").gameObject.SetActive(true);
                trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem/Image").gameObject.SetActive(true);
                trnfContent.Find("CumulativeAttr" + nIndex + "/ButtonGetItem").GetComponent<Button>().enabled = false;
            }
        }
        // Notice marks are refreshed after the row states change so the toggle badges match the
        // list.
        UpdateToggleNoticeMark();
    }

    //매일 접속 이벤트
    private void InitDisplay6()
    {
        // The four slots match the four entries of m_arrayLoginTimes. A slot is shown as received
        // when any DailyAccessRewardList entry with that AccessTime has ReceivedRewardNo above
        // zero. Slots are only ever switched to received here, never back.
        for(int index = 0; index< 4; index++)
        {
            if (Config.instance.DailyAccessRewardList.FindAll(a => a.AccessTime == m_arrayLoginTimes[index] && a.ReceivedRewardNo > 0).Count > 0)
            {
                m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + index + "/ImageNoInteractable").gameObject.SetActive(false);
                m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + index + "/ImageTimeGauge").gameObject.SetActive(false);
                m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + index + "/ImageRewardOk").gameObject.SetActive(true);
            }
        }

        // The claim button state is worked out after the slots are marked, then the badges are
        // updated.
        CheckDisplay6RewardBtn();
        UpdateToggleNoticeMark();
    }

    //30일접속보상
    private void InitDisplay7()
    {
        // Returns quietly when Display7 has not been created yet.
        if (m_trnfBg.Find("Displays/Display7") == null) return;
        
        Transform trnfContent = m_trnfBg.Find("Displays/Display7/ImageItems/Scroll View/Viewport/Content");
        Transform[] trnfHero = new Transform[30];

        // If the event's end date is before today's server date, the event is cleared: both dates
        // are nulled and Reset is called. The rest of the method then shows the purchase state.
        if(Config.instance.Day30DiaRewardEvent.StartDate.HasValue)
        {
            // Only dates are compared, so the time of day does not matter. An end on the 10th
            // checked on the 12th gives -2, which expires the event.
            var dayCount = (Config.instance.Day30DiaRewardEvent.EndDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays;
            if (dayCount < 0)
            {
                Config.instance.Day30DiaRewardEvent.StartDate = null;
                Config.instance.Day30DiaRewardEvent.EndDate = null;
                Config.instance.Day30DiaRewardEvent.Reset();
            }
        }
        UpdateToggleNoticeMark();
        m_trnfBg.Find("Displays/Display7/ImageTopBanner/TextBannerTitle0").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_088"];
        m_trnfBg.Find("Displays/Display7/ImageTopBanner/TextBannerTitle1").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_092"];
        // The remaining days count the end day itself. An end on the 10th viewed on the 8th gives
        // 2 + 1 = 3. "0" is shown when the event has no start date.
        m_trnfBg.Find("Displays/Display7/ImageTopBanner/TextDay").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_089"] + ' ' + string.Format(Config.instance.Dic["A20_TXT_090"], Config.instance.Day30DiaRewardEvent.StartDate == null ? "0" : ((Config.instance.Day30DiaRewardEvent.EndDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays+1).ToString());
        m_trnfBg.Find("Displays/Display7/ImageReward/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_025"];
        // The label shows the price of the type 6 purchase product. The same product is used by
        // the charge button below.
        m_trnfBg.Find("Displays/Display7/ImageReward/ButtonCharge/Text").GetComponent<Text>().text = Config.instance.PurchaseProductList.Find(match => match.Type == 6).PriceString;
        m_trnfBg.Find("Displays/Display7/ImageReward/ButtonGetReward/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_020"];

        double dayIndex;

        if (Config.instance.Day30DiaRewardEvent.StartDate != null)
        {
            // dayIndex is 1-based. A start on the 1st viewed on the 3rd gives 2 + 1 = 3. Without a
            // start date it is 1.
            dayIndex = (Config.instance.GameConfig.GetCurrentServerTime().Date - Config.instance.Day30DiaRewardEvent.StartDate.Value.Date).TotalDays + 1;
        }
        else dayIndex = 1;
        // This is the reward entry for today. It is null when no entry has that Day, for example
        // once dayIndex runs past the list.
        Day30DiaReward currentReward = Config.instance.Day30DiaRewardEvent.Day30DiaRewardList.Find(match => match.Day == dayIndex);
        // The content holds two children before the day rows are added. Thirty rows are created
        // only when exactly those two are present, so later calls reuse the rows.
        if (trnfContent.childCount == 2)
        {
            for (int nIndex = 0; nIndex < 30; nIndex++)
            {
                trnfHero[nIndex] = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "itemDay30Plus").transform);
                RectTransform rectTransform = trnfHero[nIndex].GetComponent<RectTransform>();
                trnfHero[nIndex].name = "item" + nIndex;
                trnfHero[nIndex].SetParent(trnfContent);
                rectTransform.anchoredPosition3D = Vector3.zero;
                rectTransform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        // The top reward area shows today's owned and unowned diamond amounts, using the two fixed
        // item icons.
        if (currentReward != null)
        {
            m_trnfBg.Find("Displays/Display7/ImageReward/ImageItems/item0/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_26001");
            m_trnfBg.Find("Displays/Display7/ImageReward/ImageItems/item0/TextCount").GetComponent<Text>().text = currentReward.OwnDia.ToString();
            m_trnfBg.Find("Displays/Display7/ImageReward/ImageItems/item0/ImageBelong").gameObject.SetActive(false);

            m_trnfBg.Find("Displays/Display7/ImageReward/ImageItems/item1/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_44001");
            m_trnfBg.Find("Displays/Display7/ImageReward/ImageItems/item1/TextCount").GetComponent<Text>().text = currentReward.UnOwnDia.ToString();
            m_trnfBg.Find("Displays/Display7/ImageReward/ImageItems/item1/ImageBelong").gameObject.SetActive(false);
        }

        // The list is read by position 0 to 29, so Day30DiaRewardList must hold at least 30
        // entries. The active frame goes on row dayIndex - 1, so day 3 highlights item2.
        for (int nIndex = 0; nIndex < 30; nIndex++)
        {
            Day30DiaReward reward = Config.instance.Day30DiaRewardEvent.Day30DiaRewardList[nIndex];


            trnfContent.Find("item" + nIndex + "/ImageDayIndicate/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_091"];
            trnfContent.Find("item" + nIndex + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_26001");
            trnfContent.Find("item" + nIndex + "/TextCount").GetComponent<Text>().text = reward.OwnDia.ToString();
            trnfContent.Find("item" + nIndex + "/ImageBelong").gameObject.SetActive(false);
            trnfContent.Find("item" + nIndex + "/ImageDayIndicate").gameObject.SetActive(reward.UnOwnDia > 0);
            trnfContent.Find("item" + nIndex + "/ImageActiveFrame").gameObject.SetActive(nIndex == dayIndex - 1);
        }


        // The claim state applies only while start <= today <= end by server date. Otherwise
        // control falls through to the purchase state.
        if (Config.instance.Day30DiaRewardEvent.StartDate != null)
        {
            if((Config.instance.Day30DiaRewardEvent.StartDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0)
            {
                if ((Config.instance.Day30DiaRewardEvent.EndDate.Value.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0)
                {
                    m_trnfBg.Find("Displays/Display7/ImageReward/ButtonCharge").gameObject.SetActive(false);
                    m_trnfBg.Find("Displays/Display7/ImageReward/ButtonGetReward").gameObject.SetActive(true);

                    m_trnfBg.Find("Displays/Display7/ImageReward/ButtonGetReward").GetComponent<Button>().onClick.RemoveAllListeners();
                    m_trnfBg.Find("Displays/Display7/ImageReward/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnPlaySound("BTN");
                    });
                    m_trnfBg.Find("Displays/Display7/ImageReward/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // The day is converted to int and sent with code 10 as the claim key.
                        OnGetRewardItems(10, Convert.ToInt32(dayIndex));
                    });

                    // The overlay image marks today's reward as already taken. currentReward is
                    // dereferenced here, so it must exist for the current day.
                    m_trnfBg.Find("Displays/Display7/ImageReward/ButtonGetReward/Image").gameObject.SetActive(currentReward.IsRewarded);

                    // Past and current days are marked: a rewarded day gets a check, and an
                    // earlier unrewarded day gets a lock. Today, if not yet taken, stays unmarked.
                    // With dayIndex 3, day 1 rewarded and day 2 not, item0 is checked, item1
                    // locked and item2 left plain.
                    for (int nIndex = 0; nIndex < dayIndex; nIndex++)
                    {
                        Day30DiaReward reward = Config.instance.Day30DiaRewardEvent.Day30DiaRewardList[nIndex];
                        if (reward.IsRewarded)
                        {
                            trnfContent.Find("item" + nIndex + "/ImageCheck").gameObject.SetActive(true);
                        }
                        else if (nIndex < dayIndex - 1)
                        {
                            trnfContent.Find("item" + nIndex + "/ImageLock").gameObject.SetActive(true);
                        }
                    }
                    // The return skips the purchase button setup and the mark clearing below.
                    return;
                } 
            }
        }
        m_trnfBg.Find("Displays/Display7/ImageReward/ButtonCharge").gameObject.SetActive(true);
        m_trnfBg.Find("Displays/Display7/ImageReward/ButtonGetReward").gameObject.SetActive(false);
        m_trnfBg.Find("Displays/Display7/ImageReward/ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("Displays/Display7/ImageReward/ButtonCharge").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnPlaySound("BTN");
        });
        m_trnfBg.Find("Displays/Display7/ImageReward/ButtonCharge").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The purchase is started with the type 6 product's ids and a quantity of 1.
            _gameUI.SendPurchaseProductBegin(Config.instance.PurchaseProductList.Find(id => id.Type == 6).ProductId, Config.instance.PurchaseProductList.Find(id => id.Type == 6).InAppProductId, 1);
        });

        // Outside the active period all day marks are cleared, so marks from an earlier claim
        // state do not linger.
        for (int nIndex = 0; nIndex < 30; nIndex++)
        {
            Day30DiaReward reward = Config.instance.Day30DiaRewardEvent.Day30DiaRewardList[nIndex];
            trnfContent.Find("item" + nIndex + "/ImageCheck").gameObject.SetActive(false);
            trnfContent.Find("item" + nIndex + "/ImageUnCheck").gameObject.SetActive(false);
            trnfContent.Find("item" + nIndex + "/ImageLock").gameObject.SetActive(false);
        }
    }

    private void CheckDisplay6RewardBtn()
    {
        // The counters are recomputed only while the access roulette is not running. During a spin
        // the values stored by earlier calls are kept.
        if (!m_bIsDailyAccessRewardRoullet)
        {
            m_nDailyAccessRewardRulletStartCount = 0;
            // m_nLoginTime is divided by 60 and truncated, so 179 becomes 2.
            m_nLoginTimeMin = (int)(m_nLoginTime / 60);

            // The scan runs from the highest index down and stops at the first threshold the
            // minutes reach. The minutes are then clamped to that threshold, and the spin count
            // becomes index + 1. If no threshold is reached, the raw minutes remain and the count
            // is unchanged.
            for (int index = 3; index >= 0; --index)
            {
                if (m_nLoginTimeMin >= m_arrayLoginTimes[index])
                {
                    m_nLoginTimeMin = m_arrayLoginTimes[index];
                    m_nDailyAccessMaxRoulletCnt = index + 1;
                    break;
                }
            }

            // The start count becomes the slot just after the AccessTime of the last received
            // entry in list order. If nothing was received, it stays 0.
            if (Config.instance.DailyAccessRewardList.Find(a => a.ReceivedRewardNo > 0) != null)
            {
                for (int nCount = 3; nCount >= 0; --nCount)
                {
                    // FindLast runs again for each slot compared. It always returns the same
                    // entry, because the outer Find already showed that one exists.
                    if (m_arrayLoginTimes[nCount] == Config.instance.DailyAccessRewardList.FindLast(a => a.ReceivedRewardNo > 0).AccessTime)
                    {
                        m_nDailyAccessRewardRulletStartCount = nCount + 1;
                        break;
                    }
                }
            }

            // At least one spin is always allowed, even when no threshold was reached.
            if (m_nDailyAccessMaxRoulletCnt == 0)
            {
                m_nDailyAccessMaxRoulletCnt = 1;
            }
        }

        // There are three outcomes. Below the first threshold the button is disabled. When the
        // current slot has no received entry, the button is enabled and the Toggle6 badge is lit.
        // Otherwise it is disabled because that slot was already claimed.
        if (m_nLoginTimeMin < m_arrayLoginTimes[0])
        {
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward/Image").gameObject.SetActive(true);
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward").GetComponent<Button>().interactable = false;
        }
        else if (Config.instance.DailyAccessRewardList.FindAll(a => a.AccessTime == m_nLoginTimeMin && a.ReceivedRewardNo > 0).Count == 0)
        {
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward/Image").gameObject.SetActive(false);
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward").GetComponent<Button>().interactable = true;
            m_trnfBg.Find("Toggles/Toggle6/ContentsNoticeMark").gameObject.SetActive(true);
        }
        else
        {
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward/Image").gameObject.SetActive(true);
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward").GetComponent<Button>().interactable = false;
        }
    }

    private void OnValueChangedLeftMenu(Toggle toggle)
    {
        int nIndex = 0;
        Text textLabel = toggle.transform.Find("Label").GetComponent<Text>();

        // The display index is the toggle name's last character, so "Toggle5" gives 5. Only
        // single-digit indices can be expressed.
        nIndex = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
        if (toggle.isOn == true)
        {
            textLabel.fontSize = 32;
            textLabel.resizeTextMaxSize = 32;
            textLabel.color = new Color32(109, 60, 30, 255);

            // Eight displays are handled. The selected one is shown, or built through
            // OnCreateDisplay if it does not exist yet. The others are hidden only if they exist.
            for (int nDisplayIndex = 0; nDisplayIndex < 8; nDisplayIndex++)
            {
                if (nDisplayIndex == nIndex)
                {
                    if (m_trnfBg.Find("Displays/Display" + nDisplayIndex) != null)
                    {
                        m_trnfBg.Find("Displays/Display" + nDisplayIndex).gameObject.SetActive(true);
                    }
                    else OnCreateDisplay(nDisplayIndex);
                }
                else
                {
                    if (m_trnfBg.Find("Displays/Display" + nDisplayIndex) != null)
                    {
                        m_trnfBg.Find("Displays/Display" + nDisplayIndex).gameObject.SetActive(false);
                    }
                }
            }

            // The timer flag is set only while display 6, the access-time roulette, is selected.
            if (nIndex == 6)
            {
                m_bIsTimer = true;
            }
            else
            {
                m_bIsTimer = false;
            }
        }
        else
        {
            // A toggle turning off only gets the smaller, lighter label style. Hiding its display
            // happens when the next toggle turns on.
            textLabel.fontSize = 30;
            textLabel.resizeTextMaxSize = 30;
            textLabel.color = new Color32(219, 167, 113, 255);
        }
    }

    private void OnValueChangedTopMenu(Toggle toggle)
    {
        int nIndex = 0;

        // The panel index is taken from the last character of the toggle name, as in the left
        // menu.
        nIndex = int.Parse(toggle.name.Substring(toggle.name.Length - 1));

        if (toggle.isOn == true)
        {
            // Four bottom panels live under Display0. The chosen one is shown, or created through
            // OnCreateDisplay0Bottom on first use, and the others are hidden. A toggle turning off
            // changes nothing.
            for (int nToggle = 0; nToggle < 4; nToggle++)
            {
                if (nToggle == nIndex)
                {
                    if (m_trnfBg.Find("Displays/Display0/ImageBottom" + nToggle) != null)
                    {
                        m_trnfBg.Find("Displays/Display0/ImageBottom" + nToggle).gameObject.SetActive(true);
                    }
                    else OnCreateDisplay0Bottom(nToggle);
                }
                else
                {
                    if (m_trnfBg.Find("Displays/Display0/ImageBottom" + nToggle) != null)
                    {
                        m_trnfBg.Find("Displays/Display0/ImageBottom" + nToggle).gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    //주간 보상 계속 출석 룰렛
    private void OnContinuationStartRoullet()
    {
        PlaySound("START_ROULETTE");
        // Setting this flag and disabling the button, with its overlay image shown, keeps the
        // roulette from being started again while it spins.
        m_bIsContinuationRoullet = true;
        m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward/Image").gameObject.SetActive(true);
        m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward").GetComponent<Button>().interactable = false;
    }

    //접속 시간대별 룰렛
    private void OnDailyAccessStartRoullet()
    {
        PlaySound("START_ROULETTE");
        // While this flag is true, CheckDisplay6RewardBtn keeps its computed login minutes and
        // spin counts instead of recomputing them.
        m_bIsDailyAccessRewardRoullet = true;
        m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward/Image").gameObject.SetActive(true);
        m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward").GetComponent<Button>().interactable = false;
    }
}

/*
 * Builds the reward popup's tab contents from Config tables and wires their buttons: activity rows
 * (Display2), hero level rewards (Display3), seven-day consecutive login rewards (Display4) and
 * daily access-time rewards (Display6), plus the top menu setup (Display0). Each builder finds its
 * container under m_trnfBg, instantiates prefabs loaded from the gui_reward or gui_equipments
 * bundles, and sets each icon's sprites from the item id and the item's grade in ItemList.
 * Clickable icons get a sound handler followed by a DisplayHeroItem handler, fed by a HeroItem
 * made with SetHeroItem. Display4 and Display6 keep their slot containers in m_trnfCntLogin and
 * m_trnfDailyLogin, and Display6 fills m_arrayLoginTimes with the access times it labels.
 */
using LitJson;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupRewardControl : MonoBehaviour
{
    /// <summary>
    /// Display2 액티비티 보상 생성
    /// </summary>
    void OnCreateDisplay2ActivitiesReward()
    {
        // 액티비티 생성 부분
        Transform trnfItemParent = m_trnfBg.Find("Display2/ImageRight/ImageAttr/Scroll View/Viewport/Content");
        // Attribute rows go under the ImageLeft content. Each build below runs only while its
        // container is empty, so repeated calls do not stack duplicate rows.
        Transform trnfItemAttPerfab = m_trnfBg.Find("Displays/Display2/ImageLeft/ImageAttr/Scroll View/Viewport/Content");
        // The activity point total restarts at zero on every call, even when the rows below
        // already exist and are not rebuilt.
        m_nTotalActivePoint = 0;
        if (trnfItemAttPerfab.childCount == 0)
        {
            // Creates one ActivitiesAttr row per DailyActiveEntryList entry, named
            // ActivitiesAttr0, ActivitiesAttr1 and so on. Only the rows are created here; their
            // contents are not filled.
            for (int i = 0; i < Config.instance.DailyActiveEntryList.Count; i++)
            {
                GameObject prefLevelObj = Config.instance.LoadBundleAsset<GameObject>("gui_reward", "ActivitiesAttr");
                Transform trnfItemPerfabTemp = GameObject.Instantiate(prefLevelObj.transform);
                RectTransform trnfRectItemPerfab = trnfItemPerfabTemp.GetComponent<RectTransform>();
                trnfItemPerfabTemp.name = "ActivitiesAttr" + i;
                trnfItemPerfabTemp.SetParent(trnfItemAttPerfab);
                // SetParent keeps world position by default, which can shift local position and
                // scale under a scaled canvas, so both are reset to sit at the layout origin at
                // authored size.
                trnfRectItemPerfab.anchoredPosition3D = Vector3.zero;
                trnfRectItemPerfab.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        // 액티비티 보상 생성 부분
        Transform trnfRewardParent = m_trnfBg.Find("Displays/Display2/ImageRight/ImageAttr/Scroll View/Viewport/Content");
        int nChildCount = trnfRewardParent.childCount;
        if (nChildCount == 0)
        {
            // One Today'sActivityPoint row per DailyActiveRewardList entry, named
            // ActivitiesReward0, ActivitiesReward1 and so on.
            for (int i = 0; i < Config.instance.DailyActiveRewardList.Count; i++)
            {
                GameObject prefLevelObj = Config.instance.LoadBundleAsset<GameObject>("gui_reward", "Today'sActivityPoint");
                Transform trnfItemPerfabTemp = GameObject.Instantiate(prefLevelObj.transform);
                RectTransform trnfRectItemPerfab = trnfItemPerfabTemp.GetComponent<RectTransform>();
                trnfItemPerfabTemp.name = "ActivitiesReward" + i;
                trnfItemPerfabTemp.SetParent(trnfRewardParent);
                trnfRectItemPerfab.anchoredPosition3D = Vector3.zero;
                trnfRectItemPerfab.localScale = Vector3.one;
                // Every item of the entry is walked, but all of them bind to the same item0 button
                // of the row.
                for (int n = 0; n < Config.instance.DailyActiveRewardList[i].DailyActiveRewardItemList.Count; n++)
                {
                    DailyActiveRewardItem dailyActiveRewardItem = Config.instance.DailyActiveRewardList[i].DailyActiveRewardItemList[n];
                    HeroItem heroItem = SetHeroItem(dailyActiveRewardItem.ItemId, true);
                    // Clearing before each pair of listeners means only the last pass survives:
                    // with items A, B and C, a click plays the sound and shows C.
                    trnfItemPerfabTemp.Find("item0").GetComponent<Button>().onClick.RemoveAllListeners();
                    trnfItemPerfabTemp.Find("item0").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnPlaySound("BTN");
                    });
                    // heroItem and dailyActiveRewardItem are declared inside the loop body, so
                    // this closure keeps this pass's values rather than those of later passes.
                    trnfItemPerfabTemp.Find("item0").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        DisplayHeroItem(heroItem, dailyActiveRewardItem.Count, true);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Display3 레벨보상 생성
    /// </summary>
    void OnCreateDisplay3HeroLevelReward()
    {
        Transform trnfRewardParent = m_trnfBg.Find("Displays/Display3/ImageBackground/ImageItems/Scroll View/Viewport/Content");
        int nChildCount = trnfRewardParent.childCount;
        // Guarded like Display2: rows are built only when the scroll content has no children yet.
        if (trnfRewardParent.childCount == 0)
        {
            for (int i = 0; i < Config.instance.HeroLevelRewardList.Count; i++)
            {
                // One levelReward row per HeroLevelRewardList entry, named List0, List1 and so on.
                GameObject prefLevelObj = Config.instance.LoadBundleAsset<GameObject>("gui_reward", "levelReward");
                Transform trnfItemPerfabTemp = GameObject.Instantiate(prefLevelObj.transform);
                RectTransform trnfRectItemPerfab = trnfItemPerfabTemp.GetComponent<RectTransform>();
                trnfItemPerfabTemp.name = "List" + i;
                trnfItemPerfabTemp.SetParent(trnfRewardParent);
                trnfRectItemPerfab.anchoredPosition3D = Vector3.zero;
                trnfRectItemPerfab.localScale = new Vector3(1f, 1f, 1f);

                Text textGold = trnfItemPerfabTemp.Find("ImageGold/Text").GetComponent<Text>();
                int gold = Config.instance.HeroLevelRewardList[i].OwnGold;
                // The #,##0 format groups thousands and prints zero as 0, e.g. 1234567 becomes
                // 1,234,567.
                textGold.text = gold.ToString("#,##0");
                Text textMagicPowder = trnfItemPerfabTemp.Find("ImageMagicPowder/Text").GetComponent<Text>();
                int magic = Config.instance.HeroLevelRewardList[i].MagicPowder;
                textMagicPowder.text = magic.ToString("#,##0");

                // Item n of the entry fills prefab slot Items/item n, so the levelReward prefab
                // needs at least as many item slots as the longest item list. Slots beyond the
                // list keep their prefab state.
                for (int n = 0; n < Config.instance.HeroLevelRewardList[i].HeroLevelRewardItemList.Count; n++)
                {
                    HeroLevelRewardItem heroLevelRewardItem = Config.instance.HeroLevelRewardList[i].HeroLevelRewardItemList[n];
                    HeroItem heroItem = SetHeroItem(heroLevelRewardItem.ItemId, true);
                    trnfItemPerfabTemp.Find("Items/item" + n + "/ImageEquipment").gameObject.SetActive(true);
                    trnfItemPerfabTemp.Find("Items/item" + n + "/ImageBelong").gameObject.SetActive(true);
                    trnfItemPerfabTemp.Find("Items/item" + n + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.HeroLevelRewardList[i].HeroLevelRewardItemList[n].ItemId);
                    // The frame is picked by the item's grade from ItemList, padded to two digits,
                    // so grade 3 loads grd_03. The ItemId must be present in ItemList for Grade to
                    // be read.
                    trnfItemPerfabTemp.Find("Items/item" + n + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(item => item.ItemId == Config.instance.HeroLevelRewardList[i].HeroLevelRewardItemList[n].ItemId).Grade.ToString("D2"));
                    // Listeners are cleared first so the slot ends with exactly the sound and
                    // detail handlers added here.
                    trnfItemPerfabTemp.Find("Items/item" + n).GetComponent<Button>().onClick.RemoveAllListeners();
                    trnfItemPerfabTemp.Find("Items/item" + n).GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnPlaySound("BTN");
                    });
                    trnfItemPerfabTemp.Find("Items/item" + n).GetComponent<Button>().onClick.AddListener(() =>
                    {
                        DisplayHeroItem(heroItem, heroLevelRewardItem.Count, true);
                    });
                    // The count label is shown only for positive counts. For zero or less it keeps
                    // whatever state the prefab gave it.
                    if (Config.instance.HeroLevelRewardList[i].HeroLevelRewardItemList[n].Count > 0)
                    {
                        trnfItemPerfabTemp.Find("Items/item" + n + "/TextCount").gameObject.SetActive(true);
                        trnfItemPerfabTemp.Find("Items/item" + n + "/TextCount").GetComponent<Text>().text = Config.instance.HeroLevelRewardList[i].HeroLevelRewardItemList[n].Count.ToString();
                    }
                }

                // Button and status captions come from the Dic localization table by key.
                trnfItemPerfabTemp.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_022"];
                trnfItemPerfabTemp.Find("ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_036"];
                // The needed-level caption formats the Dic template with this entry's HeroLevel.
                trnfItemPerfabTemp.Find("ButtonGetItem/ImageNeededLv/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_037"], Config.instance.HeroLevelRewardList[i].HeroLevel);
            }
        }
    }

    /// <summary>
    /// Display4 연속 로그인 보상 생성
    /// </summary>
    void OnCreateDisplay4ContinuationLoginReward()
    {
        // The title shows the character's ConLoginCount through the Dic template.
        m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageBackground/ImageTitle/TextDay").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_038"], m_character.ConLoginCount);
        // A fresh array holding one icon container per day, days 1 to 7.
        m_trnfCntLogin = new Transform[7];

        for (int n = 0; n < 7; n++)
        {
            int nRewardOk = 0;
            // nRewardOk is both a flag and an icon count. 1 means the day (n + 1) has a received
            // entry, and a single icon is shown. 10 means nothing was received yet, and ten icons
            // are laid out.
            if (Config.instance.ContinuationLoginRewardItemList.FindAll(a => a.LoginCount == n + 1 && a.ReceivedRewardNo > 0).Count > 0)
            {
                nRewardOk = 1;
            }
            else
            {
                nRewardOk = 10;
            }

            // Icons go under Item n/ImageMask/ImageItems for the day's slot.
            m_trnfCntLogin[n] = m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + n + "/ImageMask/ImageItems");
            if (nRewardOk == 1)
            {
                // Takes the first received entry for the day; the check above guarantees one
                // exists.
                ContinuationLoginRewardItem continuationLoginRewardItem = Config.instance.ContinuationLoginRewardItemList.Find(a => a.LoginCount == n + 1 && a.ReceivedRewardNo > 0);
                HeroItem heroItem = SetHeroItem(continuationLoginRewardItem.ItemId, true);
                Transform trnfInvenItemPerfab = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem").transform);
                trnfInvenItemPerfab.SetParent(m_trnfCntLogin[n]);
                // The single received icon is named item0, matching the first icon name of the
                // unreceived layout.
                trnfInvenItemPerfab.name = "item0";
                RectTransform rectInvenItemPerfab = trnfInvenItemPerfab.GetComponent<RectTransform>();
                rectInvenItemPerfab.anchoredPosition3D = Vector3.zero;
                rectInvenItemPerfab.localScale = Vector3.one;
                trnfInvenItemPerfab.Find("ImageEquipment").gameObject.SetActive(true);
                trnfInvenItemPerfab.Find("ImageBelong").gameObject.SetActive(true);
                trnfInvenItemPerfab.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + continuationLoginRewardItem.ItemId);
                trnfInvenItemPerfab.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == continuationLoginRewardItem.ItemId).Grade.ToString("D2"));
                trnfInvenItemPerfab.GetComponent<Button>().onClick.RemoveAllListeners();
                trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnPlaySound("BTN");
                });
                trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // continuationLoginRewardItem and heroItem are declared in this branch's
                    // scope, so the click shows this day's received item and count.
                    DisplayHeroItem(heroItem, continuationLoginRewardItem.Count, true);
                });
                if (continuationLoginRewardItem.Count > 0)
                {
                    trnfInvenItemPerfab.Find("TextCount").gameObject.SetActive(true);
                    trnfInvenItemPerfab.Find("TextCount").GetComponent<Text>().text = continuationLoginRewardItem.Count.ToString();
                }
            }
            else
            {
                // nItemNum walks the day's entries round-robin so the ten icons cycle through
                // them.
                int nItemNum = 0;
                List<ContinuationLoginRewardItem> continuationLoginRewardItem = new List<ContinuationLoginRewardItem>();
                // This keeps every entry for the day regardless of received state. It must hold at
                // least one entry, since index 0 is read without a check.
                continuationLoginRewardItem = Config.instance.ContinuationLoginRewardItemList.FindAll(a => a.LoginCount == n + 1);
                for (int s = 0; s < nRewardOk; s++)
                {
                    Transform trnfInvenItemPerfab = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem").transform);
                    trnfInvenItemPerfab.SetParent(m_trnfCntLogin[n]);
                    trnfInvenItemPerfab.name = "item" + s;
                    RectTransform rectInvenItemPerfab = trnfInvenItemPerfab.GetComponent<RectTransform>();
                    rectInvenItemPerfab.anchoredPosition3D = Vector3.zero;
                    rectInvenItemPerfab.localScale = Vector3.one;
                    trnfInvenItemPerfab.Find("ImageEquipment").gameObject.SetActive(true);
                    trnfInvenItemPerfab.Find("ImageBelong").gameObject.SetActive(true);
                    trnfInvenItemPerfab.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + continuationLoginRewardItem[nItemNum].ItemId);
                    trnfInvenItemPerfab.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == continuationLoginRewardItem[nItemNum].ItemId).Grade.ToString("D2"));
                    // The count is copied to a local so the click closure shows the first icon's
                    // count, not whatever nItemNum points to later.
                    int nItemCount = continuationLoginRewardItem[nItemNum].Count;
                    // Only the first icon gets click handlers; the other nine keep the prefab's
                    // button listeners.
                    if (s == 0)
                    {
                        HeroItem heroItem = SetHeroItem(continuationLoginRewardItem[nItemNum].ItemId, true);
                        trnfInvenItemPerfab.GetComponent<Button>().onClick.RemoveAllListeners();
                        trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnPlaySound("BTN");
                        });
                        trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            DisplayHeroItem(heroItem, nItemCount, true);
                        });
                    }
                    // Positive counts show the TextCount label; other counts leave it as the
                    // prefab set it.
                    if (continuationLoginRewardItem[nItemNum].Count > 0)
                    {
                        trnfInvenItemPerfab.Find("TextCount").gameObject.SetActive(true);
                        trnfInvenItemPerfab.Find("TextCount").GetComponent<Text>().text = continuationLoginRewardItem[nItemNum].Count.ToString();
                    }

                    // Wraps to 0 after the last entry. With three entries the ten icons show
                    // entries 0,1,2,0,1,2,0,1,2,0; with one entry all ten repeat it.
                    if (nItemNum < continuationLoginRewardItem.Count - 1)
                    {
                        nItemNum++;
                    }
                    else
                    {
                        nItemNum = 0;
                    }
                }
            }
            // Day captions use n + 1, so the slots read day 1 through day 7.
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + n + "/TextDay").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_042"], n + 1);
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + n + "/TextPossible").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_041"];
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + n + "/ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_040"];
        }
        for (int i = 0; i < m_trnfCntLogin.Length; i++)
        {
            m_trnfCntLogin[i] = m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems");
        }
    }

    /// <summary>
    /// Display6 일일접속 보상 생성
    /// </summary>
    void OnCreateDisplay6DailyAccessReward()
    {
        // nLoginTime holds the last AccessTime seen; a value is recorded only when it differs from
        // its predecessor.
        int nLoginTime = 0;
        int nArrayCount = 0;

        // Duplicates are found only between neighbours, so the list must be grouped by AccessTime:
        // 10,10,30,30,60 records 10,30,60, while 10,30,10 records 10 twice. A leading AccessTime
        // of 0 equals the start value and is not recorded. m_arrayLoginTimes must have room for
        // every recorded value.
        for (int n = 0; n < Config.instance.DailyAccessRewardList.Count; n++)
        {
            // 플레이 타임 중복 검사
            if (nLoginTime != Config.instance.DailyAccessRewardList[n].AccessTime)
            {
                nLoginTime = Config.instance.DailyAccessRewardList[n].AccessTime;
                m_arrayLoginTimes[nArrayCount] = nLoginTime;
                nArrayCount++;
            }
        }

        // The four slots are labelled from the first four recorded times, so the table is expected
        // to hold at least four distinct access times.
        for (int n = 0; n < 4; n++)
        {
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + n + "/TextRewardTime").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_051"], m_arrayLoginTimes[n]);
        }

        // One icon container per access-time slot, kept for later use.
        m_trnfDailyLogin = new Transform[4];

        for (int n = 0; n < 4; n++)
        {
            int nRewardOk = 0;
            // Same scheme as Display4, keyed by access time instead of login day: 1 icon when a
            // received entry exists for the time, otherwise 10 cycling icons.
            if (Config.instance.DailyAccessRewardList.FindAll(a => a.AccessTime == m_arrayLoginTimes[n] && a.ReceivedRewardNo > 0).Count > 0)
            {
                nRewardOk = 1;
            }
            else
            {
                nRewardOk = 10;
            }

            m_trnfDailyLogin[n] = m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + n + "/ImageMask/ImageItems");
            if (nRewardOk == 1)
            {
                // The first received entry for this access time; the check above guarantees it
                // exists.
                DailyAccessReward dailyAccessRewardItem = Config.instance.DailyAccessRewardList.Find(a => a.AccessTime == m_arrayLoginTimes[n] && a.ReceivedRewardNo > 0);
                HeroItem heroItem = SetHeroItem(dailyAccessRewardItem.ItemId, true);
                Transform trnfInvenItemPerfab = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem").transform);
                trnfInvenItemPerfab.SetParent(m_trnfDailyLogin[n]);
                trnfInvenItemPerfab.name = "item0";
                RectTransform rectInvenItemPerfab = trnfInvenItemPerfab.GetComponent<RectTransform>();
                rectInvenItemPerfab.anchoredPosition3D = Vector3.zero;
                rectInvenItemPerfab.localScale = Vector3.one;
                trnfInvenItemPerfab.GetComponent<Button>().onClick.RemoveAllListeners();
                trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnPlaySound("BTN");
                });
                trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                {
                    DisplayHeroItem(heroItem, dailyAccessRewardItem.Count, true);
                });
                trnfInvenItemPerfab.Find("ImageEquipment").gameObject.SetActive(true);
                trnfInvenItemPerfab.Find("ImageBelong").gameObject.SetActive(true);
                trnfInvenItemPerfab.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + dailyAccessRewardItem.ItemId);
                trnfInvenItemPerfab.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == dailyAccessRewardItem.ItemId).Grade.ToString("D2"));
                if (dailyAccessRewardItem.Count > 0)
                {
                    trnfInvenItemPerfab.Find("TextCount").gameObject.SetActive(true);
                    trnfInvenItemPerfab.Find("TextCount").GetComponent<Text>().text = dailyAccessRewardItem.Count.ToString();
                }
                // A received slot hides its locked overlay and time gauge and shows the completed
                // mark. The unreceived branch leaves these three objects untouched.
                m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + n + "/ImageNoInteractable").gameObject.SetActive(false);
                m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + n + "/ImageTimeGauge").gameObject.SetActive(false);
                m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + n + "/ImageRewardOk").gameObject.SetActive(true);
            }
            else
            {
                int nItemNum = 0;
                List<DailyAccessReward> dailyAccessRewardItem = new List<DailyAccessReward>();
                // This collects every entry for the time regardless of received state. It must
                // contain at least one entry, because index 0 is read unchecked.
                dailyAccessRewardItem = Config.instance.DailyAccessRewardList.FindAll(a => a.AccessTime == m_arrayLoginTimes[n]);
                // Unlike Display2 and Display3 there is no child-count check, so each call
                // instantiates new icons beneath whatever the slot already holds.
                for (int k = 0; k < nRewardOk; k++)
                {
                    Transform trnfInvenItemPerfab = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem").transform);
                    trnfInvenItemPerfab.SetParent(m_trnfDailyLogin[n]);
                    trnfInvenItemPerfab.name = "item" + k;
                    RectTransform rectInvenItemPerfab = trnfInvenItemPerfab.GetComponent<RectTransform>();
                    rectInvenItemPerfab.anchoredPosition3D = Vector3.zero;
                    rectInvenItemPerfab.localScale = Vector3.one;
                    // Copied before the closure so the first icon's click shows its own count.
                    int nItemCount = dailyAccessRewardItem[nItemNum].Count;
                    // Only the first icon is clickable through these handlers; the rest keep the
                    // prefab's listeners.
                    if (k == 0)
                    {
                        HeroItem heroItem = SetHeroItem(dailyAccessRewardItem[nItemNum].ItemId, true);
                        trnfInvenItemPerfab.GetComponent<Button>().onClick.RemoveAllListeners();
                        trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnPlaySound("BTN");
                        });
                        trnfInvenItemPerfab.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            DisplayHeroItem(heroItem, nItemCount, true);
                        });
                    }
                    trnfInvenItemPerfab.Find("ImageEquipment").gameObject.SetActive(true);
                    trnfInvenItemPerfab.Find("ImageBelong").gameObject.SetActive(true);
                    trnfInvenItemPerfab.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + dailyAccessRewardItem[nItemNum].ItemId);
                    trnfInvenItemPerfab.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == dailyAccessRewardItem[nItemNum].ItemId).Grade.ToString("D2"));
                    if (dailyAccessRewardItem[nItemNum].Count > 0)
                    {
                        trnfInvenItemPerfab.Find("TextCount").gameObject.SetActive(true);
                        trnfInvenItemPerfab.Find("TextCount").GetComponent<Text>().text = dailyAccessRewardItem[nItemNum].Count.ToString();
                    }

                    // Wraps round-robin: with two entries for a time, the ten icons alternate
                    // 0,1,0,1 and so on.
                    if (nItemNum < dailyAccessRewardItem.Count - 1)
                    {
                        nItemNum++;
                    }
                    else
                    {
                        nItemNum = 0;
                    }
                }
            }
            // This runs once per slot, but each pass clears the button first, so it ends with one
            // sound handler and one claim handler.
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() =>
            {
                OnPlaySound("BTN");
            });
            m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward").GetComponent<Button>().onClick.AddListener(() =>
            {
                // m_nLoginTimeMin is read through this at click time, not when the handler is
                // bound. The 9 is passed unchanged to OnGetRewardItems.
                OnGetRewardItems(9, m_nLoginTimeMin);
            });
        }
    }

    #region menu
    /// <summary>
    /// 팝업 초기 설정
    /// </summary>    
    public void InitDisplay0()
    {
        // Notice marks are refreshed before the Display0 check, so they update even when this
        // popup has no Display0.
        UpdateToggleNoticeMark();

        // Without Display0 there are no diamond labels or top toggles to set up.
        if (m_trnfBg.Find("Displays/Display0") == null)
        {
            return;
        }
        // Dia 업데이트
        Text textDia;
        int nDummy;
        // Toggle2 shows the character's total purchased diamonds, with thousands grouped.
        textDia = m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle2/ImageDia/Text").GetComponent<Text>();
        nDummy = Config.instance.SelectedPlayCharacter.TotalPurchasedDia;
        textDia.text = nDummy.ToString("#,##0");

        // Toggle3 shows the total consumed diamonds, in the same format.
        textDia = m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle3/ImageDia/Text").GetComponent<Text>();
        nDummy = Config.instance.SelectedPlayCharacter.TotalConsumedDia;
        textDia.text = nDummy.ToString("#,##0");
        // Toggle0 to Toggle3 each get a single handler. Clearing first keeps repeated InitDisplay0
        // calls from stacking handlers.
        for (int i = 0; i < 4; ++i)
        {
            var toggle = m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle" + i.ToString()).GetComponent<Toggle>();
            toggle.onValueChanged.RemoveAllListeners();
            // toggle is declared inside the loop, so each closure forwards its own Toggle. The
            // bool value is not passed on, only the Toggle itself.
            toggle.onValueChanged.AddListener(value =>
            {
                OnValueChangedTopMenu(toggle);
            });
        }

    }
    #endregion
}

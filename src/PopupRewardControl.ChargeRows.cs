using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupRewardControl : MonoBehaviour
{
    /// <summary>
    /// 바텀바 1의 List를 생성하는 함수
    /// </summary>
    private void OnCreateDisplay0BottomItems(int nBottomNum)
    {
        // 바텀바1의 항아리 Transform을 얻는다.
        Transform trnfScrollViewContent = m_trnfBg.Find("Displays/Display0/ImageBottom" + nBottomNum + "/ImageItems/Scroll View/Viewport/Content");

        switch (nBottomNum)
        {
            case 0:
                Transform trnfBottom0 = m_trnfBg.Find("Displays/Display0/ImageBottom0");

                // 배너 텍스트를 설정한다.
                trnfBottom0.Find("ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_084"] + "\n" + Config.instance.Dic["A20_TXT_085"];

                // 모든 연속 충전 보상 엔트리 만큼 List를 생성한다.
                for (Int32 i = 0; i < Config.instance.ContinuationChargeEntryList.Count; i++)
                {
                    // An empty entry list creates no rows and leaves the content empty. Each row's
                    // index i is also the index later passed to OnGetRewardItems, so row order
                    // must match list order.
                    ContinuationChargeEntry entry = Config.instance.ContinuationChargeEntryList[i];

                    // List를 생성하여 컨텐트에 붙여준다.
                    Transform trnfBottom0Item = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "Bottom0ItemList").transform);
                    // SetParent keeps the world position by default, so the local values are reset
                    // next. Otherwise the row could land offset or scaled under the scroll
                    // content.
                    trnfBottom0Item.SetParent(trnfScrollViewContent);

                    // 생성 한 List의 이름과 기본 값을 설정한다.
                    trnfBottom0Item.name = "List" + i;
                    RectTransform rtrnfBottom0Item = trnfBottom0Item.GetComponent<RectTransform>();
                    // The anchored position is zeroed so that any layout component on the content
                    // can place the row, and a scale other than one from the canvas is cancelled
                    // out.
                    rtrnfBottom0Item.anchoredPosition3D = Vector3.zero;
                    rtrnfBottom0Item.localScale = Vector3.one;

                    // 생성 한 List의 텍스트 컴포넌트들에게 텍스트를 입력한다.
                    trnfBottom0Item.Find("ButtonCharge/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_015"];
                    // Every row gets the same button and completion captions from the localized
                    // dictionary. A missing key throws here, before any reward is drawn.
                    trnfBottom0Item.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_014"];
                    trnfBottom0Item.Find("ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_009"];
                    // DayCount fills the {0} slot of the localized format, so that entry must hold
                    // a placeholder for the day number.
                    trnfBottom0Item.Find("Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_086"], entry.DayCount);

                    // 보상은 5개 까지 주어질 수 있으므로 5번 반복한다.
                    for (Int32 j = 0; j < 5; j++)
                    {
                        // 보상 리스트의 개수보다 j 값이 작으면
                        if (j < entry.ContinuationChargeEntryRewardList.Count)
                        {
                            // 보상 리스트를 얻는다.
                            ContinuationChargeEntryReward reward = entry.ContinuationChargeEntryRewardList[j];

                            // 비활성화 되어있는 item을 활성화 시킨다.
                            trnfBottom0Item.Find("item" + j).gameObject.SetActive(true);
                            // The prefab holds exactly five slots, item0 to item4. Rewards past
                            // the fifth are never shown, and slots past the reward count are
                            // hidden.
                            trnfBottom0Item.Find("item" + j + "/ImageEquipment").gameObject.SetActive(true);

                            // 보상 이미지를 설정한다.
                            trnfBottom0Item.Find("item" + j + "/ImageEquipment").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + reward.ItemId.ToString("0000"));

                            // 보상 테두리 이미지를 설정한다.
                            trnfBottom0Item.Find("item" + j + "/ImageFrame").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == reward.ItemId).Grade.ToString("D2"));

                            // 보상 수량 텍스트를 설정한다.
                            trnfBottom0Item.Find("item" + j + "/TextCount").GetComponent<Text>().text = reward.Count.ToString();

                            // 버튼을 클릭하면 보상에 대한 정보 창을 띄우도록 한다.
                            trnfBottom0Item.Find("item" + j).GetComponent<Button>().onClick.RemoveAllListeners();
                            // reward is declared inside the loop body, so each closure captures
                            // its own reward and opens the right item's details.
                            trnfBottom0Item.Find("item" + j).GetComponent<Button>().onClick.AddListener(() => CreateInfoPopup(reward.ItemId));
                        }
                        // 보상 리스트의 개수보다 j 값이 크면
                        else
                        {
                            // 비활성화한다.
                            trnfBottom0Item.Find("item" + j).gameObject.SetActive(false);
                        }
                    }

                    // 일단 세 가지 버튼과 이미지는 모두 비활성화 한다.
                    trnfBottom0Item.Find("ButtonGetItem").gameObject.SetActive(false);
                    // All three outcomes are hidden first, whatever state the prefab was saved in.
                    // Each branch below then only turns on what it needs.
                    trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(false);
                    trnfBottom0Item.Find("ImageComplete").gameObject.SetActive(false);

                    // 그 후, 조건식에 의해 알맞은 버튼을 출력하도록 한다.
                    // 마지막 충전 시점이 널이 아닌 경우
                    if (Config.instance.SelectedPlayCharacter.LastChargeTime != null)
                    {
                        // 마지막 충전 시점의 날짜와 현재 날짜가 같고
                        if (Config.instance.SelectedPlayCharacter.LastChargeTime.Value.Date == Config.instance.GameConfig.GetCurrentServerTime().Date)
                        {
                            // 캐릭터의 연속 충전 일 수가 해당 DayCount 이상이면
                            if (Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount >= entry.DayCount)
                            {
                                // 보상을 받았으면
                                if (entry.IsRewarded == true)
                                {
                                    // A claimed row shows only the completed mark, and no click
                                    // handler is attached.
                                    trnfBottom0Item.Find("ButtonGetItem").gameObject.SetActive(false);
                                    trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(false);
                                    trnfBottom0Item.Find("ImageComplete").gameObject.SetActive(true);
                                }
                                // 보상을 받지 않았으면
                                else
                                {
                                    // The loop index is copied into a local declared inside the
                                    // loop body. Under the C# compiler used with .NET 3.5, a
                                    // lambda that captured i directly would share the single loop
                                    // variable and see its final value, the list count, at click
                                    // time.
                                    int rewardItemNum = i;
                                    trnfBottom0Item.Find("ButtonGetItem").gameObject.SetActive(true);
                                    trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(false);

                                    // RemoveAllListeners drops only listeners added from script.
                                    // Persistent listeners set on the prefab still fire. The sound
                                    // listener is added first, so it plays before the claim runs.
                                    trnfBottom0Item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                                    trnfBottom0Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                                    // The first argument 0 names the consecutive-charge list, and
                                    // rewardItemNum indexes into it. Cases 1 to 3 pass their own
                                    // numbers the same way.
                                    trnfBottom0Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(0, rewardItemNum));
                                }
                            }
                            // 캐릭터의 연속 충전 일 수가 해당 DayCount 이상이 아니면
                            else
                            {
                                // 보상을 받는 버튼을 비활성화 시킨다.
                                trnfBottom0Item.Find("ButtonGetItem").gameObject.SetActive(false);

                                // 아직 충전 하기 버튼을 보여준다.
                                trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(true);

                                // 충전 버튼을 클릭하면 충전 페이지로 넘어가도록 한다.
                                trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                                // The sound and the charge page are two listeners and run in the
                                // order added.
                                trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                                trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(DisplayChargeDia);

                                // 충전 버튼 비활성화한다.
                                trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().interactable = false;
                                // This uses the row index i, not DayCount. With a streak of 2 and
                                // 7 entries, min(2, 6) = 2, so rows with index 2 and up show the
                                // disabled button. The -1 keeps the last row visible once the
                                // streak reaches the list size.
                                trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(i >= Mathf.Min(Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount, Config.instance.ContinuationChargeEntryList.Count - 1));
                            }
                        }
                        // 마지막 충전 시점의 날짜와 현재 날짜가 같지 않으면
                        else
                        {
                            // 보상을 받는 버튼을 비활성화 시킨다.
                            trnfBottom0Item.Find("ButtonGetItem").gameObject.SetActive(false);

                            // 아직 충전 하기 버튼을 보여준다.
                            trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(true);

                            // 충전 버튼을 클릭하면 충전 페이지로 넘어가도록 한다.
                            trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                            trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                            // The same two listeners are added in every not-yet-earned branch, so
                            // an interactable charge button always plays the sound and then opens
                            // the charge page.
                            trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(DisplayChargeDia);

                            // 다음 충전 일차의 충전 버튼만 활성화한다.
                            trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().interactable = (entry.DayCount == Mathf.Min(Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount + 1, Config.instance.ContinuationChargeEntryList.Count));
                            // Rows from the current streak day upward keep a visible button. With
                            // a streak of 2, days 2 to 7 show it, and only day 3 is interactable.
                            // This assumes DayCount values run 1 to Count.
                            trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(entry.DayCount >= Mathf.Min(Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount, Config.instance.ContinuationChargeEntryList.Count));
                        }
                    }
                    // 마지막 충전 시점이 널인 경우
                    else
                    {
                        // 보상을 받는 버튼을 비활성화 시킨다.
                        trnfBottom0Item.Find("ButtonGetItem").gameObject.SetActive(false);

                        // 아직 충전 하기 버튼을 보여준다.
                        trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(true);

                        // 충전 버튼을 클릭하면 충전 페이지로 넘어가도록 한다.
                        trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                        trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                        trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(DisplayChargeDia);

                        // 다음 충전 일차의 충전 버튼만 활성화한다.
                        trnfBottom0Item.Find("ButtonCharge").GetComponent<Button>().interactable = (entry.DayCount == Mathf.Min(Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount + 1, Config.instance.ContinuationChargeEntryList.Count));
                        // With a streak of 0, every row has DayCount >= 0, so every row shows the
                        // charge button, and all but day 1 are disabled.
                        trnfBottom0Item.Find("ButtonCharge").gameObject.SetActive(entry.DayCount >= Mathf.Min(Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount, Config.instance.ContinuationChargeEntryList.Count));
                    }
                }
                break;
            case 1:
                // 배너 텍스트를 설정한다.
                m_trnfBg.Find("Displays/Display0/ImageBottom" + nBottomNum + "/ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_010"] + "\n" + Config.instance.Dic["A20_TXT_011"];

                // 모든 일일 충전 보상 엔트리 만큼 List를 생성한다.
                for (Int32 i = 0; i < Config.instance.DailyChargeEntryList.Count; i++)
                {
                    DailyChargeEntry entry = Config.instance.DailyChargeEntryList[i];

                    // List를 생성하여 컨텐트에 붙여준다.
                    Transform trnfBottom1Item = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "BottomItemList").transform);
                    trnfBottom1Item.SetParent(trnfScrollViewContent);

                    // 생성 한 List의 이름과 기본 값을 설정한다.
                    trnfBottom1Item.name = "List" + i;
                    RectTransform rtrnfBottom1Item = trnfBottom1Item.GetComponent<RectTransform>();
                    rtrnfBottom1Item.anchoredPosition3D = Vector3.zero;
                    rtrnfBottom1Item.localScale = Vector3.one;

                    // 생성 한 List의 텍스트 컴포넌트들에게 텍스트를 입력한다.
                    trnfBottom1Item.Find("ButtonCharge/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_015"];
                    trnfBottom1Item.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_014"];
                    trnfBottom1Item.Find("ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_009"];
                    // The required diamond amount fills the {0} slot of the localized format.
                    trnfBottom1Item.Find("ButtonCharge/ImageNeededDia/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_012"], entry.ChargeDia);

                    // 보상은 5개 까지 주어질 수 있으므로 5번 반복한다.
                    for (Int32 j = 0; j < 5; j++)
                    {
                        // 보상 리스트의 개수보다 j 값이 작으면
                        if (j < entry.DailyChargeEntryRewardList.Count)
                        {
                            // 보상 리스트를 얻는다.
                            DailyChargeEntryReward reward = entry.DailyChargeEntryRewardList[j];

                            // 비활성화 되어있는 item을 활성화 시킨다.
                            trnfBottom1Item.Find("item" + j).gameObject.SetActive(true);
                            trnfBottom1Item.Find("item" + j + "/ImageEquipment").gameObject.SetActive(true);

                            // 보상 이미지를 설정한다.
                            trnfBottom1Item.Find("item" + j + "/ImageEquipment").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + reward.ItemId.ToString("0000"));

                            // 보상 테두리 이미지를 설정한다.
                            trnfBottom1Item.Find("item" + j + "/ImageFrame").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == reward.ItemId).Grade.ToString("D2"));

                            // 보상 수량 텍스트를 설정한다.
                            trnfBottom1Item.Find("item" + j + "/TextCount").GetComponent<Text>().text = reward.Count.ToString();

                            // 버튼을 클릭하면 보상에 대한 정보 창을 띄우도록 한다.
                            trnfBottom1Item.Find("item" + j).GetComponent<Button>().onClick.RemoveAllListeners();
                            trnfBottom1Item.Find("item" + j).GetComponent<Button>().onClick.AddListener(() => CreateInfoPopup(reward.ItemId));
                        }
                        // 보상 리스트의 개수보다 j 값이 크면
                        else
                        {
                            // 비활성화한다.
                            trnfBottom1Item.Find("item" + j).gameObject.SetActive(false);
                        }
                    }

                    // 일일 충전 금액 조건을 충족했으면
                    if (Config.instance.SelectedPlayCharacter.DailyAccumulateChargeDia >= entry.ChargeDia)
                    {
                        // 보상을 이미 받았으면
                        if (entry.IsRewarded == true)
                        {
                            // 보상 받기 버튼만 비활성화 시킨다.
                            trnfBottom1Item.Find("ButtonGetItem").gameObject.SetActive(false);

                            // 충전 버튼의 그래픽을 비활성화 하고 터치가 안되도록 한다.
                            trnfBottom1Item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                            // The charge button object stays active and only its graphic and
                            // caption are hidden. Its ImageNeededDia child therefore still shows
                            // the required amount. With its Image disabled, the button no longer
                            // receives raycasts.
                            trnfBottom1Item.Find("ButtonCharge/Text").gameObject.SetActive(false);
                            trnfBottom1Item.Find("ImageComplete").gameObject.SetActive(true);
                        }
                        // 보상을 아직 받지 않았으면
                        else
                        {
                            // 일단 변수에 인덱스의 값을 저장해둔다(int값은 값 복사기 때문에 가능하다).
                            int rewardItemNum = i;

                            // 보상 받기 버튼을 활성화 시킨다.
                            trnfBottom1Item.Find("ButtonGetItem").gameObject.SetActive(true);

                            // 보상 받기 버튼을 클릭하면 보상을 받도록 한다.
                            trnfBottom1Item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                            // This hides the charge button the same way as in the claimed branch,
                            // and for the same reason. The completed mark stays off because the
                            // reward is still unclaimed.
                            trnfBottom1Item.Find("ButtonCharge/Text").gameObject.SetActive(false);
                            trnfBottom1Item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                            trnfBottom1Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                            trnfBottom1Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(1, rewardItemNum));
                        }
                    }
                    // 일일 충전 금액 조건을 충족하지 못했으면
                    else
                    {
                        // 보상 받기 버튼만 비활성화 시킨다.
                        trnfBottom1Item.Find("ButtonGetItem").gameObject.SetActive(false);

                        // 충전 버튼을 클릭하면 충전 페이지로 넘어가도록 한다.
                        trnfBottom1Item.Find("ButtonCharge").GetComponent<Image>().enabled = true;
                        trnfBottom1Item.Find("ButtonCharge/Text").gameObject.SetActive(true);
                        trnfBottom1Item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                        trnfBottom1Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                        trnfBottom1Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(DisplayChargeDia);
                    }
                }
                break;
            case 2:
                // 충전량 별 트정 보상 배너 텍스트를 설정한다.
                m_trnfBg.Find("Displays/Display0/ImageBottom" + nBottomNum + "/ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_014"] + "\n" + Config.instance.Dic["A20_TXT_015"];

                // 모든 누적 충전 보상 엔트리 만큼 List를 생성한다.
                for (Int32 i = 0; i < Config.instance.AccumulateChargeEntryList.Count; i++)
                {
                    AccumulateChargeEntry entry = Config.instance.AccumulateChargeEntryList[i];

                    // List를 생성하여 컨텐트에 붙여준다.
                    Transform trnfBottom2Item = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "BottomItemList").transform);
                    trnfBottom2Item.SetParent(trnfScrollViewContent);

                    // 생성 한 List의 이름과 기본 값을 설정한다.
                    trnfBottom2Item.name = "List" + i;
                    RectTransform rtrnfBottom2Item = trnfBottom2Item.GetComponent<RectTransform>();
                    rtrnfBottom2Item.anchoredPosition3D = Vector3.zero;
                    rtrnfBottom2Item.localScale = Vector3.one;

                    // 생성 한 List의 텍스트 컴포넌트들에게 텍스트를 입력한다.
                    trnfBottom2Item.Find("ButtonCharge/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_015"];
                    trnfBottom2Item.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_014"];
                    trnfBottom2Item.Find("ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_009"];
                    // The localized key differs from the daily list, but the amount still fills
                    // the {0} slot.
                    trnfBottom2Item.Find("ButtonCharge/ImageNeededDia/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_016"], entry.ChargeDia);

                    // 보상은 5개 까지 주어질 수 있으므로 5번 반복한다.
                    for (Int32 j = 0; j < 5; j++)
                    {
                        // 보상 리스트의 개수보다 j 값이 작으면
                        if (j < entry.AccumulateChargeEntryRewardList.Count)
                        {
                            // 보상 리스트를 얻는다.
                            AccumulateChargeEntryReward reward = entry.AccumulateChargeEntryRewardList[j];

                            // 비활성화 되어있는 item을 활성화 시킨다.
                            trnfBottom2Item.Find("item" + j).gameObject.SetActive(true);
                            trnfBottom2Item.Find("item" + j + "/ImageEquipment").gameObject.SetActive(true);

                            // 보상 이미지를 설정한다.
                            trnfBottom2Item.Find("item" + j + "/ImageEquipment").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + reward.ItemId.ToString("0000"));

                            // 보상 테두리 이미지를 설정한다.
                            trnfBottom2Item.Find("item" + j + "/ImageFrame").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == reward.ItemId).Grade.ToString("D2"));

                            // 보상 수량 텍스트를 설정한다.
                            trnfBottom2Item.Find("item" + j + "/TextCount").GetComponent<Text>().text = reward.Count.ToString();

                            // 버튼을 클릭하면 보상에 대한 정보 창을 띄우도록 한다.
                            trnfBottom2Item.Find("item" + j).GetComponent<Button>().onClick.RemoveAllListeners();
                            trnfBottom2Item.Find("item" + j).GetComponent<Button>().onClick.AddListener(() => CreateInfoPopup(reward.ItemId));
                        }
                        // 보상 리스트의 개수보다 j 값이 크면
                        else
                        {
                            // 비활성화한다.
                            trnfBottom2Item.Find("item" + j).gameObject.SetActive(false);
                        }
                    }

                    // 누적 충전 금액 조건을 충족했으면
                    if (Config.instance.SelectedPlayCharacter.TotalPurchasedDia >= entry.ChargeDia)
                    {
                        // 보상을 이미 받았으면
                        if (entry.IsRewarded == true)
                        {
                            // 보상 받기 버튼만 비활성화 시킨다.
                            trnfBottom2Item.Find("ButtonGetItem").gameObject.SetActive(false);

                            // 충전 버튼의 그래픽을 비활성화 하고 터치가 안되도록 한다.
                            trnfBottom2Item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                            trnfBottom2Item.Find("ButtonCharge/Text").gameObject.SetActive(false);
                            trnfBottom2Item.Find("ImageComplete").gameObject.SetActive(true);
                        }
                        // 보상을 아직 받지 않았으면
                        else
                        {
                            // 보상 받기 버튼을 활성화 시킨다.
                            trnfBottom2Item.Find("ButtonGetItem").gameObject.SetActive(true);

                            // 보상 받기 버튼을 클릭하면 보상을 받도록 한다.
                            trnfBottom2Item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                            trnfBottom2Item.Find("ButtonCharge/Text").gameObject.SetActive(false);

                            // 일단 변수에 인덱스의 값을 저장해둔다(int값은 값 복사기 때문에 가능하다).
                            int rewardItemNum = i;

                            trnfBottom2Item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                            trnfBottom2Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                            trnfBottom2Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(2, rewardItemNum));
                        }
                    }
                    // 누적 충전 금액 조건을 충족하지 못했으면
                    else
                    {
                        // 보상 받기 버튼만 비활성화 시킨다.
                        trnfBottom2Item.Find("ButtonGetItem").gameObject.SetActive(false);

                        // 충전 버튼을 클릭하면 충전 페이지로 넘어가도록 한다.
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Image>().enabled = true;
                        trnfBottom2Item.Find("ButtonCharge/Text").gameObject.SetActive(true);
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(DisplayChargeDia);
                    }
                }
                break;
            case 3:
                // 소비량 별 트정 보상 배너 텍스트를 설정한다.
                m_trnfBg.Find("Displays/Display0/ImageBottom" + nBottomNum + "/ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_018"] + "\n" + Config.instance.Dic["A20_TXT_019"];

                // 모든 누적 소비 보상 엔트리 만큼 List를 생성한다.
                for (Int32 i = 0; i < Config.instance.AccumulateConsumeEntryList.Count; i++)
                {
                    AccumulateConsumeEntry entry = Config.instance.AccumulateConsumeEntryList[i];

                    // List를 생성하여 컨텐트에 붙여준다.
                    Transform trnfBottom2Item = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "BottomItemList").transform);
                    trnfBottom2Item.SetParent(trnfScrollViewContent);

                    // 생성 한 List의 이름과 기본 값을 설정한다.
                    trnfBottom2Item.name = "List" + i;
                    RectTransform rtrnfBottom2Item = trnfBottom2Item.GetComponent<RectTransform>();
                    rtrnfBottom2Item.anchoredPosition3D = Vector3.zero;
                    rtrnfBottom2Item.localScale = Vector3.one;

                    // 생성 한 List의 텍스트 컴포넌트들에게 텍스트를 입력한다.
                    trnfBottom2Item.Find("ButtonCharge/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_015"];
                    trnfBottom2Item.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_014"];
                    trnfBottom2Item.Find("ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_009"];
                    // ConsumeDia, not a charge amount, fills the {0} slot for this list.
                    trnfBottom2Item.Find("ButtonCharge/ImageNeededDia/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_020"], entry.ConsumeDia);

                    // 보상은 5개 까지 주어질 수 있으므로 5번 반복한다.
                    for (Int32 j = 0; j < 5; j++)
                    {
                        // 보상 리스트의 개수보다 j 값이 작으면
                        if (j < entry.AccumulateConsumeEntryRewardList.Count)
                        {
                            // 보상 리스트를 얻는다.
                            AccumulateConsumeEntryReward reward = entry.AccumulateConsumeEntryRewardList[j];

                            // 비활성화 되어있는 item을 활성화 시킨다.
                            trnfBottom2Item.Find("item" + j).gameObject.SetActive(true);
                            trnfBottom2Item.Find("item" + j + "/ImageEquipment").gameObject.SetActive(true);

                            // 보상 이미지를 설정한다.
                            trnfBottom2Item.Find("item" + j + "/ImageEquipment").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + reward.ItemId.ToString("0000"));

                            // 보상 테두리 이미지를 설정한다.
                            trnfBottom2Item.Find("item" + j + "/ImageFrame").GetComponent<Image>().sprite
                                = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == reward.ItemId).Grade.ToString("D2"));

                            // 보상 수량 텍스트를 설정한다.
                            trnfBottom2Item.Find("item" + j + "/TextCount").GetComponent<Text>().text = reward.Count.ToString();

                            // 버튼을 클릭하면 보상에 대한 정보 창을 띄우도록 한다.
                            trnfBottom2Item.Find("item" + j).GetComponent<Button>().onClick.RemoveAllListeners();
                            trnfBottom2Item.Find("item" + j).GetComponent<Button>().onClick.AddListener(() => CreateInfoPopup(reward.ItemId));
                        }
                        // 보상 리스트의 개수보다 j 값이 크면
                        else
                        {
                            // 비활성화한다.
                            trnfBottom2Item.Find("item" + j).gameObject.SetActive(false);
                        }
                    }

                    // 누적 소비 금액 조건을 충족했으면
                    if (Config.instance.SelectedPlayCharacter.TotalConsumedDia >= entry.ConsumeDia)
                    {
                        // 보상을 이미 받았으면
                        if (entry.IsRewarded == true)
                        {
                            // 보상 받기 버튼만 비활성화 시킨다.
                            trnfBottom2Item.Find("ButtonGetItem").gameObject.SetActive(false);

                            // 충전 버튼의 그래픽을 비활성화 하고 터치가 안되도록 한다.
                            trnfBottom2Item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                            trnfBottom2Item.Find("ButtonCharge/Text").gameObject.SetActive(false);
                            trnfBottom2Item.Find("ImageComplete").gameObject.SetActive(true);
                        }
                        // 보상을 아직 받지 않았으면
                        else
                        {
                            // 일단 변수에 인덱스의 값을 저장해둔다(int값은 값 복사기 때문에 가능하다).
                            int rewardItemNum = i;

                            // 보상 받기 버튼을 활성화 시킨다.
                            trnfBottom2Item.Find("ButtonGetItem").gameObject.SetActive(true);

                            // 보상 받기 버튼을 클릭하면 보상을 받도록 한다.
                            trnfBottom2Item.Find("ButtonCharge").GetComponent<Image>().enabled = false;
                            trnfBottom2Item.Find("ButtonCharge/Text").gameObject.SetActive(false);
                            trnfBottom2Item.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
                            trnfBottom2Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                            // The first argument 3 names the consumption list, and rewardItemNum
                            // indexes AccumulateConsumeEntryList.
                            trnfBottom2Item.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => OnGetRewardItems(3, rewardItemNum));
                        }
                    }
                    // 누적 소비 금액 조건을 충족하지 못했으면
                    else
                    {
                        // 보상 받기 버튼만 비활성화 시킨다.
                        trnfBottom2Item.Find("ButtonGetItem").gameObject.SetActive(false);

                        // 충전 버튼을 클릭하면 충전 페이지로 넘어가도록 한다.
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Image>().enabled = true;
                        trnfBottom2Item.Find("ButtonCharge/Text").gameObject.SetActive(true);
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
                        trnfBottom2Item.Find("ButtonCharge").GetComponent<Button>().onClick.AddListener(DisplayChargeDia);
                    }
                }
                break;
            default:
                // Any other bottom number builds nothing.
                break;
        }
    }
}

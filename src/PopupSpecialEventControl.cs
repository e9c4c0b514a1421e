/*
 * Runs a popup with a bar of eight toggles, each switching to one panel built from a bundle
 * prefab: first charge, three level-up reward tracks, a clear-count track, a lucky-bag exchange, a
 * paged package shop and a one-off starter product. Init must run first: it caches the popup's
 * nodes, preloads the panel prefabs, creates and orders the toggles, and turns on the first
 * visible one. The toggle listener sets _currentDisplayIndex and calls ChangeDisplay, which builds
 * a panel on its first visit and only refreshes its button states on later visits. Buttons never
 * contact a server; they raise public events, and the owner reports results back through the
 * Receive*, UpdatePackageProductList and UpdatePackageProductBuyCount methods. _selectedIndex acts
 * as a single in-flight lock between a reward click and its Receive* callback, and coroutines tick
 * countdown labels and watch two events for expiry.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The events are invoked directly with no null check, so the owner must subscribe to every event a
/// reachable button or timer can raise before that path runs.
/// </summary>
public class PopupSpecialEventControl : MonoBehaviour
{
    #region Delegate

    /// <summary>
    /// Shows a message with one button; the timers pass a callback that closes the expired panel
    /// when the button is pressed.
    /// </summary>
    public delegate void AlertDelegate(string message, string buttonText, UnityAction unityAction);
    public delegate void ClosePopupDelegate();
    /// <summary>
    /// Shows a message with two buttons and one action per button; SendRewardReceive passes null as
    /// the second action, so cancelling does nothing and leaves the request lock untouched.
    /// </summary>
    public delegate void ConfirmDelegate(string message, string buttonText1, string buttonText2, UnityAction unityAction1, UnityAction unityAction2);
    public delegate void OpenPopupDelegate(int type);
    /// <summary>
    /// Receives the id of the reward entry to claim; the first-charge button passes -1 because that
    /// reward is not chosen from a list of entries.
    /// </summary>
    public delegate void SendEventRewardReceiveDelegate(int entryID);
    public delegate void SendPackageProductListDelegate();
    /// <summary>
    /// The third argument separates purchase paths: 1 for the level-up banners and the starter
    /// product, 2 for the paged package shop.
    /// </summary>
    public delegate void SendPurchaseProductBeginDelegate(int productID, int nInAppProductId, int productType);

    #endregion

    #region Enum

    /// <summary>
    /// Chosen per row or per panel and applied by UpdateButton, which shows the matching button and
    /// hides the rest; Interactable shows the Receive button but disabled.
    /// </summary>
    private enum ButtonType
    {
        None,
        Deadline,
        Fail,
        Get,
        Interactable,
        Purchase,
        Rank,
        Receive
    }

    /// <summary>
    /// Mapped by GetTextColor to a rich-text color tag; pet names pick Magic, Rare or Unique from
    /// the pet's phase, and item level requirements use Warning or Normal.
    /// </summary>
    private enum ColorType
    {
        Normal,
        Magic,
        Rare,
        Unique,
        Warning
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// Raised by the expiry timers with a callback that moves the view off the expired panel.
    /// </summary>
    public event AlertDelegate AlertEvent;
    public event ClosePopupDelegate CloseSpecialEventPopup;
    public event ConfirmDelegate Confirm;
    public event OpenPopupDelegate OpenLuxuryMarketPopup;
    /// <summary>
    /// Each reward event is handed to SendRewardReceive as a delegate value; inside this class the
    /// event name reads the backing delegate, which lets SendRewardReceive compare it with
    /// SendLuckyBagEventRewardReceive to decide whether to ask for confirmation first.
    /// </summary>
    public event SendEventRewardReceiveDelegate SendLuckyBagEventRewardReceive;
    public event SendEventRewardReceiveDelegate SendDungeonKingEventRewardReceive;
    public event SendEventRewardReceiveDelegate SendLevelUpPackageEventRewardReceive;
    public event SendEventRewardReceiveDelegate SendLevelUpPackageEvent2RewardReceive;
    public event SendEventRewardReceiveDelegate SendLevelUpPackageEvent3RewardReceive;
    public event SendEventRewardReceiveDelegate SendFirstChargeEventRewardReceive;
    /// <summary>
    /// Raised by the level-up banner buttons, the starter button and the package buy button with
    /// the product's id and in-app id looked up at click time.
    /// </summary>
    public event SendPurchaseProductBeginDelegate SendPurchaseProductBegin;
    /// <summary>
    /// Raised when the package panel is built or refreshed, after the package arrows, and whenever
    /// a package toggle turns on; UpdatePackageProductList is the public method that takes a list
    /// back in.
    /// </summary>
    public event SendPackageProductListDelegate SendPackageProductList;

    #endregion

    #region Member Variable

    // 각각 하단바 이미지를 따로 변경해 줄 필요가 없도록 하기 위해 배경(표시 가능한 개체 수만큼 생성필요)에 따라 하단바 이미지도 변경되도록 함
    // 각 배경마다 하단바 이미지가 정해진 목록 외의 경우에는 기본값으로 표시
    private int _displayCount = 8;
    /// <summary>
    /// Filled by LoadResources in the same order as _displayNames; ChangeDisplay loads a slot again
    /// if its preload came back null.
    /// </summary>
    private GameObject[] _displayAssets;
    /// <summary>
    /// Position i is the panel for toggle "Toggle"+i and for _currentDisplayIndex i; positions 1, 5
    /// and 6 name the same prefab, so those three panels are separate instances of one prefab that
    /// differ only in what ChangeDisplay puts into them.
    /// </summary>
    private readonly string[] _displayNames =
    {
        "FirstPay_Display",
        "LevelUpPackage_Display",
        "DungeonMaster_Display",
        "NewYear_Display",
        "Package_Display",
        "LevelUpPackage_Display",
        "LevelUpPackage_Display",
        "Starter_PackageDisplay"
    };
    /// <summary>
    /// Re-asserted by OnToggleValueChanged while a reward request is pending, so the bar cannot
    /// move off the panel whose row is waiting for its result.
    /// </summary>
    private Toggle _beforeSelectedToggle; // 이전에 체크된 체크박스
    private Transform _popupBackground; // 스페셜 이벤트 팝업 보유중인 개체 전부 넣어둠. 스페셜 이벤트 UI에서 생성한 배경이미지는 하단바를 제외하고 전부 여기에 속해있음
    private Transform _popupItemInfo; // 아이템 정보
    private Transform _popupPetInfo; // 펫 정보
    private Transform _toggles; // 이미 ToggleGroup에 속해있는 체크박스 부모 객체
    private Transform[] _displayObjects;    // 하단바 중앙에 위치하는 체크박스를 통해 생성하는 배경만큼 배열을 생성
    /// <summary>
    /// Set to true at the end of a panel's first build in ChangeDisplay and only reset when
    /// InitVariables makes a new array, so each panel's rows are created once per Init.
    /// </summary>
    private bool[] _isInit; // 해당 개체 종류별로 최초 초기화 작업이 필요하기 때문에 false로 설정
    /// <summary>
    /// InitVariables sets -1, which never equals a parsed toggle number, so the first toggle turned
    /// on always builds its panel.
    /// </summary>
    private int _currentDisplayIndex; // 현재 선택한 하단바 중앙 체크박스 인덱스. 각 표시 가능한 배경을 선택하기 위해 사용
    /// <summary>
    /// -1 means no reward request is in flight; SendRewardReceive stores the clicked row's index
    /// and every Receive* callback puts -1 back, so while it holds a row index further reward
    /// clicks are ignored and toggle changes are reverted.
    /// </summary>
    private int _selectedIndex; // 클릭한 보상 번호

    // 패키지
    private List<PackageProduct> m_PackageProductList = null;
    /// <summary>
    /// Index into m_PackageProductList of the package on screen; UpdatePackageProductList keeps it
    /// in range and sets -1 when the list is empty, and the buy, price and buy-count methods all
    /// read the product at this index.
    /// </summary>
    private int m_nSelectedPackageProduct;

    // 던전마스터
    private Coroutine m_DungeonMasterCoroutine = null;

    // 복주머니 이벤트
    private Coroutine m_CostumePieceEventCoroutine = null;

    #endregion

    /// <summary>
    /// The order is required: InitVariables caches the nodes the rest reads, LoadResources sizes
    /// _displayObjects and _displayAssets before any panel is built, and InitDisplay creates the
    /// toggles that SetToggle then selects.
    /// </summary>
    public void Init()
    {
        InitVariables();
        LoadResources();
        InitDisplay();
        // Index 0 counts only active toggles in sibling order, which InitDisplay rearranged by the
        // event list, so this turns on the first visible toggle rather than Toggle0; its listener
        // then builds that panel through ChangeDisplay.
        SetToggle(0);

        // 패키지 상점 광고
        if(Config.CountryType == EnCountryType.Japan && Config.instance.PlacementEvent != null)
        {
            // Ready content is shown and a new request is made straight away so the next opening
            // finds content; otherwise only a request is made.
            if(Config.instance.PlacementEvent.IsContentReady())
            {
                Config.instance.PlacementEvent.ShowContent();
                Config.instance.PlacementEvent.RequestContent();
            }

            else
            {
                Config.instance.PlacementEvent.RequestContent();
            }
        }

        // Runs for the component's lifetime; OnDestroy stops it together with the expiry timers.
        StartCoroutine(UpdateTime());
    }

    /// <summary>
    /// Counts down its own copy of the time once per second; with 2 seconds left it shows 2, 1 and
    /// 0, then subtracts to -1 and ends, so the last value shown is zero.
    /// </summary>
    private IEnumerator ChangeRemainingTime(Text text, TimeSpan time)
    {
        while (true)
        {
            // Days go into A35_TXT_036 and hours, minutes and seconds into A35_TXT_037, joined by
            // a space; UpdateTime builds its labels the same way.
            text.text = string.Format(Config.instance.Dic["A35_TXT_036"], time.Days) + ' ' +
                string.Format(Config.instance.Dic["A35_TXT_037"], time.Hours, time.Minutes, time.Seconds);

            yield return new WaitForSeconds(1f);

            // The subtraction happens after the wait, so each shown value stays on screen for one
            // second.
            time = time.Subtract(TimeSpan.FromSeconds(1));

            if (time.TotalSeconds < 0) { break; }
        }
    }

    /// <summary>
    /// Every frame, for each level-up panel (1, 5, 6) that exists and is visible, the ribbon shows
    /// the stored end value minus Time.realtimeSinceStartup, clamped at zero; panels not yet built
    /// or hidden are skipped.
    /// </summary>
    private IEnumerator UpdateTime()
    {
        while(true)
        {
            // 레벨 업 패키지
            if (_displayObjects[1] != null && _displayObjects[1].gameObject.activeSelf)
            {
                // The stored value is read as a point on the realtimeSinceStartup clock: with
                // 90061 stored and 61 seconds since startup, 90000 seconds remain and the label
                // shows 1 day and 1:00:00; past that point Mathf.Max keeps it at 0.
                TimeSpan timeSpan = TimeSpan.FromSeconds(Mathf.Max(Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime - Time.realtimeSinceStartup, 0));
                _displayObjects[1].Find("Background/Frame/Ribbon/Description").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A35_TXT_036"], timeSpan.Days) + ' ' +
                    string.Format(Config.instance.Dic["A35_TXT_037"], timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }

            // 레벨 업 패키지 2
            if (_displayObjects[5] != null && _displayObjects[5].gameObject.activeSelf)
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(Mathf.Max(Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime - Time.realtimeSinceStartup, 0));
                _displayObjects[5].Find("Background/Frame/Ribbon/Description").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A35_TXT_036"], timeSpan.Days) + ' ' +
                    string.Format(Config.instance.Dic["A35_TXT_037"], timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }

            // 레벨 업 패키지 3
            if (_displayObjects[6] != null && _displayObjects[6].gameObject.activeSelf)
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(Mathf.Max(Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime - Time.realtimeSinceStartup, 0));
                _displayObjects[6].Find("Background/Frame/Ribbon/Description").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A35_TXT_036"], timeSpan.Days) + ' ' +
                    string.Format(Config.instance.Dic["A35_TXT_037"], timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }

            // Yields one frame, so the labels are rewritten every frame while any of those panels
            // is visible.
            yield return null;
        }
    }

    /// <summary>
    /// Stops UpdateTime and the two expiry timers, whose handles live only on this component.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Public refresh of the current panel; on a panel already built this takes ChangeDisplay's
    /// refresh branch, which re-evaluates its button states from Config data.
    /// </summary>
    public void UpdateDisplay()
    {
        ChangeDisplay();
    }

    /// <summary>
    /// Needs _currentDisplayIndex in 0..7, set by OnToggleValueChanged; it hides every panel,
    /// builds or refreshes the current one, and shows it last.
    /// </summary>
    private void ChangeDisplay()
    {
        GameObject displayAsset = _displayAssets[_currentDisplayIndex];

        // Re-evaluated on every call, so Toggle7 stays visible only while the type-7 product
        // exists and has a BuyCount of 0; once a refresh sees a purchase it is hidden.
        _popupBackground.Find("Toggles/Toggle7").gameObject.SetActive(Config.instance.PurchaseProductList.Find(type => type.Type == 7) != null && Config.instance.PurchaseProductList.Find(type => type.Type == 7).BuyCount == 0);

        // 모든 하단바 중앙 표시 배경들 일단 전부 숨김
        for (int index = 0; index < _displayCount; index++)
        {
            // Slots for panels never visited are still null and are skipped.
            if (_displayObjects[index] != null)
            {
                _displayObjects[index].gameObject.SetActive(false);
            }
        }

        // 현재 선택된 배경이 아직 생성되이지 않았으면 생성 후, 배경 초기화 작업 수행
        if (_displayObjects[_currentDisplayIndex] == null)
        {
            // Covers a preload that came back null by loading the same prefab name again at build
            // time.
            if (displayAsset == null)
            {
                // Resources 폴더가 아닌 리모트 번들에서 로딩하도록 변경
                displayAsset = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", _displayNames[_currentDisplayIndex]);
            }

            // SetParent keeps the world transform, so the anchored position and scale are reset to
            // zero and one to sit the panel in its slot whatever the parent's scale is.
            _displayObjects[_currentDisplayIndex] = Instantiate(displayAsset).transform;
            _displayObjects[_currentDisplayIndex].SetParent(_popupBackground);
            _displayObjects[_currentDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            // Replaces the "(Clone)" suffix Instantiate adds, so the panel carries its prefab
            // name.
            _displayObjects[_currentDisplayIndex].name = _displayNames[_currentDisplayIndex];
            RectTransform rectTransform = _displayObjects[_currentDisplayIndex].GetComponent<RectTransform>();
            rectTransform.anchoredPosition3D = Vector3.zero;
            rectTransform.localScale = Vector3.one;
        }

        // 판매 아이템 인덱스에 따라 다른 초기화 작업 수행
        // 최초 생성 시에만 초기화시키고 캐싱시켜놓음
        // 나머지는 버튼 상태만 지속적으로 초기화시킴
        // 뉴 서버 페이지에서 초기화값을 가지고 있는 구조로 만들어져버려서 수정 불가능한 구조
        if (!_isInit[_currentDisplayIndex])
        {
            // First-build branch: each case fills labels, rows and button listeners for its panel
            // from Config data and picks each row's starting button state through UpdateButton.
            switch (_currentDisplayIndex)
            {
                // 첫 결제
                case 0:
                    // First-charge panel: fixed banner, three buttons in Frame/Buttons, and one
                    // cell per reward in Frame/ItemList.
                    GameObject firstChargeItem = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "FirstPay_Item");
                    Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
                    background.Find("Banner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, "img_banner_10");

                    Transform button_Get = background.Find("Frame/Buttons/Button_Get");
                    Button button_Purchase = background.Find("Frame/Buttons/Button_Purchase").GetComponent<Button>();
                    Button button_Receive = background.Find("Frame/Buttons/Button_Receive").GetComponent<Button>();
                    // Clears listeners added in code before adding new ones, so building this
                    // panel again under a new Init does not stack handlers.
                    button_Purchase.GetComponent<Button>().onClick.RemoveAllListeners();
                    button_Receive.GetComponent<Button>().onClick.RemoveAllListeners();
                    button_Purchase.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Purchasing leads away: the market popup opens with type 0 and this popup
                        // closes.
                        OpenLuxuryMarketPopup(0);
                        CloseSpecialEventPopup();
                    });
                    button_Receive.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Goes straight to the event rather than through SendRewardReceive, so no
                        // row is locked; ReceiveFirstChargeEventRewardReceive still clears
                        // _selectedIndex.
                        SendFirstChargeEventRewardReceive(-1);
                    });

                    background.Find("Frame/Buttons/Button_Get/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_054"];
                    background.Find("Frame/Buttons/Button_Purchase/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_009"];
                    background.Find("Frame/Buttons/Button_Receive/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_010"];
                    background.Find("Frame/Ribbon/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_055"];
                    background.Find("Frame/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_056"];

                    // Every button is hidden first, because UpdateButton for this panel only
                    // toggles the three known buttons and the decision below must end with exactly
                    // one visible.
                    for (int index = 0; index < background.Find("Frame/Buttons").childCount; index++)
                    {
                        background.Find("Frame/Buttons").GetChild(index).gameObject.SetActive(false);
                    }

                    // 최초 결제 상태에 따른 버튼 설정 상태 변경
                    if (Config.instance.FirstChargeEvent.FirstChargeEventAccomplished)
                    {
                        // Accomplished and received shows Get, accomplished but not received shows
                        // Receive, and not accomplished shows Purchase; -1 is passed because this
                        // panel's buttons are not inside a numbered row.
                        if (Config.instance.FirstChargeEvent.FirstChargeEventRewardReceived)
                        {
                            UpdateButton(ButtonType.Get, -1);
                        }

                        else
                        {
                            UpdateButton(ButtonType.Receive, -1);
                        }
                    }

                    else
                    {
                        UpdateButton(ButtonType.Purchase, -1);
                    }

                    // Rewards are looked up by RewardNo equal to index + 1, so they must be
                    // numbered 1..Count; a missing number makes Find return null for that cell.
                    for (int index = 0; index < Config.instance.FirstChargeEvent.FirstChargeEventRewardList.Count; index++)
                    {
                        FirstChargeEventReward reward = Config.instance.FirstChargeEvent.FirstChargeEventRewardList.Find(match => match.RewardNo == index + 1);
                        Transform item = Instantiate(firstChargeItem).transform;
                        item.SetParent(background.Find("Frame/ItemList"));

                        // Type 1 is an item cell that opens the item info popup; any other type is
                        // a pet cell that opens the pet popup with its instance id and uses a
                        // different frame sprite.
                        if (reward.Type == 1)
                        {
                            Item itemReward = Config.instance.ItemList.Find(match => match.ItemId == reward.ItemId);

                            item.Find("FrameBG").GetComponent<Button>().onClick.RemoveAllListeners();
                            item.Find("FrameBG").GetComponent<Button>().onClick.AddListener(() =>
                            {
                                CreateInfoPopup(itemReward.ItemId);
                            });

                            item.Find("Item").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + itemReward.ItemId);
                            // A35_TXT_057 receives the name and count; pet cells always pass a
                            // count of 1.
                            item.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_057"], itemReward.Name, reward.ItemCount);
                        }

                        else
                        {
                            Pet petReward = Config.instance.PetList.Find(match => match.PetId == reward.PetId);

                            item.Find("FrameBG").GetComponent<Button>().onClick.RemoveAllListeners();
                            item.Find("FrameBG").GetComponent<Button>().onClick.AddListener(() =>
                            {
                                CreateInfoPopup(petReward.PetId, reward.PetInstanceId);
                            });

                            item.Find("Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "frm_eqmout_04");
                            item.Find("Item").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + petReward.PetId);
                            item.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_057"], petReward.Name, 1);
                        }

                        item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                        item.localScale = Vector3.one;
                        // Cells are named Item0, Item1 and so on in reward order.
                        item.name = "Item" + index;
                    }

                    break;

                // 레벨 업 패키지
                case 1:
                    // Level-up panel 1: its banner sells the type-3 product, and one row per entry
                    // shows the currency reward and a claim button.
                    GameObject levelUpItem = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "LevelUpPackage_Item");
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    background.Find("Banner/Button").GetComponent<Button>().onClick.RemoveAllListeners();
                    background.Find("Banner/Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // The product is found again at click time, so a purchase sends the ids
                        // current in PurchaseProductList, with product type 1.
                        SendPurchaseProductBegin(Config.instance.PurchaseProductList.Find(id => id.Type == 3).ProductId, Config.instance.PurchaseProductList.Find(id => id.Type == 3).InAppProductId, 1);
                    });

                    background.Find("Banner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, Config.instance.PurchaseProductList.Find(match => match.Type == 3).ImgFileName);
                    background.Find("Banner/Button/Text").GetComponent<Text>().text = Config.instance.PurchaseProductList.Find(match => match.Type == 3).PriceString;
                    background.Find("Frame/Ribbon/Title").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_035"];
                    

                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Count; index++)
                    {
                        // Entries are looked up by EntryId equal to index + 1, so they must be
                        // numbered 1..Count, and row ItemN always belongs to entry N+1.
                        LevelUpPackageEventEntry entry = Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Find(match => match.EntryId == index + 1);
                        Transform item = Instantiate(levelUpItem).transform;
                        // A per-iteration copy of the loop counter: the for-loop variable is one
                        // variable shared by every lambda, so capturing index directly would give
                        // every row the final count.
                        int selectedIndex = index;

                        item.SetParent(background.Find("Frame/Scroll View/Viewport/Content"));
                        item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                        item.localScale = Vector3.one;
                        item.name = "Item" + index;
                        item.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.RemoveAllListeners();
                        item.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SendRewardReceive(SendLevelUpPackageEventRewardReceive, entry.EntryId, selectedIndex);
                        });

                        // MoneyType 1 shows the Diamond icon; every other value shows OwnDiamond,
                        // and the text below picks the matching currency name the same way.
                        item.Find("Description/Item/Diamond").gameObject.SetActive(entry.MoneyType == 1);
                        item.Find("Description/Item/OwnDiamond").gameObject.SetActive(entry.MoneyType != 1);

                        // The first row has a fixed title; later rows put their required level
                        // into A35_TXT_039.
                        if (index == 0)
                        {
                            item.Find("Title/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_038"];
                        }

                        else
                        {
                            item.Find("Title/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_039"], entry.RequiredHeroLevel);
                        }

                        item.Find("Description/Item/Buttons/Button_Fail/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_033"];
                        item.Find("Description/Item/Buttons/Button_Get/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_032"];
                        item.Find("Description/Item/Buttons/Button_Deadline/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_034"];
                        item.Find("Description/Item/Buttons/Button_Receive/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_007"];
                        // A35_TXT_044 receives the currency name and the amount.
                        item.Find("Description/Item/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_044"], entry.MoneyType == 1 ? Config.instance.Dic["A26_NAME_006"] : Config.instance.Dic["A26_NAME_005"], entry.Amount);

                        for (int buttonIndex = 0; buttonIndex < item.Find("Description/Item/Buttons").childCount; buttonIndex++)
                        {
                            item.Find("Description/Item/Buttons").GetChild(buttonIndex).gameObject.SetActive(false);
                        }

                        // A level below the requirement gives Fail, an entry already rewarded
                        // gives Get, and otherwise the clock decides; at level 30 with 40 required
                        // the row shows Fail whatever the time.
                        if (Config.instance.SelectedPlayCharacter.TotalLevel < entry.RequiredHeroLevel)
                        {
                            UpdateButton(ButtonType.Fail, index);
                        }

                        else if (entry.IsRewarded)
                        {
                            UpdateButton(ButtonType.Get, index);
                        }

                        else
                        {
                            // Once the stored end value is behind realtimeSinceStartup the row
                            // becomes Interactable, a visible but disabled Receive button; before
                            // that it is Receive and can be clicked.
                            if (Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime - Time.realtimeSinceStartup < 0)
                            {
                                UpdateButton(ButtonType.Interactable, index);
                            }

                            else
                            {
                                UpdateButton(ButtonType.Receive, index);
                            }
                        }
                    }

                    // The banner's buy button shows only while the type-3 product is unbought and
                    // the remaining time has already run out; while time remains, or after a
                    // purchase, it is hidden.
                    background.Find("Banner/Button").gameObject.SetActive(Config.instance.PurchaseProductList.Find(match => match.Type == 3).BuyCount == 0 && (Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime - Time.realtimeSinceStartup < 0));
                    break;

                // 던전 마스터
                case 2:
                    // Clear-count panel: one row per entry with an item reward, and outside Japan
                    // one extra rank row at the end.
                    GameObject dungeonItem = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "DungeonMaster_Item");
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    background.Find("Banner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, "img_banner_14");
                    background.Find("Frame/Ribbon/Title").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_013"];
                    // The ribbon shows the current clear count through A35_TXT_014.
                    background.Find("Frame/Ribbon/Description").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_014"], Config.instance.DungeonKingEvent.DungeonKingEventClearCount);

                    // 남은 시간이 0이되면 이벤트 종료 UI 생성하도록 Coroutine 등록
                    if(m_DungeonMasterCoroutine == null)
                    {
                        // The null check keeps a single expiry timer; the timer clears this handle
                        // itself when it finishes.
                        m_DungeonMasterCoroutine = StartCoroutine(DungeonMasterTimer());
                    }

                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Count; index++)
                    {
                        // Entries are looked up by EntryId equal to index + 1, and each entry's
                        // reward item is looked up by ItemId for its icon, name and info popup.
                        DungeonKingEventEntry entry = Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Find(match => match.EntryId == index + 1);
                        Item item = Config.instance.ItemList.Find(match => match.ItemId == entry.ItemId);
                        Transform obj = Instantiate(dungeonItem).transform;
                        int selectedIndex = index;
                        obj.SetParent(background.Find("Frame/Scroll View/Viewport/Content"));
                        obj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                        obj.localScale = Vector3.one;
                        obj.name = "Item" + index;
                        obj.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.RemoveAllListeners();
                        obj.Find("Description/Item/FrameBG").GetComponent<Button>().onClick.RemoveAllListeners();
                        obj.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SendRewardReceive(SendDungeonKingEventRewardReceive, entry.EntryId, selectedIndex);
                        });
                        obj.Find("Description/Item/FrameBG").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            CreateInfoPopup(item.ItemId);
                        });

                        obj.Find("Title/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_015"], entry.RequiredClearCount);
                        obj.Find("Description/Item/Item").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
                        // The reward icon is forced to 114 by 114 whatever the sprite's size.
                        obj.Find("Description/Item/Item").GetComponent<RectTransform>().sizeDelta = 114 * Vector2.one;
                        obj.Find("Description/Item/Text").GetComponent<Text>().text = item.Name + ' ' + string.Format(Config.instance.Dic["A35_TXT_025"], entry.ItemCount);
                        obj.Find("Description/Item/Buttons/Button_Get/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_010"];
                        obj.Find("Description/Item/Buttons/Button_Fail/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_011"];
                        obj.Find("Description/Item/Buttons/Button_Rank/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_012"];
                        obj.Find("Description/Item/Buttons/Button_Receive/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_004"];

                        for (int buttonIndex = 0; buttonIndex < obj.Find("Description/Item/Buttons").childCount; buttonIndex++)
                        {
                            obj.Find("Description/Item/Buttons").GetChild(buttonIndex).gameObject.SetActive(false);
                        }

                        // A clear count below the requirement gives Fail, an entry already
                        // rewarded gives Get, and otherwise Receive; unlike the level-up rows
                        // there is no time check.
                        if (Config.instance.DungeonKingEvent.DungeonKingEventClearCount < entry.RequiredClearCount)
                        {
                            UpdateButton(ButtonType.Fail, index);
                        }

                        else if (entry.IsRewarded)
                        {
                            UpdateButton(ButtonType.Get, index);
                        }

                        else
                        {
                            UpdateButton(ButtonType.Receive, index);
                        }
                    }

                    // 던전 마스터 이벤트 몰입도 스크립트 추가 요청으로 오픈 시점에서는 빌드하지 않음
                    if (Config.CountryType != EnCountryType.Japan)
                    {
                        // The rank row reuses the row prefab but gets no click listeners; only its
                        // Rank button is shown.
                        Transform rankItem = Instantiate(dungeonItem).transform;
                        rankItem.SetParent(background.Find("Frame/Scroll View/Viewport/Content"));
                        rankItem.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                        rankItem.localScale = Vector3.one;
                        // Named with the entry count, one past the last entry row, so UpdateButton
                        // below can find it by that index.
                        rankItem.name = "Item" + Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Count;
                        rankItem.Find("Title/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_019"];
                        rankItem.Find("Description/Item/Item").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");
                        rankItem.Find("Description/Item/Item").GetComponent<Image>().SetNativeSize();
                        rankItem.Find("Description/Item/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_024"] + ' ' + Config.instance.Dic["A35_TXT_029"];
                        rankItem.Find("Description/Item/Buttons/Button_Get/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_010"];
                        rankItem.Find("Description/Item/Buttons/Button_Fail/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_011"];
                        rankItem.Find("Description/Item/Buttons/Button_Rank/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_012"];
                        rankItem.Find("Description/Item/Buttons/Button_Receive/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_004"];
                        rankItem.Find("Description/Item/Soulbound").gameObject.SetActive(false);

                        // With 4 entries the rank row is Item4 and this call shows its Rank
                        // button.
                        UpdateButton(ButtonType.Rank, Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Count);
                    }

                    break;

                // 복 주머니 이벤트
                case 3:
                    // Lucky-bag panel: each row trades a required number of bag items for a
                    // reward; which rows can be claimed is decided by UpdateButton case 3, not
                    // here.
                    GameObject luckBagItem = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewYear_Item");
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    _displayObjects[_currentDisplayIndex].Find("Background/Banner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, Config.instance.LuckyBagEvent.ImageFileName);
                    int bagItemCount = Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.LuckyBagEvent.LuckyBagItemId);
                    // The ribbon title is the name of the bag item itself, looked up by
                    // LuckyBagItemId.
                    background.Find("Frame/Ribbon/Title").GetComponent<Text>().text = Config.instance.ItemList.Find(item => item.ItemId == Config.instance.LuckyBagEvent.LuckyBagItemId).Name;
                    
                    // 남은 시간이 0이되면 이벤트 종료 UI 생성하도록 Coroutine 등록
                    if(m_CostumePieceEventCoroutine == null)
                    {
                        // A single expiry timer, as on the clear-count panel; the timer clears the
                        // handle when it finishes.
                        m_CostumePieceEventCoroutine = StartCoroutine(CostumePieceEventTimer());
                    }

                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Count; index++)
                    {
                        // A new Text object is made per row and parented under AfterItem to
                        // overlay the reward count on the reward icon; it borrows the row text's
                        // font.
                        GameObject textGameObject = new GameObject();
                        Text text = null;
                        LuckyBagEventRewardEntry entry = Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Find(match => match.EntryId == index + 1);
                        Item item = null;
                        
                        Transform obj = Instantiate(luckBagItem).transform;
                        int selectedIndex = index;
                        item = Config.instance.ItemList.Find(match => match.ItemId == entry.ItemId);
                        text = textGameObject.AddComponent<Text>();
                        textGameObject.transform.SetParent(obj.Find("Description/Item/AfterItem"));
                        obj.SetParent(background.Find("Frame/Scroll View/Viewport/Content"));
                        // The overlay is sized 100 square and anchored near the origin, with
                        // lower-right alignment so the number sits in the icon's corner.
                        textGameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.one;
                        textGameObject.GetComponent<RectTransform>().sizeDelta = 100 * Vector3.one;
                        textGameObject.transform.localScale = Vector3.one;
                        textGameObject.name = "ItemCount";
                        text.alignment = TextAnchor.LowerRight;
                        text.color = Color.white;
                        text.font = obj.Find("Description/Item/Text").GetComponent<Text>().font;
                        text.fontSize = 26;
                        text.raycastTarget = false;
                        // The "#" format prints nothing for zero, so a count of 0 leaves the
                        // overlay empty and 5 shows "5".
                        text.text = entry.ItemCount.ToString("#");
                        obj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                        obj.localScale = Vector3.one;
                        obj.name = "Item" + index;

                        obj.Find("Description/Item/AfterFrameBG").GetComponent<Button>().onClick.RemoveAllListeners();
                        obj.Find("Description/Item/BeforeFrameBG").GetComponent<Button>().onClick.RemoveAllListeners();
                        obj.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.RemoveAllListeners();
                        obj.Find("Description/Item/AfterFrameBG").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // item stays null when no item matches the entry's ItemId; 0 is passed
                            // then, and CreateInfoPopup returns at once for 0.
                            CreateInfoPopup(item == null ? 0 : item.ItemId);
                        });
                        obj.Find("Description/Item/BeforeFrameBG").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // The left frame always shows the bag item itself.
                            CreateInfoPopup(Config.instance.LuckyBagEvent.LuckyBagItemId);
                        });
                        obj.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // For entry 1, SendRewardReceive may ask for confirmation first; see
                            // its check on FullMoonBuffId.
                            SendRewardReceive(SendLuckyBagEventRewardReceive, entry.EntryId, selectedIndex);
                        });

                        // Type 1 shows the reward item's icon at 114 and its name; any other type
                        // shows a fixed bag icon at 95 and the A35 buff text instead.
                        if(entry.Type == 1)
                        {
                            obj.Find("Description/Item/AfterItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
                            obj.Find("Description/Item/AfterItem").GetComponent<RectTransform>().sizeDelta = 114 * Vector2.one;
                            obj.Find("Description/Item/Text").GetComponent<Text>().text = item.Name;
                        }

                        else
                        {
                            obj.Find("Description/Item/AfterItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "ico_luckyBags_01");
                            obj.Find("Description/Item/AfterItem").GetComponent<RectTransform>().sizeDelta = 95 * Vector2.one;
                            obj.Find("Description/Item/Text").GetComponent<Text>().text = Config.instance.Dic["BUFF_TXT_21_01"];
                        }

                        obj.Find("Title/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_003"], entry.RequiredLuckyBagCount);
                        obj.Find("Description/Item/BeforeItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.LuckyBagEvent.LuckyBagItemId);
                        obj.Find("Description/Item/BeforeItem").GetComponent<RectTransform>().sizeDelta = 114 * Vector2.one;
                        obj.Find("Description/Item/Buttons/Button_Receive/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_002"];
                        // The claim button is always visible here; UpdateButton case 3 only
                        // changes whether it can be clicked.
                        obj.Find("Description/Item/Buttons/Button_Receive").gameObject.SetActive(true);
                    }

                    // For this panel UpdateButton ignores both arguments and refreshes the bag
                    // count and every row's claim state at once.
                    UpdateButton(ButtonType.Purchase, -1);
                    break;

                // 패키지 상품
                case 4:
                    // Package panel: the product toggles stay hidden until
                    // UpdatePackageProductList fills them, and the buy and arrow buttons act on
                    // m_nSelectedPackageProduct.
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    background.Find("Toggles").gameObject.SetActive(false);

                    Transform button = background.Find("Button");
                    button.GetComponent<Button>().gameObject.SetActive(true);
                    button.GetComponent<Button>().onClick.RemoveAllListeners();
                    // Buying and paging read m_PackageProductList, so they depend on
                    // UpdatePackageProductList having stored a list first.
                    button.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        BuyPackageProduct();
                    });

                    button = background.Find("ButtonPrev");
                    button.GetComponent<Button>().onClick.RemoveAllListeners();
                    button.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        DisplayPackagePrev();
                    });

                    button = background.Find("ButtonNext");
                    button.GetComponent<Button>().onClick.RemoveAllListeners();
                    button.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        DisplayPackageNext();
                    });

                    // UpdateButton is not called on this panel, so the notice marks are refreshed
                    // here directly.
                    UpdateTogglesMark();
                    // Asks the owner for the product list; the toggles and banner are filled only
                    // when UpdatePackageProductList is called with it.
                    SendPackageProductList();
                    break;

                // 레벨 업 패키지 이벤트 2
                case 5:
                    // Level-up panel 2 matches panel 1 but sells the type-4 product, reads event 2
                    // data and uses its own row prefab, which also shows an optional reward item.
                    GameObject levelUpItem2 = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "LevelUpPackage_Item2");
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    background.Find("Banner/Button").GetComponent<Button>().onClick.RemoveAllListeners();
                    background.Find("Banner/Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SendPurchaseProductBegin(Config.instance.PurchaseProductList.Find(id => id.Type == 4).ProductId, Config.instance.PurchaseProductList.Find(id => id.Type == 4).InAppProductId, 1);
                    });

                    background.Find("Banner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, Config.instance.PurchaseProductList.Find(match => match.Type == 4).ImgFileName);
                    background.Find("Banner/Button/Text").GetComponent<Text>().text = Config.instance.PurchaseProductList.Find(match => match.Type == 4).PriceString;
                    background.Find("Frame/Ribbon/Title").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_035"];


                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Count; index++)
                    {
                        LevelUpPackageEvent2Entry entry = Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Find(match => match.EntryId == index + 1);
                        Transform item = Instantiate(levelUpItem2).transform;
                        int selectedIndex = index;

                        item.SetParent(background.Find("Frame/Scroll View/Viewport/Content"));
                        item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                        item.localScale = Vector3.one;
                        item.name = "Item" + index;

                        // 아이템 이미지 설정 Start
                        if(entry.ItemID == 0)
                        {
                            // ItemID 0 means the row has no item reward, so the plus sign and the
                            // item cell are hidden.
                            item.Find("Description/Item/ImagePlus").gameObject.SetActive(false);
                            item.Find("Description/Item/Item").gameObject.SetActive(false);
                        }

                        else
                        {
                            // The item's grade picks its frame sprite by two-digit number, so
                            // grade 3 loads "grd_03"; the count text is the entry's ItemCount.
                            Item relevantItem = Config.instance.ItemList.Find(delegate (Item it)
                            {
                                return (it.ItemId == entry.ItemID) ? true : false;
                            });

                            if (relevantItem != null)
                            {
                                // 아이템 프레임 설정 Start
                                item.Find("Description/Item/Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + relevantItem.Grade.ToString("D2"));

                                // 아이템 이미지 설정 Start
                                item.Find("Description/Item/Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + relevantItem.ItemId);

                                // 아이템 갯수 설정 Start
                                item.Find("Description/Item/Item/Text").GetComponent<Text>().text = entry.ItemCount.ToString();

                                // Both parts are turned on explicitly because the prefab's default
                                // state is not relied on.
                                item.Find("Description/Item/ImagePlus").gameObject.SetActive(true);
                                item.Find("Description/Item/Item").gameObject.SetActive(true);

                                // 레벨 요구단계 잠금 처리 Start
                                if (relevantItem.CsRequiredHeroLevel != null && relevantItem.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                                {
                                    // The lock overlay shows when the item's required level is set
                                    // and above the character's total level; with no requirement
                                    // the lock is hidden.
                                    item.Find("Description/Item/Item/Lock").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "frm_itemlock_01");
                                    item.Find("Description/Item/Item/Lock").gameObject.SetActive(true);
                                }
                                else
                                {
                                    item.Find("Description/Item/Item/Lock").gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                Debug.LogError("item is null");
                            }
                        }


                        item.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.RemoveAllListeners();
                        item.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SendRewardReceive(SendLevelUpPackageEvent2RewardReceive, entry.EntryId, selectedIndex);
                        });

                        item.Find("Description/Item/Diamond").gameObject.SetActive(entry.MoneyType == 1);
                        item.Find("Description/Item/OwnDiamond").gameObject.SetActive(entry.MoneyType != 1);

                        if (index == 0)
                        {
                            item.Find("Title/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_038"];
                        }

                        else
                        {
                            item.Find("Title/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_039"], entry.RequiredHeroLevel);
                        }

                        item.Find("Description/Item/Buttons/Button_Fail/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_033"];
                        item.Find("Description/Item/Buttons/Button_Get/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_032"];
                        item.Find("Description/Item/Buttons/Button_Deadline/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_034"];
                        item.Find("Description/Item/Buttons/Button_Receive/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_007"];
                        item.Find("Description/Item/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_044"], entry.MoneyType == 1 ? Config.instance.Dic["A26_NAME_006"] : Config.instance.Dic["A26_NAME_005"], entry.Amount);

                        for (int buttonIndex = 0; buttonIndex < item.Find("Description/Item/Buttons").childCount; buttonIndex++)
                        {
                            item.Find("Description/Item/Buttons").GetChild(buttonIndex).gameObject.SetActive(false);
                        }

                        if (Config.instance.SelectedPlayCharacter.TotalLevel < entry.RequiredHeroLevel)
                        {
                            UpdateButton(ButtonType.Fail, index);
                        }

                        else if (entry.IsRewarded)
                        {
                            UpdateButton(ButtonType.Get, index);
                        }

                        else
                        {
                            if (Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime - Time.realtimeSinceStartup < 0)
                            {
                                UpdateButton(ButtonType.Interactable, index);
                            }

                            else
                            {
                                UpdateButton(ButtonType.Receive, index);
                            }
                        }
                    }

                    background.Find("Banner/Button").gameObject.SetActive(Config.instance.PurchaseProductList.Find(match => match.Type == 4).BuyCount == 0 && (Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime - Time.realtimeSinceStartup < 0));
                    break;

                // 레벨 업 패키지 이벤트 3
                case 6:
                    // Level-up panel 3 matches panel 1 with the type-5 product and event 3 data,
                    // and uses the same row prefab as panel 1.
                    GameObject levelUpItem3 = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "LevelUpPackage_Item");
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    background.Find("Banner/Button").GetComponent<Button>().onClick.RemoveAllListeners();
                    background.Find("Banner/Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Product type 5 is found at click time like the other banners.
                        SendPurchaseProductBegin(Config.instance.PurchaseProductList.Find(id => id.Type == 5).ProductId, Config.instance.PurchaseProductList.Find(id => id.Type == 5).InAppProductId, 1);
                    });

                    background.Find("Banner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, Config.instance.PurchaseProductList.Find(match => match.Type == 5).ImgFileName);
                    background.Find("Banner/Button/Text").GetComponent<Text>().text = Config.instance.PurchaseProductList.Find(match => match.Type == 5).PriceString;
                    background.Find("Frame/Ribbon/Title").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_035"];


                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Count; index++)
                    {
                        LevelUpPackageEvent3Entry entry = Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Find(match => match.EntryId == index + 1);
                        Transform item = Instantiate(levelUpItem3).transform;
                        int selectedIndex = index;

                        item.SetParent(background.Find("Frame/Scroll View/Viewport/Content"));
                        item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                        item.localScale = Vector3.one;
                        item.name = "Item" + index;
                        item.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.RemoveAllListeners();
                        item.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SendRewardReceive(SendLevelUpPackageEvent3RewardReceive, entry.EntryId, selectedIndex);
                        });

                        item.Find("Description/Item/Diamond").gameObject.SetActive(entry.MoneyType == 1);
                        item.Find("Description/Item/OwnDiamond").gameObject.SetActive(entry.MoneyType != 1);

                        if (index == 0)
                        {
                            item.Find("Title/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_038"];
                        }

                        else
                        {
                            item.Find("Title/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_039"], entry.RequiredHeroLevel);
                        }

                        item.Find("Description/Item/Buttons/Button_Fail/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_033"];
                        item.Find("Description/Item/Buttons/Button_Get/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_032"];
                        item.Find("Description/Item/Buttons/Button_Deadline/Text").GetComponent<Text>().text = Config.instance.Dic["A35_TXT_034"];
                        item.Find("Description/Item/Buttons/Button_Receive/Text").GetComponent<Text>().text = Config.instance.Dic["A35_BTN_007"];
                        item.Find("Description/Item/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_044"], entry.MoneyType == 1 ? Config.instance.Dic["A26_NAME_006"] : Config.instance.Dic["A26_NAME_005"], entry.Amount);

                        for (int buttonIndex = 0; buttonIndex < item.Find("Description/Item/Buttons").childCount; buttonIndex++)
                        {
                            item.Find("Description/Item/Buttons").GetChild(buttonIndex).gameObject.SetActive(false);
                        }

                        if (Config.instance.SelectedPlayCharacter.TotalLevel < entry.RequiredHeroLevel)
                        {
                            UpdateButton(ButtonType.Fail, index);
                        }

                        else if (entry.IsRewarded)
                        {
                            UpdateButton(ButtonType.Get, index);
                        }

                        else
                        {
                            if (Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime - Time.realtimeSinceStartup < 0)
                            {
                                UpdateButton(ButtonType.Interactable, index);
                            }

                            else
                            {
                                UpdateButton(ButtonType.Receive, index);
                            }
                        }
                    }

                    background.Find("Banner/Button").gameObject.SetActive(Config.instance.PurchaseProductList.Find(match => match.Type == 5).BuyCount == 0 && (Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime - Time.realtimeSinceStartup < 0));
                    break;

                // 스타터패키지
                case 7:
                    // Starter panel: the picture and price come from the type-7 product, and the
                    // button buys it through PurchaseStarterPackage.
                    PurchaseProduct starterPackage = Config.instance.PurchaseProductList.Find(type => type.Type == 7);
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    background.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, starterPackage.ImgFileName);
                    background.Find("Button/Text").GetComponent<Text>().text = starterPackage.PriceString;

                    Button purchaseButton = background.Find("Button").GetComponent<Button>();
                    purchaseButton.gameObject.SetActive(true);
                    purchaseButton.onClick.RemoveAllListeners();
                    // RemoveAllListeners first so a rebuild does not stack purchase handlers.
                    purchaseButton.onClick.AddListener(() =>
                    {
                        PurchaseStarterPackage();
                    });
                    break;

                default:
                    break;
            }

            // Later visits to this panel take the refresh branch instead of building rows again.
            _isInit[_currentDisplayIndex] = true;
        }

        // 초기화된 상태에서 계산해야하는 상태를 지속적으로 갱신해주는 코드
        else
        {
            // Refresh branch: only panels 0, 4, 1, 5 and 6 re-evaluate their state here; the
            // clear-count, lucky-bag and starter panels keep what they showed before, apart from
            // what UpdateButton or the Receive* callbacks change.
            switch (_currentDisplayIndex)
            {
                // 첫 결제
                case 0:
                    // Repeats the first build's button decision, since the first-charge flags may
                    // have changed since the panel was made.
                    Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
                    for (int index = 0; index < background.Find("Frame/Buttons").childCount; index++)
                    {
                        background.Find("Frame/Buttons").GetChild(index).gameObject.SetActive(false);
                    }

                    // 최초 결제 상태에 따른 버튼 설정 상태 변경
                    if (Config.instance.FirstChargeEvent.FirstChargeEventAccomplished)
                    {
                        if (Config.instance.FirstChargeEvent.FirstChargeEventRewardReceived)
                        {
                            UpdateButton(ButtonType.Get, -1);
                        }

                        else
                        {
                            UpdateButton(ButtonType.Receive, -1);
                        }
                    }

                    else
                    {
                        UpdateButton(ButtonType.Purchase, -1);
                    }
                    break;

                // 패키지 상품
                case 4:
                    // The package panel only asks for a fresh list; UpdatePackageProductList
                    // redraws it when the list arrives.
                    SendPackageProductList();
                    break;

                // 레벨 업 패키지
                case 1:
                    // Rows are found by the names given at build time, so the entry list must not
                    // grow between the build and a refresh, or Find returns null for the new
                    // index.
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    Transform content = background.Find("Frame/Scroll View/Viewport/Content");

                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Count; index++)
                    {
                        LevelUpPackageEventEntry entry = Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Find(match => match.EntryId == index + 1);
                        // Row ItemN was built from entry N+1, the same lookup used on the line
                        // above.
                        Transform item = content.Find("Item" + index);

                        for (int buttonIndex = 0; buttonIndex < item.Find("Description/Item/Buttons").childCount; buttonIndex++)
                        {
                            item.Find("Description/Item/Buttons").GetChild(buttonIndex).gameObject.SetActive(false);
                        }

                        if (Config.instance.SelectedPlayCharacter.TotalLevel < entry.RequiredHeroLevel)
                        {
                            UpdateButton(ButtonType.Fail, index);
                        }

                        else if (entry.IsRewarded)
                        {
                            UpdateButton(ButtonType.Get, index);
                        }

                        else
                        {
                            if (Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime - Time.realtimeSinceStartup < 0)
                            {
                                UpdateButton(ButtonType.Interactable, index);
                            }

                            else
                            {
                                UpdateButton(ButtonType.Receive, index);
                            }
                        }
                    }

                    background.Find("Banner/Button").gameObject.SetActive(Config.instance.PurchaseProductList.Find(match => match.Type == 3).BuyCount == 0 && (Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime - Time.realtimeSinceStartup < 0));
                    break;

                    // 레벨 업 패키지 이벤트 2
                case 5:
                    // Same refresh as panel 1 using event 2 data and the type-4 product.
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    content = background.Find("Frame/Scroll View/Viewport/Content");

                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Count; index++)
                    {
                        LevelUpPackageEvent2Entry entry = Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Find(match => match.EntryId == index + 1);
                        Transform item = content.Find("Item" + index);

                        for (int buttonIndex = 0; buttonIndex < item.Find("Description/Item/Buttons").childCount; buttonIndex++)
                        {
                            item.Find("Description/Item/Buttons").GetChild(buttonIndex).gameObject.SetActive(false);
                        }

                        if (Config.instance.SelectedPlayCharacter.TotalLevel < entry.RequiredHeroLevel)
                        {
                            UpdateButton(ButtonType.Fail, index);
                        }

                        else if (entry.IsRewarded)
                        {
                            UpdateButton(ButtonType.Get, index);
                        }

                        else
                        {
                            if (Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime - Time.realtimeSinceStartup < 0)
                            {
                                UpdateButton(ButtonType.Interactable, index);
                            }

                            else
                            {
                                UpdateButton(ButtonType.Receive, index);
                            }
                        }
                    }

                    background.Find("Banner/Button").gameObject.SetActive(Config.instance.PurchaseProductList.Find(match => match.Type == 4).BuyCount == 0 && (Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime - Time.realtimeSinceStartup < 0));
                    break;

                    // 레벨 업 패키지 이벤트 3
                case 6:
                    // Same refresh as panel 1 using event 3 data and the type-5 product.
                    background = _displayObjects[_currentDisplayIndex].Find("Background");
                    content = background.Find("Frame/Scroll View/Viewport/Content");

                    // 보상 개체 생성
                    for (int index = 0; index < Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Count; index++)
                    {
                        LevelUpPackageEvent3Entry entry = Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Find(match => match.EntryId == index + 1);
                        Transform item = content.Find("Item" + index);

                        for (int buttonIndex = 0; buttonIndex < item.Find("Description/Item/Buttons").childCount; buttonIndex++)
                        {
                            item.Find("Description/Item/Buttons").GetChild(buttonIndex).gameObject.SetActive(false);
                        }

                        if (Config.instance.SelectedPlayCharacter.TotalLevel < entry.RequiredHeroLevel)
                        {
                            UpdateButton(ButtonType.Fail, index);
                        }

                        else if (entry.IsRewarded)
                        {
                            UpdateButton(ButtonType.Get, index);
                        }

                        else
                        {
                            if (Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime - Time.realtimeSinceStartup < 0)
                            {
                                UpdateButton(ButtonType.Interactable, index);
                            }

                            else
                            {
                                UpdateButton(ButtonType.Receive, index);
                            }
                        }
                    }

                    background.Find("Banner/Button").gameObject.SetActive(Config.instance.PurchaseProductList.Find(match => match.Type == 5).BuyCount == 0 && (Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime - Time.realtimeSinceStartup < 0));
                    break;
            }
        }

        // 최종적으로 선택된 하단바의 중앙 배경 표시
        _displayObjects[_currentDisplayIndex].gameObject.SetActive(true);

        // 상품 목록에서 스타터팩 상품을 구매했지만 Limited 상태로 인해 스타터팩 상품의 구매 여부를 확인할 수 없는 경우가 발생.
        // 그러므로 BuyCount가 1이상이면 Display판단을 무시하고 PurchaseProductList에 올라와있는 정보를 바탕으로
        // 이미 구매한 상품인지에 대한 판단을 내린다.
        if (_currentDisplayIndex == 7)
        {
            // Turning on another toggle runs OnToggleValueChanged and ChangeDisplay again for that
            // panel; the loop walks siblings in the order InitDisplay set, and Toggle7 is already
            // hidden by the check at the top of this method.
            if (Config.instance.PurchaseProductList.Find(type => type.Type == 7).BuyCount > 0)
            {
                for (int index = 0; index < _popupBackground.Find("Toggles").childCount; index++)
                {
                    // 활성화되어 있는 첫 번째 토글을 선택
                    if (_popupBackground.Find("Toggles").GetChild(index).gameObject.activeSelf)
                    {
                        // The ToggleGroup turns the starter toggle off, and its listener returns
                        // early because its index no longer differs from the current one.
                        _popupBackground.Find("Toggles").GetChild(index).GetComponent<Toggle>().isOn = true;
                        break;
                    }
                }
            }
        }
    }

    // 스타터 패키지 상품 구매 처리
    private void PurchaseStarterPackage()
    {
        // The product is looked up at click time so the ids sent match the current list; product
        // type 1 is the same as the level-up banners.
        PurchaseProduct starterProduct = Config.instance.PurchaseProductList.Find(type => type.Type == 7);
        SendPurchaseProductBegin(starterProduct.ProductId, starterProduct.InAppProductId, 1);
    }

    #region 던전마스터
    // 던전마스터 이벤트 기간 만료 타이머
    private IEnumerator DungeonMasterTimer()
    {
        // Yields before the first check, so expiry is first tested one frame after the timer
        // starts and then every frame.
        while(true)
        {
            yield return null;

            // Only dates are compared: with the end on day 10, server day 10 gives 0 and the event
            // stays, day 11 gives -1 and it expires.
            if((Config.instance.DungeonKingEvent.EndTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays < 0)
            {
                // Stops itself and clears the handle, the state ChangeDisplay checks before it
                // starts a timer; the break below ends the loop.
                StopCoroutine(m_DungeonMasterCoroutine);
                m_DungeonMasterCoroutine = null;

                Toggle toggleDungeonMasterEvent = _toggles.Find("Toggle2").GetComponent<Toggle>();
                Toggle togglePackageItems = _toggles.Find("Toggle4").GetComponent<Toggle>();

                // If the expired panel is on screen the user gets an alert whose button switches
                // away and hides the toggle; otherwise the toggle is simply hidden.
                if(toggleDungeonMasterEvent != null)
                {
                    if(toggleDungeonMasterEvent.isOn)
                    {
                        AlertEvent(Config.instance.Dic["A35_TXT_069"], Config.instance.Dic["A04_BTN_016"], () =>
                        {
                            CloseDungeonMasterEventDisplay();
                        });
                    }

                    else
                    {
                        toggleDungeonMasterEvent.gameObject.SetActive(false);
                    }
                }

                // Expiry is handled once per timer.
                break;
            }
        }
    }
    #endregion

    #region 복주머니 이벤트
    // 복주머니 이벤트 기간 만료 타이머
    private IEnumerator CostumePieceEventTimer()
    {
        while (true)
        {
            yield return null;

            // The same daily test as the clear-count timer, against the lucky bag's RewardEndTime
            // date.
            if ((Config.instance.LuckyBagEvent.RewardEndTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays < 0)
            {
                // Clears the handle so ChangeDisplay's null check allows a new timer.
                StopCoroutine(m_CostumePieceEventCoroutine);
                m_CostumePieceEventCoroutine = null;

                Toggle toggleCostumePieceEvent = _toggles.Find("Toggle3").GetComponent<Toggle>();
                Toggle togglePackageItems = _toggles.Find("Toggle4").GetComponent<Toggle>();

                if (toggleCostumePieceEvent != null)
                {
                    // Same choice as the clear-count timer: alert when its panel is on screen,
                    // otherwise hide the toggle.
                    if (toggleCostumePieceEvent.isOn)
                    {
                        AlertEvent(Config.instance.Dic["A35_TXT_069"], Config.instance.Dic["A04_BTN_016"], () =>
                        {
                            CloseCostumePieceEventDisplay();
                        });
                    }

                    else
                    {
                        toggleCostumePieceEvent.gameObject.SetActive(false);
                    }
                }

                break;
            }
        }
    }
    #endregion

    #region 던전마스터 이벤트 기간 만료로 스페셜 이벤트 UI의 던전마스터 토글을 알림과 동시에 닫도록 처리
    // 던전마스터 이벤트 기간 만료로 스페셜 이벤트 UI의 던전마스터 토글을 알림과 동시에 닫도록 처리
    private void CloseDungeonMasterEventDisplay()
    {
        // Toggle2 is the clear-count panel's toggle, whatever the local name says.
        Transform toggleCostumePieceEvent = _toggles.Find("Toggle2");
        Toggle togglePackageItems = _toggles.Find("Toggle4").GetComponent<Toggle>();

        // 패키지 아이템을 강제 선택
        if (togglePackageItems != null)
        {
            // Turning Toggle4 on first moves the bar and the panel to the packages before Toggle2
            // is hidden; while a reward request is pending, OnToggleValueChanged reverts this
            // change.
            togglePackageItems.isOn = true;
        }

        if (toggleCostumePieceEvent != null)
        {
            toggleCostumePieceEvent.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 복주머니 이벤트 기간 만료로 스페셜 이벤트 UI의 복주머니 이벤트 토글을 알림과 동시에 닫도록 처리
    // 복주머니 이벤트 기간 만료로 스페셜 이벤트 UI의 복주머니 이벤트 토글을 알림과 동시에 닫도록 처리
    private void CloseCostumePieceEventDisplay()
    {
        // Toggle3 is the lucky-bag toggle; the switch to Toggle4 happens first, as in the method
        // above.
        Transform toggleCostumePieceEvent = _toggles.Find("Toggle3");
        Toggle togglePackageItems = _toggles.Find("Toggle4").GetComponent<Toggle>();

        // 패키지 아이템을 강제 선택
        if (togglePackageItems != null)
        {
            // Forcing the package toggle on switches the visible panel to index 4 through
            // OnToggleValueChanged.
            togglePackageItems.isOn = true;
        }

        if (toggleCostumePieceEvent != null)
        {
            toggleCostumePieceEvent.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 패키지 상품
    /// <summary>
    /// Reads the package panel through _currentDisplayIndex, so it must be called while panel 4 is
    /// current; it stores the list, rewires every product toggle, shows one per product, keeps the
    /// selection in range and turns the selected toggle on.
    /// </summary>
    public void UpdatePackageProductList(List<PackageProduct> list)
    {
        m_PackageProductList = list;

        Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
        Transform toggles = background.Find("Toggles");

        // The number of toggles comes from the prefab; products beyond that count get no toggle.
        int toggleCount = toggles.childCount;

        // 패키지 아이템에 있는 프로덕트만큼 대치시켜준다
        for (int nIdx = 0; nIdx < toggleCount; nIdx++)
        {
            // Toggles are found by name "Toggle0" up to the child count, and OnValueChangedPackage
            // later reads the index back from the last character of that name.
            Toggle toggle = toggles.Find("Toggle" + nIdx).GetComponent<Toggle>();

            toggle.onValueChanged.RemoveAllListeners();
            // The listener recolors and shows the product when turned on, then asks for the list
            // again.
            toggle.onValueChanged.AddListener(delegate (bool isOn) {
                OnValueChangedPackage(toggle);

                if (isOn)
                {
                    SendPackageProductList();
                }
            });

            // With 3 products and 5 toggles, Toggle0 to Toggle2 are shown and Toggle3 and Toggle4
            // hidden.
            if (nIdx < m_PackageProductList.Count)
            {
                toggle.transform.gameObject.SetActive(true);
            }

            else
            {
                toggle.transform.gameObject.SetActive(false);
            }

            // An empty list gives -1; a selection of 4 with 3 products, or -1 with 2 products,
            // becomes 0; otherwise the previous choice is kept. Running it inside the loop gives
            // the same result every pass.
            if (m_PackageProductList.Count == 0)
            {
                m_nSelectedPackageProduct = -1;
            }

            else if ((m_nSelectedPackageProduct >= m_PackageProductList.Count) || (m_nSelectedPackageProduct < 0))
            {
                m_nSelectedPackageProduct = 0;
            }

            // Setting isOn fires the listener only when the value changes, so a toggle already on
            // is not redrawn here.
            if (nIdx == m_nSelectedPackageProduct)
            {
                toggle.isOn = true;
            }
        }

        // The toggles were hidden at first build and are shown once a list has arrived.
        toggles.gameObject.SetActive(true);

        Button button = background.Find("Button").GetComponent<Button>();

        // With no products there is nothing to buy, so the buy button is hidden.
        if (m_PackageProductList.Count == 0)
        {
            button.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Steps forward and wraps: with 3 products, 2 becomes 0; an empty list does nothing.
    /// </summary>
    private void DisplayPackageNext()
    {
        if (m_PackageProductList.Count == 0)
        {
            return;
        }

        // m_nSelectedPackageProduct is updated before the toggle changes, and DisplayPackage sets
        // the same value again from the toggle's name.
        m_nSelectedPackageProduct++;
        if (m_nSelectedPackageProduct >= m_PackageProductList.Count)
        {
            m_nSelectedPackageProduct = 0;
        }

        // Turning the toggle on redraws the product through its listener; the request afterwards
        // fetches a fresh list.
        SetPackageItems(m_nSelectedPackageProduct);
        SendPackageProductList();
    }

    /// <summary>
    /// Steps back and wraps: 0 becomes Count - 1, so with 3 products 0 goes to 2.
    /// </summary>
    private void DisplayPackagePrev()
    {
        if (m_PackageProductList.Count == 0)
        {
            return;
        }

        // The index goes below zero only for one moment before the wrap below.
        m_nSelectedPackageProduct--;
        if (m_nSelectedPackageProduct < 0)
        {
            m_nSelectedPackageProduct = m_PackageProductList.Count - 1;
        }

        SetPackageItems(m_nSelectedPackageProduct);
        SendPackageProductList();
    }

    /// <summary>
    /// Selects a product by turning its toggle on and leaves the redraw to the toggle listener.
    /// </summary>
    private void SetPackageItems(int nIdx)
    {
        Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
        Transform toggles = background.Find("Toggles");

        Toggle toggle = toggles.Find("Toggle" + nIdx).GetComponent<Toggle>();
        // A toggle already on fires no event, so the product is not redrawn then.
        toggle.isOn = true;
    }


    /// <summary>
    /// Buys the product on screen with product type 2; it needs a stored, non-empty list and a
    /// valid selection.
    /// </summary>
    private void BuyPackageProduct()
    {
        SendPurchaseProductBegin(m_PackageProductList[m_nSelectedPackageProduct].ProductId, m_PackageProductList[m_nSelectedPackageProduct].InAppProductId, 2);
    }

    /// <summary>
    /// Counts a purchase only when the id matches the product on screen: its local BuyCount goes
    /// up, the buy button follows Buyable, and the new count is returned; any other id returns -1
    /// and changes nothing.
    /// </summary>
    public int UpdatePackageProductBuyCount(int productId)
    {
        if (m_PackageProductList[m_nSelectedPackageProduct].ProductId == productId)
        {
            m_PackageProductList[m_nSelectedPackageProduct].BuyCount++;

            Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
            Button button = background.Find("Button").GetComponent<Button>();
            // Buyable is read after the count changes, so the button reflects the product's state
            // after this purchase.
            button.interactable = m_PackageProductList[m_nSelectedPackageProduct].Buyable;

            return m_PackageProductList[m_nSelectedPackageProduct].BuyCount;
        }

        return -1;
    }

    /// <summary>
    /// Returns the price string only if the id is the product on screen, otherwise null.
    /// </summary>
    public string GetPackageProductPrice(int productId)
    {
        if (m_PackageProductList[m_nSelectedPackageProduct].ProductId == productId)
        {
            return m_PackageProductList[m_nSelectedPackageProduct].PriceString;
        }

        return null;
    }

    /// <summary>
    /// Picks the first product with this id; if none matches, the selection stays as it was and
    /// that product's toggle is turned on again.
    /// </summary>
    public void SetPackageToggle(int productId)
    {
        for (int nIdx = 0; nIdx < m_PackageProductList.Count; nIdx++)
        {
            if (m_PackageProductList[nIdx].ProductId == productId)
            {
                m_nSelectedPackageProduct = nIdx;
                break;
            }
        }

        // Must run while panel 4 is current, because the toggle is found through
        // _currentDisplayIndex.
        Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
        Toggle toggle = background.Find("Toggles/Toggle" + m_nSelectedPackageProduct).GetComponent<Toggle>();
        toggle.isOn = true;
    }

    /// <summary>
    /// The index comes from the last character of the toggle's name, so "Toggle3" gives 3 and a
    /// name such as "Toggle12" would give 2.
    /// </summary>
    private void OnValueChangedPackage(Toggle toggle)
    {
        // Int32.Parse throws if the last character is not a digit.
        int nIdx = Int32.Parse(toggle.name.Substring(toggle.name.Length - 1));
        Text text = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn)
        {
            text.color = new Color32(109, 60, 30, 255);
            DisplayPackage(nIdx);
        }

        else
        {
            text.color = new Color32(219, 167, 113, 255);
        }
    }

    /// <summary>
    /// Sets the selection and redraws the banner image, buy button state and price text from the
    /// product at that index.
    /// </summary>
    private void DisplayPackage(int nIdx)
    {
        m_nSelectedPackageProduct = nIdx;

        Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
        // The image comes from the language's resource bundle by the product's ImageName.
        background.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, m_PackageProductList[nIdx].ImageName);

        Button button = background.Find("Button").GetComponent<Button>();
        button.interactable = m_PackageProductList[nIdx].Buyable;
        background.Find("Button/Text").GetComponent<Text>().text = m_PackageProductList[nIdx].PriceString;
    }
    #endregion

    /// <summary>
    /// Colors every toggle label and enables its outline by its own on state, going by name
    /// Toggle0..7 rather than sibling order.
    /// </summary>
    private void ChangeToggleLabel()
    {
        Transform toggles;
        Text toggleText;
        Toggle toggle;
        Outline outline;

        for (int index = 0; index < _displayCount; index++)
        {
            // Needs all eight toggles created by InitDisplay, because it finds them by name.
            toggles = _toggles.Find("Toggle" + index);
            outline = toggles.Find("Label").GetComponent<Outline>();
            toggleText = toggles.Find("Label").GetComponent<Text>();
            toggle = toggles.GetComponent<Toggle>();

            if (toggle.isOn)
            {
                toggleText.color = new Color32(109, 60, 30, 255);
                outline.enabled = true;
            }

            else
            {
                toggleText.color = new Color32(219, 167, 113, 255);
                outline.enabled = false;
            }
        }
    }

    /// <summary>
    /// 0 means nothing to show; a pet instance id of -1 selects the item popup, and any other value
    /// the pet popup for that instance.
    /// </summary>
    private void CreateInfoPopup(int ID, int petInstanceID = -1)
    {
        // Callers pass 0 when no item matched an entry.
        if (ID == 0) { return; }

        // 아이템일 경우
        if (petInstanceID == -1)
        {
            RectTransform rectTransform = null;
            Transform transform = null;
            Item item = null;
            // A new item popup is created on each call, under _popupBackground; the field keeps
            // only the latest one, which the close button destroys.
            _popupItemInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "PopupInfo")).transform;
            transform = _popupItemInfo.Find("ImageItemInfo");
            rectTransform = _popupItemInfo.GetComponent<RectTransform>();
            rectTransform.SetParent(_popupBackground);
            rectTransform.name = "PopupInfo";
            rectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rectTransform.offsetMax = new Vector2(0f, 0f);
            rectTransform.offsetMin = new Vector2(0f, 0f);
            rectTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            transform.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
            transform.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
            transform.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            // DestroyInfoPopup removes both the item popup and the pet popup.
            transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(DestroyInfoPopup);
            // ID must exist in ItemList, since the fields below are read from the result.
            item = Config.instance.ItemList.Find(match => match.ItemId == ID);
            transform.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
            transform.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            transform.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
            transform.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;
            transform.Find("ItemName").GetComponent<Text>().text = item.Name;
            transform.Find("Item/ImageEquipment").gameObject.SetActive(true);

            // A required level above the character's total level is shown in the Warning color; an
            // unset requirement is shown in Normal.
            if (item.CsRequiredHeroLevel != null && item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                transform.Find("Item/TextLvl").GetComponent<Text>().text = GetTextColor(ColorType.Warning, Config.instance.Dic["A03_TXT_058"]);
                transform.Find("Item/TextLvl/Text").GetComponent<Text>().text = GetTextColor(ColorType.Warning, string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString()));
            }

            else
            {
                transform.Find("Item/TextLvl").GetComponent<Text>().text = GetTextColor(ColorType.Normal, Config.instance.Dic["A03_TXT_058"]);
                // A null nullable level prints as an empty string, so with no requirement the
                // formatted text has an empty number.
                transform.Find("Item/TextLvl/Text").GetComponent<Text>().text = GetTextColor(ColorType.Normal, string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString()));
            }

            transform.Find("TextDescription").GetComponent<Text>().text = item.Description;
        }

        // 펫일 경우
        else
        {
            // Both lookups must succeed, since pet and petInstance are read below without checks.
            Pet pet = Config.instance.PetList.Find(match => match.PetId == ID);
            PetInstance petInstance = Config.instance.PetInstanceList.Find(match => match.PetInstanceId == petInstanceID);

            // Unlike the item popup, the pet popup is created once, placed under the scene object
            // named Canvas2, and reused; closing it only hides it.
            if (_popupPetInfo == null)
            {
                _popupPetInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupPetInfo").transform);
                _popupPetInfo.name = "PopupPetInfo";
                RectTransform rectTransform = _popupPetInfo.GetComponent<RectTransform>();
                // GameObject.Find searches the scene for an active object with that name.
                rectTransform.SetParent(GameObject.Find("Canvas2").transform);
                rectTransform.anchoredPosition3D = new Vector3(1f, 1f, 1f);
                rectTransform.offsetMax = new Vector2(0f, 0f);
                rectTransform.offsetMin = new Vector2(0f, 0f);
                rectTransform.localScale = new Vector3(1f, 1f, 1f);
                rectTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }

            // Raised to the top sibling so it draws over other children of its parent.
            _popupPetInfo.gameObject.SetActive(true);
            // The attribute arrays and the value arrays below must keep the same order, because
            // InitPetOptions pairs them by position.
            _popupPetInfo.SetAsLastSibling();
            Attribute[] petAdditionalOptions = null;
            Attribute[] petBasicOptions = null;
            PetLevel petLevel = null;
            Transform additionalOption = _popupPetInfo.Find("AdditionalOption");
            Transform basicOption = _popupPetInfo.Find("BasicOption");
            Transform optionSection = basicOption.Find("Sections/OptionSection");
            Transform raritySection = additionalOption.Find("RaritySection");
            float[] petBasicOptionsOfLevel = null;
            float[] petAdditionalOptionsOfInstance = null;

            // Thirteen instance-rolled attributes, each paired with its value at the same position
            // in petAdditionalOptionsOfInstance.
            petAdditionalOptions = new Attribute[] {
                Attribute.DamageReflex,
                Attribute.HpPerHit,
                Attribute.DamageReduction,
                Attribute.HpAmp,
                Attribute.Dodge,
                Attribute.AddDamage,
                Attribute.Accuracy,
                Attribute.Critical,
                Attribute.MagicalDefenseAmp,
                Attribute.MagicalOffenseAmp,
                Attribute.MaxHp,
                Attribute.PhysicalDefenseAmp,
                Attribute.PhysicalOffenseAmp
            };
            petBasicOptions = new Attribute[] {
                Attribute.PhysicalOffense,
                Attribute.MagicalOffense,
                Attribute.PhysicalDefense,
                Attribute.MagicalDefense,
                Attribute.Accuracy,
                Attribute.MoveSpeed,
                Attribute.AddDamage,
                Attribute.Dodge,
                Attribute.HpAmp,
                Attribute.HpPerHit,
                Attribute.MaxHp
            };
            // Stats come from the first level entry, so the popup shows the pet at its starting
            // level.
            petLevel = pet.PetLevelList[0];
            // A value missing from the instance becomes 0, and InitPetOptions hides any row whose
            // value is not above 0.
            petAdditionalOptionsOfInstance = new float[]
            {
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReflex)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReflex)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpPerHit)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpPerHit)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReduction)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReduction)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Dodge)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Dodge)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.AddDamage)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.AddDamage)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Accuracy)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Accuracy)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Critical)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Critical)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MaxHp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MaxHp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp)).Value
            };
            // Eleven base stats in the same order as petBasicOptions.
            petBasicOptionsOfLevel = new float[]
            {
                petLevel.PhysicalOffense,
                petLevel.MagicalOffense,
                petLevel.PhysicalDefense,
                petLevel.MagicalDefense,
                petLevel.Accuracy,
                petLevel.MoveSpeed,
                petLevel.AddDamage,
                petLevel.Dodge,
                petLevel.HpAmp,
                petLevel.HpPerHit,
                petLevel.MaxHp
            };

            basicOption.Find("Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);
            basicOption.Find("Sections/PetSection/TextBP").gameObject.SetActive(false);
            additionalOption.Find("RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
            basicOption.Find("Sections/ButtonSection/ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_039"];
            basicOption.Find("Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_038"];
            basicOption.Find("Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
            // The frame number is PhaseId + 1 with two digits, so phase 2 loads "grd_03".
            basicOption.Find("Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (pet.PhaseId + 1).ToString("D2"));
            basicOption.Find("Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + petLevel.PetId);
            basicOption.Find("Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], petLevel.Level);
            basicOption.Find("Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
            // The value is set even though TextBP was hidden above.
            basicOption.Find("Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = "0";
            basicOption.Find("Sections/PetSection/TextGrade").GetComponent<Text>().text = pet.TypeName;
            basicOption.Find("Sections/PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];
            // The "#,###,##0" format prints 1234567 as "1,234,567" and 0 as "0".
            basicOption.Find("Sections/PriceSection/TextPrice/TextValue").GetComponent<Text>().text = pet.PetLevelList.Find(a => a.Level == petLevel.Level).DisassembleHeart.ToString("#,###,##0");
            basicOption.Find("Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
            basicOption.Find("Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_189"];
            basicOption.Find("Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_190"];
            basicOption.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = pet.RequiredHeroLevel.ToString();
            basicOption.Find("Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];
            ColorType colorType = ColorType.Normal;

            // PhaseId + 1 of 1, 2 or 3 picks Magic, Rare or Unique; any other value keeps Normal.
            switch (pet.PhaseId + 1)
            {
                case 1:
                    colorType = ColorType.Magic;
                    break;

                case 2:
                    colorType = ColorType.Rare;
                    break;

                case 3:
                    colorType = ColorType.Unique;
                    break;
            }

            // GetTextColor wraps the name in the chosen color tag.
            basicOption.Find("TextName").GetComponent<Text>().text = GetTextColor(colorType, pet.Name);
            InitPetOptions(petAdditionalOptions, petAdditionalOptionsOfInstance, raritySection);
            InitPetOptions(petBasicOptions, petBasicOptionsOfLevel, optionSection);

            Transform basicOptions = _popupPetInfo.Find("BasicOption");
            basicOptions.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            // The pet popup is hidden, not destroyed, so it can be reused on the next call.
            basicOptions.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (_popupPetInfo != null)
                {
                    _popupPetInfo.gameObject.SetActive(false);
                }
            });

            // Disassemble and equip are hidden because this popup only previews a reward.
            basicOptions.Find("Sections/ButtonSection/ButtonDisassemble").gameObject.SetActive(false);
            basicOptions.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hooks a bar toggle to OnToggleValueChanged, which handles both on and off events.
    /// </summary>
    private void CreateToggleListener(string path)
    {
        Toggle toggle = _popupBackground.FindChild(path).GetComponent<Toggle>();
        toggle.onValueChanged.RemoveAllListeners();
        // The toggle's own on state is passed along, but OnToggleValueChanged decides by its name
        // and the current index.
        toggle.onValueChanged.AddListener(isOn =>
        {
            OnToggleValueChanged(toggle, isOn);
        });
    }

    /// <summary>
    /// Destroys whichever popups exist; a destroyed Unity object compares equal to null afterwards,
    /// so the next pet click creates a new pet popup.
    /// </summary>
    private void DestroyInfoPopup()
    {
        if (_popupItemInfo != null)
        {
            Destroy(_popupItemInfo.gameObject);
        }

        // Covers the pet popup too, because the item popup's close button is wired to this method.
        if (_popupPetInfo != null)
        {
            Destroy(_popupPetInfo.gameObject);
        }
    }

    /// <summary>
    /// Builds the bar: creates Toggle0..7, reorders them by the server event list, labels and wires
    /// them, and shows only those whose event is running.
    /// </summary>
    private void InitDisplay()
    {
        GameObject toggleAsset = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "Toggle0");
        // Labels line up with toggle numbers, so entry 3 labels Toggle3.
        string[] toggleLabelList =
        {
            Config.instance.Dic["A35_BTN_008"],
            Config.instance.Dic["A35_BTN_005"],
            Config.instance.Dic["A35_BTN_003"],
            Config.instance.Dic["A35_BTN_029"],
            Config.instance.Dic["A35_BTN_013"],
            Config.instance.Dic["A35_BTN_027"],
            Config.instance.Dic["A35_BTN_028"],
            Config.instance.Dic["A35_BTN_030"],
        };

        Transform toggles = _popupBackground.Find("Toggles");

        // 하단바 중앙 모드에 표시되는 체크박스 UI를 표시 가능한 컨텐츠 수만큼 생성
        for (int index = 0; index < _displayCount; index++)
        {
            // All eight come from one prefab and are named by index, which OnToggleValueChanged
            // later reads back.
            Transform toggle = Instantiate(toggleAsset).transform;
            RectTransform rect = toggle.GetComponent<RectTransform>();
            toggle.SetParent(toggles);
            toggle.name = "Toggle" + index;
            rect.localScale = new Vector3(1, 1, 1);
            rect.anchoredPosition3D = new Vector3(0, 0, 0);
            // GetComponentInParent finds the ToggleGroup on the toggle's new parent chain, so only
            // one bar toggle can be on at a time.
            toggle.GetComponent<Toggle>().group = toggle.GetComponentInParent<ToggleGroup>();
        }

        // Each listed event moves its toggle to the end, so listed toggles follow the list's order
        // and unlisted ones stay in front; ids [4, 7] give Toggle2..7, then Toggle1, then Toggle0.
        for (int index = 0; index < Config.instance.EventList.Count; index++)
        {
            switch (Config.instance.EventList[index].EventId)
            {
                case 1:
                    toggles.Find("Toggle2").SetAsLastSibling();
                    break;

                case 2:
                    toggles.Find("Toggle3").SetAsLastSibling();
                    break;

                case 3:
                    toggles.Find("Toggle4").SetAsLastSibling();
                    break;

                case 4:
                    toggles.Find("Toggle1").SetAsLastSibling();
                    break;

                case 5:
                    toggles.Find("Toggle5").SetAsLastSibling();
                    break;

                case 6:
                    toggles.Find("Toggle6").SetAsLastSibling();
                    break;

                case 7:
                    toggles.Find("Toggle0").SetAsLastSibling();
                    break;

                case 8:
                    toggles.Find("Toggle7").SetAsLastSibling();
                    break;
            }
        }

        // 하단바 각 컨텐츠 중앙의 체크박스에 후처리를 해줌
        for (int index = 0; index < _displayCount; index++)
        {
            bool isActive = false;

            // Labels are set by name, so the new order does not affect which label a toggle gets.
            _popupBackground.Find("Toggles/Toggle" + index + "/Label").GetComponent<Text>().text = toggleLabelList[index];
            // Every toggle gets a listener, including ones hidden below.
            CreateToggleListener("Toggles/Toggle" + index);

            // 만료일자에 따른 리스트 표시 상태 지정
            switch (index)
            {
                // 첫 결제
                case 0:
                    // Active when start date ≤ today ≤ end date, compared as dates: starting day 1
                    // and ending day 5, the toggle shows from day 1 through day 5 and hides on day
                    // 6.
                    isActive = ((Config.instance.FirstChargeEvent.StartTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0) && ((Config.instance.FirstChargeEvent.EndTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0);
                    break;

                // 레벨 업 패키지
                case 1:
                    isActive = ((Config.instance.LevelUpPackageEvent.StartTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0) && ((Config.instance.LevelUpPackageEvent.EndTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0);
                    break;

                // 던전 마스터
                case 2:
                    isActive = ((Config.instance.DungeonKingEvent.StartTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0) && ((Config.instance.DungeonKingEvent.EndTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0);
                    break;

                // 복 주머니
                case 3:
                    // A missing event hides the toggle; the end test uses the full RewardEndTime
                    // against today's midnight, so an end of 12:00 today gives 0.5 days and the
                    // toggle stays.
                    isActive = Config.instance.LuckyBagEvent != null && ((Config.instance.LuckyBagEvent.StartTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0 && (Config.instance.LuckyBagEvent.RewardEndTime - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0);
                    break;

                // 패키지 상품
                // 기간 제한이 없으므로 항상 true
                case 4:
                    isActive = true;
                    break;

                // 레벨 업 패키지 이벤트 2
                case 5:
                    isActive = ((Config.instance.LevelUpPackageEvent2.StartTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0) && ((Config.instance.LevelUpPackageEvent2.EndTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0);
                    break;

                // 레벨 업 패키지 이벤트 3
                case 6:
                    isActive = ((Config.instance.LevelUpPackageEvent3.StartTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays <= 0) && ((Config.instance.LevelUpPackageEvent3.EndTime.Date - Config.instance.GameConfig.GetCurrentServerTime().Date).TotalDays >= 0);
                    break;

                // 스타터 패키지
                case 7:
                    // The starter toggle shows only while the type-7 product exists and is
                    // unbought.
                    isActive = Config.instance.PurchaseProductList.Find(type => type.Type == 7) != null && Config.instance.PurchaseProductList.Find(type => type.Type == 7).BuyCount == 0;
                    break;
            }

            // Hidden toggles are left out of SetToggle's index and of the fallback loop in
            // ChangeDisplay.
            _popupBackground.Find("Toggles/Toggle" + index).gameObject.SetActive(isActive);
        }
    }

    // 해당 함수는 펫 정보창에 사용됩니다
    private void InitPetOptions(Attribute[] attributes, float[] options, Transform parent)
    {
        // Each attribute index's option row is hidden; an index with no row yet is skipped.
        for (int index = 0; index < attributes.Length; index++)
        {
            // Rows are keyed by position in the attribute array, so each index reuses the same row
            // on later calls.
            Transform oldOption = parent.Find("TextOption" + index);
            if (oldOption != null)
                oldOption.gameObject.SetActive(false);
        }

        // Only values above 0 get a visible row; a missing row is created from the TextOpt prefab
        // and kept for reuse.
        for (int index = 0; index < attributes.Length; index++)
        {
            if (options[index] > 0)
            {
                // Rows are looked up by the name given when they were created.
                Transform textOption = parent.Find("TextOption" + index);
                string value = string.Empty;

                if (textOption == null)
                {
                    GameObject gameObject = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt"));
                    // Index 1 is the first child, because GetComponentsInChildren lists the
                    // object's own RectTransform first.
                    RectTransform rectTransform = gameObject.GetComponentsInChildren<RectTransform>()[1];
                    // Setting parent keeps the world transform, so position and scale are reset
                    // right after.
                    gameObject.transform.parent = parent;
                    gameObject.GetComponent<LayoutElement>().preferredWidth = 220;
                    gameObject.GetComponent<LayoutElement>().preferredHeight = 40f;
                    gameObject.GetComponent<RectTransform>().pivot = Vector2.up;
                    gameObject.layer = LayerMask.NameToLayer("UI");
                    gameObject.name = "TextOption" + index;
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = Vector3.one;
                    rectTransform.anchorMax = rectTransform.anchorMin = 0.5f * Vector2.up + Vector2.right;
                    rectTransform.anchoredPosition = 20 * Vector2.right;
                    rectTransform.gameObject.layer = LayerMask.NameToLayer("UI");
                    rectTransform.sizeDelta = 50 * Vector2.up + 275 * Vector2.right;
                    textOption = gameObject.transform;
                }

                // Amp attributes are shown divided by 100 through A03_TXT_203, so 1250 becomes
                // "12.5"; all other values are shown as grouped integers.
                if (attributes[index] == Attribute.HpAmp ||
                    attributes[index] == Attribute.MagicalDefenseAmp ||
                    attributes[index] == Attribute.MagicalOffenseAmp ||
                    attributes[index] == Attribute.PhysicalDefenseAmp ||
                    attributes[index] == Attribute.PhysicalOffenseAmp)
                {
                    value = string.Format(Config.instance.Dic["A03_TXT_203"], (options[index] / 100.0f).ToString());
                }

                else
                {
                    // The format prints 1500 as "1,500".
                    value = options[index].ToString("#,###,##0");
                }

                textOption.GetComponent<Text>().text = Config.instance.GetAttrName(Convert.ToInt32(attributes[index]));
                // The first Text in the row is the name label on the root, the second the value
                // label on the child.
                textOption.GetComponentsInChildren<Text>()[1].text = value;
                textOption.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills the existing pet popup for a pet offered in PickPetAvailableProductList, using the
    /// instance tied to that offer; _popupPetInfo must already exist.
    /// </summary>
    private void InitPetString(Pet pet)
    {
        Attribute[] petAdditionalOptions = null;
        Attribute[] petBasicOptions = null;
        PetLevel petLevel = null;
        Transform additionalOption = _popupPetInfo.Find("AdditionalOption");
        Transform basicOption = _popupPetInfo.Find("BasicOption");
        Transform optionSection = basicOption.Find("Sections/OptionSection");
        Transform raritySection = additionalOption.Find("RaritySection");
        float[] petBasicOptionsOfLevel = null;
        float[] petAdditionalOptionsOfInstance = null;

        petAdditionalOptions = new Attribute[] {
            Attribute.DamageReflex,
            Attribute.HpPerHit,
            Attribute.DamageReduction,
            Attribute.HpAmp,
            Attribute.Dodge,
            Attribute.AddDamage,
            Attribute.Accuracy,
            Attribute.Critical,
            Attribute.MagicalDefenseAmp,
            Attribute.MagicalOffenseAmp,
            Attribute.MaxHp,
            Attribute.PhysicalDefenseAmp,
            Attribute.PhysicalOffenseAmp
        };
        petBasicOptions = new Attribute[] {
            Attribute.PhysicalOffense,
            Attribute.MagicalOffense,
            Attribute.PhysicalDefense,
            Attribute.MagicalDefense,
            Attribute.Accuracy,
            Attribute.MoveSpeed,
            Attribute.AddDamage,
            Attribute.Dodge,
            Attribute.HpAmp,
            Attribute.HpPerHit,
            Attribute.MaxHp
        };

        PickPetAvailableProduct product = null;
        PetInstance petInstance = null;
        petLevel = pet.PetLevelList[0];
        // The pet must have an entry in PickPetAvailableProductList, and that entry's instance
        // must exist, since both results are read without checks.
        product = Config.instance.PickPetAvailableProductList.Find(match => match.PetId == pet.PetId);
        petInstance = Config.instance.PetInstanceList.Find(match => match.PetInstanceId == product.PetInstanceId);
        petAdditionalOptionsOfInstance = new float[]
        {
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReflex)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReflex)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpPerHit)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpPerHit)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReduction)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.DamageReduction)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.HpAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Dodge)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Dodge)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.AddDamage)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.AddDamage)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Accuracy)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Accuracy)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Critical)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.Critical)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MaxHp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.MaxHp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp)) == null ? 0 : petInstance.PetInstanceAttrList.Find(match => match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp)).Value
        };
        petBasicOptionsOfLevel = new float[]
        {
                petLevel.PhysicalOffense,
                petLevel.MagicalOffense,
                petLevel.PhysicalDefense,
                petLevel.MagicalDefense,
                petLevel.Accuracy,
                petLevel.MoveSpeed,
                petLevel.AddDamage,
                petLevel.Dodge,
                petLevel.HpAmp,
                petLevel.HpPerHit,
                petLevel.MaxHp
        };

        basicOption.Find("Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);
        basicOption.Find("Sections/PetSection/TextBP").gameObject.SetActive(false);
        additionalOption.Find("RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
        basicOption.Find("Sections/ButtonSection/ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_039"];
        basicOption.Find("Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_038"];
        basicOption.Find("Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
        basicOption.Find("Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (pet.PhaseId + 1).ToString("D2"));
        basicOption.Find("Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + petLevel.PetId);
        basicOption.Find("Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], petLevel.Level);
        basicOption.Find("Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        basicOption.Find("Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = "0";
        basicOption.Find("Sections/PetSection/TextGrade").GetComponent<Text>().text = pet.TypeName;
        basicOption.Find("Sections/PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];
        basicOption.Find("Sections/PriceSection/TextPrice/TextValue").GetComponent<Text>().text = pet.PetLevelList.Find(a => a.Level == petLevel.Level).DisassembleHeart.ToString("#,###,##0");
        basicOption.Find("Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        basicOption.Find("Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_189"];
        basicOption.Find("Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_190"];
        basicOption.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = pet.RequiredHeroLevel.ToString();
        basicOption.Find("Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];
        ColorType colorType = ColorType.Normal;

        // Maps PhaseId itself: 1 is Magic, 2 Rare, 3 Unique, and anything else stays Normal.
        switch (pet.PhaseId)
        {
            case 1:
                colorType = ColorType.Magic;
                break;

            case 2:
                colorType = ColorType.Rare;
                break;

            case 3:
                colorType = ColorType.Unique;
                break;
        }

        basicOption.Find("TextName").GetComponent<Text>().text = GetTextColor(colorType, pet.Name);
        InitPetOptions(petAdditionalOptions, petAdditionalOptionsOfInstance, raritySection);
        InitPetOptions(petBasicOptions, petBasicOptionsOfLevel, optionSection);
    }

    /// <summary>
    /// Resets selection and build state and caches the popup's root and toggle bar nodes that every
    /// later step reads.
    /// </summary>
    private void InitVariables()
    {
        // -1 never equals a parsed toggle number, so the first toggle turned on always builds a
        // panel.
        _currentDisplayIndex = -1;
        _isInit = new bool[_displayCount];
        _popupBackground = transform.Find("PopupBackground");
        _selectedIndex = -1;
        _toggles = _popupBackground.Find("Toggles");
    }

    /// <summary>
    /// Sizes both panel arrays and preloads every panel prefab before any toggle can select a
    /// panel.
    /// </summary>
    private void LoadResources()
    {
        _displayAssets = new GameObject[_displayCount];
        _displayObjects = new Transform[_displayCount];

        for (int index = 0; index < _displayCount; index++)
        {
            // Names at 1, 5 and 6 repeat, so the same prefab is loaded for those slots.
            _displayAssets[index] = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", _displayNames[index]);
        }
    }

    /// <summary>
    /// Handles bar toggle events: reverts while a reward request is pending, ignores events for the
    /// current index, and otherwise switches panels.
    /// </summary>
    private void OnToggleValueChanged(Toggle toggle, bool isOn)
    {
        // While a reward request is pending the previous toggle is turned back on; a reward click
        // is only possible on a shown panel, so _beforeSelectedToggle has been set by then.
        if (_selectedIndex != -1)
        {
            _beforeSelectedToggle.isOn = true;
            return;
        }

        int newNumber;

        // The text after "Toggle" (six characters) is the panel number, so "Toggle5" gives 5; any
        // other name fails to parse and is logged.
        if (int.TryParse(toggle.name.Substring(6), out newNumber))
        {
            // The ToggleGroup turns the old toggle off before the new one's listener runs, and
            // that off event still carries the current index, so it returns here.
            if (_currentDisplayIndex == newNumber)
            {
                return;
            }

            // The toggle is remembered before the panel changes, for the revert above.
            _beforeSelectedToggle = toggle;
            _currentDisplayIndex = newNumber;
            ChangeToggleLabel();
            ChangeDisplay();
        }

        else
        {
            Debug.LogError("PopupNewServerControl : OnToggleValueChanged");
        }
    }

    /// <summary>
    /// Guards a single claim at a time: a second click while one is pending returns, and the
    /// clicked row's index is stored so the Receive* callback knows which row to update.
    /// </summary>
    private void SendRewardReceive(SendEventRewardReceiveDelegate action, int entryID, int index)
    {
        // -1 means no claim is pending; any row index means the owner has not answered yet.
        if (_selectedIndex != -1)
        {
            return;
        }

        // When the character has a FullMoonBuffId above 0, claiming lucky-bag entry 1 first asks
        // for confirmation; the lock and the request happen only if the first button is chosen.
        if (Config.instance.SelectedPlayCharacter.FullMoonBuffId > 0 && action == SendLuckyBagEventRewardReceive && entryID == 1)
        {
            Confirm(Config.instance.Dic["A35_TXT_066"], Config.instance.Dic["A03_BTN_011"], Config.instance.Dic["A03_BTN_012"], () =>
            {
                _selectedIndex = index;
                action(entryID);
            }, null);
            return;
        }

        // The lock is taken before the event fires, so a callback that arrives during the event
        // call still finds the index.
        _selectedIndex = index;
        action(entryID);
    }

    /// <summary>
    /// Applies one button state to a row of the current panel, or to the panel itself for panels 0
    /// and 3; the notice marks are refreshed on every call.
    /// </summary>
    private void UpdateButton(ButtonType type, int index)
    {
        Transform background = _displayObjects[_currentDisplayIndex].Find("Background");
        // For index -1 there is no such row and item stays null; only the row-based cases read it.
        Transform item = background.Find("Frame/Scroll View/Viewport/Content/Item" + index);
        // Refreshing marks here keeps the bar's notices in step with every state change.
        UpdateTogglesMark();

        switch (_currentDisplayIndex)
        {
            // 첫 결제
            case 0:
                background.Find("Frame/Buttons/Button_Get").gameObject.SetActive(type == ButtonType.Get);
                background.Find("Frame/Buttons/Button_Purchase").gameObject.SetActive(type == ButtonType.Purchase);
                background.Find("Frame/Buttons/Button_Receive").gameObject.SetActive(type == ButtonType.Receive);
                break;

            // 레벨 업 패키지
            case 1:
                case 5:
                case 6:

                // Panels 1, 5 and 6 share this branch; Interactable shows Receive but disabled, so
                // Receive is clickable only for the Receive state.
                item.Find("Description/Item/Buttons/Button_Receive").GetComponent<Button>().interactable = type == ButtonType.Receive;
                item.Find("Description/Item/Buttons/Button_Deadline").gameObject.SetActive(type == ButtonType.Deadline);
                item.Find("Description/Item/Buttons/Button_Fail").gameObject.SetActive(type == ButtonType.Fail);
                item.Find("Description/Item/Buttons/Button_Get").gameObject.SetActive(type == ButtonType.Get);
                item.Find("Description/Item/Buttons/Button_Receive").gameObject.SetActive(type == ButtonType.Receive || type == ButtonType.Interactable);
                break;

            // 던전 마스터
            case 2:
                // The clear-count rows show exactly one of Fail, Get, Rank or Receive.
                item.Find("Description/Item/Buttons/Button_Fail").gameObject.SetActive(type == ButtonType.Fail);
                item.Find("Description/Item/Buttons/Button_Get").gameObject.SetActive(type == ButtonType.Get);
                item.Find("Description/Item/Buttons/Button_Rank").gameObject.SetActive(type == ButtonType.Rank);
                item.Find("Description/Item/Buttons/Button_Receive").gameObject.SetActive(type == ButtonType.Receive);
                break;

            // 복 주머니
            case 3:
                // Recounts the bag items each time and redraws the ribbon and every row, so this
                // case ignores both arguments.
                int bagItemCount = Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.LuckyBagEvent.LuckyBagItemId);
                background.Find("Frame/Ribbon/Description").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_007"], bagItemCount);

                for (int entryIndex = 0; entryIndex < Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Count; entryIndex++)
                {
                    LuckyBagEventRewardEntry entry = Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Find(match => match.EntryId == entryIndex + 1);

                    // 개수 제한이 없는 아이템
                    if (entry.ExchangeableCount == 0)
                    {
                        // ExchangeableCount 0 means no limit: a row can be claimed whenever the
                        // bag count reaches its requirement.
                        background.Find("Frame/Scroll View/Viewport/Content/Item" + entryIndex + "/Description/Item/Buttons/Button_Receive").GetComponent<Button>().interactable = bagItemCount >= entry.RequiredLuckyBagCount;
                    }

                    // 개당 교환할 수 있는 아이템 수 설정 
                    else
                    {
                        // Limited rows also need remaining exchanges: with 10 bags, 5 required, 3
                        // allowed and 3 already taken, 0 remain and the button is disabled.
                        background.Find("Frame/Scroll View/Viewport/Content/Item" + entryIndex + "/Description/Item/Buttons/Button_Receive").GetComponent<Button>().interactable = bagItemCount >= entry.RequiredLuckyBagCount && (entry.ExchangeableCount - entry.RewardCount) > 0;
                    }

                    // The remaining-count label is shown only for limited rows, in one color while
                    // some remain and another at zero.
                    background.Find("Frame/Scroll View/Viewport/Content/Item" + entryIndex + "/Title/TextCount").gameObject.SetActive(entry.ExchangeableCount > 0);
                    background.Find("Frame/Scroll View/Viewport/Content/Item" + entryIndex + "/Title/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A35_TXT_073"], (entry.ExchangeableCount - entry.RewardCount).ToString());
                    background.Find("Frame/Scroll View/Viewport/Content/Item" + entryIndex + "/Title/TextCount").GetComponent<Text>().color = (entry.ExchangeableCount - entry.RewardCount) > 0 ? new Color(255, 255, 255, 255) : new Color(255, 0, 0, 255);
                }
                break;

            // 패키지
            case 4:
                // Package rows have no per-row buttons to update.
                break;
        }
    }

    /// <summary>
    /// Clears every notice mark, then marks a toggle when a reward can be claimed on its panel; the
    /// lucky-bag and starter toggles never get one.
    /// </summary>
    private void UpdateTogglesMark()
    {
        Transform toggles = _popupBackground.Find("Toggles");

        for (int index = 0; index < toggles.childCount; index++)
        {
            // Marks are found by the names Toggle0 up to the child count, not by sibling order.
            toggles.Find("Toggle" + index.ToString() + "/ContentsNoticeMark").gameObject.SetActive(false);
        }

        if (Config.instance.FirstChargeEvent.FirstChargeEventRewardReceived == false)
        {
            toggles.Find("Toggle0/ContentsNoticeMark").gameObject.SetActive(true);
        }

        // Level-up toggles 1, 5 and 6 are marked only while time remains and some entry is reached
        // but unclaimed; the clear-count toggle below has no time test.
        if (Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime - Time.realtimeSinceStartup > 0)
        {
            for (int index = 0; index < Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Count; index++)
            {
                LevelUpPackageEventEntry entry = Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Find(match => match.EntryId == index + 1);

                if (Config.instance.SelectedPlayCharacter.TotalLevel >= entry.RequiredHeroLevel && entry.IsRewarded == false)
                {
                    toggles.Find("Toggle1/ContentsNoticeMark").gameObject.SetActive(true);
                    break;
                }
            }
        }
        if (Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime - Time.realtimeSinceStartup > 0)
        {
            for (int index = 0; index < Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Count; index++)
            {
                LevelUpPackageEvent2Entry entry = Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Find(match => match.EntryId == index + 1);

                if (Config.instance.SelectedPlayCharacter.TotalLevel >= entry.RequiredHeroLevel && entry.IsRewarded == false)
                {
                    toggles.Find("Toggle5/ContentsNoticeMark").gameObject.SetActive(true);
                    break;
                }
            }
        }
        if (Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime - Time.realtimeSinceStartup > 0)
        {
            for (int index = 0; index < Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Count; index++)
            {
                LevelUpPackageEvent3Entry entry = Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Find(match => match.EntryId == index + 1);

                if (Config.instance.SelectedPlayCharacter.TotalLevel >= entry.RequiredHeroLevel && entry.IsRewarded == false)
                {
                    toggles.Find("Toggle6/ContentsNoticeMark").gameObject.SetActive(true);
                    break;
                }
            }
        }
        // Marks Toggle2 when any entry's required clear count is reached and the entry is not yet
        // rewarded.
        for (int index = 0; index < Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Count; index++)
        {
            DungeonKingEventEntry entry = Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Find(match => match.EntryId == index + 1);

            if (Config.instance.DungeonKingEvent.DungeonKingEventClearCount >= entry.RequiredClearCount && entry.IsRewarded == false)
            {
                toggles.Find("Toggle2/ContentsNoticeMark").gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// On success the first-charge panel shows Get; the lock is cleared either way.
    /// </summary>
    public void ReceiveFirstChargeEventRewardReceive(bool isSucceeded)
    {
        if (isSucceeded)
        {
            UpdateButton(ButtonType.Get, -1);
        }

        // Clearing -1 even on failure lets the user try again.
        _selectedIndex = -1;
    }

    /// <summary>
    /// On success the stored row shows Get; on the lucky-bag panel UpdateButton recomputes every
    /// row from Config data instead.
    /// </summary>
    public void ReceiveLuckyBagEventRewardReceive(bool isSucceeded)
    {
        if (isSucceeded)
        {
            UpdateButton(ButtonType.Get, _selectedIndex);
        }

        _selectedIndex = -1;
    }

    public void ReceiveDungeonKingEventRewardReceive(bool isSucceeded)
    {
        if (isSucceeded)
        {
            UpdateButton(ButtonType.Get, _selectedIndex);
        }

        _selectedIndex = -1;
    }

    public void ReceiveLevelUpPackageEventRewardReceive(bool isSucceeded)
    {
        if (isSucceeded)
        {
            UpdateButton(ButtonType.Get, _selectedIndex);
        }

        _selectedIndex = -1;
    }

    // 함수를 통해 전달받은 개체를 인지하지만 실제로 활용은 따로 하지 않는다.
    public void ReceiveLuckyBagAcquired()
    {

    }

    /// <summary>
    /// Empty body; a call has no effect on the popup.
    /// </summary>
    public void ReceiveDungeonKingEventClearCountChanged()
    {

    }


    /// <summary>
    /// The index counts active toggles only, in sibling order: with Toggle0 and Toggle2 hidden,
    /// index 0 is the first visible toggle in the order InitDisplay left.
    /// </summary>
    public void SetToggle(int toggleIndex)
    {
        _popupBackground.Find("Toggles").GetComponentsInChildren<Toggle>(false)[toggleIndex].isOn = true;
    }

    /// <summary>
    /// Finds the toggle by name, so hidden toggles are reachable here too.
    /// </summary>
    public void SetToggle(string toggleName)
    {
        _popupBackground.Find("Toggles/" + toggleName).GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Wraps the message in a rich-text color tag for a Text component; a value outside the listed
    /// cases returns an empty string and the message is dropped.
    /// </summary>
    private string GetTextColor(ColorType colorType, string message)
    {
        switch (colorType)
        {
            // Every current ColorType value has its own case, so the default is reached only by
            // values outside the enum.
            default:
                return string.Empty;

            // White
            case ColorType.Normal:
                return "<color=#FFFFFFFF>" + message + "</color>";

            // Green
            case ColorType.Magic:
                return "<color=#74E521FF>" + message + "</color>";

            // Blue
            case ColorType.Rare:
                return "<color=#10D5FFFF>" + message + "</color>";

            // Purple
            case ColorType.Unique:
                return "<color=#FC29FFFF>" + message + "</color>";

            // Red
            case ColorType.Warning:
                return "<color=#FF0000FF>" + message + "</color>";
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

public class PopupChargeDiaControl : MonoBehaviour
{
    /// <summary>
    /// Found by object name in Awake and used only by DisplayPrivilege to open the VIP popup.
    /// </summary>
    private GameUI _gameUI;

    /// <summary>
    /// Root of the main charge panel. InitString, InitDisplay and the item code all search under it
    /// by child path, so Awake must set it before calling them.
    /// </summary>
    private Transform m_trnfBg;
    /// <summary>
    /// Purchase confirmation popup. DisplayBuyItemAlert shows it, and CloseBuyItemAlert or
    /// SendPurchaseProductBegin hides it again.
    /// </summary>
    private Transform m_trnfAlert;

    /// <summary>
    /// Set in OnCreateItem and added to the stored server time to give curTime, the estimated
    /// current server time used for the sale window checks.
    /// </summary>
    private System.TimeSpan timespan;
    private System.DateTime curTime;
    /// <summary>
    /// Product id of the row whose confirmation is open. The OK handler reads it when clicked, and
    /// CloseBuyItemAlert sets it to -1 to mean that no product is selected.
    /// </summary>
    private int productId;

    private void Awake()
    {
        // The two Find calls below must succeed before the Init calls run, since every later
        // lookup starts from these transforms.
        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();

        m_trnfBg = transform.Find("PopupBackground");
        m_trnfAlert = transform.Find("PopupBuyDia");

        InitString();
        InitDisplay();
        OnCreateItem();
    }

    //텍스트 값.
    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_NAME_003"];
        m_trnfBg.Find("ImageTopBackground/ButtonPrivilege/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_021"];
        m_trnfBg.Find("ImageTopBackground/TextCaution").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_012"];
        m_trnfBg.Find("ImageTopBackground/TextCaution/TextLink").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_013"];

        // The second part is formatted with the value 22 and wrapped in a rich-text colour tag.
        // The tag shows as colour only while the Text component has rich text turned on.
        m_trnfBg.Find("ImageBottomBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_014"] + "<color=#FFD52CFF>" +
            string.Format(Config.instance.Dic["A21_TXT_015"], 22) + "</color>";


        m_trnfAlert.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_NAME_004"];
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_019"];
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/TextCaution").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_020"];
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/TextCaution/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_021"];
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_024"];
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_025"];
    }


    //기본 화면 정보 갱신
    private void InitDisplay()
    {
        // Levels below 10 show progress toward the next level. Level 10 or above is treated as the
        // top level and measured against its own requirement. Example: level 3, 150 purchased,
        // level 4 requires 300, so the gauge reads 0.5.
        if (Config.instance.SelectedPlayCharacter.VIPLevel < 10)
        {
            m_trnfBg.Find("ImageTopBackground/ImageVipLevel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_010"], Config.instance.SelectedPlayCharacter.VIPLevel);
            // VIPLevelList needs an entry for the next level. List.Find returns the type's default
            // when nothing matches, so a missing entry would leave nothing to read
            // RequiredTotalPurchasedDia from.
            m_trnfBg.Find("ImageTopBackground/ImageVipExplain/Text").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A21_TXT_011"], Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel + 1).RequiredTotalPurchasedDia, Config.instance.SelectedPlayCharacter.VIPLevel + 1);

            m_trnfBg.Find("ImageTopBackground/ImageGaugeBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_001"], Config.instance.SelectedPlayCharacter.TotalPurchasedDia, Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel + 1).RequiredTotalPurchasedDia);
            // The float cast forces floating-point division. If both values are integers, 150/300
            // would otherwise truncate to 0.
            m_trnfBg.Find("ImageTopBackground/ImageGaugeBg").GetComponent<Slider>().value = Config.instance.SelectedPlayCharacter.TotalPurchasedDia / (float)Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel + 1).RequiredTotalPurchasedDia;

        }
        else
        {
            m_trnfBg.Find("ImageTopBackground/ImageVipLevel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_010"], Config.instance.SelectedPlayCharacter.VIPLevel);
            m_trnfBg.Find("ImageTopBackground/ImageVipExplain/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_059"];//"VIP 최고 레벨 달성!";

            m_trnfBg.Find("ImageTopBackground/ImageGaugeBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_001"], Config.instance.SelectedPlayCharacter.TotalPurchasedDia, Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel).RequiredTotalPurchasedDia);
            // A Slider clamps its value to its range, so totals beyond the top requirement simply
            // show a full bar.
            m_trnfBg.Find("ImageTopBackground/ImageGaugeBg").GetComponent<Slider>().value = Config.instance.SelectedPlayCharacter.TotalPurchasedDia / (float)Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel).RequiredTotalPurchasedDia;
        }
    }


    /// <summary>
    /// 다이아 구매항목 아이콘 생성
    /// </summary>
    private void OnCreateItem()
    {
        // Seconds elapsed since the snapshot paired with ServerTime are added to that server time,
        // estimating the current server time without a new request. Example: snapshot taken at 100
        // s, now 160 s, so curTime is ServerTime plus 60 s.
        timespan = System.TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        curTime = Config.instance.GameConfig.ServerTime + timespan;
        Transform trnfParent = m_trnfBg.Find("ImageBottomBackground/ImageItems/Scroll View/Viewport/Content");
        
        
        if (Config.instance.PurchaseProductList.Count > 0)
        {
            // Rows are only created while Content is empty, so running this again does not
            // duplicate them. The refresh block below runs every time.
            if (trnfParent.childCount == 0)
            {
                for (int i = 0; i < Config.instance.PurchaseProductList.Count; i++)
                {
                    System.DateTime endTime = Config.instance.PurchaseProductList[i].EndTime;
                    // A product is shown only when StartTime < curTime < EndTime, with both bounds
                    // excluded.
                    if (endTime.CompareTo(curTime) > 0)
                    {
                        System.DateTime startTime = Config.instance.PurchaseProductList[i].StartTime;
                        if (startTime.CompareTo(curTime) < 0)
                        {
                            // The time window is read from the entry at index i, but the row that
                            // gets built is for the product whose SortNo equals i + 1.
                            PurchaseProduct item = Config.instance.PurchaseProductList.Find(a => a.SortNo == (i + 1));
                            Transform trnfItem = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "ItemCharge").transform);
                            RectTransform trnfRct = trnfItem.GetComponent<RectTransform>();
                            trnfRct.SetParent(trnfParent);
                            // This "item" + ProductId name is the key that the refresh loop,
                            // UpdatePurchaseProductComplete and DisplayBuyItemAlert use to find
                            // the row and recover its id.
                            trnfRct.name = "item" + item.ProductId;
                            // SetParent without a second argument keeps the world position, so the
                            // local position and scale are reset after it.
                            trnfRct.anchoredPosition3D = Vector3.zero;
                            trnfRct.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        }
                    }
                }
            }
            #region 상품 갱신
            // The i-th child is paired with the i-th list entry, then the child is looked up by
            // that entry's id-based name.
            for (int i = 0; i < trnfParent.childCount; i++)
            {
                PurchaseProduct item = Config.instance.PurchaseProductList[i];
                Transform trnfItem = trnfParent.Find("item" + item.ProductId);
                // Listeners are removed first so that repeated refreshes do not stack several
                // handlers on one button.
                trnfItem.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
                trnfItem.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                {
                    // item is declared inside the loop body, so each closure holds its own
                    // product. The row is looked up again by name at click time.
                    DisplayBuyItemAlert(trnfParent.Find("item" + item.ProductId));
                });

                trnfItem.Find("ImageItem/Text").GetComponent<Text>().text = Config.instance.Dic[item.NameKey];
                trnfItem.Find("Button/TextPrice").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_058"], item.PriceString);
                //이미지
                trnfItem.Find("ImageItem").GetComponent<UnityEngine.UI.Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "img_commodity_" + (item.ProductId + 1).ToString("00"));

                trnfItem.Find("ImageYellowRibbon/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_041"];  // /[창_상점] 추천 / BEST / NEW / EVENT 텍스트 추가/;
                trnfItem.Find("ImageRedRibbon/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_040"];   //[창_상점] 모두 정식 이벤트 마무리 멘트 수정/;
                trnfItem.Find("ImageGreenRibbon/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_070"];  //[창_상점] 구독상품 추가;

                // TagType 1, 2 or 3 turns on exactly one ribbon. Any other value hides all three.
                trnfItem.Find("ImageYellowRibbon").gameObject.SetActive(item.TagType == 1);
                trnfItem.Find("ImageRedRibbon").gameObject.SetActive(item.TagType == 2);
                trnfItem.Find("ImageGreenRibbon").gameObject.SetActive(item.TagType == 3);

                // The first-purchase label needs the store product to allow a first purchase, no
                // previous buys, and a tag other than the green-ribbon type 3.
                if (item.InAppProduct.IsAvailableFirstPurchase && item.BuyCount == 0 && item.TagType != 3)
                {
                    trnfItem.Find("ImageItem/TextFirst").gameObject.SetActive(true);
                    trnfItem.Find("ImageItem/TextFirst").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_016"];//"(최초 구매)";
                }
                else
                {
                    trnfItem.Find("ImageItem/TextFirst").gameObject.SetActive(false);
                }

                trnfItem.Find("ImageItem/TextBox").gameObject.SetActive(true);
                // AddOwnDia takes precedence over DiscountRate. For example, AddOwnDia 0 with
                // DiscountRate 10 shows the discount text, and if neither is positive the box is
                // hidden.
                if (item.AddOwnDia > 0)
                {
                    trnfItem.Find("ImageItem/TextBox/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_017"], item.AddOwnDia); //다이아 + {0}개 추가;
                }
                else if (item.DiscountRate > 0)
                {
                    trnfItem.Find("ImageItem/TextBox/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_018"], item.DiscountRate); //{0}% 할인!;
                }
                else
                {
                    trnfItem.Find("ImageItem/TextBox").gameObject.SetActive(false);
                }
            }
            #endregion
        }
    }


    /// <summary>
    /// 구독상품 처리 완료 후.
    /// </summary>
    public void UpdatePurchaseProductComplete(int productId)
    {
        // Finds the row by the same "item" + id naming and hides its first-purchase and, for tags
        // other than 3, subscription markers. It then refreshes the VIP panel, because a purchase
        // can change the totals, and reports a placement labelled "IAP Complete".
        Transform parent = m_trnfBg.Find("ImageBottomBackground/ImageItems/Scroll View/Viewport/Content");
        Transform trnfItem = parent.Find("item" + productId);


        PurchaseProduct item = Config.instance.PurchaseProductList.Find(a => a.ProductId == productId);
        //첫구매 
        trnfItem.Find("TextFirst").gameObject.SetActive(false);
        if (item.TagType != 3)
        {
            trnfItem.Find("ImageSubscription").gameObject.SetActive(false);
        }
        InitDisplay();
        Config.instance.CreatePlacement("IAP Complete");
    }

    //환불 정책 확인창(일단 웹뷰 없는 관계로 웹으로 연결하도록 처리)
    public void OnOpenRefundPolicyWeb()
    {
        // Application.OpenURL passes the address to the operating system, which opens it outside
        // the app.
        Application.OpenURL("http://www.refund-policy.example/Kor/");
    }


    public void DisplayPrivilege()
    {
        _gameUI.OpenVIPPopup(UIPopupVIPMenu.EVIPMENU.MENU_VIP_BENEFIT);
    }

    //PopupBuyDia 노출 여부에 따르는 기능
    public void DisplayBuyItemAlert(Transform trnfItem)
    {
        // Replace removes every "item" in the name, so "item12" becomes 12. int.Parse throws
        // FormatException if what remains is not a whole number.
        string strItemNo = trnfItem.name.Replace("item", string.Empty);
        productId = int.Parse(strItemNo);

        m_trnfAlert.gameObject.SetActive(true);
        m_trnfAlert.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfAlert.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseBuyItemAlert);


        // The caution Text node also carries a Button, so tapping the label opens the refund
        // policy page.
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/TextCaution/Text").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/TextCaution/Text").GetComponent<Button>().onClick.AddListener(OnOpenRefundPolicyWeb);


        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/ButtonOk").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The lambda reads the productId field when clicked rather than capturing a value now,
            // so it always uses the latest selection.
            SendPurchaseProductBegin(productId);
        });
        //PopupBuyDia
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfAlert.Find("PopupBackground/ImageInnerDetail/ButtonCancel").GetComponent<Button>().onClick.AddListener(CloseBuyItemAlert);
   }

    public void CloseBuyItemAlert()
    {
        m_trnfAlert.gameObject.SetActive(false);
        productId = -1;
    }

    private void SendPurchaseProductBegin(int productId)
    {
        // The parameter hides the field of the same name. Unlike CloseBuyItemAlert, this method
        // leaves the productId field unchanged.
        m_trnfAlert.gameObject.SetActive(false);
    }
}

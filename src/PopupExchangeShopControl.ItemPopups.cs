/*
 * Builds, fills and hides the exchange shop's info popups: one item info panel shared by ordinary
 * items and an unowned-gold entry, an unidentified gear popup, and a product registration popup.
 * Popup prefabs are instantiated under this component's transform on first use and flagged as
 * created, and their fixed labels are filled from Config.instance.Dic only then. Later opens
 * rewrite only the per-entry fields and reactivate the panels. Every child is reached by path
 * through Transform.Find, so the prefab hierarchy must match these paths exactly. The item and
 * gold views hand the price icon between them through a cached sprite, and three properties derive
 * registration values from m_productType and m_nQuantity.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    #region 정보 팝업

    // 각성 장비 팝업 닫기
    private void CloseGearPopup()
    {
        // Tears down the gear view of the shared PopupInfo object so the next open starts from an
        // empty option list at the top of the scroll.
        Transform trnfPopup = transform.Find("PopupInfo");        
        Transform trnfChange = trnfPopup.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        // Index-based removal works here because Unity's Destroy is deferred to the end of the
        // frame, so childCount and the indices stay stable for the whole loop.
        for (int i = 0; i < trnfChange.childCount; i++)
        {
            Destroy(trnfChange.GetChild(i).gameObject);
        }

        // This container keeps its fixed Button and TextNo children across opens, and only the
        // option rows added after them are removed.
        Transform trnfRare = trnfPopup.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        for (int i = 0; i < trnfRare.childCount; i++)
        {
            if (trnfRare.GetChild(i).name == "Button" || trnfRare.GetChild(i).name == "TextNo")
                continue;

            Destroy(trnfRare.GetChild(i).gameObject);
        }

        // A value of 1 is the top of a vertical ScrollRect, so a reopened popup does not keep the
        // old scroll offset.
        trnfPopup.Find("ImageEquipmentOptions/Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
        trnfPopup.gameObject.SetActive(false);
        trnfPopup.Find("ImageEquipmentOptions").gameObject.SetActive(false);
        trnfPopup.Find("ImageEquipmentInfo").gameObject.SetActive(false);
    }

    // 아이템 팝업 창 Open, Close
    
    // Price icon from the prefab, kept before the gold popup replaces it.
    private Sprite m_spriteSellPriceIcon = null;

    /// <summary>
    /// Fills the shared ImageItemInfo panel from an Item and shows it. nCount is only displayed,
    /// not checked against the item.
    /// </summary>
    private void OpenItemPopup(Item item, int nCount)
    {
        // Building the popup must happen before both string initializers, since they look up
        // children that exist only after CreateInfoPopup. Checking the flag keeps the prefab from
        // being instantiated and relabelled on every open.
        if (!m_bCreateInfoPopup)
        {
            CreateInfoPopup();

            InitGearPopupString();
            InitItemPopupString();
        }

        Transform trnfRoot = transform.Find("PopupInfo/ImageItemInfo");
        Transform trnf = null;

        trnf = trnfRoot.Find("TextName");
        trnf.GetComponent<Text>().text = item.Name;

        trnf = trnfRoot.Find("ItemSection");
        if (item.ItemType == 22) // 만능 주화
        {
            // For this item type the sprite key drops the last digit of the id through integer
            // arithmetic, so ItemId 22037 gives 22037 / 10 * 10 = 22030 and loads "item_22030".
            // Nearby ids therefore share one icon.
            trnf.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10 * 10).ToString());
        }
        else
        {
            trnf.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        }
        // The grade is zero-padded to two digits, so grade 3 loads "grd_03".
        trnf.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + ((int)item.Grade).ToString("D2"));
        trnf.Find("Item/ImageItem").gameObject.SetActive(true);
        trnf.Find("Item/ImageBelong").gameObject.SetActive(false);

        // CsRequiredHeroLevel is nullable. With null, the lifted > comparison is false and the
        // else branch runs, and ToString below yields an empty string for the level argument.
        if (item.CsRequiredHeroLevel != null && item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnf.Find("TextLvl").GetComponent<Text>().color = GetColor32(8);
            trnf.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
        }
        else
        {
            trnf.Find("TextLvl").GetComponent<Text>().color = GetColor32(1);
            trnf.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
        }

        trnf.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString());
        trnf.Find("TextType").GetComponent<Text>().text = item.ItemTypeName;

        trnf = trnfRoot.Find("DescriptionSection");
        trnf.Find("TextDescription").GetComponent<Text>().text = item.Description;

        trnf = trnfRoot.Find("PriceSection");
        // The format groups thousands and always shows at least one digit, so 1234567 shows
        // "1,234,567" and 0 shows "0".
        trnf.Find("TextSellPrice/Text").GetComponent<Text>().text = item.SellingPrice.ToString("#,###,##0");
        // OpenGoldItemPopup swaps this icon for a diamond sprite. When that has happened, the
        // cached prefab sprite is put back here. If the gold view was never opened, the cache is
        // null and the prefab sprite is still in place.
        if (m_spriteSellPriceIcon != null)
            trnf.Find("TextSellPrice/Text/Image").GetComponent<Image>().sprite = m_spriteSellPriceIcon;

        trnf = trnfRoot.Find("QuantitySection");
        trnf.Find("TextQuantity/Text").GetComponent<Text>().text = nCount.ToString();

        transform.Find("PopupInfo").gameObject.SetActive(true);
        trnfRoot.gameObject.SetActive(true);

        // 닫기
        trnfRoot.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfRoot.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseItemPopup(); });
        InsertSoundEvent(trnfRoot.Find("ButtonClose"), 1);
    }

    // 아이템 팝업 창 Open, Close
    private void OpenGoldItemPopup(long lUnownGold, long lPrice)
    {
        if (!m_bCreateInfoPopup)
        {
            CreateInfoPopup();

            InitGearPopupString();
            InitItemPopupString();
        }

        Transform trnfRoot = transform.Find("PopupInfo/ImageItemInfo");
        Transform trnf = null;

        trnf = trnfRoot.Find("TextName");
        trnf.GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_048"], lUnownGold);

        trnf = trnfRoot.Find("ItemSection");
        trnf.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "item_25001");
        trnf.Find("Item/ImageItem").gameObject.SetActive(true);
        trnf.Find("Item/ImageBelong").gameObject.SetActive(false);

        trnf.Find("TextLvl").GetComponent<Text>().color = GetColor32(1);
        trnf.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
        trnf.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], 0);
        trnf.Find("TextType").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_051"];

        trnf = trnfRoot.Find("DescriptionSection");
        trnf.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_052"];

        trnf = trnfRoot.Find("PriceSection");
        trnf.Find("TextSellPrice/Text").GetComponent<Text>().text = lPrice.ToString("#,###,##0");
        // The price icon is replaced here and restored in OpenItemPopup from the kept prefab sprite.
        if (m_spriteSellPriceIcon == null)
            m_spriteSellPriceIcon = trnf.Find("TextSellPrice/Text/Image").GetComponent<Image>().sprite;
        trnf.Find("TextSellPrice/Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");

        trnf = trnfRoot.Find("QuantitySection");
        // The quantity uses the same grouping as the price, so 25000 shows "25,000".
        trnf.Find("TextQuantity/Text").GetComponent<Text>().text = lUnownGold.ToString("#,###,##0");

        transform.Find("PopupInfo").gameObject.SetActive(true);
        trnfRoot.gameObject.SetActive(true);

        // 닫기
        trnfRoot.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfRoot.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseItemPopup(); });
        InsertSoundEvent(trnfRoot.Find("ButtonClose"), 1);
    }

    // 아이템 팝업 창 Open, Close
    private void CloseItemPopup()
    {
        Transform trnfRoot = transform.Find("PopupInfo");
        Transform trnf = null;

        trnfRoot.gameObject.SetActive(false);

        trnf = trnfRoot.Find("ImageItemInfo");
        trnf.gameObject.SetActive(false);
    }

    // 장비 각성 옵션 어셈블 (전용)
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue)
    {
        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    // 장비 각성 옵션 어셈블 (전용)
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue, int nColor)
    {
        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if (nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if (nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    /// <summary>
    /// Instantiates a new option row from m_trnfTextOpt under trnfParent and fills it the same way
    /// as the uncoloured AssembleInfoOpt. Rows built here are what CloseGearPopup later destroys.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue)
    {
        Transform trnfOpt;
        RectTransform rtfOpt;

        trnfOpt = (Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity)) as Transform;
        rtfOpt = trnfOpt.GetComponent<RectTransform>();

        // SetParent keeps the world transform by default, so the following lines reset the
        // anchored position, offsets, scale and rotation to fit the row into the parent's layout.
        rtfOpt.SetParent(trnfParent);
        // Rows are named by attribute id, so attribute 105 becomes "TextOpt105". Two rows for the
        // same id share a name, and a Find by that name returns the first one.
        rtfOpt.name = "TextOpt" + nAttributeId;
        rtfOpt.anchoredPosition3D = new Vector3(0, 0, 0);
        rtfOpt.offsetMax = new Vector2(0, 1);
        rtfOpt.offsetMin = new Vector2(0, 1);
        rtfOpt.localScale = new Vector3(1, 1, 1);
        rtfOpt.localEulerAngles = new Vector3(0, 0, 0);
        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    /// <summary>
    /// Coloured variant of CreateInfoOpt with the same layout reset. As in the coloured
    /// AssembleInfoOpt, a zero value leaves the child Text as the prefab had it.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue, int nColor)
    {
        Transform trnfOpt;
        RectTransform rtfOpt;

        trnfOpt = (Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity)) as Transform;
        rtfOpt = trnfOpt.GetComponent<RectTransform>();

        rtfOpt.SetParent(trnfParent);
        rtfOpt.name = "TextOpt" + nAttributeId;
        rtfOpt.anchoredPosition3D = new Vector3(0, 0, 0);
        rtfOpt.offsetMax = new Vector2(0, 1);
        rtfOpt.offsetMin = new Vector2(0, 1);
        rtfOpt.localScale = new Vector3(1, 1, 1);
        rtfOpt.localEulerAngles = new Vector3(0, 0, 0);
        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if (nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if (nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }
    #endregion
    #region 미확인 장비 정보 팝업

    /// <summary>
    /// Guarded by its own flag, so repeated calls add at most one PopupUndefined instance under
    /// this transform.
    /// </summary>
    private void CreateUndefinedPopup()
    {
        if (m_bCreateUndefinedPopup)
            return;

        Transform trnfUndefined = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PopupUndefined")).transform;
        trnfUndefined.SetParent(transform);
        trnfUndefined.name = "PopupUndefined";
        // Zero offsets on both corners, together with the prefab's anchors, size the popup to its
        // parent's rectangle.
        trnfUndefined.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        trnfUndefined.GetComponent<RectTransform>().localScale = Vector3.one;
        trnfUndefined.GetComponent<RectTransform>().offsetMin = Vector3.zero;
        trnfUndefined.GetComponent<RectTransform>().offsetMax = Vector3.zero;
        m_bCreateUndefinedPopup = true;
    }

    /// <summary>
    /// Fills the fixed labels and wires the close button once. OpenUndefinedPopup calls this only
    /// when it has just created the popup.
    /// </summary>
    private void InitUndefinedPopupString()
    {
        Transform trnfRoot = transform.Find("PopupUndefined/PopupBackground");
        trnfRoot.Find("ItemSection/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        trnfRoot.Find("ItemSection/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];
        trnfRoot.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
        trnfRoot.Find("ButtonSection/ButtonRegister/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_045"];
        trnfRoot.Find("ButtonSection/ButtonPurchase/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_036"];

        // 닫기
        trnfRoot.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfRoot.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseUndefinedPopup(); });
    }

    /// <summary>
    /// Shows name, icon, owned marker and tier for an unidentified HeroGear, then activates the
    /// PopupUndefined root through trnfRoot.parent.
    /// </summary>
    private void OpenUndefinedPopup(HeroGear heroGear)
    {
        if (!m_bCreateUndefinedPopup)
        {
            CreateUndefinedPopup();

            InitUndefinedPopupString();
        }

        Transform trnfRoot = transform.Find("PopupUndefined/PopupBackground");
        Transform trnf = null;

        trnf = trnfRoot.Find("TextName");
        trnf.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], heroGear.ItemName);

        trnf = trnfRoot.Find("ItemSection");
        trnf.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
        trnf.Find("Item/ImageEquipment").gameObject.SetActive(true);
        if (heroGear.Owned)
        {
            trnf.Find("Item/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("Item/ImageBelong").gameObject.SetActive(false);
        }

        trnf.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], heroGear.Tier);

        // Integer division groups type codes by hundreds, so GearType 104 gives 1 and takes this
        // branch, while 201 gives 2 and hides the hand, weapon-type and separator elements.
        if (heroGear.GearType / 100 == 1) // 무기류
        {
            trnf.Find("TextHand").GetComponent<Text>().text = heroGear.TwoHand ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"];
            trnf.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
            trnf.Find("TextHand").gameObject.SetActive(true);
            trnf.Find("TextWeapon").gameObject.SetActive(true);
            trnf.Find("Image").gameObject.SetActive(true);
        }
        else // 무기가 아닌것들
        {
            trnf.Find("TextHand").gameObject.SetActive(false);
            trnf.Find("TextWeapon").gameObject.SetActive(false);
            trnf.Find("Image").gameObject.SetActive(false);
        }

        // trnfRoot is PopupUndefined/PopupBackground, so its parent is the root that
        // CloseUndefinedPopup deactivates.
        trnfRoot.parent.gameObject.SetActive(true);
    }

    private void CloseUndefinedPopup()
    {
        Transform trnfRoot = transform.Find("PopupUndefined");
        trnfRoot.gameObject.SetActive(false);
    }
    #endregion
    #region 등록 상품 팝업

    /// <summary>
    /// Maps the product type to a registration type code: 1 for Gold, 3 for Pet, and 2 for Gear,
    /// Item and Undefined as well as any value the switch does not list.
    /// </summary>
    private int m_nRegisterProductType
    {
        get
        {
            switch (m_productType)
            {
                case ProductType.Gear:
                case ProductType.Item:
                case ProductType.Undefined:
                    return 2;

                case ProductType.Gold:
                    return 1;

                case ProductType.Pet:
                    return 3;
            }

            return 2;
        }
    }

    /// <summary>
    /// Splits m_nQuantity between gold and item count by product type. For a Gold product with
    /// quantity 500, this returns 500 and m_nRegisterItemCount returns 0. For any other listed
    /// type, the split is the reverse.
    /// </summary>
    private int m_nRegisterGold
    {
        get
        {
            switch (m_productType)
            {
                case ProductType.Gear:
                case ProductType.Item:
                case ProductType.Undefined:
                case ProductType.Pet:
                    return 0;

                case ProductType.Gold:
                    return m_nQuantity;
            }
            // Unlisted product types fall through to the quantity, so both this property and
            // m_nRegisterItemCount would then report m_nQuantity.
            return m_nQuantity;
        }
    }

    private int m_nRegisterItemCount
    {
        get
        {
            switch (m_productType)
            {
                case ProductType.Gear:
                case ProductType.Item:
                case ProductType.Undefined:
                case ProductType.Pet:
                    return m_nQuantity;

                case ProductType.Gold:
                    return 0;
            }
            return m_nQuantity;
        }
    }

    /// <summary>
    /// Instantiates PopupProduct and fits it to this transform like CreateUndefinedPopup. Unlike
    /// that method it does not check its flag, so each call adds another instance, and a later Find
    /// by name returns the first one.
    /// </summary>
    private void CreateProductPopup()
    {
        RectTransform rtfPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PopupProduct")).GetComponent<RectTransform>();
        rtfPopup.name = "PopupProduct";
        rtfPopup.SetParent(transform);
        rtfPopup.anchoredPosition3D = Vector3.zero;
        rtfPopup.localScale = Vector3.one;
        rtfPopup.offsetMin = Vector2.zero;
        rtfPopup.offsetMax = Vector2.zero;
        m_bCreateProductPopup = true;
    }

    /// <summary>
    /// Fills the fixed labels of the product popup. CreateProductPopup must have run first, or the
    /// initial Find returns null and the next lookup throws.
    /// </summary>
    private void InitProductString()
    {
        Transform trnfRoot = transform.Find("PopupProduct/PopupBackground");
        trnfRoot.Find("ItemSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_017"];
        trnfRoot.Find("ItemSection/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_018"];
        trnfRoot.Find("QuantitySection/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_020"];
        trnfRoot.Find("QuantitySection/TextQuantity").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_021"];
        trnfRoot.Find("QuantitySection/ButtonMax/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_044"];
        trnfRoot.Find("WealthSection/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_022"];
        trnfRoot.Find("WealthSection/ToggleGold/ImageGold/TextGold").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_023"];
        trnfRoot.Find("WealthSection/ToggleDia/ImageDia/TextDia").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_024"];
        trnfRoot.Find("PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_025"];
        trnfRoot.Find("PriceSection/ButtonInput/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_064"];
        trnfRoot.Find("ButtonSection/ButtonRegister/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_045"];
        trnfRoot.Find("ButtonSection/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_057"];
    }
    #endregion
}

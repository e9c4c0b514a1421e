/*
 * Fills and shows the exchange-shop popups that live as children of this component's transform: a
 * read-only product view for equipment, items and pets, a gold popup used both for entering a sale
 * and for viewing an existing gold listing, and the creation of a calculator popup. Each popup is
 * instantiated from an asset-bundle prefab on first use, with a m_bCreate… flag guarding the
 * creation, and every open call then finds its child by path and rewrites texts, sprites, toggles
 * and listeners before activating the popup root. Quantity, price, wealth type, product type and
 * limit live in shared fields that the button handlers here read and write and that listeners set
 * just before opening other popups.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientCommon.PacketData;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    #region PopupProduct 팝업
    /// <summary>
    /// Writes the item section according to marketProduct.type: 1 is equipment, 2 a consumable item
    /// and 4 a pet. There is no default case, so any other type leaves the item section as the
    /// previous open left it, while the quantity, price and button parts are still rewritten below.
    /// </summary>
    void OpenProductPopup(PDMarketProductItem marketProduct)
    {
        // While the flag is false, the popup is built and its fixed strings are set before any
        // path lookup. This must happen first because the Find calls below assume the
        // "PopupProduct" child already exists.
        if (false == m_bCreateProductPopup)
        {
            CreateProductPopup();
            InitProductString();
        }

        // All later lookups are relative to this background node, and PopupBackground.parent is
        // the popup root that gets shown or hidden.
        Transform PopupBackground = transform.Find("PopupProduct/PopupBackground");

        PopupBackground.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_027"];

        switch (marketProduct.type)
        {
            case 1: // EQUIP
                {
                    // The sprite name is built from the gear id, so gear 1203 loads "eqmt_1203"
                    // from the "gui_equipments" bundle.
                    PopupBackground.Find("ItemSection/Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + marketProduct.eq_GearId);
                    PopupBackground.Find("ItemSection/Item/ImageItem").gameObject.SetActive(true);

                    // An identified gear shows its real grade frame. "D2" pads the grade to two
                    // digits, so grade 3 loads "grd_03".
                    if (true == marketProduct.identified)
                    {
                        PopupBackground.Find("ItemSection/Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + marketProduct.eq_GearGrade.ToString("D2"));

                        // The blessed overlay uses the same grade number with the "opt_" prefix,
                        // and it is hidden again when the gear is not blessed because the popup
                        // object is reused between opens.
                        if (true == marketProduct.blessed)
                        {
                            PopupBackground.Find("ItemSection/Item/ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + marketProduct.eq_GearGrade.ToString("D2"));
                            PopupBackground.Find("ItemSection/Item/ImageEffect").gameObject.SetActive(true);
                        }
                        else
                        {
                            PopupBackground.Find("ItemSection/Item/ImageEffect").gameObject.SetActive(false);
                        }

                        // The unidentified markers are switched off explicitly because a previous
                        // open of an unidentified gear may have left them on.
                        PopupBackground.Find("ItemSection/Item/ImageIdentified").gameObject.SetActive(false);
                        PopupBackground.Find("ItemSection/Item/ImageDim").gameObject.SetActive(false);

                        PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().color = GetColor32FromGrade(marketProduct.eq_GearGrade);
						// GearList.Find returns null when no gear has this id, and .Name would
						// then throw, so every gear lookup in this case requires eq_GearId to
						// exist in GearList.
						PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_050"] + " " + Config.instance.GearList.Find(gear => gear.GearId == marketProduct.eq_GearId).Name;

                        // The lock frame is shown exactly when GetGearEquipable returns false for
                        // this gear id and the product's equipRequirementIgnored value.
                        PopupBackground.Find("ItemSection/Item/ImageLockFrame").gameObject.SetActive(false == GetGearEquipable(marketProduct.eq_GearId, marketProduct.equipRequirementIgnored));

                        SetTierTextColor(PopupBackground.Find("ItemSection/Item/TextCount"), Config.instance.GearList.Find(gear => gear.GearId == marketProduct.eq_GearId).Tier);
                        PopupBackground.Find("ItemSection/Item/TextCount").gameObject.SetActive(true);
                    }
                    else
                    {
                        PopupBackground.Find("ItemSection/Item/ImageEffect").gameObject.SetActive(false);
                        // An unidentified gear always gets the grade-1 frame and grade-1 name
                        // colour, whatever its real grade is.
                        PopupBackground.Find("ItemSection/Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
                        PopupBackground.Find("ItemSection/Item/ImageLockFrame").gameObject.SetActive(false);

                        PopupBackground.Find("ItemSection/Item/ImageIdentified").gameObject.SetActive(true);
                        PopupBackground.Find("ItemSection/Item/ImageDim").gameObject.SetActive(true);

                        PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().color = GetColor32FromGrade(1);
                        // The "A03_TXT_273" entry is used as a format string, with the gear name
                        // as argument {0}.
                        PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], Config.instance.GearList.Find(gear => gear.GearId == marketProduct.eq_GearId).Name);

                        // TextCount is hidden in the unidentified branch; the identified
                        // branch recolours it by tier and reactivates it.
                        PopupBackground.Find("ItemSection/Item/TextCount").gameObject.SetActive(false);
                    }

                    // TextLevel is only used by the pet case, so gear hides it.
                    PopupBackground.Find("ItemSection/Item/TextLevel").gameObject.SetActive(false);

                    // The job line takes colour index 8 when the gear belongs to a different
                    // character than the selected play character, and index 1 otherwise.
                    if (Config.instance.GearList.Find(gear => gear.GearId == marketProduct.eq_GearId).CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
                    {
                        PopupBackground.Find("ItemSection/TextJob").GetComponent<Text>().color = GetColor32(8);
                        PopupBackground.Find("ItemSection/TextJob/Text").GetComponent<Text>().color = GetColor32(8);
                    }
                    else
                    {
                        PopupBackground.Find("ItemSection/TextJob").GetComponent<Text>().color = GetColor32(1);
                        PopupBackground.Find("ItemSection/TextJob/Text").GetComponent<Text>().color = GetColor32(1);
                    }

                    PopupBackground.Find("ItemSection/TextJob/Text").GetComponent<Text>().text = Config.instance.GearList.Find(gear => gear.GearId == marketProduct.eq_GearId).CharacterName;

                    // For gear the requirement is compared with the character's Level, while the
                    // pet case compares with TotalLevel. For example, a required level of 40
                    // against Level 35 selects colour 8.
                    if (Config.instance.GearList.Find(gear => gear.GearId == marketProduct.eq_GearId).RequiredHeroLevel > Config.instance.SelectedPlayCharacter.Level)
                    {
                        PopupBackground.Find("ItemSection/TextLvl").GetComponent<Text>().color = GetColor32(8);
                        PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
                    }
                    else
                    {
                        PopupBackground.Find("ItemSection/TextLvl").GetComponent<Text>().color = GetColor32(1);
                        PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
                    }

                    PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_019"], Config.instance.GearList.Find(gear => gear.GearId == marketProduct.eq_GearId).RequiredHeroLevel);

                    // Gear is always shown with a quantity of one.
                    PopupBackground.Find("QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = "1";
                }
                break;

            case 2: // ITEM
                {
                    // List.Find returns null when no item has this id, so the later item.Grade and
                    // item.Name reads require the id to be present in ItemList.
                    Item item = Config.instance.ItemList.Find(a => a.ItemId == marketProduct.cm_ItemId);

                    PopupBackground.Find("ItemSection/Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + marketProduct.cm_ItemId);
                    PopupBackground.Find("ItemSection/Item/ImageItem").gameObject.SetActive(true);

                    // The frame follows the item's own grade, but the name below is always
                    // coloured as grade 1.
                    PopupBackground.Find("ItemSection/Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
                    PopupBackground.Find("ItemSection/Item/ImageEffect").gameObject.SetActive(false);
                    PopupBackground.Find("ItemSection/Item/ImageIdentified").gameObject.SetActive(false);
                    PopupBackground.Find("ItemSection/Item/ImageDim").gameObject.SetActive(false);
                    PopupBackground.Find("ItemSection/Item/ImageLockFrame").gameObject.SetActive(false);
                    PopupBackground.Find("ItemSection/Item/TextLevel").gameObject.SetActive(false);

                    PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().color = GetColor32FromGrade(1);
                    PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().text = item.Name;

                    PopupBackground.Find("ItemSection/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];

                    // CsRequiredHeroLevel is nullable. When it has no value the requirement counts
                    // as met and gets colour 1.
                    if (item.CsRequiredHeroLevel.HasValue && item.CsRequiredHeroLevel.Value > Config.instance.SelectedPlayCharacter.Level)
                    {
                        PopupBackground.Find("ItemSection/TextLvl").GetComponent<Text>().color = GetColor32(8);
                        PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
                    }
                    else
                    {
                        PopupBackground.Find("ItemSection/TextLvl").GetComponent<Text>().color = GetColor32(1);
                        PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
                    }

                    // If CsRequiredHeroLevel has no value, the boxed argument is null and
                    // string.Format renders {0} as an empty string.
                    PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_019"], item.CsRequiredHeroLevel);

                    // Unlike gear and pets, items show the stack count carried by the product.
                    PopupBackground.Find("QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = marketProduct.cm_Count.ToString();
                }
                break;
            case 4: // PET
                {
                    Pet pet = Config.instance.PetList.Find(p => p.PetId == marketProduct.petId);

                    PopupBackground.Find("ItemSection/Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + marketProduct.petId);
                    PopupBackground.Find("ItemSection/Item/ImageItem").gameObject.SetActive(true);

                    // petGrade is offset by one for the frame, so petGrade 0 loads "grd_01" and
                    // petGrade 2 loads "grd_03". The same +1 is used for the name below.
                    PopupBackground.Find("ItemSection/Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (marketProduct.petGrade + 1).ToString("D2"));
                    // The lock frame and the level colour below use the same test against
                    // TotalLevel, so they always agree.
                    PopupBackground.Find("ItemSection/Item/ImageLockFrame").gameObject.SetActive(pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel);
                    PopupBackground.Find("ItemSection/Item/ImageDim").gameObject.SetActive(false);
                    PopupBackground.Find("ItemSection/Item/ImageIdentified").gameObject.SetActive(false);
                    PopupBackground.Find("ItemSection/Item/ImageEffect").gameObject.SetActive(false);

                    // The pet's own level goes into the in-icon TextLevel, formatted with
                    // "A31_TXT_014", and TextCount is hidden in its place.
                    PopupBackground.Find("ItemSection/Item/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], marketProduct.petLevel);
                    PopupBackground.Find("ItemSection/Item/TextLevel").gameObject.SetActive(true);
                    PopupBackground.Find("ItemSection/Item/TextCount").gameObject.SetActive(false);

                    // The name text comes from ColorUtility.CoverColorToStringByGrade with the
                    // shifted grade, so pets do not set TextName.color here.
                    PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().text = ColorUtility.CoverColorToStringByGrade(marketProduct.petGrade + 1, pet.Name);
                    PopupBackground.Find("ItemSection/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];

                    if (pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                    {
                        PopupBackground.Find("ItemSection/TextLvl").GetComponent<Text>().color = GetColor32(8);
                        PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
                    }
                    else
                    {
                        PopupBackground.Find("ItemSection/TextLvl").GetComponent<Text>().color = GetColor32(1);
                        PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
                    }

                    PopupBackground.Find("ItemSection/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], pet.RequiredHeroLevel.ToString());
                    PopupBackground.Find("QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = "1";
                }
                break;
        }

        // The product popup is view-only for quantity. The value button is made non-interactable,
        // and plus, minus and max are hidden.
        PopupBackground.Find("QuantitySection/ButtonValue").GetComponent<Button>().interactable = false;
        PopupBackground.Find("QuantitySection/ButtonValue/ButtonPlus").gameObject.SetActive(false);
        PopupBackground.Find("QuantitySection/ButtonValue/ButtonMinus").gameObject.SetActive(false);
        PopupBackground.Find("QuantitySection/ButtonMax").gameObject.SetActive(false);

        SoundClear(PopupBackground.Find("QuantitySection/ButtonValue"));

        // paymentMoneyType 1 selects the dia toggle and icon, and 2 selects gold. Any other value
        // leaves both toggles and the icon from the previous open.
        switch (marketProduct.paymentMoneyType)
        {
            case 1:
                PopupBackground.Find("WealthSection/ToggleDia").GetComponent<Toggle>().isOn = true;
                PopupBackground.Find("WealthSection/ToggleGold").GetComponent<Toggle>().isOn = false;
                PopupBackground.Find("PriceSection/TextValue/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");
                break;
            case 2:
                PopupBackground.Find("WealthSection/ToggleDia").GetComponent<Toggle>().isOn = false;
                PopupBackground.Find("WealthSection/ToggleGold").GetComponent<Toggle>().isOn = true;
                PopupBackground.Find("PriceSection/TextValue/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_gold_01");
                break;
        }

        // Both wealth toggles are locked after being set, so the payment type can be seen but not
        // changed here.
        PopupBackground.Find("WealthSection/ToggleGold").GetComponent<Toggle>().interactable = false;
        PopupBackground.Find("WealthSection/ToggleDia").GetComponent<Toggle>().interactable = false;

        // The "#,###,##0" format groups thousands and always keeps one digit, so 1234567 shows as
        // "1,234,567" and 0 shows as "0".
        PopupBackground.Find("PriceSection/TextValue").GetComponent<Text>().text = marketProduct.price.ToString("#,###,##0");
        PopupBackground.Find("PriceSection/ButtonInput").gameObject.SetActive(false);

        SoundClear(PopupBackground.Find("WealthSection/ToggleGold"));
        SoundClear(PopupBackground.Find("WealthSection/ToggleDia"));
        SoundClear(PopupBackground.Find("PriceSection/ButtonInput"));

        // The button section is reset and then set up for a cancel action on an item-type product.
        HideAllButton(PopupBackground);
        BringUpCancelButton(PopupBackground, ProductType.Item);

        // Listeners are cleared before adding, because the same Button is reused on every open and
        // AddListener alone would stack one more CloseProductPopup call each time.
        PopupBackground.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        PopupBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseProductPopup);
        InsertSoundEvent(PopupBackground.Find("ButtonClose"), 1);

        // Activating the parent shows the whole "PopupProduct" root, not only its background.
        PopupBackground.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closing only deactivates the root. The instance and its creation flag stay in place, so the
    /// next open skips creation.
    /// </summary>
    void CloseProductPopup()
    {
        Transform PopupBackground = transform.Find("PopupProduct/PopupBackground");

        PopupBackground.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// The upper bound depends on m_nSellingInventoryType. Type 0 allows up to m_invenSlot.Count
    /// and type 1 allows only 1, while any other type ignores the press. With Count 5, a quantity
    /// of 4 becomes 5, and further presses keep it at 5.
    /// </summary>
    void PlusQuantity()
    {
        if (m_nSellingInventoryType == 0)   // ITEM
        {
            if (m_nQuantity < m_invenSlot.Count)
            {
                m_nQuantity++;
                transform.Find("PopupProduct/PopupBackground/QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString();
            }
        }
        else if (m_nSellingInventoryType == 1)
        {
            if (m_nQuantity < 1)
            {
                m_nQuantity++;
                transform.Find("PopupProduct/PopupBackground/QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString();
            }
        }
       
    }

    /// <summary>
    /// The floor is 1. A quantity of 1 stays 1, and a quantity of 0 (the value OpenGoldSellPopup
    /// sets) is not changed either.
    /// </summary>
    void MinusQuantity()
    {
        if (m_nQuantity > 1)
        {
            m_nQuantity--;
            transform.Find("PopupProduct/PopupBackground/QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString();
        }
    }

    /// <summary>
    /// The quantity is set directly to the bound used by PlusQuantity without stepping. For any
    /// other inventory type, the quantity and text are left alone.
    /// </summary>
    void MaximizeQuantity()
    {
        if(m_nSellingInventoryType == 0)
        {
            m_nQuantity = m_invenSlot.Count;
            transform.Find("PopupProduct/PopupBackground/QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString();
        }
        else if(m_nSellingInventoryType == 1)
        {
            m_nQuantity = 1;
            transform.Find("PopupProduct/PopupBackground/QuantitySection/ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString();
        }
    }

    /// <summary>
    /// Fills the gold-sell quantity with all the character's gold. The cast from long to int
    /// requires the gold to fit within the int range, and the result is written to the
    /// PopupGoldSell text, not the product popup.
    /// </summary>
    void MaximizeGold()
    {
        long lOwnedGold = Config.instance.SelectedPlayCharacter.Gold;
        m_nQuantity = (int)lOwnedGold;
        transform.Find("PopupGoldSell/PopupBackground/QuantitySection/TextValue").GetComponent<Text>().text = m_nQuantity.ToString("#,###,##0");
    }

    /// <summary>
    /// Switching currency swaps the price icon and records the choice in m_wealthType. Other enum
    /// values change neither of them.
    /// </summary>
    void SelectWealth(WealthType wealthType)
    {
        switch (wealthType)
        {
            case WealthType.Gold:
                transform.Find("PopupProduct/PopupBackground/PriceSection/TextValue/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_gold_01");
                m_wealthType = WealthType.Gold;
                break;
            case WealthType.Dia:
                transform.Find("PopupProduct/PopupBackground/PriceSection/TextValue/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");
                m_wealthType = WealthType.Dia;
                break;
        }

        // The price is reset to 0 on every call, including for an unmatched wealth type, so a
        // switch never carries over an amount entered in the other currency.
        m_nPrice = 0;
        transform.Find("PopupProduct/PopupBackground/PriceSection/TextValue").GetComponent<Text>().text = m_nPrice.ToString("#,###,##0");
    }
    #endregion


    #region PopupGoldSell 팝업
    /// <summary>
    /// Instantiate gives the copy a "(Clone)" suffix, so the rename is what lets the
    /// "PopupGoldSell/..." paths used elsewhere find it.
    /// </summary>
    void CreateGoldSellPopup()
    {
        RectTransform popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PopupGoldSell")).GetComponent<RectTransform>();
        popup.name = "PopupGoldSell";
        // SetParent keeps world position by default, so position and scale are reset afterwards.
        // Zero offsets then stretch the popup to fill this transform's rect.
        popup.SetParent(transform);
        popup.anchoredPosition3D = Vector3.zero;
        popup.localScale = Vector3.one;
        popup.offsetMin = Vector2.zero;
        popup.offsetMax = Vector2.zero;

        // The flag is set so that OpenGoldSellPopup and OpenGoldProductPopup skip creation on
        // later calls.
        m_bCreateGoldSellPopup = true;
    }

    /// <summary>
    /// Sets the fixed labels once, right after creation. Titles and values that change per open are
    /// written by the open methods instead.
    /// </summary>
    void InitGoldSellString()
    {
        Transform PopupBackground = transform.Find("PopupGoldSell/PopupBackground");

        PopupBackground.Find("ItemSection/TextName").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_039"];
        PopupBackground.Find("ItemSection/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_040"];
        PopupBackground.Find("QuantitySection/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_041"];
        PopupBackground.Find("QuantitySection/TextQuantity").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_044"];
        PopupBackground.Find("QuantitySection/ButtonMax/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_044"];
        PopupBackground.Find("PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_043"];
        PopupBackground.Find("ButtonSection/ButtonRegister/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_060"];
        PopupBackground.Find("ButtonSection/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_061"];
    }

    /// <summary>
    /// Opens the gold popup in sell-entry mode, with quantity and price starting from 0 and
    /// editable through the calculator-style popups.
    /// </summary>
    void OpenGoldSellPopup()
    {
        if (false == m_bCreateGoldSellPopup)
        {
            CreateGoldSellPopup();
            InitGoldSellString();
        }

        Transform PopupBackground = transform.Find("PopupGoldSell/PopupBackground");

        PopupBackground.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_038"];

        // m_nQuantity is shared with MaximizeGold and the quantity handlers, so resetting it here
        // keeps a value from an earlier popup from carrying over.
        m_nQuantity = 0;
        PopupBackground.Find("QuantitySection/TextValue").GetComponent<Text>().text = m_nQuantity.ToString();
        PopupBackground.Find("QuantitySection/TextValue").GetComponent<Button>().onClick.RemoveAllListeners();
        // The listener sets m_nLimit to 9 and m_productType to Gold right before
        // OpenQuantityPopup, so that call sees these values even if another popup changed them
        // since this open.
        PopupBackground.Find("QuantitySection/TextValue").GetComponent<Button>().onClick.AddListener(() => { m_nLimit = 9; m_productType = ProductType.Gold; OpenQuantityPopup(); });

        PopupBackground.Find("QuantitySection/ButtonMax").gameObject.SetActive(true);
        PopupBackground.Find("QuantitySection/ButtonMax").GetComponent<Button>().onClick.RemoveAllListeners();
        // The max button fills the quantity through MaximizeGold, which writes both m_nQuantity
        // and this popup's TextValue.
        PopupBackground.Find("QuantitySection/ButtonMax").GetComponent<Button>().onClick.AddListener(() => { MaximizeGold(); });

        m_nPrice = 0;
        // The price is reset alongside the quantity. Plain ToString is used here, and for 0 it
        // gives the same "0" as the grouped format.
        PopupBackground.Find("PriceSection/TextValue").GetComponent<Text>().text = m_nPrice.ToString();
        PopupBackground.Find("PriceSection/ButtonPriceInput").gameObject.SetActive(true);
        PopupBackground.Find("PriceSection/ButtonPriceInput/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_064"];
        PopupBackground.Find("PriceSection/ButtonPriceInput").GetComponent<Button>().onClick.RemoveAllListeners();
        // The price entry sets the same limit and product type as the quantity entry before
        // opening the price popup.
        PopupBackground.Find("PriceSection/ButtonPriceInput").GetComponent<Button>().onClick.AddListener(() => { m_nLimit = 9; m_productType = ProductType.Gold; OpenPricePopup(); });

        InsertSoundEvent(PopupBackground.Find("QuantitySection/TextValue"), 1);
        InsertSoundEvent(PopupBackground.Find("QuantitySection/ButtonMax"), 1);
        InsertSoundEvent(PopupBackground.Find("PriceSection/ButtonPriceInput"), 1);
        InsertSoundEvent(PopupBackground.Find("PriceSection/TextValue"), 1);
        
        // The button section is reset and m_productType is set to Gold before the register button
        // setup runs, and the register button is then activated explicitly.
        HideAllButton(PopupBackground);

        m_productType = ProductType.Gold;
        BringUpProductRegisterButton(PopupBackground);
        PopupBackground.Find("ButtonSection/ButtonRegister").gameObject.SetActive(true);

        PopupBackground.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        PopupBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseGoldSellPopup);
        InsertSoundEvent(PopupBackground.Find("ButtonClose"), 1);
        
        PopupBackground.parent.gameObject.SetActive(true);
    }

    void CloseGoldSellPopup()
    {
        Transform PopupBackground = transform.Find("PopupGoldSell/PopupBackground");

        PopupBackground.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reuses the gold-sell prefab in view mode for an existing gold listing. The given amount and
    /// price are shown, and the editing paths that OpenGoldSellPopup installs are removed or
    /// hidden.
    /// </summary>
    void OpenGoldProductPopup(long lUnownGold, long lPrice)
    {
        if (false == m_bCreateGoldSellPopup)
        {
            CreateGoldSellPopup();
            InitGoldSellString();
        }

        Transform PopupBackground = transform.Find("PopupGoldSell/PopupBackground");

        PopupBackground.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_044"];

        // The amount is shown with thousands grouping, so 1500000 reads "1,500,000". Its click
        // listener is removed so it no longer opens the quantity popup set up by
        // OpenGoldSellPopup.
        PopupBackground.Find("QuantitySection/TextValue").GetComponent<Text>().text = lUnownGold.ToString("#,###,##0");
        PopupBackground.Find("QuantitySection/TextValue").GetComponent<Button>().onClick.RemoveAllListeners();
        PopupBackground.Find("QuantitySection/ButtonMax").gameObject.SetActive(false);
        SoundClear(PopupBackground.Find("QuantitySection/TextValue"));

        PopupBackground.Find("PriceSection/TextValue").GetComponent<Text>().text = lPrice.ToString("#,###,##0");
        // Hiding the price input button disables the price entry that the sell-entry mode turns
        // on.
        PopupBackground.Find("PriceSection/ButtonPriceInput").gameObject.SetActive(false);
        SoundClear(PopupBackground.Find("PriceSection/TextValue"));

        HideAllButton(PopupBackground);
        // The button section is set up for a cancel action on a gold product instead of the
        // register button used in sell mode.
        BringUpCancelButton(PopupBackground, ProductType.Gold);

        PopupBackground.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // The close button is rebound to CloseGoldProductPopup. Both close methods deactivate the
        // same "PopupGoldSell" root.
        PopupBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseGoldProductPopup);

        PopupBackground.parent.gameObject.SetActive(true);
    }

    void CloseGoldProductPopup()
    {
        Transform PopupBackground = transform.Find("PopupGoldSell/PopupBackground");

        PopupBackground.parent.gameObject.SetActive(false);
    } 
    #endregion

    #region PopupCalculator 팝업
    /// <summary>
    /// Follows the same pattern as CreateGoldSellPopup: the prefab is instantiated, renamed to
    /// "PopupCalculator" so path lookups match, stretched over this transform and flagged as
    /// created.
    /// </summary>
    void CreateCalculatorPopup()
    {
        RectTransform popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PopupCalculator")).GetComponent<RectTransform>();
        popup.name = "PopupCalculator";
        popup.SetParent(transform);
        popup.anchoredPosition3D = Vector3.zero;
        popup.localScale = Vector3.one;
        popup.offsetMin = Vector2.zero;
        popup.offsetMax = Vector2.zero;

        m_bCreateCalculatorPopup = true;
    } 
    #endregion
}

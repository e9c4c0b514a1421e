/*
 * Fills the exchange popup's purchase list and seller board, and wires up the sell tab. Purchase
 * rows live under display 0's scroll content. UpdatePurchaseProduct reuses existing rows by child
 * index, creates rows only when it runs out, and hides any surplus. AssemblePurchaseProduct paints
 * one row for gear, common items, gold or pets. InitSell prepares display 1: it loads prefabs,
 * sets labels, wires buttons and dropdown toggles, then starts building the inventory.
 * UpdateSellingProduct defers to a board-building coroutine until the board exists. The two
 * properties derive a slot number and a display name from m_productType and the currently held
 * inventory slot.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.PacketData;
using UnityEngine.UI.Extensions;
using WebCommon;

/// <summary>
/// 거래소 팝업 컨트롤.
/// </summary>
public partial class PopupExchangeShopControl : MonoBehaviour {

	/// <summary>
	/// 구매상품을 생성.
	/// </summary>
	/// <param name="searchMarketProducts">판매상품.</param>
	void CreatePurchaseProduct(PDSearchMarketProductItem searchMarketProducts)
    {
		// Rows are children of this content transform, so a row's child index matches its
		// product's index in UpdatePurchaseProduct.
		Transform trnfContent = this.m_trnfDisplay[0].Find("ScrollView/Viewport/Content");
		// UpdatePurchaseProduct calls this only when the row for index i does not yet exist. It
		// then treats the next loop index as the next child.
		RectTransform objProduct = this.CreateObject(this.m_objPurchaseProduct, trnfContent);

		this.AssemblePurchaseProduct(objProduct.transform, searchMarketProducts);

		// Listeners are cleared before one is added, so each click runs exactly one handler.
		objProduct.GetComponent<Button>().onClick.RemoveAllListeners();
		objProduct.GetComponent<Button>().onClick.AddListener(() => {
					// The handler captures no product data. The number comes from
					// SearchProductNumber at click time and is stored in the field before the
					// detail request is sent.
					m_sPurchaseProductNumber = this.SearchProductNumber();
					this.SendDetailMarketProduct();
					this.PlaySound("BTN");
				});
	}



    /// <summary>
    /// 구매상품을 업데이트.
    /// </summary>
    void UpdatePurchaseProduct(PDSearchMarketProductItem[] searchMarketProducts)
    {
		Transform trnfContent = this.m_trnfDisplay[0].Find("ScrollView/Viewport/Content");

        // Example: 5 existing rows and 8 products. Rows 0–4 are reassembled and reactivated, and
        // products 5–7 get new rows. With 3 products, rows 0–2 are reused and rows 3–4 are hidden
        // below.
        for (int i = 0; i < searchMarketProducts.Length; i++)
        {
            if (trnfContent.childCount > i)
            {
				this.AssemblePurchaseProduct(trnfContent.GetChild(i), searchMarketProducts[i]);

				trnfContent.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
				trnfContent.GetChild(i).GetComponent<Button>().onClick.AddListener(() => {
					m_sPurchaseProductNumber = this.SearchProductNumber();
					this.SendDetailMarketProduct();
					this.PlaySound("BTN");
				});
				// Reactivation is needed because a smaller earlier result may have hidden this
				// row.
				trnfContent.GetChild(i).gameObject.SetActive(true);
            }
            else
                CreatePurchaseProduct(searchMarketProducts[i]);
        }

		// Surplus rows are deactivated rather than destroyed, so later, larger results can reuse
		// them.
		if(searchMarketProducts.Length < trnfContent.childCount)
		{
			for(int i = searchMarketProducts.Length; i < trnfContent.childCount; i++) {
				trnfContent.GetChild(i).gameObject.SetActive(false);
			}
		}
    }

    /// <summary>
    /// 구매 상품 조립.
    /// </summary>
    /// <param name="trnfProduct">Trnf product.</param>
    /// <param name="searchMarketProduct">Search market product.</param>
    void AssemblePurchaseProduct(Transform trnfProduct, PDSearchMarketProductItem searchMarketProduct)
    {
        // The row object's name carries the product id, so it changes each time the row is reused
        // for a different product.
        trnfProduct.name = searchMarketProduct.productId.ToString();

        // Only four product types are handled. For any other value the item area keeps whatever a
        // previous product left, while the price area below is still rewritten.
        switch ((BridgeConst.MarketProductType)searchMarketProduct.type)
        {
	        case BridgeConst.MarketProductType.Gear:
	        {
	            // The gearId must exist in GearList, because the Find result is dereferenced
	            // directly.
	            string sGearName = Config.instance.GearList.Find(a => a.GearId == searchMarketProduct.gearId).Name;

                trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + searchMarketProduct.gearId);
				trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);

                // 아이템 식별상태.
                if (searchMarketProduct.identified)
                {
                    // The frame sprite name uses the grade padded to two digits: grade 3 gives
                    // "grd_03".
                    trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + ((int)searchMarketProduct.grade).ToString("D2"));
                    trnfProduct.Find("Name/TextName").GetComponent<Text>().color = GetColor32FromGrade((int)searchMarketProduct.grade);

                    // 축복상태면.
                    if (searchMarketProduct.blessed)
                    {
                        // 강화 적용이 됐으면.
                        if (searchMarketProduct.enchantLevel > 0)
                        {
                            // Blessed and enchanted example: the A24_TXT_050 text, then the gear
                            // name, then "+5" for enchant level 5. At level 0 the "+" part is
                            // dropped.
                            trnfProduct.Find("Name/TextName").GetComponent<Text>().text = string.Format("{0} {1} +{2}", Config.instance.Dic["A24_TXT_050"], sGearName, searchMarketProduct.enchantLevel);
                        }
                        else
                        {
                            trnfProduct.Find("Name/TextName").GetComponent<Text>().text = string.Format("{0} {1}", Config.instance.Dic["A24_TXT_050"], sGearName);
                        }

						// The effect overlay uses "opt_" plus the two-digit grade and is shown
						// only for blessed gear. The non-blessed branch hides it explicitly
						// because rows are reused.
						trnfProduct.Find("ImageItemBg/ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + ((int)searchMarketProduct.grade).ToString("D2"));
                        trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(true);
                    }
                    else
                    {
                        // 강화 적용이 됐으면.
                        if (searchMarketProduct.enchantLevel > 0)
						{
                            trnfProduct.Find("Name/TextName").GetComponent<Text>().text = string.Format("{0} +{1}", sGearName, searchMarketProduct.enchantLevel);
                        }
                        else
                        {
                            trnfProduct.Find("Name/TextName").GetComponent<Text>().text = string.Format("{0}", sGearName);
                        }

                        trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
                    }

					// The lock frame is shown exactly when GetGearEquipable returns false. The
					// product's equipRequirementIgnored flag is passed through to that check.
					trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(this.GetGearEquipable(searchMarketProduct.gearId, searchMarketProduct.equipRequirementIgnored) == false);
					trnfProduct.Find("Name/TextPower").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_059"], searchMarketProduct.battlePower);
					trnfProduct.Find("Name/TextPower").gameObject.SetActive(true);

					// Dim and identified overlays are switched off here because the unidentified
					// branch turns them on and a reused row may still show them.
					trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);

					// The gear's tier from GearList sets the TextCount color. TextCount's
					// visibility is not changed in this branch.
					SetTierTextColor(trnfProduct.Find("ImageItemBg/TextCount"), Config.instance.GearList.Find(gear => {return gear.GearId == searchMarketProduct.gearId; }).Tier);

					trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
                }
                else
                {
                    // Unidentified gear always gets the grade-1 frame and a name wrapped in the
                    // A03_TXT_273 format. Its name color still follows the real grade.
                    trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
                    trnfProduct.Find("Name/TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], sGearName);
                    trnfProduct.Find("Name/TextName").GetComponent<Text>().color = GetColor32FromGrade((int)searchMarketProduct.grade);

					trnfProduct.Find("Name/TextPower").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(true);
					trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(true);
					trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
                }

				// Tier text is set for identified and unidentified gear alike. The other product
				// types write "1".
				trnfProduct.Find("TextTier").GetComponent<Text>().text = Config.instance.GearList.Find(gear => { return gear.GearId == searchMarketProduct.gearId; }).Tier.ToString();
			}
			break;
	        case BridgeConst.MarketProductType.CommonItem:
			{
	            Item item = Config.instance.ItemList.Find(a => a.ItemId == searchMarketProduct.ItemId);

                trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + searchMarketProduct.ItemId);
				// The frame comes from the configured item's Grade, not from the product. The
				// ItemId must exist in ItemList because item is dereferenced.
				trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
				trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);

				trnfProduct.Find("ImageItemBg/TextCount").GetComponent<Text>().text = searchMarketProduct.Count.ToString();
				trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(true);
				trnfProduct.Find("Name/TextName").GetComponent<Text>().text = item.Name;
                // Items and gold always use the grade-1 name color, whatever the item grade.
                trnfProduct.Find("Name/TextName").GetComponent<Text>().color = GetColor32FromGrade(1);

                trnfProduct.Find("Name/TextPower").gameObject.SetActive(false);
                trnfProduct.Find("TextTier").GetComponent<Text>().text = "1";

                trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
            }
            break;
	        case BridgeConst.MarketProductType.Gold:
			{
                trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "item_25001");
                trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
				trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
				// The "#,###,##0" format adds separators and keeps at least one digit: 1234567
				// becomes "1,234,567" and 0 becomes "0".
				trnfProduct.Find("Name/TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_048"], searchMarketProduct.unOwnGold.ToString("#,###,##0"));
                trnfProduct.Find("Name/TextName").GetComponent<Text>().color = GetColor32FromGrade(1);
                trnfProduct.Find("Name/TextPower").gameObject.SetActive(false);
                trnfProduct.Find("TextTier").GetComponent<Text>().text = "1";

                trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(false);
                trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
			}
            break;
	        case BridgeConst.MarketProductType.Pet:
			{
	            Pet pet = Config.instance.PetList.Find(p => p.PetId == searchMarketProduct.petId);

                trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + searchMarketProduct.petId);
                trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
                // Pet grade is shifted by one for both frame and name color: petGrade 0 gives
                // "grd_01" and color grade 1.
                trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (searchMarketProduct.petGrade + 1).ToString("D2"));

				trnfProduct.Find("ImageItemBg/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], searchMarketProduct.petLevel);
				trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(true);

				// Locked only when the pet's RequiredHeroLevel is greater than the selected
				// character's TotalLevel. Equal levels count as unlocked.
				trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel);
				trnfProduct.Find("Name/TextName").GetComponent<Text>().text = pet.Name;
                trnfProduct.Find("Name/TextName").GetComponent<Text>().color = GetColor32FromGrade(searchMarketProduct.petGrade + 1);
				trnfProduct.Find("Name/TextPower").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_059"], searchMarketProduct.petBattlePower);
				trnfProduct.Find("Name/TextPower").gameObject.SetActive(true);
				trnfProduct.Find("TextTier").GetComponent<Text>().text = "1";

				trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
			}
            break;
        }

        // Only two payment types set the currency icon. Any other type leaves the previous sprite
        // on a reused row.
        switch ((MarketPaymentMoneyType)searchMarketProduct.paymentMoneyType)
        {
        case MarketPaymentMoneyType.HeroWealth:
            trnfProduct.Find("ImagePriceBg/ImageWealth").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");
            break;
        case MarketPaymentMoneyType.CollectedGold:
            trnfProduct.Find("ImagePriceBg/ImageWealth").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_gold_01");
            break;
        }

        // Total price and unit price are formatted the same way. The unit price is inserted into
        // the A24_TXT_049 format string.
        trnfProduct.Find("ImagePriceBg/TextTotal").GetComponent<Text>().text = searchMarketProduct.price.ToString("#,###,##0");
        trnfProduct.Find("ImagePriceBg/TextTotal/TextEach").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_049"], searchMarketProduct.unitPrice.ToString("#,###,##0"));
    }

    /// <summary>
    /// 셀링 탭.
    /// </summary>
    void InitSell()
    {
		// These prefabs are stored in fields for later creation of selling rows and inventory
		// slots.
		this.m_objSellingProduct = Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "SellingProduct");
		this.m_objInventorySlot = Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "ExchangeShopItem");

		this.m_trnfDisplay[1].Find("ButtonGoldSelling/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_038"];
		this.m_trnfDisplay[1].Find("ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_039"];
		// MarketFeeRate is scaled by 0.01 before formatting. For example, 500 becomes 5.
		this.m_trnfDisplay[1].Find("TextCommission").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_060"], Config.instance.GameConfig.MarketFeeRate * 0.01f);

		this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/Viewport/Content/Item/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_066"];
		this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/Viewport/Content/Pet/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_067"];
		this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/ButtonCategory/TextIndex").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_062"];

		this.m_trnfDisplay[1].Find("ButtonGoldSelling").GetComponent<Button>().onClick.RemoveAllListeners();
		this.m_trnfDisplay[1].Find("ButtonGoldSelling").GetComponent<Button>().onClick.AddListener(() => OpenGoldSellPopup());

		this.m_trnfDisplay[1].Find("ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
		this.m_trnfDisplay[1].Find("ButtonArrange").GetComponent<Button>().onClick.AddListener(() => SendArrangeInventory());

		this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/ButtonCategory").GetComponent<Button>().onClick.RemoveAllListeners();
		this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/ButtonCategory").GetComponent<Button>().onClick.AddListener(() => SwitchDropdown());

		this.InsertSoundEvent(this.m_trnfDisplay[1].Find("ButtonGoldSelling"), 1);
		this.InsertSoundEvent(this.m_trnfDisplay[1].Find("ButtonArrange"), 1);
		this.InsertSoundEvent(this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/ButtonCategory"), 1);

		Transform trnfDropdownContent = this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/Viewport/Content");
		// Each dropdown toggle gets its own handler. Copying i into nIndex gives each lambda its
		// own index instead of the shared loop variable.
		for (int i = 0; i < trnfDropdownContent.childCount; i++)
		{
			int nIndex = i;
			trnfDropdownContent.GetChild(i).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			trnfDropdownContent.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener(
				(bool value) => {
					// Only switching a toggle on reacts. The toggle's child index becomes
					// m_nSellingInventoryType, so the order of the dropdown's children defines the
					// type numbering.
					if (value)
					{
						this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/ButtonCategory/Text").GetComponent<Text>().text = trnfDropdownContent.GetChild(nIndex).Find("Text").GetComponent<Text>().text;
						SwitchDropdown();
						m_nSellingInventoryType = nIndex;
						UpdateInventory();
						this.InsertSoundEvent(trnfDropdownContent.GetChild(nIndex), 1);
					}
				});
		}

		m_scrollSnap = this.m_trnfDisplay[1].Find("Inventory").GetComponent<ScrollSnap>();
		// This uses += on the event, so each call of InitSell adds another subscription of
		// OnSettingScrollSnap.
		m_scrollSnap.onPageChange += OnSettingScrollSnap;

		// The pet option follows the game config flag. The costume option is always hidden.
		this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/Viewport/Content/Pet").gameObject.SetActive(Config.instance.GameConfig.MarketPetSaleable);
		this.m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/Viewport/Content/Costume").gameObject.SetActive(false);

		// The inventory is built in a coroutine rather than in this call.
		StartCoroutine(CreateInventory());
    }

    /// <summary>
    /// 판매상품 업데이트.
    /// </summary>
    /// <param name="marketProducts">판매상품.</param>
    void UpdateSellingProduct(PDMarketProductItem[] marketProducts)
    {
        // Until the board exists, the first call starts CreateSellBoard with these products and
        // returns. Later calls are dropped while m_coroutineSelling is non-null.
        if (!this.m_bCreateSellBoard)
        {
			if(this.m_coroutineSelling == null && this.m_bCreateSellBoard == false)
				this.m_coroutineSelling = StartCoroutine(CreateSellBoard(marketProducts));
            return;
        }

        Transform trnfParent = this.m_trnfDisplay[1].Find("SellBoard/Viewport/Content");
        // The loop runs over the fixed slot count, not the product count, so the board content
        // needs at least k_nSellingProductMaxCount children. Slots past the last product are
        // rolled back.
        for (int i = 0; i < PopupExchangeShopControl.k_nSellingProductMaxCount; i++)
        {
            if (i < marketProducts.Length)
            {
				AssembleSellingProduct(trnfParent.GetChild(i), marketProducts[i]);

                trnfParent.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
				trnfParent.GetChild(i).GetComponent<Button>().onClick.AddListener(() => {
					m_sSellingProductNumber = this.SearchProductNumber();
					this.SendMarketProduct();
					this.PlaySound("BTN");
				});
            }
            else
                RollBackSellingProduct(trnfParent.GetChild(i));

			// The wait label is rewritten for every slot, filled or rolled back.
			trnfParent.GetChild(i).Find("TextWait").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_014"];
        }
    }

    /// <summary>
    /// 슬롯 번호.
    /// </summary>
    /// <value>슬롯 번호.</value>
    int m_nSlotNo
    {
        get
        {
			// Gear and Item read the general inventory slot and Pet reads the pet slot. The result
			// is -1 when that slot is null or the type is anything else, such as Gold.
			switch (m_productType)
			{
                case PopupExchangeShopControl.ProductType.Gear:
                case PopupExchangeShopControl.ProductType.Item:
			        if (m_invenSlot != null)
			            return m_invenSlot.SlotNo;
			        else
			            return -1;

			    case PopupExchangeShopControl.ProductType.Pet:
                    if (m_petInvenSlot != null)
                        return m_petInvenSlot.SlotNo;
                    else
                        return -1;

			    default:
			        return -1;
			}
        }
    }

    /// <summary>
    /// 등록하는 상품의 이름.
    /// </summary>
    /// <value>상품의 이름.</value>
    string m_sRegisterProductName
    {
        get
        {
            switch (m_productType)
            {
                // m_invenSlot must be non-null and hold a HeroGear here, because the cast and
                // member access are unchecked.
                case ProductType.Gear:
                    return ((HeroGear)m_invenSlot.SlotItem).ItemName;

                case ProductType.Item:
                    return ((HeroItem)m_invenSlot.SlotItem).Item.Name;

                case ProductType.Gold:
                    return Config.instance.Dic["A24_TXT_051"];

                // Undefined is handled like Gear and has the same requirement of a HeroGear in
                // m_invenSlot. Pet is not listed, so it falls to the empty string.
                case ProductType.Undefined:
                    return ((HeroGear)m_invenSlot.SlotItem).ItemName;

                default:
                    return string.Empty;
            }
        }
    }
}

/*
 * Builds and refreshes the sell side of an exchange-shop popup, plus its trade-log list. The
 * selling board and the inventory grid are built from prefabs in coroutines that spread the work
 * over frames and then set m_bCreateSellBoard or m_bCreateInventory. AssembleSellingProduct fills
 * one board entry from a market product record. UpdateInventory redraws the grid for either the
 * item or the pet inventory and adds click handlers that open an info popup with a register
 * button. Those handlers find the clicked slot by parsing the selected object's name, so the
 * "Slot"+index naming from CreateInvenSlot must be kept.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using ClientCommon;
using ClientCommon.PacketData;
using RappelzServerCommon;
using LitJson;

public partial class PopupExchangeShopControl : MonoBehaviour {

	/// <summary>
	/// Fills one board entry from a market product: the icon, frame and name by product type, then
	/// the currency icon and prices, then the overlay by status. Each gear branch looks up the
	/// gear's name in GearList by eq_GearId and reads Name from the result, so it expects that id
	/// to exist in the list.
	/// </summary>
	void AssembleSellingProduct(Transform trnfProduct, PDMarketProductItem marketProduct) {
		trnfProduct.name = marketProduct.productId.ToString();

		switch (marketProduct.type) {
			case (int)BridgeConst.MarketProductType.Gear: {
				trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + marketProduct.eq_GearId);
				trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);

				// Identified gear gets a grade frame, a grade-colored name and a lock frame.
				// Unidentified gear gets a generic frame and the dim and identified overlays
				// instead.
				if (marketProduct.identified) {
					// The grade is padded to two digits to build the sprite name, e.g. grade 3
					// gives "grd_03".
					trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + marketProduct.eq_GearGrade.ToString("D2"));
					trnfProduct.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(marketProduct.eq_GearGrade);
					if (marketProduct.blessed) {
						if (marketProduct.eq_GearEnchantLevel > 0) {
							// A blessed gear's name gets the A24_TXT_050 prefix, and a positive
							// enchant adds a suffix, e.g. enchant 5 gives "<prefix> <name> +5".
							string sFormat = "{0} {1} +{2}";
							trnfProduct.Find("TextName").GetComponent<Text>().text = string.Format(sFormat, Config.instance.Dic["A24_TXT_050"], Config.instance.GearList.Find((Gear gear) => { return gear.GearId == marketProduct.eq_GearId; }).Name, marketProduct.eq_GearEnchantLevel);
						} else {
							string sFormat = "{0} {1}";
							trnfProduct.Find("TextName").GetComponent<Text>().text = string.Format(sFormat, Config.instance.Dic["A24_TXT_050"], Config.instance.GearList.Find((Gear gear) => { return gear.GearId == marketProduct.eq_GearId; }).Name);
						}

						// Blessed gear also shows the effect image, picked by the same two-digit
						// grade as the frame.
						trnfProduct.Find("ImageItemBg/ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + marketProduct.eq_GearGrade.ToString("D2"));
						trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(true);
					} else {
						if (marketProduct.eq_GearEnchantLevel > 0) {
							string sFormat = "{0} +{1}";
							trnfProduct.Find("TextName").GetComponent<Text>().text = string.Format(sFormat, Config.instance.GearList.Find((Gear gear) => { return gear.GearId == marketProduct.eq_GearId; }).Name, marketProduct.eq_GearEnchantLevel);
						}
						else {
							trnfProduct.Find("TextName").GetComponent<Text>().text = Config.instance.GearList.Find((Gear gear) => { return gear.GearId == marketProduct.eq_GearId; }).Name;
						}
						
						trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
					}

					// The lock frame is shown when GetGearEquipable reports that the gear cannot
					// be equipped.
					trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(GetGearEquipable(marketProduct.eq_GearId, marketProduct.equipRequirementIgnored) == false);
					trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
					// The TextCount label is not hidden here; its color is set from the gear's
					// Tier through SetTierTextColor.
					SetTierTextColor(trnfProduct.Find("ImageItemBg/TextCount"), Config.instance.GearList.Find((Gear gear) => { return gear.GearId == marketProduct.eq_GearId; }).Tier);
					trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				} else {
					// Unidentified gear always uses the grade-01 frame, but the name color still
					// follows the real eq_GearGrade.
					trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
					trnfProduct.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], Config.instance.GearList.Find((Gear gear) => { return gear.GearId == marketProduct.eq_GearId; }).Name);
					trnfProduct.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(marketProduct.eq_GearGrade);

					trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(true);
					trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(true);
					trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(false);
					trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				}
				break;
			}

			case (int)BridgeConst.MarketProductType.CommonItem: {
				Item item = Config.instance.ItemList.Find((Item a) => { return a.ItemId == marketProduct.cm_ItemId; });

				// A missing item makes the method log and return early, so the price, currency and
				// status parts of this entry are left as they were.
				if (item == null) { Debug.Log("Item is null"); return; }

				trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + marketProduct.cm_ItemId);
				trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
				trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
				trnfProduct.Find("ImageItemBg/TextCount").GetComponent<Text>().text = marketProduct.cm_Count.ToString();
				trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(true);
				trnfProduct.Find("TextName").GetComponent<Text>().text = item.Name;
				// The frame follows item.Grade, but the name is always colored as grade 1.
				trnfProduct.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(1);

				trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				break;
			}

			case (int)BridgeConst.MarketProductType.Gold: {
				// Gold uses a fixed item sprite and the grade-01 frame. The amount is formatted
				// with group separators, e.g. 1234567 becomes "1,234,567".
				trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_25001");
				trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
				trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
				trnfProduct.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_048"], marketProduct.unOwnGold.ToString("#,###,##0"));
				trnfProduct.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(1);

				trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(false);
				break;
			}

			case (int)BridgeConst.MarketProductType.Pet: {
				Pet pet = Config.instance.PetList.Find((Pet p) => { return p.PetId == marketProduct.petId; });

				trnfProduct.Find("ImageItemBg/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + marketProduct.petId);
				trnfProduct.Find("ImageItemBg/ImageItem").gameObject.SetActive(true);
				// petGrade is offset by one for both the frame and the name color, e.g. petGrade 0
				// gives "grd_01".
				trnfProduct.Find("ImageItemBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (marketProduct.petGrade + 1).ToString("D2"));
				trnfProduct.Find("ImageItemBg/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], marketProduct.petLevel);
				trnfProduct.Find("ImageItemBg/TextLevel").gameObject.SetActive(true);
				// The lock frame shows when the pet's RequiredHeroLevel is above the selected
				// character's TotalLevel, e.g. 30 versus 25 locks it.
				trnfProduct.Find("ImageItemBg/ImageLockFrame").gameObject.SetActive(pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel);
				trnfProduct.Find("TextName").GetComponent<Text>().text = pet.Name;
				trnfProduct.Find("TextName").GetComponent<Text>().color = GetColor32FromGrade(marketProduct.petGrade + 1);

				trnfProduct.Find("ImageItemBg/ImageDim").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageIdentified").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/ImageEffect").gameObject.SetActive(false);
				trnfProduct.Find("ImageItemBg/TextCount").gameObject.SetActive(false);

				break;
			}
		}

		// Only GEM and GOLD set a currency icon; any other payment type leaves the previous sprite
		// in place.
		switch (marketProduct.paymentMoneyType) {
			case (int)PaymentMoneyType.GEM: {
				trnfProduct.Find("ImagePriceBg/ImageWealth").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");
				break;
			}

			case (int)PaymentMoneyType.GOLD: {
				trnfProduct.Find("ImagePriceBg/ImageWealth").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_gold_01");
				break;
			}
		}

		// The total price and the per-unit price use the same grouped format, and the per-unit
		// text is wrapped in the A24_TXT_049 template.
		trnfProduct.Find("ImagePriceBg/TextTotal").GetComponent<Text>().text = marketProduct.price.ToString("#,###,##0");
		trnfProduct.Find("ImagePriceBg/TextTotal/TextEach").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_049"], marketProduct.unitPrice.ToString("#,###,##0"));
		trnfProduct.Find("ImageItemBg").gameObject.SetActive(true);
		trnfProduct.Find("TextName").gameObject.SetActive(true);
		trnfProduct.Find("ImagePriceBg").gameObject.SetActive(true);
		// These four calls undo what RollBackSellingProduct sets, so an entry that was a
		// placeholder can be reused for a product.
		trnfProduct.Find("TextWait").gameObject.SetActive(false);

		// Status 2 shows the dim overlay with a receive button. Listeners are cleared first so
		// that assembling the same entry again doesn't stack handlers. The handler stores this
		// product's id as text in m_sSellingProductNumber and then calls
		// SendReceivedMarketProduct.
		if (marketProduct.status == 2) {
			trnfProduct.Find("ImageDim").gameObject.SetActive(true);
			trnfProduct.Find("ImageDim/ButtonReceive/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_065"];
			trnfProduct.Find("ImageDim/ButtonReceive").GetComponent<Button>().onClick.RemoveAllListeners();
			trnfProduct.Find("ImageDim/ButtonReceive").GetComponent<Button>().onClick.AddListener(
				delegate {
					m_sSellingProductNumber = marketProduct.productId.ToString();
					SendReceivedMarketProduct();
				}
			);
		} else if (marketProduct.status == 0) {
			trnfProduct.Find("TextWaiting").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_063"];
			trnfProduct.Find("TextWaiting").gameObject.SetActive(true);
		} else {
			trnfProduct.Find("ImageDim").gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Turns an entry into an empty placeholder. It hides the content, shows TextWait and removes
	/// the click listeners on the entry's root button. CreateSellBoard uses it for positions beyond
	/// the supplied products.
	/// </summary>
	void RollBackSellingProduct(Transform trnfProduct) {
		trnfProduct.Find("ImageItemBg").gameObject.SetActive(false);
		trnfProduct.Find("TextName").gameObject.SetActive(false);
		trnfProduct.Find("ImagePriceBg").gameObject.SetActive(false);
		trnfProduct.Find("ImageDim").gameObject.SetActive(false);
		trnfProduct.Find("TextWaiting").gameObject.SetActive(false);
		trnfProduct.Find("TextWait").gameObject.SetActive(true);
		trnfProduct.GetComponent<Button>().onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Instantiates an inventory slot under the given page. It names the slot "Slot"+index, which
	/// is the form SearchInventoryIndex parses back, and zeroes the offsets so the slot fills its
	/// anchor area.
	/// </summary>
	RectTransform CreateInvenSlot(Transform trnfParent, int nIndex) {
		GameObject objInvenSlot = Instantiate(m_objInventorySlot);
		RectTransform rtfInvenSlot = objInvenSlot.GetComponent<RectTransform>();

		rtfInvenSlot.SetParent(trnfParent);
		rtfInvenSlot.name = "Slot" + nIndex;
		rtfInvenSlot.anchoredPosition3D = Vector3.zero;
		rtfInvenSlot.offsetMin = Vector2.zero;
		rtfInvenSlot.offsetMax = Vector2.zero;
		// SetParent keeps the world position by default, which can change the local scale and
		// rotation, so both are reset afterwards.
		rtfInvenSlot.localScale = Vector3.one;
		rtfInvenSlot.localRotation = Quaternion.Euler(Vector3.zero);

		return rtfInvenSlot;
	}

	/// <summary>
	/// Same placement as CreateInvenSlot, but every board entry gets the same name
	/// "SellingProduct".
	/// </summary>
	Transform CreateSellingProduct(Transform trnfParent) {
		GameObject objSellingProduct = Instantiate(m_objSellingProduct);
		RectTransform rtfSellingProduct = objSellingProduct.GetComponent<RectTransform>();

		rtfSellingProduct.SetParent(trnfParent);
		rtfSellingProduct.name = "SellingProduct";
		rtfSellingProduct.anchoredPosition3D = Vector3.zero;
		rtfSellingProduct.offsetMin = Vector2.zero;
		rtfSellingProduct.offsetMax = Vector2.zero;
		rtfSellingProduct.localScale = Vector3.one;
		rtfSellingProduct.localRotation = Quaternion.Euler(Vector3.zero);

		return rtfSellingProduct.transform;
	}

	/// <summary>
	/// Builds the 100-slot grid, 20 slots per page child, so slot i goes under page i/20, e.g. slot
	/// 47 is on page 2. It yields after every fifth slot, spreading the work over 20 frames. At the
	/// end it sets the flag, toggles the dropdown viewport and switches the first dropdown toggle
	/// on.
	/// </summary>
	IEnumerator CreateInventory() {
		Transform trnfInventory = m_trnfDisplay[1].Find("Inventory/Viewport/Content");

		List<InventorySlot> invenSlotList = Config.instance.SelectedPlayCharacter.InventoryList;
		int nOpenSlotCount = Config.instance.SelectedPlayCharacter.InventorySlotCount;

		for (int i = 0; i < 100; i++) {
			RectTransform trnfSlot = CreateInvenSlot(trnfInventory.GetChild(i / 20), i);

			if (i % 5 == 4) { yield return null; }
		}

		m_bCreateInventory = true;
		SwitchDropdown();
		m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown/Viewport/Content").GetChild(0).GetComponent<Toggle>().isOn = true;
	}

	/// <summary>
	/// Creates k_nSellingProductMaxCount board entries, one per frame. The first
	/// marketProducts.Length entries are filled and the rest become placeholders. GetChild(i) is
	/// expected to be the entry just created, which holds only while the content parent starts with
	/// no children.
	/// </summary>
	IEnumerator CreateSellBoard(PDMarketProductItem[] marketProducts) {
		Transform trnfParent = m_trnfDisplay[1].Find("SellBoard/Viewport/Content");

		for (int i = 0; i < k_nSellingProductMaxCount; i++) {
			Transform sellingProduct = CreateSellingProduct(trnfParent);

			if (i < marketProducts.Length) {
				AssembleSellingProduct(sellingProduct, marketProducts[i]);
				trnfParent.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
				// A click on a filled entry gets the product number from SearchProductNumber,
				// stores it, sends the market product request and plays the button sound.
				trnfParent.GetChild(i).GetComponent<Button>().onClick.AddListener(
					delegate {
						m_sSellingProductNumber = SearchProductNumber();
						SendMarketProduct();
						PlaySound.Invoke("BTN");
					}
				);
			} else {
				RollBackSellingProduct(sellingProduct);
			}

			// The wait text is set on every entry, including filled ones where it stays hidden.
			sellingProduct.Find("TextWait").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_014"];
			yield return null;
		}

		// The coroutine handle is cleared once the board is complete.
		m_bCreateSellBoard = true;
		m_coroutineSelling = null;
	}

	/// <summary>
	/// Redraws the existing grid for the inventory type that is selected. The item inventory shows
	/// pages 4 and 5 and their toggles for all 100 slots; the pet inventory hides them.
	/// </summary>
	private void UpdateInventory() {
		Transform trnfInventory = m_trnfDisplay[1].Find("Inventory/Viewport/Content");
		RectTransform rtfInven = null;

		if (m_nSellingInventoryType == (int)ARKCRYSTAL.ItemList) {
			List<InventorySlot> invenSlotList = Config.instance.SelectedPlayCharacter.InventoryList;
			int nOpenSlotCount = Config.instance.SelectedPlayCharacter.InventorySlotCount;

			m_trnfDisplay[1].Find("Inventory/Toggles/Toggle3").gameObject.SetActive(true);
			m_trnfDisplay[1].Find("Inventory/Toggles/Toggle4").gameObject.SetActive(true);
			trnfInventory.Find("Page4").gameObject.SetActive(true);
			trnfInventory.Find("Page5").gameObject.SetActive(true);

			// Only open slots are filled. Each one is looked up by SlotNo, so gaps in the list
			// stay empty. Slot i maps to page i/20 and child i%20, e.g. 23 is page 1, child 3.
			for (int i = 0; i < nOpenSlotCount; i++) {
				rtfInven = trnfInventory.GetChild(i / 20).GetChild(i % 20).GetComponent<RectTransform>();
				InventorySlot invenSlot = invenSlotList.Find((InventorySlot slot) => { return slot.SlotNo == i; });

				// Listeners are cleared and the slot is rolled back before it is assembled, so
				// content and handlers from an earlier redraw or from the pet view don't remain.
				rtfInven.GetComponent<Button>().onClick.RemoveAllListeners();
				RollBackInventorySlot(rtfInven);

				if (invenSlot != null) {
					switch (invenSlot.SlotItemType) {
						case ItemType.Gear: {
							AssembleGear((HeroGear)invenSlot.SlotItem, rtfInven);
							// Owned gear is dimmed and gets no click handler.
							if (((HeroGear)invenSlot.SlotItem).Owned) {
								rtfInven.Find("ImageDim").gameObject.SetActive(true);
							} else {
								rtfInven.GetComponent<Button>().onClick.AddListener(
									delegate {
										// The handler finds the slot again from the selected
										// object's name and keeps it in m_invenSlot for the popup.
										int nInvenIndex = SearchInventoryIndex();
										m_invenSlot = invenSlotList.Find((InventorySlot slot) => { return slot.SlotNo == nInvenIndex; });

										// Identified gear opens the equipment popup with a price
										// section built from MagicPowderCount. Unidentified gear
										// opens the undefined popup, which has no price section.
										if (((HeroGear)m_invenSlot.SlotItem).Identified) {
											OpenGearPopup((HeroGear)m_invenSlot.SlotItem);
											HideAllButton(transform.Find("PopupInfo/ImageEquipmentInfo"));
											BringUpInfoRegisterButton(transform.Find("PopupInfo/ImageEquipmentInfo"), ProductType.Gear);
											SettingPriceSection(transform.Find("PopupInfo/ImageEquipmentInfo/Sections/DisassembleSection/TextDisassemble"), 0, ((HeroGear)m_invenSlot.SlotItem).MagicPowderCount);
										} else {
											OpenUndefinedPopup((HeroGear)m_invenSlot.SlotItem);
											HideAllButton(transform.Find("PopupUndefined/PopupBackground"));
											BringUpInfoRegisterButton(transform.Find("PopupUndefined/PopupBackground"), ProductType.Undefined);
										}
										PlaySound.Invoke("BTN");
									}
								);
							}
							break;
						}

						case ItemType.Item: {
							AssembleItem((HeroItem)invenSlot.SlotItem, rtfInven, invenSlot.Count);
							if (((HeroItem)invenSlot.SlotItem).Owned) {
								rtfInven.Find("ImageDim").gameObject.SetActive(true);
							} else {
								rtfInven.GetComponent<Button>().onClick.AddListener(
									delegate {
										int nInvenIndex = SearchInventoryIndex();
										m_invenSlot = invenSlotList.Find((InventorySlot slot) => { return slot.SlotNo == nInvenIndex; });

										OpenItemPopup(((HeroItem)m_invenSlot.SlotItem).Item, m_invenSlot.Count);
										HideAllButton(transform.Find("PopupInfo/ImageItemInfo"));
										BringUpInfoRegisterButton(transform.Find("PopupInfo/ImageItemInfo"), ProductType.Item);
										// The item popup's price section uses GOLD and the item's
										// SellingPrice.
										SettingPriceSection(transform.Find("PopupInfo/ImageItemInfo/PriceSection/TextSellPrice"), (int)PaymentMoneyType.GOLD, ((HeroItem)m_invenSlot.SlotItem).Item.SellingPrice);
										PlaySound.Invoke("BTN");
									}
								);
							}
							break;
						}
					}
				}
			}

			// Slots from the open count up to 99 only get their lock image switched on here.
			for (int i = nOpenSlotCount; i < 100; i++) {
				rtfInven = trnfInventory.GetChild(i / 20).GetChild(i % 20).GetComponent<RectTransform>();
				rtfInven.Find("ImageLock").gameObject.SetActive(true);
			}
		} else if (m_nSellingInventoryType == (int)ARKCRYSTAL.PetList) {
			Debug.Log("PetInventoryPetInventoryPetInventoryPetInventoryPetInventory");
			List<PetInventorySlot> petInventorySlotList = Config.instance.SelectedPlayCharacter.PetInventorySlotList;

			m_trnfDisplay[1].Find("Inventory/Toggles/Toggle3").gameObject.SetActive(false);
			m_trnfDisplay[1].Find("Inventory/Toggles/Toggle4").gameObject.SetActive(false);
			trnfInventory.Find("Page4").gameObject.SetActive(false);
			trnfInventory.Find("Page5").gameObject.SetActive(false);

			// Pet slots run up to GameConfig.PetInventorySlotCount. An empty slot is rolled back
			// and then skipped, so it has no handler.
			for (int i = 0; i < Config.instance.GameConfig.PetInventorySlotCount; i++) {
				PetInventorySlot petInvenSlot = petInventorySlotList.Find((PetInventorySlot match) => { return match.SlotNo == i; });
				rtfInven = trnfInventory.GetChild(i / 20).GetChild(i % 20).GetComponent<RectTransform>();

				rtfInven.GetComponent<Button>().onClick.RemoveAllListeners();
				RollBackInventorySlot(rtfInven);

				if (petInvenSlot == null) { continue; }

				AssemblePet(petInvenSlot.HeroPet, rtfInven);
				if (petInvenSlot.HeroPet.Owned) {
					rtfInven.Find("ImageDim").gameObject.SetActive(true);
				} else {
					rtfInven.GetComponent<Button>().onClick.AddListener(
						delegate {
							int nInvenIndex = SearchInventoryIndex();
							m_petInvenSlot = petInventorySlotList.Find((PetInventorySlot slot) => { return slot.SlotNo == nInvenIndex; });

							OpenPetInfoPopup(m_petInvenSlot.HeroPet);
							HideAllButton(transform.Find("PopupPetInfo/BasicOption/Sections"));
							BringUpInfoRegisterButton(transform.Find("PopupPetInfo/BasicOption/Sections"), ProductType.Pet);
							// The pet's price section shows its level's DisassembleHeart value.
							SettingPriceSection(transform.Find("PopupPetInfo/BasicOption/Sections/PriceSection/TextPrice"), 3, m_petInvenSlot.HeroPet.PetLevel.DisassembleHeart);
							PlaySound.Invoke("BTN");
						}
					);
				}
			}
		}
	}

	/// <summary>
	/// Recovers a slot index from the selected object's name, e.g. "Slot37" gives 37. It needs a
	/// selected object whose name reduces to an integer; otherwise int.Parse throws.
	/// </summary>
	private int SearchInventoryIndex() {
		return int.Parse(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name.Replace("Slot", string.Empty));
	}

	/// <summary>
	/// Flips the dropdown viewport between shown and hidden, based on its own active state.
	/// </summary>
	private void SwitchDropdown() {
		Transform trnfDropdown = m_trnfDisplay[1].Find("Inventory/ImageTopBg/Dropdown");
		bool bActive = trnfDropdown.Find("Viewport").gameObject.activeSelf;
		trnfDropdown.Find("Viewport").gameObject.SetActive(!bActive);
	}
	#region 거래 기록

	/// <summary>
	/// Loads the ExchangeLog prefab before requesting the logs, so UpdateProductLogs has a prefab
	/// for any new rows it must create.
	/// </summary>
	private void InitExchangeReport() {
		m_objProductLog = Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "ExchangeLog");

		Transform trnfTag = m_trnfDisplay[2].Find("ImageTagBg");
		trnfTag.Find("TextItem").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_029"];
		trnfTag.Find("TextName").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_030"];
		trnfTag.Find("TextBuyer").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_031"];
		trnfTag.Find("TextDate").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_032"];
		trnfTag.Find("TextPrice").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_033"];

		SendMarketProductLogs();
	}

	/// <summary>
	/// Reuses existing rows and only creates what is missing. For example, 3 logs with 5 rows hides
	/// rows 3 and 4 and fills rows 0 to 2. With 7 logs and 5 rows, rows 0 to 4 are reused and two
	/// more are made with CreateObject.
	/// </summary>
	private void UpdateProductLogs(PDMarketProductLogItem[] marketProductLogs) {
		Debug.Log(marketProductLogs.Length);
		Transform trnfContent = m_trnfDisplay[2].Find("ScrollView/Viewport/Content");

		if (marketProductLogs.Length < trnfContent.childCount) {
			for (int i = marketProductLogs.Length; i < trnfContent.childCount; i++) {
				trnfContent.GetChild(i).gameObject.SetActive(false);
			}
		}

		RectTransform rtfProductLog = null;
		for (int i = 0; i < marketProductLogs.Length; i++) {
			if (i < trnfContent.childCount) {
				AssembleProductLog(trnfContent.GetChild(i), marketProductLogs[i]);
				trnfContent.GetChild(i).gameObject.SetActive(true);
			} else {
				rtfProductLog = CreateObject(m_objProductLog, trnfContent);
				AssembleProductLog(rtfProductLog, marketProductLogs[i]);
			}
		}
	}
	#endregion
}

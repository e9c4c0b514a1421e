using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using ClientCommon;

public partial class PopupReinforceControl : MonoBehaviour {
	/// <summary>
	/// Fills display 2 for switching the selected gear's element. Both top slots show
	/// m_selectedGear, the cost row shows the recipe's Dia price against the character's Dia, and
	/// the success row shows a fixed 100 percent. It reads m_selectedGear, so that gear must
	/// already be set, for example by CheckContain with bSelection true.
	/// </summary>
	private void ActivateChangeGearElemental() {
		Transform trnfDisplay;

		// Finds the recipe matching the gear's current elemental level; the Dia cost below is read
		// from it directly, so a level with no recipe leaves GEREntry null and the method returns
		// there.
		GearElementalChangeRecipe GEREntry = Config.instance.GearElementalChangeRecipeList.Find((GearElementalChangeRecipe item)=> { return item.ElementalLevel == m_selectedGear.ElementalLevel; });
		if(GEREntry == null) {
			return;
		}
		int nSuccessProbability = 100;

		// The goal element starts as the other of elements 1 and 2: an ElementalId of 1 gives 2,
		// and any other id, including 2, gives 1.
		if(m_selectedGear.ElementalId == 1) {
			m_nGoalElement = 2;
		} else {
			m_nGoalElement = 1;
		}

		m_nRequireWealth = GEREntry.Dia;
		// All of the character's Dia is counted as unowned and none as owned, so the color check
		// below compares 0 plus Dia with the recipe cost.
		m_nOwnWealth = 0;
		m_nUnownWealth = Config.instance.SelectedPlayCharacter.Dia;

		// setting display 2
		trnfDisplay = m_trnfDisplay[2].Find("SlotTopLeft");
		AssembleElementGearSlot(trnfDisplay, m_selectedGear);
		trnfDisplay.Find("TextValue").gameObject.SetActive(true);
		trnfDisplay.Find("ImageArrow").gameObject.SetActive(false);

		trnfDisplay = m_trnfDisplay[2].Find("SlotTopRight");
		AssembleElementGearSlot(trnfDisplay, m_selectedGear);
		trnfDisplay.Find("TextValue").gameObject.SetActive(true);

		trnfDisplay = m_trnfDisplay[2].Find("ImageIconArrow");
		trnfDisplay.Find("ImageBefore").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + m_selectedGear.ElementalId);
		trnfDisplay.gameObject.SetActive(true);

		trnfDisplay = m_trnfDisplay[2].Find("ImageMidBg");
		trnfDisplay.Find("TextDescription").gameObject.SetActive(false);
		trnfDisplay.Find("Toggles").gameObject.SetActive(true);

		trnfDisplay = m_trnfDisplay[2].Find("ImageMidBg/Toggles");
		// The group is cleared and every toggle made interactable again first, so that state left
		// over from an earlier gear does not remain.
		trnfDisplay.GetComponent<ToggleGroup>().SetAllTogglesOff();
		for(int i = 0; i < trnfDisplay.childCount; i++) {
			trnfDisplay.GetChild(i).GetComponent<Toggle>().interactable = true;
		}
		// Child indexes are element ids minus one. With ElementalId 1, child 0 is made
		// non-interactable and child 1, the goal 2, is switched on.
		trnfDisplay.GetChild(m_selectedGear.ElementalId - 1).GetComponent<Toggle>().interactable = false;
		trnfDisplay.GetChild(m_nGoalElement - 1).GetComponent<Toggle>().isOn = true;

		trnfDisplay = m_trnfDisplay[2].Find("ImageBotLeftBg");
		trnfDisplay.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("#,###,##0");
		// Red when 0 plus the character's Dia is below the cost, white when it is equal or higher.
		ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnfDisplay.Find("TextValue").GetComponent<Text>());

		trnfDisplay = m_trnfDisplay[2].Find("ImageBotRightBg");
		trnfDisplay.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_047"], nSuccessProbability);
	}

	// toggle of adjuvant using mechanism
	private bool m_bUseOwned {
		// The toggle is looked up under the display at m_nDisplayIndex on first read and cached in
		// m_toggleUseOwned. Later reads reuse it, so a changed m_nDisplayIndex has no effect until
		// the field is set back to null.
		get {
			if(m_toggleUseOwned == null) {
				m_toggleUseOwned = m_trnfDisplay[m_nDisplayIndex].Find("ImageMidBg/Resource/Toggles/ToggleLeft").GetComponent<Toggle>();
			}
			return m_toggleUseOwned.isOn;
		}
	}
	private bool m_bUseScroll {
		// Same lazy lookup and caching as m_bUseOwned, but for the right-hand toggle, kept in
		// m_toggleUseScroll.
		get {
			if(m_toggleUseScroll == null) {
				m_toggleUseScroll = m_trnfDisplay[m_nDisplayIndex].Find("ImageMidBg/Resource/Toggles/ToggleRight").GetComponent<Toggle>();
			}
			return m_toggleUseScroll.isOn;
		}
	}

	/// <summary>
	/// Stores the chosen element and swaps the two element icons of display 2, the arrow's
	/// after-image and the right slot's badge, to the "elem_" sprite for that index. It does not
	/// touch the toggles or the cost.
	/// </summary>
	private void ChangeGoalElement(int nIndex) {
		m_nGoalElement = nIndex;

		m_trnfDisplay[2].Find("ImageIconArrow/ImageAfter").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + nIndex);
		m_trnfDisplay[2].Find("SlotTopRight/TextValue/ImageElement").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + nIndex);
	}

	/// <summary>
	/// Looks the id up first among equipped gear, then among inventory slots of SlotItemType 1. It
	/// returns 0 for an equipped match and 1 for an inventory match, and with bSelection true the
	/// match also becomes m_selectedGear. An id found in neither list also returns 0 and leaves
	/// m_selectedGear unchanged, so 0 alone does not show the gear is equipped.
	/// </summary>
	private int CheckContain(string sAccountHeroGearId, bool bSelection) {
		for(int i=0; i<Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++) {
			HeroGear gear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear;
			if(gear.AccountHeroGearId == sAccountHeroGearId) {
				if(bSelection) {
					m_selectedGear = gear;
				}
				return 0;
			}
		}
		
		for(int i=0; i<Config.instance.SelectedPlayCharacter.InventoryList.Count; i++) {
			// Only slots of SlotItemType 1 are cast to HeroGear, so other slot kinds are never
			// compared.
			if(Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItemType == 1) {
				HeroGear gear = Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem as HeroGear;
				if(gear.AccountHeroGearId == sAccountHeroGearId) {
					if(bSelection) {
						m_selectedGear = gear;
					}
					return 1;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Sums Count over every inventory slot of SlotItemType 2 holding this item with Owned set.
	/// Several stacks of the same item add up, and an item with no such slot gives 0.
	/// </summary>
	private int CatchOwnedResourceCount(int nItemID) {
		List<InventorySlot> islTarget;
		List<InventorySlot> islCatched = new List<InventorySlot>();
		int nAmount = 0;

		islTarget = Config.instance.SelectedPlayCharacter.InventoryList;

		// The SlotItemType filter runs first so the HeroItem cast in the next filter is applied
		// only to those slots.
		islCatched = islTarget.FindAll((InventorySlot isl)=> { return isl.SlotItemType == 2; });
		islCatched = islCatched.FindAll((InventorySlot isl)=> { return (isl.SlotItem as HeroItem).ItemId == nItemID && (isl.SlotItem as HeroItem).Owned; });

		for(int i=0; i<islCatched.Count; i++) {
			nAmount = nAmount + islCatched[i].Count;
		}

		return nAmount;
	}

	/// <summary>
	/// Same sum as CatchOwnedResourceCount but over stacks with Owned cleared; for one id the two
	/// results add up to CatchResourceCount.
	/// </summary>
	private int CatchUnownedResourceCount(int nItemID) {
		List<InventorySlot> islTarget;
		List<InventorySlot> islCatched = new List<InventorySlot>();
		int nAmount = 0;

		islTarget = Config.instance.SelectedPlayCharacter.InventoryList;

		islCatched = islTarget.FindAll((InventorySlot isl)=> { return isl.SlotItemType == 2; });
		islCatched = islCatched.FindAll((InventorySlot isl)=> { return (isl.SlotItem as HeroItem).ItemId == nItemID && !(isl.SlotItem as HeroItem).Owned; });

		for(int i=0; i<islCatched.Count; i++) {
			nAmount = nAmount + islCatched[i].Count;
		}

		return nAmount;
	}

	/// <summary>
	/// Sums stack counts for the item whether or not Owned is set.
	/// </summary>
	private int CatchResourceCount(int nItemID) {
		List<InventorySlot> islTarget;
		List<InventorySlot> islCatched = new List<InventorySlot>();
		int nAmount = 0;

		islTarget = Config.instance.SelectedPlayCharacter.InventoryList;

		islCatched = islTarget.FindAll((InventorySlot isl)=> { return isl.SlotItemType == 2; });
		islCatched = islCatched.FindAll((InventorySlot isl)=> { return (isl.SlotItem as HeroItem).ItemId == nItemID; });

		for(int i=0; i<islCatched.Count; i++) {
			nAmount = nAmount + islCatched[i].Count;
		}

		return nAmount;
	}

	private bool GetIsBlessed(HeroGear heroGear) {
		// A gear counts as blessed when its five bless stats add up to more than zero:
		// BlessCritical 3 with the rest 0 gives true, and all zero gives false.
		if(heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical > 0) {
			return true;
		}
		return false;
	}

	private void ChangeTextColorTroughCompare(long origin, long target, Text text) {
		// Red (type 8) when origin is below target, white (type 1) otherwise, so an exact match
		// counts as enough: 800 against 800 is white, 799 is red.
		if(origin < target) {
			text.color = GetColor32(8);
		} else {
			text.color = GetColor32(1);
		}
	}

	#region Adjuvant Insert
	/// <summary>
	/// Builds the helper-item picker: one row per item of ItemType 55 the character holds, in
	/// ascending ItemId order, each with a toggle in a shared group. Picking a toggle sets
	/// m_nAssistantItemId at once. Apply checks that a toggle is on and calls
	/// ApplyAdjuvantInsert(false), while Close only destroys the popup.
	/// </summary>
	private void OpenAdjuvantInsertPopup() {
		Transform trnfPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "PopupSelectAdjuvant")).transform;
		RectTransform rttrfPopup = trnfPopup.GetComponent<RectTransform>();
		// The popup is parented to this control and its local position, scale and rotation are
		// reset, so it shows centered at normal size whatever the prefab held.
		trnfPopup.SetParent(transform);
		rttrfPopup.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		rttrfPopup.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		rttrfPopup.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

		trnfPopup.Find("PopupBackground/ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_018"];

		List<Item> lstItemEntry;
		lstItemEntry = Config.instance.ItemList.FindAll((Item type)=> { return type.ItemType == 55; });
		lstItemEntry.Sort(delegate(Item id1, Item id2) {
			return id1.ItemId.CompareTo(id2.ItemId);
		});

		for(int i=0; i<lstItemEntry.Count; i++) {
			int nItemID = lstItemEntry[i].ItemId;

			int nInventCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(nItemID);
			// Items the character has none of get no row, so an empty list means no ItemType 55
			// items are held.
			if(nInventCount <= 0) {
				continue;
			}

			Transform trnfAdjuvant = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "Adjuvant")).transform;
			RectTransform rttrfAdjuvant = trnfAdjuvant.GetComponent<RectTransform>();
			trnfAdjuvant.SetParent(trnfPopup.Find("PopupBackground/Scroll View/Viewport/Content"));
			rttrfAdjuvant.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
			rttrfAdjuvant.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			rttrfAdjuvant.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

			trnfAdjuvant.Find("Background/ImageFrame/TextName").GetComponent<Text>().text = lstItemEntry[i].Name;
			// Value1 is shown divided by 100, so a Value1 of 500 shows as 5.
			trnfAdjuvant.Find("Background/TextDesc").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_232"], (lstItemEntry[i].Value1*0.01).ToString());

			trnfAdjuvant.Find("IconBackground/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + lstItemEntry[i].Grade.ToString("00"));
			trnfAdjuvant.Find("IconBackground/ImageIcon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + lstItemEntry[i].ItemId.ToString());
			trnfAdjuvant.Find("IconBackground/TextValue").GetComponent<Text>().text = nInventCount.ToString();

			trnfAdjuvant.Find("Toggle/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_231"];
			Toggle toggleAdjuvant = trnfAdjuvant.Find("Toggle").GetComponent<Toggle>();
			// Joining the Content's ToggleGroup lets at most one helper be on at a time.
			toggleAdjuvant.group = trnfAdjuvant.parent.GetComponent<ToggleGroup>();
			toggleAdjuvant.onValueChanged.RemoveAllListeners();
			// nItemID is declared inside the loop, so each listener keeps its own row's id.
			// Turning a toggle off does not clear m_nAssistantItemId; only turning another one on
			// replaces it.
			toggleAdjuvant.onValueChanged.AddListener((bool value)=> {
				if(value) {
					m_nAssistantItemId = nItemID;
				}
			});
    }

    // With no rows, the empty-list text is shown instead.
    if(trnfPopup.Find("PopupBackground/Scroll View/Viewport/Content").childCount <= 0) {
      trnfPopup.Find("PopupBackground/TextEmpty").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_233"];
      trnfPopup.Find("PopupBackground/TextEmpty").gameObject.SetActive(true);
    } else {
      trnfPopup.Find("PopupBackground/TextEmpty").gameObject.SetActive(false);
    }

    Button buttonApply = trnfPopup.Find("PopupBackground/ButtonApply").GetComponent<Button>();
    buttonApply.onClick.RemoveAllListeners();
    // apply button event
    buttonApply.onClick.AddListener(()=> {
      Transform trnfBox = trnfPopup.Find("PopupBackground/Scroll View/Viewport/Content");

			// The popup stays open with a toast, and m_nAssistantItemId goes back to 0, when there
			// are no rows or when the loop reaches the last row without finding a toggle on. A
			// toggle found on breaks out of the loop and falls through to apply.
			if(trnfBox.childCount <= 0) {
				m_nAssistantItemId = 0;
				ToastingEvent(Config.instance.Dic["A05_TXT_234"], 1, ToastPosition.Center);
				return;
      } else {
				for(int i=0; i<trnfBox.childCount; i++) {
					if(trnfBox.GetChild(i).Find("Toggle").GetComponent<Toggle>().isOn) {
						break;
					}

					if(i == trnfBox.childCount - 1) {
						m_nAssistantItemId = 0;
						ToastingEvent(Config.instance.Dic["A05_TXT_234"], 1, ToastPosition.Center);
						return;
					}
				}
			}

			// ApplyAdjuvantInsert runs before Destroy and reads m_nAssistantItemId as the toggle
			// listener set it.
			ApplyAdjuvantInsert(false);

			Destroy(trnfPopup.gameObject);
		});

    Button buttonClose = trnfPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
    buttonClose.onClick.RemoveAllListeners();
    // close button event
    buttonClose.onClick.AddListener(()=> {
      // Closing keeps any m_nAssistantItemId a toggle already set, but the slot and
      // m_enchantResourceList are not updated.
      Destroy(trnfPopup.gameObject);
		});
	}

	// set update resource data
	private void ApplyAdjuvantInsert(bool bInit) {
		// With bInit true, the helper slot of display 0 returns to its empty look (grd_01 frame,
		// default image) and m_nAssistantItemId is reset to 0.
		if(bInit) {
			Transform trnfSlot = transform.Find("LeftDisplay/Display0/SlotTopCenter");
			trnfSlot.Find("TextValue").gameObject.SetActive(false);
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlot.Find("ImageItem").gameObject.SetActive(false);
			trnfSlot.Find("ImageArrow").gameObject.SetActive(false);
			trnfSlot.Find("ImageDefault").gameObject.SetActive(true);

			m_nAssistantItemId = 0;
		} else {
			// Otherwise the slot shows the selected helper's held count, grade frame and icon; the
			// ItemList lookup expects m_nAssistantItemId to name a listed item.
			Transform trnfSlot = transform.Find("LeftDisplay/Display0/SlotTopCenter");
			trnfSlot.Find("TextValue").gameObject.SetActive(true);
			trnfSlot.Find("TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(m_nAssistantItemId).ToString();
			// "D2" pads the grade to two digits, so grade 3 loads "grd_03".
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find((Item a)=> { return a.ItemId == m_nAssistantItemId; }).Grade.ToString("D2"));
			trnfSlot.Find("ImageItem").gameObject.SetActive(true);
			trnfSlot.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + m_nAssistantItemId.ToString());
			trnfSlot.Find("ImageArrow").gameObject.SetActive(false);
			trnfSlot.Find("ImageDefault").gameObject.SetActive(false);

			// The green bonus adds the VIP rate and the helper's Value1, each divided by 100 and
			// truncated by the int cast: a VIP rate of 250 and a Value1 of 500 give 2 + 5 = 7.
			int nVIPBonus = 0;
			if(Config.instance.SelectedPlayCharacter.VIPLevel > 0) {
				nVIPBonus += (int)(Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalEnchantSuccessRate * 0.01);
			}
			if(m_nAssistantItemId != 0) {
				nVIPBonus += (int)(Config.instance.ItemList.Find((Item a)=> { return a.ItemId == m_nAssistantItemId; }).Value1 * 0.01);
			}

			// The base m_nSuccessProbablity is shown unchanged, followed by the bonus wrapped in
			// color type 6 by CoverColorToString.
			m_trnfDisplay[0].Find("ImageBotRightBg/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_006"], m_nSuccessProbablity.ToString()) + CoverColorToString(6, string.Format(Config.instance.Dic["A05_TXT_013"], nVIPBonus));

			// Any earlier helper entry is removed before the new one is added, so choosing a
			// helper again replaces it in m_enchantResourceList.
			m_enchantResourceList.RemoveAll((EnchantResource er)=> { return Config.instance.ItemList.Exists((Item a)=> { return a.ItemId == er.ItemId && a.ItemType == 55; }); });
			// The new entry records the helper's owned and unowned stack counts separately.
			m_enchantResourceList.Add(new EnchantResource(m_nAssistantItemId, CatchOwnedResourceCount(m_nAssistantItemId), CatchUnownedResourceCount(m_nAssistantItemId), 1));
		}
	}
	#endregion Adjuvant Insert

	#region Assemble Slot UI

	/// <summary>
	/// Fills a gear slot: equipment icon by GearId, frame by grade, enchant level text only above
	/// 0, blessed overlay for the grade, lock image when Owned, and tier text color through
	/// SetTierTextColor.
	/// </summary>
	private void AssembleGearSlot(Transform trnf, HeroGear gear) {
		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId.ToString());
		trnf.Find("ImageItem").gameObject.SetActive(true);
		trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gear.Grade.ToString("D2"));

		trnf.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], gear.EnchantLevel);
		if(gear.EnchantLevel > 0) {
			trnf.Find("TextValue").gameObject.SetActive(true);
		} else {
			trnf.Find("TextValue").gameObject.SetActive(false);
		}

		if(GetIsBlessed(gear)) {
			trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + gear.Grade.ToString("D2"));
			trnf.Find("ImageEffect").gameObject.SetActive(true);
		} else {
			trnf.Find("ImageEffect").gameObject.SetActive(false);
		}

		if(gear.Owned) {
			trnf.Find("ImageLock").gameObject.SetActive(true);
		} else {
			trnf.Find("ImageLock").gameObject.SetActive(false);
		}
		SetTierTextColor(trnf.Find("TextTier"), gear.Tier);
	}

	/// <summary>
	/// Same steps and child names as AssembleGearSlot.
	/// </summary>
	private void AssembleRuneSlot(Transform trnf, HeroGear gear) {
		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId.ToString());
		trnf.Find("ImageItem").gameObject.SetActive(true);
		trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gear.Grade.ToString("D2"));

		trnf.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], gear.EnchantLevel);
		if(gear.EnchantLevel > 0) {
			trnf.Find("TextValue").gameObject.SetActive(true);
		} else {
			trnf.Find("TextValue").gameObject.SetActive(false);
		}

		if(GetIsBlessed(gear)) {
			trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + gear.Grade.ToString("D2"));
			trnf.Find("ImageEffect").gameObject.SetActive(true);
		} else {
			trnf.Find("ImageEffect").gameObject.SetActive(false);
		}

		if(gear.Owned) {
			trnf.Find("ImageLock").gameObject.SetActive(true);
		} else {
			trnf.Find("ImageLock").gameObject.SetActive(false);
		}
		SetTierTextColor(trnf.Find("TextTier"), gear.Tier);
	}

	/// <summary>
	/// Like AssembleGearSlot, but the value text shows AttrEnchantLevel and stays visible from
	/// level 0 upward, with a small element badge.
	/// </summary>
	private void AssembleElementGearSlot(Transform trnf, HeroGear gear) {
		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId.ToString());
		trnf.Find("ImageItem").gameObject.SetActive(true);
		trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gear.Grade.ToString("D2"));

		trnf.Find("TextValue").GetComponent<Text>().text = gear.AttrEnchantLevel.ToString();
		if(gear.AttrEnchantLevel >= 0) {
			// The badge element is attrEnchantMaterialItemId modulo 100, so a material id of 1502
			// loads "elem_2".
			trnf.Find("TextValue/ImageElement").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + gear.attrEnchantMaterialItemId % 100);
			trnf.Find("TextValue").gameObject.SetActive(true);
		} else {
			trnf.Find("TextValue").gameObject.SetActive(false);
		}

		if(GetIsBlessed(gear)) {
			trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + gear.Grade.ToString("D2"));
			trnf.Find("ImageEffect").gameObject.SetActive(true);
		} else {
			trnf.Find("ImageEffect").gameObject.SetActive(false);
		}

		if(gear.Owned) {
			trnf.Find("ImageLock").gameObject.SetActive(true);
		} else {
			trnf.Find("ImageLock").gameObject.SetActive(false);
		}
		SetTierTextColor(trnf.Find("TextTier"), gear.Tier);
	}

	/// <summary>
	/// Shows the gear name and, for gear whose GearType divided by 100 is at most 3 and whose
	/// AttrEnchantLevel is above 0, its element icon and text. All other gear gets the no-element
	/// text. Integer division means GearType 399 qualifies and 400 does not.
	/// </summary>
	private void AssembleGearTab(Transform trnf, HeroGear gear) {
		trnf.Find("TextName").GetComponent<Text>().text = gear.ItemName;
		if(gear.GearType / 100 <= 3) {
			if(gear.AttrEnchantLevel > 0) {
				// This writes ElementalId back onto the gear itself, the value
				// ActivateChangeGearElemental reads to choose the goal element and set the
				// toggles.
				gear.ElementalId = gear.attrEnchantMaterialItemId % 100;
				trnf.Find("TextNoElement").gameObject.SetActive(false);
				trnf.Find("ImageElement").gameObject.SetActive(true);
				trnf.Find("TextElement").gameObject.SetActive(true);
				trnf.Find("ImageElement").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + gear.ElementalId);
				trnf.Find("TextElement").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_041"], gear.ElementalName, gear.AttrEnchantLevel);
			} else {
				trnf.Find("TextNoElement").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_177"];
				trnf.Find("TextNoElement").gameObject.SetActive(true);
				trnf.Find("ImageElement").gameObject.SetActive(false);
				trnf.Find("TextElement").gameObject.SetActive(false);
			}
		} else {
			trnf.Find("TextNoElement").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_177"];
			trnf.Find("TextNoElement").gameObject.SetActive(true);
			trnf.Find("ImageElement").gameObject.SetActive(false);
			trnf.Find("TextElement").gameObject.SetActive(false);
		}
	}

	private void AssembleItemSlot(Transform trnf, HeroItem item) {
		// Item icon by ItemId, with the lock image shown when Owned.
		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId.ToString());
		trnf.Find("ImageItem").gameObject.SetActive(true);

		if(item.Owned) {
			trnf.Find("ImageLock").gameObject.SetActive(true);
		} else {
			trnf.Find("ImageLock").gameObject.SetActive(false);
		}
	}

	private void AssembleResourceSlot(Transform trnf, EnchantResource resource) {
		// Slots for resources that are not required are hidden and left unfilled.
		trnf.gameObject.SetActive(resource.IsRequire);

		if(!resource.IsRequire) {
			return;
		}

		trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + resource.ItemId);// value depends on item parsing data resource
		trnf.Find("TextName").GetComponent<Text>().text = resource.ItemName;// value depends on item parsing data resource
		// White count when IsEnough, red otherwise.
		if(resource.IsEnough) {
			trnf.Find("TextCount").GetComponent<Text>().color = GetColor32(1);
		} else {
			trnf.Find("TextCount").GetComponent<Text>().color = GetColor32(8);
		}
		trnf.Find("TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_101"], resource.ItemCount, resource.RequireItemCount);

		// Old listeners are removed first so rebuilding the slot does not stack click handlers; a
		// click opens the item popup for the ItemList entry with this ItemId.
		trnf.GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.GetComponent<Button>().onClick.AddListener(()=> {
			OpenItemPopup(Config.instance.ItemList.Find((Item item)=> { return item.ItemId == resource.ItemId; }));
		});
		InsertSoundEvent(trnf, 1);
	}
	#endregion Assemble Slot UI

	// Replace target with #XXXXXXXX color style word
	private string CoverColorToString(int nColorType, string sContents) {
		// Wraps the text in a Unity rich-text color tag for types 1, 4, 6 and 8: type 6 with "+7"
		// gives "<color=#74E521FF>+7</color>". Any other type returns an empty string, dropping
		// the text.
		string sReturn = string.Empty;

		switch(nColorType) {
		case 1:
			sReturn = "<color=#FFFFFFFF>" + sContents + "</color>";
			break;
		case 4:
			sReturn = "<color=#DBA771FF>" + sContents + "</color>";
			break;
		case 6:
			sReturn = "<color=#74E521FF>" + sContents + "</color>";
			break;
		case 8:
			sReturn = "<color=#FF0000FF>" + sContents + "</color>";
			break;
		}

		return sReturn;
	}

	// Command color style
	private string GetHexColor(int nColorType) {
		// Returns the RGBA hex with no leading '#' for types 4, 6 and 8, matching
		// CoverColorToString. Type 1 and all other types give an empty string.
		string sReturn = string.Empty;

		switch(nColorType) {
		case 4:
			sReturn = "DBA771FF";
			break;
		case 6:
			sReturn = "74E521FF";
			break;
		case 8:
			sReturn = "FF0000FF";
			break;
		}

		return sReturn;
	}

	// Get color32
	private Color32 GetColor32(int nColorType) {
		// Unlisted types fall back to opaque white, the same as type 1. Types 4, 6 and 8 match the
		// hex values used by CoverColorToString.
		Color32 color = new Color32(255, 255, 255, 255);

		switch(nColorType) {
		case 1:
			color = new Color32(255, 255, 255, 255);
			break;
		case 4:
			color = new Color32(219, 167, 113, 255);
			break;
		case 5:
			color = new Color32(255, 213, 44, 255);
			break;
		case 6:
			color = new Color32(116, 229, 33, 255);
			break;
		case 7:
			color = new Color32(252, 41, 255, 255);
			break;
		case 8:
			color = new Color32(255, 0, 0, 255);
			break;
		case 9:
			color = new Color32(16, 213, 255, 255);
			break;
		case 10:
			color = new Color32(255, 114, 0, 255);
			break;
		case 17:
			color = new Color32(255, 100, 184, 255);
			break;
		}

		return color;
	}
}

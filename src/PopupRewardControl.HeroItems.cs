/*
 * Fills the reward popup's UI from hero item and hero gear data: the item info panel, slot
 * thumbnails, attribute option rows, and the numbered reward displays with their bottom sections.
 * Sprites come from asset bundles through Config.instance.LoadBundleAsset, and text comes from the
 * Config.instance.Dic string table. OnCreateDisplay instantiates a display prefab under
 * m_trnfBg/Displays and renames it so that later Find paths such as "Displays/Display6/..."
 * resolve. It then runs that display's init methods. Display6Timer turns m_nLoginTime and the
 * m_arrayLoginTimes thresholds into a clock text and gauge fills, and unlocks each reached reward
 * slot.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupRewardControl : MonoBehaviour
{
	private void DisplayHeroItem(HeroItem heroItem, int nCount, bool bOwn)
	{
		// The equipment info panel is shown first, and the three child panels under m_trnfEqmtInfo
		// are looked up after it. Only the item panel stays active; the gear info and options
		// panels are hidden.
		this.DisplayPopupEquipmentInfo();
		Transform trnfPopupEquipInfo = this.m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo");
		Transform trnfPopupItemInfo = this.m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");
		Transform trnfPopupOpt = this.m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions");
		trnfPopupItemInfo.gameObject.SetActive(true);
		trnfPopupEquipInfo.gameObject.SetActive(false);
		trnfPopupOpt.gameObject.SetActive(false);
		trnfPopupItemInfo.Find("ItemName").GetComponent<Text>().text = heroItem.Item.Name;
		// HeroSp items build sprite names from the HeroItem's own ItemId. Integer division drops
		// the last digit for the icon, and that last digit becomes the frame grade. For example,
		// ItemId 1234 gives "item_1230" and "grd_04".
		if (heroItem.Item.ItemType == ItemTypeEnum.HeroSp)
		{
			trnfPopupItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId / 10 * 10);
			trnfPopupItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString("00"));
		}
		else
		{
			// Other types use the item definition's ItemId for the icon and its Grade, zero-padded
			// to two digits, for the frame. Grade 3 gives "grd_03".
			trnfPopupItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.Item.ItemId);
			trnfPopupItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("D2"));
		}
		trnfPopupItemInfo.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
		trnfPopupItemInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
		// The item is shown locked only when a required hero level exists and m_character.Level is
		// below it. Without a required level the lock is hidden.
		if (heroItem.Item.CsRequiredHeroLevel.HasValue && this.m_character.Level < heroItem.Item.CsRequiredHeroLevel.Value)
		{
			string strColor = "FF0000";
			trnfPopupItemInfo.Find("Item/ImageItemLock").gameObject.SetActive(true);
			// In the locked branch, the label and the level value are both wrapped in the
			// A03_TXT_211 template with the colour "FF0000".
			trnfPopupItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor, Config.instance.Dic["A03_TXT_186"]);
			trnfPopupItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor, string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel));
		}
		else
		{
			trnfPopupItemInfo.Find("Item/ImageItemLock").gameObject.SetActive(false);
			trnfPopupItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
			trnfPopupItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel);
		}
		if (bOwn)
		{
			trnfPopupItemInfo.Find("Item/ImageBelong").gameObject.SetActive(true);
		}
		else
		{
			trnfPopupItemInfo.Find("Item/ImageBelong").gameObject.SetActive(false);
		}
		// A count of zero or less hides the count label instead of showing "0".
		if (nCount > 0)
		{
			trnfPopupItemInfo.Find("Item/TextCount").gameObject.SetActive(true);
			trnfPopupItemInfo.Find("Item/TextCount").GetComponent<Text>().text = nCount.ToString();
		}
		else
		{
			trnfPopupItemInfo.Find("Item/TextCount").gameObject.SetActive(false);
		}
		// bOwn chooses which of the two gold icons sits beside the sell price; the other one is
		// hidden.
		if (bOwn)
		{
			trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive(true);
			trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive(false);
		}
		else
		{
			trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive(true);
			trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive(false);
		}
		trnfPopupItemInfo.Find("Item/TextType").GetComponent<Text>().text = heroItem.Item.ItemTypeName;
		trnfPopupItemInfo.Find("TextDescription").GetComponent<Text>().text = heroItem.Item.Description;
		// The total sell price is the unit price times nCount, formatted with thousands
		// separators. A price of 1500 with nCount 3 shows "4,500", and nCount 0 shows "0".
		trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.SellingPrice * nCount).ToString("#,##0");
		// The max button and count field of the sell section are always hidden in this popup.
		trnfPopupItemInfo.Find("SellDiv/ButtonMax").gameObject.SetActive(false);
		trnfPopupItemInfo.Find("SellDiv/TextCount").gameObject.SetActive(false);
	}

	private void DisplayHeroItemImage(Transform trnfSlot, HeroItem heroItem, int nCnt)
	{
		// The lock overlay is set only for HeroGear and HeroAccessory. For other types it keeps
		// whatever state the slot already had. The lock is hidden only when a required level
		// exists and is at or below m_character.TotalLevel.
		if (heroItem.Item.ItemType == ItemTypeEnum.HeroGear || heroItem.Item.ItemType == ItemTypeEnum.HeroAccessory)
		{
			if (heroItem.Item.CsRequiredHeroLevel.HasValue && heroItem.Item.CsRequiredHeroLevel.Value <= this.m_character.TotalLevel)
			{
				trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
			}
			else
			{
				trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
			}
		}
		if (heroItem.Owned)
		{
			trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
		}
		else
		{
			trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
		}
		// Unlike DisplayHeroItem, the count label is always shown here, even when nCnt is 0.
		trnfSlot.Find("TextCount").gameObject.SetActive(true);
		trnfSlot.Find("TextCount").GetComponent<Text>().text = nCnt.ToString();
		trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
		// The sprite names follow the same rule as in DisplayHeroItem: HeroSp splits ItemId into
		// icon base and grade digit, and other types use ItemId and Grade.
		if (heroItem.Item.ItemType == ItemTypeEnum.HeroSp)
		{
			trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId / 10 * 10);
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString("00"));
		}
		else
		{
			trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("D2"));
		}
	}

	private void DisplayHeroGearImage(Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true)
	{
		// Identified gear gets the full set of overlays. Unidentified gear shows only its icon,
		// its owned mark, a grade-01 frame and the ImageItemDis overlay.
		if (heroGear.Identified)
		{
			trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
			trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
			// The option overlay appears when the sum of the five bless stats is positive. Its
			// sprite is picked by the gear's grade.
			if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0)
			{
				trnfSlot.Find("ImageOption").gameObject.SetActive(true);
				trnfSlot.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
			}
			else
			{
				trnfSlot.Find("ImageOption").gameObject.SetActive(false);
			}
			if (heroGear.Owned)
			{
				trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
			}
			else
			{
				trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
			}
			if (bBattlePoint)
			{
				// The battle-point arrow is hidden for gear already held by a different character
				// (CharacterId is non-zero and not the selected character).
				if (heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
				{
					trnfSlot.Find("UpDown").gameObject.SetActive(false);
				}
				else
				{
					int nEquippedSlotId = heroGear.EquippedSlotId;
					HeroGear heroGearEquipped = this.m_character.GetEquippedHeroGear(nEquippedSlotId);
					HeroGear heroGearEquippedSub = null;
					// Slots 2 and 4 are paired with slots 3 and 5. When the main slot is filled
					// and the paired slot is empty or weaker, the comparison target becomes the
					// paired-slot gear. If the main slot is empty, the target stays null even when
					// the paired slot is filled.
					if (nEquippedSlotId == 2 || nEquippedSlotId == 4)
					{
						heroGearEquippedSub = this.m_character.GetEquippedHeroGear(nEquippedSlotId + 1);
						if (heroGearEquipped != null)
						{
							if (heroGearEquippedSub == null || heroGearEquipped.BattlePoint > heroGearEquippedSub.BattlePoint)
							{
								heroGearEquipped = heroGearEquippedSub;
							}
						}
					}
					// If nothing is equipped in the target slot and the gear's slot is not 7, the
					// up arrow is shown without computing battle power.
					if (heroGearEquipped == null && heroGear.EquippedSlotId != 7)
					{
						trnfSlot.Find("UpDown").gameObject.SetActive(true);
						trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
						trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
					}
					else
					{
						// Otherwise the arrow compares the selected character's expected battle
						// power with this gear against its current BattlePower. Higher shows up,
						// lower shows down, and equal hides the arrow.
						int expectBattlePower = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);
						if (expectBattlePower > Config.instance.SelectedPlayCharacter.BattlePower)
						{
							trnfSlot.Find("UpDown").gameObject.SetActive(true);
							trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
							trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
						}
						else if (expectBattlePower < Config.instance.SelectedPlayCharacter.BattlePower)
						{
							trnfSlot.Find("UpDown").gameObject.SetActive(true);
							trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(false);
							trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(true);
						}
						else
						{
							trnfSlot.Find("UpDown").gameObject.SetActive(false);
						}
					}
				}
			}
			else
			{
				trnfSlot.Find("UpDown").gameObject.SetActive(false);
			}
			// The lock overlay follows IsWearable for the selected play character, not
			// m_character.
			if (Config.instance.SelectedPlayCharacter.IsWearable(heroGear))
			{
				trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
			}
			else
			{
				trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
			}
			trnfSlot.Find("TextCount").gameObject.SetActive(false);
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));
			// ImageItemDis is optional on identified slots, so it is checked before use; it is
			// hidden and given the A03_TXT_039 text. The unidentified branch below looks it up
			// without a check.
			if (trnfSlot.Find("ImageItemDis") != null)
			{
				trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
				trnfSlot.Find("ImageItemDis/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_039"];
			}
		}
		else
		{
			trnfSlot.Find("ImageOption").gameObject.SetActive(false);
			trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
			trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
			if (heroGear.Owned)
			{
				trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
			}
			else
			{
				trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
			}
			trnfSlot.Find("UpDown").gameObject.SetActive(false);
			trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
			trnfSlot.Find("TextCount").gameObject.SetActive(false);
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlot.Find("ImageItemDis").gameObject.SetActive(true);
			trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(true);
			trnfSlot.Find("ImageItemDis/Text").GetComponent<Text>().text = string.Empty;
		}
	}

	private void MakeTextOptRare(Transform trnfParant, int attrid, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF")
	{
		// The option row is created from m_trnfOptPref at the parent's position and then
		// reparented.
		Transform trnfOption = UnityEngine.Object.Instantiate<Transform>(this.m_trnfOptPref, trnfParant.position, Quaternion.identity);
		RectTransform rtrnfOption = trnfOption.GetComponent<RectTransform>();
		rtrnfOption.SetParent(trnfParant);
		// SetParent keeps the world transform by default. Position, offsets, scale and rotation
		// are therefore reset here so the row lines up inside the parent's layout.
		rtrnfOption.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rtrnfOption.offsetMax = new Vector2(0f, 1f);
		rtrnfOption.offsetMin = new Vector2(0f, 1f);
		rtrnfOption.localScale = new Vector3(1f, 1f, 1f);
		rtrnfOption.localEulerAngles = new Vector3(0f, 0f, 0f);
		// Non-negative values use sColor1 and the A03_TXT_209 template. Negative values use
		// sColor2 and the A03_TXT_210 template with the absolute value, so -5 is formatted as 5
		// under the negative template. The attribute name is always coloured the same as its
		// value.
		if (nValue >= 0f)
		{
			trnfOption.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor1, Config.instance.GetAttrName(attrid));
			trnfOption.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], sColor1, Config.instance.FormatAttributeValue(attrid, nValue));
		}
		else
		{
			trnfOption.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor2, Config.instance.GetAttrName(attrid));
			trnfOption.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], sColor2, Config.instance.FormatAttributeValue(attrid, Mathf.Abs(nValue)));
		}
	}

	private void OnCreateDisplay(int nDisplayNum)
	{
		Transform trnfDisplays = this.m_trnfBg.Find("Displays");
		GameObject objDisplay;
		// Only displays 0 and 4 are first looked up in GuiPoolList under the key "popRwdDisp" plus
		// the number. Every other display, and a pool miss, loads the "Display" plus number prefab
		// from the gui_reward bundle.
		if (nDisplayNum == 0 || nDisplayNum == 4)
		{
			if (Config.instance.GuiPoolList.ContainsKey("popRwdDisp" + nDisplayNum))
			{
				objDisplay = UnityEngine.Object.Instantiate<GameObject>(Config.instance.GuiPoolList["popRwdDisp" + nDisplayNum]);
			}
			else
			{
				objDisplay = UnityEngine.Object.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "Display" + nDisplayNum));
			}
		}
		else
		{
			objDisplay = UnityEngine.Object.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "Display" + nDisplayNum));
		}
		Transform trnfDisplay = objDisplay.transform;
		trnfDisplay.SetParent(trnfDisplays);
		// Instantiate adds a "(Clone)" suffix to the object's name. The rename restores the exact
		// name "Display" plus number that every later Find path uses.
		trnfDisplay.name = "Display" + nDisplayNum;
		RectTransform rtrnfDisplay = trnfDisplay.GetComponent<RectTransform>();
		rtrnfDisplay.anchoredPosition3D = Vector3.zero;
		rtrnfDisplay.localScale = Vector3.one;
		// Numbers outside 0 to 7 still create and place the display but run no init.
		switch (nDisplayNum)
		{
		case 0:
			this.InitDisplay0();
			this.InitDisplay0String();
			// Display 0 starts with its first top toggle switched on.
			this.m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle0").GetComponent<Toggle>().isOn = true;
			break;
		case 1:
			this.InitDisplay1();
			break;
		case 2:
			this.OnCreateDisplay2ActivitiesReward();
			this.InitDisplay2();
			this.InitDisplay2String();
			break;
		case 3:
			this.OnCreateDisplay3HeroLevelReward();
			this.InitDisplay3();
			this.InitDisplay3String();
			break;
		case 4:
			this.OnCreateDisplay4ContinuationLoginReward();
			this.InitDisplay4();
			this.InitDisplay4String();
			break;
		case 5:
			this.InitDisplay5();
			this.InitDisplay5String();
			break;
		case 6:
			this.OnCreateDisplay6DailyAccessReward();
			// Display 6 runs its timer before its init methods.
			this.Display6Timer();
			this.InitDisplay6();
			this.InitDisplay6String();
			break;
		case 7:
			this.InitDisplay7();
			break;
		}
	}

	private void Display6Timer()
	{
		// m_nLoginTime is in seconds. For example, 3725 gives 1 hour, 2 minutes and 5 seconds,
		// each shown as two digits.
		int nHour = (int)(this.m_nLoginTime / 3600f);
		int nSec = (int)(this.m_nLoginTime % 3600f);
		int nMin = nSec / 60;
		nSec %= 60;
		this.m_trnfBg.Find("Displays/Display6/TextDescript").GetComponent<Text>().text = string.Format(Config.instance.Dic["A20_TXT_052"], nHour.ToString("00"), nMin.ToString("00"), nSec.ToString("00"));
		// Each of the four thresholds in m_arrayLoginTimes is in minutes and is turned into
		// seconds by multiplying by 60.
		for (int i = 0; i < 4; i++)
		{
			// The lambda reads i during the FindAll call, so each pass matches its own threshold.
			// A threshold with no received reward (no entry with that AccessTime and
			// ReceivedRewardNo above 0) shows partial progress. For example, 900 seconds against a
			// 30-minute threshold gives 0.5. Unity clamps fillAmount to the range 0 to 1.
			if (Config.instance.DailyAccessRewardList.FindAll((DailyAccessReward a) => a.AccessTime == this.m_arrayLoginTimes[i] && a.ReceivedRewardNo > 0).Count == 0)
			{
				this.m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageTimeGauge/Image").GetComponent<Image>().fillAmount = this.m_nLoginTime / (this.m_arrayLoginTimes[i] * 60f);
			}
			else
			{
				this.m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageTimeGauge/Image").GetComponent<Image>().fillAmount = 1f;
			}
			// A reached threshold, where the ratio is at least 1, unlocks its slot whether or not
			// the reward was already received.
			if (this.m_nLoginTime / (this.m_arrayLoginTimes[i] * 60f) >= 1f)
			{
				this.SetDisplay6Items(i);
			}
		}
	}

	private void SetDisplay6Items(int nItemNum)
	{
		// Hides the slot's non-interactable cover, then re-evaluates the reward button. This runs
		// once for each reached threshold, so up to four times per timer call.
		this.m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + nItemNum + "/ImageNoInteractable").gameObject.SetActive(false);
		this.CheckDisplay6RewardBtn();
	}

	private void OnCreateDisplay0Bottom(int nBottomNum)
	{
		// Display0 must already exist, which means OnCreateDisplay(0) has run, because the bottom
		// is parented under it.
		Transform trnfDisplay0 = this.m_trnfBg.Find("Displays/Display0");
		Transform trnfBottom = UnityEngine.Object.Instantiate<Transform>(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "Bottom" + nBottomNum).transform);
		trnfBottom.SetParent(trnfDisplay0);
		// The name "ImageBottom" plus number is given so other code can find this bottom by path.
		// The bottom is then placed 131 units below the anchor, and its items are created after
		// placement.
		trnfBottom.name = "ImageBottom" + nBottomNum;
		RectTransform rtrnfBottom = trnfBottom.GetComponent<RectTransform>();
		rtrnfBottom.anchoredPosition3D = new Vector3(0f, -131f, 0f);
		rtrnfBottom.localScale = Vector3.one;
		this.OnCreateDisplay0BottomItems(nBottomNum);
	}
}

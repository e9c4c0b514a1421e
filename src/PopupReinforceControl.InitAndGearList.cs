/*
 * Builds the reinforcement popup's three left-hand panels and the two gear lists on its right.
 * InitEnchantGear, InitEnchantGearElemental and InitChangeGearElemental each fill one LeftDisplay
 * panel (Display0, Display1, Display2) with localized text from Config.instance.Dic. Each also
 * wires that panel's slot buttons, its apply button and its RightDisplay toggle pair. All handlers
 * read the shared m_selectedGear and m_previewGear fields, and every apply button goes through
 * SetAlertCode and then ManageEventSending. FindGear reads the selected character's gear into
 * m_equippedGearList and m_invenGearList, sorts both and spawns one RefineryItem row per gear.
 * RefreshGear refills those same rows, so it relies on the boards that FindGear has already
 * populated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupReinforceControl : MonoBehaviour
{
	/// <summary>
	/// Sets up the plain enchant panel (Display0) and the Toggles0 pair on the right. Each listener
	/// is removed before it is added, so running this again replaces the handlers instead of
	/// stacking them.
	/// </summary>
	void InitEnchantGear()
	{
		Transform display = transform.Find("LeftDisplay/Display0");

		display.Find("SlotTopLeft/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_001"];
		display.Find("SlotTopRight/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_002"];
		display.Find ("ImageMidBg/TextDescription").GetComponent<Text> ().text = Config.instance.Dic ["A05_TXT_003"];
		display.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_004"];
		display.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_005"];
		display.Find("ImageMidBg/Resource/ResourcesSlot/SlotProtection/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_011"];
		display.Find("ImageMidBg/Resource/Toggles/ToggleRight/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_012"];
		display.Find("ImageMidBg/Resource/Toggles/ToggleLeft/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_178"];
		display.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_008"];

		Transform rightDisplay = transform.Find("RightDisplay");
		rightDisplay.Find("Toggles0/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_009"];
		rightDisplay.Find("Toggles0/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_010"];

		// The centre slot is only reset to its empty look when it exists. The frame sprite is
		// loaded from the gui_equipments bundle, and the value, item and arrow images are hidden
		// behind the default image.
		if (display.Find("SlotTopCenter") != null)
		{
			Transform trnfAdjuvant = display.Find("SlotTopCenter");
			trnfAdjuvant.Find("TextValue").gameObject.SetActive(false);
			trnfAdjuvant.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfAdjuvant.Find("ImageItem").gameObject.SetActive(false);
			trnfAdjuvant.Find("ImageArrow").gameObject.SetActive(false);
			trnfAdjuvant.Find("ImageDefault").gameObject.SetActive(true);
		}

		display.Find("SlotTopLeft").GetComponent<Button>().onClick.RemoveAllListeners();
		// Opens the gear popup with the selected gear as it is now. Clicks are ignored until a
		// gear has been picked.
		display.Find("SlotTopLeft").GetComponent<Button>().onClick.AddListener(() =>	// 현재 장비 (장비 슬롯 좌측)
		{
			if (m_selectedGear != null)
			{
				m_previewGear = m_selectedGear;
				OpenGearPopup(m_previewGear, true);
			}
		});

		display.Find("SlotTopRight").GetComponent<Button>().onClick.RemoveAllListeners();
		// Previews the gear one enchant level higher. The level is raised only for the duration of
		// the OpenGearPopup call and is put back right after, so the popup sees level+1 while the
		// stored level ends unchanged. For example, EnchantLevel 7 is shown as 8 and reads 7 again
		// once the call returns.
		display.Find("SlotTopRight").GetComponent<Button>().onClick.AddListener(() =>	// 다음 장비 (장비 슬롯 우측)
		{
			if (m_selectedGear != null)
			{
				int originalLevel = m_selectedGear.EnchantLevel;
				m_previewGear = m_selectedGear;
				m_previewGear.EnchantLevel = m_selectedGear.EnchantLevel + 1;
				OpenGearPopup(m_previewGear, true);
				m_previewGear.EnchantLevel = originalLevel;
			}
		});

		// 인챈트 하는 데 필요한 부대장비 ---------------------------------------------------

		display.Find("SlotTopCenter").GetComponent<Button>().onClick.RemoveAllListeners();
		// The centre slot opens the insert popup for the extra item, but only once a gear is
		// selected.
		display.Find("SlotTopCenter").GetComponent<Button>().onClick.AddListener(() =>
		{
			if (m_selectedGear != null)
			{
				OpenAdjuvantInsertPopup();
			}
		});

		InsertSoundEvent(display.Find("SlotTopLeft"), 1);
		InsertSoundEvent(display.Find("SlotTopRight"), 1);
		InsertSoundEvent(display.Find("ImageMidBg/Resource/Toggles/ToggleLeft"), 2);
		InsertSoundEvent(display.Find("ImageMidBg/Resource/Toggles/ToggleRight"), 2);

		// 하단의 신청하기 버튼 ------------------------------------------------------------
		
		display.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		// Without a selected gear the apply button only shows a toast. Otherwise it clears
		// m_nAlertCodeList first, so codes from an earlier attempt do not carry over. It then
		// refills the list through SetAlertCode, and in this panel CheckScrollAlert runs before
		// ManageEventSending.
		display.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
		{
			if (m_selectedGear == null)
			{
				ToastingEvent.Invoke(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
			}
			else
			{
				m_nAlertCodeList.Clear();

				SetAlertCode();
				CheckScrollAlert();						// 특수 주문서 사용 시, 송신 전에 핸들링을 위함

				ManageEventSending();
			}
		});
		InsertSoundEvent(display.Find("ButtonApply"), 1);

		// 인챈트 장비 가방과 장착 장비 선택 --------------------------------------------------------
		
		rightDisplay.Find("Toggles0/Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		// Toggle0 maps to index 0 and Toggle1 to index 1. Both the on and the off state are
		// forwarded, so the On/Off handlers see every change of the pair.
		rightDisplay.Find("Toggles0/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value == true)
			{
				OnChangeInventoryToggleValue(0);
			}
			else
			{
				OffChangeInventoryToggleValue(0);
			}
		});

		rightDisplay.Find("Toggles0/Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		rightDisplay.Find("Toggles0/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value == true)
			{
				OnChangeInventoryToggleValue(1);
			}
			else
			{
				OffChangeInventoryToggleValue(1);
			}
		});

		InsertSoundEvent(rightDisplay.Find("Toggles0/Toggle0"), 1);
		InsertSoundEvent(rightDisplay.Find("Toggles0/Toggle1"), 1);
	}

	/// <summary>
	/// Sets up the elemental enchant panel (Display1) and the Toggles1 pair. Its handlers match
	/// InitEnchantGear, except that they step AttrEnchantLevel and that the apply path skips
	/// CheckScrollAlert.
	/// </summary>
	void InitEnchantGearElemental()
	{
		Transform display = transform.Find("LeftDisplay/Display1");

		display.Find("SlotTopLeft/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_021"];
		display.Find("SlotTopRight/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_022"];
		display.Find ("ImageMidBg/TextDescription").GetComponent<Text> ().text = Config.instance.Dic ["A05_TXT_023"];
		display.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_024"];
		display.Find("ImageMidBg/Resource/Toggles/ToggleLeft/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_179"];
		display.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_012"];

		// Resets the gauge to empty. The A05_TXT_202 format string is filled with 0 and 1, and the
		// slider is set to 0.
		display.Find("ElimentEchantValueGage/Text_value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_202"], 0, 1);
		display.Find("ElimentEchantValueGage").GetComponent<Slider>().value = 0;

		Transform rightDisplay = transform.Find("RightDisplay");
		rightDisplay.Find("Toggles1/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_013"];
		rightDisplay.Find("Toggles1/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_014"];

		display.Find("SlotTopLeft").GetComponent<Button>().onClick.RemoveAllListeners();
		display.Find("SlotTopLeft").GetComponent<Button>().onClick.AddListener(() =>	// 현재 장비 (장비 슬롯 좌측)
		{
			if (m_selectedGear != null)
			{
				m_previewGear = m_selectedGear;
				OpenGearPopup(m_previewGear, true);
			}
		});
				 
		display.Find("SlotTopRight").GetComponent<Button>().onClick.RemoveAllListeners();
		// Shows the next elemental enchant step by raising AttrEnchantLevel by one around the
		// OpenGearPopup call and restoring the saved value afterwards. The two Debug.Log calls
		// only print values of the selected gear.
		display.Find("SlotTopRight").GetComponent<Button>().onClick.AddListener(() =>	// 다음 장비 (장비 슬롯 우측)
		{
			if (m_selectedGear != null)
			{
				int originalLevel = m_selectedGear.AttrEnchantLevel;
				m_previewGear = m_selectedGear;

				Debug.Log("Original : " + m_selectedGear.attrEnchantMaterialItemId);
				m_previewGear.AttrEnchantLevel = m_selectedGear.AttrEnchantLevel + 1;
				OpenGearPopup(m_previewGear, true);
				m_previewGear.AttrEnchantLevel = originalLevel;

				Debug.Log("Original : " + m_selectedGear.ElementalId);
			}
		});

		InsertSoundEvent(display.Find("SlotTopLeft"), 1);
		InsertSoundEvent(display.Find("SlotTopRight"), 1);
		InsertSoundEvent(display.Find("ImageMidBg/Resource/Toggles/ToggleLeft"), 2);
		
		display.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		// Same flow as the enchant apply button, but with no scroll check between SetAlertCode and
		// ManageEventSending.
		display.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
		{
			if (m_selectedGear == null)
			{
				ToastingEvent.Invoke(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
			}
			else
			{
				m_nAlertCodeList.Clear();

				SetAlertCode();
				ManageEventSending();
			}
		});
		InsertSoundEvent(display.Find("ButtonApply"), 1);

		rightDisplay.Find("Toggles1/Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		rightDisplay.Find("Toggles1/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value == true)
			{
				OnChangeInventoryToggleValue(0);
			}
			else
			{
				OffChangeInventoryToggleValue(0);
			}
		});

		rightDisplay.Find("Toggles1/Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		rightDisplay.Find("Toggles1/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value == true)
			{
				OnChangeInventoryToggleValue(1);
			}
			else
			{
				OffChangeInventoryToggleValue(1);
			}
		});

		InsertSoundEvent(rightDisplay.Find("Toggles1/Toggle0"), 1);
		InsertSoundEvent(rightDisplay.Find("Toggles1/Toggle1"), 1);
	}

	/// <summary>
	/// Sets up the element change panel (Display2): five target element toggles, the Toggles2 pair
	/// and two top slots. Both top slots open the selected gear unchanged.
	/// </summary>
	void InitChangeGearElemental()
	{
		Transform display = transform.Find("LeftDisplay/Display2");

		display.Find("SlotTopLeft/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_042"];
		display.Find("SlotTopRight/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_043"];
		display.Find ("ImageMidBg/TextDescription").GetComponent<Text> ().text = Config.instance.Dic ["A05_TXT_044"];
		display.Find("ImageBotLeftBg/TextDia").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_045"];			// DIA로 표시
		display.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_046"];
		display.Find("ImageMidBg/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_052"];
		display.Find("ImageMidBg/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_053"];
		display.Find("ImageMidBg/Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_054"];
		display.Find("ImageMidBg/Toggles/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_055"];
		display.Find("ImageMidBg/Toggles/Toggle5/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_056"];
		display.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_015"];

		Transform rightDisplay = transform.Find("RightDisplay");
		rightDisplay.Find("Toggles2/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_016"];
		rightDisplay.Find("Toggles2/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_017"];

		// 보유 (좌측)
		
		display.Find("SlotTopLeft").GetComponent<Button>().onClick.AddListener(() =>
		{
			if (m_selectedGear != null)
			{
				m_previewGear = m_selectedGear;
				OpenGearPopup(m_previewGear, true);
			}
		});
		
		// 변경 후 예상 (우측)
		
		display.Find("SlotTopRight").GetComponent<Button>().onClick.AddListener(() =>
		{
			if (m_selectedGear != null)
			{
				m_previewGear = m_selectedGear;
				OpenGearPopup(m_previewGear, true);
			}
		});

		InsertSoundEvent(display.Find("SlotTopLeft"), 1);
		InsertSoundEvent(display.Find("SlotTopRight"), 1);

		// The toggles are named Toggle1 to Toggle5, so the loop runs from 1 to 5. The index is
		// copied into tmpIndex so that each lambda captures its own number instead of the shared
		// loop variable.
		for (int i = 1; i <= 5; i++)
		{
			int tmpIndex = i;

			display.Find("ImageMidBg/Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			display.Find("ImageMidBg/Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
			{
				// Only switching a toggle on calls ChangeGoalElement, so turning one off (for
				// example through SetAllToggleOff) does not change the goal.
				if (value == true)
				{
					ChangeGoalElement(tmpIndex);
				}
			});
			InsertSoundEvent(display.Find("ImageMidBg/Toggles/Toggle" + tmpIndex), 2);
		}

		// 하단 버튼 (신청하기)

		display.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		display.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
		{
			if (m_selectedGear == null)
			{
				ToastingEvent.Invoke(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
			}
			else
			{
				m_nAlertCodeList.Clear();

				SetAlertCode();
				ManageEventSending();
			}
		});
		InsertSoundEvent(display.Find("ButtonApply"), 1);

		rightDisplay.Find("Toggles2/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value == true)
			{
				OnChangeInventoryToggleValue(0);
			}
			else
			{
				OffChangeInventoryToggleValue(0);
			}
		});
		
		rightDisplay.Find("Toggles2/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value == true)
			{
				OnChangeInventoryToggleValue(1);
			}
			else
			{
				OffChangeInventoryToggleValue(1);
			}
		});

		InsertSoundEvent(rightDisplay.Find("Toggles2/Toggle0"), 1);
		InsertSoundEvent(rightDisplay.Find("Toggles2/Toggle1"), 1);
	}

    /// <summary>
    /// Makes every child toggle of the group end up off and run its off handler. Setting isOn to
    /// false fires onValueChanged(false) only when the value actually changes, so toggles that are
    /// already off get the event invoked by hand. Every child must carry a Toggle component, and an
    /// empty group does nothing.
    /// </summary>
    void SetAllToggleOff(Transform trnfToggleGroup)
	{
		for (int i = 0; i < trnfToggleGroup.childCount; i++)
		{
			int index = i;
			if (trnfToggleGroup.GetChild(index).GetComponent<Toggle>().isOn == true)
			{
				trnfToggleGroup.GetChild(index).GetComponent<Toggle>().isOn = false;
			}
			else
			{
				trnfToggleGroup.GetChild(index).GetComponent<Toggle>().onValueChanged.Invoke(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds both gear lists from Config.instance.SelectedPlayCharacter and creates one row per
	/// gear. The rows are added under the existing boards without removing earlier children.
	/// </summary>
	void FindGear()
	{
		// 보유 장비들에 대한 정보
		
		m_equippedGearList.Clear();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
		{
			m_equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
		}

		m_invenGearList.Clear();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventoryList.Count; i++)
		{
			// Inventory entries count as gear only when SlotItemType is 1 and the item is
			// Identified. The && evaluates the cast to HeroGear only for type 1 entries.
			if (Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItemType == 1 && ((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem).Identified)
			{
				m_invenGearList.Add((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem);
			}
		}

		SortGearList(m_equippedGearList);
		SortGearList(m_invenGearList);

		CreateGearList(m_equippedGearList, m_trnfRightDisplay.Find("Equipped/Mask/Board"));
		CreateGearList(m_invenGearList, m_trnfRightDisplay.Find("Inventory/Mask/Board"));
	}

	// 장비 등급 순서대로 배치 (티어 -> 인챈 -> 속성 순)

	void SortGearList(List<HeroGear> gearList)
	{
		// Orders gear by ascending GearType. Within one type, a weighted score puts the higher
		// score first, and ties put the larger GearId first, since gear1 with the smaller id
		// returns 1.
		gearList.Sort((gear1, gear2) =>
		{
			if (gear1.GearType < gear2.GearType)
			{
				return -1;
			}
			else if (gear1.GearType == gear2.GearType)
			{
				uint gearOneValue = 0;
				uint gearTwoValue = 0;

				// The score packs the fields as decimal weights. For example, Tier 3, Grade 2,
				// EnchantLevel 7 and ElementalLevel 4 give 300000 + 20000 + 700 + 4 = 320704. Each
				// field outranks the ones after it only while every lower field stays under the
				// gap to the next weight, such as ElementalLevel below 100.
				gearOneValue += (uint)(gear1.Tier * 100000);
				gearOneValue += (uint)(gear1.Grade * 10000);
				gearOneValue += (uint)(gear1.EnchantLevel * 100);
				gearOneValue += (uint)(gear1.ElementalLevel * 1);

				gearTwoValue += (uint)(gear2.Tier * 100000);
				gearTwoValue += (uint)(gear2.Grade * 10000);
				gearTwoValue += (uint)(gear2.EnchantLevel * 100);
				gearTwoValue += (uint)(gear2.ElementalLevel * 1);

				if (gearOneValue < gearTwoValue)
				{
					return 1;
				}
				else if (gearOneValue == gearTwoValue)
				{
					if (gear1.GearId < gear2.GearId)
					{
						// "gearId < gear2.GearId"를 "-1"로 넘겼을 때,
						// 장비 ID가 작은 게 위로 올라가야 했는데 반대임

						return 1;	
					}
					else if (gear1.GearId == gear2.GearId)
					{
						return 0;
					}
					else
					{
						return -1;
					}
				}
				else
				{
					return -1;
				}
			}
			else
			{
				return 1;
			}
		});
	}

	/// <summary>
	/// Loads the RefineryItem prefab from the gui_refinery bundle on first use and caches it in
	/// m_objRefineryItem, which CreateGear shares. It then adds one row per gear in list order.
	/// </summary>
	void CreateGearList(List<HeroGear> gearList, Transform trnfParent)
	{
		if (m_objRefineryItem == null)
		{
			m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
		}

		for (int i = 0; i < gearList.Count; i++)
		{
			GameObject objSlot = Instantiate(m_objRefineryItem);
			RectTransform rect = objSlot.GetComponent<RectTransform>();

			// SetParent keeps the world transform by default. The position, offsets, scale and
			// rotation are therefore reset afterwards so that the row fits its parent.
			rect.SetParent(trnfParent);

			rect.anchoredPosition3D = Vector3.zero;
			rect.offsetMin = Vector2.zero;
			rect.offsetMax = Vector2.zero;
			rect.localScale = Vector3.one;
			rect.localRotation = Quaternion.Euler(Vector3.zero);

			// Each row has a Slot child and a Tab child, and both are filled from the same gear.
			AssembleGearSlot(objSlot.transform.Find("Slot"), gearList[i]);
			AssembleGearTab(objSlot.transform.Find("Tab"), gearList[i]);
		}
	}

	/// <summary>
	/// Adds one empty row as the last child of trnfParent. RefreshGear depends on this, because it
	/// reads the new row through GetChild(i) with i equal to the previous child count.
	/// </summary>
	void CreateGear(Transform trnfParent)
	{
		if (m_objRefineryItem == null)
		{
			m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
		}

		GameObject objSlot = Instantiate(m_objRefineryItem);
		RectTransform rect = objSlot.GetComponent<RectTransform>();

		rect.SetParent(trnfParent);

		rect.anchoredPosition3D = Vector3.zero;
		rect.offsetMin = Vector2.zero;
		rect.offsetMax = Vector2.zero;
		rect.localScale = Vector3.one;
		rect.localRotation = Quaternion.Euler(Vector3.zero);
	}

	/// <summary>
	/// Refreshes the lists after a change by reusing existing rows instead of spawning a full set.
	/// Unlike FindGear, this inventory pass adds every SlotItemType 1 entry without checking
	/// Identified.
	/// </summary>
	void RefreshGear()
	{
		m_equippedGearList.Clear();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
		{
			m_equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
		}

		m_invenGearList.Clear();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventoryList.Count; i++)
		{
			if (Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItemType == 1)
			{
				m_invenGearList.Add((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem);
			}
		}	

		SortGearList(m_equippedGearList);
		SortGearList(m_invenGearList);

		// 장착 ----------------------------------

		Transform trnfBoardEquipped = m_trnfRightDisplay.Find("Equipped/Mask/Board");
		// Rows within the list length are refilled and the rest are hidden. For example, a board
		// with 5 rows and 2 equipped gears keeps rows 0 and 1 and hides rows 2 to 4.
		for (int i = 0; i < trnfBoardEquipped.childCount; i++)
		{
			if (i < m_equippedGearList.Count)
			{
				AssembleGearSlot(trnfBoardEquipped.GetChild(i).Find("Slot"), m_equippedGearList[i]);
				AssembleGearTab(trnfBoardEquipped.GetChild(i).Find("Tab"), m_equippedGearList[i]);
			}
			else
			{
				trnfBoardEquipped.GetChild(i).gameObject.SetActive(false);
			}
		}
		
		// When the list outgrows the board, new rows are appended and filled. For example, a board
		// with 3 rows and 5 gears refills rows 0 to 2 above, and this loop creates rows 3 and 4.
		if (trnfBoardEquipped.childCount < m_equippedGearList.Count)
		{
			for (int i = trnfBoardEquipped.childCount; i < m_equippedGearList.Count; i++)
			{
				CreateGear(trnfBoardEquipped);
				AssembleGearSlot(trnfBoardEquipped.GetChild(i).Find("Slot"), m_equippedGearList[i]);
				AssembleGearTab(trnfBoardEquipped.GetChild(i).Find("Tab"), m_equippedGearList[i]);
			}
		}

		// 인벤 -----------------------------------

		Transform trnfBoardInventory = m_trnfRightDisplay.Find("Inventory/Mask/Board");
		// Same reuse scheme as the equipped board, applied to the inventory board and
		// m_invenGearList.
		for (int i = 0; i < trnfBoardInventory.childCount; i++)
		{
			if (i < m_invenGearList.Count)
			{
				AssembleGearSlot(trnfBoardInventory.GetChild(i).Find("Slot"), m_invenGearList[i]);
				AssembleGearTab(trnfBoardInventory.GetChild(i).Find("Tab"), m_invenGearList[i]);
			}
			else
			{
				trnfBoardInventory.GetChild(i).gameObject.SetActive(false);
			}
		}
		
		if (trnfBoardInventory.childCount < m_invenGearList.Count)
		{
			for (int i = trnfBoardInventory.childCount; i < m_invenGearList.Count; i++)
			{
				CreateGear(trnfBoardInventory);
				AssembleGearSlot(trnfBoardInventory.GetChild(i).Find("Slot"), m_invenGearList[i]);
				AssembleGearTab(trnfBoardInventory.GetChild(i).Find("Tab"), m_invenGearList[i]);
			}
		}
	}
}

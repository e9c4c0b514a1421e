/*
 * Moves the enchant level, attribute enchant level or runes from one picked gear to another.
 * EntryAction wires the menu, apply and info buttons and opens the first menu; each menu switch
 * rebuilds the equipped and inventory lists and clears both picks. Rows call SelectGear, which
 * fills the extraction slot before the inherit slot, and Apply raises the current menu's send
 * event with both gear ids and the two payment toggles. The owner answers through the matching
 * Update method, which writes the new values into the two picked HeroGear objects, raises the
 * battle power event and redraws the slots. Those Update methods dereference both picks, so they
 * rely on the picks still being set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientCommon.PacketData;

/// <summary>
/// The inherit workshop of the refinery: the enchant level, the attribute enchant level or the
/// runes of one gear (the extraction gear) pass to another (the inherit gear). The first gear
/// picked from the lists is the extraction gear, the second the inherit gear; the apply button
/// sends the request of the page shown, paid with owned wealth first or with dia.
/// </summary>
public class PopupInheritControl : MonoBehaviour
{
	/// <summary>
	/// The three send delegates share one shape: extraction gear id, inherit gear id, then the
	/// own-wealth and dia flags read from the toggles in Apply.
	/// </summary>
	public delegate void SendInheritGearEnchantLevelDelegate(string sExtractionGearID, string sInheritGearID, bool bUseOwn, bool bUseDia);
	public delegate void SendInheritGearAttrEnchantLevelDelegate(string sExtractionGearID, string sInheritGearID, bool bUseOwn, bool bUseDia);
	public delegate void SendInheritGearRuneDelegate(string sExtractionGearID, string sInheritGearID, bool bUseOwn, bool bUseDia);
	public delegate void CreateInfoPopupDelegate();
	public delegate void CreateAlertPopupDelegate();
	public delegate void OpenGetWayDelegate(ShortageItem shortage, Transform trnfCallPopup);
	public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
	public delegate void PlaySoundDelegate(string sSnd);
	public delegate void UpdateBattlePowerDelegate();
	public delegate void ShortCutRefineryDelegate(int nCombinationIndex);
	public delegate void ShortCutRefineryDetailDelegate(int nCombinationIndex, string sAccountHeroGearId);
	public delegate void SetPopupPageDelegate(int nPg);

	/// <summary>
	/// Events are raised without a null check; SetPopupPageEvent fires inside EntryAction itself,
	/// so it needs a handler before that call.
	/// </summary>
	public event SendInheritGearEnchantLevelDelegate SendInheritGearEnchantLevelEvent;
	public event SendInheritGearAttrEnchantLevelDelegate SendInheritGearAttrEnchantLevelEvent;
	public event SendInheritGearRuneDelegate SendInheritGearRuneEvent;
	public event CreateInfoPopupDelegate CreateInfoPopupEvent;
	public event CreateAlertPopupDelegate CreateAlertPopupEvent;
	public event OpenGetWayDelegate OpenGetWayEvent;
	public event ToastingDelegate ToastingEvent;
	public event PlaySoundDelegate PlaySound;
	public event UpdateBattlePowerDelegate UpdateBattlePowerEvent;
	public event ShortCutRefineryDelegate ShortCutRefineryEvent;
	public event ShortCutRefineryDetailDelegate ShortCutRefineryDetailEvent;
	public event SetPopupPageDelegate SetPopupPageEvent;

	private const int kMenuCount = 3;	// 강화 단계, 속성 강화 단계, 룬

	/// <summary>
	/// Loaded from the bundle on the first list build and reused for every later row.
	/// </summary>
	private GameObject m_objRefineryItem;

	/// <summary>
	/// Chooses the shown Display child, the send event in Apply and the slot text format in
	/// DisplayGear.
	/// </summary>
	private int m_nMenuIndex;
	/// <summary>
	/// Each pick holds the same HeroGear object that the character's lists hold, so the Update
	/// methods change that gear in place.
	/// </summary>
	private HeroGear m_extractionGear;
	private HeroGear m_inheritGear;

	public void EntryAction(bool bEnchantable = false)
	{
		for (int i = 0; i < kMenuCount; i++)
		{
			// A fresh local per pass, so each listener keeps its own index instead of the loop's
			// final value.
			int nMenuIndex = i;
			Button btnMenu = transform.Find("Toggles/Button" + i).GetComponent<Button>();
			// Listeners are cleared first so that calling EntryAction again does not stack
			// handlers.
			btnMenu.onClick.RemoveAllListeners();
			btnMenu.onClick.AddListener(() => { ChangeDisplayByButton(nMenuIndex); });
		}
		// bEnchantable only toggles the notice mark on the first menu button.
		transform.Find("Toggles/Button0/ContentsNoticeMark").gameObject.SetActive(bEnchantable);

		Button btnApply = transform.Find("ButtonApply").GetComponent<Button>();
		btnApply.onClick.RemoveAllListeners();
		btnApply.onClick.AddListener(Apply);

		Button btnInfo = transform.Find("ButtonInfo").GetComponent<Button>();
		btnInfo.onClick.RemoveAllListeners();
		btnInfo.onClick.AddListener(() => { CreateInfoPopupEvent(); });

		ChangeDisplayByButton(0);
	}

	/// <summary>
	/// Shows the page of menu nMenuIndex; the picked gears are let go. The refinery's page codes
	/// are 1931 and on for this workshop's menus.
	/// </summary>
	public void ChangeDisplayByButton(int nMenuIndex)
	{
		m_nMenuIndex = nMenuIndex;
		for (int i = 0; i < kMenuCount; i++)
		{
			transform.Find("LeftDisplay/Display" + i).gameObject.SetActive(i == nMenuIndex);
		}
		// For example, the runes menu, index 2, sends page 1933.
		SetPopupPageEvent(1931 + nMenuIndex);

		// With both picks cleared, DisplaySelectedGears shows empty slots on the new page.
		m_extractionGear = null;
		m_inheritGear = null;
		CreateGearLists();
		DisplaySelectedGears();
	}

	public void UpdateInheritGearEnchantLevel(int nExtractionEnchantLevel, int nInheritEnchantLevel, bool bOwned, bool bSuccess)
	{
		// Only the inherit gear receives the Owned flag; the extraction gear keeps its own.
		m_extractionGear.EnchantLevel = nExtractionEnchantLevel;
		m_inheritGear.EnchantLevel = nInheritEnchantLevel;
		m_inheritGear.Owned = bOwned;
		AfterInherit();
	}

	public void UpdateInheritGearAttrEnchantLevel(int nExtractionGearAttrEnchantLevel, int nInheritGearAttrEnchantLevel, bool bOwned, bool bSuccess)
	{
		m_extractionGear.AttrEnchantLevel = nExtractionGearAttrEnchantLevel;
		m_inheritGear.AttrEnchantLevel = nInheritGearAttrEnchantLevel;
		m_inheritGear.Owned = bOwned;
		AfterInherit();
	}

	public void UpdateInheritGearRune(PDAccountHeroGearRune[] extractionGearRunes, PDAccountHeroGearRune[] inheritGearRunes, bool inheritGearOwned, bool bSuccess)
	{
		SetRunes(m_extractionGear, extractionGearRunes);
		SetRunes(m_inheritGear, inheritGearRunes);
		m_inheritGear.Owned = inheritGearOwned;
		AfterInherit();
	}

	/// <summary>
	/// Replaces the whole rune list: it is cleared, then one HeroGearRune per entry is added with
	/// the gear's id, so an empty array leaves the gear with no runes.
	/// </summary>
	private void SetRunes(HeroGear heroGear, PDAccountHeroGearRune[] runes)
	{
		heroGear.HeroGearRuneList.Clear();
		for (int i = 0; i < runes.Length; i++)
		{
			heroGear.HeroGearRuneList.Add(new HeroGearRune(heroGear.AccountHeroGearId, runes[i].id, runes[i].value));
		}
	}

	private void AfterInherit()
	{
		// The picks are kept, so the redraw shows both gears with their new values.
		UpdateBattlePowerEvent();
		DisplaySelectedGears();
	}

	private void Apply()
	{
		// Both slots must be filled; otherwise a toast from the Config dictionary is shown and
		// nothing is sent.
		if (m_extractionGear == null || m_inheritGear == null)
		{
			ToastingEvent(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
			return;
		}

		// Both toggles are read when the button is pressed, not when they change.
		bool bUseOwn = transform.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>().isOn;
		bool bUseDia = transform.Find("ImageMidBg/ToggleDia").GetComponent<Toggle>().isOn;
		// A menu index outside 0 to 2 sends nothing.
		switch (m_nMenuIndex)
		{
			case 0:
				SendInheritGearEnchantLevelEvent(m_extractionGear.AccountHeroGearId, m_inheritGear.AccountHeroGearId, bUseOwn, bUseDia);
				break;
			case 1:
				SendInheritGearAttrEnchantLevelEvent(m_extractionGear.AccountHeroGearId, m_inheritGear.AccountHeroGearId, bUseOwn, bUseDia);
				break;
			case 2:
				SendInheritGearRuneEvent(m_extractionGear.AccountHeroGearId, m_inheritGear.AccountHeroGearId, bUseOwn, bUseDia);
				break;
		}
	}

	/// <summary>
	/// The equipped gears and the identified gears of the inventory, each a row to pick.
	/// </summary>
	private void CreateGearLists()
	{
		List<HeroGear> equippedGearList = new List<HeroGear>();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
		{
			equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
		}

		List<HeroGear> invenGearList = new List<HeroGear>();
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventoryList.Count; i++)
		{
			InventorySlot slot = Config.instance.SelectedPlayCharacter.InventoryList[i];
			// The cast to HeroGear comes only after the slot's type is confirmed as Gear.
			if (slot.SlotItemType == ItemType.Gear && ((HeroGear)slot.SlotItem).Identified)
			{
				invenGearList.Add((HeroGear)slot.SlotItem);
			}
		}

		CreateGearList(equippedGearList, transform.Find("RightDisplay/Equipped/Mask/Board"));
		CreateGearList(invenGearList, transform.Find("RightDisplay/Inventory/Mask/Board"));
	}

	private void CreateGearList(List<HeroGear> gearList, Transform trnfBoard)
	{
		// Rows are removed from the last index down, so the loop runs from childCount minus one to
		// zero.
		for (int i = trnfBoard.childCount - 1; i >= 0; i--)
		{
			Destroy(trnfBoard.GetChild(i).gameObject);
		}

		if (m_objRefineryItem == null)
		{
			m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
		}

		for (int i = 0; i < gearList.Count; i++)
		{
			HeroGear heroGear = gearList[i];
			RectTransform rtrnfItem = Instantiate(m_objRefineryItem).GetComponent<RectTransform>();
			// SetParent keeps the world scale by default, so the local scale is reset to one
			// afterwards.
			rtrnfItem.SetParent(trnfBoard);
			rtrnfItem.localScale = Vector3.one;
			rtrnfItem.Find("Tab/TextName").GetComponent<Text>().text = heroGear.ItemName;

			Button btn = rtrnfItem.Find("Slot").GetComponent<Button>();
			btn.onClick.RemoveAllListeners();
			// heroGear is declared inside the loop, so each row's listener selects its own gear.
			btn.onClick.AddListener(() => { SelectGear(heroGear); });
		}
	}

	/// <summary>
	/// Picking a gear again lets it go.
	/// </summary>
	private void SelectGear(HeroGear heroGear)
	{
		// For example: pick A and it becomes the extraction gear, pick B and it becomes the
		// inherit gear, pick C and it replaces B; picking A again empties the extraction slot, and
		// the next pick fills that slot.
		if (m_extractionGear == heroGear)
			m_extractionGear = null;
		else if (m_inheritGear == heroGear)
			m_inheritGear = null;
		else if (m_extractionGear == null)
			m_extractionGear = heroGear;
		else
			m_inheritGear = heroGear;

		PlaySound("CHK");
		DisplaySelectedGears();
	}

	private void DisplaySelectedGears()
	{
		// Only the current menu's slots are redrawn; the other pages keep their last text.
		Transform trnfDisplay = transform.Find("LeftDisplay/Display" + m_nMenuIndex);
		DisplayGear(trnfDisplay.Find("SlotExtraction"), m_extractionGear);
		DisplayGear(trnfDisplay.Find("SlotInherit"), m_inheritGear);
	}

	private void DisplayGear(Transform trnfSlot, HeroGear heroGear)
	{
		Text text = trnfSlot.Find("Text").GetComponent<Text>();
		if (heroGear == null)
		{
			text.text = string.Empty;
			return;
		}

		// With EnchantLevel 5 the slot reads the name followed by " +5"; on the runes page a gear
		// with three runes reads the name followed by " (3)".
		switch (m_nMenuIndex)
		{
			case 0:
				text.text = heroGear.ItemName + " +" + heroGear.EnchantLevel;
				break;
			case 1:
				text.text = heroGear.ItemName + " +" + heroGear.AttrEnchantLevel;
				break;
			default:
				text.text = heroGear.ItemName + " (" + heroGear.HeroGearRuneList.Count + ")";
				break;
		}
	}
}

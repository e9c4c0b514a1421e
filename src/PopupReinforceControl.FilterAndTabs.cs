/*
 * Builds the gear list and the enchant panels for the reinforce popup, which has three modes
 * selected by m_nDisplayIndex: 0 for gear enchant, 1 for elemental enchant and 2 for rune enchant.
 * The inventory toggles choose between the equipped and stored gear lists and their boards, and
 * then FilterGear shows only the rows that can still be enchanted in the current mode. Clicking a
 * row's Tab button sets m_selectedGear and m_nSelectedItemIndex and calls ActivateTabEvent. That
 * method places the selection mark and fills the panel for the current mode from the Config recipe
 * tables. Child i of the current board must match entry i of m_nowGearList, because rows are
 * shown, hidden and wired by that shared index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class PopupReinforceControl : MonoBehaviour
{
    #region Filter Gear
    /// <summary>
    /// 강화/원소 강화/룬 강화 가능한 장비만 보이게.
    /// 열린 창의 불리언 상태에 따라 장비리스트 필터링.
    /// </summary>
    private void FilterGear()
    {
        // Both inventory branches take m_trnfNowBoard, so the caller must set that board and
        // m_nowGearList together (OnChangeInventoryToggleValue does) before this method runs.
        RectTransform boardTrnf = null;
        //장비인벤인덱스에 따라서 각각 리스트랑 보드 변경.
        if (m_nInventoryIndex == 0)
        {
            // Only one of the Equipped and Inventory scroll views is visible at a time. The
            // visible one is scrolled to the top (normalized position 1) so each filter starts
            // from the first row.
            m_trnfRightDisplay.Find("Inventory").gameObject.SetActive(false);
            m_trnfRightDisplay.Find("Equipped").gameObject.SetActive(true);
            boardTrnf = m_trnfNowBoard;
            m_trnfRightDisplay.Find("Equipped").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
        }
        else if (m_nInventoryIndex == 1)
        {
            m_trnfRightDisplay.Find("Equipped").gameObject.SetActive(false);
            m_trnfRightDisplay.Find("Inventory").gameObject.SetActive(true);
            boardTrnf = m_trnfNowBoard;
            m_trnfRightDisplay.Find("Inventory").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
        }

        // Each mode hides rows that cannot take another step of that enchant. Every other row goes
        // through DraftActiveRefineryGear, which shows it again and rebinds its buttons.
        switch (m_nDisplayIndex)
        {
            case 0://장비강화시
                for (int i = 0; i < m_nowGearList.Count; i++)
                {
                    // Rows with enchant level 15 or above are hidden, and so are rows whose
                    // EquippedSlotId is 12. For example, level 14 stays visible and level 15 is
                    // hidden.
                    if (m_nowGearList[i].EnchantLevel >= 15 || m_nowGearList[i].EquippedSlotId == 12)
                        boardTrnf.GetChild(i).gameObject.SetActive(false);
                    else
                    {
                        DraftActiveRefineryGear(boardTrnf.GetChild(i), i);
                    }
                }
                break;

            case 1://원소강화시
                for (int i = 0; i < m_nowGearList.Count; i++)
                {
                    // A row stays visible only when elemental enchant is enabled and its current
                    // attribute level is below the gear's own maximum. For example, with level 9
                    // of a max of 10 the row is shown, and at 10 of 10 it is hidden.
                    if (m_nowGearList[i].attrEnchantEnabled == false || m_nowGearList[i].AttrEnchantLevel >= m_nowGearList[i].MaxGearAttrEnchantLevel)
                        boardTrnf.GetChild(i).gameObject.SetActive(false);
                    else
                    {
                        DraftActiveRefineryGear(boardTrnf.GetChild(i), i);
                    }
                }
                break;

            case 2://룬강화시
                for (int heroGearIndex = 0; heroGearIndex < m_nowGearList.Count; heroGearIndex++)
                {
                    // Grade 1 gear and gear without rune enchant are hidden outright. Other gear
                    // is shown only if at least one rune slot can still grow.
                    if (m_nowGearList[heroGearIndex].RuneEnchantEnabled == false || m_nowGearList[heroGearIndex].Grade == 1)
                        boardTrnf.GetChild(heroGearIndex).gameObject.SetActive(false);
                    else
                    {
                        bool b = false;
                        // These are the runes this gear type can carry. A rune counts only if
                        // GearRuneEnchantSettingList has a setting for this exact gear id, grade
                        // and rune id.
                        List<GearTypeRune> gearTypeRuneList = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == m_nowGearList[heroGearIndex].GearType);
                        for (int runeIndex = 0; runeIndex < gearTypeRuneList.Count; runeIndex++)
                        {
                             GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == m_nowGearList[heroGearIndex].GearId
                                && a.Grade == m_nowGearList[heroGearIndex].Grade
                                && a.RuneId == gearTypeRuneList[runeIndex].RuneId);

                            if (gearRuneEnchantSetting != null)
                            {
                                // A configured rune that the gear does not have yet is enough to
                                // keep the row, and the loop stops at the first such rune.
                                if (m_nowGearList[heroGearIndex].HeroGearRuneList.Find(b1 => b1.RuneId == gearTypeRuneList[runeIndex].RuneId) == null)
                                {
                                    b = true;
                                    break;
                                }
                                else if (gearRuneEnchantSetting.MaxValue > m_nowGearList[heroGearIndex].HeroGearRuneList.Find(b1 => b1.RuneId == gearTypeRuneList[runeIndex].RuneId).Value)
                                {
                                    b = true;
                                    break;
                                }
                            }
                        }

                        // b stays false when no configured rune can be added or raised. That also
                        // happens when the gear type has no settings at all, so the row is hidden.
                        if (b)
                        {
                            DraftActiveRefineryGear(boardTrnf.GetChild(heroGearIndex), heroGearIndex);
                        }
                        else
                            boardTrnf.GetChild(heroGearIndex).gameObject.SetActive(false);
                    }
                }
                break;
        }
        //미감정 비활성.
        for (int i = 0; i < m_nowGearList.Count; i++)
        {
            // This pass runs after the mode filter, so unidentified gear is hidden even if a mode
            // check above had activated it.
            if (m_nowGearList[i].Identified == false)
            {
                boardTrnf.GetChild(i).gameObject.SetActive(false);
            }
        }
        //장비강화 다이렉트일때 비교
        if (m_bIsDirect)
        {
            switch (m_nDisplayIndex)
            {
                case 0://장비강화시
                    // In direct mode the preselected gear must itself pass the same checks as its
                    // list row. Otherwise direct handling is dropped and the list opens without an
                    // automatic selection.
                    if (m_selectedGear.Identified == false || m_selectedGear.EnchantLevel >= 15)
                        m_bIsDirect = false;
                    break;

                case 1://원소강화시
                    // A null selection ends the method here, before m_bIsDirect is read again and
                    // before any scrolling.
                    if (m_selectedGear == null)
                        return;
                    if (m_selectedGear.attrEnchantEnabled == false || m_selectedGear.AttrEnchantLevel >= m_selectedGear.MaxGearAttrEnchantLevel)
                        m_bIsDirect = false;
                    break;
            }
        }
        else
        {
            // Without direct mode no row is selected automatically, and the scroll position stays
            // at the top set above.
            return;
        }
        if (m_bIsDirect)
        {
            int nOffsetCount = 0;
            // This finds the list index of the preselected gear by matching AccountHeroGearId, so
            // ActivateTabEvent can place the mark on that row and fill the panel.
            for (int i = 0; i < m_nowGearList.Count; i++)
            {
                if (boardTrnf.GetChild(i).gameObject.activeSelf == false)
                    nOffsetCount++;

                if (m_nowGearList[i].AccountHeroGearId == m_selectedGear.AccountHeroGearId)
                {
                    m_nSelectedItemIndex = i;
                    break;
                }
            }
            ActivateTabEvent();

            // The selected row's own position is read; hidden rows take no space in the layout,
            // so that position already reflects only the visible rows above it.
            boardTrnf.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f - Mathf.Abs(boardTrnf.GetChild(m_nSelectedItemIndex).GetComponent<RectTransform>().anchoredPosition.y) 
                / (boardTrnf.GetComponent<RectTransform>().rect.height - boardTrnf.GetChild(m_nSelectedItemIndex).GetComponent<RectTransform>().rect.height);

            // Direct mode applies to one filter pass only. Later toggle changes filter normally
            // and do not jump to the selection again.
            m_bIsDirect = false;
        }
    }

    /// <summary>
    /// 강화 가능한 장비 슬롯 표시하는 법 정의 메서드
    /// </summary>
    /// <param name="trnfGear"></param>
    /// <param name="nListIndex"></param>
    private void DraftActiveRefineryGear(Transform trnfGear, int nListIndex)
    {
        // The row is reactivated here because an earlier filter pass may have hidden it.
        trnfGear.gameObject.SetActive(true);
        // Listeners are removed before adding, because FilterGear runs on every toggle change and
        // each row would otherwise pile up duplicate handlers.
        trnfGear.Find("Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        // The Slot button opens the gear popup for the entry at the captured index. It reads
        // m_nowGearList at click time and leaves m_selectedGear unchanged.
        trnfGear.Find("Slot").GetComponent<Button>().onClick.AddListener(() =>
            {
                m_nSelectedItemIndex = nListIndex;
                OpenGearPopup(m_nowGearList[nListIndex], false);
                PlaySound.Invoke("BTN");
            });

        trnfGear.Find("Tab").GetComponent<Button>().onClick.RemoveAllListeners();
        // The Tab button makes this entry the current selection and rebuilds the enchant panel for
        // the active mode.
        trnfGear.Find("Tab").GetComponent<Button>().onClick.AddListener(() =>
            {
                m_selectedGear = m_nowGearList[nListIndex];
                m_nSelectedItemIndex = nListIndex;
                ActivateTabEvent();
                PlaySound.Invoke("BTN");
            });
    }
    #endregion
    #region Inventory Toggle
    /// <summary>
    ///  장비보관함 OnValueChanged 이벤트에 등록시킬 메서드
    /// </summary>
    /// <param name="nInventory"></param>
    private void OnChangeInventoryToggleValue(int nInventory)
    {
        // The toggle path is built from the current mode and the inventory index, for example
        // Toggles2/Toggle1 for rune mode with the stored inventory. The label is recolored before
        // the list is swapped.
        Toggle toggle = m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + nInventory).GetComponent<Toggle>();
        ChangeInventoryToggleLabel(toggle);

        // The index, list and board are all set before FilterGear, because it reads all three. An
        // index other than 0 or 1 leaves the list and board unchanged.
        m_nInventoryIndex = nInventory;
        switch (nInventory)
        {
            case 0://장착
                m_nowGearList = m_equippedGearList;
                m_trnfNowBoard = m_trnfRightDisplay.Find("Equipped/Mask/Board").GetComponent<RectTransform>();
                break;

            case 1://보관
                m_nowGearList = m_invenGearList;
                m_trnfNowBoard = m_trnfRightDisplay.Find("Inventory/Mask/Board").GetComponent<RectTransform>();
                break;
        }

        FilterGear();
    }

    /// <summary>
    /// 장비보관함 토글 변경 이벤트 변수에 등록시킨 메서드
    /// </summary>
    /// <param name="nInventory"></param>
    private void OffChangeInventoryToggleValue(int nInventory)
    {
        // When a toggle turns off only its label is recolored. The list swap is left to the toggle
        // that turns on.
        Toggle toggle = m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + nInventory).GetComponent<Toggle>();
        ChangeInventoryToggleLabel(toggle);
    }

    /// <summary>
    /// 장비보관함 토글 색상
    /// </summary>
    /// <param name="toggle"></param>
    private void ChangeInventoryToggleLabel(Toggle toggle)
    {
        Text text = toggle.transform.Find("Label").GetComponent<Text>();
        // The selected toggle gets the first colour with its Outline turned on, and the unselected
        // toggle gets the second colour with its Outline turned off.
        if (toggle.isOn)
        {
            text.color = new Color32(109, 60, 30, 255);
            text.GetComponent<Outline>().enabled = true;
        }
        else
        {
            text.color = new Color32(247, 215, 146, 255);
            text.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// 보관함 토글을 직접 바꾸었유.
    /// </summary>
    private void ActivateInventory()
    {
        // Each mode has its own Toggles group, named Toggles0, Toggles1 and so on, up to the
        // number of display panels. Only the group of the current mode stays visible.
        for (int i = 0; i < m_trnfDisplay.Length; i++)
        {
            if (i == m_nDisplayIndex)
            {
                // The group is cleared first and then only the toggle for the remembered
                // m_nInventoryIndex is switched on. The inventory choice carries over when the
                // mode changes.
                SetAllToggleOff(m_trnfRightDisplay.Find("Toggles" + i));
                m_trnfRightDisplay.Find("Toggles" + i + "/Toggle" + m_nInventoryIndex).GetComponent<Toggle>().isOn = true;
                m_trnfRightDisplay.Find("Toggles" + i).gameObject.SetActive(true);
            }
            else
            {
                m_trnfRightDisplay.Find("Toggles" + i).gameObject.SetActive(false);
            }
        }
    }
    #endregion
    #region Activate Tab
    /// <summary>
    /// 선택한 자식 장비의 탭을 활성화. 1.	장비강화/원소 강화/룬 강화
    /// </summary>
    private void ActivateTabEvent()
    {

        // The selection mark is moved under the Tab of the selected row on the current board, so
        // m_nSelectedItemIndex must be a valid child index of that board.
        m_trnfSelectMark.SetParent(m_trnfNowBoard.GetChild(m_nSelectedItemIndex).Find("Tab"));
        m_trnfSelectMark.anchoredPosition3D = Vector3.right * 6;
        // SetParent keeps the mark's world transform by default, so its scale is reset to one
        // after the move so it does not shrink or grow under the new parent.
        m_trnfSelectMark.localScale = Vector3.one;
        if (!m_trnfSelectMark.gameObject.activeSelf)
            m_trnfSelectMark.gameObject.SetActive(true);

        // Gold counters, the resource list and the protection scroll are reset before the
        // mode-specific fill, so no values from the previous gear or mode remain.
        m_nRequireWealth = 0;
        m_nOwnWealth = 0;
        m_nUnownWealth = 0;
        m_enchantResourceList.Clear();
        m_requireProtectionScroll = new EnchantResource();

        switch (m_nDisplayIndex)
        {
            case 0:
                ActivateEnchantGear();
                break;

            case 1:
                // Gear with no elemental material id, or with attribute level 0, opens the element
                // popup instead of the elemental enchant panel.
                if (m_selectedGear.attrEnchantMaterialItemId == 0 || m_selectedGear.AttrEnchantLevel == 0)
                    OpenElementPopup();
                else
                    ActivateEnchantGearElemental();
                break;

            case 2:
                ActivateEnchantGearRune();
                break;
        }
    }
    private void ActivateEnchantGear()
    {
        Transform trnf;
        // The recipe is the one for the next level. For example, gear at level 7 uses the recipe
        // with EnchantLevel 8.
        GearEnchantRecipe recipe = Config.instance.GearEnchantRecipeList.Find(item => item.EnchantLevel == m_selectedGear.EnchantLevel + 1);
        // The recipe's SuccessRate is divided by 100 before it is shown through A05_TXT_006.
        m_nSuccessProbablity = recipe.SuccessRate / 100;

        m_nRequireWealth = recipe.Gold;
        m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
        // OwnGold and Gold are kept apart here but added together when the panel decides whether
        // the cost is affordable.
        m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;

        m_enchantResourceList.Clear();
        // Entries are added in a fixed order: orichalcum, material 1, material 2. The
        // MaterialSlots children are filled by that same index.
        m_enchantResourceList.Add(new EnchantResource(recipe.OrichalcumId, CatchOwnedResourceCount(recipe.OrichalcumId), CatchUnownedResourceCount(recipe.OrichalcumId), recipe.OrichalcumCount));
        m_enchantResourceList.Add(new EnchantResource(recipe.Material1ItemId, CatchOwnedResourceCount(recipe.Material1ItemId), CatchUnownedResourceCount(recipe.Material1ItemId), recipe.Material1ItemCount));
        m_enchantResourceList.Add(new EnchantResource(recipe.Material2ItemId, CatchOwnedResourceCount(recipe.Material2ItemId), CatchUnownedResourceCount(recipe.Material2ItemId), recipe.Material2ItemCount));

        // The protection scroll is kept apart from the material list because it has its own slot
        // and its own toggle.
        m_requireProtectionScroll = new EnchantResource(k_nProtectionScrollId, CatchOwnedResourceCount(k_nProtectionScrollId), CatchUnownedResourceCount(k_nProtectionScrollId), recipe.ProtectionScrollCount);
        #region 장비
        trnf = m_trnfDisplay[0].Find("SlotTopLeft");
        AssembleGearSlot(trnf, m_selectedGear);
        trnf.Find("ImageArrow").gameObject.SetActive(false);

        m_trnfDisplay[0].Find("SlotTopCenter/ImageArrow").gameObject.SetActive(true);

        trnf = m_trnfDisplay[0].Find("SlotTopRight");
        // Both top slots show the same gear. Only the right slot gets TextValue, set to the next
        // level from the recipe.
        AssembleGearSlot(trnf, m_selectedGear);
        trnf.Find("TextValue").gameObject.SetActive(true);
        trnf.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], recipe.EnchantLevel);

        trnf = m_trnfDisplay[0].Find("TextUpBP");
        // The battle point gain is the difference between the battle point at the next enchant
        // level and the current one, with the attribute level unchanged. For example, 12,500 minus
        // 12,000 shows 500.
        trnf.GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_007"], (m_selectedGear.GetBattlePoint(m_selectedGear.EnchantLevel + 1, m_selectedGear.AttrEnchantLevel) - m_selectedGear.BattlePoint).ToString("#,###,##0"));
        trnf.gameObject.SetActive(true);
        #endregion

        trnf = m_trnfDisplay[0].Find("ImageMidBg");
        trnf.Find("TextDescription").gameObject.SetActive(false);
        trnf.Find("Resource").gameObject.SetActive(true);

        trnf = m_trnfDisplay[0].Find("ImageMidBg/Resource/ResourcesSlot/MaterialSlots");
        // Slot child i is bound to resource entry i, so this board expects no more material slots
        // than the three entries added above.
        for (int i = 0; i < trnf.childCount; i++)
        {
            AssembleResourceSlot(trnf.GetChild(i), m_enchantResourceList[i]);
        }
        trnf = m_trnfDisplay[0].Find("ImageMidBg/Resource/ResourcesSlot/SlotProtection");
        AssembleResourceSlot(trnf, m_requireProtectionScroll);

        trnf = m_trnfDisplay[0].Find("ImageMidBg/Resource/Toggles/ToggleRight");
        // The protection toggle is turned off on each normal selection. In direct mode it keeps
        // its state.
        if (m_bIsDirect == false)
        {
            trnf.GetComponent<Toggle>().isOn = false;
        }
        // The protection toggle is shown only when the recipe needs protection scrolls.
        trnf.GetComponent<Toggle>().gameObject.SetActive(m_requireProtectionScroll.IsRequire);

        #region 아래
        trnf = m_trnfDisplay[0].Find("ImageBotLeftBg");
        trnf.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("#,###,##0");
        // The gold text is colored by comparing the sum of owned and unowned gold with the recipe
        // cost.
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnf.Find("TextValue").GetComponent<Text>());

        trnf = m_trnfDisplay[0].Find("ImageBotRightBg");
        trnf.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_006"], m_nSuccessProbablity.ToString());
        // Players with a VIP level above 0 get their extra enchant rate, also divided by 100,
        // appended to the success text in colour 6.
        if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
        {
            int nAdditionalRate = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalEnchantSuccessRate / 100;
            trnf.Find("TextValue").GetComponent<Text>().text += CoverColorToString(6, string.Format(Config.instance.Dic["A05_TXT_013"], nAdditionalRate));
        }
        #endregion
    }
    #endregion
    private void ActivateEnchantGearElemental()
    {
        Transform trnf;
        // The recipe is the one for the next attribute level. The only material is the gear's own
        // attrEnchantMaterialItemId, not an item from the recipe.
        GearAttrEnchantRecipe recipe = Config.instance.GearAttrEnchantRecipeList.Find(item => item.AttrEnchantLevel == m_selectedGear.AttrEnchantLevel + 1);
        int nItemId = m_selectedGear.attrEnchantMaterialItemId;

        m_nRequireWealth = recipe.Gold;
        m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
        m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;
        #region 리소스 리스트
        m_enchantResourceList.Clear();
        m_enchantResourceList.Add(new EnchantResource(nItemId, CatchOwnedResourceCount(nItemId), CatchUnownedResourceCount(nItemId), recipe.MaterialItemCount));
        #endregion

        #region 장비
        trnf = m_trnfDisplay[1].Find("SlotTopLeft");
        AssembleElementGearSlot(trnf, m_selectedGear);
        trnf.Find("ImageArrow").gameObject.SetActive(false);

        trnf = m_trnfDisplay[1].Find("SlotTopRight");
        AssembleElementGearSlot(trnf, m_selectedGear);
        trnf.Find("TextValue").gameObject.SetActive(true);

        trnf.Find("TextValue").GetComponent<Text>().text = recipe.AttrEnchantLevel.ToString();

        // Negative attribute levels are clamped to 0 before the gauge and its text are computed,
        // so the gauge never goes below empty.
        if (m_selectedGear.AttrEnchantLevel <= 0)
            m_selectedGear.AttrEnchantLevel = 0;

        trnf = m_trnfDisplay[1].Find("ElimentEchantValueGage");
        // The cast to float keeps the ratio fractional. For example, level 3 of a max of 10 sets
        // the slider to 0.3, where integer division would give 0.
        trnf.GetComponent<Slider>().value = (float)m_selectedGear.AttrEnchantLevel / m_selectedGear.MaxGearAttrEnchantLevel;
        trnf.Find("Text_value").gameObject.SetActive(true);
        trnf.Find("Text_value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_202"], m_selectedGear.AttrEnchantLevel, m_selectedGear.MaxGearAttrEnchantLevel);


        trnf = m_trnfDisplay[1].Find("TextUpBP");
        // The gain is computed at the next attribute level with the enchant level unchanged, which
        // is the reverse of the gear enchant panel.
        trnf.GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_033"], (m_selectedGear.GetBattlePoint(m_selectedGear.EnchantLevel, m_selectedGear.AttrEnchantLevel + 1) - m_selectedGear.BattlePoint).ToString("#,###,##0"));
        trnf.gameObject.SetActive(true);
        #endregion

        trnf = m_trnfDisplay[1].Find("ImageMidBg");
        trnf.Find("TextDescription").gameObject.SetActive(false);
        trnf.Find("Resource").gameObject.SetActive(true);

        trnf = m_trnfDisplay[1].Find("ImageMidBg/Resource/ResourcesSlot/MaterialSlots");
        // A material slot is filled only when its resource is required. Slots whose resource is
        // not required keep whatever they showed before.
        for (int i = 0; i < trnf.childCount; i++)
        {
            if (m_enchantResourceList[i].IsRequire)
                AssembleResourceSlot(trnf.GetChild(i), m_enchantResourceList[i]);
        }

        #region 아래
        trnf = m_trnfDisplay[1].Find("ImageBotLeftBg");
        trnf.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("#,###,##0");
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnf.Find("TextValue").GetComponent<Text>());
        #endregion
    }
    /// <summary>
    /// 룬 강화 장비의 이미지 및 텍스트를 세팅한다.
    /// </summary>
    private void ActivateEnchantGearRune()
    {
        List<GearTypeRune> gearTypeRuneList = new List<GearTypeRune>();
        gearTypeRuneList.Clear();
        // The rune list depends on the gear type. Rune position runeIndex matches socket
        // RuneSockets{runeIndex}, toggle Toggle{runeIndex} and the entries in the arrays below.
        gearTypeRuneList = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == m_selectedGear.GearType);

        Grade grade = Config.instance.GradeList.Find(a => a.GradeId == m_selectedGear.Grade);
        // Rune enchant cost depends on tier and grade, not on level. Every rune on this gear uses
        // the same recipe and material count.
        GearRuneEnchantRecipe recipe = Config.instance.GearRuneEnchantRecipeList.Find(item => item.Tier == m_selectedGear.Tier && item.Grade == m_selectedGear.Grade);

        m_enchantResourceList.Clear();
        m_nRequireWealth = recipe.Gold;
        m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
        m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;

        // The gold cost is shown before any sockets are built, using the same sum of owned and
        // unowned gold.
        Transform trnf = m_trnfDisplay[2].Find("ImageBotLeftBg");
        trnf.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("#,###,##0");
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnf.Find("TextValue").GetComponent<Text>());

        trnf = m_trnfDisplay[2].Find("SlotTopCenter");
        AssembleRuneSlot(trnf, m_selectedGear);
        trnf.Find("RuneSockets").gameObject.SetActive(true);
        trnf.Find("ImageArrow").gameObject.SetActive(false);

        trnf = m_trnfDisplay[2];
        trnf.Find("ImageMidBg/TextDescription").gameObject.SetActive(false);
        trnf.Find("ImageMidBg/Sockets").gameObject.SetActive(true);
        trnf.Find("ImageMidBg/Resource").gameObject.SetActive(true);

        // These two arrays hold the attribute name and item name per rune position, up to five
        // positions. The toggle handlers read them later.
        string[] botStatstr = new string[5];
        string[] nametext = new string[5];
        // Sockets are filled only for gear types whose value divided by 100 is 1, 2 or 3, and only
        // when the gear's grade allows rune enchant. Otherwise the sockets are left as they were.
        if(m_selectedGear.GearType/100 == 1 || m_selectedGear.GearType/100 == 2 || m_selectedGear.GearType/100 == 3)
        {
            if (grade.RuneEnchantEnabled)
            {
                for (int runeIndex = 0; runeIndex < gearTypeRuneList.Count; runeIndex++)
                {
                    GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == gearTypeRuneList[runeIndex].RuneId);
                    HeroGearRune heroGearRune = m_selectedGear.HeroGearRuneList.Find(a => a.RuneId == gearTypeRuneList[runeIndex].RuneId);
                    Transform trnfSocket = trnf.Find("SlotTopCenter/RuneSockets/RuneSockets" + runeIndex);

                    //선택한 룬의 재료 이미지와 개수 확인
                    int nItemId = Config.instance.GearRuneList.Find(a => a.RuneId == gearTypeRuneList[runeIndex].RuneId).MaterialItemId;
                    Transform trnfImageNCount = trnf.Find("ImageMidBg/Sockets/Toggles/Toggle" + runeIndex + "/ImageItem");
                    trnfImageNCount.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nItemId);
                    Transform trnfImageNCount1 = trnf.Find("ImageMidBg/Sockets/Toggles/Toggle" + runeIndex + "/TextCount");
                    // The count text shows held versus required material. It uses the first colour
                    // when the player has enough and the second colour when short.
                    trnfImageNCount1.GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_214"], CatchResourceCount(nItemId), recipe.MaterialItemCount);
                    if (CatchResourceCount(nItemId) >= recipe.MaterialItemCount)
                    {
                        trnfImageNCount1.GetComponent<Text>().color = GetColor32(1);
                    }
                    else
                    {
                        trnfImageNCount1.GetComponent<Text>().color = GetColor32(8);
                    }


                    if (gearRune != null)
                    {
                        //Runeslot - gearRune attrId 이름표시
                        Transform trnfToggleName = trnf.Find("SlotTopCenter/RuneSockets/RuneSockets" + runeIndex + "/Label");
                        trnfToggleName.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);
                        botStatstr[runeIndex] = Config.instance.GetAttrName(gearRune.AttrId);
                        nametext[runeIndex] = Config.instance.ItemList.Find(a => a.ItemId == nItemId).Name;


                        Transform trnftoggleNameText = trnf.Find("ImageMidBg/Sockets/Toggles/Toggle" + runeIndex + "/TextName0");
                        // The item name is cut just before the A05_TXT_238 text. The part before
                        // it goes to TextName0, and the A05_TXT_238 text itself goes to TextName1.
                        trnftoggleNameText.GetComponent<Text>().text = nametext[runeIndex].Remove(nametext[runeIndex].IndexOf(Config.instance.Dic["A05_TXT_238"])).Trim();
                        Transform trnftoggleNameText1 = trnf.Find("ImageMidBg/Sockets/Toggles/Toggle" + runeIndex + "/TextName1");
                        trnftoggleNameText1.GetComponent<Text>().text = Config.instance.Dic["A05_TXT_238"];
                        //HeroGear의 GearRuneEnchantSetting이 갖고 있는 특정 룬의 최대치

                        GearRuneEnchantSetting maxLimitRuneId = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == m_selectedGear.GearId
                                && a.Grade == m_selectedGear.Grade
                                && a.RuneId == gearRune.RuneId);
                        // A rune with no setting for this gear and grade, or with a MaxValue of 0,
                        // shows the A05_TXT_236 text instead of a maximum. Its max entry is 0 when
                        // no setting exists.
                        if (maxLimitRuneId != null)
                        {
                            //Runeslot - gearRune attrId의 gearRuneEnchantSetting에 맞는 maxvalue 불러옴
                            trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gearRune.AttrId, maxLimitRuneId.MaxValue));
                            // runeMaxValue and runeStatValue keep each socket's maximum and
                            // current value by rune position for use outside this method.
                            runeMaxValue[runeIndex] = maxLimitRuneId.MaxValue;

                            if(maxLimitRuneId.MaxValue == 0)
                            {
                                trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_236"]);
                            }
                        }
                        else
                        {
                            trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_236"]);
                            runeMaxValue[runeIndex] = 0 ;
                        }

                        //Runeslot - heroGearRune 수치 받아옴.
                        if (m_selectedGear.HeroGearRuneList.Find(a => a.RuneId == gearTypeRuneList[runeIndex].RuneId) != null)
                        {
                            // A rune the gear already has shows its formatted value. A missing
                            // rune shows "0" and stores 0.
                            trnfSocket.Find("TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue(gearRune.AttrId, m_selectedGear.HeroGearRuneList.Find(a => a.RuneId == gearTypeRuneList[runeIndex].RuneId).Value);
                            runeStatValue[runeIndex] = float.Parse(m_selectedGear.HeroGearRuneList.Find(a => a.RuneId == gearTypeRuneList[runeIndex].RuneId).Value.ToString());
                        }
                        else
                        {
                            trnfSocket.Find("TextValue").GetComponent<Text>().text = ("0");
                            runeStatValue[runeIndex] = 0;
                        }
                    }                    
                }

                for (int runeindex = 0; runeindex < gearTypeRuneList.Count; runeindex++)
                {
                    // The loop index is copied because a C# for loop shares one variable across
                    // iterations. Without the copy, every handler would see the final count.
                    int runeIndexCaptured = runeindex;
                    Toggle toggle = trnf.Find("ImageMidBg/Sockets/Toggles/Toggle" + runeIndexCaptured).GetComponent<Toggle>();

                    // The toggle is turned off before the old listeners are removed, so any
                    // handler from the previous gear still runs for that change.
                    toggle.isOn = false;
                    toggle.onValueChanged.RemoveAllListeners();
                    toggle.onValueChanged.AddListener((bool ison) =>
                    {
                        if (ison)
                        {
                            // Selecting a rune replaces the resource list with that rune's
                            // material and the recipe count, and updates the bottom stat text and
                            // the socket highlight.
                            m_selectedRune = gearTypeRuneList[runeIndexCaptured].RuneId;
                            runeSelecNum = runeIndexCaptured;
                            int nItemId = Config.instance.GearRuneList.Find(a => a.RuneId == gearTypeRuneList[runeIndexCaptured].RuneId).MaterialItemId;
                            m_enchantResourceList.Clear();
                            m_enchantResourceList.Add(new EnchantResource(nItemId, CatchOwnedResourceCount(nItemId), CatchUnownedResourceCount(nItemId), recipe.MaterialItemCount));

                            trnf.Find("ImageMidBg/Sockets/botValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_203"], botStatstr[runeSelecNum]);
                            trnf.Find("SlotTopCenter/RuneSockets/RuneSockets" + runeSelecNum + "/Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            // Turning a toggle off hides the highlight at runeSelecNum, the last
                            // selected position, rather than at this toggle's own index.
                            trnf.Find("SlotTopCenter/RuneSockets/RuneSockets" + runeSelecNum + "/Image").gameObject.SetActive(false);
                        }
                    });
                }
                // The first rune is selected by default. The explicit Invoke runs the handler once
                // more, which is harmless because the handler clears the resource list before
                // adding to it.
                trnf.Find("ImageMidBg/Sockets/Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
                trnf.Find("ImageMidBg/Sockets/Toggles/Toggle0").GetComponent<Toggle>().onValueChanged.Invoke(true);
            }
        }
    }
    private void ActivateRuneNum()
    {
        Transform trnf = m_trnfDisplay[2].Find("ImageMidBg/Sockets/Toggles");
        // In direct mode the toggle of the previously chosen rune, runeSelecNum, is selected
        // again. Otherwise the first rune's toggle is selected.
        if (m_bIsDirect)
        {
            trnf.Find("Toggle" + runeSelecNum).GetComponent<Toggle>().isOn = true;
        }
        else
        {
            trnf.Find("Toggle0").GetComponent<Toggle>().isOn = true;
        }
    }




}

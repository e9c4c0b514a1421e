/*
 * Drives two panels of the character popup: a stat page where unspent stat points are spread over
 * strength, agility, stamina and intelligence, and an inventory page of equipped gear, item slots,
 * currencies and a timed pattern. Stat edits go through four steppers whose values are handed to
 * ChangeStats, while m_nRemainStat and the steppers are reset from the character's StatPoint after
 * each redraw or cancel. Inventory slots are built lazily, twenty per page, by the StartSetPage
 * coroutine; pages already built are only refreshed through UpdatePage. Every frame Update
 * refreshes potion cooldown overlays, and about once a second it checks the free slot extension
 * and the pattern timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;

public partial class PopupCharacterControl : MonoBehaviour
{
    #region STATS
    /// <summary>
    /// Toggle handler for auto distribution: the label and the four steppers follow the toggle
    /// state, and turning it on also throws away any points already set on the steppers before the
    /// new state is passed to ChangeAutoDistribute.
    /// </summary>
    public void OnValueChangedAutoDist(Toggle toggle)
    {
        Transform trnfStatBg = m_trnfBg.Find("Display0/DisplayStat/ImageBackground");
        Text text = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn == true)
        {
            text.text = Config.instance.Dic["A03_BTN_007"];
            trnfStatBg.Find("ImageStrength/Stepper").gameObject.SetActive(false);
            trnfStatBg.Find("ImageAgility/Stepper").gameObject.SetActive(false);
            trnfStatBg.Find("ImageStemina/Stepper").gameObject.SetActive(false);
            trnfStatBg.Find("ImageIntelligence/Stepper").gameObject.SetActive(false);
            ResetStat();
        }
        else
        {
            text.text = Config.instance.Dic["A03_BTN_010"];
            trnfStatBg.Find("ImageStrength/Stepper").gameObject.SetActive(true);
            trnfStatBg.Find("ImageAgility/Stepper").gameObject.SetActive(true);
            trnfStatBg.Find("ImageStemina/Stepper").gameObject.SetActive(true);
            trnfStatBg.Find("ImageIntelligence/Stepper").gameObject.SetActive(true);
        }

        ChangeAutoDistribute(toggle.isOn);
    }

    /// <summary>
    /// Redraws the stat panel from m_character: the toggle, its label and the stepper visibility
    /// mirror StatAutoDistribution, and each stat line shows the points allocated to it plus a
    /// second derived value.
    /// </summary>
    public void DisplayStatCharacterStats()
    {
		Transform trnfStatBg = m_trnfBg.Find("Display0/DisplayStat/ImageBackground");
		trnfStatBg.Find("ImageRemainStat/Toggle").GetComponent<Toggle>().isOn = m_character.StatAutoDistribution;
        if (m_character.StatAutoDistribution == true)
        {
			trnfStatBg.Find("ImageRemainStat/Toggle/Label").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_007"];
			trnfStatBg.Find("ImageStrength/Stepper").gameObject.SetActive(false);
			trnfStatBg.Find("ImageAgility/Stepper").gameObject.SetActive(false);
			trnfStatBg.Find("ImageStemina/Stepper").gameObject.SetActive(false);
			trnfStatBg.Find("ImageIntelligence/Stepper").gameObject.SetActive(false);
        }
        else
        {
			trnfStatBg.Find("ImageRemainStat/Toggle/Label").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_010"];
			trnfStatBg.Find("ImageStrength/Stepper").gameObject.SetActive(true);
			trnfStatBg.Find("ImageAgility/Stepper").gameObject.SetActive(true);
			trnfStatBg.Find("ImageStemina/Stepper").gameObject.SetActive(true);
			trnfStatBg.Find("ImageIntelligence/Stepper").gameObject.SetActive(true);
        }

		// The second value shown is base plus buff, which reduces to total minus equipment minus
		// allocated points; e.g. CharacterStrength 120, EquipmentStrength 30, StatStrength 10,
		// Strength 70 gives nBuffed 10 and displays 10 and 80.
		int nBuffed = m_character.CharacterStrength - m_character.EquipmentStrength - m_character.StatStrength - m_character.Strength;
		trnfStatBg.Find("ImageStrength/TextStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_028"], m_character.StatStrength.ToString("#,##0"), (m_character.Strength + nBuffed).ToString("#,##0"));
		nBuffed = m_character.CharacterAgility - m_character.EquipmentAgility - m_character.StatAgility - m_character.Agility;
		trnfStatBg.Find("ImageAgility/TextStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_028"], m_character.StatAgility.ToString("#,##0"), (m_character.Agility + nBuffed).ToString("#,##0"));
		nBuffed = m_character.CharacterStamina - m_character.EquipmentStamina - m_character.StatStamina - m_character.Stamina;
		trnfStatBg.Find("ImageStemina/TextStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_028"], m_character.StatStamina.ToString("#,##0"), (m_character.Stamina + nBuffed).ToString("#,##0"));
		nBuffed = m_character.CharacterIntelligence - m_character.EquipmentIntelligence - m_character.StatIntelligence - m_character.Intelligence;
		trnfStatBg.Find("ImageIntelligence/TextStat").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_028"], m_character.StatIntelligence.ToString("#,##0"), (m_character.Intelligence + nBuffed).ToString("#,##0"));
        // Runs last so the remaining points and the steppers start from the freshly loaded
        // StatPoint.
        ResetStat();
    }

    /// <summary>
    /// Drops any pending allocation: the remaining count returns to the character's unspent
    /// StatPoint and all four steppers go back to zero.
    /// </summary>
    void ResetStat()
    {
        m_nRemainStat = m_character.StatPoint;
        UpdateRemainStat();

        // Index order 0 to 3 is strength, agility, stamina, intelligence, the same order
        // OnDistributeStat passes to ChangeStats.
        for (int i = 0; i < 4; i++)
        {
            m_stepperCtrls[i].Value = 0;
        }
    }

    /// <summary>
    /// Opens the stat initialisation popup only when the character's current StatPoint differs from
    /// the value returned by GetInitStatPoint; when they are equal the popup is closed.
    /// </summary>
    public void OpenInitiateStat()
    {
        InstantiatePopCharcPopupCtrl(false);
        if (m_character.StatPoint != m_popCharcPopupCtrl.GetInitStatPoint())
        {
            m_popCharcPopupCtrl.OpenInitStat();
        }
        else
        {
            if (m_popCharcPopupCtrl != null)
            {
                m_popCharcPopupCtrl.CloseInitStat();
            }
        }
        
    }

    void OnInitStats()
    {
        InitiateStats();
    }
    
    /// <summary>
    /// The recommendation popup is offered only while there are unspent points (StatPoint above
    /// zero); otherwise a localized message is shown and the popup is closed.
    /// </summary>
    public void OpenRecommendStat()
    {
        InstantiatePopCharcPopupCtrl(false);
        if (m_character.StatPoint > 0)
        {
            m_popCharcPopupCtrl.OpenRecommendStat();
        }
        else
        {
            DisplayMessage(Config.instance.Dic["A03_TXT_358"]);
            if (m_popCharcPopupCtrl != null)
            {
                m_popCharcPopupCtrl.CloseRecommendStat();
            }
        }
    }

    /// <summary>
    /// Commits the values currently on the four steppers, in strength, agility, stamina,
    /// intelligence order.
    /// </summary>
    public void OnDistributeStat()
    {
        ChangeStats(m_stepperCtrls[0].Value, m_stepperCtrls[1].Value, m_stepperCtrls[2].Value, m_stepperCtrls[3].Value);
    }

    public void OnChangeStat(int nStrength, int nAgility, int nStemian, int nIntelligence)
    {
        ChangeStats(nStrength, nAgility, nStemian, nIntelligence);
    }

    /// <summary>
    /// Restores the init and recommend buttons and discards the stepper values without sending
    /// anything.
    /// </summary>
    public void OnCancelStat()
    {
        SetStatInitButton(true);
        ResetStat();
    }

    /// <summary>
    /// The two button pairs are mutually exclusive: init/recommend show while no edit is pending,
    /// confirm/cancel show while one is.
    /// </summary>
    public void SetStatInitButton(bool bVisible)
    {
        Transform trnfBg = m_trnfBg.Find("Display0/DisplayStat");

		trnfBg.Find("ButtonInitStat").gameObject.SetActive(bVisible);
		trnfBg.Find("ButtonRcmdStat").gameObject.SetActive(bVisible);
		trnfBg.Find("ButtonConfirm").gameObject.SetActive(!bVisible);
		trnfBg.Find("ButtonCancel").gameObject.SetActive(!bVisible);
    }

    public void UpdateStatAutoDistribution()
    {
    }

    /// <summary>
    /// Full refresh after a stat change: the panel, the button pair and the battle point label on
    /// Display0.
    /// </summary>
    public void UpdateStats()
    {
        DisplayStatCharacterStats();
        SetStatInitButton(true);

        m_trnfBg.Find("Display0/ImageCenterBackground/ImageBattlePoint/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_002"], m_character.BattlePower);
    }
    #endregion

    /// <summary>
    /// The cooldown overlays are only drawn while m_nDv is 1, the value at which
    /// UpdateCurrentDiaplay refreshes the Display1 inventory, and while HpCoolTime is not negative.
    /// </summary>
    void Update()
    {
        if (m_nDv == 1 && HpCoolTime >= 0f)
        {
            // The potion slot list is rebuilt only when it is empty, which the else branch below
            // makes happen after each stretch without a cooldown.
            if (m_hpList.Count == 0)
            {
                // Keeps the slots whose SlotItemType is 2 and whose item has ItemType 1; the cast
                // to HeroItem relies on SlotItemType 2 holding a HeroItem.
                m_hpList = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(a => a.SlotItemType == 2 && ((HeroItem)a.SlotItem).Item.ItemType == 1);
            }

            for (int i = 0; i < m_hpList.Count; ++i)
            {
                HeroItem heroItem = m_hpList[i].SlotItem as HeroItem;
                // Each grid holds twenty slots, so slot 47 is found under Grid2 as InvenItem047;
                // slots on pages not yet built give a null slot and are skipped.
                Transform trnfGrid = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + (m_hpList[i].SlotNo / 20));

                Transform trnfSlot = trnfGrid.Find("InvenItem" + m_hpList[i].SlotNo.ToString("000"));
                if (trnfSlot != null)
                {
                    if (HpCoolTime > 0f)
                    {
                        // The fill shrinks as the cooldown runs out, and the label rounds up; e.g.
                        // HpCoolTime 2.4 shows 3, and 0.3 shows 1.
                        trnfSlot.Find("CoolTime").GetComponent<Image>().fillAmount = HpCoolTime / Config.instance.GameConfig.ManualHpPotionCoolTime;
                        trnfSlot.Find("CoolTime/Text").GetComponent<Text>().text = ((int)HpCoolTime + 1).ToString();
                        trnfSlot.Find("CoolTime").gameObject.SetActive(true);
                    }
                    else
                    {
                        trnfSlot.Find("CoolTime").GetComponent<Image>().fillAmount = 0;
                        trnfSlot.Find("CoolTime/Text").GetComponent<Text>().text = string.Empty;
                        trnfSlot.Find("CoolTime").gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Outside the cooldown state every overlay is cleared and the list emptied, so the
            // next cooldown picks up the current inventory.
            for (int i = 0; i < m_hpList.Count; ++i)
            {
                HeroItem heroItem = m_hpList[i].SlotItem as HeroItem;
                Transform trnfGrid = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + (m_hpList[i].SlotNo / 20));

                Transform trnfSlot = trnfGrid.Find("InvenItem" + m_hpList[i].SlotNo.ToString("000"));
                if (trnfSlot != null)
                {
                    trnfSlot.Find("CoolTime").GetComponent<Image>().fillAmount = 0;
                    trnfSlot.Find("CoolTime/Text").GetComponent<Text>().text = string.Empty;
                    trnfSlot.Find("CoolTime").gameObject.SetActive(false);
                }
            }
            m_hpList.Clear();
        }

        // The block below runs about once a second rather than every frame.
        if (m_fTime + 1f < Time.time)
        {
            CheckFreeExtendSlot();
            m_fTime = Time.time;
            // While a pattern is active its remaining time is shown; once PatternEndTime passes,
            // PatternId is set to 0 and the pattern slot goes back to its empty look.
            if (Config.instance.SelectedPlayCharacter.PatternId > 0)
            {
                if (Config.instance.SelectedPlayCharacter.PatternEndTime > Time.realtimeSinceStartup)
                {
                    Transform trnfPattern = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/Equipments/Pattern");
                    if (trnfPattern != null)
                    {
						trnfPattern.Find("Text").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.PatternEndTime - Time.realtimeSinceStartup);
                    }
                }
                else
                {
                    Config.instance.SelectedPlayCharacter.PatternId = 0;
                    UpdatePatternScroll();
                }
            }
            else if (Config.instance.SelectedPlayCharacter.PatternEndTime != -1)
            {
                UpdatePatternScroll();
                Config.instance.SelectedPlayCharacter.PatternEndTime = -1f;
            }
        }
    }

    /// <summary>
    /// Marks the next locked inventory slot, the one at index InventorySlotCount, with a notice
    /// icon once enough play time has built up to open it for free, and removes the icon while time
    /// is still owed.
    /// </summary>
    void CheckFreeExtendSlot()
    {
        // Nothing to do when the inventory is already at its maximum size.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount == Config.instance.GameConfig.InventorySlotMaxCount)
        {

            return;
        }

        // Play time counts the stored login duration plus the seconds since the character's
        // RealtimeSinceStartup mark.
        int nPlayDuration = (int)(Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration + (Time.realtimeSinceStartup - Config.instance.SelectedPlayCharacter.RealtimeSinceStartup));
        int nOriginDuration = 0;
        int nFreeDuration = 0;
        int nDia = 0;

        InventorySlotExtendRecipe invenSlotExtendRecipe = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount);
        // At a slot count of 50 the recipe's RequiredTime and UnOwnDia are used as they are; for
        // larger counts the cost of this step is the difference from the previous recipe.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount == 50)
        {
            nOriginDuration = invenSlotExtendRecipe.RequiredTime;
            nDia = invenSlotExtendRecipe.UnOwnDia;
        }
        else
        {
            InventorySlotExtendRecipe beforeInvenSlotExtendRecipe = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount - 1);
            nOriginDuration = invenSlotExtendRecipe.RequiredTime - beforeInvenSlotExtendRecipe.RequiredTime;
            nDia = invenSlotExtendRecipe.UnOwnDia - beforeInvenSlotExtendRecipe.UnOwnDia;
        }


        // Worked example: RequiredTime 3000 and 2400 give nOriginDuration 600, UnOwnDia 40 and 30
        // give nDia 10, so nFreeRate is (600/10)*5 = 300.
        int nFreeRate = ((nOriginDuration / nDia) * 5);
        int nRemain = nOriginDuration - nPlayDuration;

        int nRemainHour = 0;
        int nRemainMinute = 0;
        int nRemainSecond = 0;

        if (nRemain > 0)
        {
            nRemainHour = nRemain / 3600;
            nRemainMinute = nRemain % 3600;
            nRemainSecond = nRemainMinute / 60;
            nRemainMinute %= 60;
            // Continuing the example with nPlayDuration 100: nRemain is 500, ceil(500/300) is 2,
            // so nFreeDuration is 10; any nRemain of zero or less leaves it at 0.
            nFreeDuration = (int)(Mathf.Ceil((float)nRemain / (float)nFreeRate)) * 5;
        }
        else
        {
            nFreeDuration = 0;
        }

        Transform trnfGrid = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + Config.instance.SelectedPlayCharacter.InventorySlotCount / 20);
        if (trnfGrid != null)
        {
            Transform trnfSlot = trnfGrid.Find("InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
            if (trnfSlot != null)
            {
                Transform trnfEmpty = trnfSlot.Find("ImageEquipment");

                // Zero means the free time is reached, so the notice mark is added once, and the
                // childCount check keeps it from being added again on later ticks.
                if (nFreeDuration == 0)
                {
                    if (trnfEmpty.childCount == 0)
                    {
                        // The mark comes from the gui_popupcharacter asset bundle and is reset to
                        // the parent's origin, unit scale and no rotation after parenting.
                        Transform trnfNoticeMark = Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "NoticeMark").transform;
                        Transform trnfMarkObj = Instantiate(trnfNoticeMark, trnfEmpty.position, Quaternion.identity) as Transform;
                        RectTransform rectTrnfMark = trnfMarkObj.GetComponent<RectTransform>();

                        rectTrnfMark.SetParent(trnfEmpty);
                        rectTrnfMark.anchoredPosition3D = new Vector3(0f, 0f, 0f);
                        rectTrnfMark.localScale = new Vector3(1f, 1f, 1f);
                        rectTrnfMark.localEulerAngles = new Vector3(0f, 0f, 0f);
                    }
                }
                else
                {
                    // Only the first child is removed, which is enough while at most one mark is
                    // ever added.
                    if (trnfEmpty.childCount > 0)
                    {
                        Destroy(trnfEmpty.GetChild(0).gameObject);
                    }
                }
            }
        }
    }

    #region INVENTORY
    /// <summary>
    /// Shows the inventory panels, then fills the equipment side and starts building the item
    /// pages.
    /// </summary>
    public void DisplayInventory()
    {
        SetInventoryVisible(true);

        DisplayCharacterEquipments();
        DisplayItemList();
    }

    /// <summary>
    /// Inventory and disassemble panels are mutually exclusive; the first child of m_trnfMdl, the
    /// character model, shows only with the inventory.
    /// </summary>
    void SetInventoryVisible(bool bVisible)
    {
		m_trnfBg.Find("Display1/ImageCenterBackground/Inventory").gameObject.SetActive(bVisible);
		m_trnfBg.Find("Display1/Inventory").gameObject.SetActive(bVisible);

		m_trnfBg.Find("Display1/ImageCenterBackground/Disassemble").gameObject.SetActive(!bVisible);
		m_trnfBg.Find("Display1/Disassemble").gameObject.SetActive(!bVisible);
        UpdateDisassembleMagicPowder();

		m_trnfMdl.GetChild(0).gameObject.SetActive(bVisible);
    }

    /// <summary>
    /// Fills the equipment side for the selected character: the model, name, level and battle point
    /// labels, the eleven gear slots, the pattern slot and the buff buttons.
    /// </summary>
    void DisplayCharacterEquipments()
    {
        Character character = Config.instance.SelectedPlayCharacter;
        StartCoroutine(StartDisplayCharacterModel(.11f, 22f, -.26f));
        m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/ImageCharacterName/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_029"], character.TotalLevel, character.Name);
        m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/ImageBattlePoint/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_030"], character.BattlePower);
        Transform trnfEquipments = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/Equipments");

        // Every slot is hidden first so a slot whose gear was removed does not keep its old
        // picture.
        for (int i = 0; i < 11; i++)
        {
            trnfEquipments.Find("Eqmt" + (i + 1).ToString("00") + "/InvenItem").gameObject.SetActive(false);
        }

        for (int i = 0; i < character.EquippedHeroGearList.Count; i++)
        {
            EquippedHeroGear equippedGear = character.EquippedHeroGearList[i];
            // Slots are named Eqmt01 to Eqmt11 after the gear's SlotId; ClickEquippedSlot reads
            // the id back from the last two characters of this name.
            Transform trnfEquippedItem = trnfEquipments.Find("Eqmt" + equippedGear.SlotId.ToString("00") + "/InvenItem");
            trnfEquippedItem.gameObject.SetActive(true);

            DisplayHeroGear(trnfEquippedItem, equippedGear.HeroGear, false);

            Button button = trnfEquippedItem.GetComponent<Button>();
            // Listeners are cleared before adding so repeated redraws do not stack click handlers.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(ClickEquippedSlot);
            button.onClick.AddListener(PlayButtonSound);
        }
        
        UpdatePatternScroll();

        Transform trnfBottomButtons = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/BottomButtons");
        trnfBottomButtons.Find("ButtonEnchant/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_BTN_022"], Config.instance.SelectedPlayCharacter.EnchantBuffID);
        trnfBottomButtons.Find("ButtonRare/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_BTN_023"], Config.instance.SelectedPlayCharacter.GradeBuffID);
        trnfBottomButtons.Find("ButtonAchieve/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_BTN_024"], character.AchieveId);
        trnfBottomButtons.Find("ButtonHonor/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_BTN_025"], character.FameId);


        CheckRareSetOptionNotification();
        CheckEnchantSetOptionNotification();
    }

    /// <summary>
    /// Refreshes only the battle point label on the inventory page.
    /// </summary>
    public void Display1BattlePoint()
    {
        m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/ImageBattlePoint/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_030"], Config.instance.SelectedPlayCharacter.BattlePower);
    }

    /// <summary>
    /// Refreshes the enchant and rare buff buttons and their set option notices without redrawing
    /// the whole equipment panel.
    /// </summary>
    public void UpdateGearBuff()
    {
        Transform trnfBottomButtons = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/BottomButtons");
        trnfBottomButtons.Find("ButtonEnchant/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_BTN_022"], Config.instance.SelectedPlayCharacter.EnchantBuffID);
        trnfBottomButtons.Find("ButtonRare/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_BTN_023"], Config.instance.SelectedPlayCharacter.GradeBuffID);
        CheckRareSetOptionNotification();
        CheckEnchantSetOptionNotification();
    }

    /// <summary>
    /// PatternId 0 shows the empty placeholder with the grd_01 frame; otherwise the sprite is built
    /// from the four digit id, e.g. 12 gives pattern_0012, and the frame from the pattern's two
    /// digit grade.
    /// </summary>
    public void UpdatePatternScroll()
    {
        Transform trnfPattern = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/Equipments/Pattern");
        if (trnfPattern != null)
        {
            if (Config.instance.SelectedPlayCharacter.PatternId == 0)
            {
				trnfPattern.Find("Image").gameObject.SetActive(true);
				trnfPattern.Find("ImagePattern").gameObject.SetActive(false);
				trnfPattern.Find("Text").gameObject.SetActive(false);
                trnfPattern.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            }
            else
            {
                // Assumes PatternList holds an entry for the active PatternId, since pattern.Grade
                // is read right after.
                Pattern pattern = Config.instance.PatternList.Find(a => a.PatternId == Config.instance.SelectedPlayCharacter.PatternId);
				trnfPattern.Find("Image").gameObject.SetActive(false);
				trnfPattern.Find("ImagePattern").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "pattern_" + Config.instance.SelectedPlayCharacter.PatternId.ToString("0000"));
				trnfPattern.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + pattern.Grade.ToString("00"));


                trnfPattern.Find("ImagePattern").gameObject.SetActive(true);
                trnfPattern.Find("Text").gameObject.SetActive(true);
				trnfPattern.Find("Text").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.PatternEndTime - Time.realtimeSinceStartup);


                Button button = trnfPattern.Find("ImagePattern").GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(DisplayPattern);
            }
        }
    }

    void DisplayPattern()
    {

        Debug.Log("DisplayPattern");
        InstantiatePopCharcPopupCtrl(false);
        m_popCharcPopupCtrl.OpenPatternInfo();

    }

    /// <summary>
    /// Takes the clicked button's parent name, e.g. Eqmt03, parses its last two characters to slot
    /// id 3, and opens the gear info for that slot or closes the popup when nothing is equipped
    /// there.
    /// </summary>
    void ClickEquippedSlot()
    {
        int nSlotId = int.Parse(EventSystem.current.currentSelectedGameObject.transform.parent.name.Substring(EventSystem.current.currentSelectedGameObject.transform.parent.name.Length - 2));
        Debug.Log(EventSystem.current.currentSelectedGameObject.transform.parent.name + " : " + nSlotId);
        EquippedHeroGear equippedGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == nSlotId);
        InstantiatePopCharcPopupCtrl(false);

        if(equippedGear != null)
        {
            m_popCharcPopupCtrl.OpenEquippedHeroGearInfo(equippedGear);
        }
        else if (m_popCharcPopupCtrl != null)
        {
            m_popCharcPopupCtrl.CloseHeroGearInfo();
        }
    }

    /// <summary>
    /// Called by the scroll snap when the page changes; the page toggle is synced, that page is
    /// built or refreshed, and for pages below 3 the next two pages are also started so they are
    /// ready before the user scrolls to them, e.g. page 1 starts 1, 2 and 3.
    /// </summary>
    void OnInventoryPageChange(int nPage)
    {
        if (m_nPage != nPage)
        {
            m_trnfBg.Find("Display1/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nPage = nPage;
            StartCoroutine(StartSetPage(nPage));
            if(nPage < 3)
            {
                StartCoroutine(StartSetPage(nPage + 1));
                StartCoroutine(StartSetPage(nPage + 2));
            }
        }
    }

    /// <summary>
    /// Builds the current page, syncs its page toggle, hooks the scroll snap page change to
    /// OnInventoryPageChange and fills the currency labels.
    /// </summary>
    void DisplayItemList()
    {
        StartCoroutine(StartSetPage(m_nPage));
        m_trnfBg.Find("Display1/Pages/Toggle" + m_nPage).GetComponent<Toggle>().isOn = true;
        m_scrollSnap = m_trnfBg.Find("Display1/ImageInventory").GetComponent<ScrollSnap>();
        m_scrollSnap.onPageChange += OnInventoryPageChange;
        UpdateResources();
    }

    /// <summary>
    /// All four amounts use thousands separators, e.g. 1234567 shows as 1,234,567.
    /// </summary>
    public void UpdateResources()
    {
        m_trnfBg.Find("Display1/Inventory/ImageGold/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Gold.ToString("#,##0");
        m_trnfBg.Find("Display1/Inventory/ImageBelongGold/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnGold.ToString("#,##0");
        m_trnfBg.Find("Display1/Inventory/ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
        m_trnfBg.Find("Display1/Inventory/ImageBelongDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");
    }
    
    /// <summary>
    /// Builds the twenty slot objects of a page once; later calls for a page already built only
    /// refresh its contents through UpdatePage.
    /// </summary>
    IEnumerator StartSetPage(int nPage)
    {
        if (!m_arrPage[nPage])
        {
            // m_isUse is set when page 1 starts building and cleared when page 2 finishes.
            if (nPage == 1)
            {
                m_isUse = true;
            }

            // The page is marked as built before any yield, so a second coroutine started for the
            // same page while this one is still running goes to UpdatePage instead of creating
            // duplicate slots.
            m_arrPage[nPage] = true;
            Transform trnfList = m_trnfBg.Find("Display1/ImageInventory/List");
            Transform trnfGrid = trnfList.Find("Grid" + nPage);

            for (int i = 0; i < 20; ++i)
            {
                // Slot numbers run on across pages, e.g. page 2 holds slots 40 to 59.
                int nSlotNo = (nPage * 20) + i;

                Transform trnfSlot = Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity) as Transform;
                RectTransform rectTrnfSlot = trnfSlot.GetComponent<RectTransform>();

                rectTrnfSlot.name = "InvenItem" + nSlotNo.ToString("000");
                rectTrnfSlot.SetParent(trnfGrid);
                rectTrnfSlot.anchoredPosition3D = new Vector3(0f, 0f, 0f);
                rectTrnfSlot.offsetMax = new Vector2(0, 1);
                rectTrnfSlot.offsetMin = new Vector2(0, 1);
                rectTrnfSlot.localScale = new Vector3(1f, 1f, 1f);
                rectTrnfSlot.localEulerAngles = new Vector3(0f, 0f, 0f);

                // Yields once after every fifth slot, so a page is spread over four frames instead
                // of one.
                if ((i + 1) % 5 == 0)
                {
                    yield return null;
                }

                Button button = trnfSlot.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(ClickInventorySlot);
                button.onClick.AddListener(PlayButtonSound);

                // The slot at index InventorySlotCount shows the add button and every slot past it
                // shows a lock; e.g. with 50 slots, slot 50 gets btn_add and 51 onward get
                // ico_lock.
                if (nSlotNo >= m_character.InventorySlotCount)
                {
                    if (nSlotNo == m_character.InventorySlotCount)
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
                    }
                    else
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
                }
                else
                {
                    // Unlocked slots with no entry in InventoryList keep the prefab's empty look;
                    // SlotItemType 1 is drawn as hero gear and 2 as an item.
                    InventorySlot inventorySlot = m_character.InventoryList.Find(a => a.SlotNo == nSlotNo);
                    if (inventorySlot != null)
                    {
                        if (inventorySlot.SlotItemType == 1)
                        {
                            DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                        }
                        else if (inventorySlot.SlotItemType == 2)
                        {
                            DisplayInventoryItem(trnfSlot, inventorySlot);
                        }
                    }
                }
            }

            // When the disassemble panel is open, the newly built slots are updated through
            // VisibleAllHeroItems(true) as well.
            if (m_trnfBg.Find("Display1/Disassemble").gameObject.activeSelf)
            {
                VisibleAllHeroItems(true);
            }

            if (nPage == 2)
            {
                m_isUse = false;
            }
            // NextSetPage is called with the page just built.
            NextSetPage(nPage);
        }
        else
        {
            UpdatePage(nPage);
        }
    }

    /// <summary>
    /// Only acts while m_nDv is 1: the equipment side and the current page are redrawn.
    /// </summary>
    public void UpdateCurrentDiaplay()
    {
        if (m_nDv == 1)
        {
            DisplayCharacterEquipments();
            UpdatePage(m_nPage);
        }
    }

    /// <summary>
    /// Redraws only the hero gear slots on the current page whose gear belongs to the selected
    /// character and has EquippedSlotId 6; other slots are left untouched.
    /// </summary>
    public void UpdatePageHeroGear()
    {
        Transform trnfList = m_trnfBg.Find("Display1/ImageInventory/List");
        Transform trnfGrid = trnfList.Find("Grid" + m_nPage);

        for (int i = 0; i < 20; ++i)
        {
            int nSlotNo = (m_nPage * 20) + i;
            Transform trnfSlot = trnfGrid.Find("InvenItem" + nSlotNo.ToString("000"));

            InventorySlot inventorySlot = m_character.InventoryList.Find(a => a.SlotNo == nSlotNo);
            if (inventorySlot == null)
            {
                continue;
            }

            if (inventorySlot.SlotItemType == 1)
            {
                HeroGear heroGear = (HeroGear)inventorySlot.SlotItem;
                if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId  && heroGear.EquippedSlotId == 6)
                {
                    DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes slots that already exist on a built page; slot numbers with no inventory entry are
    /// skipped and keep whatever they last showed.
    /// </summary>
    void UpdatePage(int nPage)
    {        
        Debug.Log("UpdatePage : " + nPage);
        Transform trnfList = m_trnfBg.Find("Display1/ImageInventory/List");
        Transform trnfGrid = trnfList.Find("Grid" + nPage);

        for (int i = 0; i < 20; ++i)
        {
            int nSlotNo = (nPage * 20) + i;
            Transform trnfSlot = trnfGrid.Find("InvenItem" + nSlotNo.ToString("000"));

            InventorySlot inventorySlot = m_character.InventoryList.Find(a => a.SlotNo == nSlotNo);
            if(inventorySlot == null)
            {
                continue;
            }

            if (inventorySlot.SlotItemType == 1)
            {
                DisplayInventoryHeroGear(trnfSlot, inventorySlot);
            }
            else if (inventorySlot.SlotItemType == 2)
            {
                DisplayInventoryItem(trnfSlot, inventorySlot);
            }
        }
    }
    #endregion
}

/*
 * Drives the character popup's equipment, inventory and skill panels by finding fixed child paths
 * under m_trnfBg and filling them from Config.instance.SelectedPlayCharacter. Equipment changes
 * flow from UpdateEquippedSlot into UpdateBattlePointIndicator, which marks each matching
 * inventory gear with an up or down arrow by comparing expected and current battle power.
 * Inventory cells sit in grids of 20, so slot N lives under "Grid" + N/20 as "InvenItem" + three
 * digits. The skill tab rebuilds five toggles, tracks the selection in m_nSelIdx and
 * SelectedAccountHeroSkill, and recomputes the notice marks for skills and mounts; the On*
 * handlers start an action, then close the matching popup on m_popCharcPopupCtrl.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;

public partial class PopupCharacterControl : MonoBehaviour
{
    /// <summary>
    /// Redraws one equipment slot from the character's equipped gear list, syncs the 3D model
    /// through SwitchEquipment, refreshes the battle power text, then refreshes the arrows on
    /// inventory gear that fits this slot.
    /// </summary>
    private void UpdateEquippedSlot(int nSlotId)
    {
        Transform trnfEquipments = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/Equipments");
        // The cell name is "Eqmt" plus a two-digit slot id; for example, slot 3 gives
        // "Eqmt03/InvenItem".
        Transform trnfItem = trnfEquipments.Find(string.Format("{0}{1}{2}", "Eqmt", nSlotId.ToString("00"), "/InvenItem"));
        // The SwitchEquipment component is read from the model's second child; when it is absent,
        // only the UI is updated.
        SwitchEquipment switchEquipment = m_trnfMdl.GetChild(1).GetComponent<SwitchEquipment>();

        EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == nSlotId);
        // With nothing equipped, the cell is hidden and the model slot is reset by passing gear id
        // 0 and enchant level 0.
        if (equippedHeroGear == null)
        {
            trnfItem.gameObject.SetActive(false);

            if (switchEquipment != null)
            {
                switchEquipment.ChangeEquipment(nSlotId, 0, 0);
            }
        }
        else
        {
            trnfItem.gameObject.SetActive(true);
            DisplayHeroGear(trnfItem, equippedHeroGear.HeroGear, false);

            Button btn = trnfItem.GetComponent<Button>();
            // Listeners are cleared first because this method runs on every equipment change;
            // without the clear, each call would add another copy of both handlers.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(ClickEquippedSlot);
            btn.onClick.AddListener(PlayButtonSound);

            if (switchEquipment != null)
            {
                switchEquipment.ChangeEquipment(nSlotId, equippedHeroGear.HeroGear.GearId, equippedHeroGear.HeroGear.EnchantLevel);
            }
        }

        // Slots 3 and 5 are folded into 2 and 4 because UpdateBattlePointIndicator handles 2/3 and
        // 4/5 as pairs keyed by the lower id, which matches the EquippedSlotId it filters
        // inventory gear by.
        int nInvenEqmtId = nSlotId;
        if (nSlotId == 3 || nSlotId == 5)
        {
            nInvenEqmtId = nSlotId - 1;
        }

        Transform trnfBPower = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/ImageBattlePoint/Text");
        trnfBPower.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_030"],
            Config.instance.SelectedPlayCharacter.BattlePower);

        UpdateBattlePointIndicator(nInvenEqmtId);
    }

    /// <summary>
    /// For every inventory gear whose EquippedSlotId equals nSlotId, shows an up arrow, a down
    /// arrow or no arrow, depending on whether equipping it would raise, lower or keep the
    /// character's battle power.
    /// </summary>
    public void UpdateBattlePointIndicator(int nSlotId)
    {
        // SlotItemType 1 marks hero gear, which is why the cast to HeroGear inside the predicate
        // is only reached for those entries.
        List<InventorySlot> listInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.FindAll( a => a.SlotItemType == 1 &&
        ((HeroGear)a.SlotItem).EquippedSlotId == nSlotId);

        foreach(InventorySlot tmpInvenSlot in listInventorySlot)
        {
            int nInvenSlotId = tmpInvenSlot.SlotNo;
            Transform trnfGridTable = m_trnfBg.Find(string.Format("{0}{1}", "Display1/ImageInventory/List/",
                "Grid" + ( nInvenSlotId / 20 ) ));

            // An empty grid has not been built yet, so its items are skipped rather than looked
            // up.
            if( trnfGridTable.childCount > 0)
            {
                Transform trnfInvenItem = trnfGridTable.Find(string.Format("{0}{1}", "InvenItem", nInvenSlotId.ToString("000")));

                if( trnfInvenItem != null )
                {
                    HeroGear hg = tmpInvenSlot.SlotItem as HeroGear;
                    // Gear tied to a different character (CharacterId non-zero and not the
                    // selected one) gets no arrow at all.
                    if(hg.CharacterId != 0 && hg.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId )
                    {
                        trnfInvenItem.Find("UpDown").gameObject.SetActive(false);
                        continue;
                    }

                    HeroGear eqHeroGear = m_character.GetEquippedHeroGear(nSlotId);
                    HeroGear eqHeroGear2 = null;

                    // For the paired slots 2/3 and 4/5, the candidate is compared against the
                    // weaker of the two. If slot 2 holds 50 BP and slot 3 holds 40 BP, slot 3 is
                    // used. If slot 3 is empty, eqHeroGear becomes null and the pair counts as
                    // having a free slot.
                    if(nSlotId == 2 || nSlotId == 4)
                    {
                        eqHeroGear2 = m_character.GetEquippedHeroGear(nSlotId + 1);
                        if(eqHeroGear != null)
                        {
                            if(eqHeroGear2 == null || eqHeroGear.BattlePoint > eqHeroGear2.BattlePoint)
                            {
                                eqHeroGear = eqHeroGear2;                                
                            }
                        }
                    }


                    // A free slot always gets an up arrow without computing battle power, except
                    // for gear whose EquippedSlotId is 7, which falls through to the battle power
                    // comparison.
                    if(eqHeroGear == null && hg.EquippedSlotId != 7)
                    {
                        //비어있는 슬롯
                        trnfInvenItem.Find("UpDown").gameObject.SetActive(true);
                        trnfInvenItem.Find("UpDown/ImageUp").gameObject.SetActive(true);
                        trnfInvenItem.Find("UpDown/ImageDown").gameObject.SetActive(false);
                        continue;
                    }

                    // GetExpectBattlePower gives the character's battle power as if hg were
                    // equipped; equal values hide the arrow group entirely.
                    int nExpectBp =  Config.instance.SelectedPlayCharacter.GetExpectBattlePower( hg );

                    if( nExpectBp > Config.instance.SelectedPlayCharacter.BattlePower )
                    {
                        trnfInvenItem.Find("UpDown").gameObject.SetActive(true);
                        trnfInvenItem.Find("UpDown/ImageUp").gameObject.SetActive(true);
                        trnfInvenItem.Find("UpDown/ImageDown").gameObject.SetActive(false);
                    }else if( nExpectBp < Config.instance.SelectedPlayCharacter.BattlePower )
                    {
                        trnfInvenItem.Find("UpDown").gameObject.SetActive(true);                
                        trnfInvenItem.Find("UpDown/ImageUp").gameObject.SetActive(false);
                        trnfInvenItem.Find("UpDown/ImageDown").gameObject.SetActive(true);
                    }else
                    {
                        trnfInvenItem.Find("UpDown").gameObject.SetActive(false);
                    }


                }
            }
        }
    }

    /// <summary>
    /// Clears and redraws one inventory cell from the inventory entry with the same SlotNo,
    /// choosing the gear or item renderer by SlotItemType.
    /// </summary>
    public void UpdateInventorySlot(int nSlotNo)
    {
        // Slot numbers map to grids of 20; for example, slot 47 is "InvenItem047" under "Grid2".
        Transform trnfGridTable = m_trnfBg.Find("Display1/ImageInventory/List/" + string.Format("{0}{1}", "Grid", nSlotNo / 20));

        if (trnfGridTable != null)
        {
            if (trnfGridTable.childCount > 0)
            {
                Transform trnfInvenItem = trnfGridTable.Find(string.Format("{0}{1}", "InvenItem", nSlotNo.ToString("000")));

                // Both branches call ResetSlot first, so a cell that lost its item is left blank
                // and a cell that changed item does not keep leftovers from the old one.
                InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == nSlotNo);
                if (inventorySlot == null)
                {
                    ResetSlot(trnfInvenItem);
                }
                else
                {
                    ResetSlot(trnfInvenItem);
                    if (inventorySlot.SlotItemType == 1)
                        DisplayInventoryHeroGear(trnfInvenItem, inventorySlot);
                    else
                        DisplayInventoryItem(trnfInvenItem, inventorySlot);                    
                }
            }
        }

        // The mount notice is refreshed here because it depends on material counts in the
        // inventory, even when the grid was not found.
        UpdateFlightToggle();
    }

    /// <summary>
    /// Clears cooldown overlays for every entry tracked in m_hpList, empties that list, then
    /// redraws slots 0 through InventorySlotCount - 1.
    /// </summary>
    public void UpdateInventorySlotAll()
    {
        // This must run before the redraw loop, while m_hpList still says which cells had an
        // overlay; after Clear the old entries are gone.
        for (int i = 0; i < m_hpList.Count; i++)
        {
            HeroItem hImfo = m_hpList[i].SlotItem as HeroItem;
            Transform trnfGridTable = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + (m_hpList[i].SlotNo / 20).ToString());
            Transform trnfInvenItem = trnfGridTable.Find("InvenItem" + (m_hpList[i].SlotNo).ToString("000"));

            if (trnfInvenItem != null)
            {
                trnfInvenItem.Find("CoolTime").GetComponent<Image>().fillAmount = 0;
                trnfInvenItem.Find("CoolTime/Text").GetComponent<Text>().text = string.Empty;
                trnfInvenItem.Find("CoolTime").gameObject.SetActive(false);
            }
        }
        m_hpList.Clear();

        for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventorySlotCount; i++)
        {
            UpdateInventorySlot(i);
        }
    }

    /// <summary>
    /// Sends every gear in m_invenList for disassembly in one request, asking for confirmation
    /// first when any of them has Grade above 3 or EnchantLevel above 0 and DisassembleCheck is
    /// false.
    /// </summary>
    public void OnDisassembleGear()
    {
        InstantiatePopCharcPopupCtrl(false);

        if (m_invenList.Count > 0)
        {
            string sAccountHeroGearIds = string.Empty;
            bool bTradition = false;
            foreach (InventorySlot invenList in m_invenList)
            {
                // The ids are joined with a backtick separator; three gears with ids a, b and c
                // give "a`b`c".
                if (sAccountHeroGearIds == string.Empty)
                {
                    sAccountHeroGearIds = ((HeroGear)invenList.SlotItem).AccountHeroGearId;
                }
                else
                {
                    sAccountHeroGearIds += '`' + ((HeroGear)invenList.SlotItem).AccountHeroGearId;
                }

                if (((HeroGear)invenList.SlotItem).Grade > 3 || ((HeroGear)invenList.SlotItem).EnchantLevel > 0)
                {
                    bTradition = true;
                }
            }

            if (bTradition == true && DisassembleCheck == false)
            {
                // The joined ids are kept in m_sAccountHeroGearIds because the confirm callback
                // DisassembleGearAfterConfirm takes no arguments and reads them from there.
                m_sAccountHeroGearIds = sAccountHeroGearIds;
                m_popCharcPopupCtrl.OpenDisassembleCoinfirm(DisassembleGearAfterConfirm, m_popCharcPopupCtrl.CloseDisassembleConfirmWithPopup);
            }
            else
            {
                DisassembleGear(sAccountHeroGearIds, false);
            }
        }
    }

    /// <summary>
    /// Same confirmation rule as the batch version, but for a single gear opened in the gear info
    /// popup, which is closed after a direct disassembly.
    /// </summary>
    private void OnDisassembleGear(string sAccountHeroGearId, int nGrade, int enchantLevel)
    {
        InstantiatePopCharcPopupCtrl(false);

        if (DisassembleCheck == false)
        {
            if (nGrade > 3 || enchantLevel > 0)
            {
                m_sAccountHeroGearIds = sAccountHeroGearId;
                m_popCharcPopupCtrl.OpenDisassembleCoinfirm(DisassembleGearAfterConfirm, m_popCharcPopupCtrl.CloseDisassembleConfirm);
            }
            else
            {
                DisassembleGear(sAccountHeroGearId, false);
                m_popCharcPopupCtrl.CloseHeroGearInfo();
            }
        }
        else
        {
            DisassembleGear(sAccountHeroGearId, false);
            m_popCharcPopupCtrl.CloseHeroGearInfo();
        }
    }

    /// <summary>
    /// Runs from the confirm popup. It copies the popup's DisassembleCheck, so once that is true,
    /// later disassemblies skip the confirmation. It then disassembles the stored ids with true as
    /// the second argument, unlike the direct paths, which pass false.
    /// </summary>
    public void DisassembleGearAfterConfirm()
    {
        DisassembleCheck = m_popCharcPopupCtrl.DisassembleCheck;

        DisassembleGear(m_sAccountHeroGearIds, true);
        m_popCharcPopupCtrl.CloseDisassembleConfirm();
        m_popCharcPopupCtrl.CloseHeroGearInfo();
    }

    /// <summary>
    /// Makes sure the shared popup controller exists before showing the result list.
    /// </summary>
    public void OpenDisassembleGearResult(int nMagicCnt, ClientCommon.PacketData.PDGearDisassembleResultItem[] items)
    {
        InstantiatePopCharcPopupCtrl(false);

        m_popCharcPopupCtrl.OpenDisassembleGearResult(nMagicCnt, items);
    }

    /// <summary>
    /// The gear info popup stays open during the tutorial and is closed otherwise.
    /// </summary>
    private void OnGoRefinery(int nDv, string sAccountHeroGearId)
    {
        GoRefinery(nDv, sAccountHeroGearId);
        if(m_popCharcPopupCtrl.IsTutorial == false)
        {
            m_popCharcPopupCtrl.CloseHeroGearInfo();
        }

    }

    /// <summary>
    /// These item handlers run the action on slot nSlotNo with count nCnt and then close the item
    /// info popup.
    /// </summary>
    private void OnUseHeroItem(int nSlotNo, int nCnt)
    {
        UseHeroItem(nSlotNo, nCnt);
        m_popCharcPopupCtrl.CloseInventoryHeroItemInfo();
    }

    private void OnSellHeroItem(int nSlotNo, int nCnt)
    {
        SellHeroItem(nSlotNo, nCnt );
        m_popCharcPopupCtrl.CloseInventoryHeroItemInfo();
    }

    private void OnSplitHeroItem(int nSlotNo, int nCnt)
    {
        SplitHeroItem(nSlotNo, nCnt );
        m_popCharcPopupCtrl.CloseInventoryHeroItemInfo();
    }

    private void OnExtendSlots(int nSlotNo)
    {
        ExtendSlots(0, nSlotNo);
        m_popCharcPopupCtrl.CloseExtendSlot();
    }

    private void OnIdentifyGear(int nSlotNo)
    {
        IdentifyGear(nSlotNo);
        m_popCharcPopupCtrl.CloseHeroGearInfo();
    }

    /// <summary>
    /// After the inventory grows, puts the add-slot button on the first locked cell (index
    /// InventorySlotCount) when fewer than 100 slots are owned, then clears the cells that were
    /// just unlocked.
    /// </summary>
    public void UpdateExtendInventorySlot()
    {
        int nAddSlotGridCnt = ((int)(Config.instance.SelectedPlayCharacter.InventorySlotCount - 1) / 20);

        // At 100 slots no cell gets the add button; otherwise the cell at index
        // InventorySlotCount, such as slot 40 in Grid2, shows it.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount < 100)
        {
            Transform trnfGridTable = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + Config.instance.SelectedPlayCharacter.InventorySlotCount / 20);
            Transform trnfInvenItem = trnfGridTable.Find("InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
            Image imageEquipment = trnfInvenItem.Find("ImageEquipment").GetComponent<Image>();
            imageEquipment.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
            imageEquipment.SetNativeSize();
        }

        int nSlotNo = Config.instance.SelectedPlayCharacter.InventorySlotCount - 1;
        // The loop walks down from the last owned slot, hiding each icon and destroying its first
        // child, until it reaches the cell whose sprite is still "btn_add". That is the old
        // add-button position, so only newly unlocked cells and the old button cell are cleared.
        for (int i = nSlotNo; i >= 0; --i)
        {
            Transform trnfGridTable = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + i / 20);
            Transform trnfInvenItem = trnfGridTable.Find("InvenItem" + i.ToString("000"));

            Transform trnfImageEquipment = trnfInvenItem.Find("ImageEquipment");

            trnfImageEquipment.gameObject.SetActive(false);
            if (trnfImageEquipment.childCount > 0)
            {
                Destroy(trnfImageEquipment.GetChild(0).gameObject);
            }

            if (trnfInvenItem.Find("ImageEquipment").GetComponent<Image>().sprite.name == "btn_add")
            {
                break;
            }
        }

        UpdateResources();
    }

    public void DisplaySkills()
    {
        DisplaySkillList();
    }

    /// <summary>
    /// Rebuilds the five skill toggles, then selects the first skill (bChg true) or restores the
    /// previous selection m_nSelIdx (bChg false).
    /// </summary>
    private void DisplaySkillList(bool bChg = true)
    {
        Transform trnfBg3 = m_trnfBg.Find("Display3/ImageCenterBackground/Skills");
        // allowSwitchOff is enabled while every toggle is switched off. With it disabled, the
        // ToggleGroup would not let the last toggle go off. It is disabled again only on the
        // default-selection path.
        trnfBg3.GetComponent<ToggleGroup>().allowSwitchOff = true;
        for (int i = 0; i < 5; i++)
        {
            Transform trnfSkillItem = trnfBg3.Find("ToggleSkillItem" + i);
            trnfSkillItem.GetComponent<Toggle>().enabled = true;
            trnfSkillItem.GetComponent<Toggle>().isOn = false;

            AccountHeroSkill accountHeroSkill = null;

            // The list is indexed 0..4 directly, so it must hold at least five skills.
            accountHeroSkill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i];

            DisplayAccountHeroSkillItem(trnfSkillItem, accountHeroSkill);
        }

        if (bChg == true)
        {
            trnfBg3.GetComponent<ToggleGroup>().allowSwitchOff = false;
            trnfBg3.Find("ToggleSkillItem0").GetComponent<Toggle>().isOn = true;
        }
        else
        {
            trnfBg3.Find("ToggleSkillItem" + m_nSelIdx).GetComponent<Toggle>().isOn = true;
        }
        UpdateTurnSkills();
    }

    /// <summary>
    /// Returns the skill's current effect as a percentage string: (Factor + (Level - 1) *
    /// FactorPerLevel) * 100. For example, Factor 0.1, FactorPerLevel 0.02 and Level 3 give about
    /// 14. Skills 5, 10 and 15 read the factors from their AbnormalState instead; every other id
    /// uses the same HeroSkill formula.
    /// </summary>
    public string Description(AccountHeroSkill accountHeroSkill)
    {
        switch (accountHeroSkill.HeroSkillId)
        {
            case 2:
            case 4:
            case 6:
            case 9:
            case 11:
                float f1 = (accountHeroSkill.HeroSkill.Factor + (accountHeroSkill.Level - 1) * accountHeroSkill.HeroSkill.FactorPerLevel) * 100;
                return f1.ToString();
            case 8:
            case 14:
                float f2 = (accountHeroSkill.HeroSkill.Factor + (accountHeroSkill.Level - 1) * accountHeroSkill.HeroSkill.FactorPerLevel) * 100;
                return f2.ToString();
            case 5:
            case 10:
            case 15:
                float f3 = (accountHeroSkill.HeroSkill.AbnormalState.Factor + (accountHeroSkill.Level - 1) * accountHeroSkill.HeroSkill.AbnormalState.FactorPerLevel) * 100;
                return f3.ToString();
            default:
                float fDefault = (accountHeroSkill.HeroSkill.Factor + (accountHeroSkill.Level - 1) * accountHeroSkill.HeroSkill.FactorPerLevel) * 100;
                return fDefault.ToString();
        }
    }

    /// <summary>
    /// Returns the same value for one level higher, using Level in place of Level - 1, or "0" once
    /// the skill is at MaxHeroSkillLevel.
    /// </summary>
    public string NextDescription(AccountHeroSkill accountHeroSkill)
    {
        if (accountHeroSkill.Level == accountHeroSkill.MaxHeroSkillLevel)
        {
            return "0";
        }

        switch (accountHeroSkill.HeroSkillId)
        {
            case 2:
            case 4:
            case 6:
            case 9:
            case 11:
                float f1 = (accountHeroSkill.HeroSkill.Factor + (accountHeroSkill.Level) * accountHeroSkill.HeroSkill.FactorPerLevel) * 100;
                return f1.ToString();
            case 8:
            case 14:
                float f2 = (accountHeroSkill.HeroSkill.Factor + (accountHeroSkill.Level) * accountHeroSkill.HeroSkill.FactorPerLevel) * 100;
                return f2.ToString();
            case 5:
            case 10:
            case 15:
                float f3 = (accountHeroSkill.HeroSkill.AbnormalState.Factor + (accountHeroSkill.Level) * accountHeroSkill.HeroSkill.AbnormalState.FactorPerLevel) * 100;
                return f3.ToString();
            default:
                float fDefault = (accountHeroSkill.HeroSkill.Factor + (accountHeroSkill.Level) * accountHeroSkill.HeroSkill.FactorPerLevel) * 100;
                return fDefault.ToString();
        }
    }

    /// <summary>
    /// Fills one skill toggle, either as unlocked (level, name, current and next values, icon) or
    /// as locked (lock icon and required level), based on RequiredHeroLevel against the character's
    /// TotalLevel.
    /// </summary>
    private void DisplayAccountHeroSkillItem(Transform trnfItem, AccountHeroSkill accountHeroSkill)
    {
        if (accountHeroSkill.HeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnfItem.GetComponent<Toggle>().enabled = true;
            // Below Tradition 5, the displayed level cap is (Tradition + 1) * 10; for example,
            // Tradition 2 shows a cap of 30. From 5 on, it shows MaxHeroSkillLevel.
            if (Config.instance.SelectedPlayCharacter.Tradition < 5)
            {
                trnfItem.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_414"], accountHeroSkill.Level, (Config.instance.SelectedPlayCharacter.Tradition + 1) * 10);
            }
            else
            {
                trnfItem.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_414"], accountHeroSkill.Level, accountHeroSkill.MaxHeroSkillLevel);
            }
            trnfItem.Find("TextName").GetComponent<Text>().text = accountHeroSkill.HeroSkill.Name;
			switch (accountHeroSkill.HeroSkillId)
			{
			case 5:
				trnfItem.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_416"];
				break;
			case 10:
				trnfItem.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_417"];
				break;
			case 15:
				trnfItem.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_418"];
				break;
			default:
				trnfItem.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_415"];
				break;
			}
			
			trnfItem.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_419"], Description(accountHeroSkill));
            trnfItem.Find("TextNextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_419"], NextDescription(accountHeroSkill));
            Image imageIcon = trnfItem.Find("ImageBackground/Image").GetComponent<Image>();

			// The icon name is "sk_" plus the two-digit skill id; for example, skill 7 loads
			// "sk_07".
			imageIcon.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_skills", "sk_" + accountHeroSkill.HeroSkillId.ToString("00"));		

            imageIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(111, 111);
            trnfItem.Find("TextUnlockLevel").gameObject.SetActive(false);
            trnfItem.Find("ImageCheck").gameObject.SetActive(false);
            // The next-value text and its marker image are hidden at max level, where
            // NextDescription would only return "0".
            trnfItem.Find("Image").gameObject.SetActive(accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel);
            trnfItem.Find("TextNextValue").gameObject.SetActive(accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel);
        }
        else
        {
            trnfItem.GetComponent<Toggle>().enabled = false;
            trnfItem.Find("TextLevel").GetComponent<Text>().text = string.Empty;
            trnfItem.Find("TextName").GetComponent<Text>().text = string.Empty;
            trnfItem.Find("Text").GetComponent<Text>().text = string.Empty;
            trnfItem.Find("TextValue").GetComponent<Text>().text = string.Empty;
            trnfItem.Find("TextNextValue").GetComponent<Text>().text = string.Empty;
            Image imageIcon = trnfItem.Find("ImageBackground/Image").GetComponent<Image>();
            imageIcon.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_skills", "ico_lock_03");
            imageIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(51, 66);
            trnfItem.Find("TextUnlockLevel").gameObject.SetActive(true);
            trnfItem.Find("TextUnlockLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_197"], accountHeroSkill.HeroSkill.RequiredHeroLevel);
            trnfItem.Find("ImageCheck").gameObject.SetActive(false);
            trnfItem.Find("Image").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handles a skill toggle change, taking the index from the last character of the toggle name
    /// ("ToggleSkillItem3" gives 3), so it only works for indexes 0 to 9.
    /// </summary>
    public void OnValueChangedSelectSkill(Toggle toggle)
    {
        int nIdx = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
        if (toggle.isOn == true)
        {
            m_nSelIdx = nIdx;
            SelectedAccountHeroSkill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[nIdx];
            toggle.transform.Find("ImageCheck").gameObject.SetActive(true);
            DisplaySkillInfo();
        }
        else
        {
            toggle.transform.Find("ImageCheck").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the info panels for SelectedAccountHeroSkill: current and next description, required
    /// level, gold and magic powder cost, and mastery progress.
    /// </summary>
    private void DisplaySkillInfo()
    {
        Transform trnfInfo1Content = m_trnfBg.Find("Display3/ImageInfo1/Scroll View/Viewport/Content");
        trnfInfo1Content.Find("TextCurr").GetComponent<Text>().text = SelectedAccountHeroSkill.Description;
        Transform trnfInfo2 = m_trnfBg.Find("Display3/ImageInfo2");
        // A RequiredHeroLevel of 0 is handled as having no further level: the costs show 0, the
        // text shows the MaxHeroLevel requirement, and the level-up button is disabled.
        if (SelectedAccountHeroSkill.RequiredHeroLevel == 0)
        {
            trnfInfo1Content.Find("TextNext").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_236"];
            trnfInfo2.Find("TextReqLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_201"], Config.instance.GameConfig.MaxHeroLevel);            
            trnfInfo2.Find("TextReqRes/ImageGold/Text").GetComponent<Text>().text = "0";
            trnfInfo2.Find("TextReqRes/ImageMagic/Text").GetComponent<Text>().text = "0";
            m_trnfBg.Find("Display3/ButtonSkillLevelUp").GetComponent<Button>().interactable = false;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            // The next description is split on '=' and rebuilt with the same separators, and the
            // colour code is replaced only in the last segment. "a=b=c" becomes "a=b=" plus c with
            // its colour swapped.
            string[] des = SelectedAccountHeroSkill.NextDescription.Split('=');
            sb.Length = 0;

            for (int i = 0; i < des.Length; i++)
            {
                if (i < des.Length - 1)
                {
                    sb.Append(des[i]);
                    sb.Append("=");
                }
                else
                {
                    sb.Append(des[i].Replace("#526609", "#80f12e")); // 수치 컬러 변경
                }
            }
            trnfInfo1Content.Find("TextNext").GetComponent<Text>().text = sb.ToString();
            trnfInfo2.Find("TextReqLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_201"], SelectedAccountHeroSkill.RequiredHeroLevel);
            trnfInfo2.Find("TextReqRes/ImageGold/Text").GetComponent<Text>().text = SelectedAccountHeroSkill.RequiredGold.ToString("#,##0");
            trnfInfo2.Find("TextReqRes/ImageMagic/Text").GetComponent<Text>().text = SelectedAccountHeroSkill.RequiredMagicPowder.ToString("#,##0");
            m_trnfBg.Find("Display3/ButtonSkillLevelUp").GetComponent<Button>().interactable = true;
        }
        // The mastery ratio is SkillDegree / RequiredSkillDegree; for example, 30 of 60 fills the
        // slider to 0.5. A required degree of 0 leaves the ratio at 0 to avoid dividing by zero.
        float fRatio = 0;
        if (SelectedAccountHeroSkill.RequiredSkillDegree == 0)
        {
            trnfInfo2.Find("ImageMastery/TextMastery/Slider").GetComponent<Slider>().value = 0;
        }
        else
        {
            fRatio = (SelectedAccountHeroSkill.SkillDegree * 1f) / (SelectedAccountHeroSkill.RequiredSkillDegree * 1f);
            trnfInfo2.Find("ImageMastery/TextMastery/Slider").GetComponent<Slider>().value = fRatio;
        }

        // At full mastery, the costs are shown as 0, overwriting the amounts written above.
        // Otherwise each cost is redrawn, wrapped in a red colour tag when the character cannot
        // afford it.
        if (fRatio >= 1)
        {
            trnfInfo2.Find("TextReqRes/ImageGold/Text").GetComponent<Text>().text = "0";
            trnfInfo2.Find("TextReqRes/ImageMagic/Text").GetComponent<Text>().text = "0";
        }
        else
        {
            string strTextColor = "<color={0}>{1}</color>";
            string strRedColor = "#FF0000";
            if (Config.instance.SelectedPlayCharacter.TotalGold >= SelectedAccountHeroSkill.RequiredGold)
            {
                trnfInfo2.Find("TextReqRes/ImageGold/Text").GetComponent<Text>().text = SelectedAccountHeroSkill.RequiredGold.ToString("#,##0");
            }
            else
            {
                trnfInfo2.Find("TextReqRes/ImageGold/Text").GetComponent<Text>().text = string.Format(strTextColor, strRedColor, SelectedAccountHeroSkill.RequiredGold.ToString("#,##0"));
            }

            if (Config.instance.SelectedPlayCharacter.MagicPowder >= SelectedAccountHeroSkill.RequiredMagicPowder)
            {
                trnfInfo2.Find("TextReqRes/ImageMagic/Text").GetComponent<Text>().text = SelectedAccountHeroSkill.RequiredMagicPowder.ToString("#,##0");
            }
            else
            {
                trnfInfo2.Find("TextReqRes/ImageMagic/Text").GetComponent<Text>().text = string.Format(strTextColor, strRedColor, SelectedAccountHeroSkill.RequiredMagicPowder.ToString("#,##0"));
            }
        }
    }

    public void OnLevelUpSkill()
    {
        LevelUpSkill(SelectedAccountHeroSkill);
    }

    /// <summary>
    /// Runs after a skill level-up succeeds. It redraws the list while keeping the selection,
    /// refreshes the tab notice, and shows a toast with the gain.
    /// </summary>
    public void UpdateLevelUpSkill()
    {
        DisplaySkillList(false);
        UpdateSkillAlarm();

        skillValue = Description(SelectedAccountHeroSkill);
        nextSkillValue = NextDescription(SelectedAccountHeroSkill);
        // The gain is next value minus current value for the new level, formatted with up to two
        // decimals. For example, FactorPerLevel 0.02 gives "2".
        string skillPrecent = (float.Parse(nextSkillValue) - float.Parse(skillValue)).ToString("0.##");

        // Skills 5, 10 and 15 use a toast that names the character and a per-character skill label
        // chosen by CharacterId 1, 2 or 3. Any other CharacterId keeps the previous charName and
        // skillName values.
        if (SelectedAccountHeroSkill.HeroSkillId == 5 || SelectedAccountHeroSkill.HeroSkillId == 10 || SelectedAccountHeroSkill.HeroSkillId == 15)
        {
            switch (Config.instance.SelectedPlayCharacter.CharacterId)
            {
                case 1:
                    charName = Config.instance.Dic["A03_TXT_421"];
                    skillName = Config.instance.Dic["A03_TXT_416"];
                    break;
                case 2:
                    charName = Config.instance.Dic["A03_TXT_422"];
                    skillName = Config.instance.Dic["A03_TXT_417"];
                    break;
                case 3:
                    charName = Config.instance.Dic["A03_TXT_423"];
                    skillName = Config.instance.Dic["A03_TXT_418"];
                    break;
            }
            DisplayToast(string.Format(Config.instance.Dic["A02_TXT_153"], charName, skillName, skillPrecent) , ToastType.Skill, ToastPosition.BattlePower);
        }
        else
        {
            DisplayToast(string.Format(Config.instance.Dic["A02_TXT_152"], SelectedAccountHeroSkill.HeroSkill.Name, skillPrecent), ToastType.Skill, ToastPosition.BattlePower);
        }
    }

    /// <summary>
    /// Marks the skill tab when any unlocked skill below max level can be raised. That is the case
    /// when its mastery has reached RequiredSkillDegree, or when the character holds enough gold
    /// and magic powder.
    /// </summary>
    public void UpdateSkillAlarm()
    {
        bool bLearnable = false;
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.AccountHeroSkillList.Count; ++i)
        {
            AccountHeroSkill accountHeroSkill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i];
            if (accountHeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                if (accountHeroSkill.SkillDegree >= accountHeroSkill.RequiredSkillDegree)
                {
                    if (accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel)
                    {
                        bLearnable = true;
                        break;
                    }
                }
                else
                {
                    if (accountHeroSkill.RequiredGold <= Config.instance.SelectedPlayCharacter.TotalGold &&
                        accountHeroSkill.RequiredMagicPowder <= Config.instance.SelectedPlayCharacter.MagicPowder &&
                        accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel)
                    {
                        bLearnable = true;
                        break;
                    }
                }
            }
        }

        TurnSkillTab(bLearnable);
        UpdateTurnSkills();
    }

    /// <summary>
    /// Shows the mount tab notice when the mount can be enhanced or evolved with materials already
    /// in the inventory; the notice is cleared first, so every early return leaves it hidden.
    /// </summary>
    public void UpdateFlightToggle()
    {
        GameObject goToggleFlight = m_trnfBg.Find("Toggles/Toggle5/ContentsNoticeMark").gameObject;
        goToggleFlight.SetActive(false);

        MountTier stMyMountTier = Config.instance.SelectedPlayCharacter.MountTier;
        if(stMyMountTier == null)
        {
            return;
        }

        MountTier stMountTierNow = Config.instance.MountTierList.Find(tier => tier.Tier == Config.instance.SelectedPlayCharacter.MountTierId);
        MountTier stMountTierNext = Config.instance.MountTierList.Find(tier => tier.Tier == Config.instance.SelectedPlayCharacter.MountTierId + 1);

        MountTierLevel stMyMountTierLevel = stMyMountTier.MountTierLevelList.Find(level => level.Level == Config.instance.SelectedPlayCharacter.MountLevel);
        MountTierLevel stMountTierLevelNext = stMyMountTier.MountTierLevelList.Find(level => level.Level == Config.instance.SelectedPlayCharacter.MountLevel + 1);
        


        if(stMountTierNow != null && stMyMountTierLevel != null)
        {
            // If a next level exists in the current tier, the enchant materials are checked. Only
            // at the tier's last level, with a next tier defined, are the evolution materials
            // checked instead.
            if(stMountTierLevelNext != null)
            {
				if (Config.instance.SelectedPlayCharacter.GetInventoryItemCount (stMyMountTier.EnchantMaterialItemId) >= stMyMountTier.EnchantMaterialItemCount)
                {
                    goToggleFlight.SetActive(true);
                }
            }
            else if(stMountTierNext != null)
            {
				if (Config.instance.SelectedPlayCharacter.GetInventoryItemCount (stMyMountTier.EvolutionMaterialItemId) >= stMyMountTier.EvolutionMaterialItemCount)
                {
                    goToggleFlight.SetActive(true);
                }
            }
        }
    }
}

/*
 * Builds and refreshes the pet screen of the popup: equip slots, a paged inventory grid, a
 * disassembly tray, buff panels and the heart counter. InitPet looks up the panels, localizes
 * labels, wires buttons, starts coroutines that create slots one per frame, and picks an initial
 * equipped pet. The Update methods redraw slots from the character's inventory and equipped lists.
 * A disassemble mode flag is shared by the slot click handlers, the mode switch and UpdateHeart.
 * Inventory slots are grouped 20 to a page, so a slot number gives its page by division and its
 * position in the page by remainder.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public partial class PopupPetControl : MonoBehaviour
{
    /// <summary>
    /// Must run after m_trnfDisplay is assigned. Every button's listeners are cleared before new
    /// ones are added, so running this again replaces the handlers instead of stacking them.
    /// </summary>
    void InitPet()
    {
        Transform trnfFirstDisplay = m_trnfDisplay[0];
        m_trnfEquip = trnfFirstDisplay.Find("PetEquipe");
        m_trnfDisassemble = trnfFirstDisplay.Find("PetDisassemble");
        m_trnfInventory = trnfFirstDisplay.Find("PetInventory");
        m_trnfBuff = trnfFirstDisplay.Find("PetBuff");

        m_trnfInvenContent = m_trnfInventory.Find("Inventory/Viewport/Content");
        m_trnfDisassembleInven = m_trnfDisassemble.Find("Inventory");
        m_trnfPetSelectImage = m_trnfEquip.Find("PetSlots/Slot1/ImageSelect").GetComponent<RectTransform>();
        m_trnfMenuSelectImage = m_trnfEquip.Find("Menu/ButtonGacha/ImageSelect").GetComponent<RectTransform>();

        // Both lists come from the selected play character, and every slot lookup below searches
        // them.
        m_petInventoryList = Config.instance.SelectedPlayCharacter.PetInventorySlotList;
        m_equippedPetList = Config.instance.SelectedPlayCharacter.EquippedPetList;

		// Label text comes from the Config.instance.Dic localization table by key. The name, level
		// and cost fields stay blank until a pet is selected.
		m_trnfEquip.Find("TextName").GetComponent<Text>().text = string.Empty;
		m_trnfEquip.Find("TextName/ImageLevelBg/TextLevel").GetComponent<Text>().text = string.Empty;
		m_trnfEquip.Find("Menu/ButtonGacha/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_003"];
		m_trnfEquip.Find("Menu/ButtonBuff/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_004"];
		m_trnfEquip.Find("Menu/ButtonBag/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_005"];
		m_trnfEquip.Find("Menu/ButtonParticipate/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_006"];
		m_trnfEquip.Find("Menu/ButtonReturn/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_007"];
		m_trnfEquip.Find("Heart/TextCost").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_015"];
		m_trnfEquip.Find("Heart/ImageCostHeartBg/TextCost").GetComponent<Text>().text = string.Empty;
		m_trnfEquip.Find("Heart/TextHave").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_073"];
		m_trnfEquip.Find("Heart/ImageHaveHeartBg/TextHave").GetComponent<Text>().text = string.Empty;
		m_trnfEquip.Find("ButtonLevelUp/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_008"];
		m_trnfDisassemble.Find("ImagePhaseBg/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_016"];
		m_trnfDisassemble.Find("ImagePhaseBg/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_017"];
		m_trnfDisassemble.Find("ImagePhaseBg/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_018"];
		m_trnfDisassemble.Find("ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_011"];
		m_trnfDisassemble.Find("ButtonDiaDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_029"];
		m_trnfDisassemble.Find("ButtonDiaDisassemble/TextDia").GetComponent<Text>().text = "0";
		m_trnfInventory.Find("ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_009"];
		m_trnfInventory.Find("ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_010"];
		m_trnfBuff.Find("ImageBaseBg/ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_002"];
		m_trnfBuff.Find("ImageBaseBg/ButtonShowBuff/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_026"];
		m_trnfBuff.Find("ImageRarityBg/ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_003"];

        Transform ButtonGacha = m_trnfEquip.Find("Menu/ButtonGacha");
        ButtonGacha.GetComponent<Button>().onClick.RemoveAllListeners();
        ButtonGacha.GetComponent<Button>().onClick.AddListener(() =>
            {
                // The gacha opens only when MainQuestId is strictly greater than the required
                // quest of the activation entry whose title matches the localized menu name. For
                // example, with a required id of 10, a MainQuestId of 10 shows the toast and 11
                // opens the gacha.
                if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.MenuActivationList.Find(match => match.Title == Config.instance.Dic["TITLEOPEN_NAME_0035"]).RequiredMainQuestId)
                    OpenGachaPopupEvent();
                else
                    ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
            }
        );
        InsertSoundEvent(ButtonGacha, TEAM_SOUND.BUTTON);

        Transform ButtonBuff = m_trnfEquip.Find("Menu/ButtonBuff");
        ButtonBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        ButtonBuff.GetComponent<Button>().onClick.AddListener(() =>
            {
                OpenPetBuffDisplay();
                // Moves the shared menu highlight under the tapped button at a fixed (10, 10)
                // offset. The Bag handler does the same.
                m_trnfMenuSelectImage.SetParent(m_trnfEquip.Find("Menu/ButtonBuff"));
				m_trnfMenuSelectImage.anchoredPosition3D = new Vector3(10, 10, 0);
            }
        );
        InsertSoundEvent(ButtonBuff, TEAM_SOUND.BUTTON);

        Transform ButtonBag = m_trnfEquip.Find("Menu/ButtonBag");
        ButtonBag.GetComponent<Button>().onClick.RemoveAllListeners();
        ButtonBag.GetComponent<Button>().onClick.AddListener(() =>
            {
                OpenPetInventoryDisplay();
                m_trnfMenuSelectImage.SetParent(m_trnfEquip.Find("Menu/ButtonBag"));
				m_trnfMenuSelectImage.anchoredPosition3D = new Vector3(10, 10, 0);
            }
        );
        InsertSoundEvent(ButtonBag, TEAM_SOUND.BUTTON);

		m_trnfEquip.Find("Menu/ButtonParticipate").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEquip.Find("Menu/ButtonParticipate").GetComponent<Button>().onClick.AddListener(SendParticipatePet);

		m_trnfEquip.Find("Menu/ButtonReturn").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEquip.Find("Menu/ButtonReturn").GetComponent<Button>().onClick.AddListener(SendUnParticipatePet);

        m_trnfEquip.Find("ButtonLevelUp").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEquip.Find("ButtonLevelUp").GetComponent<Button>().onClick.AddListener(SendLevelUpPet);

        m_trnfDisassemble.Find("ButtonDisassemble").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfDisassemble.Find("ButtonDisassemble").GetComponent<Button>().onClick.AddListener(SendDisassemblePet);

		m_trnfDisassemble.Find("ButtonDiaDisassemble").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfDisassemble.Find("ButtonDiaDisassemble").GetComponent<Button>().onClick.AddListener(OpenPopDiaDisassemble);

		m_trnfInventory.Find("ImageHeartBg/ButtonPlus").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfInventory.Find("ImageHeartBg/ButtonPlus").GetComponent<Button>().onClick.AddListener(OpenHeartGetWayPopup);

		m_trnfInventory.Find("ButtonDisassemble").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfInventory.Find("ButtonDisassemble").GetComponent<Button>().onClick.AddListener(SwitchPetDisassembleDisplay);

		m_trnfInventory.Find("ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfInventory.Find("ButtonArrange").GetComponent<Button>().onClick.AddListener(SendArrangePetInventory);

		m_trnfBuff.Find("ImageBaseBg/ButtonShowBuff").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.Find("ImageBaseBg/ButtonShowBuff").GetComponent<Button>().onClick.AddListener(OpenPetBuffPopup);

        InsertSoundEvent(m_trnfEquip.Find("Menu/ButtonParticipate"), TEAM_SOUND.BUTTON);
        InsertSoundEvent(m_trnfEquip.Find("Menu/ButtonReturn"), TEAM_SOUND.BUTTON);
        InsertSoundEvent(m_trnfEquip.Find("ButtonLevelUp"), TEAM_SOUND.BUTTON);
        InsertSoundEvent(m_trnfDisassemble.Find("ButtonDisassemble"), TEAM_SOUND.BUTTON);
        InsertSoundEvent(m_trnfInventory.Find("ImageHeartBg/ButtonPlus"), TEAM_SOUND.BUTTON);
        InsertSoundEvent(m_trnfInventory.Find("ButtonDisassemble"), TEAM_SOUND.BUTTON);
        InsertSoundEvent(m_trnfInventory.Find("ButtonArrange"), TEAM_SOUND.BUTTON);
        InsertSoundEvent(m_trnfBuff.Find("ImageBaseBg/ButtonShowBuff"), TEAM_SOUND.BUTTON);

        // Each of the three phase toggles queues or returns pets for phases 1 to 3.
        for (int nLoop = 0; nLoop < 3; nLoop++)
        {
            // Copied into a local variable on each pass, because a lambda that captured nLoop
            // would share one variable and read 3 when the toggle fires.
            int nIndex = nLoop + 1;
			Toggle Phase = m_trnfDisassemble.Find("ImagePhaseBg").GetChild(nLoop).GetComponent<Toggle>();
			Phase.onValueChanged.RemoveAllListeners();
			Phase.onValueChanged.AddListener((bool b) =>
				{
					if (b)
						InsertPetDisassembleToPhase(nIndex);
					else
						ReturnPetDisassembleToPhase(nIndex);
				}
			);
            InsertSoundEvent(Phase.transform, TEAM_SOUND.TOGGLE);
        }

        m_scrollSnap = m_trnfInventory.Find("Inventory").GetComponent<ScrollSnap>();
        // Subscribes to page changes of the paged inventory view.
        m_scrollSnap.onPageChange += OnSettingScrollSnap;
        // Both coroutines add one slot per frame, so the slots are not all present right after
        // InitPet returns.
        StartCoroutine(CreatePetInventory());
        StartCoroutine(CreatePetDisassembleInventory());

        // InitModel runs before any SelectEquippedPet call below, and that method calls
        // DisplayModel.
        UpdateEquippedPetSlots();
        InitModel();

        // Selection priority: first the participating pet, then the lowest-numbered occupied equip
        // slot. With no equipped pets, both buff stat lists are emptied and the participate button
        // is hidden.
        if (m_participatedPet != null)
            SelectEquippedPet(m_participatedPet.SlotId);
        else if (m_equippedPetList.Count > 0)
        {
            for (int i = 1; i <= Config.instance.GameConfig.PetEquipSlotCount; i++)
            {
                if (m_equippedPetList.Find(ep => ep.SlotId == i) != null)
                {
                    SelectEquippedPet(i);
                    break;
                }
            }
        }
        else
        {
            Transform ContingentOfBuff = m_trnfBuff.Find("ImageBaseBg/ScrollView/Viewport/StatGroup");
            for (int i = 0; i < ContingentOfBuff.childCount; i++)
            {
                ContingentOfBuff.GetChild(i).gameObject.SetActive(false);
            }
            ContingentOfBuff = m_trnfBuff.Find("ImageRarityBg/ScrollView/Viewport/StatGroup");
            for (int i = 0; i < ContingentOfBuff.childCount; i++)
            {
                ContingentOfBuff.GetChild(i).gameObject.SetActive(false);
            }

            m_trnfEquip.Find("Menu/ButtonParticipate").gameObject.SetActive(false);
        }

        UpdateHeart();

        // Invoking the Buff button's handler makes the buff panel and its menu highlight the
        // starting state.
        m_trnfEquip.Find("Menu/ButtonBuff").GetComponent<Button>().onClick.Invoke();
    }

    IEnumerator CreatePetInventory()
    {
        // Inventory slot numbers are 0-based. Slot 45 goes under page child 45 / 20 = 2.
        for (int nLoop = 0; nLoop < Config.instance.GameConfig.PetInventorySlotCount; nLoop++)
        {
            GameObject objSlot = CreateObject(m_trnfInvenContent.GetChild(nLoop / 20), "PetInvenSlot");
            // UpdateInventoryPetSlot finds slots by this name later, so it must stay the slot
            // number.
            objSlot.name = nLoop.ToString();

            if (m_petInventoryList.Find(slot => slot.SlotNo == nLoop) != null)
            {
                HeroPet heroPet = m_petInventoryList.Find(slot => slot.SlotNo == nLoop).HeroPet;

                AssembleInventoryPetSlot(objSlot.transform, heroPet);
                objSlot.GetComponent<Button>().onClick.AddListener(
                   () =>
                   {
                       // The index is resolved when the slot is clicked, not taken from nLoop. The
                       // loop variable is shared by every iteration and would equal the slot count
                       // by the time of the click.
                       int nId = SearchInventoryIndex();
                       SelectInventoryPet(nId);
                   }
                );
            }                                                       
            else
            {
                AssembleInventoryPetSlot(objSlot.transform);
            }

            yield return null;
        }
        // Set only after every inventory slot exists.
        m_bFinishCreatingPetSlot = true;
    }

    IEnumerator CreatePetDisassembleInventory()
    {
        // The disassembly tray always holds 20 slots, created empty.
        for (int nLoop = 0; nLoop < 20; nLoop++)
        {
            GameObject objSlot = CreateObject(m_trnfDisassembleInven, "PetSlot");
            objSlot.name = nLoop.ToString();
            AssembleDisassemblePetSlot(objSlot.transform);
            yield return null;
        }
    }

    /// <summary>
    /// Redraws every inventory slot. A slot number with no entry in m_petInventoryList is drawn
    /// empty.
    /// </summary>
    void UpdateInventoryPetSlots()
    {
        for (int nLoop = 0; nLoop < Config.instance.GameConfig.PetInventorySlotCount; nLoop++)
        {
            HeroPet heroPet = null;
            if (m_petInventoryList.Find(slot => slot.SlotNo == nLoop) != null)
                heroPet = m_petInventoryList.Find(slot => slot.SlotNo == nLoop).HeroPet;

            UpdateInventoryPetSlot(nLoop, heroPet);
        }
    }

    /// <summary>
    /// Equip slots are numbered from 1 up to GameConfig.PetEquipSlotCount.
    /// </summary>
    void UpdateEquippedPetSlots()
    {
        for (int nLoop = 1; nLoop <= Config.instance.GameConfig.PetEquipSlotCount; nLoop++)
        {
            HeroPet heroPet = null;
            if (m_equippedPetList.Find(ep => ep.SlotId == nLoop) != null)
                heroPet = m_equippedPetList.Find(ep => ep.SlotId == nLoop).HeroPet;

            UpdateEquippedPetSlot(nLoop, heroPet);
        }
    }

    /// <summary>
    /// Resets one tray slot for each queued pet, starting at child 0, then empties the queue.
    /// </summary>
    void ClearDisassemblePetSlots()
    {
        for (int nLoop = 0; nLoop < m_nDisassemblePetList.Count; nLoop++)
            AssembleDisassemblePetSlot(m_trnfDisassembleInven.GetChild(nLoop).transform);
        m_nDisassemblePetList.Clear();
    }

    void UpdateInventoryPetSlot(int nSlotId, HeroPet heroPet = null)
    {
        // Finds the page with nSlotId / 20, then the slot by its name. The slot must already
        // exist.
        Transform trnfInvenSlot = m_trnfInvenContent.GetChild(nSlotId / 20).Find(nSlotId.ToString());
        // Old listeners are removed so an emptied slot no longer responds to clicks.
        trnfInvenSlot.GetComponent<Button>().onClick.RemoveAllListeners();

        if (heroPet == null)
            AssembleInventoryPetSlot(trnfInvenSlot);
        else
        {
            AssembleInventoryPetSlot(trnfInvenSlot, heroPet);
            trnfInvenSlot.GetComponent<Button>().onClick.AddListener(
                () => SelectInventoryPet(nSlotId)
            );
        }
    }

    /// <summary>
    /// Empty slots get a click handler only if they are beyond the character's unlocked count.
    /// Occupied slots get select and delete handlers.
    /// </summary>
    void UpdateEquippedPetSlot(int nSlotId, HeroPet heroPet = null)
    {
        Transform trnfSlot = m_trnfEquip.Find("PetSlots/Slot" + nSlotId);
        trnfSlot.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSlot.Find("ButtonDelete").GetComponent<Button>().onClick.RemoveAllListeners();

        if (heroPet == null)
        {
			AssembleEquippedPetSlot(trnfSlot, nSlotId);

            // Only the first locked slot opens the extension popup. With 2 slots unlocked, tapping
            // slot 3 opens it, while slot 4 shows a toast formatted with 3.
            if (Config.instance.SelectedPlayCharacter.PetEquipSlotCount < nSlotId)
            {
                trnfSlot.GetComponent<Button>().onClick.AddListener
                (
                   () =>
                    {
                        if (Config.instance.SelectedPlayCharacter.PetEquipSlotCount + 1 == nSlotId)
                        {
                            OnCreateExtendPopup(nSlotId);
                            InsertSoundEvent(trnfSlot, TEAM_SOUND.BUTTON);
                        }
                        else
                            ToastingEvent(string.Format(Config.instance.Dic["A31_TXT_074"], ((nSlotId - 1).ToString())), 0, ToastPosition.Center);
                    }
                );
            }
        }
        else
        {
            AssembleEquippedPetSlot(trnfSlot, nSlotId, heroPet);

            // Only the slot holding the participating pet shows the participate marker. With no
            // participating pet, every marker is hidden.
            if (m_participatedPet != null)
            {
                if (nSlotId == m_participatedPet.SlotId)
                    trnfSlot.Find("ImageParticipate").gameObject.SetActive(true);
                else
                    trnfSlot.Find("ImageParticipate").gameObject.SetActive(false);
            }
            else
                trnfSlot.Find("ImageParticipate").gameObject.SetActive(false);

			// Tapping an occupied slot selects it and also opens its info popup.
			trnfSlot.GetComponent<Button>().onClick.AddListener(
                () => SelectEquippedPet(nSlotId, true)
            );
            InsertSoundEvent(trnfSlot, TEAM_SOUND.BUTTON);

            trnfSlot.Find("ButtonDelete").GetComponent<Button>().onClick.AddListener(
                () => SendUnEquipPet(nSlotId)
            );
            InsertSoundEvent(trnfSlot.Find("ButtonDelete"), TEAM_SOUND.BUTTON);
        }
    }

    void UpdateHeart()
    {
		// Formats with thousands separators, for example 1234567 as "1,234,567" and 0 as "0".
		string Heart = Config.instance.SelectedPlayCharacter.Heart.ToString("#,###,##0");
		// In disassemble mode, the pending disassemble points are appended in red. Outside the
		// mode, the point tally is reset to 0, so leaving the mode discards it.
		if (m_bDisassembleMode)
			m_trnfInventory.Find("ImageHeartBg/Text").GetComponent<Text>().text = Heart + CoverColorToString(TEAM_COLOR.RED, string.Format(Config.instance.Dic["A31_TXT_061"], m_nDisassemblePoint.ToString("#,###,##0")));
        else
        {
			m_trnfInventory.Find("ImageHeartBg/Text").GetComponent<Text>().text = Heart;
            m_nDisassemblePoint = 0;
        }
		m_trnfEquip.Find("Heart/ImageHaveHeartBg/TextHave").GetComponent<Text>().text = Heart;
    }

    /// <summary>
    /// The inventory and buff panels share one area, so showing one hides the other.
    /// </summary>
    void OpenPetInventoryDisplay()
    {
        m_trnfBuff.gameObject.SetActive(false);
        m_trnfInventory.gameObject.SetActive(true);
    }

    void OpenPetBuffDisplay()
    {
        m_trnfInventory.gameObject.SetActive(false);
        m_trnfBuff.gameObject.SetActive(true);
    }

    void SwitchPetDisassembleDisplay()
    {
        // Each call flips the mode. Entering it hides the equip panel and calls SleepModelCamera;
        // leaving it restores both.
        m_bDisassembleMode = !m_bDisassembleMode;

        if (m_bDisassembleMode)
        {
            SleepModelCamera();
            m_trnfInventory.Find("ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_012"];
            m_trnfEquip.gameObject.SetActive(false);
        }
        else
        {
            RevivalModelCamera();
            // On exit, the unowned dia and heart counters are zeroed and the dia disassembly
            // display is reset before the queue is cleared.
            DisassembleUnOwnDia = 0;
            DisassembleUnOwnHeart = 0;
			DiaDisassembleSet(null, false);
            m_trnfInventory.Find("ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_009"];
            m_trnfEquip.gameObject.SetActive(true);
            // Each queued inventory slot number is mapped back to its page (value / 20) and
            // position (value % 20) to remove its dim overlay. For example, 45 maps to page 2,
            // child 5.
            for (int i = 0; i < m_nDisassemblePetList.Count; i++)
            {
                AssembleDisassemblePetSlot(m_trnfDisassembleInven.GetChild(i));
                m_trnfInvenContent.GetChild(m_nDisassemblePetList[i] / 20).GetChild(m_nDisassemblePetList[i] % 20).Find("ImageDim").gameObject.SetActive(false);
            }
            m_nDisassemblePetList.Clear();
        }
        // UpdateHeart runs after the mode change so the heart text matches the new mode.
        m_trnfDisassemble.gameObject.SetActive(m_bDisassembleMode);
        UpdateHeart();
    }

    void SelectInventoryPet(int nSlotId)
    {
        Debug.Log("Pet Inventory Slot No : " + nSlotId);

        // In disassemble mode, tapping an inventory pet queues it for disassembly instead of
        // opening its info popup.
        if (m_bDisassembleMode)
            InsertPetDisassemble(nSlotId);
        else
        {
            m_selectedInventoryPet = m_petInventoryList.Find(pi => pi.SlotNo == nSlotId);
            OpenPetInfoPopup(m_selectedInventoryPet.HeroPet, false, 9);
        }

        PlaySound("BTN");
    }

    void SelectEquippedPet(int nSlotId, bool bShowInfo = false)
    {
        // Callers pass only slots that hold an equipped pet. InitPet checks this first, and
        // UpdateEquippedPetSlot adds this handler only to occupied slots.
        m_selectedEquippedPet = m_equippedPetList.Find(pet => pet.SlotId == nSlotId);

		// Moves the selection marker under the chosen slot and resets its position to the slot's
		// anchor.
		m_trnfPetSelectImage.transform.SetParent(m_trnfEquip.Find("PetSlots/Slot" + nSlotId));
		m_trnfPetSelectImage.anchoredPosition3D = Vector3.zero;
        m_trnfPetSelectImage.gameObject.SetActive(true);

		m_trnfEquip.Find("TextName").GetComponent<Text>().text = m_selectedEquippedPet.HeroPet.Pet.Name;
		m_trnfEquip.Find("TextName/ImageLevelBg/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], m_selectedEquippedPet.HeroPet.Level);
		// The cost shown is the heart cost of the pet's current level entry.
		m_trnfEquip.Find("Heart/ImageCostHeartBg/TextCost").GetComponent<Text>().text = m_selectedEquippedPet.HeroPet.PetLevel.RequiredHeart.ToString();

        DisplayModel(m_selectedEquippedPet.HeroPet.PetId);
        SetPetBuffDisplay();

        // Return is shown only when the selected pet is the participating one. Otherwise
        // Participate is shown.
        if (m_participatedPet != null)
        {
            if (m_participatedPet == m_selectedEquippedPet)
            {
                m_trnfEquip.Find("Menu/ButtonParticipate").gameObject.SetActive(false);
                m_trnfEquip.Find("Menu/ButtonReturn").gameObject.SetActive(true);
            }
            else
            {
                m_trnfEquip.Find("Menu/ButtonParticipate").gameObject.SetActive(true);
                m_trnfEquip.Find("Menu/ButtonReturn").gameObject.SetActive(false);
            }
        }
        else
        {
            m_trnfEquip.Find("Menu/ButtonParticipate").gameObject.SetActive(true);
            m_trnfEquip.Find("Menu/ButtonReturn").gameObject.SetActive(false);
        }

        if (bShowInfo)
            OpenPetInfoPopup(m_selectedEquippedPet.HeroPet, true, nSlotId);
    }

    /// <summary>
    /// Refreshes the level text and cost after a level-up. The cost is looked up in
    /// Config.instance.PetList by pet id and the pet's new level, then formatted with thousands
    /// separators.
    /// </summary>
    void UpdatePetLevel()
    {
        PlaySound("SUCCESS");
		m_trnfEquip.Find("TextName/ImageLevelBg/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], m_selectedEquippedPet.HeroPet.Level.ToString());
		m_trnfEquip.Find("Heart/ImageCostHeartBg/TextCost").GetComponent<Text>().text = Config.instance.PetList.Find(pet => pet.PetId == m_selectedEquippedPet.HeroPet.PetId).PetLevelList.Find(level => level.Level == m_selectedEquippedPet.HeroPet.Level).RequiredHeart.ToString("#,###,##0");
	}
}

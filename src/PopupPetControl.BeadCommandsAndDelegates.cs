/*
 * Handles the pet and bead actions of this popup in two halves. Each private Send method checks
 * local limits (max level, resources, free inventory or socket room, busy state). It then either
 * shows a toast or a shortage popup, or raises one of the delegate events below with the request.
 * Each public Update method is called later with the result and applies it to the character's
 * lists on Config.instance before redrawing the affected UI. The selection fields read by a Send
 * method must still hold the same item when the matching Update method runs, because the Update
 * methods read them without null checks.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using LitJson;

public partial class PopupPetControl : MonoBehaviour
{
    /// <summary>
    /// Callback signatures the popup invokes to pass requests outward; toasts default to type 0 and
    /// the center position.
    /// </summary>
    public delegate void ToastingDelegate(string Msg, int type = 0, ToastPosition position = ToastPosition.Center);
    public delegate void OpenGachaPopupDelegate();
    public delegate void OpenGetWayPopupDelegate(ShortageItem shortage, Transform trnfClose);
    public delegate void EquipPetDelegate(string sAccountHeroPetId);
    public delegate void UnEquipPetDelegate(int nEquippedPetSlotId);
    public delegate void ParticipatePetDelegate(int nEquippedPetSlotId);
    public delegate void UnParticipatePet();
    public delegate void PlaySoundDelegate(string sSnd);
    public delegate void DiaDisassemblePetDelegate(List<int> disassemblePetList);
    public delegate void ArrangePetInventoryDelegate();
    public delegate void DisassemblePetDelegate(List<int> disassemblePetList);
    public delegate void LevelUpPetDelegate(string accountHeroPetId);
    public delegate void PetSlotExtendDelegate(int nSlotId);
    public delegate void BeadMakeOneDelegate();
    public delegate void BeadMakeDozenDelegate();
    public delegate void BeadEquipDelegate(int nSlotMo);
    public delegate void BeadUnEquipDelegate(int nSocketId);
    public delegate void BeadArrangeInventoryDelegate();
    public delegate void BeadEnchantDelegate(string accountHeroBeadId, List<int> materialList);
    public delegate void BeadSocketExtendDelegate(int nSocketId, int nTraditionId);
    public delegate void BeadMakeStepChangeDelegate();

    /// <summary>
    /// Resets the disassemble points and costs, clears the dia-disassemble selection and refreshes
    /// hearts. It then drops from m_petInventoryList each pet whose SlotNo appears in
    /// m_nDisassemblePetList.
    /// </summary>
    public void UpdateDisassemblePet()
    {
        m_nDisassemblePoint = 0;
        DisassembleUnOwnDia = 0;
        DisassembleUnOwnHeart = 0;
        DiaDisassembleSet(null, false);
        UpdateHeart();
        for (int i = 0; i < m_nDisassemblePetList.Count; i++)
        {
            // Matching is by SlotNo, so each entry of the disassemble list removes the first
            // inventory pet with that slot number.
            m_petInventoryList.Remove(m_petInventoryList.Find(pi => pi.SlotNo.Equals(m_nDisassemblePetList[i])));
        }
        // Runs after the removals so the redrawn inventory no longer shows the disassembled pets.
        UpdateInventoryPetSlots();
        ClearDisassemblePetSlots();
        ClearDisassembleToggle();
        // Short-circuit evaluation means the PopupPetInfo child is only looked up once
        // m_bCreatePetInfo says it was created.
        if (m_bCreatePetInfo && transform.Find("PopupPetInfo").gameObject.activeSelf)
        {
            ClosePetInfoPopup();
        }
    }

    /// <summary>
    /// Same clean-up as UpdateDisassemblePet, except that hearts are refreshed before the costs are
    /// reset.
    /// </summary>
    public void UpdateDiaDisassemblePet()
    {
        m_nDisassemblePoint = 0;
        UpdateHeart();
        DisassembleUnOwnDia = 0;
        DisassembleUnOwnHeart = 0;
        DiaDisassembleSet(null, false);
        for (int i = 0; i < m_nDisassemblePetList.Count; i++)
        {
            m_petInventoryList.Remove(m_petInventoryList.Find(pi => pi.SlotNo.Equals(m_nDisassemblePetList[i])));
        }
        UpdateInventoryPetSlots();
        ClearDisassemblePetSlots();
        ClearDisassembleToggle();
        if (m_bCreatePetInfo && transform.Find("PopupPetInfo").gameObject.activeSelf)
        {
            ClosePetInfoPopup();
        }
    }
    
    /// <summary>
    /// Checks run in order: no selected pet does nothing, a pet at max level shows a toast, too few
    /// hearts opens the heart shortage popup, and only otherwise is the level-up requested by
    /// AccountHeroPetId.
    /// </summary>
    private void SendLevelUpPet()
    {
        if (m_selectedEquippedPet == null)
            return;
        // Max level is the length of PetLevelList; with 30 entries, a pet at level 30 is rejected
        // here.
        if (m_selectedEquippedPet.HeroPet.Level == m_selectedEquippedPet.HeroPet.Pet.PetLevelList.Count)
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_054"], 0, ToastPosition.Center);
            return;
        }
        if (m_selectedEquippedPet.HeroPet.PetLevel.RequiredHeart > Config.instance.SelectedPlayCharacter.Heart)
        {
            OpenGetWayPopupEvent.Invoke(ShortageItem.Heart, this.transform);
            return;
        }
        LevelUpPetEvent.Invoke(m_selectedEquippedPet.HeroPet.AccountHeroPetId);
    }

    /// <summary>
    /// Applies the level returned for the request sent by SendLevelUpPet, so m_selectedEquippedPet
    /// must still be the same pet.
    /// </summary>
    public void UpdateLevelUpPet(int nLevel)
    {
        UpdateHeart();
        // The level is set before UpdatePetLevel and the slot redraw so both read the new value.
        m_selectedEquippedPet.HeroPet.SetLevel(nLevel);
        UpdatePetLevel();
        UpdateEquippedPetSlot(m_selectedEquippedPet.SlotId, m_selectedEquippedPet.HeroPet);
        LevelUpEffect();
        SetPetBuffDisplay();
    }

    /// <summary>
    /// Builds the equip-slot extend dialog from the gui_pet bundle. It hides the last selected
    /// model while the dialog is open; OnCloseExtendPopup shows it again.
    /// </summary>
    private void OnCreateExtendPopup(int clickedSlotNum)
    {
        if (m_trnfLastSelectedModel != null)
            m_trnfLastSelectedModel.gameObject.SetActive(false);
        m_trnfExtSlot = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_pet", "PopupExtendSlot")).transform;
        RectTransform rtrnfExtSlot = m_trnfExtSlot.transform.GetComponent<RectTransform>();
        rtrnfExtSlot.name = "PopupExtendSlot";
        // SetParent keeps the world transform by default, so the position, stretch offsets, scale
        // and rotation are reset afterwards to make the dialog fill this popup.
        rtrnfExtSlot.SetParent(transform);
        rtrnfExtSlot.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfExtSlot.offsetMax = new Vector2(0, 0);
        rtrnfExtSlot.offsetMin = new Vector2(0, 0);
        rtrnfExtSlot.localScale = new Vector3(1, 1, 1);
        rtrnfExtSlot.localEulerAngles = new Vector3(0, 0, 0);

        m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextExtSlot").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_075"];
        m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextDia").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_076"];
        m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextTradition").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_077"];
        m_trnfExtSlot.Find("PopupBackground/ButtonExtend/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_027"];
        m_trnfExtSlot.Find("PopupBackground/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_028"];
        m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextExtSlot/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_078"], 1);
        // Takes the first tradition whose PetEquipSlotCount equals the clicked slot number;
        // TraditionList must hold such an entry.
        int nRequiredTradition = Config.instance.TraditionList.Find(a => a.PetEquipSlotCount.Equals(clickedSlotNum)).TraditionId;
        // When the character's tradition is below the required one, the dialog shows the diamond
        // price from the slot's extend recipe and the required tradition. Otherwise it shows a
        // price of 0 and the A31_TXT_080 text.
        if (nRequiredTradition > Config.instance.SelectedPlayCharacter.Tradition)
        {
            m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextDia/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_079"], Config.instance.PetEquippedSlotExtendRecipeList.Find(a => a.SlotId.Equals(clickedSlotNum)).UnOwnDia);
            m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextTradition/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_081"], nRequiredTradition);
        }
        else
        {
            m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextDia/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_079"], 0);
            m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextTradition/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_080"];
        }
        Button btnExtend = m_trnfExtSlot.Find("PopupBackground/ButtonExtend").GetComponent<Button>();
        // Clears runtime listeners so a click runs only the handler added next.
        btnExtend.onClick.RemoveAllListeners();
        btnExtend.onClick.AddListener(() =>
        {
            // Sends the slot number outward and closes at once; the outcome comes back through
            // UpdatePetSlotExtend.
            PetSlotExtendEvent.Invoke(clickedSlotNum);
            OnCloseExtendPopup();
        });
        Button btnCancel = m_trnfExtSlot.Find("PopupBackground/ButtonCancel").GetComponent<Button>();
        btnCancel.onClick.RemoveAllListeners();
        btnCancel.onClick.AddListener(() =>
        {
            OnCloseExtendPopup();
        });
        Button btnCls = m_trnfExtSlot.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnCls.onClick.RemoveAllListeners();
        btnCls.onClick.AddListener(() =>
        {
            OnCloseExtendPopup();
        });
    }


    /// <summary>
    /// Destroys the dialog and shows the hidden model again. Nothing happens if no dialog was
    /// created.
    /// </summary>
    private void OnCloseExtendPopup()
    {
        if (m_trnfExtSlot != null)
        {
            Destroy(m_trnfExtSlot.gameObject);
            if (m_trnfLastSelectedModel != null)
                m_trnfLastSelectedModel.gameObject.SetActive(true);
        }
    }

    public void UpdatePetSlotExtend()
    {
        // Redraws the slot numbered by the updated PetEquipSlotCount, passing no pet so it appears
        // empty.
        UpdateEquippedPetSlot(Config.instance.SelectedPlayCharacter.PetEquipSlotCount, null);
    }
    #region Bead

    /// <summary>
    /// Ignored while a fabrication is running. The request is sent only if the powder covers the
    /// single-make cost of the current step and the inventory is not full.
    /// </summary>
    private void SendBeadMakeOne()
    {
        if (m_bIsFabricating)
            return;
        // The cost comes from the BeadMakeStepList entry whose StepId matches the character's
        // current BeadMakeStepId.
        if (Config.instance.SelectedPlayCharacter.BeadPowder < Config.instance.BeadMakeStepList.Find(bm => bm.StepId.Equals(Config.instance.SelectedPlayCharacter.BeadMakeStepId)).Make1xBeadPowder)
        {
            OpenGetWayPopupEvent.Invoke(ShortageItem.BeadPowder, this.transform);
            return;
        }
        if (Config.instance.SelectedPlayCharacter.BeadInventoryList.Count >= Config.instance.GameConfig.BeadInventorySlotCount)
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_055"], 0, ToastPosition.Center);
            return;
        }
        BeadMakeOneEvent.Invoke();
    }

    /// <summary>
    /// Wraps the one new slot in a list so it shares the slot-activation coroutine with the dozen
    /// path.
    /// </summary>
    public void UpdateBeadMakeOne(int nSlotNo)
    {
        List<int> changeSlotNo = new List<int>();
        changeSlotNo.Clear();
        changeSlotNo.Add(nSlotNo);
        // The coroutine runs over later frames, while the powder and step displays below update
        // immediately.
        StartCoroutine(IActivateBeadFabricatingSlot(changeSlotNo));
        UpdateBeadPowder();
        UpdateBeadMakeStep();
    }

    private void SendBeadMakeDozen()
    {
        if (m_bIsFabricating)
            return;
        // Same checks as the single make, but against the Make10xBeadPowder cost.
        if (Config.instance.SelectedPlayCharacter.BeadPowder < Config.instance.BeadMakeStepList.Find(bm => bm.StepId.Equals(Config.instance.SelectedPlayCharacter.BeadMakeStepId)).Make10xBeadPowder)
        {
            OpenGetWayPopupEvent.Invoke(ShortageItem.BeadPowder, this.transform);
            return;
        }
        // Requires room for ten beads: with 100 slots, 91 beads are rejected (91 > 90), and 90 is
        // accepted, leaving exactly ten free.
        if (Config.instance.SelectedPlayCharacter.BeadInventoryList.Count > Config.instance.GameConfig.BeadInventorySlotCount - 10)
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_055"], 0, ToastPosition.Center);
            return;
        }
        BeadMakeDozenEvent.Invoke();
    }

    public void UpdateBeadMakeDozen(List<int> changedBeadInventorySlotNo)
    {
        StartCoroutine(IActivateBeadFabricatingSlot(changedBeadInventorySlotNo));
        UpdateBeadPowder();
        UpdateBeadMakeStep();
    }


    private void SendBeadEquip()
    {
        // Rejects equipping when every opened socket already holds a bead.
        if (Config.instance.SelectedPlayCharacter.BeadSocketList.Count >= Config.instance.SelectedPlayCharacter.BeadSocketCount)
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_053"], 0, ToastPosition.Center);
            return;
        }
        var beadSocketList = Config.instance.SelectedPlayCharacter.BeadSocketList;
        // Find returns the first socketed bead with the same BeadId, so Contains is true when one
        // is already equipped; two beads of one BeadId cannot be socketed.
        if (beadSocketList.Contains(beadSocketList.Find(bs => bs.HeroBead.BeadId.Equals(m_selectedInvenBead.HeroBead.BeadId))))
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_062"], 0, ToastPosition.Center);
            return;
        }
        // Sends the inventory slot number; the socket it lands in comes back as nSocketId in
        // UpdateBeadEquip.
        BeadEquipEvent.Invoke(m_selectedInvenBead.SlotNo);
    }

    /// <summary>
    /// Moves the selected inventory bead into a new BeadSocket, redraws both places, then clears
    /// the selection.
    /// </summary>
    public void UpdateBeadEquip(int nSocketId)
    {
        HeroBead heroBead = m_selectedInvenBead.HeroBead;
        BeadSocket beadSocket = new BeadSocket(nSocketId, heroBead);
        Config.instance.SelectedPlayCharacter.BeadSocketList.Add(beadSocket);
        Config.instance.SelectedPlayCharacter.BeadInventoryList.Remove(m_selectedInvenBead);
        // m_selectedInvenBead is still set here, so its SlotNo is read before the selection is
        // cleared two lines below.
        UpdateBeadInventorySlot(m_selectedInvenBead.SlotNo);
        UpdateBeadSocket(nSocketId);
        m_selectedInvenBead = null;
        UpdateBeadBuffDisplay();
        CloseBeadInfoPopup();
    }

    private void SendBeadUnEquip()
    {
        // Unequipping needs one free inventory slot for the bead to return to.
        if (Config.instance.SelectedPlayCharacter.BeadInventoryList.Count >= Config.instance.GameConfig.BeadInventorySlotCount)
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_055"], 0, ToastPosition.Center);
            return;
        }
        BeadUnEquipEvent.Invoke(m_selectedSocketBead.SocketId);
    }

    /// <summary>
    /// Mirror of UpdateBeadEquip: wraps the socketed bead in a new inventory slot at nSlotNo and
    /// removes it from the socket list.
    /// </summary>
    public void UpdateBeadUnEquip(int nSlotNo)
    {
        HeroBead heroBead = m_selectedSocketBead.HeroBead;
        BeadInventorySlot beadInventory = new BeadInventorySlot(nSlotNo, heroBead);
        Config.instance.SelectedPlayCharacter.BeadInventoryList.Add(beadInventory);
        Config.instance.SelectedPlayCharacter.BeadSocketList.Remove(m_selectedSocketBead);
        // SocketId is read from the selection before it is cleared.
        UpdateBeadSocket(m_selectedSocketBead.SocketId);
        UpdateBeadInventorySlot(nSlotNo);
        m_selectedSocketBead = null;
        UpdateBeadBuffDisplay();
        CloseBeadInfoPopup();
    }


    private void SendBeadArrangeInventory()
    {
        // Ignored until the bead inventory slots have been built.
        if (!m_bFinishCreatingBeadSlot)
            return;
        // Copies the current list of slots before the arrange request so
        // UpdateBeadArrangeInventory can map the old slot numbers of selected materials.
        m_pastBeadInventory = new List<BeadInventorySlot>(m_beadInventory);
        BeadArrangeInventoryEvent.Invoke();
    }

    public void UpdateBeadArrangeInventory()
    {
        // Material selections hold slot numbers, which change after arranging, so each one is
        // remapped through its bead.
        if (m_nMaterialList.Count > 0)
        {
            List<int> materialSlot = new List<int>();
            materialSlot.Clear();
            for (int i = 0; i < m_nMaterialList.Count; i++)
            {
                // Looks up the bead that sat at the old slot in the snapshot, then finds the same
                // HeroBead instance in m_beadInventory and keeps its new SlotNo. A material at old
                // slot 7 that moved to slot 2 becomes 2.
                HeroBead heroBead = m_pastBeadInventory.Find(bi => bi.SlotNo.Equals(m_nMaterialList[i])).HeroBead;
                materialSlot.Add(m_beadInventory.Find(bi => bi.HeroBead == heroBead).SlotNo);
            }
            m_nMaterialList = new List<int>(materialSlot);
            m_pastBeadInventory.Clear();
        }
        UpdateBeadInventory();
        // Runs after the remap so the dimming uses the new slot numbers.
        SetDimBeadMaterialList(true);
    }


    private void SendBeadEnchant()
    {
        // Beads at k_nBeadMaxLevel or above are rejected with a toast.
        if (m_selectedLevelUpBead.Level >= k_nBeadMaxLevel)
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_054"], 0, ToastPosition.Center);
            return;
        }
        // If the materials contain a grade-4 bead or an experience bead, a confirmation is shown
        // instead, and confirming calls ForcedSendBeadEnchant.
        if (ContainTargetGradeBead(4) || ContainTargetExpBead(1))
        {
            OpenAlertPopup(Config.instance.Dic["A31_TXT_064"], ForcedSendBeadEnchant, CloseAlertPopup);
            return;
        }
        // Materials worth no experience send nothing; this check only runs after the warning
        // above.
        if (m_nTotalMaterialExp == 0)
            return;
        BeadEnchantEvent.Invoke(m_selectedLevelUpBead.AccountHeroBeadId, m_nMaterialList);
    }

    /// <summary>
    /// Applies the returned experience and level to the enchanted bead. m_bIsInvenBead picks the
    /// inventory selection or the socket selection. The selected material beads are then consumed.
    /// </summary>
    public void UpdateBeadEnchant(int nExp, int nLevel)
    {
        Debug.Log("Level : " + nLevel + " Exp : " + nExp);
        if (m_bIsInvenBead)
        {
            // The level-up effect plays only when the returned level is higher than the bead's
            // level before it is set.
            if (m_selectedInvenBead.HeroBead.Level < nLevel)
            {
                Debug.Log("Level : " + m_selectedInvenBead.HeroBead.Level + " : " + nLevel);
                LevelUpEffect();
            }
            m_selectedInvenBead.HeroBead.SetExp(nExp);
            m_selectedInvenBead.HeroBead.SetLevel(nLevel);
        }
        else
        {
            if (m_selectedSocketBead.HeroBead.Level < nLevel)
            {
                Debug.Log("Level : " + m_selectedSocketBead.HeroBead.Level + " : " + nLevel);
                LevelUpEffect();
            }
            m_selectedSocketBead.HeroBead.SetExp(nExp);
            m_selectedSocketBead.HeroBead.SetLevel(nLevel);
        }
        for (int i = 0; i < m_nMaterialList.Count; i++)
        {
            var beadInventory = Config.instance.SelectedPlayCharacter.BeadInventoryList.Find(bi => bi.SlotNo.Equals(m_nMaterialList[i]));
            Config.instance.SelectedPlayCharacter.BeadInventoryList.Remove(beadInventory);
            // Each child of the inventory content holds 20 slots named by their number, so slot 45
            // is found under child 45 / 20 = 2 as "45/ImageDim", and its dim overlay is hidden.
            m_trnfBeadInventoryContent.GetChild(m_nMaterialList[i] / 20).Find(m_nMaterialList[i] + "/ImageDim").gameObject.SetActive(false);
            UpdateBeadInventorySlot(m_nMaterialList[i]);
        }
        // The material totals are reset only after every material has been removed from the
        // inventory and redrawn.
        m_nTotalMaterialExp = 0;
        m_nMaterialList.Clear();
        UpdateBeadLevelUpDisplay();
        UpdateBeadSocketList();
        UpdateBeadBuffDisplay();
        ClearLevelUpToggle();
    }


    private void SendBeadMakeStepChange()
    {
        // The diamond check comes first, so a character short of diamonds sees the shortage popup
        // even at the last step.
        if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.BeadMakeStepChangeUnOwnDia)
        {
            OpenGetWayPopupEvent.Invoke(ShortageItem.Dia, this.transform);
            return;
        }
        // Step 4 is treated as the final make step, so no further change is requested.
        if (Config.instance.SelectedPlayCharacter.BeadMakeStepId==4)
        {
            ToastingEvent.Invoke(Config.instance.Dic["A31_TXT_060"], 0, ToastPosition.Center);
            return;
        }
        BeadMakeStepChangeEvent.Invoke();
    }

    public void UpdateBeadMakeStepChange()
    {
        // Also closes the alert popup once the step change is confirmed.
        UpdateBeadMakeStep();
        UpdateDia();
        CloseAlertPopup();
    }

    public void DisplayMenuPage(int num)
    {
        // Switches the menu page by turning on the Toggle child named with num; Toggle raises
        // onValueChanged when its value changes.
        m_trnfBg.Find("Toggles/Toggle" + num).GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Builds the bead socket extend dialog from the same prefab as the pet slot dialog. The
    /// instance is kept in a local variable captured by the button handlers instead of a field, and
    /// no model is hidden.
    /// </summary>
    private void OnCreateBeadExtendPopup(int clickedSlotNum)
    {
        var trnfExtendSocket = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_pet", "PopupExtendSlot")).transform;
        RectTransform rtrnfExtSocket = trnfExtendSocket.transform.GetComponent<RectTransform>();
        rtrnfExtSocket.name = "PopupExtendSlot";
        rtrnfExtSocket.SetParent(transform);
        rtrnfExtSocket.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfExtSocket.offsetMax = new Vector2(0, 0);
        rtrnfExtSocket.offsetMin = new Vector2(0, 0);
        rtrnfExtSocket.localScale = new Vector3(1, 1, 1);
        rtrnfExtSocket.localEulerAngles = new Vector3(0, 0, 0);

        trnfExtendSocket.Find("PopupBackground/ImageBackground/TextExtSlot").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_075"];
        trnfExtendSocket.Find("PopupBackground/ImageBackground/TextDia").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_076"];
        trnfExtendSocket.Find("PopupBackground/ImageBackground/TextTradition").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_077"];
        trnfExtendSocket.Find("PopupBackground/ButtonExtend/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_027"];
        trnfExtendSocket.Find("PopupBackground/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_028"];
        trnfExtendSocket.Find("PopupBackground/ImageBackground/TextExtSlot/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_078"], 1);
        var currentTradition = Config.instance.TraditionList.Find(a => a.TraditionId.Equals(Config.instance.SelectedPlayCharacter.Tradition))
            .BeadSocketCount;
        int nCurrentSlotFreeExtendTradition = 0;
        // Searches TraditionId 0, 1, 2, ... up to the list size for the first tradition offering
        // at least the clicked socket count. If tradition 0 opens 2 sockets and tradition 1 opens
        // 3, clicking socket 3 gives 1. Each of those ids must exist in TraditionList.
        for (int i = 0; i < Config.instance.TraditionList.Count; i++)
        {
            var slotCount = Config.instance.TraditionList.Find(a => a.TraditionId.Equals(i));
            if (slotCount.BeadSocketCount >= clickedSlotNum)
            {
                nCurrentSlotFreeExtendTradition = slotCount.TraditionId;
                break;
            }
        }

        // When no tradition qualifies, the value stays 0, so a character with tradition 0 or
        // higher sees the price-0 branch.
        if (nCurrentSlotFreeExtendTradition > Config.instance.SelectedPlayCharacter.Tradition)
        {
            trnfExtendSocket.Find("PopupBackground/ImageBackground/TextDia/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_079"], Config.instance.BeadSocketExtendRecipeList.Find(a => a.SocketId.Equals(clickedSlotNum)).UnOwnDia);
            trnfExtendSocket.Find("PopupBackground/ImageBackground/TextTradition/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_081"], nCurrentSlotFreeExtendTradition);
        }
        else
        {
            trnfExtendSocket.Find("PopupBackground/ImageBackground/TextDia/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_079"], 0);
            trnfExtendSocket.Find("PopupBackground/ImageBackground/TextTradition/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_080"];
        }

        Button btnExtend = trnfExtendSocket.Find("PopupBackground/ButtonExtend").GetComponent<Button>();
        btnExtend.onClick.RemoveAllListeners();
        btnExtend.onClick.AddListener(() =>
        {
            // Sends the required tradition together with the socket id, then destroys the dialog;
            // the result arrives through UpdateBeadSocketExtend.
            BeadSocketExtendEvent.Invoke(clickedSlotNum, nCurrentSlotFreeExtendTradition);
            Destroy(trnfExtendSocket.gameObject);
        });
        Button btnCancel = trnfExtendSocket.Find("PopupBackground/ButtonCancel").GetComponent<Button>();
        btnCancel.onClick.RemoveAllListeners();
        btnCancel.onClick.AddListener(() =>
        {
            Destroy(trnfExtendSocket.gameObject);
        });
        Button btnCls = trnfExtendSocket.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnCls.onClick.RemoveAllListeners();
        btnCls.onClick.AddListener(() =>
        {
            Destroy(trnfExtendSocket.gameObject);
        });
    }

    public void UpdateBeadSocketExtend()
    {
        // Redraws the socket numbered by the updated BeadSocketCount and refreshes the diamond
        // display.
        UpdateBeadSocket(Config.instance.SelectedPlayCharacter.BeadSocketCount);
        UpdateDia();
    }
    #endregion Bead
}

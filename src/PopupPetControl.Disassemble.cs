/*
 * Builds the pet popup's buff lists, manages the pet disassembly selection and sets up the bead
 * panel, all as part of PopupPetControl. The buff display fills UI stat slots from the selected
 * pet's current level, its gain to the next level and its random rare options. Disassembly keeps
 * inventory slot numbers in m_nDisassemblePetList, where entry i is always drawn in disassemble
 * slot i; adding and removing a pet also updates the dim on its inventory slot, the heart total
 * m_nDisassemblePoint and the Dia and heart costs. Sending goes through alert popups and ends by
 * invoking DisassemblePetEvent or DiaDisassemblePetEvent with that list. The bead section caches
 * its panel transforms, localizes labels, wires buttons and builds inventory slots one per frame.
 */
using System.Collections.Generic;
using System.Collections;
using RappelzHelper;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;

public partial class PopupPetControl : MonoBehaviour
{
    #region PetBuff
    /// <summary>
    /// Fills two stat groups under m_trnfBuff from m_selectedEquippedPet. The base group shows
    /// current level values and, beside them, the gain to the next level. The rarity group shows
    /// the random rare options. In each group, only attributes with a value above zero get a slot,
    /// and slots are filled in order from child 0.
    /// </summary>
    private void SetPetBuffDisplay()
    {
        Transform trnfStat = null;
        Dictionary<Attribute, float> dicPetBuff = new Dictionary<Attribute, float>();
        Dictionary<Attribute, float> dicNextPetBuff = new Dictionary<Attribute, float>();
        Dictionary<Attribute, float>.Enumerator stateEnumerator;
        int nCount = 0;

        dicPetBuff.Clear();
        dicPetBuff.Add(Attribute.PhysicalOffense, m_selectedEquippedPet.HeroPet.PetLevel.PhysicalOffense);
        dicPetBuff.Add(Attribute.MagicalOffense, m_selectedEquippedPet.HeroPet.PetLevel.MagicalOffense);
        dicPetBuff.Add(Attribute.PhysicalDefense, m_selectedEquippedPet.HeroPet.PetLevel.PhysicalDefense);
        dicPetBuff.Add(Attribute.MagicalDefense, m_selectedEquippedPet.HeroPet.PetLevel.MagicalDefense);
        dicPetBuff.Add(Attribute.Accuracy, m_selectedEquippedPet.HeroPet.PetLevel.Accuracy);
        dicPetBuff.Add(Attribute.MaxHp, m_selectedEquippedPet.HeroPet.PetLevel.MaxHp);
        dicPetBuff.Add(Attribute.Dodge, m_selectedEquippedPet.HeroPet.PetLevel.Dodge);
        dicPetBuff.Add(Attribute.AddDamage, m_selectedEquippedPet.HeroPet.PetLevel.AddDamage);
        dicPetBuff.Add(Attribute.HpPerHit, m_selectedEquippedPet.HeroPet.PetLevel.HpPerHit);
        // HpAmp is divided by 100 before formatting, so a stored 250 is passed to
        // FormatAttributeValue as 2.5; the same scaling is used for the next-level increment and
        // the rare option.
        dicPetBuff.Add(Attribute.HpAmp, m_selectedEquippedPet.HeroPet.PetLevel.HpAmp / 100f);
        dicPetBuff.Add(Attribute.MoveSpeed, m_selectedEquippedPet.HeroPet.PetLevel.MoveSpeed);

        trnfStat = m_trnfBuff.Find("ImageBaseBg/ScrollView/Viewport/StatGroup");
        stateEnumerator = dicPetBuff.GetEnumerator();
        nCount = 0;
        // Hides every slot first, so slots left over from a pet that had more positive stats don't
        // stay visible.
        for (int i = 0; i < trnfStat.childCount; ++i)
        {
            trnfStat.GetChild(i).gameObject.SetActive(false);
        }
        while (stateEnumerator.MoveNext())
        {
            // Zero or negative stats are skipped and don't use up a slot. If PhysicalOffense is 0
            // and MagicalOffense is 5, MagicalOffense goes into child 0. StatGroup needs a child
            // for each positive attribute here, because this loop has no upper bound.
            if (stateEnumerator.Current.Value > 0)
            {
                Transform trnfStatSlot = trnfStat.GetChild(nCount);
                trnfStatSlot.GetComponent<Text>().text = Config.instance.GetAttrName((int)stateEnumerator.Current.Key);
                trnfStatSlot.Find("ImageValueBg/TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)stateEnumerator.Current.Key, stateEnumerator.Current.Value);
                trnfStatSlot.gameObject.SetActive(true);
                nCount++;
            }
        }

        //다음 레벨 펫버프
        PetLevel nextPetLevel = Config.instance.PetList.Find(p => p.PetId == m_selectedEquippedPet.HeroPet.PetId).PetLevelList.Find(pl => pl.Level == m_selectedEquippedPet.HeroPet.Level + 1);
        // nextPetLevel is null when the pet's list has no entry for Level + 1. In that case the
        // increment texts are blanked instead of filled.
        if (nextPetLevel != null)
        {
            dicNextPetBuff.Clear();
            // Each increment is the next level's value minus the current one. A current
            // PhysicalOffense of 10 and a next value of 14 give 4.
            dicNextPetBuff.Add(Attribute.PhysicalOffense, nextPetLevel.PhysicalOffense - m_selectedEquippedPet.HeroPet.PetLevel.PhysicalOffense);
            dicNextPetBuff.Add(Attribute.MagicalOffense, nextPetLevel.MagicalOffense - m_selectedEquippedPet.HeroPet.PetLevel.MagicalOffense);
            dicNextPetBuff.Add(Attribute.PhysicalDefense, nextPetLevel.PhysicalDefense - m_selectedEquippedPet.HeroPet.PetLevel.PhysicalDefense);
            dicNextPetBuff.Add(Attribute.MagicalDefense, nextPetLevel.MagicalDefense - m_selectedEquippedPet.HeroPet.PetLevel.MagicalDefense);
            dicNextPetBuff.Add(Attribute.Accuracy, nextPetLevel.Accuracy - m_selectedEquippedPet.HeroPet.PetLevel.Accuracy);
            dicNextPetBuff.Add(Attribute.MaxHp, nextPetLevel.MaxHp - m_selectedEquippedPet.HeroPet.PetLevel.MaxHp);
            dicNextPetBuff.Add(Attribute.Dodge, nextPetLevel.Dodge - m_selectedEquippedPet.HeroPet.PetLevel.Dodge);
            dicNextPetBuff.Add(Attribute.AddDamage, nextPetLevel.AddDamage - m_selectedEquippedPet.HeroPet.PetLevel.AddDamage);
            dicNextPetBuff.Add(Attribute.HpPerHit, nextPetLevel.HpPerHit - m_selectedEquippedPet.HeroPet.PetLevel.HpPerHit);
            dicNextPetBuff.Add(Attribute.HpAmp, (nextPetLevel.HpAmp - m_selectedEquippedPet.HeroPet.PetLevel.HpAmp) / 100f);
            dicNextPetBuff.Add(Attribute.MoveSpeed, nextPetLevel.MoveSpeed - m_selectedEquippedPet.HeroPet.PetLevel.MoveSpeed);
            stateEnumerator = dicNextPetBuff.GetEnumerator();
            nCount = 0;
            while (stateEnumerator.MoveNext())
            {
                // Writes the increment into the slot at nCount. This loop walks keys added in the
                // same order as dicPetBuff. nCount advances only where the current value is
                // positive (the check below), so the index keeps following the slots the first
                // loop filled.
                if (stateEnumerator.Current.Value >= 0)
                {
                    Transform trnfStatSlot = trnfStat.GetChild(nCount);
                    trnfStatSlot.Find("ImageValueBg/TextIncrement").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)stateEnumerator.Current.Key, stateEnumerator.Current.Value);
                }
                if (dicPetBuff[stateEnumerator.Current.Key] > 0)
                {
                    nCount++;
                }
            }
        }
        else
        {
            // No next level exists, so every entry is 0 and passes the >= 0 test. Each slot the
            // first loop used gets its TextIncrement cleared, using the same nCount alignment as
            // above.
            dicNextPetBuff.Clear();
            dicNextPetBuff.Add(Attribute.PhysicalOffense, 0);
            dicNextPetBuff.Add(Attribute.MagicalOffense, 0);
            dicNextPetBuff.Add(Attribute.PhysicalDefense, 0);
            dicNextPetBuff.Add(Attribute.MagicalDefense, 0);
            dicNextPetBuff.Add(Attribute.Accuracy, 0);
            dicNextPetBuff.Add(Attribute.MaxHp, 0);
            dicNextPetBuff.Add(Attribute.Dodge, 0);
            dicNextPetBuff.Add(Attribute.AddDamage, 0);
            dicNextPetBuff.Add(Attribute.HpPerHit, 0);
            dicNextPetBuff.Add(Attribute.HpAmp, 0);
            dicNextPetBuff.Add(Attribute.MoveSpeed, 0);
            stateEnumerator = dicNextPetBuff.GetEnumerator();
            nCount = 0;
            while (stateEnumerator.MoveNext())
            {
                if (stateEnumerator.Current.Value >= 0)
                {
                    Transform trnfStatSlot = trnfStat.GetChild(nCount);
                    trnfStatSlot.Find("ImageValueBg/TextIncrement").GetComponent<Text>().text = string.Empty;
                }
                if (dicPetBuff[stateEnumerator.Current.Key] > 0)
                {
                    nCount++;
                }
            }
        }

        //랜덤레어버프
        dicPetBuff.Clear();
        // Reuses dicPetBuff for the pet's rare option values, which cover a different set of
        // attributes from the level stats.
        dicPetBuff.Add(Attribute.DamageReflex, m_selectedEquippedPet.HeroPet.OptDamageReflex);
        dicPetBuff.Add(Attribute.HpPerHit, m_selectedEquippedPet.HeroPet.OptHpPerHit);
        dicPetBuff.Add(Attribute.DamageReduction, m_selectedEquippedPet.HeroPet.OptDamageReduction);
        dicPetBuff.Add(Attribute.HpAmp, m_selectedEquippedPet.HeroPet.OptHpAmp / 100f);
        dicPetBuff.Add(Attribute.Dodge, m_selectedEquippedPet.HeroPet.OptDodge);
        dicPetBuff.Add(Attribute.AddDamage, m_selectedEquippedPet.HeroPet.OptAddDamage);
        dicPetBuff.Add(Attribute.Critical, m_selectedEquippedPet.HeroPet.OptCritical);
        dicPetBuff.Add(Attribute.MaxHp, m_selectedEquippedPet.HeroPet.OptMaxHp);
        dicPetBuff.Add(Attribute.Accuracy, m_selectedEquippedPet.HeroPet.OptAccuracy);
        dicPetBuff.Add(Attribute.PhysicalOffenseAmp, m_selectedEquippedPet.HeroPet.OptPhysicalOffenseAmp);
        dicPetBuff.Add(Attribute.MagicalOffenseAmp, m_selectedEquippedPet.HeroPet.OptMagicalOffenseAmp);
        dicPetBuff.Add(Attribute.PhysicalDefenseAmp, m_selectedEquippedPet.HeroPet.OptPhysicalDefenseAmp);
        dicPetBuff.Add(Attribute.MagicalDefenseAmp, m_selectedEquippedPet.HeroPet.OptMagicalDefenseAmp);
        // The rarity group is a separate StatGroup, reset and filled the same way as the base
        // group.
        trnfStat = m_trnfBuff.Find("ImageRarityBg/ScrollView/Viewport/StatGroup");
        stateEnumerator = dicPetBuff.GetEnumerator();
        nCount = 0;
        for (int i = 0; i < trnfStat.childCount; ++i)
        {
            trnfStat.GetChild(i).gameObject.SetActive(false);
        }
        while (stateEnumerator.MoveNext())
        {
            if (stateEnumerator.Current.Value > 0)
            {
                Transform trnfStatSlot = trnfStat.GetChild(nCount);
                trnfStatSlot.GetComponent<Text>().text = Config.instance.GetAttrName((int)stateEnumerator.Current.Key);
                // The amp attributes wrap the formatted value in the localized format string
                // A03_TXT_203. Other attributes show the plain formatted value.
                if (stateEnumerator.Current.Key == Attribute.HpAmp ||
                    stateEnumerator.Current.Key == Attribute.PhysicalOffenseAmp || stateEnumerator.Current.Key == Attribute.MagicalOffenseAmp ||
                    stateEnumerator.Current.Key == Attribute.PhysicalDefenseAmp || stateEnumerator.Current.Key == Attribute.MagicalDefenseAmp)
                {
                    trnfStatSlot.Find("ImageValueBg/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_203"], Config.instance.FormatAttributeValue((int)stateEnumerator.Current.Key, stateEnumerator.Current.Value));
                }
                else
                {
                    trnfStatSlot.Find("ImageValueBg/TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)stateEnumerator.Current.Key, stateEnumerator.Current.Value);
                }
                trnfStatSlot.gameObject.SetActive(true);
                nCount++;
                // Unlike the base group, this loop stops once every child holds a stat, so
                // positive options beyond the slot count are not shown.
                if (nCount >= trnfStat.childCount)
                {
                    break;
                }
            }
        }
    }
    #endregion

    #region Disassemble
    /// <summary>
    /// Does nothing while no pet is selected. Otherwise it asks for confirmation, showing the
    /// current Dia and heart totals. Confirming calls SendDiaDisassemblePet. Cancelling calls
    /// CloseAlertPopup, which leaves the selection and totals as they are.
    /// </summary>
    public void OpenPopDiaDisassemble()
    {
        if (m_nDisassemblePetList.Count <= 0)
        {
            return;
        }

        OpenAlertPopup(string.Format(Config.instance.Dic["A31_TXT_083"], DisassembleUnOwnDia, DisassembleUnOwnHeart), SendDiaDisassemblePet, CloseAlertPopup);
    }

    /// <summary>
    /// Sets the Dia and heart totals to this one pet's quality costs instead of adding them,
    /// whatever the list already holds. The list must already hold at least one entry, or nothing
    /// happens.
    /// </summary>
    public void DirectOpenPopDiaDisassemble(HeroPet heroPet)
    {
        if (m_nDisassemblePetList.Count <= 0)
        {
            return;
        }

        DisassembleUnOwnDia = heroPet.PetLevel.QualityDisassembleUnOwnDia;
        DisassembleUnOwnHeart = heroPet.PetLevel.QualityDisassembleHeart;

        // With enough Dia, the confirmation is shown, and cancelling uses CloseAlertPopupInit so
        // the one-off selection is discarded. Without enough Dia, the shortage popup opens and the
        // selection and totals are reset at once.
        if (Config.instance.SelectedPlayCharacter.Dia >= DisassembleUnOwnDia)
        {


            OpenAlertPopup(string.Format(Config.instance.Dic["A31_TXT_083"], DisassembleUnOwnDia, DisassembleUnOwnHeart), SendDiaDisassemblePet, CloseAlertPopupInit);
        }
        else
        {
            OpenGetWayPopupEvent.Invoke(ShortageItem.Dia, this.transform);

            m_nDisassemblePetList.Clear();
            DisassembleUnOwnDia = 0;
            DisassembleUnOwnHeart = 0;
            // With a null pet, DiaDisassembleSet changes no totals and only refreshes the Dia
            // label to the new 0.
            DiaDisassembleSet(null, false);
        }
    }

    /// <summary>
    /// Hides the PopupAlert object, the parent of PopupBackground, then empties the selection and
    /// zeroes both totals so the Dia label reads 0.
    /// </summary>
    private void CloseAlertPopupInit()
    {
        Transform trfm = this.transform.Find("PopupAlert/PopupBackground");
        trfm.parent.gameObject.SetActive(false);

        m_nDisassemblePetList.Clear();
        DisassembleUnOwnDia = 0;
        DisassembleUnOwnHeart = 0;
        DiaDisassembleSet(null, false);
    }

    /// <summary>
    /// Keeps the running Dia and heart costs in step with the selection. isBool true adds the pet's
    /// quality costs and false subtracts them; with totals of 30 Dia, removing a pet costing 10
    /// leaves 20. A null pet only redraws the label, which shows the Dia total alone.
    /// </summary>
    private void DiaDisassembleSet(HeroPet heroPet = null, bool isBool = false)
    {
        if (heroPet != null)
        {
            if (isBool)
            {
                DisassembleUnOwnDia += heroPet.PetLevel.QualityDisassembleUnOwnDia;
                DisassembleUnOwnHeart += heroPet.PetLevel.QualityDisassembleHeart;
            }
            else
            {
                DisassembleUnOwnDia -= heroPet.PetLevel.QualityDisassembleUnOwnDia;
                DisassembleUnOwnHeart -= heroPet.PetLevel.QualityDisassembleHeart;
            }

        }
        m_trnfDisassemble.Find("ButtonDiaDisassemble/TextDia").GetComponent<Text>().text = DisassembleUnOwnDia.ToString();
    }

    private void SendDiaDisassemblePet()
    {

        if (m_nDisassemblePetList.Count <= 0)
        {
            return;
        }

        // Dia is checked on the client against the summed cost before anything is sent. A shortage
        // opens the get-way popup for Dia instead.
        if (Config.instance.SelectedPlayCharacter.Dia >= DisassembleUnOwnDia)
        {


            // If any selected pet has PhaseId 3 or is level 2 or higher, a second warning is
            // required before sending. The method returns early there and skips ClosePopIpAlert.
            if (ContainTargetPhasePet(3) || ContainTargetLevelPet(2))
            {
                if (m_bCreatePetInfo && this.transform.Find("PopupPetInfo").gameObject.activeSelf)
                {
                    ClosePetInfoPopup();
                }
                // Sets diSassembleMode to false so ForcedSendDisassemblePet sends through
                // DiaDisassemblePetEvent if this warning is accepted.
                diSassembleMode = false;
                OpenAlertPopup(Config.instance.Dic["A31_TXT_039"], ForcedSendDisassemblePet, ForcedSendDisassembleCancel);
                // The model camera is put to sleep while the warning is up. The forced send and
                // cancel handlers revive it only when m_bDisassembleMode is false.
                SleepModelCamera();
                return;
            }
            else
            {
                DiaDisassemblePetEvent.Invoke(m_nDisassemblePetList);
            }

        }
        else
        {
            OpenGetWayPopupEvent.Invoke(ShortageItem.Dia, this.transform);
        }

        ClosePopIpAlert();
    }

    /// <summary>
    /// Adds the pet in an inventory slot to the next free disassemble slot, which is index Count.
    /// The selection is capped at 20 pets, and a slot already listed is ignored, so the list never
    /// holds duplicates.
    /// </summary>
    private void InsertPetDisassemble(int nInventorySlotId)
    {
        if (m_nDisassemblePetList.Count >= 20)
        {
            return;
        }

        //해제펫창에 이미 존재할 때
        if (m_nDisassemblePetList.Contains(nInventorySlotId))
        {
            return;
        }

        // Inventory slots are grouped 20 to a page child and named by slot number, so slot 45 is
        // found as child "45" under page 2 (45 / 20).
        m_trnfInvenContent.GetChild(nInventorySlotId / 20).Find(nInventorySlotId + "/ImageDim").gameObject.SetActive(true);
        HeroPet heroPet = m_petInventoryList.Find(slot => slot.SlotNo == nInventorySlotId).HeroPet;
        AssembleDisassemblePetSlot(m_trnfDisassembleInven.Find(m_nDisassemblePetList.Count.ToString()), heroPet);
        
        // Takes a copy of the index now. The click handler then always returns this slot position,
        // not whatever Count is when the button is clicked. The index stays valid, because removal
        // redraws the slots so that slot i shows list entry i.
        int nDisassembleId = m_nDisassemblePetList.Count;
        m_trnfDisassembleInven.Find(m_nDisassemblePetList.Count.ToString()).GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfDisassembleInven.Find(m_nDisassemblePetList.Count.ToString()).GetComponent<Button>().onClick.AddListener(() =>
        {
            ReturnPetDisassemble(nDisassembleId);
        });

        // The heart total and the Dia total both grow by this pet's values. The slot number is
        // added to the list only after the slot has been drawn at index Count.
        m_nDisassemblePoint += heroPet.PetLevel.DisassembleHeart;
        UpdateHeart();
        
        m_nDisassemblePetList.Add(nInventorySlotId);
        DiaDisassembleSet(heroPet, true);
    }

    /// <summary>
    /// Removes the pet shown in disassemble slot nDisassembleSlotId. It undims the pet's inventory
    /// slot, subtracts its heart and Dia values, and shifts the later pets left by one.
    /// </summary>
    private void ReturnPetDisassemble(int nDisassembleSlotId)
    {
        int nInventorySlot = m_nDisassemblePetList[nDisassembleSlotId];
        m_trnfInvenContent.GetChild(nInventorySlot / 20).Find(nInventorySlot + "/ImageDim").gameObject.SetActive(false);
        HeroPet heroPet = m_petInventoryList.Find(pi => pi.SlotNo == nInventorySlot).HeroPet;

        m_nDisassemblePoint -= heroPet.PetLevel.DisassembleHeart;
        DiaDisassembleSet(heroPet, false);
        UpdateHeart();

        // Removes by value, which is unambiguous because InsertPetDisassemble never lets a slot
        // number in twice.
        m_nDisassemblePetList.Remove(nInventorySlot);
        // Redraws from the removed index onward. With the list [5, 12, 30], removing index 1
        // leaves [5, 30]: slot 1 is redrawn with 30 and slot 2 is cleared by the null call below.
        for (int i = nDisassembleSlotId; i < m_nDisassemblePetList.Count; ++i)
        {
            heroPet = m_petInventoryList.Find(slot => slot.SlotNo == m_nDisassemblePetList[i]).HeroPet;
            AssembleDisassemblePetSlot(m_trnfDisassembleInven.GetChild(i), heroPet);
        }
        AssembleDisassemblePetSlot(m_trnfDisassembleInven.GetChild(m_nDisassemblePetList.Count), null);
    }
    #endregion

    /// <summary>
    /// Walks the inventory in list order and adds every pet of the given phase that isn't already
    /// selected. It stops once the 20-pet cap is reached.
    /// </summary>
    private void InsertPetDisassembleToPhase(int nPhaseId)
    {
        for (int i = 0; i < m_petInventoryList.Count; ++i)
        {
            if (m_petInventoryList[i].HeroPet.Pet.PhaseId == nPhaseId && !m_nDisassemblePetList.Contains(m_petInventoryList[i].SlotNo))
            {
                InsertPetDisassemble(m_petInventoryList[i].SlotNo);
            }

            if (m_nDisassemblePetList.Count >= 20)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Removes every selected pet of the given phase.
    /// </summary>
    private void ReturnPetDisassembleToPhase(int nPhaseId)
    {
        for (int i = 0; i < m_nDisassemblePetList.Count; ++i)
        {
            if (m_petInventoryList.Find(slot => slot.SlotNo == m_nDisassemblePetList[i]).HeroPet.Pet.PhaseId == nPhaseId)
            {
                ReturnPetDisassemble(i);
                // ReturnPetDisassemble shifts later entries down into index i, so i is stepped
                // back to check the entry that moved there.
                --i;
            }
        }
    }

    /// <summary>
    /// Opens the shortage popup for hearts, anchored to this popup's transform.
    /// </summary>
    private void OpenHeartGetWayPopup()
    {
        OpenGetWayPopupEvent.Invoke(ShortageItem.Heart, this.transform);
    }

    /// <summary>
    /// Sets the dim again on the inventory slot of each selected pet, using the same page (slot /
    /// 20) and name lookup as InsertPetDisassemble.
    /// </summary>
    private void SetDisassembleListDim()
    {
        for (int i = 0; i < m_nDisassemblePetList.Count; ++i)
        {
            Transform trnf = m_trnfInvenContent.GetChild(m_nDisassemblePetList[i] / 20).Find(m_nDisassemblePetList[i].ToString());
            trnf.Find("ImageDim").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// True as soon as one selected pet has exactly the given PhaseId, and false for an empty
    /// selection.
    /// </summary>
    private bool ContainTargetPhasePet(int nPhase)
    {
        bool bContain = false;
        for (int i = 0; i < m_nDisassemblePetList.Count; ++i)
        {
            HeroPet heroPet = m_petInventoryList.Find(pi => pi.SlotNo == m_nDisassemblePetList[i]).HeroPet;
            if (heroPet.Pet.PhaseId == nPhase)
            {
                bContain = true;
                break;
            } 
        }
        return bContain;
    }

    /// <summary>
    /// Uses &gt;=, so ContainTargetLevelPet(2) is true for any selected pet at level 2 or above.
    /// </summary>
    private bool ContainTargetLevelPet(int nLevel)
    {
        bool bContain = false;
        for (int i = 0; i < m_nDisassemblePetList.Count; ++i)
        {
            HeroPet heroPet = m_petInventoryList.Find(pi => pi.SlotNo == m_nDisassemblePetList[i]).HeroPet;
            if (heroPet.Level >= nLevel)
            {
                bContain = true;
                break;
            }
        }
        return bContain;
    }

    /// <summary>
    /// Confirm handler for the warning. diSassembleMode picks which event receives the list:
    /// DisassemblePetEvent when it is set, DiaDisassemblePetEvent when it is cleared, as
    /// SendDiaDisassemblePet does.
    /// </summary>
    private void ForcedSendDisassemblePet()
    {
        if (diSassembleMode)
        {
            DisassemblePetEvent.Invoke(m_nDisassemblePetList);
        }
        else
        {
            DiaDisassemblePetEvent.Invoke(m_nDisassemblePetList);
        }

        CloseAlertPopup();
        if (!m_bDisassembleMode)
        {
            RevivalModelCamera();
        }
    }

    /// <summary>
    /// Cancel handler for the warning. Outside disassemble mode, it drops the selection and revives
    /// the model camera that SleepModelCamera stopped.
    /// </summary>
    private void ForcedSendDisassembleCancel()
    {
        CloseAlertPopup();
        if (!m_bDisassembleMode)
        {
            m_nDisassemblePetList.Clear();
            RevivalModelCamera();
        }
    }

    /// <summary>
    /// Turns off the first three phase toggles under ImagePhaseBg. Any toggle that was on fires its
    /// onValueChanged listeners when set to false.
    /// </summary>
    private void ClearDisassembleToggle()
    {
        Toggle toggle;
        for (int i = 0; i < 3; ++i)
        {
            toggle = m_trnfDisassemble.Find("ImagePhaseBg").GetChild(i).GetComponent<Toggle>();
            toggle.isOn = false;
        }
    }

    #region Bead

    /// <summary>
    /// Caches the four bead panels found under m_trnfDisplay[1] and maps them to indices 0 to 3 in
    /// m_trnfBeadDisplayDic. It then localizes labels, wires the controls and draws the starting
    /// state.
    /// </summary>
    private void InitBead()
    {
        m_trnfBeadEquip = m_trnfDisplay[1].Find("BeadEquip");
        m_trnfBeadLevel = m_trnfDisplay[1].Find("BeadLevelUp");
        m_trnfBeadFabricating = m_trnfDisplay[1].Find("BeadFabricating");
        m_trnfBeadInventory = m_trnfDisplay[1].Find("BeadInventory");
        m_trnfBeadInventoryContent = m_trnfBeadInventory.Find("Inventory/Viewport/Content");
        m_beadInventory = Config.instance.SelectedPlayCharacter.BeadInventoryList;
        m_trnfBeadDisplayDic.Clear();
        m_trnfBeadDisplayDic.Add(0, m_trnfBeadEquip);
        m_trnfBeadDisplayDic.Add(1, m_trnfBeadLevel);
        m_trnfBeadDisplayDic.Add(2, m_trnfBeadFabricating);
        m_trnfBeadDisplayDic.Add(3, m_trnfBeadInventory);

        m_BeadScrollSnap = m_trnfBeadInventory.Find("Inventory").GetComponent<ScrollSnap>();
        m_BeadScrollSnap.onPageChange += OnSettingBeadScrollSnap;

        #region Localization
        m_trnfBeadEquip.Find("ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_005"];
        m_trnfBeadEquip.Find("BeadBuff/ImageBeadBuffBg/Text").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_006"];
        m_trnfBeadLevel.Find("BeadReinforcement/Process/TextProcess").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_047"];
        m_trnfBeadLevel.Find("BeadReinforcement/ButtonLevelUp/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_019"];
        m_trnfBeadLevel.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_049"];
        m_trnfBeadLevel.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_050"];
        m_trnfBeadLevel.Find("Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_051"];
        m_trnfBeadFabricating.Find("ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_007"];
        m_trnfBeadFabricating.Find("ImageGradeBg/ButtonUpgrade/Text").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_052"];
        // The upgrade price is formatted with group separators, so 12000 is shown as "12,000".
        m_trnfBeadFabricating.Find("ImageGradeBg/ButtonUpgrade/ImagePriceBg/Text").GetComponent<Text>().text = Config.instance.GameConfig.BeadMakeStepChangeUnOwnDia.ToString("#,##0");
        m_trnfBeadFabricating.Find("Button1Fabricating/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_020"];
        m_trnfBeadFabricating.Find("Button10Fabricating/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_021"];
        m_trnfBeadInventory.Find("ToggleFabricating/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_017"];
        m_trnfBeadInventory.Find("ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_010"];
        #endregion

        // Each control has its listeners removed before one is added, so running InitBead again
        // leaves exactly one handler per button or toggle.
        m_trnfBeadLevel.Find("BeadReinforcement/ButtonLevelUp").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBeadLevel.Find("BeadReinforcement/ButtonLevelUp").GetComponent<Button>().onClick.AddListener(() =>
        {
            PlaySound.Invoke("BTN");
            SendBeadEnchant();
        });
        m_trnfBeadFabricating.Find("ImageGradeBg/ButtonUpgrade").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBeadFabricating.Find("ImageGradeBg/ButtonUpgrade").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenAlertPopup(Config.instance.Dic["A31_TXT_063"], SendBeadMakeStepChange, null);
        });
        m_trnfBeadFabricating.Find("ImageGradeBg/ButtonHelp").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBeadFabricating.Find("ImageGradeBg/ButtonHelp").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenBeadStepHelpPopup();
        });
        m_trnfBeadFabricating.Find("Button1Fabricating").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBeadFabricating.Find("Button1Fabricating").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendBeadMakeOne();
        });
        m_trnfBeadFabricating.Find("Button10Fabricating").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBeadFabricating.Find("Button10Fabricating").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendBeadMakeDozen();
        });
        m_trnfBeadInventory.Find("ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBeadInventory.Find("ButtonArrange").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendBeadArrangeInventory();
        });
        m_trnfBeadLevel.Find("Toggles/Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // Turning a grade toggle on adds that grade's materials, and turning it off returns them.
        // Toggle0, Toggle1 and Toggle2 map to grades 1, 2 and 3.
        m_trnfBeadLevel.Find("Toggles/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool b) =>
        {
            if (b)
            {
                InsertMaterialToGrade(1);
            }
            else
            {
                ReturnMaterialToGrade(1);
            }
        });
        m_trnfBeadLevel.Find("Toggles/Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        m_trnfBeadLevel.Find("Toggles/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool b) =>
        {
            if (b)
            {
                InsertMaterialToGrade(2);
            }
            else
            {
                ReturnMaterialToGrade(2);
            }
        });
        m_trnfBeadLevel.Find("Toggles/Toggle2").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        m_trnfBeadLevel.Find("Toggles/Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool b) =>
        {
            if (b)
            {
                InsertMaterialToGrade(3);
            }
            else
            {
                ReturnMaterialToGrade(3);
            }
        });
        m_trnfBeadInventory.Find("ToggleFabricating").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        m_trnfBeadInventory.Find("ToggleFabricating").GetComponent<Toggle>().onValueChanged.AddListener((bool b) =>
        {
            SwitchFabricateButton(b);
        });

        // The equip panel is made the left display before the inventory build starts. The build
        // coroutine runs over later frames, while the Update calls below finish in this frame.
        m_trnfBeadLeftDisplay = m_trnfBeadEquip;
        ActivateBeadLeftDisplay((int)BeadDisplayType.BeadEquip);
        StartCoroutine(CreateBeadInventory());
        UpdateBeadSocketList();
        UpdateDia();
        UpdateBeadPowder();
        UpdateBeadMakeStep();
        UpdateBeadBuffDisplay();
    }

    /// <summary>
    /// Loads the slot prefab once, then creates one inventory slot per configured count. It yields
    /// a frame after each slot and sets m_bFinishCreatingBeadSlot only after the last one.
    /// </summary>
    private IEnumerator CreateBeadInventory()
    {
        GameObject objBeadSlot = Config.instance.LoadBundleAsset<GameObject>("gui_pet", "BeadInvenSlot");
        for (int i = 0; i < Config.instance.GameConfig.BeadInventorySlotCount; ++i)
        {
            HeroBead heroBead = null;
            if (m_beadInventory.Find(bi => bi.SlotNo == i) != null)
            {
                heroBead = m_beadInventory.Find(bi => bi.SlotNo == i).HeroBead;
            }

            RectTransform trnfBeadSlot = Instantiate(objBeadSlot).GetComponent<RectTransform>();
            // Slots are placed 20 to a page child, like the pet inventory. SetParent keeps the
            // world position by default, so the local position and scale are reset right after it.
            trnfBeadSlot.SetParent(m_trnfBeadInventoryContent.GetChild(i / 20));
            trnfBeadSlot.anchoredPosition3D = Vector3.zero;
            trnfBeadSlot.localScale = Vector3.one;
            // The slot is named by its number so it can be found with Find(i.ToString()).
            // UpdateBeadInventorySlot then draws it once it is parented and named.
            trnfBeadSlot.name = i.ToString();
            UpdateBeadInventorySlot(i);
            yield return null;
        }

        m_bFinishCreatingBeadSlot = true;
    }
    #endregion
}

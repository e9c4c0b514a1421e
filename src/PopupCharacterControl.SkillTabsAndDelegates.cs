/*
 * Refreshes parts of the character popup from the selected character held in
 * Config.instance.SelectedPlayCharacter: skill notice marks, buff and gear info panels, resource
 * counts and tier labels. The skill tab mark and the per-skill marks follow the same upgrade rule,
 * once for the list as a whole and once per slot. Buff and gear requests go to the sub-popup in
 * m_popCharcPopupCtrl. Buttons find their data through fixed transform paths under m_trnfBg or
 * through object names. The nested delegates give the signatures of the callbacks this class
 * passes around.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;

public partial class PopupCharacterControl : MonoBehaviour
{
    /// <summary>
    /// Lights the skill tab mark when at least one skill can be upgraded. A skill counts if the
    /// hero's TotalLevel meets its RequiredHeroLevel and its Level is below MaxHeroSkillLevel. It
    /// also needs either SkillDegree already at RequiredSkillDegree, or enough TotalGold and
    /// MagicPowder to pay RequiredGold and RequiredMagicPowder. The loop stops at the first such
    /// skill. An empty list leaves the mark off.
    /// </summary>
    public void UpdateSkillTab()
    {
        bool bVisible = false;

        for (int i = 0; i < Config.instance.SelectedPlayCharacter.AccountHeroSkillList.Count; i++)
        {
            AccountHeroSkill accountHeroSkill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i];

            if (accountHeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                if (accountHeroSkill.SkillDegree >= accountHeroSkill.RequiredSkillDegree)
                {
                    if (accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel)
                    {
                        bVisible = true;
                        break;
                    }
                }
                else
                {
                    if (accountHeroSkill.RequiredGold <= Config.instance.SelectedPlayCharacter.TotalGold
                        && accountHeroSkill.RequiredMagicPowder <= Config.instance.SelectedPlayCharacter.MagicPowder
                        && accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel)
                    {
                        bVisible = true;
                        break;
                    }
                }
            }
        }

        TurnSkillTab(bVisible);
    }

    /// <summary>
    /// Calls SetActive only when the mark's current state differs from the requested one.
    /// </summary>
    public void TurnSkillTab(bool bVisible)
    {
        GameObject goNotice = m_trnfBg.Find("Toggles/Toggle3/ContentsNoticeMark").gameObject;
        if (goNotice.activeSelf != bVisible)
        {
            goNotice.SetActive(bVisible);
        }
    }

    /// <summary>
    /// Sets each skill slot's notice mark with the same rule as UpdateSkillTab, plus a further
    /// level check against the skill definition in HeroSkill. Both level requirements must hold.
    /// The loop reads entries 0 to 4, so the skill list needs at least five items and Skills needs
    /// children ToggleSkillItem0 to ToggleSkillItem4.
    /// </summary>
    public void UpdateTurnSkills()
    {
        Transform trnfToggles = m_trnfBg.Find("Display3/ImageCenterBackground/Toggles");
        Transform trnfSkills = m_trnfBg.Find("Display3/ImageCenterBackground/Skills");

        for (int i = 0; i < 5; i++)
        {
            AccountHeroSkill jAccountHeroSkill = null;

            jAccountHeroSkill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i];


            Transform trnfNotice = trnfSkills.Find("ToggleSkillItem" + i + "/ContentsNoticeMark");
            // Clears the mark first, so a slot that no longer qualifies loses a mark lit by an
            // earlier call.
            trnfNotice.gameObject.SetActive(false);

            if (jAccountHeroSkill.HeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                if (jAccountHeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    if (jAccountHeroSkill.SkillDegree >= jAccountHeroSkill.RequiredSkillDegree)
                    {
                        if (jAccountHeroSkill.Level < jAccountHeroSkill.MaxHeroSkillLevel)
                        {
                            trnfNotice.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (jAccountHeroSkill.RequiredGold <= Config.instance.SelectedPlayCharacter.TotalGold
                            && jAccountHeroSkill.RequiredMagicPowder <= Config.instance.SelectedPlayCharacter.MagicPowder
                            && jAccountHeroSkill.Level < jAccountHeroSkill.MaxHeroSkillLevel)
                        {
                            trnfNotice.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the clicked buff button index to a panel. 0 and 1 open OpenBuffInfo2 with 1 and 2. 2
    /// shows the current achievement's buffs and 3 shows the current fame's buffs. Any other index
    /// only runs the instantiate call.
    /// </summary>
    public void OnClickBuffInfo(int nDv)
    {
        // Runs before the switch, and the cases then use m_popCharcPopupCtrl.
        InstantiatePopCharcPopupCtrl(false);

        switch (nDv)
        {
            case 0:
                m_popCharcPopupCtrl.OpenBuffInfo2(1);
                break;
            case 1:
                m_popCharcPopupCtrl.OpenBuffInfo2(2);
                break;
            case 2:
                // An AchieveId of zero or less means no achievement is set. The message is shown
                // instead, and any open buff panel is closed.
                if (Config.instance.SelectedPlayCharacter.AchieveId > 0)
                {
                    m_popCharcPopupCtrl.OpenBuffInfo(Config.instance.SelectedPlayCharacter.CurrentAchieve.Title, Config.instance.SelectedPlayCharacter.CurrentAchieve.AchieveBuffList);
                }
                else
                {
                    DisplayMessage(Config.instance.Dic["A03_TXT_359"]);

                    if (m_popCharcPopupCtrl != null)
                    {
                        m_popCharcPopupCtrl.CloseBuffInfo();
                    }
                }
                break;
            case 3:
                // Same as the achievement case, gated on FameId and using the fame's title and
                // buff list.
                if (Config.instance.SelectedPlayCharacter.FameId > 0)
                {
                    m_popCharcPopupCtrl.OpenBuffInfo(Config.instance.SelectedPlayCharacter.CurrentFame.Title, Config.instance.SelectedPlayCharacter.CurrentFame.FameBuffList);
                }
                else
                {
                    DisplayMessage(Config.instance.Dic["A03_TXT_359"]);

                    if (m_popCharcPopupCtrl != null)
                    {
                        m_popCharcPopupCtrl.CloseBuffInfo();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Looks up the gear equipped in slot 12 before the sub-popup is set up. If it exists, its info
    /// is opened; otherwise any open gear info is closed.
    /// </summary>
    public void TutorialInstantiatePopCharcPopupCtrl(bool IsTuto)
    {
        EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 12);

        InstantiatePopCharcPopupCtrl(IsTuto);
        if (equippedHeroGear != null)
        {
            m_popCharcPopupCtrl.OpenEquippedHeroGearInfo(equippedHeroGear);
        }
        else if (m_popCharcPopupCtrl != null)
        {
            m_popCharcPopupCtrl.CloseHeroGearInfo();
        }
    }

    public void TutorialSelectConstellation()
    {
        DisplayConstellationInfo();
    }


    /// <summary>
    /// Takes the resource id from the name of the clicked object's parent, after the colon. For
    /// example, a parent named "ResourceItem:03" gives int.Parse("03") = 3. A name with no colon or
    /// a non-numeric suffix makes this throw.
    /// </summary>
    private void OnGoResource()
    {
        int nId = int.Parse(EventSystem.current.currentSelectedGameObject.transform.parent.name.Split(':')[1]);
        GoResource(nId);
    }


    /// <summary>
    /// Writes each resource total into its ResourceItem row. Format "#,##0" adds group separators,
    /// so 1234567 shows as 1,234,567 under a culture that groups with commas, and 0 shows as "0".
    /// </summary>
    private void DisplayResources()
    {
        Transform trnfResources = m_trnfBg.Find("Display7/ImageBackground/Scroll View/Viewport/Content");
        trnfResources.Find("ResourceItem:00/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Gold.ToString("#,##0"); ;
        trnfResources.Find("ResourceItem:01/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnGold.ToString("#,##0");
        trnfResources.Find("ResourceItem:02/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
        trnfResources.Find("ResourceItem:03/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");
        trnfResources.Find("ResourceItem:04/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.MagicPowder.ToString("#,##0");
        trnfResources.Find("ResourceItem:05/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.AchievePoint.ToString("#,##0");
        trnfResources.Find("ResourceItem:06/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.FamePoint.ToString("#,##0");
        trnfResources.Find("ResourceItem:07/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.StarEssense.ToString("#,##0");
        trnfResources.Find("ResourceItem:08/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Heart.ToString("#,##0");
        trnfResources.Find("ResourceItem:09/ImageItemBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.BeadPowder.ToString("#,##0");
    }

    /// <summary>
    /// Forwards the refresh only when the sub-popup exists.
    /// </summary>
    public void UpdateHeroGearInfo()
    {
        if (m_popCharcPopupCtrl != null)
        {
            m_popCharcPopupCtrl.UpdateHeroGearInfo();
        }
    }


    /// <summary>
    /// Splits seconds into hours, minutes and seconds, each zero-padded to two digits, and puts
    /// them into the localized pattern. For example, 3725.9 floors to 3725, giving 3725 / 3600 = 1
    /// hour. The remainder 125 gives 2 minutes and 5 seconds, so the values are "01", "02", "05".
    /// Negative input is clamped to 0. Hours are not capped, so 100 hours prints "100".
    /// </summary>
    private string FormatTime(float fSec)
    {
        int nTime = Mathf.FloorToInt(fSec);
        if (nTime < 0)
        {
            nTime = 0;
        }

        int nHour = nTime / (60 * 60);

        int nTemp1 = (nTime % (60 * 60));
        int nMin = nTemp1 / 60;

        int nTemp2 = (nTemp1 % 60);
        int nSec = nTemp2;

        return string.Format(Config.instance.Dic["A03_TXT_403"], nHour.ToString("00"), nMin.ToString("00"), nSec.ToString("00"));
    }

    /// <summary>
    /// Runs the disassemble request first, then closes the item info panel in the sub-popup.
    /// </summary>
    void OnDisassembleCostumeTicket(int nSlotNo, int nCnt)
    {
        DisassembleCostumeTicket(nSlotNo, nCnt);
        m_popCharcPopupCtrl.CloseInventoryHeroItemInfo();
    }

    /// <summary>
    /// Shows the enchant button's mark exactly when the character reports a pending enchant
    /// set-option notification.
    /// </summary>
    void CheckEnchantSetOptionNotification()
    {
        GameObject goNotify = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/BottomButtons/ButtonEnchant/ContentsNoticeMark").gameObject;
        if (goNotify == null)
        {
            return;
        }

        if (m_character.CheckEnchantSetOptionNotification() == true)
        {
            goNotify.SetActive(true);
        }
        else
        {
            goNotify.SetActive(false);
        }
    }


    /// <summary>
    /// Same pattern as the enchant mark, for the rare button, driven by the grade set-option check.
    /// </summary>
    void CheckRareSetOptionNotification()
    {
        GameObject goNotify = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/BottomButtons/ButtonRare/ContentsNoticeMark").gameObject;
        if (goNotify == null)
        {
            return;
        }

        if (m_character.CheckGradeSetOptionNotification() == true)
        {
            goNotify.SetActive(true);
        }
        else
        {
            goNotify.SetActive(false);
        }
    }

    /// <summary>
    /// Fills a tier label from the localized pattern with nTier. Sets the text to opaque white with
    /// a dark outline offset one pixel right and down. Adds the Outline component if it is missing,
    /// then shows the object. A null transform does nothing.
    /// </summary>
    private void SetTierTextColor(Transform trText, int nTier)
    {
        if (trText == null)
        {
            return;
        }

        Text text = trText.GetComponent<Text>();

        text.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
        text.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

        Outline outline = trText.GetComponent<Outline>();
        if (outline == null)
        {
            outline = trText.gameObject.AddComponent<Outline>();

            outline.effectColor = new Color32(0x2C, 0x28, 0x25, 0xFF);
            outline.effectDistance = new Vector2(1, -1);
            outline.useGraphicAlpha = true;
        }

        outline.effectColor = new Color32(0x2C, 0x28, 0x25, 0xFF);
        outline.effectDistance = new Vector2(1, -1);
        outline.useGraphicAlpha = true;

        trText.gameObject.SetActive(true);
    }



    /// <summary>
    /// Callback signatures for actions such as stats, mounts, gear, constellations, costumes,
    /// inventory items, messages and sounds. Because they are nested, outside code refers to them
    /// as PopupCharacterControl.Name.
    /// </summary>
    public delegate void ChangeStatsDelegate(int nStr, int nAgl, int nStm, int nIntl);
    public delegate void InitiateStatsDelegate();
    public delegate void ChangeAutoDistributeDelegate(bool bAuto);
    public delegate void EvolveMountDelegate(MountTier mount);
    public delegate void EnchantMountDelegate(MountTier mount);
    public delegate void TakeOffGearDelegate(int nSlotId);
    public delegate void PutOnGearDelegate(int nSlotId, string sAccountHeroGearId);
    /// <summary>
    /// The optional bCheck defaults to false, so a caller invoking an instance may omit it.
    /// </summary>
    public delegate void DisassembleGearDelegate(string sAccountHeroGearId, bool bCheck = false);
    public delegate void AcquireConstellationStepDelegate(Constellation constellation);
    public delegate void AcquireConstellationDelegate(Constellation constellation, int nCycle);
    public delegate void AcquireTraditionDelegate();
    public delegate void AcquireOrbDelegate();
    public delegate void DisplayMessageDelegate(string sMsg);
    /// <summary>
    /// Carries a confirmation prompt with two button labels and one UnityAction per button.
    /// </summary>
    public delegate void ConfirmDelegate(string message, string buttonText1, string buttonText2, UnityAction unityAction1, UnityAction unityAction2);
    public delegate void GoRefineryDelegate(int nDv, string sAccountHeroGearId);
    public delegate void ExtendSlotsDelegate(int nDv, int nSlotNo);
    public delegate void GoResourceDelegate(int nId);
    public delegate void DisassembleCostumeDelegate(int nCostumeId);
    public delegate void CostumeEquipDelegate(int nCostumeId);
    public delegate void CostumeUnequipDelegate();
    public delegate void CostumeEnchantDelegate(int nCostumeId);
    public delegate void DisassembleCostumeTicketDelegate(int nSlotNo, int nCnt);
    public delegate void PlaySoundDelegate(string sSnd);
    public delegate void DisplaytoastDelegate(string sMsg, ToastType type, ToastPosition positiong);
    public delegate void CostumeVisibilityChangeDelegate(bool bVisible);
    public delegate void UseHeroItemDelegate(int nSlotNo, int nCnt);
    public delegate void SellHeroItemDelegate(int nSlotNo, int nCnt);
    public delegate void SplitHeroItemDelegate(int nSlotNo, int nCnt);
    public delegate void ArrangeInventoryDelegate(int nDv);

    public delegate void LevelUpSkillDelegate(AccountHeroSkill accountHeroSkill);
    public delegate void IdentifyGearDelegate(int nSlot);
}

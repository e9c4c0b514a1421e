/*
 * Handles the gear enchant popup: a struct that weighs owned plus unowned item counts against each
 * requirement, delegate types for the callbacks the popup raises, helpers that build, fill and
 * clear option-text rows, and the enchant request and response flow. ManageEventSending checks
 * materials, the protection scroll, wealth and the first pending alert code in that order. The
 * first failing check opens a get-way popup or an alert and stops; otherwise one of three send
 * methods is chosen by m_nDisplayIndex. Each send method stores the gear's battle point before
 * raising its event. When results come back, the Update methods refresh the gear and either keep
 * it selected (m_bIsDirect true) or clear the selection.
 */
using System;

/// <summary>
/// Popup reinforce control.
/// 장비 강화 팝업 Control Class입니다. 
/// 해당 팝업의 대한 로직을 처리합니다.
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupReinforceControl : MonoBehaviour
{
    /// <summary>
	/// 강화 관련 아이템 정보
	/// </summary>
    private struct EnchantResource
    {
        /// <summary>
        /// ManageEventSending passes ItemId to CallGetWay when this resource falls short, and
        /// ItemName uses it to look up the matching entry in Config.instance.ItemList.
        /// </summary>
        public int ItemId;
        public int OwnItemCount;
        public int UnOwnItemCount;
        public int RequireItemCount;

        public EnchantResource(int itemId, int ownItemCount, int unOwnItemCount, int requireItemCount)
        {
            this.ItemId = itemId;
            this.OwnItemCount = ownItemCount;
            this.UnOwnItemCount = unOwnItemCount;
            this.RequireItemCount = requireItemCount;
        }
        /// <summary>
        /// Owned and unowned counts are pooled, so own 3 and unown 2 give 5; with RequireItemCount
        /// 6, IsEnough is false.
        /// </summary>
        public int ItemCount { get { return this.OwnItemCount + this.UnOwnItemCount; } }
        /// <summary>
        /// A requirement of zero or less makes IsRequire false, so ManageEventSending skips the
        /// enough-check for that entry entirely.
        /// </summary>
        public bool IsRequire { get { return this.RequireItemCount > 0; } }
        public bool IsEnough { get { return this.ItemCount >= this.RequireItemCount; } }
        public string ItemName
        {
            get
            {
                // The id is copied to a local because an anonymous method inside a struct cannot
                // capture this.
                int nItemId = this.ItemId;
                return Config.instance.ItemList.Find(delegate (Item i) { return i.ItemId == nItemId; }).Name;
            }
        }
    }

    /// <summary>
    /// Callback shapes the popup uses; the send methods below call events whose argument lists line
    /// up with these, e.g. string id, int rune id and bool for the rune enchant.
    /// </summary>
    public delegate void CreateAlertPopupDelegate();
    public delegate void CreateInfoPopupDelegate();
    public delegate void CreateSelectElementPopupDelegate();
    public delegate bool IsMenuActivate(int nActivationNo);
    public delegate void OpenGetWayDelegate(ShortageItem shortage, Transform trnfCallPopup);
    public delegate void PlaySoundDelegate(string sSnd);
    public delegate void SendEnchantGearDelegate(string sAccountHeroGearID, bool bUseOwn, bool bUseProtection, int nAssistantItemId);
    public delegate void SendEnchantGearElementalDelegate(string sAccountHeroGearID, bool bUseOwn);
    public delegate void SendEnchantRuneDelegate(string sAccountHeroGearID, int nRuneID, bool bUseProtection);
    public delegate void SetPopupPageDelegate(int nPg);
    public delegate void ShortCutRefineryDelegate(int nCombinationIndex);
    public delegate void ShortCutRefineryDetailDelegate(int nCombinationIndex, string sAccountHeroGearId);
    /// <summary>
    /// Callers may omit type and position, which then default to 1 and ToastPosition.Center.
    /// </summary>
    public delegate void ToastingDelegate(string Msg, int type = 1, ToastPosition position = ToastPosition.Center);
    public delegate void UpdateBattlePowerDelegate();

    #region 옵션비교 체크 함수

    /// <summary>
    /// Clears every generated row under TextOptionChange, keeps the children named Button or TextNo
    /// under TextOptionRare, then scrolls to the top and hides the panels. Unity's Destroy takes
    /// effect at end of frame, so childCount stays stable while the loops run.
    /// </summary>
    private void CloseGearPopup(Transform trnf)
    {
        Transform trnfContents = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        for (int i = 0; i < trnfContents.childCount; i++)
        {
            UnityEngine.Object.Destroy(trnfContents.GetChild(i).gameObject);
        }

        trnfContents = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare"); 
        for (int i = 0; i < trnfContents.childCount; i++)
        {
            if (trnfContents.GetChild(i).name == "Button" || trnfContents.GetChild(i).name == "TextNo")
            {
                continue;
            }

            UnityEngine.Object.Destroy(trnfContents.GetChild(i).gameObject);
        }

        // A vertical normalized position of 1 is the top of the scroll view, so the next opening
        // starts at the first row.
        trnf.Find("ImageEquipmentOptions/Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        trnf.gameObject.SetActive(false);
        trnf.Find("ImageEquipmentOptions").gameObject.SetActive(false);
        trnf.Find("ImageEquipmentInfo").gameObject.SetActive(false);
    }
    #endregion

    #region 출력 옵션 컨텐츠 프리팹 생성 및 파라미터값 출력 함수

    /// <summary>
    /// Fills an existing row; the value is passed through Mathf.Abs, so -5 and 5 display the same.
    /// </summary>
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue)
    {
        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));        
    }

    /// <summary>
    /// The sign picks the format: 3 uses A03_TXT_209, -3 uses A03_TXT_210, both showing 3 with the
    /// color's hex. A value of exactly 0 matches neither branch, so the child text keeps whatever
    /// it held before.
    /// </summary>
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue, int nColor)
    {
        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if (nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if(nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    /// <summary>
    /// Instantiates m_trnfTextOpt and attaches it to the parent, naming it TextOpt plus the
    /// attribute id, e.g. TextOpt12.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue)
    {
        Transform trnf = UnityEngine.Object.Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform rtf = trnf.GetComponent<RectTransform>();

        // SetParent keeps the world transform by default, so the position, offsets, scale and
        // rotation are reset afterwards to place the row neatly in the parent's layout.
        rtf.SetParent(trnfParent);
        rtf.name = "TextOpt" + nAttributeId;
        rtf.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rtf.offsetMax = new Vector2(0f, 1f);
        rtf.offsetMin = new Vector2(0f, 1f);
        rtf.localScale = new Vector3(1f, 1f, 1f);
        rtf.localEulerAngles = new Vector3(0f, 0f, 0f);

        trnf.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);

        trnf.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    /// <summary>
    /// Same construction as the uncolored overload; as in AssembleInfoOpt, a zero value leaves the
    /// prefab's own child text in place.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue, int nColor)
    {
        Transform trnf = UnityEngine.Object.Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform rtf = trnf.GetComponent<RectTransform>();

        rtf.SetParent(trnfParent);
        rtf.name = "TextOpt" + nAttributeId;
        rtf.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rtf.offsetMax = new Vector2(0f, 1f);
        rtf.offsetMin = new Vector2(0f, 1f);
        rtf.localScale = new Vector3(1f, 1f, 1f);
        rtf.localEulerAngles = new Vector3(0f, 0f, 0f);

        trnf.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if (nOptValue > 0)
        {
            trnf.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if (nOptValue < 0)
        {
            trnf.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }
    #endregion

    #region 레전더리 프리팹에 뜨는 강화 티어 표시 색상 변경 함수
    /// <summary>
    /// A null transform is ignored. Otherwise the tier text is formatted, set to white and
    /// activated, and an Outline is added when the object has none.
    /// </summary>
    void SetTierTextColor(Transform trText, int nTier)
    {
        if (trText == null)
        {
            return;
        }

        Text text = trText.GetComponent<Text>();

        text.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
        text.color = new Color32(255, 255, 255, 255);

        Outline outline = trText.GetComponent<Outline>();
        if (outline == null)
        {
            outline = trText.gameObject.AddComponent<Outline>();
            outline.effectColor = new Color32(44, 40, 37, 255);
            outline.effectDistance = new Vector2(1f, -1f);
            outline.useGraphicAlpha = true;
        }

        // The outline settings are applied again outside the if so an Outline that already existed
        // gets the same color, distance and alpha use as a newly added one.
        outline.effectColor = new Color32(44, 40, 37, 255);
        outline.effectDistance = new Vector2(1f, -1f);
        outline.useGraphicAlpha = true;

        trText.gameObject.SetActive(true);
    }

    #endregion

    #region 재료 획득처 팝업 함수
    private void OpenItemPopup(Item item)
    {
        // The info-popup callback is raised before the panel under m_trnfRefinery/PopupInfo is
        // filled and shown.
        this.CreateInfoPopupEvent();

        Transform trnfItemInfo = this.m_trnfRefinery.Find("PopupInfo/ImageItemInfo");
        trnfItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;

        trnfItemInfo.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_"+ item.ItemId);
        trnfItemInfo.Find("Item/ImageItem").gameObject.SetActive(true);

        trnfItemInfo.Find("Item/ImageBelong").gameObject.SetActive(false);
        trnfItemInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;
        // Level text turns to color 8 only when a required level exists and exceeds the
        // character's TotalLevel, e.g. required 30 against total 25; a missing requirement or 25
        // against 30 uses color 1.
        if (item.CsRequiredHeroLevel.HasValue && item.CsRequiredHeroLevel.Value > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(8);
            trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
        }
        else
        {
            trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(1);
            trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
        }

        trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString());
        trnfItemInfo.Find("TextDescription").GetComponent<Text>().text = item.Description;
        // This format groups thousands and keeps a single zero, so 1234567 shows as 1,234,567 and
        // 0 as 0.
        trnfItemInfo.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = item.SellingPrice.ToString("#,###,##0");

        this.m_trnfRefinery.Find("PopupInfo").gameObject.SetActive(true);
        trnfItemInfo.gameObject.SetActive(true);

        // Old listeners are removed first so reopening the popup does not stack several close
        // handlers on the same button.
        trnfItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // The parent (PopupInfo) is passed, and CloseItemPopup hides it together with its
            // ImageItemInfo child.
            this.CloseItemPopup(trnfItemInfo.parent);
        });

        this.InsertSoundEvent(trnfItemInfo.Find("ButtonClose"), 1);
    }

    private void CloseItemPopup(Transform trnfItem)
    {
        trnfItem.gameObject.SetActive(false);
        trnfItem.Find("ImageItemInfo").gameObject.SetActive(false);
    }
    #endregion

    #region 강화 UDP 이벤트 수신 및 장착 되어 있는 장비일 경우 3D Model에 강화 이펙트 갱신해주기
    /// <summary>
    /// 강화가 필요한 이벤트
    /// </summary>
    void ManageEventSending()
    {
        // With no gear selected, nothing is checked or sent.
        if (this.m_selectedGear == null)
        {
            return;
        }

        // Only required entries are tested, and the first one that falls short opens its get-way
        // popup and ends the method, so later checks do not run.
        for (int i = 0; i < this.m_enchantResourceList.Count; i++)
        {
            if (this.m_enchantResourceList[i].IsRequire)
            {
                if (!this.m_enchantResourceList[i].IsEnough)
                {
                    this.CallGetWay(this.m_enchantResourceList[i].ItemId);
                    return;
                }
            }
        }
        // The protection scroll is checked only outside display indexes 1 and 2, and only when
        // m_bUseScroll is set.
        if(m_nDisplayIndex != 1 && m_nDisplayIndex != 2)
        {
            if (this.m_bUseScroll && this.m_requireProtectionScroll.IsRequire && !this.m_requireProtectionScroll.IsEnough)
            {
                this.CallGetWay(this.m_requireProtectionScroll.ItemId);
                return;
            }
        }
        

        // Owned and unowned wealth are pooled: requiring 1000 with 600 owned and 300 unowned gives
        // 900, so CallGetWay(0) is called.
        if (this.m_nRequireWealth > this.m_nOwnWealth + this.m_nUnownWealth)
        {
            this.CallGetWay(0);
            return;
        }

        // Only the first alert code is read. Codes 1 to 3 open that alert and stop. Any other code
        // falls through with m_nAlertCode unchanged. An empty list resets m_nAlertCode to 0, which
        // each send method needs in order to raise its event.
        if (this.m_nAlertCodeList.Count > 0)
        {
            if (this.m_nAlertCodeList[0] == 1)
            {
                this.OpenAlert(1);
                return;
            }
            else if (this.m_nAlertCodeList[0] == 2)
            {
                this.OpenAlert(2);
                return;
            }
            else if (this.m_nAlertCodeList[0] == 3)
            {
                this.OpenAlert(3);
                return;
            }
        }
        else
        {
            this.m_nAlertCode = 0;
        }

        // If the gear's position from CheckContain differs from m_nInventoryIndex, that position's
        // toggle is switched on within the current display's group, e.g. display 0 and position 2
        // give Toggles0/Toggle2.
        if (this.m_nInventoryIndex != this.CheckContain(this.m_selectedGear.AccountHeroGearId, false))
        {
            this.m_trnfRightDisplay.Find("Toggles" + this.m_nDisplayIndex + "/Toggle" + this.CheckContain(this.m_selectedGear.AccountHeroGearId, false)).GetComponent<Toggle>().isOn = true;
        }

        // A display index outside 0 to 2 passes all checks but sends nothing.
        switch (this.m_nDisplayIndex)
        {
            case 0:
                this.SendEnchantGear();
                break;
            case 1:
                this.SendEnchantGearElemental();
                break;
            case 2:
                this.SendGearRuneEnchant();
                break;
        }
    }

    /// <summary>
    /// 장비 재능 강화 이벤트 보냅니다.
    /// </summary>
    void SendGearRuneEnchant()
    {
        // Any nonzero m_nAlertCode blocks sending and only logs. The pre-enchant battle point is
        // stored before the event goes out.
        if (this.m_nAlertCode == 0)
        {
            this.m_nCurBattlePoint = this.m_selectedGear.BattlePoint;
            this.SendEnchantRuneEvent(this.m_selectedGear.AccountHeroGearId, this.m_selectedRune, this.m_bUseOwned);
        }
        else
        {
            Debug.Log("EnchantRune Error");
        }
    }

    /// <summary>
    /// 장비 강화 이벤트를 보냅니다.
    /// </summary>
    void SendEnchantGear()
    {
        // The protection flag passed is m_bUseScroll, and m_nAssistantItemId travels with the
        // request.
        if (this.m_nAlertCode == 0)
        {
            this.m_nCurBattlePoint = this.m_selectedGear.BattlePoint;
            this.SendEnchantGearEvent(this.m_selectedGear.AccountHeroGearId, this.m_bUseOwned, this.m_bUseScroll, this.m_nAssistantItemId);
        }
        else
        {
            Debug.Log("EnchantGear Error");
        }
    }

    /// <summary>
    /// 장비 속성 강화 이벤트를 보냅니다.
    /// </summary>
    void SendEnchantGearElemental()
    {
        if (this.m_nAlertCode == 0)
        {
            this.m_nCurBattlePoint = this.m_selectedGear.BattlePoint;

            if(this.m_selectedGear.attrEnchantMaterialItemId == 0)
            {
                this.SendEnchantGearElementalEvent(this.m_selectedGear.AccountHeroGearId, this.m_bUseOwned);
            }
            else
            {
                SendEnchantGearElementalEvent(this.m_selectedGear.AccountHeroGearId, this.m_bUseOwned);
            }
        }
        else
        {
            Debug.Log("EnchantGear Elemental Error");
        }
    }

    void SendChangeGearElemental()
    {

    }
    #endregion

    #region 강화 UDP 이벤트를 수신하면 UI 뿌려주기
    /// <summary>
    /// 장비 강화 이벤트 갱신
    /// </summary>
    /// <param name="nEnchantLevel">Enchant level.</param>
    /// <param name="bOwned">If set to <c>true</c> owned.</param>
    /// <param name="bIsSuccess">If set to <c>true</c> true.</param>
    public void UpdateEnchantGear(int nEnchantLevel, bool bOwned, bool bIsSuccess)
    {
        // The old level is captured before it is overwritten so a change can be detected.
        int prevEnchantLevel = this.m_selectedGear.EnchantLevel;

        bool bIsEquip = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear gear) => { return gear.HeroGear.AccountHeroGearId == m_selectedGear.AccountHeroGearId; }) != null;

        this.m_selectedGear.EnchantLevel = nEnchantLevel;
        this.m_selectedGear.Owned = bOwned;

        // The player's equipment material is updated only for gear that is equipped and whose
        // level actually changed.
        if (bIsEquip && prevEnchantLevel != nEnchantLevel)
        {
            InGameController.Inst.FindPlayer().GetComponent<SwitchEquipment>().SetEquipmentMaterial(this.m_selectedGear.EquippedSlotId, this.m_selectedGear.EnchantLevel);
        }

        this.UpdateBattlePowerEvent();
        this.RefreshGear();

        // A level below 15 keeps the gear selected; at 15 the selection is cleared and the index
        // set to -1. A result of 14 stays selected, 15 does not.
        if (this.m_selectedGear.EnchantLevel < 15)
        {
            this.m_bIsDirect = true;
        }
        else
        {
            this.m_bIsDirect = false;
            this.m_selectedGear = null;
            this.m_nSelectedItemIndex = -1;
        }

        // The view for the current display is rebuilt after the keep-or-clear decision, so it
        // reflects the new selection state.
        this.OnChangeLeftToggleValue(this.m_nDisplayIndex, false);

        // The assistant item's resource entry is dropped and m_nAssistantItemId reset to 0 before
        // ApplyAdjuvantInsert(true) runs, so the next attempt starts without an assistant item.
        this.m_enchantResourceList.Remove(this.m_enchantResourceList.Find( delegate (EnchantResource a){ return a.ItemId == this.m_nAssistantItemId; } ));
        this.m_nAssistantItemId = 0;

        this.ApplyAdjuvantInsert(true);
    }

    /// <summary>
    /// 장비 속성 강화 이벤트 갱신
    /// </summary>
    public void UpdateGearAttributeEnchant()
    {
        HeroGear heroGear = null; ;
        // The gear is looked up first in inventory, where SlotItemType is tested before the cast,
        // then in the equipped list; the found object, not m_selectedGear, supplies the levels
        // read below.
        InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find( delegate (InventorySlot a){ return a.SlotItemType == (int)ItemType.Gear && ((HeroGear)a.SlotItem).AccountHeroGearId == m_selectedGear.AccountHeroGearId; });
        if(inventorySlot != null)
        {
            heroGear = inventorySlot.SlotItem as HeroGear;
        }
        else
        {
            EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find( delegate (EquippedHeroGear a){ return a.HeroGear.AccountHeroGearId == m_selectedGear.AccountHeroGearId; });
            heroGear = equippedHeroGear.HeroGear;
        }
        
        this.UpdateBattlePowerEvent();
        this.RefreshGear();

        // Below the maximum the gear stays selected. AttrEnchantLevel 4 with maximum 5 stays,
        // while 5 of 5 clears the selection.
        if (heroGear.AttrEnchantLevel < heroGear.MaxGearAttrEnchantLevel)
        {
            this.m_bIsDirect = true;
        }
        else
        {
            this.m_bIsDirect = false;
            this.m_selectedGear = null;
            heroGear = null;
            this.m_nSelectedItemIndex = -1;
        }

        this.OnChangeLeftToggleValue(this.m_nDisplayIndex, false);
    }

    /// <summary>
    /// 장비에 재능 강화 UDP 이벤트 수신 후 UI 갱신
    /// </summary>
    public void UpdateGearRuneEnchant()
    {
        HeroGear heroGear = null;
        // The gear is found the same way as in UpdateGearAttributeEnchant: inventory gear slots
        // first, then equipped gear.
        InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) { return a.SlotItemType == (int)ItemType.Gear && ((HeroGear)a.SlotItem).AccountHeroGearId == m_selectedGear.AccountHeroGearId; });
        if (inventorySlot != null)
        {
            heroGear = inventorySlot.SlotItem as HeroGear;
        }
        else
        {
            EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate (EquippedHeroGear a) { return a.HeroGear.AccountHeroGearId == m_selectedGear.AccountHeroGearId; });
            heroGear = equippedHeroGear.HeroGear;
        }

        this.UpdateBattlePowerEvent();
        this.RefreshGear();

        // bIsMax becomes true once any rune for this gear type, with a setting for this gear id
        // and grade, still has room. A rune the gear holds has room when its Value is below
        // MaxValue, e.g. 7 of 10; a rune it lacks has room when MaxValue is above 0.
        bool bIsMax = false;

        List<GearTypeRune> gearTypeRuneList = new List<GearTypeRune>();
        gearTypeRuneList.Clear();
        gearTypeRuneList = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);
        for(int i = 0; i < gearTypeRuneList.Count; i++)
        {
            int j = i;
            GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == gearTypeRuneList[j].RuneId);
            if (gearRuneEnchantSetting != null)
            {
                if(heroGear.HeroGearRuneList.Find(a => a.RuneId == gearTypeRuneList[j].RuneId) != null)
                {
                    if (heroGear.HeroGearRuneList.Find(a => a.RuneId == gearTypeRuneList[j].RuneId).Value < gearRuneEnchantSetting.MaxValue)
                    {
                        bIsMax = true;
                        break;
                    }
                }
                else
                {
                    if (gearRuneEnchantSetting.MaxValue > 0)
                    {
                        bIsMax = true;
                        break;
                    }
                }
            }
        }

        // True keeps the selection. False means every applicable rune is at its cap, so the gear,
        // rune, item index and runeSelecNum are all cleared.
        if (bIsMax)
        {
            this.m_bIsDirect = true;
        }
        else
        {
            this.m_bIsDirect = false;
            this.m_selectedGear = null;
            this.m_selectedRune = -1;
            heroGear = null;
            this.m_nSelectedItemIndex = -1;
            this.runeSelecNum = 0;
        }

        this.OnChangeLeftToggleValue(this.m_nDisplayIndex, false);
    }
    /// <summary>
    /// 장비 속성 교체 UDP 이벤트 수신 후 UI 갱신
    /// </summary>
    /// 
    public void UpdateChangeGearElemental(int nElementalId)
    {
        // The new elemental id is written to the selected gear. The selection is kept, and the
        // inventory toggle is reapplied rather than the display toggle.
        this.m_selectedGear.ElementalId = nElementalId;
        this.UpdateBattlePowerEvent();
        this.RefreshGear();

        this.m_bIsDirect = true;
        this.OnChangeInventoryToggleValue(this.m_nInventoryIndex);        
    }
    #endregion
}

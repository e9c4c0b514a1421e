using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public partial class PopupCharacterControl : MonoBehaviour
{
    /*#############################################################################
    #                                   Function                                  #
    #############################################################################*/
    #region 함수

    #region Coroutine

    private void NextSetPage(int nPage)
    {
        if (nPage == 0)
        {
            StartCoroutine(StartSetPage(1));
        }
        else if (nPage == 1)
        {
            StartCoroutine(StartSetPage(2));
        }
    }

    private void SetPage(int nPage)
    {
        if (m_arrPage[nPage] == false)
        {
            m_arrPage[nPage] = true;
            Transform trnfInven = m_trnfBg.Find("Display1/ImageInventory/List");

            Transform trnfGrid = trnfInven.Find("Grid" + nPage);
            for (int iii = 0; iii < 20; iii++)
            {
                int nSlotNo = (nPage * 20) + iii;

                Transform trnfSlot = (Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity)) as Transform;
                RectTransform rectSlot = trnfSlot.GetComponent<RectTransform>();
                rectSlot.name = "InvenItem" + nSlotNo.ToString("000");
                rectSlot.SetParent(trnfGrid);
                rectSlot.anchoredPosition3D = new Vector3(0f, 0f, 0f);
                rectSlot.offsetMax = new Vector2(0f, 1f);
                rectSlot.offsetMin = new Vector2(0f, 1f);
                rectSlot.localScale = new Vector3(1f, 1f, 1f);
                rectSlot.localEulerAngles = new Vector3(0f, 0f, 0f);

                Button btn = trnfSlot.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(ClickInventorySlot);
                btn.onClick.AddListener(PlayButtonSound);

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
                    InventorySlot invenSlot = m_character.InventoryList.Find((a) => { return a.SlotNo == nSlotNo; });
                    if (invenSlot != null)
                    {
                        if (invenSlot.SlotItemType == (int)InventorySlotListType.HeroGear)
                        {
                            DisplayInventoryHeroGear(trnfSlot, invenSlot);
                            InventorySlot disInvenSlot = m_invenList.Find((a) => { return a.SlotNo == nSlotNo; });
                            if (disInvenSlot != null)
                            {
                                CheckDisassembleInventorySlot(nSlotNo, true);
                            }
                        }
                        else if (invenSlot.SlotItemType == (int)InventorySlotListType.Item)
                        {
                            DisplayInventoryItem(trnfSlot, invenSlot);
                        }
                    }
                }
            }

            if (m_trnfBg.Find("Display1/Disassemble").gameObject.activeSelf == true)
            {
                VisibleAllHeroItems(true);
            }
        }
        else
        {
            UpdatePage(nPage);
        }
    }

    private void DisplayHeroItem(Transform trnfSlot, HeroItem heroItem, int nCnt)
    {
        if (heroItem.Owned == true)
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
        }

        trnfSlot.Find("TextCount").gameObject.SetActive(true);
        trnfSlot.Find("TextCount").GetComponent<Text>().text = nCnt.ToString();

        trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
        if (heroItem.Item.ItemType == (int)ItemType.Quest_Item)
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + ((heroItem.ItemId / 10) * 10));
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + ((heroItem.ItemId % 10).ToString("00")));
        }
        else
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("00"));
        }

        if (heroItem.Item.ItemType == (int)ItemType.Potion && HpCoolTime < 0f)
        {
            trnfSlot.Find("CoolTime").gameObject.SetActive(false);
        }

        if ((heroItem.Item.ItemType == (int)ItemType.Potion || heroItem.Item.ItemType == (int)ItemType.JobChangePotion) && heroItem.Item.CsRequiredHeroLevel != null
            && heroItem.Item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
        }
        else
        {
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
        }
    }

    private System.Collections.IEnumerator LoadSpriteAsync(Transform trnf, string sBundleName, string sSpriteName)
    {
        Debug.Log(sBundleName + "    " + sSpriteName);
        AssetBundleRequest resReq = Config.instance.GetAssetBundleFromDic(sBundleName).LoadAssetAsync<Sprite>(sSpriteName);
        yield return resReq;

        Debug.Log(resReq.asset);
        trnf.GetComponent<Image>().sprite = resReq.asset as Sprite;
    }

    private void DisplayHeroGear(Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true)
    {
        if (heroGear.Identified == true)
        {
            if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0)
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(true);
                trnfSlot.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
            }
            else
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            }

            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();

            if (trnfSlot.Find("Value") != null)
            {
                trnfSlot.Find("Value").gameObject.SetActive(heroGear.EnchantLevel != 0);
                trnfSlot.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], heroGear.EnchantLevel);
            }

            if (heroGear.Owned == true)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            { 
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }

            if (bBattlePoint == true)
            { 
                // Check '▲'
                if (heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
                {
                    trnfSlot.Find("UpDown").gameObject.SetActive(false);
                }
                else
                {
                    int nSlotId = heroGear.EquippedSlotId;
                    HeroGear hgEquipped = m_character.GetEquippedHeroGear(nSlotId);
                    HeroGear hgEquippedSub = null;
                    if (nSlotId == 2 || nSlotId == 4)
                    {
                        hgEquippedSub = m_character.GetEquippedHeroGear(nSlotId + 1);
                        if (hgEquipped != null)
                        {
                            if (hgEquippedSub == null || hgEquipped.BattlePoint > hgEquippedSub.BattlePoint)
                            {
                                hgEquipped = hgEquippedSub;
                            }
                        }
                    }

                    if (hgEquipped == null && heroGear.EquippedSlotId != (int)ItemClass.Left_Hand)
                    {
                        trnfSlot.Find("UpDown").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                    }
                    else
                    {
                        int nBp = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);
                        if (nBp > Config.instance.SelectedPlayCharacter.BattlePower)
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                        }
                        else if (nBp < Config.instance.SelectedPlayCharacter.BattlePower)
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(false);
                            trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(true);
                        }
                        else
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                trnfSlot.Find("UpDown").gameObject.SetActive(false);
            }

            if (Config.instance.SelectedPlayCharacter.IsWearable(heroGear) == true)
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            }
            else
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
            }

            SetTierTextColor(trnfSlot.Find("TextCount"), heroGear.Tier);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));

            if (trnfSlot.Find("ImageItemDis") != null)
            {
                trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
                trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(false);
                trnfSlot.Find("ImageItemDis/ImageDis").gameObject.SetActive(false);
            }
        }
        else
        {
            trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);

            if (heroGear.Owned == true)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }

            trnfSlot.Find("UpDown").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            trnfSlot.Find("TextCount").gameObject.SetActive(false);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfSlot.Find("ImageItemDis").gameObject.SetActive(true);
            trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(true);
            trnfSlot.Find("ImageItemDis/ImageDis").gameObject.SetActive(false);
        }
    }

    private void DisplayInventoryItem(Transform trnfSlot, InventorySlot inventorySlot)
    {
        HeroItem heroItem = inventorySlot.SlotItem as HeroItem;
        DisplayHeroItem(trnfSlot, heroItem, inventorySlot.Count);

        if (m_trnfBg.Find("Display1/ImageCenterBackground/Disassemble").gameObject.activeSelf == true)
        {
            VisibleAllHeroItem(inventorySlot.SlotNo, true);
        }
    }

    private void DisplayInventoryHeroGear(Transform trnfSlot, InventorySlot inventorySlot)
    {
        HeroGear heroGear = inventorySlot.SlotItem as HeroGear;
        DisplayHeroGear(trnfSlot, heroGear);

        if (m_trnfBg.Find("Display1/ImageCenterBackground/Disassemble").gameObject.activeSelf == true)
        {
            InventorySlot disInvenSlot = m_invenList.Find((a) => { return a.SlotNo == inventorySlot.SlotNo; });
            if (disInvenSlot != null)
            {
                CheckDisassembleInventorySlot(inventorySlot.SlotNo, true);
            }
        }
    }

    public void ClickInventorySlot()
    {
        int nSlotNo = int.Parse(EventSystem.current.currentSelectedGameObject.name.Substring(EventSystem.current.currentSelectedGameObject.name.Length - 3));
        InventorySlot invenSlot = m_character.GetInventorySlot(nSlotNo);

        InstantiatePopCharcPopupCtrl(false);

        if (invenSlot == null)
        {
            if (nSlotNo >= m_character.InventorySlotCount)
            {
                m_popCharcPopupCtrl.OpenExtendSlot(nSlotNo);
            }
        }
        else if (invenSlot.SlotItemType == (int)InventorySlotListType.HeroGear)
        {
            if (m_trnfBg.Find("Display1/Disassemble").gameObject.activeSelf == true)
            {
                if (((HeroGear)invenSlot.SlotItem).Identified == true)
                {
                    OnClickAddDisassembleGear(invenSlot.SlotNo);
                }
            }
            else
            {
                m_popCharcPopupCtrl.OpenInventoryHeroGearInfo(invenSlot);
            }
        }
        else
        {
            var item = invenSlot.SlotItem as HeroItem;

            if (item.Item.ItemType == (int)ItemType.Potion && HpCoolTime > 0f)
                return;

            if (!m_trnfBg.Find("Display1/Disassemble").gameObject.activeSelf)
                m_popCharcPopupCtrl.OpenInventoryHeroItemInfo(invenSlot);
        }
    }

    private void InitiateSlot(Transform trnfSlot)
    {
        trnfSlot.Find("ImageOption").gameObject.SetActive(false);

        trnfSlot.Find("ImageEquipment").gameObject.SetActive(false);
        trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
        trnfSlot.Find("UpDown").gameObject.SetActive(false);
        trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
        trnfSlot.Find("TextCount").gameObject.SetActive(false);
        trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
    }

    public void OnArrangeInventory()
    {
        if (m_isUse == true)
        {
            return;
        }

        if (m_trnfBg.Find("Display1/Disassemble").gameObject.activeSelf == true)
        {
            CloseDisassemble();
        }

        ArrangeInventory.Invoke(1);
    }

    public void OpenDisassemble()
    {
        Transform trnfDisassemble = m_trnfBg.Find("Display1/ImageCenterBackground/Disassemble/Image");
        trnfDisassemble.Find("Toggle0").GetComponent<Toggle>().isOn = true;

        VisibleAllHeroItems(true);

        SetInventoryVisible(false);
    }

    public void CloseDisassemble()
    {
        Transform trnfDisassemble = m_trnfBg.Find("Display1/ImageCenterBackground/Disassemble/Image");
        trnfDisassemble.Find("Toggle0").GetComponent<Toggle>().isOn = false;
        trnfDisassemble.Find("Toggle1").GetComponent<Toggle>().isOn = false;
        trnfDisassemble.Find("Toggle2").GetComponent<Toggle>().isOn = false;
        trnfDisassemble.Find("Toggle3").GetComponent<Toggle>().isOn = false;
        trnfDisassemble.Find("Toggle4").GetComponent<Toggle>().isOn = false;

        foreach (InventorySlot invenSlot in m_invenList)
        {
            CheckDisassembleInventorySlot(invenSlot.SlotNo, false);
        }
        m_invenList.Clear();

        VisibleAllHeroItems(false);

        SetInventoryVisible(true);
    }

    public void OnValueChangedCheckGrade(Toggle toggle)
    {
        int nGrade = int.Parse(toggle.name.Substring(toggle.name.Length - 1)) + 1;
        if (toggle.isOn == true)
        {
            AddDisassembleList(nGrade);
        }
        else
        {
            RemoveDisassembleList(nGrade);
        }
    }

    private void AddDisassembleList(int nGrade)
    {
        List<InventorySlot> alist = Config.instance.SelectedPlayCharacter.InventoryList.FindAll((a) => { return a.SlotItemType == (int)InventorySlotListType.HeroGear && ((HeroGear)a.SlotItem).Grade == nGrade && ((HeroGear)a.SlotItem).Identified == true; });
        foreach (InventorySlot invenSlot in alist)
        {
            if (m_invenList.Count == 20)
            {
                break;
            }

            if (m_invenList.Find((a) => { return a.SlotNo == invenSlot.SlotNo; }) == null)
            {
                m_invenList.Add(invenSlot);
                CheckDisassembleInventorySlot(invenSlot.SlotNo, true);
            }
        }

        UpdateDisassembleList();
    }
    
    private void RemoveDisassembleList(int nGrade)
    {
        List<InventorySlot> alist = m_invenList.FindAll((a) => { return ((HeroGear)a.SlotItem).Grade == nGrade; });
        foreach (InventorySlot invenSlot in alist)
        {
            CheckDisassembleInventorySlot(invenSlot.SlotNo, false);
        }

        m_invenList.RemoveAll((a) => { return ((HeroGear)a.SlotItem).Grade == nGrade; });

        UpdateDisassembleList();
    }

    public void CheckDisassembleInventorySlot(int nSlotNo, bool bCheck)
    {
        Transform trnfInven = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + (nSlotNo / 20).ToString());

        if (trnfInven.Find("InvenItem" + nSlotNo.ToString("000") + "/ImageItemDis") != null)
        {
            trnfInven.Find("InvenItem" + nSlotNo.ToString("000") + "/ImageItemDis").gameObject.SetActive(bCheck);
            trnfInven.Find("InvenItem" + nSlotNo.ToString("000") + "/ImageItemDis/ImageDis").gameObject.SetActive(bCheck);
        }
    }

    private void UpdateDisassembleList()
    {
        Transform trnfGrid = m_trnfBg.Find("Display1/ImageCenterBackground/Disassemble/Grid");
        for (int iii = 0; iii < 20; iii++)
        {
            Transform trnfSlot = trnfGrid.Find("InvenItem" + iii.ToString("00"));
            Button btn = trnfSlot.GetComponent<Button>();
            btn.onClick.RemoveAllListeners();

            ResetSlot(trnfSlot);

            if (iii < m_invenList.Count)
            {
                DisplayHeroGear(trnfSlot, (m_invenList[iii].SlotItem as HeroGear));
                btn.onClick.AddListener(OnRemoveDisassemble);
            }
        }

        UpdateDisassembleMagicPowder();
    }

    public void OnRemoveDisassemble()
    {
        Debug.Log("OnRemoveDisassemble");
        int nIndex = int.Parse(EventSystem.current.currentSelectedGameObject.name.Substring(EventSystem.current.currentSelectedGameObject.name.Length - 2));
        InventorySlot invenSlot = m_invenList[nIndex];
        m_invenList.RemoveAt(nIndex);
        UpdateDisassembleList();
        CheckDisassembleInventorySlot(invenSlot.SlotNo, false);
    }

    public void OnClickAddDisassembleGear(int nSlotNo)
    {
        Debug.Log("OnClickAddDisassembleGear");
        if (m_invenList.Count >= 20)
        {
            return;
        }

        InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find((a) => { return a.SlotNo == nSlotNo; });
        if (m_invenList.Find((a) => { return a.SlotNo == invenSlot.SlotNo; }) == null)
        {
            m_invenList.Add(invenSlot);
            CheckDisassembleInventorySlot(invenSlot.SlotNo, true);
            UpdateDisassembleList();
        }

        UpdateDisassembleMagicPowder();
    }

    public void OnClickRemoveDisassembleGear()
    {
        int nIndex = int.Parse(EventSystem.current.currentSelectedGameObject.name.Substring(EventSystem.current.currentSelectedGameObject.name.Length - 2));

        if (nIndex < m_invenList.Count)
        {
            InventorySlot invenSlot = m_invenList[nIndex];
            m_invenList.Remove(invenSlot);

            CheckDisassembleInventorySlot(invenSlot.SlotNo, false);
            UpdateDisassembleList();
        }

        UpdateDisassembleMagicPowder();
    }

    private void UpdateDisassembleMagicPowder()
    {
        int nCurMagic = 0;
        foreach (InventorySlot invenSlot in m_invenList)
        {
            nCurMagic += ((HeroGear)invenSlot.SlotItem).MagicPowderCount;
        }

        m_trnfBg.Find("Display1/Disassemble/Image/TextCur").GetComponent<Text>().text = (Config.instance.SelectedPlayCharacter.MagicPowder).ToString("#,##0");
        m_trnfBg.Find("Display1/Disassemble/Image/TextAdd").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_041"], nCurMagic.ToString("#,##0"));
    }

    private void ResetSlot(Transform trnfSlot)
    {
        trnfSlot.Find("ImageOption").gameObject.SetActive(false);
        trnfSlot.Find("ImageEquipment").gameObject.SetActive(false);
        trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
        trnfSlot.Find("UpDown").gameObject.SetActive(false);
        trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
        trnfSlot.Find("TextCount").gameObject.SetActive(false);
        
        if (trnfSlot.Find("InvenItem/Value") != null)
        {
            trnfSlot.Find("InvenItem/Value").gameObject.SetActive(false);
        }
        if (trnfSlot.Find("Value") != null)
        {
            trnfSlot.Find("Value").gameObject.SetActive(false);
        }

        trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");

        Transform trnf = trnfSlot.Find("ImageItemDis");
        if (trnf != null)
        {
            trnf.gameObject.SetActive(false);
        }
    }

    private void VisibleAllHeroItems(bool Visible)
    {
        foreach (InventorySlot invenSlot in Config.instance.SelectedPlayCharacter.InventoryList)
        {
            if (invenSlot.SlotItemType != (int)InventorySlotListType.HeroGear)
            {
                Transform trnfInvenSlot = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + (invenSlot.SlotNo / 20).ToString());

                if (trnfInvenSlot.Find("InvenItem" + invenSlot.SlotNo.ToString("000") + "/ImageItemDis") != null)
                {
                    trnfInvenSlot.Find("InvenItem" + invenSlot.SlotNo.ToString("000") + "/ImageItemDis").gameObject.SetActive(Visible);
                }
            }
        }
    }

    private void VisibleAllHeroItem(int nSlotNo, bool Visible)
    {
        Transform trnfInvenSlot = m_trnfBg.Find("Display1/ImageInventory/List/Grid" + (nSlotNo / 20).ToString());

        if (trnfInvenSlot.Find("InvenItem" + nSlotNo.ToString("000") + "/ImageItemDis") != null)
        {
            trnfInvenSlot.Find("InvenItem" + nSlotNo.ToString("000") + "/ImageItemDis").gameObject.SetActive(Visible);
        }
    }

    private void OnPutOnGear(int nSlotId, string sAccountHeroGearId)
    {
        PutOnGear.Invoke(nSlotId, sAccountHeroGearId);
        m_popCharcPopupCtrl.CloseHeroGearInfo();
    }

    private void OnTakeOffGear(int nSlotId)
    {
        TakeOffGear.Invoke(nSlotId);
        m_popCharcPopupCtrl.CloseHeroGearInfo();    // 장비창으로 돌아가기
    }

    public void UpdateUnequipGear(int nEquipSlotId, int nInvenSlotNo)
    {
        UpdatePlayerEquipment(nEquipSlotId);

        UpdateEquippedSlot(nEquipSlotId);

        UpdateInventorySlot(nInvenSlotNo);

        UpdateGearBuff();
    }

    public void UpdateEquipGear(int nEquipSlotId, bool bRemoveShield, int nRemoveSlotNo, int[] nAddSlots)
    {
        if (m_nDv == 1)//화면1 에서만
        {
            UpdatePlayerEquipment(nEquipSlotId);
        
            UpdateEquippedSlot(nEquipSlotId);

            // 방패
            if (bRemoveShield == true)
            {
                UpdatePlayerEquipment(7);

                UpdateEquippedSlot(7);
            }

            UpdateInventorySlot(nRemoveSlotNo);

            for (int iii = 0; iii < nAddSlots.Length; iii++)
            {
                UpdateInventorySlot(nAddSlots[iii]);
            }

            UpdateGearBuff();
        }
        else//화면 2
        {
            UpdatePlayerEquipment(nEquipSlotId);

            // 방패
            if (bRemoveShield == true)
            {
                UpdatePlayerEquipment(7);
            }
        }
    }

    private void UpdatePlayerEquipment(int nSlotId)
    {
        GameObject goPlayer = GameObject.Find("Player");

        if (goPlayer != null)
        {
            SwitchEquipment sEquip = goPlayer.GetComponent<SwitchEquipment>();
            EquippedHeroGear ehg = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear a) => { return a.SlotId == nSlotId; });
            if (ehg == null)
            {
                if (sEquip != null)
                {
                    sEquip.ChangeEquipment(nSlotId, 0, 0);
                }
            }
            else
            {
                if (sEquip != null)
                {
                    sEquip.ChangeEquipment(nSlotId, ehg.HeroGear.GearId, ehg.HeroGear.EnchantLevel);
                }
            }
        }
    }
    #endregion

    #endregion
    //#############################################################################
    //                                Function End                                #
    //#############################################################################
    //*****************************************************************************
}

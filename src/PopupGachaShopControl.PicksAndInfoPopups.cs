/*
 * Handles the gacha shop popup's page switching, pick requests, warehouse withdrawals and item
 * detail panels. Page handlers turn on the page toggle, store the current page and build the
 * following page ahead of time. Pick, arrange and withdraw methods share the _isReceive flag as a
 * gate: each returns at once while it is false. The pick methods check the diamond balance and
 * free room before clearing the flag and showing the FakeBackground object. The Open...Info
 * methods call DisplayPopupEquipmentInfo, switch the sub-panels under EquipmentInfo on or off,
 * fill the visible one and rewire its close and out buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class PopupGachaShopControl : MonoBehaviour
{
    private void OnPetInventoryPageChange(int nPage)
    {
        // Skips all work when the requested page is already current, so a repeated call for the
        // same page does no toggle change or page build.
        if (_pagePetInventory != nPage)
        {
            // The toggle is found by appending the page number, as passed in, to the name Toggle,
            // so the toggle names must match the page indices callers use.
            _panelBackground.Find("Displays/Display2/ImageInventory/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            _pagePetInventory = nPage;
            // Pages hold 20 slots each, so the page count is the slot count divided by 20 and
            // rounded up; 45 slots gives 2.25, which rounds up to 3 pages.
            int nPageCount = Mathf.CeilToInt(((float)Config.instance.GameConfig.PetInventorySlotCount) / 20f);
            // Builds the page after the one being shown in advance; with 3 pages, pages 0 and 1
            // build their successor and page 2, the last, builds nothing.
            if (nPage < (nPageCount - 1))
            {
                this.CreatePetInventoryPage(nPage + 1);
            }
        }
    }

    /// <summary>
    /// Same flow as the pet inventory pager, but driven by PickPetWarehouseSlotCount and the
    /// warehouse toggles under ImageWarehouse.
    /// </summary>
    private void OnPetWarehousePageChange(int nPage)
    {
        if (_pagePetWarehouse != nPage)
        {
            _panelBackground.Find("Displays/Display2/ImageWarehouse/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            _pagePetWarehouse = nPage;
            // With 30 warehouse slots, 30 / 20 = 1.5 rounds up to 2 pages, so only page 0 builds
            // page 1 ahead of time.
            int nPageCount = Mathf.CeilToInt(((float)Config.instance.GameConfig.PickPetWarehouseSlotCount) / 20f);
            if (nPage < (nPageCount - 1))
            {
                this.CreatePetWarehousePage(nPage + 1);
            }
        }
    }

    /// <summary>
    /// Requests a ten-item pick for the category in m_nGachaCategoryIndex after checking the
    /// diamond balance and warehouse room; a tap while _isReceive is false is dropped.
    /// </summary>
    private void OnPick10xItem()
    {
        if (!_isReceive)
        {
            return;
        }

        // The balance must be at least Pick10xUnOwnDia, so an equal balance passes and one diamond
        // less fails. On failure the FakeBackground is hidden, the item box closed and the get-way
        // popup opened.
        if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick10xUnOwnDia)
        {
            Config.instance.SendTrackEvent("Abandon Shop", null);
            _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(false);
            this.ClosePopupItemBox();

            // 가챠상점 팝업 닫기
            _gameUI.OpenGetWayPopup(ShortageItem.Dia, new UnityAction(_gameUI.CloseGachaMarketPopup));
            return;
        }

        // Ten results must fit: with 100 warehouse slots and 91 products held, 91 + 10 = 101
        // exceeds 100 and the toast is shown instead of sending.
        if ((this._character.PickProductList.Count + 10) > Config.instance.GameConfig.PickWarehouseSlotCount)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
            return;
        }
        this.ClosePopupItemBox();
        // The FakeBackground is shown before the request is sent, whereas both refusal paths above
        // leave it off.
        _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(true);

        this._gameUI.SendPickTenProduct(m_nGachaCategoryIndex);
        // _isPick1x records a ten-pick. _isReceive stays false when this method returns, so every
        // gated method here returns early until other code sets it back to true.
        _isPick1x = false;
        _isReceive = false;
    }

    /// <summary>
    /// Withdraws the selected warehouse slot into the inventory. _isReceive is cleared and then
    /// restored to true on every path, so the lasting guard against a second withdraw is
    /// _isMoveItem, which is set once the request is sent and never cleared here.
    /// </summary>
    private void OnPutItemInventory()
    {
        if (!_isReceive)
        {
            return;
        }
        _isReceive = false;
        if (_isMoveItem)
        {
            _isReceive = true;
            return;
        }
        // Only slots whose SlotItemType is 1 need a free inventory slot; for those, an inventory
        // count at or above InventorySlotCount shows a toast, and every other type goes straight
        // to the request.
        if ((_selectedInventorySlot.SlotItemType == 1) && (_character.InventoryList.Count >= _character.InventorySlotCount))
        {
            _isReceive = true;
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_009"], 0, ToastPosition.Center);
        }
        else
        {
            _isReceive = true;
            // Sends the selected slot's whole stack count together with its slot number.
            _gameUI.SendPickWarehouseWithdrawItem(_selectedInventorySlot.Count, _selectedInventorySlot.SlotNo);
            _isMoveItem = true;
        }
        // Runs after both the full-inventory toast and the send, so the detail panel closes either
        // way; only the _isMoveItem early return leaves it open.
        this.CloseEquipmentInfo();
    }

    /// <summary>
    /// Refreshes lock image, button state and remaining-exchange text for each product card in one
    /// bottom display. bottomNum picks the DisplayBottom panel and the products whose Division is
    /// bottomNum + 1, so bottomNum 0 shows Division 1.
    /// </summary>
    private void OnRefreshDisplay1Items(int bottomNum)
    {
        Transform transform = _panelBackground.Find("Displays/Display2/DisplayBottom" + bottomNum + "/Scroll View/Viewport/Content");
        List<PickPointExchangeProduct> list = Config.instance.PickPointExchangeProductList.FindAll(a => a.Division == (bottomNum + 1));

        // The loop counts the content's children but indexes the filtered list, so the list must
        // hold at least as many products as there are cards; each card is then found by product
        // id, not by child position.
        for (int i = 0; i < transform.childCount; i++)
        {
            // Products costing more points than the character holds get the lock image and a
            // disabled button; affordable ones have the lock image hidden and the button enabled.
            if (list[i].PickPoint > _character.PickPoint)
            {
                transform.Find("item" + list[i].ProductId + "/ButtonGetItem/Image").gameObject.SetActive(true);
                transform.Find("item" + list[i].ProductId + "/ButtonGetItem").GetComponent<Button>().interactable = false;
            }
            else
            {
                transform.Find("item" + list[i].ProductId + "/ButtonGetItem/Image").gameObject.SetActive(false);
                transform.Find("item" + list[i].ProductId + "/ButtonGetItem").GetComponent<Button>().interactable = true;
            }
            // Remaining exchanges are LimitCount minus ExchangedCount, for example 5 - 2 = 3,
            // inserted into the A21_TXT_055 format string.
            transform.Find("item" + list[i].ProductId + "/ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], list[i].LimitCount - list[i].ExchangedCount);
        }
    }

    /// <summary>
    /// Item warehouse pager under Display1, following the same flow as the pet pagers with
    /// PickWarehouseSlotCount and SetWarehousePage.
    /// </summary>
    private void OnWarehousePageChange(int nPage)
    {
        if (_pageItemWarehouse != nPage)
        {
            _panelBackground.Find("Displays/Display1/ImageLeftBg/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            _pageItemWarehouse = nPage;
            int nPageCount = (int)Mathf.Ceil(((float)Config.instance.GameConfig.PickWarehouseSlotCount) / 20f);
            if (nPage < (nPageCount - 1))
            {
                this.SetWarehousePage(nPage + 1);
            }
        }
    }

    /// <summary>
    /// Fills the equipment detail popup for gear from a slot. The slot item is cast with as, so the
    /// slot must hold a HeroGear; any other item leaves item null and the Identified read throws.
    /// </summary>
    private void OpenInventoryHeroGearInfo(InventorySlot inven, bool isInven)
    {
        this.DisplayPopupEquipmentInfo();
        HeroGear item = inven.SlotItem as HeroGear;
        Transform trnfImageOpt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trnfImageEqmt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfImageItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfImageQuest = _panelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Transform trnfImageUndefined = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
        this.InitGearString();
        // Identified gear shows the options and equipment panels and lets DisplayHeroGear fill
        // them; unidentified gear gets only the undefined-item panel, filled here with name, icon,
        // tier and hand labels.
        if (item.Identified)
        {
            trnfImageOpt.gameObject.SetActive(true);
            trnfImageEqmt.gameObject.SetActive(true);
            trnfImageItem.gameObject.SetActive(false);
            trnfImageQuest.gameObject.SetActive(false);
            trnfImageUndefined.gameObject.SetActive(false);
            // isInven is true for a slot from the inventory; the Out button, which calls
            // OnPutItemInventory, is shown only when isInven is false.
            if (!isInven)
            {
                trnfImageEqmt.Find("Buttons/ButtonOut").gameObject.SetActive(true);
            }
            else
            {
                trnfImageEqmt.Find("Buttons/ButtonOut").gameObject.SetActive(false);
            }
            // Listeners are cleared before adding because the panels are reused across openings;
            // without the removal each opening would stack another CloseEquipmentInfo or
            // OnPutItemInventory call on the same button.
            trnfImageEqmt.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfImageEqmt.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });
            trnfImageEqmt.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfImageEqmt.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(delegate { this.OnPutItemInventory(); });
            this.DisplayHeroGear(item, true);
        }
        else
        {
            Transform trnfUndefinedItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
            trnfUndefinedItem.gameObject.SetActive(true);
            trnfImageOpt.gameObject.SetActive(false);
            trnfImageEqmt.gameObject.SetActive(false);
            trnfImageItem.gameObject.SetActive(false);
            trnfImageQuest.gameObject.SetActive(false);
            trnfUndefinedItem.Find("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], item.ItemName);
            Transform trnfItem = trnfUndefinedItem.Find("Item");
            // The icon is loaded from the gui_equipments bundle by GearId, so GearId 1203 loads
            // eqmt_1203, while the frame below is always grd_01 whatever the gear.
            trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + item.GearId);
            if (item.Owned)
            {
                trnfItem.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfItem.Find("ImageBelong").gameObject.SetActive(false);
            }
            trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfItem.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], item.Tier);
            // Gear types below 200 show the hand label, its image and the gear type name, with
            // A03_TXT_206 for two-handed gear and A03_TXT_205 otherwise; types of 200 and above
            // hide all three.
            if (item.GearType < 200)
            {
                trnfItem.Find("TextHand").gameObject.SetActive(true);
                trnfItem.Find("Image").gameObject.SetActive(true);
                trnfItem.Find("TextWeapon").gameObject.SetActive(true);
                if (item.TwoHand)
                {
                    trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
                }
                else
                {
                    trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
                }
                trnfItem.Find("TextWeapon").GetComponent<Text>().text = item.GearTypeName;
            }
            else
            {
                trnfItem.Find("TextHand").gameObject.SetActive(false);
                trnfItem.Find("Image").gameObject.SetActive(false);
                trnfItem.Find("TextWeapon").gameObject.SetActive(false);
            }
            trnfUndefinedItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfUndefinedItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });

        }
    }

    /// <summary>
    /// Fills the detail popup for a non-gear item from a slot; the cast needs a HeroItem, and the
    /// shown count comes from the slot rather than the item.
    /// </summary>
    private void OpenInventoryHeroItemInfo(InventorySlot inven, bool isInven)
    {
        this.DisplayPopupEquipmentInfo();
        HeroItem item = inven.SlotItem as HeroItem;
        Transform trnfImageOpt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trnfImageEqmt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfImageItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfImageQuest = _panelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Transform trnfImageUndefined = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
        // ItemType 14 routes to the quest panel and DisplayQuestHeroItemInfo; every other type
        // uses the general item panel, where In is always hidden and Out follows isInven as in the
        // gear version.
        if (item.Item.ItemType == 14)
        {
            trnfImageOpt.gameObject.SetActive(false);
            trnfImageEqmt.gameObject.SetActive(false);
            trnfImageItem.gameObject.SetActive(false);
            trnfImageQuest.gameObject.SetActive(true);
            trnfImageUndefined.gameObject.SetActive(false);
            this.DisplayQuestHeroItemInfo(item, inven.Count, item.Owned);
        }
        else
        {
            trnfImageOpt.gameObject.SetActive(false);
            trnfImageEqmt.gameObject.SetActive(false);
            trnfImageItem.gameObject.SetActive(true);
            trnfImageQuest.gameObject.SetActive(false);
            trnfImageUndefined.gameObject.SetActive(false);
            trnfImageItem.Find("Buttons/ButtonIn").gameObject.SetActive(false);
            if (!isInven)
            {
                trnfImageItem.Find("Buttons/ButtonOut").gameObject.SetActive(true);
            }
            else
            {
                trnfImageItem.Find("Buttons/ButtonOut").gameObject.SetActive(false);
            }
            this.DisplayHeroItem(item, inven.Count, item.Owned);
        }
        // These run in both branches: the sell count text is hidden and the item panel height
        // reset to 662, so the 720 height a gacha view may have set does not carry over.
        trnfImageItem.Find("SellDiv/TextCount").gameObject.SetActive(false);
        trnfImageItem.GetComponent<LayoutElement>().preferredHeight = 662f;
        // Close buttons on both the item and quest panels are rewired, whichever of the two is
        // visible.
        trnfImageItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageQuest.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });
        trnfImageQuest.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });
        trnfImageItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(delegate { this.OnPutItemInventory(); });
    }

    /// <summary>
    /// Gacha result version of the gear popup, with the same identified and unidentified layouts as
    /// the inventory version; the gear is passed in directly instead of read from a slot, and In
    /// and Out are both hidden.
    /// </summary>
    private void OpenGachaHeroGearInfo(HeroGear gear)
    {
        this.DisplayPopupEquipmentInfo();
        HeroGear item = gear;
        Transform trnfImageOpt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trnfImageEqmt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfImageItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfImageQuest = _panelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Transform trnfImageUndefined = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
        this.InitGearString();
        if (item.Identified)
        {
            trnfImageOpt.gameObject.SetActive(true);
            trnfImageEqmt.gameObject.SetActive(true);
            trnfImageItem.gameObject.SetActive(false);
            trnfImageQuest.gameObject.SetActive(false);
            trnfImageUndefined.gameObject.SetActive(false);
            trnfImageEqmt.Find("Buttons/ButtonIn").gameObject.SetActive(false);
            trnfImageEqmt.Find("Buttons/ButtonOut").gameObject.SetActive(false);

            trnfImageEqmt.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfImageEqmt.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });
            // Out is still wired to OnPutItemInventory as in the inventory version, while it stays
            // hidden.
            trnfImageEqmt.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfImageEqmt.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(delegate { this.OnPutItemInventory(); });
            this.DisplayHeroGear(item, true);
        }
        else
        {
            Transform trnfUndefinedItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
            trnfUndefinedItem.gameObject.SetActive(true);
            trnfImageOpt.gameObject.SetActive(false);
            trnfImageEqmt.gameObject.SetActive(false);
            trnfImageItem.gameObject.SetActive(false);
            trnfImageQuest.gameObject.SetActive(false);
            trnfUndefinedItem.Find("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], item.ItemName);
            Transform trnfItem = trnfUndefinedItem.Find("Item");
            trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + item.GearId);
            if (item.Owned)
            {
                trnfItem.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfItem.Find("ImageBelong").gameObject.SetActive(false);
            }
            trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfItem.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], item.Tier);
            if (item.GearType < 200)
            {
                trnfItem.Find("TextHand").gameObject.SetActive(true);
                trnfItem.Find("Image").gameObject.SetActive(true);
                trnfItem.Find("TextWeapon").gameObject.SetActive(true);
                if (item.TwoHand)
                {
                    trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
                }
                else
                {
                    trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
                }
                trnfItem.Find("TextWeapon").GetComponent<Text>().text = item.GearTypeName;
            }
            else
            {
                trnfItem.Find("TextHand").gameObject.SetActive(false);
                trnfItem.Find("Image").gameObject.SetActive(false);
                trnfItem.Find("TextWeapon").gameObject.SetActive(false);

            }
            trnfUndefinedItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfUndefinedItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });
            trnfUndefinedItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfUndefinedItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(delegate { this.OnPutItemInventory(); });
        }
    }

    /// <summary>
    /// Gacha result version of the item popup, taking the count as a parameter; for non-quest items
    /// In and Out are both hidden.
    /// </summary>
    private void OpenGachaHeroItemInfo(HeroItem item, int nCount)
    {
        this.DisplayPopupEquipmentInfo();
        HeroItem heroItem = item;
        Transform trnfImageOpt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trnfImageEqmt = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfImageItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfImageQuest = _panelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Transform trnfImageUndefined = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
        if (heroItem.Item.ItemType == 14)
        {
            trnfImageOpt.gameObject.SetActive(false);
            trnfImageEqmt.gameObject.SetActive(false);
            trnfImageItem.gameObject.SetActive(false);
            trnfImageQuest.gameObject.SetActive(true);
            trnfImageUndefined.gameObject.SetActive(false);
            this.DisplayQuestHeroItemInfo(heroItem, nCount, heroItem.Owned);
        }
        else
        {
            trnfImageOpt.gameObject.SetActive(false);
            trnfImageEqmt.gameObject.SetActive(false);
            trnfImageItem.gameObject.SetActive(true);
            trnfImageQuest.gameObject.SetActive(false);
            trnfImageUndefined.gameObject.SetActive(false);
            trnfImageItem.Find("Buttons/ButtonIn").gameObject.SetActive(false);
            trnfImageItem.Find("Buttons/ButtonOut").gameObject.SetActive(false);
            this.DisplayHeroItem(heroItem, nCount, heroItem.Owned);
        }
        // Counts above 1 show the sell count text and grow the item panel to 720; a count of 0 or
        // 1 hides it and uses 662. Both cases act on the item panel even when the quest panel is
        // the one shown.
        if (nCount > 1)
        {
            trnfImageItem.Find("SellDiv/TextCount").gameObject.SetActive(true);
            trnfImageItem.GetComponent<LayoutElement>().preferredHeight = 720f;
        }
        else
        {
            trnfImageItem.Find("SellDiv/TextCount").gameObject.SetActive(false);
            trnfImageItem.GetComponent<LayoutElement>().preferredHeight = 662f;
        }
        trnfImageItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageQuest.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });
        trnfImageQuest.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { this.CloseEquipmentInfo(); });
        trnfImageItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(delegate { this.OnPutItemInventory(); });
    }

    /// <summary>
    /// Fits an event trigger callback signature; the BaseEventData argument is ignored and the
    /// fixed BTN sound key is played.
    /// </summary>
    private void PlayButtonSound(BaseEventData data)
    {
        OnPlaySound("BTN");
    }

    /// <summary>
    /// Same pattern for toggles, playing the CHK sound key.
    /// </summary>
    private void PlayToggleSound(BaseEventData data)
    {
        OnPlaySound("CHK");
    }

    /// <summary>
    /// Hides the overlays on a slot so it can show new content; pet slots and item slots have
    /// different child sets, chosen by isPet, which defaults to false.
    /// </summary>
    private void ResetSlot(Transform trnfSlot, bool isPet = false)
    {
        if (isPet)
        {
            trnfSlot.Find("ImageDim").gameObject.SetActive(false);
            trnfSlot.Find("ImageLock").gameObject.SetActive(false);
            trnfSlot.Find("ImagePet").gameObject.SetActive(false);
            trnfSlot.Find("Soulbound").gameObject.SetActive(false);
            trnfSlot.Find("TextLevel").gameObject.SetActive(false);
        }
        else
        {
            trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(false);
            trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            trnfSlot.Find("UpDown").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            trnfSlot.Find("TextCount").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
            // The nested Image is hidden on its own too, so it stays off when ImageItemDis is
            // later shown again.
            trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(false);
            // Item slot frames go back to the default grd_01 sprite, the same frame the
            // undefined-gear panel uses.
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
        }
    }

    /// <summary>
    /// Arrange requests share the _isReceive gate with the pick methods; the flag is cleared before
    /// the send, so further taps are ignored until it is set back.
    /// </summary>
    private void SendArrangePetInventory()
    {
        if (!_isReceive)
        {
            return;
        }
        _isReceive = false;
        this.OnSendArrangePetInventory();
    }

    /// <summary>
    /// Same gate pattern for arranging the pet pick warehouse.
    /// </summary>
    private void SendArrangePickPetWarehouse()
    {
        if (!_isReceive)
        {
            return;
        }
        _isReceive = false;
        this.OnSendArrangePickPetWarehouse();
    }

    /// <summary>
    /// Single costume pick. Unlike the item pick, a diamond shortfall opens the get-way popup only
    /// in the Region or Town locations and shows the A28_TXT_139 toast anywhere else.
    /// </summary>
    private void OnPick1xCostume()
    {
        if (!_isReceive)
        {
            return;
        }

        if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickCostume1xUnOwnDia)
        {
            _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(false);
            this.ClosePopupItemBox();
            Config.instance.SendTrackEvent("Abandon Shop", null);

            if (InGameController.Inst.Location == PlayerLocation.Region ||
                InGameController.Inst.Location == PlayerLocation.Town)
            {
                _gameUI.OpenGetWayPopup(ShortageItem.Dia, new UnityAction(_gameUI.CloseGachaMarketPopup));
            }
            else
            {
                _gameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
            }
            return;
        }

        // Needs at least one free warehouse slot: with 50 slots and 50 products held, 50 - 50 = 0
        // is below 1 and the toast is shown.
        if (Config.instance.GameConfig.PickWarehouseSlotCount - _character.PickProductList.Count < 1)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
            return;
        }
        this.ClosePopupItemBox();
        _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(true);

        this._gameUI.SendPickCostume();
        _isPick1x = true;
        _isReceive = false;
    }

    /// <summary>
    /// Ten costume picks with the same checks as the single pick, using PickCostume10xUnOwnDia and
    /// requiring ten free slots.
    /// </summary>
    private void OnPick10xCostume()
    {
        if (!_isReceive)
        {
            return;
        }

        if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickCostume10xUnOwnDia)
        {
            _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(false);
            this.ClosePopupItemBox();
            Config.instance.SendTrackEvent("Abandon Shop", null);

            if (InGameController.Inst.Location == PlayerLocation.Region ||
                InGameController.Inst.Location == PlayerLocation.Town)
            {
                _gameUI.OpenGetWayPopup(ShortageItem.Dia, new UnityAction(_gameUI.CloseGachaMarketPopup));
            }
            else
            {
                _gameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
            }
            return;
        }

        // With 50 slots and 41 products, 50 - 41 = 9 is below 10, so the request is refused; this
        // is the same room rule as the ten-item pick.
        if ((Config.instance.GameConfig.PickWarehouseSlotCount - this._character.PickProductList.Count) < 10)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
            return;
        }
        this.ClosePopupItemBox();
        _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(true);

        this._gameUI.SendPickTenCostume();
        _isPick1x = false;
        _isReceive = false;
    }

    /// <summary>
    /// Single pet pick for the current gacha category, checked against the pet warehouse rather
    /// than the item warehouse.
    /// </summary>
    private void SendPickPet()
    {
        if (!_isReceive)
        {
            return;
        }

        // 펫 뽑기 가능한 재화가 부족할 경우
        if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickPet1xUnOwnDia)
        {
            _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(false);
            this.ClosePopupItemBox();
            Config.instance.SendTrackEvent("Abandon Shop", null);

            // 가챠상점 팝업 닫기
            _gameUI.OpenGetWayPopup(ShortageItem.Dia, new UnityAction(_gameUI.CloseGachaMarketPopup));
            return;
        }

        // 펫 뽑기 보관함이 가득차 있을 경우
        if (_character.PickPetWarehouseSlotList.Count >= Config.instance.GameConfig.PickPetWarehouseSlotCount)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
            return;
        }

        this.ClosePopupItemBox();
        // CheckPickPetFree runs after the item box closes and before the FakeBackground and the
        // request.
        CheckPickPetFree();
        _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(true);

        // Here the flags are set before the request call, whereas the item and costume picks set
        // them after sending.
        _isPick1x = true;
        _isReceive = false;

        this.OnSendPickPet(1, m_nGachaCategoryIndex);
    }

    /// <summary>
    /// Withdraws one pet warehouse slot. An unknown slot number returns without touching
    /// _isReceive, so the gate is cleared only when the slot exists in the list read from
    /// Config.instance.SelectedPlayCharacter rather than _character.
    /// </summary>
    private void SendPickPetWarehouseWithdraw(int slotNum)
    {
        if (!_isReceive)
        {
            return;
        }

        if (Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Find(match => match.SlotNo == slotNum) == null)
        {
            return;
        }

        _isReceive = false;
        this.OnSendPickPetWarehouseWithdraw(slotNum);
        // The detail panel closes right after the request is sent.
        this.CloseEquipmentInfo();
    }
}

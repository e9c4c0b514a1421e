/*
 * Runs the gacha shop popup's inventory and pick-warehouse slots, its paid draws and the screens
 * shown when the server answers. Request methods such as OnPick1xItem, SendPickTenPet and the
 * arrange methods check _isReceive, clear it and send through _gameUI. The Update* handlers and
 * SetReceive set _isReceive back to true, then redraw slots, result cards and currency. The
 * handlers and click code share _selectedInventorySlot, _selectedToggle, _panelItemBox and
 * _isPick1x. Slot and page indexes are read from the trailing digits of GameObject names, so the
 * prefab naming must keep that pattern.
 */
using System;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupGachaShopControl : MonoBehaviour
{
    public void ClickInventorySlot(bool isInventory)
    {
        // Reads the slot number from the last three characters of the clicked object's name, for
        // example "InvenItem007" gives 7. A name shorter than three characters, or not ending in
        // digits, throws here.
        var nInventorySlot =
            int.Parse(
                EventSystem.current.currentSelectedGameObject.name.Substring(
                    EventSystem.current.currentSelectedGameObject.name.Length - 3));
        InventorySlot inventorySlot;
        // The flag picks the source: the character's inventory, or the pick-warehouse product list
        // searched by SlotNo.
        if (isInventory)
        {
            inventorySlot = _character.GetInventorySlot(nInventorySlot);
        }
        else
        {
            inventorySlot = _character.PickProductList.Find(a => a.SlotNo == nInventorySlot);
        }

        // Keeps the clicked stack's count and slot for the info panels and OnPutItemInventory to
        // use. A click on an empty slot leaves the earlier selection in place.
        if (inventorySlot != null)
        {
            _countItem = inventorySlot.Count;
            _selectedInventorySlot = inventorySlot;
        }

        if (inventorySlot == null)
        {
            // An empty inventory slot at or above the unlocked count is a locked slot, so the
            // click offers a slot extension. Empty slots below the count, and empty warehouse
            // slots, do nothing.
            if (nInventorySlot >= _character.InventorySlotCount && isInventory)
            {
                // The character popup is created on first need, and it is used on the next line,
                // so creating it must leave _popupCharacterCtrl set.
                if (_popupCharacterCtrl == null)
                {
                    OnCreatePopupCharacterPopup();
                }
                _popupCharacterCtrl.OpenExtendSlot(nInventorySlot);
            }
        }
        else
        {
            // With auto-withdraw off, every click opens an info panel: SlotItemType 1 gets the
            // gear view and any other type gets the item view. The bool tells the panel whether
            // the slot came from the inventory.
            if (_isItemWithdrawAuto == false)
            {
                if (isInventory)
                {
                    if (inventorySlot.SlotItemType == 1)
                        OpenInventoryHeroGearInfo(inventorySlot, true);
                    else
                        OpenInventoryHeroItemInfo(inventorySlot, true);
                }
                else
                {
                    if (inventorySlot.SlotItemType == 1)
                        OpenInventoryHeroGearInfo(inventorySlot, false);
                    else
                        OpenInventoryHeroItemInfo(inventorySlot, false);
                }
            }
            else
            {
                // With auto-withdraw on, a warehouse click moves the selected slot, set just
                // above, straight into the inventory. An inventory click still opens its info
                // panel.
                if (isInventory == false)
                {
                    OnPutItemInventory();
                }
                else if (inventorySlot.SlotItemType == 1)
                    OpenInventoryHeroGearInfo(inventorySlot, true);
                else
                    OpenInventoryHeroItemInfo(inventorySlot, true);
            }
        }
    }

    public void CloseEquipmentInfo()
    {
        if (_panelEquipmentInfo != null)
            _panelEquipmentInfo.gameObject.SetActive(false);
    }

    public void CloseExtendSlot()
    {
        _popupCharacterCtrl.CloseExtendSlot();
    }

    /// <summary>
    /// The saved BGM is only restored when a gacha effect exists, because the effect is what
    /// replaced the music.
    /// </summary>
    public void ClosePopupItemBox()
    {
        if (_gachaEffect != null)
        {
            Destroy(_gachaEffect);
            ((InGame) InGameController.Inst.ControlledView).PlayBGM(_beforeBGM, true);
        }
        
        if(_panelItemBox != null)
            Destroy(_panelItemBox.gameObject);
    }

    /// <summary>
    /// Places the card-open effect one unit forward on the local z axis and scales it 410 times, to
    /// match the card's UI scale.
    /// </summary>
    public void CreateOpenCardEffect(Transform parent)
    {
        var trnEffect = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_EffectCardOpen"))
            .transform;
        trnEffect.SetParent(parent);
        trnEffect.localPosition = Vector3.forward;
        trnEffect.localScale = 410f * Vector3.one;
    }

    /// <summary>
    /// Setting isOn raises the toggle's onValueChanged when the value changes, so the page-switch
    /// handler wired to that toggle does the real work.
    /// </summary>
    public void DisplayMenuPage(int num)
    {
        var toggles = _panelBackground.Find("Toggles");
        toggles.Find("Toggle" + num).GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Fills the static labels of the equipment info panel with localized text from
    /// Config.instance.Dic. The panel must already exist, because every path is looked up under
    /// _panelEquipmentInfo.
    /// </summary>
    public void InitGearString()
    {
        var fixedPlace = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        var equipInfo = _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        var itemInfo = _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        var questItemInfo = _panelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        //Inventory UI
        equipInfo.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"].ToString();
        equipInfo.Find("TextOptionCnd").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"].ToString();
        equipInfo.Find("TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"].ToString();
        //Fixed Place
        fixedPlace.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_178"].ToString();
        fixedPlace.Find("Scroll View/Viewport/Content/TextOptionAttr/TextNo").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_179"].ToString();
        var undefinedEquipInfo = _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
        undefinedEquipInfo.Find("TextDescription").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_184"].ToString();
        undefinedEquipInfo.Find("Item/TextBattlePower").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_181"].ToString();
        undefinedEquipInfo.Find("Item/TextBattlePower/Text").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_182"].ToString();
        _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo/TextDisassemble").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_053"].ToString();
        _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_188"].ToString();
        _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").GetComponent<Text>().text =
            Config.instance.Dic["A03_TXT_193"].ToString();
    }

    /// <summary>
    /// _isReceive drops repeated taps while a request is pending. It is set back by the matching
    /// response handler or by SetReceive.
    /// </summary>
    public void OnArrangeInventory()
    {
        if (!_isReceive) return;
        
        _isReceive = false;
        ArrangeInventory(5);
    }

    public void OnArrangeWarehouse()
    {
        if (!_isReceive) return;
        
        _isReceive = false;
        _gameUI.SendArrangePickWarehouse();
    }

    /// <summary>
    /// A single draw checks the player's diamonds before warehouse space, so a player short of both
    /// is sent to the get-diamonds popup. The early returns keep _isReceive true, so the player can
    /// try again.
    /// </summary>
    public void OnPick1xItem()
    {
        if (!_isReceive) return;

        //item buy
        if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick1xUnOwnDia)
        {
            Config.instance.SendTrackEvent("Abandon Shop", null);
            _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(false);
            ClosePopupItemBox();
            _gameUI.OpenGetWayPopup(ShortageItem.Dia, _gameUI.CloseGachaMarketPopup);
            return;
        }
        // The single draw needs one free slot. It is blocked once the list holds
        // PickWarehouseSlotCount entries or more; with a capacity of 50 and 50 items, the draw is
        // refused.
        if (_character.PickProductList.Count >= Config.instance.GameConfig.PickWarehouseSlotCount)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
            return;
        }
        ClosePopupItemBox();
        // FakeBackground blocks input until the result arrives. The shortage path above hides it
        // so the get-way popup can be used.
        _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(true);
        CheckPickFree();
        _gameUI.SendPickProduct(_pickMethodItem, m_nGachaCategoryIndex);
        // _isPick1x marks the pending result as a single draw, not a ten draw, for the code that
        // handles the response.
        _isPick1x = true;
        _isReceive = false;
    }

    /// <summary>
    /// Stops auto play, then swaps the timed "get item" button for the paid 1x and 10x draw
    /// buttons.
    /// </summary>
    public void OnPickItem()
    {
        InGameController.Inst.FindPlayer().playerControl.StopAuto(false);

        _panelBackground.Find("Displays/Display0/ButtonGetItem").gameObject.SetActive(false);
        _panelBackground.Find("Displays/Display0/Buttons").gameObject.SetActive(true);
        _panelBackground.Find("Displays/Display0/TextTimer").gameObject.SetActive(false);

        _panelBackground.Find("Displays/Display0/Buttons/Button10/ImageDia/Text").GetComponent<UnityEngine.UI.Text>().text = Config.instance.GameConfig.Pick10xUnOwnDia.ToString("#,##0");
        // Listeners are cleared before new ones are added, so repeated calls do not stack
        // duplicate draw requests on one click.
        _panelBackground.Find("Displays/Display0/Buttons/Button1").GetComponent<Button>().onClick
            .RemoveAllListeners();
        _panelBackground.Find("Displays/Display0/Buttons/Button1").GetComponent<Button>().onClick
            .AddListener(() => { OnPick1xItem(); });
        _panelBackground.Find("Displays/Display0/Buttons/Button1").GetComponent<Button>().onClick
            .AddListener(() => { OnPlaySound("BTN"); });
        _panelBackground.Find("Displays/Display0/Buttons/Button10").GetComponent<Button>().onClick
            .RemoveAllListeners();
        _panelBackground.Find("Displays/Display0/Buttons/Button10").GetComponent<Button>().onClick
            .AddListener(() => { OnPick10xItem(); });
        _panelBackground.Find("Displays/Display0/Buttons/Button10").GetComponent<Button>().onClick
            .AddListener(() => { OnPlaySound("BTN"); });
    }

    /// <summary>
    /// The page index is the last character of the toggle name, for example "Toggle2" gives page 2.
    /// Only pages 0 to 3 exist.
    /// </summary>
    public void OnShopDisplay1ToggleValueChange(Toggle toggle)
    {
        var nPageNum = 0;
        var on = toggle.transform.Find("Label").GetComponent<Text>();
        nPageNum = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
        // Only the toggle turning on does anything, since it hides every other bottom page itself.
        // The bottom list is rebuilt by a coroutine each time its tab is selected.
        if (toggle.isOn)
        {
            for (var i = 0; i < 4; i++)
            {
                if (i == nPageNum)
                {
                    _panelBackground.Find("Displays/Display2/DisplayBottom" + i).gameObject.SetActive(true);
                    StartCoroutine(CreateDisplay2Bottom(i));
                    // _selectedToggle is read later by UpdatePickPointExchangeProductBuy to find
                    // which bottom page to refresh.
                    _selectedToggle = toggle;
                    InsertSoundEvent(toggle.GetComponent<Transform>(), 1);
                }
                else
                {
                    _panelBackground.Find("Displays/Display2/DisplayBottom" + i).gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnShopLeftToggleValueChange(Toggle toggle)
    {
        Text txtLabel = null;
        int nPageNum = 0;
        var tabsCount = -1;
        var questId = -1;

        // A failed lookup shows a generic error toast and the method goes on with whatever values
        // were set before the failure.
        try {
            txtLabel = toggle.transform.Find("Label").GetComponent<Text>();
            nPageNum = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
            tabsCount = 3;
            questId =
                Config.instance.MenuActivationList.Find(
                    match => match.Title == Config.instance.Dic["TITLEOPEN_NAME_0035"])
                    .RequiredMainQuestId;
        } catch{
            _gameUI.DisplayToastMessage(":: ERROR 1 ::", 1, ToastPosition.Center);
        }
        
        // The selected tab label is drawn at 32 pt in dark brown and an unselected one at 30 pt in
        // light tan.
        if (toggle.isOn) {
            
            txtLabel.fontSize = 32;
            txtLabel.resizeTextMaxSize = 32;
            txtLabel.color = new Color32(0x6D, 0x3C, 0x1E, 0xFF);

            // There are three top-level pages. A page's display is built with CreateDisplay the
            // first time it is opened and only toggled active after that.
            for (var i = 0; i < tabsCount; i++)
            {
                if (i == nPageNum)
                {
                    if (_panelBackground.Find("Displays/Display" + i) != null)
                        _panelBackground.Find("Displays/Display" + i).gameObject.SetActive(true);
                    else
                        CreateDisplay(i);
                    InsertSoundEvent(toggle.GetComponent<Transform>(), 1);
                }
                else
                {
                    if (_panelBackground.Find("Displays/Display" + i) != null) 
                        _panelBackground.Find("Displays/Display" + i).gameObject.SetActive(false);
                }
            }
        }
        else {
            txtLabel.fontSize = 30;
            txtLabel.resizeTextMaxSize = 30;
            txtLabel.color = new Color32(0xDB, 0xA7, 0x71, 0xFF);
        }
        // The close button is rewired on both on and off events, so whichever event runs last
        // decides its action. From page 2, closing the shop also opens the pet popup.
        var btnClose = _panelBackground.Find("ButtonClose").GetComponent<Button>();
        btnClose.onClick.RemoveAllListeners();
        if (nPageNum == 2)
        {
            btnClose.onClick.AddListener(() =>
            {
                _gameUI.OnCloseGachaMarketPopup();
                _gameUI.OpenPetPopup();
            });
        }
        else
        {
            btnClose.onClick.AddListener(() => { _gameUI.OnCloseGachaMarketPopup(); });
        }
    }

    /// <summary>
    /// A ten-pet draw checks diamonds against the 10x price, then checks room for all ten results
    /// at once.
    /// </summary>
    public void SendPickTenPet()
    {
        if (!_isReceive) return;

        //item buy
        if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickPet10xUnOwnDia)
        {
            Config.instance.SendTrackEvent("Abandon Shop", null);
            _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(false);
            ClosePopupItemBox();
            _gameUI.OpenGetWayPopup(ShortageItem.Dia, _gameUI.CloseGachaMarketPopup);
            return;
        }
        // With capacity 50, a warehouse holding 41 pets gives 51 > 50, so the draw is blocked.
        // Holding 40 gives exactly 50, so it is allowed.
        if (_character.PickPetWarehouseSlotList.Count + 10 > Config.instance.GameConfig.PickPetWarehouseSlotCount)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0, ToastPosition.Center);
            return;
        }
        ClosePopupItemBox();
        CheckPickPetFree();
        _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(true);
        _isReceive = false;
        // _isPick1x false marks the pending pet result as a ten draw.
        _isPick1x = false;
        OnSendPickTenPet();        
    }

    /// <summary>
    /// Lets outside callers reopen the request gate when a response needs no other UI update.
    /// </summary>
    public void SetReceive()
    {
        _isReceive = true;
    }

    /// <summary>
    /// Sets the tutorial flag before CardInvoker and the flip coroutine, so both run in tutorial
    /// mode.
    /// </summary>
    public void TurnOverCardFromOut(Transform trnfCard, bool bUnique)
    {
        _isTutorial = true;
        CardInvoker();
        StartCoroutine(TurnOverCard(trnfCard, bUnique));
    }

    public void UpdateArrangePetInventory()
    {
        _isReceive = true;
        UpdatePetInventorySlotAll();
    }

    public void UpdateArrangePickPetWarehouse()
    {
        _isReceive = true;
        UpdatePetWarehouseSlotAll();
    }

    /// <summary>
    /// Inventory slots are laid out in grids of 20, named "Grid" + slot / 20 and "InvenItem" +
    /// three-digit slot number.
    /// </summary>
    public void UpdateExtendInventorySlot()
    {
        var count = (Config.instance.SelectedPlayCharacter.InventorySlotCount - 1) / 20;
        // Below 100 slots, the first locked slot gets the "add" sprite. For example, 40 unlocked
        // slots puts it on Grid2/InvenItem040. At 100 no add marker is placed.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount < 100)
        {
            var invenGrid = _panelBackground.Find("Displays/Display1/ImageRightBg/ImageInventory/List/Grid" + Config.instance.SelectedPlayCharacter.InventorySlotCount / 20);
            var invenItemArr = invenGrid.Find("InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
            var invenSlotImage = invenItemArr.Find("ImageEquipment").GetComponent<Image>();
            invenSlotImage.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
            invenSlotImage.SetNativeSize();
        }
        // Walks down from the last unlocked slot, hiding each equipment image and destroying its
        // first child. It stops after clearing the slot that still shows the old add marker, which
        // is now unlocked.
        var slotNo = Config.instance.SelectedPlayCharacter.InventorySlotCount - 1;
        for (var i = slotNo; i >= 0; i--)
        {
            var invenGrid = _panelBackground.Find("Displays/Display1/ImageRightBg/ImageInventory/List/Grid" + i / 20);
            var invenItemArr = invenGrid.Find("InvenItem" + i.ToString("000"));
            var heroImage = invenItemArr.Find("ImageEquipment");
            heroImage.gameObject.SetActive(false);
            if (heroImage.childCount > 0)
                Destroy(heroImage.GetChild(0).gameObject);
            if (invenItemArr.Find("ImageEquipment").GetComponent<Image>().sprite.name == "btn_add")
                break;
        }
        InitUserProperty();
    }

    /// <summary>
    /// Every call reopens the request gate and ends any item move, even when the slot's grid is not
    /// built yet.
    /// </summary>
    public void UpdateInventorySlot(int nSlotNo)
    {
        _isReceive = true;
        _isMoveItem = false;
        // Slot 45, for example, is looked up as Grid2/InvenItem045. A missing or empty grid means
        // the inventory page is not built, so nothing is drawn.
        var invenGrid = _panelBackground.Find("Displays/Display1/ImageRightBg/ImageInventory/List/Grid" + nSlotNo / 20);
        if (invenGrid == null)
            return;
        if (invenGrid.childCount > 0)
        {
            var invenItem = invenGrid.Find("InvenItem" + nSlotNo.ToString("000"));
            var inventorySlotInfo = _character.InventoryList.Find(a => a.SlotNo == nSlotNo);
            if (inventorySlotInfo == null)
                ResetSlot(invenItem, false);
            else
            {
                // The slot is always reset first, so an item of a different type leaves no old
                // visuals behind. SlotItemType 1 is drawn as gear and any other type as an item.
                ResetSlot(invenItem, false);
                if (inventorySlotInfo.SlotItemType == 1)
                    DisplayInventoryHeroGear(invenItem, inventorySlotInfo);
                else
                    DisplayInventoryHeroItem(invenItem, inventorySlotInfo);
            }
        }
    }

    public void UpdateInventorySlotAll()
    {
        _isReceive = true;
        // Redraws every unlocked slot, from 0 up to InventorySlotCount - 1.
        for (var i = 0; i < _character.InventorySlotCount; i++)
        {
            UpdateInventorySlot(i);
        }
    }

    public void UpdatePickPet(PickPetResponseBody responseBody)
    {
        _isReceive = true;
        // Builds the pet and a slot for it at the pick-warehouse slot number sent by the server,
        // so the card's info button shows that slot.
        var pet = CreateHeroPet(responseBody.addedPet);
        var inventory = new PetInventorySlot(responseBody.addedPet.pickWarehouseSlotNo, pet);
        DisplayPopupItemBox();

        ResetSlot(_panelItemBox.Find("ImageItem/Item"), false);
        _panelItemBox.Find("ButtonOpen").gameObject.SetActive(false);
        _panelItemBox.Find("ImageItem").GetComponent<Button>().onClick.RemoveAllListeners();
        // The card starts face down. Clicking it flips it, and PhaseId 3 counts as the unique
        // grade that gets the special card frame and glow effect.
        _panelItemBox.Find("ImageItem").GetComponent<Button>()
            .onClick.AddListener(() => { StartCoroutine(TurnOverCard(_panelItemBox.Find("ImageItem"), pet.Pet.PhaseId == 3)); });
        _panelItemBox.Find("ImageItem").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_shop",
                pet.Pet.PhaseId == 3 ? "frm_gachacard_03" : "frm_gachacard_01");
        _panelItemBox.Find("ImageItem/Effect").gameObject.SetActive(
            pet.Pet.PhaseId == 3);
        _panelItemBox.Find("ImageItem/Item").gameObject.SetActive(false);
        _panelItemBox.Find("ImageItem/Item/ImageEquipment").gameObject.SetActive(true);
        _panelItemBox.Find("ImageItem/Item/ImageEquipment").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelItemBox.Find("ImageItem/Item/ImageEquipment").GetComponent<Button>().onClick.AddListener(() =>
        {
            DisplayHeroPet(inventory, PetInfoType.Gacha);
        });
        
        _panelItemBox.Find("ImageItem/Item/ImageEquipment").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_pet",
                "img_pet_" + responseBody.addedPet.petId);
        // The grade frame sprite is "grd_" plus PhaseId + 1 as two digits, for example PhaseId 2
        // gives "grd_03".
        _panelItemBox.Find("ImageItem/Item/ImageFrame").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_equipments",
                "grd_" + (pet.Pet.PhaseId + 1).ToString("D2"));

        _panelItemBox.Find("ImageItem/Item/Text").GetComponent<Text>().color =
            GetGradeColor32(pet.Pet.PhaseId);

        _panelItemBox.Find("ImageItem/Item/Text").GetComponent<Text>().text = pet.Pet.Name;
        
        // Gacha categories 9 and 10 hide the repeat-draw buttons. Other categories show them with
        // the pet 1x and 10x prices, and listeners are cleared before each rewire.
        if (m_nGachaCategoryIndex == 9 || m_nGachaCategoryIndex == 10)
        {
            _panelItemBox.Find("Buttons/Button1").gameObject.SetActive(false);
            _panelItemBox.Find("Buttons/Button10").gameObject.SetActive(false);
        }
        else
        {
            _panelItemBox.Find("Buttons/Button1").gameObject.SetActive(true);
            _panelItemBox.Find("Buttons/Button10").gameObject.SetActive(true);
            _panelItemBox.Find("Buttons/Button10/ImageDia/Text").GetComponent<Text>().text = 
                Config.instance.GameConfig.PickPet10xUnOwnDia.ToString("#,##0");
            _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.RemoveAllListeners();
            _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(() => 
            {
                SendPickTenPet();
            });
            _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN"); });
            
            _panelItemBox.Find("Buttons/Button1/ImageDia/Text").GetComponent<Text>().text = 
                Config.instance.GameConfig.PickPet1xUnOwnDia.ToString("#,##0");
            _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
            _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(() => 
            {
                SendPickPet();
            });
            
            _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN"); });
        }

        
        // ImageBelong is shown only when the server reports that the player already owned this
        // pet.
        if (responseBody.addedPet.owned)
        {
            _panelItemBox.Find("ImageItem/Item/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            _panelItemBox.Find("ImageItem/Item/ImageBelong").gameObject.SetActive(false);
        }

        StartCoroutine(ShakitBox());
        DisplayPopupItemBoxEffect();
        InitUserProperty();
        CheckPickPetFree();
        // The pet warehouse and inventory grids are refreshed only when the pet page (Display2)
        // has been built.
        if (_panelBackground.Find("Displays/Display2") != null)
        {
            UpdatePetWarehouseSlotAll();
            UpdatePetInventorySlotAll();
        }
    }

    /// <summary>
    /// The gate is reopened whether or not the withdraw worked. The grids are redrawn only on
    /// success.
    /// </summary>
    public void UpdatePickPetWarehouseWithdraw(bool isSucceeded)
    {
        _isReceive = true;
        if (isSucceeded)
        {
            UpdatePetWarehouseSlotAll();
            UpdatePetInventorySlotAll();
        }
    }

    public void UpdatePickPointExchangeProductCountList()
    {
    }

    public void UpdatePickPointExchangeProductBuy(int productId, string date)
    {
        // The bottom page index is the toggle name with "Toggle" removed, for example "Toggle1"
        // gives 1.
        var togle = int.Parse(_selectedToggle.name.Replace("Toggle", string.Empty));
        var content =
            _panelBackground.Find("Displays/Display2/DisplayBottom" + togle + "/Scroll View/Viewport/Content");
        // A server date different from the stored ExchangedTime starts a new exchange period:
        // every product's exchanged count is reset to 0 before this purchase is counted.
        var time = DateTime.Parse(date);
        if (time != ExchangedTime)
        {
            for (var i = 0; i < Config.instance.PickPointExchangeProductList.Count; i++)
                Config.instance.PickPointExchangeProductList[i].SetExchangedCount(0);
            ExchangedTime = time;
        }

        var product = Config.instance.PickPointExchangeProductList.Find(a => a.ProductId == productId);
        // The remaining count shown is LimitCount minus ExchangedCount after this purchase. For
        // example, a limit of 5 after 2 exchanges shows 3.
        product.UpdateExchangedCount();
        content.Find("item" + product.ProductId + "/ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A21_TXT_055"], product.LimitCount - product.ExchangedCount);
        var sText = string.Empty;
        var count = 1;
        // Product type 1 is gear: its name is wrapped in an extra format string and the toast
        // count stays 1. Any other type is an item, shown with its ItemCount.
        if (product.Type == 1)
        {
            sText = Config.instance.GearList.Find(a => a.GearId == product.GearId).Name;
            sText = string.Format(Config.instance.Dic["A03_TXT_273"], sText);
        }
        else
        {
            sText = Config.instance.ItemList.Find(a => a.ItemId == product.ItemId).Name;
            count = product.ItemCount;
        }
        _gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_008"], sText, count), 0, ToastPosition.Center);
        OnRefreshDisplay1Items(togle);
        InitUserProperty();
    }

    /// <summary>
    /// The server's slots and _index = 0 must be set before UpdatePickTenCostume_Repeat runs,
    /// because it reads _pickWarehouseList from position _index.
    /// </summary>
    public void UpdatePickTenCostume(PickTenCostumeResponseBody body)
    {
        _index = 0;
        _isReceive = true;
        _pickWarehouseList = body.addedPickWarehouseSlots;
        UpdatePickTenCostume_Repeat();
        // The warehouse grid is refreshed only when the inventory page (Display1) exists. User
        // currency is refreshed either way.
        if (_panelBackground.Find("Displays/Display1") != null)
        {
            UpdateWarehouseSlotAll();
        }

        InitUserProperty();
    }
}

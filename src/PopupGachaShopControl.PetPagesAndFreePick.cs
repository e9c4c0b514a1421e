/*
 * Builds and refreshes parts of the gacha shop popup: the free-pick item grid, the pet gacha grid,
 * the paged pet inventory and warehouse grids, and the countdown texts for the free item and free
 * pet picks. Grids are made by instantiating a slot prefab under a fixed child path of
 * `_panelBackground` and wiring each slot's Button to an info popup or a withdraw request. Pet
 * pages are built lazily, one page at a time, and a per-page flag array records which pages
 * already exist. The timers compute remaining seconds as the configured interval minus the
 * character's elapsed duration and format them as hours, minutes and seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupGachaShopControl : MonoBehaviour
{
    /// <summary>
    /// Fills the Display0 item list once, with one slot per pick-available product. Hero gear (Type
    /// 1) opens the gear info popup, and any other type is shown as a hero item.
    /// </summary>
    private void CreateDisplay0Items()
    {
        Transform trItemList = _panelBackground.Find("Displays/Display0/ItemList");
        
        // Slots are only created while the list is empty, so calling this again does not add
        // duplicate children.
        if (trItemList.childCount == 0)
        {
            // The loop index only serves as a sort key: slot i shows the product whose SortNo is i
            // + 1. The slots therefore appear in SortNo order 1..N, whatever the order of the
            // list. The Find lambda runs at once, so capturing i is harmless here.
            for (int i = 0; i < Config.instance.PickAvailableProductList.Count; i++)
            {
                PickAvailableProduct product =
                    Config.instance.PickAvailableProductList.Find(a => a.SortNo == i + 1);

                Transform trItem = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem").transform);
                trItem.name = "item" + product.ItemId;
                trItem.SetParent(trItemList);
                RectTransform rtItem = trItem.GetComponent<RectTransform>();
                rtItem.anchoredPosition3D = Vector3.zero;
                rtItem.localScale = new Vector3(1f, 1f, 1f);
                ResetSlot(trItem, false);
                
                trItem.Find("ImageEquipment").gameObject.SetActive(true);
                
                // `product` is declared inside the loop body, so each click lambda below keeps its
                // own product rather than the last one.
                if (product.Type == 1)
                {
                    DisplayHeroGearImage(trItem, product.HeroGear, false);
                    trItem.GetComponent<Button>().onClick.RemoveAllListeners();
                    trItem.GetComponent<Button>().onClick.AddListener(() => OpenGachaHeroGearInfo(product.HeroGear));
                    trItem.GetComponent<Button>().onClick.AddListener(() => OnPlaySound.Invoke("BTN"));
                    trItem.Find("ImageEquipment").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments",
                            "eqmt_" + product.HeroGear.GearId);
                    // The lock overlay appears when the gear cannot be equipped.
                    trItem.Find("ImageItemLock").gameObject.SetActive(!product.HeroGear.GetGearEquipable());
                }
                else
                {
                    // The HeroItem is built once here and captured, so each click opens the same
                    // instance with index 0.
                    HeroItem heroItem = SetHeroItem(product.ItemId, false);

                    trItem.GetComponent<Button>().onClick.AddListener(() => OpenGachaHeroItemInfo(heroItem, 0));
                    trItem.GetComponent<Button>().onClick.AddListener(() => OnPlaySound.Invoke("BTN"));
                    trItem.Find("ImageEquipment").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_items",
                            "item_" + product.ItemId);
                }
            }
        }
    }

    /// <summary>
    /// Creates one GachaPetSlot per pet-pick product under Display1, looking up the matching Pet by
    /// PetId for its frame and image. Clicking a slot opens the shared pet info popup in a
    /// read-only form.
    /// </summary>
    private void CreateGachaPetList()
    {
        Transform trItemList = _panelBackground.Find("Displays/Display1/ItemList");
        GameObject prefab = Config.instance.LoadBundleAsset<GameObject>("gui_shop", "GachaPetSlot");
        RectTransform rtItem = null;

        for (int i = 0; i < Config.instance.PickPetAvailableProductList.Count; i++)
        {
            // The delegate reads the shared loop variable i, which is safe only because Find
            // invokes it immediately.
            Pet pet = Config.instance.PetList.Find(delegate (Pet match)
            {
                return Config.instance.PickPetAvailableProductList[i].PetId == match.PetId;
            });

            rtItem = Instantiate(prefab).GetComponent<RectTransform>();
            rtItem.SetParent(trItemList);
            rtItem.anchoredPosition3D = Vector3.zero;
            rtItem.localScale = Vector3.one;
            // The frame sprite name comes from PhaseId + 1 padded to two digits, for example
            // PhaseId 0 gives "grd_01" and PhaseId 2 gives "grd_03".
            rtItem.Find("ImageFrame").GetComponent<Image>().sprite =
                Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (pet.PhaseId + 1).ToString("D2"));
            rtItem.Find("ImagePet").GetComponent<Image>().sprite =
                Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + pet.PetId);
            rtItem.Find("ImagePet").gameObject.SetActive(true);
            
            rtItem.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // The popup must exist before InitPetString fills it and before its children are
                // searched below.
                CreatePopupPetInfo();
                InitPetString(pet);

                Transform trBasicOption = _panelPetInfo.Find("BasicOption");
                // The same popup object is reused across clicks, so old close handlers are removed
                // first and do not pile up.
                trBasicOption.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
                trBasicOption.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    if (_panelPetInfo != null)
                    {
                        _panelPetInfo.gameObject.SetActive(false);
                    }
                });
                // Disassemble and Equip are hidden because this view only previews a gacha pet.
                trBasicOption.Find("Sections/ButtonSection/ButtonDisassemble").gameObject.SetActive(false);
                trBasicOption.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Builds the 20 slots of one inventory page on first request. The guard at the top and the
    /// flag set at the end make later calls for the same page return at once.
    /// </summary>
    private void CreatePetInventoryPage(int nPage)
    {
        if (_isInitPagesPetInventory[nPage])
        {
            return;
        }
        Transform trContent = _panelBackground.Find("Displays/Display2/ImageInventory/Viewport/Content");
        Transform trPage = trContent.Find("Page" + nPage);
        
        // 빈슬롯 채우기
        for (int i = 0; i < 20; i++)
        {
            // Slots are numbered globally across pages: page 2 covers SlotNo 40..59, and slot 40
            // is named "InvenItem040".
            int slotNum = (nPage) * 20 + i;
            PetInventorySlot inventory = _character.PetInventorySlotList.Find(g => g.SlotNo == slotNum);
            
            Transform trPetSlot = (Instantiate(_prefabPetSlot, trPage.position, Quaternion.identity) as GameObject).transform;
            
            RectTransform rtSlot = trPetSlot.GetComponent<RectTransform>();
            rtSlot.name = "InvenItem" + slotNum.ToString("000");
            rtSlot.SetParent(trPage);
            rtSlot.anchoredPosition3D = new Vector3(0, 0, 0);
            rtSlot.offsetMax = new Vector2(0f, 1f);
            rtSlot.offsetMin = new Vector2(0f, 1f);
            rtSlot.localScale = new Vector3(1f, 1f, 1f);
            rtSlot.localEulerAngles = new Vector3(0f, 0f, 0f);
            
            trPetSlot.Find("ImageFrame").GetComponent<Image>().sprite =
                Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            
            Button buttonSlot = trPetSlot.GetComponent<Button>();
            buttonSlot.onClick.RemoveAllListeners();
            // The listener is attached to every slot, empty ones included, where `inventory` is
            // null.
            buttonSlot.onClick.AddListener(() => DisplayHeroPet(inventory, PetInfoType.Inventory));

            // ResetSlot runs before the occupied case so that only occupied slots get a pet image,
            // a soulbound mark and a lock.
            ResetSlot(trPetSlot, true);
            
            if (inventory != null)
            {
                DisplayHeroPetImage(trPetSlot, inventory);
                trPetSlot.Find("Soulbound").gameObject.SetActive(inventory.HeroPet.Owned);
                
                // The lock overlay shows when the pet needs a higher hero level than the selected
                // character's TotalLevel.
                if (inventory.HeroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    trPetSlot.Find("ImageLock").gameObject.SetActive(true);
                }
            }
        }
        _isInitPagesPetInventory[nPage] = true;
    }
    
    /// <summary>
    /// Does the same as the inventory page builder, but for the warehouse content and
    /// `PickPetWarehouseSlotList`, with its own per-page flag array.
    /// </summary>
    private void CreatePetWarehousePage(int nPage)
    {
        if (_isInitPagesPetWarehouse[nPage])
        {
            return;
        }
        Transform trContent = _panelBackground.Find("Displays/Display2/ImageWarehouse/Viewport/Content");
        Transform trPage = trContent.Find("Page" + nPage);
        
        // 빈슬롯 채우기
        for (int i = 0; i < 20; i++)
        {
            // `slotNum` is local to each iteration, so each click lambda sends the withdraw
            // request for its own slot.
            int slotNum = (nPage) * 20 + i;
            PetInventorySlot inventory = _character.PickPetWarehouseSlotList.Find(g => g.SlotNo == slotNum);
            
            Transform trPetSlot = (Instantiate(_prefabPetSlot, trPage.position, Quaternion.identity) as GameObject).transform;
            
            RectTransform rtSlot = trPetSlot.GetComponent<RectTransform>();
            rtSlot.name = "WarehouseItem" + slotNum.ToString("000");
            rtSlot.SetParent(trPage);
            rtSlot.anchoredPosition3D = new Vector3(0, 0, 0);
            rtSlot.offsetMax = new Vector2(0f, 1f);
            rtSlot.offsetMin = new Vector2(0f, 1f);
            rtSlot.localScale = new Vector3(1f, 1f, 1f);
            rtSlot.localEulerAngles = new Vector3(0f, 0f, 0f);
            
            trPetSlot.Find("ImageFrame").GetComponent<Image>().sprite =
                Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            
            Button buttonSlot = trPetSlot.GetComponent<Button>();
            buttonSlot.onClick.RemoveAllListeners();
            buttonSlot.onClick.AddListener(() =>
            {
               // In auto-withdraw mode a click sends the withdraw request for the slot at once,
               // without showing pet info.
               if (_isPetWithdrawAuto)
               {
                   SendPickPetWarehouseWithdraw(slotNum);
               }
               else
               {
                   DisplayHeroPet(inventory, PetInfoType.Warehouse);
               }
            });

            ResetSlot(trPetSlot, true);
            
            if (inventory != null)
            {
                DisplayHeroPetImage(trPetSlot, inventory);
                trPetSlot.Find("Soulbound").gameObject.SetActive(inventory.HeroPet.Owned);
                
                if (inventory.HeroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    trPetSlot.Find("ImageLock").gameObject.SetActive(true);
                }
            }
        }
        _isInitPagesPetWarehouse[nPage] = true;
    }

    /// <summary>
    /// Lazily creates the pet info popup under the "Canvas2" object and keeps it in `_panelPetInfo`
    /// for reuse. Each call then shows the popup and moves it to the last sibling, so it draws
    /// above its siblings.
    /// </summary>
    private void CreatePopupPetInfo()
    {
        if (_panelPetInfo == null)
        {
            _panelPetInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupPetInfo").transform);
            _panelPetInfo.name = "PopupPetInfo";
            RectTransform rtPetInfo = _panelPetInfo.GetComponent<RectTransform>();
            rtPetInfo.SetParent(GameObject.Find("Canvas2").transform);
            rtPetInfo.anchoredPosition3D = new Vector3(1f, 1f, 1f);
            rtPetInfo.offsetMax = new Vector2(0f, 0f);
            rtPetInfo.offsetMin = new Vector2(0f, 0f);
            rtPetInfo.localScale = new Vector3(1f, 1f, 1f);
            rtPetInfo.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        _panelPetInfo.gameObject.SetActive(true);
        _panelPetInfo.SetAsLastSibling();
    }
    
    /// <summary>
    /// Updates the Display0 free item pick timer text. Once the interval has run out, it clears
    /// `_isDisplayItemTimer` and calls CheckPickFree in place of showing a time.
    /// </summary>
    private void DisplayFreePickReq()
    {
        int currentFreePickTimestamp = _character.CurrentFreeItemPickDuration;
        // Remaining seconds equal the interval minus the elapsed duration, for example 86400 −
        // 82675 = 3725.
        int currentDuration = Config.instance.GameConfig.PickFreeInterval - _character.CurrentFreeItemPickDuration;
        
        int nHour = 0;
        int nMinute = 0;
        int nSecon = 0;
        
        if (currentDuration <= 0)
        {
            _isDisplayItemTimer = false;
            CheckPickFree();
        }
        else
        {
            // With 3725 seconds, nHour = 1, the remainder is 125, nMinute = 2 and nSecon = 5,
            // formatted as "01", "02", "05".
            nHour = currentDuration / 3600;
            int remainder = currentDuration % 3600;

            nMinute = remainder / 60;
            remainder = remainder % 60;

            nSecon = remainder;
            
            _panelBackground.Find("Displays/Display0/TextTimer").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A21_TXT_050"],
                    nHour.ToString("00"), nMinute.ToString("00"), nSecon.ToString("00"));
        }
    }

    /// <summary>
    /// Refreshes the free item and free pet status labels, their notice marks and, when open, the
    /// gacha detail popup. It does nothing unless Display0 exists and is active.
    /// </summary>
    private void UpdateFreePick()
    {
        if (_panelBackground.Find("Displays/Display0") == null || !_panelBackground.Find("Displays/Display0").gameObject.activeSelf)
        {
            return;
        }
        
        int currentFreePickTimestamp;
        int currentDuration;

        int nHour = 0;
        int nMinute = 0;
        int nSecon = 0;

        if (m_textItemFreeState != null)
        {
            currentFreePickTimestamp = _character.CurrentFreeItemPickDuration;
            currentDuration = Config.instance.GameConfig.PickFreeInterval - _character.CurrentFreeItemPickDuration;
            // When ready, the label shows the A21_TXT_079 text in green and the item9 notice mark
            // is turned on. While counting down, it shows red time text and the mark is turned
            // off.
            if (currentDuration <= 0)
            {
                m_textItemFreeState.text = Config.instance.Dic["A21_TXT_079"];
                m_textItemFreeState.color = new Color32(116, 229, 33, 255);
                _panelBackground.Find("Displays/Display0/Scroll View/Viewport/Content/item9/ButtonPick/NoticeMark").gameObject.SetActive(true);
            }
            else
            {
                nHour = currentDuration / 3600;
                int remainder = currentDuration % 3600;

                nMinute = remainder / 60;
                remainder = remainder % 60;

                nSecon = remainder;

                m_textItemFreeState.text =
                    string.Format(Config.instance.Dic["A21_TXT_050"],
                        nHour.ToString("00"), nMinute.ToString("00"), nSecon.ToString("00"));
                m_textItemFreeState.color = new Color32(255, 0, 0, 255);
                _panelBackground.Find("Displays/Display0/Scroll View/Viewport/Content/item9/ButtonPick/NoticeMark").gameObject.SetActive(false);
            }

            if (m_trPopupGachaDetail != null)
            {
                // The detail popup is updated only when it is showing category 9, which pairs with
                // the item9 entry.
                if (m_nGachaCategoryIndex == 9)
                {
                    if (currentDuration <= 0)
                    {
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().text = Config.instance.Dic["A21_TXT_079"];
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().color = new Color32(116, 229, 33, 255);
                    }
                    else
                    {
                        // nHour, nMinute and nSecon were set in the countdown branch above under
                        // the same condition, so they hold the current remaining time.
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().text =
                            string.Format(Config.instance.Dic["A21_TXT_050"],
                                nHour.ToString("00"), nMinute.ToString("00"), nSecon.ToString("00"));
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().color = new Color32(116, 229, 33, 255);
                    }
                }
            }
        }
        
        
        if (m_textPetFreeState != null)
        {
            currentFreePickTimestamp = _character.CurrentFreePetPickDuration;
            // The pet timer uses its own interval and elapsed duration and drives the item10 entry
            // and detail category 10.
            currentDuration = Config.instance.GameConfig.PickPetFreeInterval - _character.CurrentFreePetPickDuration;
            if (currentDuration <= 0)
            {
                m_textPetFreeState.text = Config.instance.Dic["A21_TXT_079"];
                m_textPetFreeState.color = new Color32(116, 229, 33, 255);
                _panelBackground.Find("Displays/Display0/Scroll View/Viewport/Content/item10/ButtonPick/NoticeMark").gameObject.SetActive(true);
            }
            else
            {
                nHour = currentDuration / 3600;
                int remainder = currentDuration % 3600;

                nMinute = remainder / 60;
                remainder = remainder % 60;

                nSecon = remainder;

                m_textPetFreeState.text =
                    string.Format(Config.instance.Dic["A21_TXT_050"],
                        nHour.ToString("00"), nMinute.ToString("00"), nSecon.ToString("00"));
                m_textPetFreeState.color = new Color32(255, 0, 0, 255);
                _panelBackground.Find("Displays/Display0/Scroll View/Viewport/Content/item10/ButtonPick/NoticeMark").gameObject.SetActive(false);
            }
            
            if (m_trPopupGachaDetail != null)
            {
                if (m_nGachaCategoryIndex == 10)
                {
                    if (currentDuration <= 0)
                    {
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().text = Config.instance.Dic["A21_TXT_079"];
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().color = new Color32(116, 229, 33, 255);
                    }
                    else
                    {
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().text =
                            string.Format(Config.instance.Dic["A21_TXT_050"],
                                nHour.ToString("00"), nMinute.ToString("00"), nSecon.ToString("00"));
                        m_trPopupGachaDetail.Find("BackgroundLeft/ImageState/Text")
                            .GetComponent<Text>().color = new Color32(116, 229, 33, 255);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Does the same as DisplayFreePickReq, but for the free pet pick. When the interval has run
    /// out it clears `_isDisplayPetTimer` and calls CheckPickPetFree. Otherwise it writes the time
    /// into Display1's TextTimer, if Display1 exists.
    /// </summary>
    private void DisplayFreePetPickReq()
    {
        int nHour = 0;
        int nMinute = 0;
        int nSecon = 0;
        int currentDuration = Config.instance.GameConfig.PickPetFreeInterval - _character.CurrentFreePetPickDuration;
        if (currentDuration <= 0)
        {
            _isDisplayPetTimer = false;
            CheckPickPetFree();
        }
        else
        {
            nHour = currentDuration / 3600;
            int remainder = currentDuration % 3600;

            nMinute = remainder / 60;
            remainder = remainder % 60;

            nSecon = remainder;
            if (_panelBackground.Find("Displays/Display1") != null)
            {
                _panelBackground.Find("Displays/Display1/TextTimer").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A21_TXT_050"],
                        nHour.ToString("00"), nMinute.ToString("00"), nSecon.ToString("00"));
            }
        }
    }
}

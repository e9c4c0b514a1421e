/*
 * Builds and refreshes the gacha shop popup's slot grids and result cards. Inventory and warehouse
 * grids are filled one page at a time, 20 slots per page, from the character's InventoryList and
 * PickProductList. The slots are named "InvenItem###" or "WarehouseItem###" by slot number, and
 * CheckFreeExtendSlot and the pet slot updaters later find slots by those names.
 * CheckFreeExtendSlot works out how much free slot-extension time is left and shows or hides a
 * notice mark on the next slot to unlock. The three _Repeat methods redraw the ten result cards
 * from _pickWarehouseList or _pickPetList, rebind the repeat-purchase buttons and start the box
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using ClientCommon.PacketData;
using ServerCommon;

/// <summary>
/// PopupGachaShopControl
/// 유료 가챠 상점 팝업 UI 제어
/// 
/// _character : 플레이 캐릭터
/// _prefabInventorySlot : 인벤토리 슬롯 프리팹
/// </summary>
public partial class PopupGachaShopControl : MonoBehaviour
{
    //--------------------------------------------------

    public DateTime ExchangedTime { get; set; }

    /// <summary>
    /// Public accessor that reports how many units the warehouse's slot 0 holds, for code outside
    /// this popup.
    /// </summary>
    public int GetSelectedInventorySlotCount()
    {
        // Find returns the first product in slot 0 and Count is read from it; with no such product
        // the count is zero.
        InventorySlot slot = _character.PickProductList.Find(product => product.SlotNo == 0);
        return slot != null ? slot.Count : 0;
    }

    //--------------------------------------------------

    void SetInventoryPage(int nPage)
    {
        // Each page is built once and then marked in _isInitPagesItemInventory, so later calls for
        // the same page do nothing; nPage must be a valid index into that array and must name an
        // existing "Grid" child.
        if (_isInitPagesItemInventory[nPage] == false)
        {
            Transform contentInven = _panelBackground.Find("Displays/Display1/ImageRightBg/ImageInventory/List");
            Transform pageParent = contentInven.Find("Grid" + nPage);
            for (int i = 0; i < 20; i++)
            {
                // Slot numbers run on across pages: page 2 with i = 5 gives slot 45, named
                // "InvenItem045" by the zero-padded format on the next lines.
                int nSlotNo = nPage * 20 + i;
                Transform pageItem = ((GameObject)GameObject.Instantiate(_prefabInventorySlot, pageParent.position, Quaternion.identity)).transform;
                RectTransform pageItemRect = pageItem.GetComponent<RectTransform>();
                pageItem.name = "InvenItem" + nSlotNo.ToString("000");
                // SetParent keeps the world transform by default, so the anchored position,
                // offsets, scale and rotation below are reset afterwards to fit the slot into the
                // grid's local layout.
                pageItemRect.SetParent(pageParent);
                pageItemRect.anchoredPosition3D = new Vector3(0, 0, 0);
                pageItemRect.offsetMax = new Vector2(0, 1);
                pageItemRect.offsetMin = new Vector2(0, 1);
                pageItemRect.localScale = new Vector3(1, 1, 1);
                pageItemRect.localEulerAngles = new Vector3(0, 0, 0);

                Button pageItemButton = pageItem.GetComponent<Button>();
                // On a freshly spawned slot this clears only listeners added from script; every
                // inventory slot then routes its click to ClickInventorySlot with true, and the
                // slot's identity is not passed.
                pageItemButton.onClick.RemoveAllListeners();
                pageItemButton.onClick.AddListener(delegate{ ClickInventorySlot(true); });

                // Slots at or beyond the unlocked count get a placeholder icon. The first locked
                // slot gets the add button and later ones get a lock: with InventorySlotCount 30,
                // slot 30 shows btn_add and slots 31 to 39 show ico_lock.
                if (nSlotNo >= _character.InventorySlotCount)
                {
                    if (nSlotNo == _character.InventorySlotCount)
                    {
                        pageItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
                    }
                    else
                    {
                        pageItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }

                    // SetNativeSize resizes the image to the loaded sprite's own pixel size, so
                    // the add and lock icons are not stretched to the slot's size.
                    pageItem.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    pageItem.Find("ImageEquipment").gameObject.SetActive(true);
                }
                else
                {
                    // Unlocked slots with no matching entry in InventoryList, or with an item type
                    // other than gear or item, keep the prefab's default look.
                    InventorySlot inventory = _character.InventoryList.Find(match => match.SlotNo == nSlotNo);
                    if (inventory != null)
                    {
                        if (inventory.SlotItemType == (int)EnumInventoryItemType.HeroGear)
                        {
                            DisplayInventoryHeroGear(pageItem, inventory);
                        }
                        else if (inventory.SlotItemType == (int)EnumInventoryItemType.HeroItem)
                        {
                            DisplayInventoryHeroItem(pageItem, inventory);
                        }
                    }
                }
            }
            _isInitPagesItemInventory[nPage] = true;
        }
    }
    
    /// <summary>
    /// Same lazy page build as SetInventoryPage, but for the left-hand warehouse grid, with
    /// _isInitPagesItemWarehouse as its own once-only flag array.
    /// </summary>
    void SetWarehousePage(int nPage)
    {
        if (_isInitPagesItemWarehouse[nPage] == false)
        {
            Transform content = _panelBackground.Find("Displays/Display1/ImageLeftBg/ImageWarehouse/List");
            Transform pageParent = content.Find("Grid" + nPage);
            for (int i = 0; i < 20; i++)
            {
                int nSlotNo = nPage * 20 + i;
                Transform pageItem = ((GameObject)GameObject.Instantiate(_prefabInventorySlot, pageParent.position, Quaternion.identity)).transform;
                RectTransform pageItemRect = pageItem.GetComponent<RectTransform>();
                pageItem.name = "WarehouseItem" + nSlotNo.ToString("000");
                pageItemRect.SetParent(pageParent);
                pageItemRect.anchoredPosition3D = new Vector3(0, 0, 0);
                pageItemRect.offsetMax = new Vector2(0, 1);
                pageItemRect.offsetMin = new Vector2(0, 1);
                pageItemRect.localScale = new Vector3(1, 1, 1);
                pageItemRect.localEulerAngles = new Vector3(0, 0, 0);

                Button pageItemButton = pageItem.GetComponent<Button>();
                pageItemButton.onClick.RemoveAllListeners();
                // Warehouse slots pass false, which lets the shared ClickInventorySlot handler
                // tell warehouse clicks from inventory clicks.
                pageItemButton.onClick.AddListener(delegate{ ClickInventorySlot(false); });

                // Unlike the inventory grid, no slot here is locked or marked as addable: all 20
                // slots per page are filled only from PickProductList by slot number, and empty
                // numbers stay blank.
                InventorySlot inventory = _character.PickProductList.Find(match => match.SlotNo == nSlotNo);
                if (inventory != null)
                {
                    if (inventory.SlotItemType == (int)EnumInventoryItemType.HeroGear)
                    {
                        DisplayInventoryHeroGear(pageItem, inventory);
                    }
                    else if (inventory.SlotItemType == (int)EnumInventoryItemType.HeroItem)
                    {
                        DisplayInventoryHeroItem(pageItem, inventory);
                    }
                }
            }
            _isInitPagesItemWarehouse[nPage] = true;
        }
    }

    /// <summary>
    /// Endless coroutine that runs UpdateFreePick once per frame; it ends only when it is stopped
    /// or its MonoBehaviour is disabled or destroyed.
    /// </summary>
    IEnumerator FreePickCheck()
    {
        while (true)
        {
            // 무료 상점 코인 갱신
            UpdateFreePick();
            yield return null;
        }
    }

    /// <summary>
    /// Runs only while the character is below the configured maximum slot count; at the maximum
    /// nothing is computed and any existing mark is left as it is.
    /// </summary>
    void CheckFreeExtendSlot()
    {
        // 인벤토리 슬롯 최대 확장수를 달성하지 못했다면 무료 슬롯 확장 코인 체크
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount != Config.instance.GameConfig.InventorySlotMaxCount)
        {
            Transform displayCostumeAndItem = _panelBackground.Find("Displays/Display1");

            // Returns early when the Display1 panel is absent, so no mark is touched while that
            // display is not present.
            if (displayCostumeAndItem == null)
            {
                return;
            }

            // 로그인 후 지난 시간 + 이전까지의 무료 슬롯 확장 시간
            int prevTime = (int)(Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration + (Time.realtimeSinceStartup - Config.instance.SelectedPlayCharacter.RealtimeSinceStartup));

            int nPossibleToPick = 0;   // 무료 슬롯 확장까지의 시간을 기준으로 가능한 횟수

            int nReleasedTime = 0;
            int per40Coin = 0;
            int recipeItemCount = 0;

            // 슬롯 확장 레시피를 조회해서 상수 갯수만큼 참조
            InventorySlotExtendRecipe targetRecipe = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount);
            InventorySlotExtendRecipe prevRecipe;

            // 50번째 슬롯을 개방하려는 경우는 계산식이 다르다
            if (Config.instance.SelectedPlayCharacter.InventorySlotCount == 50)
            {
                nReleasedTime = targetRecipe.RequiredTime;
                recipeItemCount = targetRecipe.UnOwnDia;
            }
            else
            {
                prevRecipe = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount - 1);
                nReleasedTime = targetRecipe.RequiredTime - prevRecipe.RequiredTime;
                recipeItemCount = targetRecipe.UnOwnDia - prevRecipe.UnOwnDia;
            }
            
            // Seconds per block of five currency units, using integer division: (3600 / 20) * 5 =
            // 900 for the example above.
            per40Coin = (nReleasedTime / recipeItemCount) * 5;

            // 레시피에서 표기된 시간까지 남은 슬롯 오픈 시간(계산 시간 - 경과 시간)
            int restTime = nReleasedTime - prevTime;
            int restHour = 0;
            int restMinute = 0;
            int restSecond = 0;

            // When time remains, the remaining seconds are rounded up to whole blocks of five:
            // ceil(2600 / 900) = 3 blocks, giving 15. Any positive remainder, however small, gives
            // at least 5.
            if (restTime > 0)
            {
                // 요구 시간 - 경과 시간(남은 시간)
                restHour = restTime / 3600;
                restMinute = restTime % 3600;
                restSecond = restMinute / 60;
                restMinute = restMinute % 60;

                // 남은 시간을 기준으로 한 전환 수의 절상값
                nPossibleToPick = ((int)Math.Ceiling(restTime * 1f / per40Coin)) * 5;
            }
            else
            {
                // 레시피 시간을 만족했을 때의 전환 수
                nPossibleToPick = 0;
            }

            // 다음 슬롯에 ! 표기
            Transform grid = displayCostumeAndItem.Find("ImageRightBg/ImageInventory/List/Grid" + Config.instance.SelectedPlayCharacter.InventorySlotCount/20);
            if (grid != null)
            {
                Transform nextItem = grid.Find("InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
                if (nextItem != null)
                {
                    Transform markTransform = nextItem.Find("ImageEquipment");
                    // A value of zero means the free extension is ready. The NoticeMark is spawned
                    // under ImageEquipment only if that image has no child yet, so calling this
                    // repeatedly never stacks more than one mark.
                    if (nPossibleToPick == 0)
                    {
                        if(markTransform.childCount == 0)
                        {
                            Transform markItem = Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "NoticeMark").transform;
                            Transform alertMarkObject = Instantiate(markItem, markTransform.position, Quaternion.identity) as Transform;
                            RectTransform alertMarkRectTransform = alertMarkObject.GetComponent<RectTransform>();
                            alertMarkRectTransform.SetParent(markTransform);
                            alertMarkRectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
                            alertMarkRectTransform.localScale = new Vector3(1, 1, 1);
                            alertMarkRectTransform.localEulerAngles = new Vector3(0, 0, 0);
                        }
                    }
                    else
                    {
                        // While time still remains, the first child of ImageEquipment is
                        // destroyed, which is where the mark is placed above.
                        if (markTransform.childCount > 0)
                        {
                            Destroy(markTransform.GetChild(0).gameObject);
                        }
                    }
                }
            }
        }
    }

    // 펫 인벤토리 타입의 슬롯 갱신
    void UpdatePetInventorySlot(int nSlotNo)
    {
        // The page is found by slot number divided by 20. The slot is updated only when that page
        // already has children, so slots on pages that have not been built are skipped.
        Transform trContent = _panelBackground.Find("Displays/Display2/ImageInventory/Viewport/Content/Page" + nSlotNo / 20);

        if (trContent.childCount > 0)
        {
            Transform itemImage = trContent.Find("InvenItem" + nSlotNo.ToString("000"));
            PetInventorySlot currentPetInventorySlot = _character.PetInventorySlotList.Find(match => match.SlotNo == nSlotNo);
            Button itemButton = itemImage.GetComponent<Button>();
            itemImage.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");

            // The frame sprite is set to the default grade before ResetSlot runs, and the pet
            // image and flags are drawn afterwards, so the order of these steps matters.
            ResetSlot(itemImage,true);

            itemButton.onClick.RemoveAllListeners();
            // The listener captures the slot found at update time, which may be null for an empty
            // slot, and passes it to DisplayHeroPet unchanged when clicked.
            itemButton.onClick.AddListener(delegate { DisplayHeroPet(currentPetInventorySlot, PetInfoType.Inventory); });
            
            if (currentPetInventorySlot != null)
            {
                DisplayHeroPetImage(itemImage, currentPetInventorySlot);
                itemImage.Find("Soulbound").gameObject.SetActive(currentPetInventorySlot.HeroPet.Owned);

                // The lock image is switched on here when the pet's required level is above the
                // character's total level; no branch here switches it off.
                if (currentPetInventorySlot.HeroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    itemImage.Find("ImageLock").gameObject.SetActive(true);
                }
            }
        }
    }

    // 펫 인벤토리 타입의 슬롯 전체 갱신
    void UpdatePetInventorySlotAll()
    {
        // Refreshes every configured pet inventory slot, including those on pages that have not
        // been built, which UpdatePetInventorySlot skips.
        for (int i = 0; i < Config.instance.GameConfig.PetInventorySlotCount; i++)
        {
            UpdatePetInventorySlot(i);
        }
    }

    // 펫 창고 슬롯 갱신
    void UpdatePetWarehouseSlot(int slotNum)
    {
        // Same page lookup as the inventory version: slot 27 is on Page1 and is named
        // "WarehouseItem027".
        Transform trContent = _panelBackground.Find("Displays/Display2/ImageWarehouse/Viewport/Content/Page" + slotNum / 20);

        if (trContent.childCount > 0)
        {
            Transform itemImage = trContent.Find("WarehouseItem" + slotNum.ToString("000"));
            PetInventorySlot petWarehouseSlot = _character.PickPetWarehouseSlotList.Find(match => match.SlotNo == slotNum);
            Button itemButton = itemImage.GetComponent<Button>();
            itemImage.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            
            ResetSlot(itemImage,true);

            itemButton.onClick.RemoveAllListeners();
            itemButton.onClick.AddListener(delegate {
                // _isPetWithdrawAuto is read when the button is clicked, not when the listener is
                // bound. Toggling it changes what existing slots do without rebinding them: a
                // withdraw request for this slot number, or the pet info view.
                if (_isPetWithdrawAuto)
                {
                    SendPickPetWarehouseWithdraw(slotNum);
                }
                else
                {
                    DisplayHeroPet(petWarehouseSlot, PetInfoType.Warehouse);
                }
            });

            if (petWarehouseSlot != null)
            {
                DisplayHeroPetImage(itemImage, petWarehouseSlot);
                itemImage.Find("Soulbound").gameObject.SetActive(petWarehouseSlot.HeroPet.Owned);

                if (petWarehouseSlot.HeroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    itemImage.Find("ImageLock").gameObject.SetActive(true);
                }
            }
        }
    }

    // 펫 창고 슬롯 전체 갱신
    void UpdatePetWarehouseSlotAll()
    {
        // Covers every warehouse slot up to PickPetWarehouseSlotCount, page by page through
        // UpdatePetWarehouseSlot.
        for (int i = 0; i < Config.instance.GameConfig.PickPetWarehouseSlotCount; i++)
        {
            UpdatePetWarehouseSlot(i);
        }
    }

    // 아이템 가챠 결과 카드 갱신
    void UpdatePickTenProduct_Repeat()
    {
        // 가챠 결과 화면 보여주기
        DisplayPopupItemBox();

        // Cards are matched to results by index, item0 to item9, so _pickWarehouseList must not
        // hold more entries than there are card objects under ImageItems10.
        for (int i = 0; i < _pickWarehouseList.Length; i++)
        {
            Transform panelItem = _panelItemBox.Find("ImageItems10/item" + i);

            ResetSlot(panelItem.Find("Item"),false);

            // The card's inner Item object starts hidden; the card button's TurnOverCard coroutine
            // is what the click later runs to reveal it.
            panelItem.Find("Item").gameObject.SetActive(false);
            panelItem.Find("Item/ImageEquipment").gameObject.SetActive(true);

            if (_pickWarehouseList[i].pickWarehouseItemType == (int)EnumPickWarehouseItemType.Gear)       // 장비 착용타입
            {
                // Gear details come from _pickProductList at _indexGear, which moves forward only
                // for gear entries. For results [Item, Gear, Gear], card 1 reads the entry at
                // _indexGear's starting value and card 2 reads the next one. The index is not
                // reset in this method.
                HeroGear heroGear = SetHeroGear(_pickProductList[_indexGear]);
                // _indexGear는 가챠 슬롯에 저장된 장비/아이템 리스트 중 장비만 갯수 체크용 인덱스
                
                panelItem.GetComponent<Button>().onClick.RemoveAllListeners();
                // The flip flag is true for Epic grade and above, while the gold frame and effect
                // below appear only for exactly Epic.
                panelItem.GetComponent<Button>().onClick.AddListener(delegate { StartCoroutine(TurnOverCard(panelItem, heroGear.Grade >= (int)EnumInventoryItemGrade.InventoryItemGradeEpic)); });
                
                panelItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", heroGear.Grade == (int)EnumInventoryItemGrade.InventoryItemGradeEpic ? "frm_gachacard_03" : "frm_gachacard_01");
                panelItem.Find("Effect").gameObject.SetActive(heroGear.Grade == (int)EnumInventoryItemGrade.InventoryItemGradeEpic);

                // Earlier info listeners on ImageEquipment are cleared so each repeat draw keeps
                // only the current one.
                panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.RemoveAllListeners();
                // heroGear is declared inside the loop, so each card's info listener keeps its own
                // gear object rather than the last one drawn.
                panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.AddListener(()=>
                    {
                        OpenGachaHeroGearInfo(heroGear);
                    });
                panelItem.Find("Item/Text").GetComponent<Text>().text = heroGear.ItemName;

                // Any non-zero sum of the five bless stats shows the option badge, with a sprite
                // chosen by grade: grade 5 loads "opt_05".
                if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0) 
                {
                    panelItem.Find("Item/ImageOption").gameObject.SetActive(true);
                    panelItem.Find("Item/ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
                }
                else
                {
                    panelItem.Find("Item/ImageOption").gameObject.SetActive(false);
                }

                DisplayHeroGearImage(panelItem.Find("Item"), heroGear, true);
                _indexGear++;
            }
            else if (_pickWarehouseList[i].pickWarehouseItemType == (int)EnumPickWarehouseItemType.Item)   // 비 착용타입
            {
                // Non-gear results are built from the item id and owned flag carried in the result
                // entry itself and do not touch _indexGear. The count is copied into a local so
                // the info listener keeps this card's value.
                HeroItem heroItem = SetHeroItem(_pickWarehouseList[i].cm_itemId, _pickWarehouseList[i].cm_owned);
                int itemCount = _pickWarehouseList[i].cm_count;

                panelItem.GetComponent<Button>().onClick.RemoveAllListeners();
                panelItem.GetComponent<Button>().onClick.AddListener(delegate { StartCoroutine(TurnOverCard(panelItem, false)); });
                panelItem.Find("Effect").gameObject.SetActive(false);
                panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.RemoveAllListeners();

                panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        OpenGachaHeroItemInfo(heroItem, itemCount);
                    });

                panelItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + _pickWarehouseList[i].cm_itemId);
                panelItem.Find("Item/Text").GetComponent<Text>().text = heroItem.Item.Name;

                // The count label is shown only for a positive count; with zero it is neither
                // shown nor hidden here and keeps whatever state it already had.
                if (_pickWarehouseList[i].cm_count > 0)
                {
                    panelItem.Find("Item/TextCount").gameObject.SetActive(true);
                    panelItem.Find("Item/TextCount").GetComponent<Text>().text = "" + _pickWarehouseList[i].cm_count;
                }

                // 별도 추가한 청색 테두리
                if (_pickWarehouseList[i].cm_owned == true)
                {
                    panelItem.Find("Item/ImageBelong").gameObject.SetActive(true);
                }
                else
                {
                    panelItem.Find("Item/ImageBelong").gameObject.SetActive(false);
                }
            }
        }

        // Prices use the group format, so 3000 shows as "3,000". Clearing listeners first keeps
        // repeated redraws from stacking purchase calls; the pick and the button sound then run in
        // the order they were added.
        _panelItemBox.Find("Buttons/Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick10xUnOwnDia.ToString("#,##0");
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(delegate { OnPick10xItem(); });
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(delegate { OnPlaySound.Invoke("BTN"); });

        _panelItemBox.Find("Buttons/Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.Pick1xUnOwnDia.ToString("#,##0");
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate { OnPick1xItem(); });
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate { OnPlaySound.Invoke("BTN"); });

        // The box shake coroutine and the box effect start after all cards and buttons are set up,
        // and only once per redraw.
        StartCoroutine(ShakitBox());
        DisplayPopupItemBoxEffect();

    }

    // 코스튬 가챠 결과 카드 갱신
    void UpdatePickTenCostume_Repeat()
    {
        // 가챠 결과 화면 보여주기
        DisplayPopupItemBox();

        // Costume results are always built as items from the result's id and owned flag; no gear
        // branch or _indexGear is used here.
        for (int i = 0; i < _pickWarehouseList.Length; i++)
        {
            Transform panelItem = _panelItemBox.Find("ImageItems10/item" + i);

            ResetSlot(panelItem.Find("Item"),false);
            panelItem.Find("Item").gameObject.SetActive(false);
            panelItem.Find("Item/ImageEquipment").gameObject.SetActive(true);

            HeroItem heroCostume = SetHeroItem(_pickWarehouseList[i].cm_itemId, _pickWarehouseList[i].cm_owned);
            int itemCount = _pickWarehouseList[i].cm_count;

            panelItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", heroCostume.Item.Grade == (int)EnumInventoryItemGrade.InventoryItemGradeEpic ? "frm_gachacard_03" : "frm_gachacard_01");
            panelItem.GetComponent<Button>().onClick.RemoveAllListeners();
            // As with gear, flipping counts Epic and above as special, while the gold card frame
            // and effect match exactly Epic only.
            panelItem.GetComponent<Button>().onClick.AddListener(delegate { StartCoroutine(TurnOverCard(panelItem, heroCostume.Item.Grade >= (int)EnumInventoryItemGrade.InventoryItemGradeEpic)); });

            panelItem.Find("Effect").gameObject.SetActive(heroCostume.Item.Grade == (int)EnumInventoryItemGrade.InventoryItemGradeEpic);
            panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.RemoveAllListeners();
            panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.AddListener(() => 
                {
                    OpenGachaHeroItemInfo(heroCostume, itemCount);
                });
            
            // The inner frame is chosen by item grade, zero-padded: grade 3 loads "grd_03".
            panelItem.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_"+ heroCostume.Item.Grade.ToString("00"));
            panelItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + _pickWarehouseList[i].cm_itemId);
            panelItem.Find("Item/Text").GetComponent<Text>().text = heroCostume.Item.Name;

            if (_pickWarehouseList[i].cm_count > 0)
            {
                panelItem.Find("Item/TextCount").gameObject.SetActive(true);
                panelItem.Find("Item/TextCount").GetComponent<Text>().text = "" + _pickWarehouseList[i].cm_count;
            }

            // 별도 추가한 청색 테두리
            if (_pickWarehouseList[i].cm_owned == true)
            {
                panelItem.Find("Item/ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                panelItem.Find("Item/ImageBelong").gameObject.SetActive(false);
            }
        }
        // The repeat buttons are rebound to the costume pick handlers and costume prices,
        // replacing whatever the item or pet screen last bound.
        _panelItemBox.Find("Buttons/Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickCostume10xUnOwnDia.ToString("#,##0");
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(delegate { OnPick10xCostume(); });
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(delegate { OnPlaySound.Invoke("BTN"); });

        _panelItemBox.Find("Buttons/Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickCostume1xUnOwnDia.ToString("#,##0");
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate { OnPick1xCostume(); });
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate { OnPlaySound.Invoke("BTN"); });

        StartCoroutine(ShakitBox());
        DisplayPopupItemBoxEffect();
    }

    // 펫 가챠 결과 카드 갱신
    void UpdatePickTenPet_Repeat()
    {
        // 가챠 결과 화면 보여주기
        DisplayPopupItemBox();

        // Each pet result is wrapped in a temporary PetInventorySlot that uses the result's
        // warehouse slot number, so the pet info view can show it as a gacha result.
        for (int i = 0; i < _pickPetList.Length; i++)
        {
            HeroPet tempPet = CreateHeroPet(_pickPetList[i]);
            PetInventorySlot tempPetInventorySlot = new PetInventorySlot(_pickPetList[i].pickWarehouseSlotNo, tempPet);

            int index = i;

            Transform panelItem = _panelItemBox.Find("ImageItems10/item" + index);

            ResetSlot(panelItem.Find("Item"),false);

            panelItem.GetComponent<Button>().onClick.RemoveAllListeners();
            // For pets, the special flip, gold frame and effect all depend on the phase being Vio,
            // not on a grade.
            panelItem.GetComponent<Button>().onClick.AddListener(delegate { StartCoroutine(TurnOverCard(panelItem, tempPet.Pet.PhaseId == (int)EnumPetPhaseId.Vio)); });
            panelItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", tempPet.Pet.PhaseId == (int)EnumPetPhaseId.Vio ? "frm_gachacard_03" : "frm_gachacard_01");

            panelItem.Find("Effect").gameObject.SetActive(tempPet.Pet.PhaseId == (int)EnumPetPhaseId.Vio);
            panelItem.Find("Item").gameObject.SetActive(false);
            panelItem.Find("Item/ImageEquipment").gameObject.SetActive(true);
            panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.RemoveAllListeners();
            // The listener captures this iteration's tempPetInventorySlot, so each card opens its
            // own pet.
            panelItem.Find("Item/ImageEquipment").GetComponent<Button>().onClick.AddListener(() => 
                {
                    DisplayHeroPet(tempPetInventorySlot, PetInfoType.Gacha);
                });
            
            panelItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + _pickPetList[i].petId);
            // The frame index is the phase plus one, two digits wide: phase 0 loads "grd_01" and
            // phase 2 loads "grd_03". The name text is coloured by the same phase.
            panelItem.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (tempPet.Pet.PhaseId + 1).ToString("D2"));
            panelItem.Find("Item/Text").GetComponent<Text>().color = GetGradeColor32(tempPet.Pet.PhaseId);
            panelItem.Find("Item/Text").GetComponent<Text>().text = tempPet.Pet.Name;

            // Pet results show no count label; only the owned border is set.
            if (_pickPetList[i].owned == true)
            {
                panelItem.Find("Item/ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                panelItem.Find("Item/ImageBelong").gameObject.SetActive(false);
            }
        }
        _panelItemBox.Find("Buttons/Button10/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickPet10xUnOwnDia.ToString("#,##0");
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.RemoveAllListeners();
        // Unlike the item and costume screens, the pet repeat buttons call the send methods
        // directly.
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(delegate { SendPickTenPet(); });
        _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.AddListener(delegate { OnPlaySound.Invoke("BTN"); });

        _panelItemBox.Find("Buttons/Button1/ImageDia/Text").GetComponent<Text>().text = Config.instance.GameConfig.PickPet1xUnOwnDia.ToString("#,##0");
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate { SendPickPet(); });
        _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate { OnPlaySound.Invoke("BTN"); });

        StartCoroutine(ShakitBox());
        DisplayPopupItemBoxEffect();
    }

    /// <summary>
    /// Acts as a click on the ImageItem button, so whatever listeners that button holds run as if
    /// tapped.
    /// </summary>
    public void CardInvoker()
    {
        Button image = _panelItemBox.Find("ImageItem").GetComponent<Button>();
        image.onClick.Invoke();
        
        // The tutorial step advances only on the first call after _isTutorial is set, because the
        // flag is cleared right after UpdateGachaTutorial.
        if (_isTutorial)
        {
            _gameUI.UpdateGachaTutorial();
            _isTutorial = false;
        }
    }
}

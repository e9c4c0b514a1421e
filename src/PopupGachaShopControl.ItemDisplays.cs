/*
 * Fills the gacha shop's item slots and info popups with the icons, frames, markers and texts of
 * hero gear, items and pets, reading the selected character through Config and the popup's own
 * _character. DisplayInventoryHeroGear and DisplayInventoryHeroItem take the object out of an
 * InventorySlot and hand it to the matching slot painter. The equipment-info and item-box popups
 * are created from asset bundles under "Canvas2" on first use, kept in _panelEquipmentInfo and
 * _panelItemBox, and reused on later calls. DisplayHeroItem and DisplayQuestHeroItemInfo write
 * into subpanels of that equipment-info popup. DisplayPopupItemBoxEffect replaces the single
 * _gachaEffect instance and switches the background music, keeping the previous track key in
 * _beforeBGM.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupGachaShopControl : MonoBehaviour
{
    /// <summary>
    /// 장비 이미지
    /// </summary>
    private void DisplayHeroGearImage(Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true)
    {
        // Identified gear gets the full set of markers. Unidentified gear shows only its icon, its
        // owned mark and a fixed grade-01 frame.
        if (heroGear.Identified == true)
        {
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);

            // Not every slot prefab has an enchant "Value" child, so it is looked up before use.
            if (trnfSlot.Find("Value") != null)
            {
                // At enchant level 0 the label is hidden, but its text is still formatted.
                trnfSlot.Find("Value").gameObject.SetActive(heroGear.EnchantLevel != 0);
                trnfSlot.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], heroGear.EnchantLevel);
            }

            // Any non-zero bless stat turns on the option marker, and its sprite is chosen by
            // grade. For example, grade 3 loads "opt_03".
            if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0)
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(true);
                trnfSlot.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
            }
            else
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            }

            if (heroGear.Owned)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }

            if (bBattlePoint)
            {
                // The up/down arrow is shown only for unworn gear or gear worn by the selected
                // character.
                if (heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)        // 다른 캐릭터가 착용한 아이템은 등급차이를 안보여줌
                {
                    trnfSlot.Find("UpDown").gameObject.SetActive(false);
                }
                else
                {
                    // EquippedSlotId is used as the character slot to compare against, so only
                    // that slot's current gear is looked up.
                    int slot = heroGear.EquippedSlotId;
                    HeroGear heroGearEquipped;

                    heroGearEquipped = _character.GetEquippedHeroGear(slot);

                    // 반지칸은 2개
                    HeroGear heroGearEquipped2 = null;
                    // Slots 2/3 and 4/5 are ring pairs, and the weaker ring of the pair is the one
                    // compared. For example, slot 2 at 100 BP and slot 3 at 80 BP picks the slot-3
                    // ring. An empty slot 3 gives null, which counts as an empty slot. An empty
                    // slot 2 also stays null, whatever slot 3 holds.
                    if (slot == 2 || slot == 4)
                    {
                        heroGearEquipped2 = _character.GetEquippedHeroGear(slot + 1);

                        if (heroGearEquipped != null)
                        {
                            if (heroGearEquipped2 == null || heroGearEquipped.BattlePoint > heroGearEquipped2.BattlePoint)
                            {
                                heroGearEquipped = heroGearEquipped2;
                            }
                        }
                    }

                    // With nothing in the slot the arrow is always "up", except for slot 7. Slot 7
                    // always goes to the battle-power comparison below.
                    if (heroGearEquipped == null && heroGear.EquippedSlotId != 7)        // 착용하고있는 장비가 없으면 무조건 상승
                    {
                        trnfSlot.Find("UpDown").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                    }
                    else
                    {
                        // The arrow compares the character's expected total battle power with this
                        // gear against its current total. The equipped gear found above only
                        // decides whether this comparison runs. An equal result hides the arrow.
                        int bpExpected = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);

                        if (bpExpected > Config.instance.SelectedPlayCharacter.BattlePower)
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                        }
                        else if (bpExpected < Config.instance.SelectedPlayCharacter.BattlePower)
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

            // The lock icon marks gear the selected character cannot wear.
            if (Config.instance.SelectedPlayCharacter.IsWearable(heroGear))
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            }
            else
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
            }

            SetTierTextColor(trnfSlot.Find("TextCount"), heroGear.Tier);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));

            // ImageItemDis is optional for identified gear. The unidentified branch below looks it
            // up without a null check, so slots that may show unidentified gear need that child.
            if (trnfSlot.Find("ImageItemDis") != null)
            {
                trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
            }
        }
        else
        {
            // Unidentified gear never shows an arrow or a lock, and its frame does not depend on
            // its grade.
            trnfSlot.Find("ImageOption").gameObject.SetActive(false);    // 미확인장비는 옵션 표시 없음
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);     // 무기스프라이트

            if (heroGear.Owned)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }

            trnfSlot.Find("UpDown").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);

            SetTierTextColor(trnfSlot.Find("TextCount"), heroGear.Tier);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");


            trnfSlot.Find("ImageItemDis").gameObject.SetActive(true);
            trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 아이템 이미지
    /// </summary>
    private void DisplayHeroItem(HeroItem heroItem, int nCount, bool bOwn)
    {
        // Each time an item is shown, the shared quantity field is reset to 1.
        _countItem = 1;

        // This writes into _panelEquipmentInfo without creating it, so DisplayPopupEquipmentInfo
        // must have run first.
        Transform trnfItem = _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        trnfItem.Find("ItemName").GetComponent<Text>().text = heroItem.Item.Name;


        // Skill-point reset items share one icon for each group of ten ids, and the last digit
        // gives the frame grade. For example, id 1234 loads "item_1230" and "grd_04".
        if (heroItem.Item.ItemType == (int)Amoeba.Service.ItemType.system_skillpoint_resetting)
        {
            trnfItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (heroItem.ItemId / 10) * 10);
            trnfItem.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString("00"));
        }
        else
        {
            trnfItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.Item.ItemId);
            trnfItem.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("D2"));
        }

        trnfItem.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
        trnfItem.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];

        string color;

        // A null level requirement counts as met. This compares against Level, while
        // DisplayHeroItemImage uses TotalLevel.
        if (heroItem.Item.CsRequiredHeroLevel != null && _character.Level < (int)heroItem.Item.CsRequiredHeroLevel)
        {
            // The colour is passed as an argument to the A03_TXT_211 template together with the
            // label text, so both texts appear in red when the level is too low.
            color = "FF0000";
            trnfItem.Find("Item/ImageItemLock").gameObject.SetActive(true);
            trnfItem.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, Config.instance.Dic["A03_TXT_186"]);
            trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel));
        }
        else
        {
            trnfItem.Find("Item/ImageItemLock").gameObject.SetActive(false);
            trnfItem.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
            trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel);
        }

        if (bOwn)
        {
            trnfItem.Find("Item/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfItem.Find("Item/ImageBelong").gameObject.SetActive(false);
        }

        if (nCount > 0)
        {
            trnfItem.Find("Item/TextCount").gameObject.SetActive(true);
            trnfItem.Find("Item/TextCount").GetComponent<Text>().text = nCount.ToString();
        }
        else
        {
            trnfItem.Find("Item/TextCount").gameObject.SetActive(false);
        }

        // Ownership decides which gold icon sits beside the sell price.
        if (bOwn)
        {
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive(true);
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive(false);
        }
        else
        {
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive(true);
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive(false);
        }
        trnfItem.Find("Item/TextType").GetComponent<Text>().text = heroItem.Item.ItemTypeName;
        trnfItem.Find("TextDescription").GetComponent<Text>().text = heroItem.Item.Description;

        // The sell price is the unit price times the count, with thousands separators. For
        // example, 1500 × 3 shows "4,500", and a count of 0 shows "0".
        trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.SellingPrice * nCount).ToString("#,##0");

        // The max button and the stepper are hidden, so this panel only shows the quantity and
        // cannot change it.
        trnfItem.Find("SellDiv/ButtonMax").gameObject.SetActive(false);
        trnfItem.Find("SellDiv/TextCount/Stepper").gameObject.SetActive(false);
    }

    private void DisplayHeroItemImage(Transform trnfSlot, HeroItem heroItem, int nCnt)
    {
        // The lock is set only for Gear and Artifact types, and other item types keep whatever
        // lock state the slot already had. Here a null level requirement shows the lock, which
        // differs from DisplayHeroItem.
        if (heroItem.Item.ItemType == (int)Amoeba.Service.ItemType.Gear || heroItem.Item.ItemType == (int)Amoeba.Service.ItemType.Artifact)
        {
            if (heroItem.Item.CsRequiredHeroLevel != null && _character.TotalLevel >= (int)heroItem.Item.CsRequiredHeroLevel)
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            }
            else
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
            }
        }

        if (heroItem.Owned)
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
        }

        // The count is always shown here, even when it is 0, unlike DisplayHeroItem which hides it
        // for counts of 0 or less.
        trnfSlot.Find("TextCount").gameObject.SetActive(true);
        trnfSlot.Find("TextCount").GetComponent<Text>().text = nCnt.ToString();

        trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);

        // This uses the same ten-id grouping for reset items as DisplayHeroItem.
        if (heroItem.Item.ItemType == (int)Amoeba.Service.ItemType.system_skillpoint_resetting)
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (heroItem.ItemId / 10) * 10);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString("00"));
        }
        else
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("D2"));
        }
    }

    private void DisplayHeroPet(PetInventorySlot inventory, PetInfoType type)
    {
        // A null slot leaves the pet popup untouched.
        if (inventory == null)
        {
            return;
        }

        // Warehouse and Inventory requests are dropped when the slot number is no longer in the
        // character's matching list. Gacha requests skip this check.
        if ((type == PetInfoType.Warehouse && _character.PickPetWarehouseSlotList.Find(match => match.SlotNo == inventory.SlotNo) == null) ||
            (type == PetInfoType.Inventory && _character.PetInventorySlotList.Find(match => match.SlotNo == inventory.SlotNo) == null))
        {
            return;
        }

        // The popup must be created before _panelPetInfo is used below, and the pet strings are
        // filled in before the buttons are set up.
        CreatePopupPetInfo();
        InitPetString(inventory.HeroPet);

        Transform trnfItem = _panelPetInfo.Find("BasicOption");

        // The popup is reused, so listeners are cleared before new ones are added. Otherwise each
        // call would stack one more close handler.
        trnfItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
        {
            if (_panelPetInfo != null)
            {
                _panelPetInfo.gameObject.SetActive(false);
            }

        });

        switch (type)
        {
            // Gacha and inventory views hide both action buttons, so the popup only shows
            // information.
            case PetInfoType.Gacha:
            case PetInfoType.Inventory:
                trnfItem.Find("Sections/ButtonSection/ButtonDisassemble").gameObject.SetActive(false);
                trnfItem.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(false);
                break;

            case PetInfoType.Warehouse:
                trnfItem.Find("Sections/ButtonSection/ButtonDisassemble").gameObject.SetActive(false);
                trnfItem.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(true);

                // In the warehouse view the equip button is given a different label and action. It
                // sends a warehouse withdraw request for this slot and closes the popup. The
                // closure captures this call's inventory.
                trnfItem.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.RemoveAllListeners();
                trnfItem.Find("Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_023"];
                trnfItem.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.AddListener(delegate
                {
                    SendPickPetWarehouseWithdraw(inventory.SlotNo);

                    if (_panelPetInfo != null)
                    {
                        _panelPetInfo.gameObject.SetActive(false);
                    }
                });
                break;

        }
    }

    private void DisplayHeroPetImage(Transform slot, PetInventorySlot inventory)
    {
        // The frame grade is the pet's phase plus one. For example, PhaseId 0 loads "grd_01".
        slot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (inventory.HeroPet.Pet.PhaseId + 1).ToString("00"));

        slot.Find("ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + inventory.HeroPet.PetId);
        slot.Find("ImagePet").gameObject.SetActive(true);

        slot.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], inventory.HeroPet.Level);
        slot.Find("TextLevel").gameObject.SetActive(true);
    }

    private void DisplayInventoryHeroGear(Transform trnfSlot, InventorySlot inventorySlot)
    {
        // The slot must hold a HeroGear. Any other object makes the "as" cast give null, and
        // DisplayHeroGearImage then dereferences it.
        HeroGear heroGear = inventorySlot.SlotItem as HeroGear;

        DisplayHeroGearImage(trnfSlot, heroGear);
    }

    private void DisplayInventoryHeroItem(Transform trnfSlot, InventorySlot inventorySlot)
    {
        // The same rule applies here: the slot must hold a HeroItem, and its Count is passed
        // through as the displayed quantity.
        HeroItem heroItem = inventorySlot.SlotItem as HeroItem;

        DisplayHeroItemImage(trnfSlot, heroItem, inventorySlot.Count);
    }

    private void DisplayPopupEquipmentInfo()
    {
        // The popup is built once from the "gui_shop" bundle. Its fixed button and label texts are
        // set only at creation, and later calls just show it again.
        if (_panelEquipmentInfo == null)
        {
            _panelEquipmentInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_PopupEquipmentInfo").transform);
            _panelEquipmentInfo.name = "PopupEquipmentInfo";
            RectTransform rect = _panelEquipmentInfo.GetComponent<RectTransform>();
            rect.SetParent(GameObject.Find("Canvas2").transform);
            rect.anchoredPosition3D = new Vector3(1f, 1f, 1f);
            // Zero offsets make the rect match its anchors inside Canvas2.
            rect.offsetMax = new Vector2(0f, 0f);
            rect.offsetMin = new Vector2(0f, 0f);
            rect.localScale = new Vector3(1f, 1f, 1f);
            rect.localEulerAngles = new Vector3(0f, 0f, 0f);

            _panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_086"];
            _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_086"];

            _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
            _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
            _panelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];

            _panelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];

            _panelEquipmentInfo.gameObject.SetActive(true);
        }
        else
        {
            _panelEquipmentInfo.gameObject.SetActive(true);
        }
    }

    private void DisplayPopupItemBox()
    {
        if (_panelItemBox == null)
        {
            // The item-box popup is likewise built once and reused. Its parent is set through
            // transform.parent, and the rect is then reset to full anchors, zero position, unit
            // scale and no rotation.
            _panelItemBox = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_PopupItemBox"))).transform;
            _panelItemBox.transform.parent = GameObject.Find("Canvas2").transform;
            _panelItemBox.name = "Gacha_PopupItemBox";

            RectTransform rect = _panelItemBox.GetComponent<RectTransform>();
            rect.anchorMax = Vector2.one;
            rect.anchorMin = Vector2.zero;
            rect.anchoredPosition3D = Vector3.zero;
            rect.localScale = Vector3.one;
            rect.localEulerAngles = Vector3.zero;
            rect.sizeDelta = new Vector2(1920f, 1080f);

            // These are fresh instances, so clearing the listeners only guards the adds below.
            // Button10 and Button1 get only their labels in this method.
            _panelItemBox.Find("ButtonOpen").GetComponent<Button>().onClick.RemoveAllListeners();
            _panelItemBox.Find("Buttons/Button10").GetComponent<Button>().onClick.RemoveAllListeners();
            _panelItemBox.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
            _panelItemBox.Find("Buttons/ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();

            _panelItemBox.Find("ButtonOpen").GetComponent<Button>().onClick.AddListener(delegate
            {
                StartCoroutine(TurnOverAllCards());
            });

            // ButtonOk carries two listeners, called in the order they were added. The first hides
            // the fake background and closes the popup, and the second plays the button sound.
            _panelItemBox.Find("Buttons/ButtonOk").GetComponent<Button>().onClick.AddListener(delegate
            {
                _panelBackground.parent.Find("FakeBackground").gameObject.SetActive(false);
                ClosePopupItemBox();
            });

            _panelItemBox.Find("Buttons/ButtonOk").GetComponent<Button>().onClick.AddListener(delegate
            {
                OnPlaySound("BTN");
            });

            _panelItemBox.Find("ButtonOpen/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_095"];
            _panelItemBox.Find("Buttons/Button10/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_068"];
            _panelItemBox.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_067"];
            _panelItemBox.Find("Buttons/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_085"];

            // A far clip plane of 10000 lets the popup's own camera render far-off content of the
            // box scene.
            _panelItemBox.Find("Camera").GetComponent<Camera>().farClipPlane = 10000f;

            // The animators for single and ten-pull reveals are cached only when the popup is
            // first built, and they stay valid while it exists.
            _gachaAnimator1x = _panelItemBox.Find("ImageItem").GetComponent<Animator>();
            _gachaAnimator10x = _panelItemBox.Find("ImageItems10").GetComponent<Animator>();

        }

        // On every display the popup is moved to the first sibling under Canvas2, which draws it
        // behind its sibling UI.
        _panelItemBox.SetAsFirstSibling();
        _panelItemBox.gameObject.SetActive(true);

        // Both reveal roots start hidden each time the popup is shown.
        _panelItemBox.Find("ImageItem").gameObject.SetActive(false);
        _panelItemBox.Find("ImageItems10").gameObject.SetActive(false);
    }

    private void DisplayPopupItemBoxEffect()
    {
        // Any earlier box effect is destroyed first, so at most one is kept in _gachaEffect.
        if (_gachaEffect != null)
        {
            Destroy(_gachaEffect);
        }

        if (_isPick1x)
        {
            // The current BGM key must be read before PlayBGM replaces it, so that _beforeBGM
            // holds the track that was playing. Both modes rely on ControlledView being an InGame.
            _beforeBGM = (InGameController.Inst.ControlledView as InGame).PlayedBgmKey;
            (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_Gacha_1",false);
        }
        else
        {
            _beforeBGM = (InGameController.Inst.ControlledView as InGame).PlayedBgmKey;
            (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_Gacha10_1",false);
            // Only the ten-pull mode starts the extra gacha sound coroutine.
            StartCoroutine(PlayGachaSound());
        }

        // The _isPick1x flag chooses both the music and the box prefab, "GatchaBox" or
        // "GatchaBox10x". The effect is parented under this component.
        _gachaEffect = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", _isPick1x ? "GatchaBox" : "GatchaBox10x"));
        _gachaEffect.transform.parent = this.transform;
        _gachaEffect.name = "GachaBox";        
    }

    private void DisplayQuestHeroItemInfo(HeroItem heroItem, int nCount, bool bOwn)
    {
        // This creates the info popup if needed, and creating it also activates it. An existing
        // but hidden popup is left hidden.
        if (_panelEquipmentInfo == null)
        {
            DisplayPopupEquipmentInfo();
        }



        Transform trnfQuest = _panelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");

        Item item = heroItem.Item;

        trnfQuest.Find("ItemName").GetComponent<Text>().text = item.Name;

        Transform trnfItem = trnfQuest.Find("Item");
        trnfItem.Find("TextType").GetComponent<Text>().text = item.ItemTypeName; // 세부타입으로 출력

        trnfItem.Find("ImageEquipment").gameObject.SetActive(true);
        // The icon always uses "item_" plus the item id, with no ten-id grouping, and the count is
        // written even when it is 0.
        trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);

        if (bOwn)
        {
            trnfItem.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfItem.Find("ImageBelong").gameObject.SetActive(false);
        }

        trnfItem.Find("TextCount").GetComponent<Text>().text = nCount.ToString();

        trnfQuest.Find("TextDescription").GetComponent<Text>().text = item.Description;
    }


}

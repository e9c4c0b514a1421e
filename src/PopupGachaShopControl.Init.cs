/*
 * Builds and wires the gacha shop popup's UI: the pet detail panel, the pet inventory and
 * warehouse pages, the shop's left toggles, currency labels, click sounds, option text rows,
 * pick-point purchases, warehouse grids and the character sub-popup. Most methods find child
 * objects by fixed hierarchy paths under _panelBackground or _panelPetInfo and fill labels from
 * localization keys in Config.instance.Dic. InitPetWarehouse reads the pet withdraw-mode
 * preference, and OnDestroy writes both withdraw flags back to PlayerPrefs. The character popup is
 * created and subscribed in OnCreatePopupCharacterPopup, and OnDestroy unsubscribes and destroys
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public partial class PopupGachaShopControl : MonoBehaviour {
    /// <summary>
    /// Fills the pet info panel from either an owned HeroPet or a catalog Pet; petObject must be
    /// one of these two, because pet and petLevel are dereferenced unconditionally after the
    /// branch.
    /// </summary>
    void InitPetString(object petObject) {
        // Attribute ids for the rarity section, paired by index with arrPetAttributeValue (13
        // entries), so both value arrays built below must keep exactly this order.
        Attribute[] arrPetAttributeId = new Attribute[] {
            Attribute.DamageReflex,
            Attribute.HpPerHit,
            Attribute.DamageReduction,
            Attribute.HpAmp,
            Attribute.Dodge,
            Attribute.AddDamage,
            Attribute.Accuracy,
            Attribute.Critical,
            Attribute.MagicalDefenseAmp,
            Attribute.MagicalOffenseAmp,
            Attribute.MaxHp,
            Attribute.PhysicalDefenseAmp,
            Attribute.PhysicalOffenseAmp
        };
        // Attribute ids for the basic option section, paired by index with the 11 base stats read
        // from petLevel further down.
        Attribute[] arrPetAttributeId2 = new Attribute[] {
            Attribute.PhysicalOffense,
            Attribute.MagicalOffense,
            Attribute.PhysicalDefense,
            Attribute.MagicalDefense,
            Attribute.Accuracy,
            Attribute.MoveSpeed,
            Attribute.AddDamage,
            Attribute.Dodge,
            Attribute.HpAmp,
            Attribute.HpPerHit,
            Attribute.MaxHp
        };
        HeroPet heroPet = null;
        Pet pet = null;
        PetLevel petLevel = null;

        float[] arrPetAttributeValue = null;
        float[] arrPetAttributeValue2 = null;
        Transform trnfOptionSection = _panelPetInfo.Find("BasicOption/Sections/OptionSection");
        Transform trnfRaritySection = _panelPetInfo.Find("AdditionalOption/RaritySection");
        // Owned pet: the level and the rolled Opt values come straight from the hero's pet record.
        if (petObject is HeroPet) {
            heroPet = petObject as HeroPet;
            pet = heroPet.Pet;
            petLevel = heroPet.PetLevel;

            arrPetAttributeValue = new float[] {
                heroPet.OptDamageReflex,
                heroPet.OptHpPerHit,
                heroPet.OptDamageReduction,
                heroPet.OptHpAmp,
                heroPet.OptDodge,
                heroPet.OptAddDamage,
                heroPet.OptAccuracy,
                heroPet.OptCritical,
                heroPet.OptMagicalDefenseAmp,
                heroPet.OptMagicalOffenseAmp,
                heroPet.OptMaxHp,
                heroPet.OptPhysicalDefenseAmp,
                heroPet.OptPhysicalOffenseAmp
            };
        } else if (petObject is Pet) {
            // Catalog pet: previews the first entry of its level list, with option values taken
            // from the pet instance linked to its pick product.
            pet = petObject as Pet;
            petLevel = pet.PetLevelList[0];
            // Two chained lookups, PetId to product and then product.PetInstanceId to instance;
            // the next line reads product without a null check, so a matching product must exist.
            PickPetAvailableProduct product = Config.instance.PickPetAvailableProductList.Find((PickPetAvailableProduct match) => { return match.PetId == pet.PetId; });
            PetInstance petInstance = Config.instance.PetInstanceList.Find((PetInstance match) => { return match.PetInstanceId == product.PetInstanceId; });
            // Each value searches PetInstanceAttrList for the matching AttrId, and an attribute
            // the instance lacks becomes 0; for example, an instance without a DamageReflex row
            // shows 0 in the first slot.
            arrPetAttributeValue = new float[] {
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.DamageReflex); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.DamageReflex); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.HpPerHit); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.HpPerHit); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.DamageReduction); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.DamageReduction); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.HpAmp); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.HpAmp); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.Dodge); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.Dodge); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.AddDamage); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.AddDamage); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.Accuracy); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.Accuracy); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.Critical); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.Critical); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.MaxHp); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.MaxHp); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp); }).Value,
                petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp); }) == null ? 0 : petInstance.PetInstanceAttrList.Find((PetInstanceAttr match) => { return match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp); }).Value
            };
        }
        // Base stats are read from whichever level was chosen above, in the same order as
        // arrPetAttributeId2.
        arrPetAttributeValue2 = new float[] {
            petLevel.PhysicalOffense,
            petLevel.MagicalOffense,
            petLevel.PhysicalDefense,
            petLevel.MagicalDefense,
            petLevel.Accuracy,
            petLevel.MoveSpeed,
            petLevel.AddDamage,
            petLevel.Dodge,
            petLevel.HpAmp,
            petLevel.HpPerHit,
            petLevel.MaxHp
        };

        _panelPetInfo.Find("BasicOption/Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);
        // Battle power is only meaningful for an owned pet, so the line is hidden for a catalog
        // preview.
        _panelPetInfo.Find("BasicOption/Sections/PetSection/TextBP").gameObject.SetActive(heroPet == null ? false : true);
        _panelPetInfo.Find("AdditionalOption/RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
        _panelPetInfo.Find("BasicOption/Sections/ButtonSection/ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_039"];
        _panelPetInfo.Find("BasicOption/Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_038"];
        _panelPetInfo.Find("BasicOption/Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
        // Frame sprite name is the one-based phase padded to two digits, so PhaseId 2 loads
        // "grd_03".
        _panelPetInfo.Find("BasicOption/Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (pet.PhaseId + 1).ToString("D2"));
        _panelPetInfo.Find("BasicOption/Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + petLevel.PetId);
        _panelPetInfo.Find("BasicOption/Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], petLevel.Level);
        _panelPetInfo.Find("BasicOption/Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        // The "#,###,##0" format groups thousands and still prints a single 0 for zero, such as
        // 1234567 shown as 1,234,567.
        _panelPetInfo.Find("BasicOption/Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = heroPet == null ? "0" : heroPet.BattlePower.ToString("#,###,##0");
        _panelPetInfo.Find("BasicOption/Sections/PetSection/TextGrade").GetComponent<Text>().text = pet.TypeName;
        _panelPetInfo.Find("BasicOption/Sections/PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];
        // Re-finds the level entry in pet.PetLevelList whose Level equals petLevel.Level; if no
        // entry has that level, Find returns null and DisassembleHeart throws.
        _panelPetInfo.Find("BasicOption/Sections/PriceSection/TextPrice/TextValue").GetComponent<Text>().text = pet.PetLevelList.Find((PetLevel a) => { return a.Level == petLevel.Level; }).DisassembleHeart.ToString("#,###,##0");
        _panelPetInfo.Find("BasicOption/Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        _panelPetInfo.Find("BasicOption/Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_189"];
        _panelPetInfo.Find("BasicOption/Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_190"];
        _panelPetInfo.Find("BasicOption/Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = pet.RequiredHeroLevel.ToString();
        _panelPetInfo.Find("BasicOption/Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];
        _panelPetInfo.Find("BasicOption/TextName").GetComponent<Text>().text = pet.Name;
        // Name color uses the same one-based phase as the frame sprite, so the two stay matched.
        _panelPetInfo.Find("BasicOption/TextName").GetComponent<Text>().color = GetGradeColor32(pet.PhaseId + 1);
        // Rarity section receives the option values and the basic option section receives the
        // level's base stats.
        InitPetOptions(arrPetAttributeId, arrPetAttributeValue, trnfRaritySection);
        InitPetOptions(arrPetAttributeId2, arrPetAttributeValue2, trnfOptionSection);
    }

    /// <summary>
    /// Sets up the pet tab: reads the withdraw mode, builds the inventory and warehouse pages,
    /// wires the buttons, then refreshes labels and shows page 0 of both grids.
    /// </summary>
    void InitPetWarehouse() {
        // On first run the key is seeded with 1, so with the test below the flag starts false.
        if (!PlayerPrefs.HasKey("UserPickPetWarehouseAuto")) {
            PlayerPrefs.SetInt("UserPickPetWarehouseAuto", 1);
        }
        // Flag is true only when the stored value is 0; OnDestroy later stores it back under the
        // same key as 0 or 1.
        _isPetWithdrawAuto = PlayerPrefs.GetInt("UserPickPetWarehouseAuto") == 0;

        _snapInventory = _panelBackground.Find("Displays/Display2/ImageInventory").GetComponent<ScrollSnap>();
        // The page-change handlers are added with += and are not cleared first, unlike the buttons
        // below, so each call adds another subscription.
        _snapInventory.onPageChange += OnPetInventoryPageChange;
        _snapWarehouse = _panelBackground.Find("Displays/Display2/ImageWarehouse").GetComponent<ScrollSnap>();
        _snapWarehouse.onPageChange += OnPetWarehousePageChange;
        // 20 slots per page, rounded up; for example, 45 slots gives CeilToInt(2.25) = 3 pages.
        for (int i = 0; i < Mathf.CeilToInt(Config.instance.GameConfig.PetInventorySlotCount / 20f); i++) {
            CreatePetInventoryPage(i);
        }
        for (int i = 0; i < Mathf.CeilToInt(Config.instance.GameConfig.PickPetWarehouseSlotCount / 20f); i++) {
            CreatePetWarehousePage(i);
        }
        // Each button's listeners are removed before new ones are added, so repeating this setup
        // leaves exactly the listeners added here.
        _panelBackground.Find("Displays/Display2/ButtonAuto").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelBackground.Find("Displays/Display2/ButtonAuto").GetComponent<Button>().onClick.AddListener(ChangePetWithdrawMode);
        _panelBackground.Find("Displays/Display2/ButtonAuto/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_078"];
        _panelBackground.Find("Displays/Display2/ButtonInventoryArrange").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelBackground.Find("Displays/Display2/ButtonInventoryArrange").GetComponent<Button>().onClick.AddListener(SendArrangePetInventory);
        // Arrange buttons carry two listeners that run in the order added: the server request
        // first, then the button sound.
        _panelBackground.Find("Displays/Display2/ButtonInventoryArrange").GetComponent<Button>().onClick.AddListener(() => {
            OnPlaySound("BTN");
        });
        _panelBackground.Find("Displays/Display2/ButtonInventoryArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];
        _panelBackground.Find("Displays/Display2/ButtonManual").GetComponent<Button>().onClick.RemoveAllListeners();
        // Auto and Manual both call the same ChangePetWithdrawMode handler.
        _panelBackground.Find("Displays/Display2/ButtonManual").GetComponent<Button>().onClick.AddListener(ChangePetWithdrawMode);
        _panelBackground.Find("Displays/Display2/ButtonManual/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_079"];
        _panelBackground.Find("Displays/Display2/ButtonWarehouseArrange").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelBackground.Find("Displays/Display2/ButtonWarehouseArrange").GetComponent<Button>().onClick.AddListener(SendArrangePickPetWarehouse);
        _panelBackground.Find("Displays/Display2/ButtonWarehouseArrange").GetComponent<Button>().onClick.AddListener(() => {
            OnPlaySound("BTN");
        });
        _panelBackground.Find("Displays/Display2/ButtonWarehouseArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];
        _panelBackground.Find("Displays/Display2/ImageHeartBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Heart.ToString("#,##0");

        // Runs after all wiring so the mode handler, the currency labels and the first page of
        // each grid see the finished UI.
        ChangePetWithdrawMode();
        InitUserProperty();
        OnPetInventoryPageChange(0);
        OnPetWarehousePageChange(0);
    }

    /// <summary>
    /// Creates the three left-side shop toggles once, then selects the first one.
    /// </summary>
    void InitShopDisplay() {
        Transform trnfDisplays = _panelBackground.Find("Displays");
        Transform trnfTgToggles = _panelBackground.Find("Toggles");
        Store store = Config.instance.StoreList[3];
        // Toggles are only instantiated while the container is empty, so later calls reuse the
        // existing Toggle0..Toggle2.
        if (trnfTgToggles.childCount == 0) {
            for (int i = 0; i < 3; i++) {
                // Copies the loop index so each closure and name keeps its own value; labels use
                // keys A21_BTN_104 to A21_BTN_106.
                int idx = i;
                Transform trnfToggle = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_LeftToggleGacha").transform) as Transform;
                trnfToggle.GetComponent<Toggle>().group = trnfTgToggles.GetComponent<ToggleGroup>();
                trnfToggle.Find("Label").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_" + (104 + idx)];
                RectTransform rtrnfToggle = trnfToggle.GetComponent<RectTransform>();
                rtrnfToggle.SetParent(trnfTgToggles);
                rtrnfToggle.name = "Toggle" + idx;
                rtrnfToggle.anchoredPosition3D = Vector3.zero;
                rtrnfToggle.localScale = new Vector3(1, 1, 1);
                trnfToggle.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
                // The listener ignores the bool and passes the toggle itself, so it runs both when
                // a toggle turns on and when it turns off.
                trnfToggle.GetComponent<Toggle>().onValueChanged.AddListener((value) => OnShopLeftToggleValueChange(trnfToggle.GetComponent<Toggle>()));
            }
        }

        // Setting isOn raises onValueChanged only if Toggle0 was off; if it is already on, no
        // handler runs here.
        trnfTgToggles.Find("Toggle0").GetComponent<Toggle>().isOn = true;
    }

    void InitString() {
        _panelBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_NAME_010"];
    }

    /// <summary>
    /// Refreshes the currency labels; the Display1 labels are only written when that display exists
    /// in the hierarchy.
    /// </summary>
    void InitUserProperty() {
        _panelBackground.Find("ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
        _panelBackground.Find("ImagePoint/Text").GetComponent<Text>().text = _character.PickPoint.ToString("#,##0");
        if (_panelBackground.Find("Displays/Display1") != null) {
            _panelBackground.Find("Displays/Display1/ImageRightBg/ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
            _panelBackground.Find("Displays/Display1/ImageRightBg/ImageBelongDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");
            _panelBackground.Find("Displays/Display1/ImageRightBg/ImageGold/Text").GetComponent<Text>().text = _character.Gold.ToString("#,##0");
            _panelBackground.Find("Displays/Display1/ImageRightBg/ImageBelongGold/Text").GetComponent<Text>().text = _character.OwnGold.ToString("#,##0");
        }
    }

    /// <summary>
    /// Replaces every existing EventTrigger entry on trnf with a single click entry; nType 1 plays
    /// the button sound, 2 the toggle sound, and any other value leaves the entry with no listener.
    /// </summary>
    void InsertSoundEvent(Transform trnf, int nType) {
        EventTrigger.Entry triggerClickSound = new EventTrigger.Entry();
        triggerClickSound.callback.RemoveAllListeners();
        triggerClickSound.eventID = EventTriggerType.PointerClick;
        switch (nType) {
            case 1:
                triggerClickSound.callback.AddListener(PlayButtonSound);
                break;

            case 2:
                triggerClickSound.callback.AddListener(PlayToggleSound);
                break;
        }
        // The target must already have an EventTrigger component, because the result of
        // GetComponent is used directly.
        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(triggerClickSound);
    }

    /// <summary>
    /// Adds one option row under trnfParant showing the attribute name and value; zero and positive
    /// values use sColor1 with format A03_TXT_209, negatives use sColor2 with A03_TXT_210.
    /// </summary>
    void MakeTextOptRare(Transform trnfParant, int attrid, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF") {
        Transform trnfOption = (Instantiate(_prefabOptionText, trnfParant.position, Quaternion.identity) as GameObject).transform;
        RectTransform rtrnfOption = trnfOption.GetComponent<RectTransform>();
        rtrnfOption.SetParent(trnfParant);
        rtrnfOption.anchoredPosition3D = new Vector3(0, 0, 0);
        // Equal min and max offsets pin the row with no stretch inside its parent.
        rtrnfOption.offsetMax = new Vector2(0, 1);
        rtrnfOption.offsetMin = new Vector2(0, 1);
        rtrnfOption.localScale = new Vector3(1, 1, 1);
        rtrnfOption.localEulerAngles = new Vector3(0, 0, 0);

        if (nValue >= 0) {
            trnfOption.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor1, Config.instance.GetAttrName(attrid));
            trnfOption.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], sColor1, Config.instance.FormatAttributeValue(attrid, nValue));
        } else {
            trnfOption.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor2, Config.instance.GetAttrName(attrid));
            // The sign is conveyed by the format string, so the number is printed as its absolute
            // value; -5 is shown as 5.
            trnfOption.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], sColor2, Config.instance.FormatAttributeValue(attrid, Mathf.Abs(nValue)));
        }
    }

    /// <summary>
    /// Product id is parsed from the object name, so "item12" gives 12; any other non-numeric text
    /// left in the name makes int.Parse throw.
    /// </summary>
    void OnBuyPickPointItem(Transform trnfItem) {
        int productId = int.Parse(trnfItem.name.Replace("item", string.Empty));
        PickPointExchangeProduct exchangeProduct = Config.instance.PickPointExchangeProductList.Find((PickPointExchangeProduct a) => { return a.ProductId == productId; });
        // When the exchanged count has reached the limit, a toast is shown and no purchase request
        // is sent.
        if (exchangeProduct.LimitCount == exchangeProduct.ExchangedCount) {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_056"], 0, ToastPosition.Center);
            return;
        }
        _gameUI.SendPickPointExchangeProductBuy(productId);
    }

    /// <summary>
    /// Builds one grid page and one page toggle for each 20 warehouse slots, named Grid{i} and
    /// Toggle{i}, with all toggles in the Pages toggle group.
    /// </summary>
    void OnCreateWarehousePages() {
        int nPageCount = (int)Mathf.Ceil(Config.instance.GameConfig.PickWarehouseSlotCount / 20.0f);
        Transform trnfGrid = _panelBackground.Find("Displays/Display1/ImageLeftBg/ImageWarehouse/List");
        Transform trnfTgs = _panelBackground.Find("Displays/Display1/ImageLeftBg/Pages");
        // Grid
        for (int i = 0; i < nPageCount; i++) {
            Transform trnfWarehousePage = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_warehouseGrid").transform) as Transform;
            trnfWarehousePage.name = "Grid" + i;
            trnfWarehousePage.SetParent(trnfGrid);
            RectTransform rtrnfPage = trnfWarehousePage.GetComponent<RectTransform>();
            rtrnfPage.anchoredPosition3D = Vector3.zero;
            rtrnfPage.localScale = new Vector3(1, 1, 1);
            // Toggle
            Transform trnfWarehousePageToggle = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_warehouseToggle").transform) as Transform;
            trnfWarehousePageToggle.name = "Toggle" + i;
            trnfWarehousePageToggle.SetParent(trnfTgs);
            trnfWarehousePageToggle.GetComponent<Toggle>().group = trnfTgs.GetComponent<ToggleGroup>();
            RectTransform rtrnfToggle = trnfWarehousePageToggle.GetComponent<RectTransform>();
            rtrnfToggle.anchoredPosition3D = Vector3.zero;
            rtrnfToggle.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Instantiates the character popup under the object named Canvas2, stretched to fill it, and
    /// subscribes to its slot-extension and sound events.
    /// </summary>
    void OnCreatePopupCharacterPopup() {
        GameObject go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "PanelPopupCharacterPopup"));
        RectTransform rtrnfParent = go.transform.GetComponent<RectTransform>();
        rtrnfParent.name = "PanelPopupCharacterPopup";
        rtrnfParent.SetParent(GameObject.Find("Canvas2").transform);
        rtrnfParent.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfParent.offsetMax = new Vector2(0, 0);
        rtrnfParent.offsetMin = new Vector2(0, 0);
        rtrnfParent.localScale = new Vector3(1, 1, 1);
        rtrnfParent.localEulerAngles = new Vector3(0, 0, 0);

        _popupCharacterCtrl = go.GetComponent<PopupCharacterPopupControl>();
        _popupCharacterCtrl = rtrnfParent.GetComponent<PopupCharacterPopupControl>();
        // These subscriptions are removed in OnDestroy with the same handlers before the popup is
        // destroyed.
        _popupCharacterCtrl.ExtendSlots += OnExtendSlots;
        _popupCharacterCtrl.PlaySound += OnPlaySound.Invoke;
    }

    /// <summary>
    /// Stops coroutines before tearing down, then detaches from and destroys the character popup
    /// and the gacha detail's parent object.
    /// </summary>
    void OnDestroy() {
        StopAllCoroutines();

        if (_popupCharacterCtrl != null) {
            _popupCharacterCtrl.ExtendSlots -= OnExtendSlots;
            _popupCharacterCtrl.PlaySound -= OnPlaySound.Invoke;
            Destroy(_popupCharacterCtrl.gameObject);
        }

        if (m_trPopupGachaDetail != null) {
            Destroy(m_trPopupGachaDetail.parent.gameObject);
        }

        // Convert.ToInt32 stores true as 1 and false as 0.
        PlayerPrefs.SetInt("UserPickWarehouseAuto", Convert.ToInt32(_isItemWithdrawAuto));
        PlayerPrefs.SetInt("UserPickPetWarehouseAuto", Convert.ToInt32(_isPetWithdrawAuto));
    }

    /// <summary>
    /// Passes the slot count to ExtendSlots with 2 as its first argument, then closes the popup's
    /// extend-slot view.
    /// </summary>
    void OnExtendSlots(int nSlotCnt) {
        ExtendSlots(2, nSlotCnt);
        _popupCharacterCtrl.CloseExtendSlot();
    }

    /// <summary>
    /// Only reacts to an actual page change: it turns on the matching page toggle, records the
    /// page, and for pages 0 to 3 calls SetInventoryPage with the following page; for example, page
    /// 2 calls SetInventoryPage(3), while page 4 or above stops after recording.
    /// </summary>
    void OnInventoryPageChange(int nPage) {
        if (_pageItemInventory != nPage) {
            _panelBackground.Find("Displays/Display1/ImageRightBg/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            _pageItemInventory = nPage;
            if (nPage >= 4) {
                return;
            }

            SetInventoryPage(nPage + 1);
        }
    }
}

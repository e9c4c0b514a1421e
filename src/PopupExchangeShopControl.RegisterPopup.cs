/*
 * Fills a shared product popup so the player can register a gear item, a consumable item or a pet
 * for sale, then shows it. The popup is built on first use through the m_bCreateProductPopup
 * check. Each open fills the item section from the given object, resets quantity to 1 and price to
 * 0, and selects the Dia currency. Each open attaches click and toggle listeners, and
 * CloseRegisterPopup removes them and hides the popup. Opens and closes must therefore alternate,
 * or handlers stack up and fire more than once per click.
 */
using RappelzHotdog.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    /// <summary>
    /// The branch is chosen by the m_productType field, not by the runtime type of item. The casts
    /// below throw InvalidCastException if the two disagree.
    /// </summary>
    private void OpenRegisterPopup(CItem item)
    {
        // The popup hierarchy and its strings are set up once, before any of the Find calls below
        // rely on them.
        if (m_bCreateProductPopup == false)
        {
            CreateProductPopup();
            InitProductString();
        }

        // Transform.Find returns null for a missing path, so each GetComponent chained onto a Find
        // here fails if the hierarchy names differ.
        Transform tr = transform.Find("PopupProduct/PopupBackground");
        tr.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_016"];

        tr = tr.Find("ItemSection");
        // Only the pet overload shows the level badge, so it is hidden here in case an earlier pet
        // registration left it on.
        tr.Find("Item/TextLevel").gameObject.SetActive(false);
        switch (m_productType)
        {
            // Undefined falls through to the gear case, so in that state item must be a HeroGear.
            case ProductType.Undefined:
            case ProductType.Gear:
                HeroGear ItemInfo = (HeroGear)item;

                // The sprite name is the prefix plus the raw id, so GearId 1203 loads "eqmt_1203"
                // from the "gui_equipments" bundle.
                tr.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + ItemInfo.GearId);
                tr.Find("Item/ImageItem").gameObject.SetActive(true);
                if (ItemInfo.Identified)
                {
                    tr.Find("TextName").GetComponent<Text>().text = ItemInfo.ItemName;

                    // ToString("D2") pads the grade to two digits, so grade 3 selects "grd_03" and
                    // grade 12 selects "grd_12".
                    tr.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + ItemInfo.Grade.ToString("D2"));

                    tr.Find("Item/ImageDim").gameObject.SetActive(false);
                    tr.Find("Item/ImageIdentified").gameObject.SetActive(false);
                    SetTierTextColor(tr.Find("Item/TextCount"), ItemInfo.Tier);
                    tr.Find("Item/TextCount").gameObject.SetActive(true);
                    // The lock frame shows when GetGearEquipable returns false.
                    tr.Find("Item/ImageLockFrame").gameObject.SetActive(!ItemInfo.GetGearEquipable());
                }
                else
                {
                    // An unidentified item gets its name wrapped in a localized format string and
                    // the lowest frame "grd_01". The dim and identified overlays are shown and the
                    // lock frame is hidden.
                    tr.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], ItemInfo.ItemName);

                    tr.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");

                    tr.Find("Item/ImageDim").gameObject.SetActive(true);
                    tr.Find("Item/ImageIdentified").gameObject.SetActive(true);
                    tr.Find("Item/ImageLockFrame").gameObject.SetActive(false);
                }

                // The blessing overlay uses the same two-digit grade suffix as the frame, for
                // example grade 5 gives "opt_05".
                if (GetIsBlessed(ItemInfo))
                {
                    tr.Find("Item/ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + ItemInfo.Grade.ToString("D2"));
                    tr.Find("Item/ImageEffect").gameObject.SetActive(true);
                }
                else
                {
                    tr.Find("Item/ImageEffect").gameObject.SetActive(false);
                }

                if (ItemInfo.Identified)
                    tr.Find("TextName").GetComponent<Text>().text = ItemInfo.ItemName;
                // The job label is white when CharacterId is 0 or matches the selected play
                // character, and gray for any other character.
                if (ItemInfo.CharacterId == 0)
                {
                    tr.Find("TextJob").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                    tr.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                }
                else if (ItemInfo.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId)
                {
                    tr.Find("TextJob").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                    tr.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                }
                else
                {
                    tr.Find("TextJob").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
                    tr.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
                }

                tr.Find("TextJob/Text").GetComponent<Text>().text = ItemInfo.CharacterName;
                // The check is strictly greater than, so a required level of 50 against a
                // TotalLevel of 50 stays white and only 51 or more turns gray.
                if (ItemInfo.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    tr.Find("TextLvl").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
                    tr.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
                }
                else
                {
                    tr.Find("TextLvl").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                    tr.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                }
                tr.Find("TextLvl/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_187"], ItemInfo.RequiredHeroLevel.ToString());
                break;

            // List.Find returns the first entry with a matching ItemId, or null if there is none.
            // The frame grade below reads from that match.
            case ProductType.Item:
                HeroItem ItemConsumableInfo = (HeroItem)item;
                Item currentItem = Config.instance.ItemList.Find(listItem => listItem.ItemId == ItemConsumableInfo.ItemId);

                tr.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "Item_" + ItemConsumableInfo.ItemId);
                tr.Find("Item/ImageItem").gameObject.SetActive(true);

                tr.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + currentItem.Grade.ToString("D2"));
                // Consumables never show the blessing overlay or the lock frame.
                tr.Find("Item/ImageEffect").gameObject.SetActive(false);
                tr.Find("Item/ImageLockFrame").gameObject.SetActive(false);

                tr.Find("TextName").GetComponent<Text>().text = ItemConsumableInfo.Item.Name;
                // Consumables show a fixed localized string in the job line instead of a character
                // name.
                tr.Find("TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
                if (ItemConsumableInfo.Item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    tr.Find("TextLvl").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
                    tr.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
                }
                else
                {
                    tr.Find("TextLvl").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                    tr.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
                }
                tr.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], ItemConsumableInfo.Item.CsRequiredHeroLevel.ToString());
                break;
        }


        // Quantity starts at 1 on every open, whatever was entered the last time.
        tr = transform.Find("PopupProduct/PopupBackground").Find("QuantitySection");
        m_nQuantity = 1;
        tr.Find("ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString();
        // m_nLimit is a shared field set just before each input popup opens. The quantity input
        // gets 2 and the price input gets 9, so the value in effect is whichever button was
        // pressed last.
        tr.Find("ButtonValue").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_nLimit = 2;
            OpenQuantityPopup();
        });
        // These listeners are added on every open and are removed only by CloseRegisterPopup.
        tr.Find("ButtonValue/ButtonPlus").GetComponent<Button>().onClick.AddListener(PlusQuantity);
        tr.Find("ButtonValue/ButtonMinus").GetComponent<Button>().onClick.AddListener(MinusQuantity);
        tr.Find("ButtonMax").GetComponent<Button>().onClick.AddListener(MaximizeQuantity);

        tr.Find("ButtonValue").GetComponent<Button>().interactable = true;
        tr.Find("ButtonValue/ButtonPlus").gameObject.SetActive(true);
        tr.Find("ButtonValue/ButtonMinus").gameObject.SetActive(true);
        tr.Find("ButtonMax").gameObject.SetActive(true);

        // Sound
        InsertSoundEvent(tr.Find("ButtonValue"), CommonSoundEvent.Click);
        InsertSoundEvent(tr.Find("ButtonValue/ButtonPlus"), CommonSoundEvent.Click);
        InsertSoundEvent(tr.Find("ButtonValue/ButtonMinus"), CommonSoundEvent.Click);
        InsertSoundEvent(tr.Find("ButtonMax"), CommonSoundEvent.Click);


        tr = transform.Find("PopupProduct/PopupBackground").Find("WealthSection");
        // The handler acts only when the value becomes true, so a toggle switching off does not
        // call SelectWealth.
        tr.Find("ToggleGold").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            if (value)
                SelectWealth(WealthType.Gold);
        });
        tr.Find("ToggleDia").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            if (value)
                SelectWealth(WealthType.Dia);
        });

        // Sound
        InsertSoundEvent(tr.Find("ToggleGold"), CommonSoundEvent.Switch);
        InsertSoundEvent(tr.Find("ToggleDia"), CommonSoundEvent.Switch);

        tr.Find("ToggleGold").GetComponent<Toggle>().interactable = true;
        tr.Find("ToggleDia").GetComponent<Toggle>().interactable = true;
        // The listeners are already attached at this point. In Unity, setting isOn raises
        // onValueChanged only when the value actually changes, so SelectWealth(WealthType.Dia)
        // runs here only if Dia was off before.
        tr.Find("ToggleGold").GetComponent<Toggle>().isOn = false;
        tr.Find("ToggleDia").GetComponent<Toggle>().isOn = true;


        tr = transform.Find("PopupProduct/PopupBackground").Find("PriceSection");
        // The price starts at 0 on every open and changes only through the price input popup.
        m_nPrice = 0;
        tr.Find("TextValue").GetComponent<Text>().text = m_nPrice.ToString();
        tr.Find("ButtonInput").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_nLimit = 9;
            OpenPricePopup();
        });
        tr.Find("ButtonInput").gameObject.SetActive(true);

        // Sound
        InsertSoundEvent(tr.Find("ButtonInput"), CommonSoundEvent.Click);


        tr = transform.Find("PopupProduct/PopupBackground");
        // HideAllButton runs before BringUpProductRegisterButton, so the register button setup is
        // the last change made to the popup's buttons.
        HideAllButton(tr);
        BringUpProductRegisterButton(tr);

        tr.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseRegisterPopup);
        InsertSoundEvent(tr.Find("ButtonClose"), CommonSoundEvent.Click);

        // The parent of PopupBackground is activated last, after every section has been filled.
        tr.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pets fill the same popup without checking m_productType. The frame and the name color both
    /// come from PhaseId + 1.
    /// </summary>
    private void OpenRegisterPopup(HeroPet heroPet)
    {
        if (m_bCreateProductPopup == false)
        {
            CreateProductPopup();
            InitProductString();
        }

        Transform tr = transform.Find("PopupProduct/PopupBackground");
        tr.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_016"];

        tr = tr.Find("ItemSection");
        tr.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + heroPet.PetId);
        tr.Find("Item/ImageItem").gameObject.SetActive(true);
        // The phase is shifted by one before padding, so PhaseId 0 loads "grd_01" and PhaseId 4
        // loads "grd_05".
        tr.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2"));
        // The lock frame shows when the pet's required level is above the selected character's
        // TotalLevel, the same test that grays the level text below.
        tr.Find("Item/ImageLockFrame").gameObject.SetActive(heroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel);
        // The dim, identified, effect and count elements are turned off explicitly, because an
        // earlier gear registration in this shared popup may have turned them on.
        tr.Find("Item/ImageDim").gameObject.SetActive(false);
        tr.Find("Item/ImageIdentified").gameObject.SetActive(false);
        tr.Find("Item/ImageEffect").gameObject.SetActive(false);
        tr.Find("Item/TextCount").gameObject.SetActive(false);
        // The pet's level is inserted into the localized "A31_TXT_014" format and shown on the
        // item icon.
        tr.Find("Item/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);
        tr.Find("Item/TextLevel").gameObject.SetActive(true);

        // The name is colored by grade using the same PhaseId + 1 value as the frame, so the two
        // stay in step.
        tr.Find("TextName").GetComponent<Text>().text = ColorUtility.CoverColorToStringByGrade(heroPet.Pet.PhaseId + 1, heroPet.Pet.Name);

        tr.Find("TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
        if (heroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            tr.Find("TextLvl").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
            tr.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(ColorType.GrayT);
        }
        else
        {
            tr.Find("TextLvl").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
            tr.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(ColorType.WhiteQ);
        }
        tr.Find("TextLvl/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_187"], heroPet.Pet.RequiredHeroLevel.ToString());


        // From here on the code repeats the quantity, currency, price and close setup of the item
        // overload. A change to one copy needs the same change in the other.
        tr = transform.Find("PopupProduct/PopupBackground").Find("QuantitySection");
        m_nQuantity = 1;
        tr.Find("ButtonValue/TextQuantity").GetComponent<Text>().text = m_nQuantity.ToString();
        tr.Find("ButtonValue").GetComponent<Button>().onClick.AddListener(() => {
            m_nLimit = 2;
            OpenQuantityPopup();
        });
        tr.Find("ButtonValue/ButtonPlus").GetComponent<Button>().onClick.AddListener(PlusQuantity);
        tr.Find("ButtonValue/ButtonMinus").GetComponent<Button>().onClick.AddListener(MinusQuantity);
        tr.Find("ButtonMax").GetComponent<Button>().onClick.AddListener(MaximizeQuantity);

        tr.Find("ButtonValue").GetComponent<Button>().interactable = true;
        tr.Find("ButtonValue/ButtonPlus").gameObject.SetActive(true);
        tr.Find("ButtonValue/ButtonMinus").gameObject.SetActive(true);
        tr.Find("ButtonMax").gameObject.SetActive(true);

        // Sound
        InsertSoundEvent(tr.Find("ButtonValue"), CommonSoundEvent.Click);
        InsertSoundEvent(tr.Find("ButtonValue/ButtonPlus"), CommonSoundEvent.Click);
        InsertSoundEvent(tr.Find("ButtonValue/ButtonMinus"), CommonSoundEvent.Click);
        InsertSoundEvent(tr.Find("ButtonMax"), CommonSoundEvent.Click);


        tr = transform.Find("PopupProduct/PopupBackground").Find("WealthSection");
        // As in the item overload, the currency listeners react only when a toggle becomes true.
        tr.Find("ToggleGold").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            if (value)
                SelectWealth(WealthType.Gold);
        });
        tr.Find("ToggleDia").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            if (value)
                SelectWealth(WealthType.Dia);
        });

        // Sound
        InsertSoundEvent(tr.Find("ToggleGold"), CommonSoundEvent.Switch);
        InsertSoundEvent(tr.Find("ToggleDia"), CommonSoundEvent.Switch);

        tr.Find("ToggleGold").GetComponent<Toggle>().interactable = true;
        tr.Find("ToggleDia").GetComponent<Toggle>().interactable = true;
        // Gold is switched off before Dia is switched on, which leaves Dia as the selected
        // currency.
        tr.Find("ToggleGold").GetComponent<Toggle>().isOn = false;
        tr.Find("ToggleDia").GetComponent<Toggle>().isOn = true;


        tr = transform.Find("PopupProduct/PopupBackground").Find("PriceSection");
        // The price is reset to 0 and the quantity to 1 here as well.
        m_nPrice = 0;
        tr.Find("TextValue").GetComponent<Text>().text = m_nPrice.ToString();
        tr.Find("ButtonInput").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_nLimit = 9;
            OpenPricePopup();
        });
        tr.Find("ButtonInput").gameObject.SetActive(true);

        // Sound
        InsertSoundEvent(tr.Find("ButtonInput"), CommonSoundEvent.Click);

        tr = transform.Find("PopupProduct/PopupBackground");
        HideAllButton(tr);
        BringUpProductRegisterButton(tr);

        tr.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseRegisterPopup);
        InsertSoundEvent(tr.Find("ButtonClose"), CommonSoundEvent.Click);

        // Activating PopupProduct shows the filled popup.
        tr.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// Removes the runtime listeners added by either OpenRegisterPopup overload, then hides the
    /// popup. Without this step the next open would add a second copy of each handler, so one click
    /// would run it twice. Unity's RemoveAllListeners leaves listeners assigned in the inspector in
    /// place.
    /// </summary>
    private void CloseRegisterPopup()
    {
        Transform tr = transform.Find("PopupProduct/PopupBackground");
        Transform trInner = tr.Find("QuantitySection");
        trInner.Find("ButtonValue").GetComponent<Button>().onClick.RemoveAllListeners();
        trInner.Find("ButtonValue/ButtonPlus").GetComponent<Button>().onClick.RemoveAllListeners();
        trInner.Find("ButtonValue/ButtonMinus").GetComponent<Button>().onClick.RemoveAllListeners();
        trInner.Find("ButtonMax").GetComponent<Button>().onClick.RemoveAllListeners();

        trInner = tr.Find("WealthSection");
        trInner.Find("ToggleGold").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trInner.Find("ToggleDia").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();

        trInner = tr.Find("PriceSection");
        trInner.Find("ButtonInput").GetComponent<Button>().onClick.RemoveAllListeners();
        // The close button's own listener is removed too, because each open adds it again.
        tr.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();

        // The popup is hidden by deactivating PopupProduct, the parent of PopupBackground, which
        // is the same object the open methods activate.
        tr.parent.gameObject.SetActive(false);
    }
}

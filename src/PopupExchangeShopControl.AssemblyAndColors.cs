/*
 * Builds and wires parts of the exchange shop popup: the register and cancel buttons, price
 * labels, inventory slot icons for gear, items and pets, a shared colour palette, click sounds,
 * and the search and register round trips. Button handlers read shared fields such as
 * m_productType, m_nPrice and m_nRegisterGold when clicked, then raise events through
 * SendAddMarketProduct or SendCancelMarketProduct. Replies come back through the public Update
 * methods. UpdateSearchMarketProducts rebuilds m_marketProductDic and the page counter, and
 * UpdateAddMarketProduct refreshes the inventory, the product list and the gold label after a
 * listing is added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ErrorCode = ClientCommon.ErrorCode;
using PDSearchMarketProductItem = ClientCommon.PacketData.PDSearchMarketProductItem;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    /// <summary>
    /// Shows the register button under trnf and attaches a click handler. Listeners are appended
    /// here, not replaced.
    /// </summary>
    private void BringUpProductRegisterButton(Transform trnf)
    {
        Transform trnfButton = trnf.Find("ButtonSection/ButtonRegister");

        // The product type, price and gold are read when the button is clicked, not when this
        // method runs, so they must be set before the click.
        trnfButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            switch (m_productType)
            {
                case ProductType.Gear:

                    // Each branch closes the register popup before validating. A zero or negative
                    // price therefore dismisses the dialog and shows a toast instead of sending
                    // anything.
                    CloseRegisterPopup();

                    if (m_nPrice <= 0)
                        ToastingEvent.Invoke(Config.instance.Dic["A24_TXT_047"], 1, ToastPosition.Center);
                    else
                        SendAddMarketProduct();

                    // The gear popup is closed whether or not the request was sent.
                    CloseGearPopup();

                    break;

                case ProductType.Item:

                    CloseRegisterPopup();

                    if (m_nPrice <= 0)
                        ToastingEvent.Invoke(Config.instance.Dic["A24_TXT_047"], 1, ToastPosition.Center);
                    else
                        SendAddMarketProduct();

                    CloseItemPopup();

                    break;

                case ProductType.Gold:

                    // Gold uses its own sell popup and checks the gold amount before the price.
                    // With m_nRegisterGold = 0 and m_nPrice = 0, only the gold toast appears.
                    CloseGoldSellPopup();

                    if (m_nRegisterGold <= 0)
                        ToastingEvent.Invoke(Config.instance.Dic["A24_TXT_046"], 1, ToastPosition.Center);
                    else if (m_nPrice <= 0)
                        ToastingEvent.Invoke(Config.instance.Dic["A24_TXT_047"], 1, ToastPosition.Center);
                    else
                        SendAddMarketProduct();

                    break;

                case ProductType.Undefined:

                    CloseRegisterPopup();

                    if (m_nPrice <= 0)
                        ToastingEvent.Invoke(Config.instance.Dic["A24_TXT_047"], 1, ToastPosition.Center);
                    else
                        SendAddMarketProduct();

                    CloseUndefinedPopup();

                    break;

                case ProductType.Pet:

                    CloseRegisterPopup();

                    if (m_nPrice <= 0)
                        ToastingEvent.Invoke(Config.instance.Dic["A24_TXT_047"], 1, ToastPosition.Center);
                    else
                        SendAddMarketProduct();

                    ClosePetInfoPopup();

                    break;
            }
        });

        // Replaces any existing pointer-click triggers on the button with the normal button sound.
        InsertSoundEvent(trnfButton, (int)Common.ButtonType.Normal);
        trnfButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike the register button, productType is captured when this method runs, and earlier
    /// listeners are cleared so one click sends a single cancel.
    /// </summary>
    private void BringUpCancelButton(Transform trnf, ProductType productType)
    {
        Transform trnfButton = trnf.Find("ButtonSection/ButtonCancel");

        trnfButton.GetComponent<Button>().onClick.RemoveAllListeners();

        trnfButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The cancel request is sent before any popup closes, for every branch. Gold listings
            // close their own product popup, and every other listed type shares CloseProductPopup.
            SendCancelMarketProduct();

            switch (productType)
            {
                case ProductType.Gear:

                    CloseProductPopup();

                    break;

                case ProductType.Item:

                    CloseProductPopup();

                    break;

                case ProductType.Undefined:

                    CloseProductPopup();

                    break;

                case ProductType.Gold:

                    CloseGoldProductPopup();

                    break;

                case ProductType.Pet:

                    CloseProductPopup();

                    break;
            }
        });

        InsertSoundEvent(trnfButton, (int)Common.ButtonType.Normal);
        trnfButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills a price row. The row's own Text gets a label, its child "Text" gets the formatted
    /// amount, and "Text/Image" gets the currency icon. Payment types not listed leave the row
    /// unchanged.
    /// </summary>
    private void SettingPriceSection(Transform trnfPrice, int nPayment, long lPrice)
    {
        switch (nPayment)
        {
            case (int)Common.MoneyType.Gold:

                trnfPrice.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];

                trnfPrice.Find("Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_magic_01");
                // The "#,###,##0" format groups thousands and keeps a single zero, so 1234567
                // becomes "1,234,567" and 0 becomes "0".
                trnfPrice.Find("Text").GetComponent<Text>().text = lPrice.ToString("#,###,##0");

                break;

            case (int)Common.MoneyType.Ruby:

                trnfPrice.GetComponent<Text>().text = Config.instance.Dic["A24_TXT_061"];

                trnfPrice.Find("Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_dia_01");
                trnfPrice.Find("Text").GetComponent<Text>().text = lPrice.ToString("#,###,##0");

                break;

            // Uses the same label key as Ruby but a different icon.
            case (int)Common.MoneyType.MGame:

                trnfPrice.GetComponent<Text>().text = Config.instance.Dic["A24_TXT_061"];

                trnfPrice.Find("Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_gold_01");
                trnfPrice.Find("Text").GetComponent<Text>().text = lPrice.ToString("#,###,##0");

                break;

            case (int)Common.MoneyType.Heart:

                trnfPrice.GetComponent<Text>().text = Config.instance.Dic["A31_TXT_027"];

                trnfPrice.Find("Text/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_exchangeshop", "ico_love_01");
                trnfPrice.Find("Text").GetComponent<Text>().text = lPrice.ToString("#,###,##0");

                break;
        }
    }

    /// <summary>
    /// Returns the name of whatever GameObject the EventSystem currently holds as selected, so it
    /// is only meaningful during or right after a click on a UI element.
    /// </summary>
    private string SearchProductNumber()
    {
        return EventSystem.current.currentSelectedGameObject.name;
    }

    /// <summary>
    /// A gear counts as blessed when the sum of its five bless stats is positive. All zeros returns
    /// false.
    /// </summary>
    private bool GetIsBlessed(HeroGear heroGear)
    {
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Looks up the gear definition by id and checks it against the selected character. A nonzero
    /// CharacterId must match the character, and the level and each of the four stat requirements
    /// must not exceed the character's values.
    /// </summary>
    private bool GetGearEquipable(int nGearId, bool equipRequirementIgnored)
    {
        bool bResult = true;

        Gear gear = Config.instance.GearList.Find(match =>
        {
            return match.GearId == nGearId;
        });

        if (gear.CharacterId != 0 && gear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
            bResult = false;

        // When requirements are ignored, this returns true before the level and stat checks and
        // also overrides a character mismatch found just above.
        if (equipRequirementIgnored)
            return true;

        if (gear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
            bResult = false;

        if (gear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength
            || gear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility
            || gear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence
            || gear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
            bResult = false;

        return bResult;
    }

    /// <summary>
    /// Draws a gear into an inventory slot. Unidentified gear gets a plain grade-one frame with the
    /// identity and dim overlays. Identified gear gets its graded frame, bless effect,
    /// stat-comparison arrows, lock and ownership markers.
    /// </summary>
    private void AssembleGear(HeroGear heroGear, Transform trnf)
    {
        if (!heroGear.Identified)
        {
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId.ToString());
            trnf.Find("ImageItem").gameObject.SetActive(true);

            trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnf.Find("ImageEffect").gameObject.SetActive(false);

            trnf.Find("ImageUp").gameObject.SetActive(false);
            trnf.Find("ImageDown").gameObject.SetActive(false);

            trnf.Find("ImageLockFrame").gameObject.SetActive(false);

            if (heroGear.Owned)
            {
                trnf.Find("ImageOwn").gameObject.SetActive(true);

                // SetAsLastSibling moves a child to the end of the sibling list so it draws on
                // top. Moving the dim overlay and then the frame leaves the frame topmost with the
                // dim directly beneath it.
                trnf.Find("ImageDim").SetAsLastSibling();
                trnf.Find("ImageFrame").SetAsLastSibling();
            }
            else
            {
                trnf.Find("ImageOwn").gameObject.SetActive(false);

                trnf.Find("ImageIdentity").SetAsLastSibling();
                trnf.Find("ImageFrame").SetAsLastSibling();
            }

            trnf.Find("ImageIdentity").gameObject.SetActive(true);
            trnf.Find("ImageDim").gameObject.SetActive(true);
            trnf.Find("TextCount").gameObject.SetActive(false);
        }
        else
        {
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId.ToString());
            trnf.Find("ImageItem").gameObject.SetActive(true);

            // Grade is zero-padded to two digits, so grade 3 loads "grd_03". A blessed grade-3
            // gear also loads "opt_03" as its effect below.
            trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));

            if (GetIsBlessed(heroGear))
            {
                trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("D2"));
                trnf.Find("ImageEffect").gameObject.SetActive(true);
            }
            else
            {
                trnf.Find("ImageEffect").gameObject.SetActive(false);
            }

            // Compares battle points with the gear equipped in the same slot. A higher value on
            // this gear shows the up arrow, a lower one the down arrow, and an equal value or an
            // empty slot shows neither.
            if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(item => { return item.SlotId == heroGear.EquippedSlotId; }) != null)
            {
                HeroGear curHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(item => { return item.SlotId == heroGear.EquippedSlotId; }).HeroGear;

                if (curHeroGear.BattlePoint < heroGear.BattlePoint)
                {
                    trnf.Find("ImageUp").gameObject.SetActive(true);
                    trnf.Find("ImageDown").gameObject.SetActive(false);
                }
                else if (curHeroGear.BattlePoint > heroGear.BattlePoint)
                {
                    trnf.Find("ImageUp").gameObject.SetActive(false);
                    trnf.Find("ImageDown").gameObject.SetActive(true);
                }
                else
                {
                    trnf.Find("ImageUp").gameObject.SetActive(false);
                    trnf.Find("ImageDown").gameObject.SetActive(false);
                }
            }
            else
            {
                trnf.Find("ImageUp").gameObject.SetActive(false);
                trnf.Find("ImageDown").gameObject.SetActive(false);
            }

            // Gear the character cannot equip hides the arrows set above and shows the lock frame.
            if (!heroGear.GetGearEquipable())
            {
                trnf.Find("ImageUp").gameObject.SetActive(false);
                trnf.Find("ImageDown").gameObject.SetActive(false);

                trnf.Find("ImageLockFrame").gameObject.SetActive(true);
            }
            else
            {
                trnf.Find("ImageLockFrame").gameObject.SetActive(false);
            }

            // Ownership is applied after the lock check, so an owned gear never shows the lock
            // frame.
            if (heroGear.Owned)
            {
                trnf.Find("ImageOwn").gameObject.SetActive(true);
                trnf.Find("ImageDim").gameObject.SetActive(true);

                trnf.Find("ImageDim").SetAsLastSibling();
                trnf.Find("ImageFrame").SetAsLastSibling();

                trnf.Find("ImageLockFrame").gameObject.SetActive(false);
            }
            else
            {
                trnf.Find("ImageOwn").gameObject.SetActive(false);
                trnf.Find("ImageDim").gameObject.SetActive(false);
            }

            trnf.Find("ImageIdentity").gameObject.SetActive(false);
            trnf.Find("ImageDim").gameObject.SetActive(false);

            // The count text is only recoloured by tier here. Its visibility and content are left
            // as they were.
            SetTierTextColor(trnf.Find("TextCount"), heroGear.Tier);
        }

        // The plain lock icon is hidden for both identified and unidentified gear.
        trnf.Find("ImageLock").gameObject.SetActive(false);
    }

    /// <summary>
    /// Draws a stackable item with its graded frame and a count label showing nCount. Arrows,
    /// effect, identity overlay and lock frame are all hidden.
    /// </summary>
    private void AssembleItem(HeroItem heroItem, Transform trnf, int nCount)
    {
        // The grade comes from the configured item list entry matching heroItem.ItemId.
        Item item = Config.instance.ItemList.Find(a => { return a.ItemId == heroItem.ItemId; });

        // For item type 22 the id is rounded down to a multiple of k_nRowsPerPage before building
        // the sprite name. With a divisor of 10, id 1234 would load "item_1230", so related ids
        // share one icon.
        if (heroItem.Item.ItemType == 22)
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + ((heroItem.ItemId / k_nRowsPerPage) * k_nRowsPerPage).ToString());
        else
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId.ToString());

        trnf.Find("ImageItem").gameObject.SetActive(true);

        trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));

        trnf.Find("ImageEffect").gameObject.SetActive(false);
        trnf.Find("ImageUp").gameObject.SetActive(false);
        trnf.Find("ImageDown").gameObject.SetActive(false);
        trnf.Find("ImageIdentity").gameObject.SetActive(false);
        trnf.Find("ImageLockFrame").gameObject.SetActive(false);

        // Owned items get the own mark and a dim overlay, reordered so the frame stays on top and
        // the dim sits just beneath it.
        if (heroItem.Owned)
        {
            trnf.Find("ImageOwn").gameObject.SetActive(true);
            trnf.Find("ImageDim").gameObject.SetActive(true);

            trnf.Find("ImageDim").SetAsLastSibling();
            trnf.Find("ImageFrame").SetAsLastSibling();
        }
        else
        {
            trnf.Find("ImageOwn").gameObject.SetActive(false);
            trnf.Find("ImageDim").gameObject.SetActive(false);
        }

        trnf.Find("TextCount").GetComponent<Text>().text = nCount.ToString();
        trnf.Find("TextCount").gameObject.SetActive(true);
    }

    /// <summary>
    /// Draws a pet into a slot using its portrait, a frame based on its phase, and a level label.
    /// Item-only overlays are hidden.
    /// </summary>
    private void AssemblePet(HeroPet heroPet, Transform trnf)
    {
        trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + heroPet.PetId);
        trnf.Find("ImageItem").gameObject.SetActive(true);

        // PhaseId is shifted by one before padding, so phase 0 loads "grd_01" and phase 2 loads
        // "grd_03".
        trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2"));

        trnf.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);
        trnf.Find("TextLevel").gameObject.SetActive(true);

        trnf.Find("ImageOwn").gameObject.SetActive(heroPet.Owned);

        // The lock frame shows when the pet needs a higher hero level than the selected
        // character's total level.
        trnf.Find("ImageLockFrame").gameObject.SetActive(heroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel);

        trnf.Find("ImageEffect").gameObject.SetActive(false);
        trnf.Find("ImageLock").gameObject.SetActive(false);
        trnf.Find("ImageUp").gameObject.SetActive(false);
        trnf.Find("ImageDown").gameObject.SetActive(false);
        trnf.Find("TextCount").gameObject.SetActive(false);
        trnf.Find("ImageIdentity").gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns a slot to its empty state: no icon, a grade-one frame, and every overlay, marker and
    /// label hidden. Assemble calls can then start from a known state.
    /// </summary>
    private void RollBackInventorySlot(Transform trnf)
    {
        trnf.Find("ImageItem").gameObject.SetActive(false);

        trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");

        trnf.Find("ImageEffect").gameObject.SetActive(false);
        trnf.Find("ImageDim").gameObject.SetActive(false);
        trnf.Find("ImageUp").gameObject.SetActive(false);
        trnf.Find("ImageDown").gameObject.SetActive(false);
        trnf.Find("ImageIdentity").gameObject.SetActive(false);

        trnf.Find("ImageOwn").gameObject.SetActive(false);
        trnf.Find("TextCount").gameObject.SetActive(false);
        trnf.Find("TextLevel").gameObject.SetActive(false);

        trnf.Find("ImageLock").gameObject.SetActive(false);
        trnf.Find("ImageLockFrame").gameObject.SetActive(false);
    }

    /// <summary>
    /// Wraps text in a rich-text colour tag for the given colour code. Codes not listed return an
    /// empty string, dropping the contents entirely, so code 6 gives
    /// "&lt;color=#74E521FF&gt;text&lt;/color&gt;" while code 7 gives "".
    /// </summary>
    private string CoverColorToString(int nColorType, string sContents)
    {
        string sResult = string.Empty;

        switch (nColorType)
        {
            case 1:
                sResult = "<color=#FFFFFFFF>" + sContents + "</color>";
                break;
            case 4:
                sResult = "<color=#DBA771FF>" + sContents + "</color>";
                break;
            case 5:
                sResult = "<color=#FFD52CFF>" + sContents + "</color>";
                break;
            case 6:
                sResult = "<color=#74E521FF>" + sContents + "</color>";
                break;
            case 8:
                sResult = "<color=#FF0000FF>" + sContents + "</color>";
                break;
            case 9:
                sResult = "<color=#10D5FFFF>" + sContents + "</color>";
                break;
            case 10:
                sResult = "<color=#FF7200FF>" + sContents + "</color>";
                break;
            case 17:
                sResult = "<color=#FF64B8FF>" + sContents + "</color>";
                break;
            default:
                break;
        }

        return sResult;
    }

    /// <summary>
    /// Returns the bare hex for only three codes, matching the values used by the other colour
    /// helpers. Any other code yields an empty string.
    /// </summary>
    private string GetHexColor(int nColorType)
    {
        string sResult = string.Empty;

        switch (nColorType)
        {
            case 4:
                sResult = "DBA771FF";
                break;

            case 6:
                sResult = "74E521FF";
                break;

            case 8:
                sResult = "FF0000FF";
                break;

            default:
                break;
        }

        return sResult;
    }

    /// <summary>
    /// Same palette as CoverColorToString in byte form, so code 4 maps to DBA771 = (219, 167, 113).
    /// Code 7 exists only here, and unknown codes fall back to opaque white.
    /// </summary>
    private Color32 GetColor32(int nColorType)
    {
        Color32 color = new Color32(255, 255, 255, 255);

        switch (nColorType)
        {
            case 1:
                color = new Color32(255, 255, 255, 255);
                break;

            case 4:
                color = new Color32(219, 167, 113, 255);
                break;

            case 5:
                color = new Color32(255, 213, 44, 255);
                break;

            case 6:
                color = new Color32(116, 229, 33, 255);
                break;

            case 7:
                color = new Color32(252, 41, 255, 255);
                break;

            case 8:
                color = new Color32(255, 0, 0, 255);
                break;

            case 9:
                color = new Color32(16, 213, 255, 255);
                break;

            case 10:
                color = new Color32(255, 114, 0, 255);
                break;

            case 17:
                color = new Color32(255, 100, 184, 255);
                break;

            default:
                break;
        }

        return color;
    }

    /// <summary>
    /// Maps a grade to a palette code and then to a colour. Grades 0 and 1 and any unlisted grade
    /// use code 1. Grade 3, for example, goes to code 9 and returns (16, 213, 255, 255).
    /// </summary>
    private Color32 GetColor32FromGrade(int nGrade)
    {
        Color32 color;
        switch (nGrade)
        {
            case 0:
            case 1:
                color = GetColor32(1);
                break;
            case 2:
                color = GetColor32(6);
                break;
            case 3:
                color = GetColor32(9);
                break;
            case 4:
                color = GetColor32(7);
                break;
            case 5:
                color = GetColor32(10);
                break;
            default:
                color = GetColor32(1);
                break;
        }
        return color;
    }

    /// <summary>
    /// Runs when the inventory scroll snaps to a page. It turns on the matching page toggle, for
    /// example "Inventory/Toggles/Toggle2" for page 2, only when the page actually changed.
    /// </summary>
    private void OnSettingScrollSnap(int nPage)
    {
        if (m_nNowPage != nPage)
        {
            // Setting isOn raises the toggle's value-changed event, and m_nNowPage is updated only
            // afterwards.
            m_trnfDisplay[(int)TabState.Inventory].Find(string.Format("Inventory/Toggles/Toggle{0}", nPage)).GetComponent<Toggle>().isOn = true;

            m_nNowPage = nPage;
        }
    }

    /// <summary>
    /// Builds a single pointer-click entry whose callback plays the button or toggle sound. It adds
    /// an EventTrigger if the object lacks one, then clears all existing triggers so this entry is
    /// the only one. A type other than Normal or UTab leaves an entry with no listener.
    /// </summary>
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        EventTrigger.Entry OnEventPointerClick = new EventTrigger.Entry();
        OnEventPointerClick.callback.RemoveAllListeners();
        OnEventPointerClick.eventID = EventTriggerType.PointerClick;

        switch(nType)
        {
            case (int)Common.ButtonType.Normal:
                OnEventPointerClick.callback.AddListener(PlayButtonSound);
                break;

            case (int)Common.ButtonType.UTab:
                OnEventPointerClick.callback.AddListener(PlayToggleSound);
                break;
        }

        EventTrigger trigger = trnf.GetComponent<EventTrigger>();

        if(trigger == null)
        {
            trigger = trnf.gameObject.AddComponent<EventTrigger>();
        }

        trigger.triggers.Clear();
        trigger.triggers.Add(OnEventPointerClick);
    }

    private void PlayButtonSound(BaseEventData data)
    {
        PlaySound.Invoke("BTN");
    }

    private void PlayToggleSound(BaseEventData data)
    {
        PlaySound.Invoke("CHK");
    }

    /// <summary>
    /// Removes every trigger entry so clicks stop playing sounds. It expects the transform to
    /// already carry an EventTrigger, such as one added by InsertSoundEvent.
    /// </summary>
    private void SoundClear(Transform trnf)
    {
        EventTrigger.Entry OnEventPointerClick = new EventTrigger.Entry();
        OnEventPointerClick.callback.RemoveAllListeners();
        OnEventPointerClick.eventID = EventTriggerType.PointerClick;

        EventTrigger trigger = trnf.GetComponent<EventTrigger>();
        trigger.triggers.Clear();
    }

    /// <summary>
    /// Raises the search request with the current sort flags, the three category ids, the page,
    /// payment type, page size, grade filter and search word. Nothing is sent while m_bBlockSend is
    /// set.
    /// </summary>
    public void SendSearchMarketProducts()
    {
        if (m_bBlockSend == true)
        {
            return;
        }

        SendSearchMarketProductsEvent.Invoke(m_bNameAsc, m_bPriceAsc, m_bTierAsc, m_bPerPriceAsc, m_nCategoryId1, m_nCategoryId2, m_nCategoryId3, m_nPage, m_nPaymentType, k_nRowsPerPage, m_nSearchGrade, m_sSearchWord);
    }

    /// <summary>
    /// Handles a search reply. The raw array goes to UpdatePurchaseProduct first, then
    /// m_marketProductDic is rebuilt from scratch, keyed by the product id as a string.
    /// </summary>
    public void UpdateSearchMarketProducts(PDSearchMarketProductItem[] searchMarketProducts, int nTotalCount, int nPage)
    {
        UpdatePurchaseProduct(searchMarketProducts);

        m_marketProductDic.Clear();

        // The lambdas below capture the loop variable i but run synchronously inside Find, so each
        // lookup sees the current index.
        for (int i = 0; i < searchMarketProducts.Length; i++)
        {
            MarketProduct data = new MarketProduct();

            switch (searchMarketProducts[i].type)
            {
                case (int)BridgeConst.MarketProductType.Gear:

                    data.ProductId = searchMarketProducts[i].productId.ToString();
                    data.Type = searchMarketProducts[i].type;

                    //bless name
                    if (searchMarketProducts[i].blessed == true)
                    {
                        // Blessed gear gets a prefix text before the gear name looked up from the
                        // configured gear list.
                        data.Name = Config.instance.Dic["A24_TXT_050"] + " " + Config.instance.GearList.Find(gear => { return gear.GearId == searchMarketProducts[i].gearId; }).Name;
                    }
                    else
                    {
                        data.Name = Config.instance.GearList.Find(gear => { return gear.GearId == searchMarketProducts[i].gearId; }).Name;
                    }

                    data.ItemId = searchMarketProducts[i].gearId;
                    data.Count = 1;
                    data.Payment = searchMarketProducts[i].paymentMoneyType;
                    data.Price = searchMarketProducts[i].price;
                    data.EquipRequirementIgnored = searchMarketProducts[i].equipRequirementIgnored;

                    // Dictionary.Add throws if two entries in one reply share a product id.
                    m_marketProductDic.Add(searchMarketProducts[i].productId.ToString(), data);
                    break;

                case (int)BridgeConst.MarketProductType.CommonItem:

                    data.ProductId = searchMarketProducts[i].productId.ToString();
                    data.Type = searchMarketProducts[i].type;
                    data.Name = Config.instance.ItemList.Find(item => { return item.ItemId == searchMarketProducts[i].ItemId; }).Name;
                    data.ItemId = searchMarketProducts[i].ItemId;
                    data.Count = searchMarketProducts[i].Count;
                    data.Payment = searchMarketProducts[i].paymentMoneyType;
                    data.Price = searchMarketProducts[i].price;

                    m_marketProductDic.Add(searchMarketProducts[i].productId.ToString(), data);
                    break;

                case (int)BridgeConst.MarketProductType.Gold:

                    data.ProductId = searchMarketProducts[i].productId.ToString();
                    data.Type = searchMarketProducts[i].type;
                    data.Name = Config.instance.Dic["A24_TXT_051"];
                    // For gold listings the amount of gold goes into Count, and ItemId is left at
                    // its default.
                    data.Count = searchMarketProducts[i].unOwnGold;
                    data.Payment = searchMarketProducts[i].paymentMoneyType;
                    data.Price = searchMarketProducts[i].price;

                    m_marketProductDic.Add(searchMarketProducts[i].productId.ToString(), data);
                    break;

                case (int)BridgeConst.MarketProductType.Pet:

                    data.ProductId = searchMarketProducts[i].productId.ToString();
                    data.Type = searchMarketProducts[i].type;
                    data.Name = Config.instance.PetList.Find(pet => { return pet.PetId == searchMarketProducts[i].petId; }).Name;
                    data.Count = 1;
                    data.Payment = searchMarketProducts[i].paymentMoneyType;
                    data.Price = searchMarketProducts[i].price;
                    data.PetId = searchMarketProducts[i].petId;
                    data.PetLevel = searchMarketProducts[i].petLevel;
                    data.PetGrade = searchMarketProducts[i].petGrade;
                    data.PetBattlePower = searchMarketProducts[i].petBattlePower;

                    m_marketProductDic.Add(searchMarketProducts[i].productId.ToString(), data);
                    break;

                // Product types not handled here are skipped and never reach the dictionary.
                default:
                    break;
            }
        }

        m_nPage = nPage;

        // Rounds the page count up. With 10 rows per page, 25 results give 3 pages, 20 give 2, and
        // 0 gives 0.
        if(nTotalCount % k_nRowsPerPage == 0)
            m_nMaxPage = nTotalCount / k_nRowsPerPage;
        else
            m_nMaxPage = nTotalCount / k_nRowsPerPage + 1;

        m_trnfDisplay[(int)TabState.Search].Find("ImagePageBg/TextPage").GetComponent<Text>().text = string.Format(Config.instance.Dic["A24_TXT_005"], m_nPage, m_nMaxPage);
        // Scrolls the result list back to the top for the new page.
        m_trnfDisplay[(int)TabState.Search].Find("ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
    }

    /// <summary>
    /// Raises the register request only while the listed product count is below
    /// k_nSellingProductMaxCount. At or above that limit it opens the alert popup instead.
    /// </summary>
    private void SendAddMarketProduct()
    {
        if (k_nSellingProductMaxCount > m_nProductCount)
        {
            SendAddMarketProductEvent.Invoke(m_nRegisterItemCount, m_nSlotNo, (int)m_wealthType, m_nPrice, m_nRegisterProductType, m_nRegisterGold);
        }
        else
        {
            OpenAlertPopup();
        }
    }

    /// <summary>
    /// Handles a successful registration. It drops the listed pet slot from the character's pet
    /// inventory and clears the reference, then rebuilds the inventory view and requests the
    /// seller's product list again.
    /// </summary>
    public void UpdateAddMarketProduct()
    {
        Config.instance.SelectedPlayCharacter.PetInventorySlotList.Remove(m_petInvenSlot);
        m_petInvenSlot = null;

        UpdateInventory();

        SendMarketProducts();

        // The search tab's gold label is refreshed from the character's current gold with
        // thousands grouping, then a confirmation toast is shown.
        m_trnfDisplay[(int)TabState.Search].Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Gold.ToString("#,###,##0");


        ToastingEvent.Invoke(Config.instance.Dic["A24_TXT_053"], 1, ToastPosition.Center);
    }
}

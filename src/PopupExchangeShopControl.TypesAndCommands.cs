/*
 * Drives the buy and sell sides of the exchange shop popup. Each private Send method checks local
 * limits such as free inventory slots or currency, then hands the request to an Event callback.
 * The matching public Update method is called with the reply and refreshes popups, currency labels
 * and lists. The purchase flow reads the entry keyed by m_sPurchaseProductNumber in
 * m_marketProductDic, so that key must be present until UpdateBuyMarketProduct removes it. The
 * selling flow uses m_sSellingProductNumber, and cancelling relies on m_nSellingProductType, which
 * UpdateMarketProduct sets beforehand.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections
    ;
using System.Collections.Generic;
using ClientCommon.PacketData;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    /// <summary>
    /// One listing's display data, keyed elsewhere by ProductId. Type holds a numeric code compared
    /// against literals and ProductType values. The Pet fields are only meaningful for pet
    /// listings.
    /// </summary>
    private struct MarketProduct
    {
        public string ProductId;
        public int Type;
        public string Name;
        public int ItemId;
        public long Count;
        public int Payment;
        public long Price;
        public int PetId;
        public int PetLevel;
        public int PetGrade;
        public int PetBattlePower;
        public bool EquipRequirementIgnored;

        /// <summary>
        /// General constructor for non-pet listings; every pet field is zeroed and
        /// EquipRequirementIgnored starts false.
        /// </summary>
        public MarketProduct(string productId, int type = 0, string name = "", int itemId = 0, long count = 0, int payment = 0, long price = 0)
        {
            ProductId = productId;
            Type = type;
            Name = name;
            ItemId = itemId;
            Count = count;
            Payment = payment;
            Price = price;
            PetId = 0;
            PetLevel = 0;
            PetGrade = 0;
            PetBattlePower = 0;
            EquipRequirementIgnored = false;
        }

        /// <summary>
        /// Pet listing constructor: Type is fixed to ProductType.Pet (4), ItemId is 0 and Count is
        /// always 1. The int price widens to the long Price field.
        /// </summary>
        public MarketProduct(string productId, string name, int payment, int price, int petId, int petLevel, int petGrade, int petBattlePower)
        {
            ProductId = productId;
            Type = (int)PopupExchangeShopControl.ProductType.Pet;
            Name = name;
            ItemId = 0;
            Count = 1L;
            Payment = payment;
            Price = price;
            PetId = petId;
            PetLevel = petLevel;
            PetGrade = petGrade;
            PetBattlePower = petBattlePower;
            EquipRequirementIgnored = false;
        }
    }

    public delegate void OpenGetWayDelegate(ShortageItem shortage, Transform trnfCallPopup);
    public delegate void PlaySoundDelegate(string sSnd);
    /// <summary>
    /// Declaration order gives Gear=0, Item=1, Gold=2, Undefined=3 and Pet=4. Only Pet is compared
    /// by enum value against MarketProduct.Type; the other branches compare against literal
    /// numbers.
    /// </summary>
    private enum ProductType
    {
        Gear,
        Item,
        Gold,
        Undefined,
        Pet
    }

    public delegate void SendAddMarketProductDelegate(int nCount, int nInvenSlotNo, int nPaymentType, long nPrice, int nType, int nUnownGold);
    public delegate void SendArrangeInventoryDelegate(int nDv);
    public delegate void SendArrangePetInventoryDelegate();
    public delegate void SendBuyMarketProductDelegate(string productId);
    public delegate void SendCancelMarketProductDelegate(string productId);
    public delegate void SendGearDetailMarketProductDelegate(string productId);
    public delegate void SendMarketProductDelegate(string productId);
    public delegate void SendMarketProductLogsDelegate();
    public delegate void SendMarketProductsDelegate();
    public delegate void SendPetDetailMarketProductDelegate(string productId);
    public delegate void SendReceivedMarketProductDelegate(string productId);
    public delegate void SendSearchMarketProductsDelegate(bool bNameAsc, bool bPriceAsc, bool bTierAsc, bool bPerPriceAsc, int nCategoryId1, int nCategoryId2, int nCategoryId3, int nPage, int nPaymentType, int nRowsPerPage, int nSearchGrade, string sSearchWord);
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);

    /// <summary>
    /// Chooses a detail view by the current purchase entry's Type. Type 2 and Type 3 build the item
    /// or gold popup locally from cached data. Pet and every other code instead request details,
    /// and the reply arrives in UpdatePetDetailMarketProduct or UpdateGearDetailMarketProduct.
    /// Indexing throws KeyNotFoundException if m_sPurchaseProductNumber is not in the dictionary.
    /// </summary>
    private void SendDetailMarketProduct()
    {
        if (m_marketProductDic[m_sPurchaseProductNumber].Type == 2)
        {
            // Count is a long cast to int here; values above int.MaxValue do not survive the cast.
            OpenItemPopup(Config.instance.ItemList.Find(item => { return item.ItemId == m_marketProductDic[m_sPurchaseProductNumber].ItemId; }), (int)m_marketProductDic[m_sPurchaseProductNumber].Count);
            HideAllButton(transform.Find("PopupInfo/ImageItemInfo"));
            BringUpPurchaseButton(transform.Find("PopupInfo/ImageItemInfo"), ProductType.Item);
            SettingPriceSection(transform.Find("PopupInfo/ImageItemInfo/PriceSection/TextSellPrice"), m_marketProductDic[m_sPurchaseProductNumber].Payment, m_marketProductDic[m_sPurchaseProductNumber].Price);
        }
        else if (m_marketProductDic[m_sPurchaseProductNumber].Type == 3)
        {
            // The gold branch shows no separate price section, because the price is passed
            // straight into the gold popup.
            OpenGoldItemPopup(m_marketProductDic[m_sPurchaseProductNumber].Count, m_marketProductDic[m_sPurchaseProductNumber].Price);
            HideAllButton(transform.Find("PopupInfo/ImageItemInfo"));
            BringUpPurchaseButton(transform.Find("PopupInfo/ImageItemInfo"), ProductType.Gold);
        }
        else if (m_marketProductDic[m_sPurchaseProductNumber].Type == (int)ProductType.Pet)
        {
            SendPetDetailMarketProductEvent(m_sPurchaseProductNumber);
        }
        else
        {
            SendGearDetailMarketProductEvent(m_sPurchaseProductNumber);
        }
    }

    public void UpdateGearDetailMarketProduct(HeroGear heroGear)
    {
        // Unidentified gear goes to a separate popup, and its purchase buttons live under a
        // different transform path.
        if (heroGear.Identified)
        {
            OpenGearPopup(heroGear);
            HideAllButton(transform.Find("PopupInfo/ImageEquipmentInfo"));
            BringUpPurchaseButton(transform.Find("PopupInfo/ImageEquipmentInfo"), ProductType.Gear);
            SettingPriceSection(transform.Find("PopupInfo/ImageEquipmentInfo/Sections/DisassembleSection/TextDisassemble"), m_marketProductDic[m_sPurchaseProductNumber].Payment, m_marketProductDic[m_sPurchaseProductNumber].Price);
        }
        else
        {
            OpenUndefinedPopup(heroGear);
            HideAllButton(transform.Find("PopupUndefined/PopupBackground"));
            BringUpPurchaseButton(transform.Find("PopupUndefined/PopupBackground"), ProductType.Undefined);
        }
    }

    public void UpdatePetDetailMarketProduct(HeroPet heroPet)
    {
        OpenPetInfoPopup(heroPet);
        HideAllButton(transform.Find("PopupPetInfo/BasicOption/Sections"));
        BringUpPurchaseButton(transform.Find("PopupPetInfo/BasicOption/Sections"), ProductType.Pet);
        SettingPriceSection(transform.Find("PopupPetInfo/BasicOption/Sections/PriceSection/TextPrice"), m_marketProductDic[m_sPurchaseProductNumber].Payment, m_marketProductDic[m_sPurchaseProductNumber].Price);
    }

    /// <summary>
    /// Rejects the purchase before any request is sent when the target inventory is full. Pet
    /// listings compare against the pet slot limit and all other listings against the character
    /// inventory. It then checks the balance for the payment code, 1 for Dia and 2 for Gold,
    /// matching WealthType. For example, with Dia 50 and Price 80 the shortage popup opens and the
    /// request is not sent. Any other payment code skips the balance check.
    /// </summary>
    private void SendBuyMarketProduct()
    {
        if (m_marketProductDic[m_sPurchaseProductNumber].Type == (int)ProductType.Pet)
        {
            if (Config.instance.SelectedPlayCharacter.PetInventorySlotList.Count >= Config.instance.GameConfig.PetInventorySlotCount)
            {
                ToastingEvent(Config.instance.Dic["A24_TXT_028"], 1, ToastPosition.Center);
                return;
            }
        }
        else if (Config.instance.SelectedPlayCharacter.InventoryList.Count >= Config.instance.SelectedPlayCharacter.InventorySlotCount)
        {
            ToastingEvent(Config.instance.Dic["A24_TXT_028"], 1, ToastPosition.Center);
            return;
        }

        if (m_marketProductDic[m_sPurchaseProductNumber].Payment == 1)
        {
            // The tracking event fires before the balance check, so it is sent even when the
            // purchase then stops for lack of currency.
            Config.instance.SendTrackEvent("Abandon Shop", null);
            if (Config.instance.SelectedPlayCharacter.Dia < m_marketProductDic[m_sPurchaseProductNumber].Price)
            {
                OpenGetWayEvent(ShortageItem.Dia, transform);
                return;
            }
        }
        else if (m_marketProductDic[m_sPurchaseProductNumber].Payment == 2)
        {
            Config.instance.SendTrackEvent("Abandon Shop", null);
            if (Config.instance.SelectedPlayCharacter.Gold < m_marketProductDic[m_sPurchaseProductNumber].Price)
            {
                OpenGetWayEvent(ShortageItem.Gold, transform);
                return;
            }
        }

        SendBuyMarketProductEvent(m_sPurchaseProductNumber);
    }

    /// <summary>
    /// Runs after a successful purchase. The inventory is refreshed only when the display at
    /// m_trnfDisplay[1] exists.
    /// </summary>
    public void UpdateBuyMarketProduct()
    {
        if (m_trnfDisplay[1] != null)
        {
            UpdateInventory();
        }

        ToastingEvent(string.Format(Config.instance.Dic["A24_TXT_012"], m_marketProductDic[m_sPurchaseProductNumber].Name, m_marketProductDic[m_sPurchaseProductNumber].Count), 1, ToastPosition.Center);

        // The trailing 0 in the format keeps at least one digit: 1234567 becomes "1,234,567" and 0
        // becomes "0".
        m_trnfDisplay[0].Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Gold.ToString("#,###,##0");
        m_trnfDisplay[0].Find("ImageDiaBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,###,##0");

        // The entry is removed only after the toast has read its Name and Count, since indexing a
        // removed key would throw. The list is then searched again to show current listings.
        m_marketProductDic.Remove(m_sPurchaseProductNumber);

        SendSearchMarketProducts();
    }

    private void SendMarketProducts()
    {
        SendMarketProductsEvent();
    }

    /// <summary>
    /// The notice mark on Toggle1 is shown when any listing has status 2; an empty array hides it.
    /// The selling list and m_nProductCount update only while the display at m_trnfDisplay[1]
    /// exists.
    /// </summary>
    public void UpdateMarketProducts(PDMarketProductItem[] marketProducts)
    {
        bool bHaveApplyOrder = false;
        for (int i = 0; i < marketProducts.Length; i++)
        {
            if (marketProducts[i].status == 2)
            {
                bHaveApplyOrder = true;
                break;
            }
        }

        m_trnfBg.Find("Toggles/Toggle1/ContentsNoticeMark").gameObject.SetActive(bHaveApplyOrder);

        if (m_trnfDisplay[1] != null)
        {
            UpdateSellingProduct(marketProducts);
            m_nProductCount = marketProducts.Length;
        }
    }

    private void SendMarketProduct()
    {
        SendMarketProductEvent(m_sSellingProductNumber);
    }

    public void UpdateMarketProduct(PDMarketProductItem marketProduct)
    {
        // This is stored so that a later SendCancelMarketProduct knows which inventory the
        // cancelled listing returns to.
        m_nSellingProductType = marketProduct.type;

        // Types 1, 2 and 4 share the generic product popup, and type 3 uses the gold popup. Any
        // other type still updates m_nSellingProductType but opens nothing.
        switch (marketProduct.type)
        {
            case 1:
            case 2:
            case 4:
                OpenProductPopup(marketProduct);
                break;
            case 3:
                OpenGoldProductPopup(marketProduct.unOwnGold, marketProduct.price);
                break;
        }
    }

    /// <summary>
    /// Cancelling returns the listing to its owner, so the matching inventory must have a free
    /// slot. Types 1 and 2 check the character inventory and Pet checks pet slots. Other types,
    /// such as 3, are sent without a check.
    /// </summary>
    private void SendCancelMarketProduct()
    {
        if (m_nSellingProductType == 1 || m_nSellingProductType == 2)
        {
            if (Config.instance.SelectedPlayCharacter.InventoryList.Count >= Config.instance.SelectedPlayCharacter.InventorySlotCount)
            {
                ToastingEvent(Config.instance.Dic["A24_TXT_028"], 1, ToastPosition.Center);
                return;
            }
        }
        else if (m_nSellingProductType == (int)ProductType.Pet)
        {
            if (Config.instance.SelectedPlayCharacter.PetInventorySlotList.Count >= Config.instance.GameConfig.PetInventorySlotCount)
            {
                ToastingEvent(Config.instance.Dic["A24_TXT_028"], 1, ToastPosition.Center);
                return;
            }
        }

        SendCancelMarketProductEvent(m_sSellingProductNumber);
    }

    /// <summary>
    /// Only the gold label is refreshed here, not Dia. The seller's list is then requested again.
    /// </summary>
    public void UpdateCancelMarketProduct()
    {
        UpdateInventory();

        m_trnfDisplay[0].Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Gold.ToString("#,###,##0");

        SendMarketProducts();

        ToastingEvent(Config.instance.Dic["A24_TXT_054"], 1, ToastPosition.Center);
    }

    private void SendReceivedMarketProduct()
    {
        SendReceivedMarketProductEvent(m_sSellingProductNumber);
    }

    /// <summary>
    /// Collecting a sold listing can change both currencies, so both labels are refreshed before
    /// the list is requested again.
    /// </summary>
    public void UpdateReceivedMarketProduct()
    {
        m_trnfDisplay[0].Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Gold.ToString("#,###,##0");
        m_trnfDisplay[0].Find("ImageDiaBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,###,##0");

        SendMarketProducts();

        ToastingEvent(Config.instance.Dic["A24_TXT_055"], 1, ToastPosition.Center);
    }

    private void SendMarketProductLogs()
    {
        SendMarketProductLogsEvent();
    }

    public void UpdateMarketProductLogs(PDMarketProductLogItem[] marketProductLogs)
    {
        UpdateProductLogs(marketProductLogs);
    }

    /// <summary>
    /// Does nothing until the inventory has been created. Selling inventory type 0 sends the
    /// general arrange request with argument 3, type 1 sends the pet request, and any other type
    /// sends nothing.
    /// </summary>
    private void SendArrangeInventory()
    {
        if (!m_bCreateInventory)
        {
            return;
        }

        if (m_nSellingInventoryType == 0)
        {
            SendArrangeInventoryEvent(3);
        }
        else if (m_nSellingInventoryType == 1)
        {
            SendArrangePetInventoryEvent();
        }
    }

    public void UpdateInventorySlotAll()
    {
        UpdateInventory();
    }

    /// <summary>
    /// Writes the tier text in white and gives it a dark outline offset one pixel right and down. A
    /// missing Outline component is added first. The outline values are set on every call, so a
    /// reused text always ends with the same look. A null transform is ignored.
    /// </summary>
    private void SetTierTextColor(Transform trText, int nTier)
    {
        if (trText == null)
        {
            return;
        }

        Text text = trText.GetComponent<Text>();
        text.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
        text.color = new Color32(255, 255, 255, 255);

        Outline shadow = trText.GetComponent<Outline>();
        if (shadow == null)
        {
            shadow = trText.gameObject.AddComponent<Outline>();
            shadow.effectColor = new Color32(44, 40, 37, 255);
            shadow.effectDistance = new Vector2(1f, -1f);
            shadow.useGraphicAlpha = true;
        }

        shadow.effectColor = new Color32(44, 40, 37, 255);
        shadow.effectDistance = new Vector2(1f, -1f);
        shadow.useGraphicAlpha = true;
        trText.gameObject.SetActive(true);
    }

    /// <summary>
    /// These values match the Payment codes that SendBuyMarketProduct checks: 1 for Dia and 2 for
    /// Gold.
    /// </summary>
    public enum WealthType
    {
        Gold = 2,
        Dia = 1,
    }
}

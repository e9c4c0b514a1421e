/*
 * Opens, closes and feeds the shop popups of the game UI: variety, luxury, daily exchange and
 * gacha. Each Open method loads a prefab from the "gui_shop" bundle, stretches it over the canvas,
 * wires the close button and the control's events, and stores a popup code in m_nPopup. Each Close
 * method removes those subscriptions, destroys the popup and turns the main camera back on. Send
 * methods pass requests to _controller, and the matching Update methods take the server reply. On
 * success the reply goes to whichever popup is open; for return codes the code checks, a toast is
 * shown. m_nShop holds the shop number from the last SendLimitedProductMasterInfo or
 * SendBuyProduct call, and the replies use it to choose between the variety popup (0) and the
 * luxury popup (1).
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.CommandBody;
using LitJson;

public partial class GameUI : MonoBehaviour
{
    // popup variety market
    public void OpenVarietyMarketPopup(int toggleNum = 2)
    {
        // Only one variety popup can exist. A second call returns here, before anything is loaded
        // or subscribed, so PlaySound and PopupClear never get a second handler for the same
        // control.
        if (m_popVarietyShopCtrl != null)
        {
            return;
        }

        Debug.Log("OpenVarietyMarketPopup");

        // The main camera stays off while the popup covers the screen. CloseVarietyMarketPopup
        // turns it back on.
        ToggleMainCamera(false);
        GameObject go = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PanelPopupVarietyShop"));
        RectTransform rtrfPopup = go.transform.GetComponent<RectTransform>();

        rtrfPopup.name = "PanelPopupVarietyShop";
        // SetParent keeps the world transform by default, so the next lines reset the local
        // position, scale and rotation. Zeroing offsetMin and offsetMax makes the rect fill its
        // anchors on the canvas.
        rtrfPopup.SetParent(m_trnfCanvas);
        rtrfPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrfPopup.offsetMax = new Vector2(0, 0);
        rtrfPopup.offsetMin = new Vector2(0, 0);
        rtrfPopup.localScale = new Vector3(1, 1, 1);
        rtrfPopup.localEulerAngles = new Vector3(0, 0, 0);

        SetBackground(rtrfPopup);

        m_popVarietyShopCtrl = rtrfPopup.GetComponent<PopupVarietyShopControl>();

        // The path must match the prefab's hierarchy. If the child is missing, Find returns null
        // and GetComponent throws before the popup is registered.
        Button btnPopupClose = rtrfPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        // This clears listeners added at runtime. The click sound is added before the close call,
        // and listeners run in the order they were added, so the sound plays first.
        btnPopupClose.onClick.RemoveAllListeners();

        btnPopupClose.onClick.AddListener(() => PlayButtonSound());
        btnPopupClose.onClick.AddListener(() => OnCloseVarietyMarketPopup());

        Debug.Log("toggleNum : " + toggleNum);
        // Passing -1 skips InitToggle and leaves the control on its own starting tab. Callers that
        // pass nothing get tab 2.
        if (toggleNum != -1)
        {
            m_popVarietyShopCtrl.InitToggle(toggleNum);
        }

        m_popVarietyShopCtrl.PlaySound += PlaySound;

        // Subscribing here lets a PopupClear broadcast close this popup. CloseVarietyMarketPopup
        // removes the handler again.
        PopupClear += CloseVarietyMarketPopup;

        // Code 2100 marks the variety popup as the open one. Only the close-button path resets it
        // to 0.
        m_nPopup = 2100;
    }

    /// <summary>
    /// This is the close-button path: it clears the popup code first and then tears the popup down.
    /// The PopupClear path calls CloseVarietyMarketPopup directly and leaves m_nPopup as it is.
    /// </summary>
    public void OnCloseVarietyMarketPopup()
    {
        m_nPopup = 0;
        CloseVarietyMarketPopup();
    }

    public void CloseVarietyMarketPopup()
    {
        // All handlers are removed before the object is destroyed, so later events do not reach a
        // dead control. The method needs m_popVarietyShopCtrl to be non-null; calling it twice
        // throws on the second call.
        PopupClear -= CloseVarietyMarketPopup;

        m_popVarietyShopCtrl.PlaySound -= PlaySound;

        // Destroy only takes effect at the end of the frame. Detaching first takes the panel out
        // of the canvas right away.
        m_popVarietyShopCtrl.transform.SetParent(null);
        Destroy(m_popVarietyShopCtrl.transform.gameObject);
        m_popVarietyShopCtrl = null;

        ToggleMainCamera(true);
        UnloadUnusedAssets(false);
    }

    // popup luxury market
    public void OpenLuxuryMarketPopup()
    {
        if (m_popLuxuryShopCtrl != null)
        {
            return;
        }

        Debug.Log("OpenLuxuryMarketPopup");

        // Unlike the other shops, this one shows the loading indicator. This method does not turn
        // it off.
        SetLoading(true, true);
        ToggleMainCamera(false);
        GameObject go = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PanelPopupLuxuryShop"));
        RectTransform rtrfPopup = go.transform.GetComponent<RectTransform>();

        rtrfPopup.name = "PanelPopupLuxuryShop";
        rtrfPopup.SetParent(m_trnfCanvas);
        rtrfPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrfPopup.offsetMax = new Vector2(0, 0);
        rtrfPopup.offsetMin = new Vector2(0, 0);
        rtrfPopup.localScale = new Vector3(1, 1, 1);
        rtrfPopup.localEulerAngles = new Vector3(0, 0, 0);

        SetBackground(rtrfPopup);

        m_popLuxuryShopCtrl = rtrfPopup.GetComponent<PopupLuxuryShopControl>();

        Button btnPopupClose = rtrfPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnPopupClose.onClick.RemoveAllListeners();

        btnPopupClose.onClick.AddListener(() => PlayButtonSound());
        btnPopupClose.onClick.AddListener(() => OnCloseLuxuryMarketPopup());

        m_popLuxuryShopCtrl.PlaySound += PlaySound;

        // The luxury popup never subscribes to PopupClear, so a PopupClear broadcast leaves it
        // open. Only the close button, through OnCloseLuxuryMarketPopup, removes it.
        m_nPopup = 700;

        // The product list is requested only after m_popLuxuryShopCtrl is assigned, so the reply
        // has an open popup to fill.
        _controller.SendPurchaseProductList();
    }

    public void OnCloseLuxuryMarketPopup()
    {
        m_nPopup = 0;

        // This guard makes a second close, or a close with no luxury popup open, do nothing except
        // reset m_nPopup.
        if (m_popLuxuryShopCtrl != null)
        {
            CloseLuxuryMarketPopup();
        }
    }

    public void CloseLuxuryMarketPopup()
    {
        // CloseLuxuryMarketPopup itself has no null check and needs an open luxury popup.
        m_popLuxuryShopCtrl.PlaySound -= PlaySound;

        m_popLuxuryShopCtrl.transform.SetParent(null);
        Destroy(m_popLuxuryShopCtrl.transform.gameObject);
        m_popLuxuryShopCtrl = null;

        ToggleMainCamera(true);
        UnloadUnusedAssets(false);
    }

    // popup daily-exchange market
    public void OpenDailyExchangeMarketPopup()
    {
        if (m_popDailyExchangeShopCtrl != null)
        {
            return;
        }

        Debug.Log("OpenDailyExchangeMarketPopup");

        ToggleMainCamera(false);
        GameObject go = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PanelPopupDailyExchangeShop"));
        RectTransform rtrfPopup = go.transform.GetComponent<RectTransform>();

        rtrfPopup.name = "PanelPopupDailyExchangeShop";
        rtrfPopup.SetParent(m_trnfCanvas);
        rtrfPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrfPopup.offsetMax = new Vector2(0, 0);
        rtrfPopup.offsetMin = new Vector2(0, 0);
        rtrfPopup.localScale = new Vector3(1, 1, 1);
        rtrfPopup.localEulerAngles = new Vector3(0, 0, 0);

        SetBackground(rtrfPopup);

        m_popDailyExchangeShopCtrl = rtrfPopup.GetComponent<PopupDailyExchangeShopControl>();

        Button btnPopupClose = rtrfPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnPopupClose.onClick.RemoveAllListeners();

        btnPopupClose.onClick.AddListener(() => PlayButtonSound());
        btnPopupClose.onClick.AddListener(() => OnCloseDailyExchangeMarketPopup());

        m_popDailyExchangeShopCtrl.PlaySound += PlaySound;

        // As with the variety shop, the daily-exchange popup is closed by PopupClear, and
        // CloseDailyExchangeMarketPopup removes the handler.
        PopupClear += CloseDailyExchangeMarketPopup;

        m_nPopup = 1800;
    }

    public void OnCloseDailyExchangeMarketPopup()
    {
        m_nPopup = 0;
        CloseDailyExchangeMarketPopup();
    }

    public void CloseDailyExchangeMarketPopup()
    {
        PopupClear -= CloseDailyExchangeMarketPopup;

        m_popDailyExchangeShopCtrl.PlaySound -= PlaySound;

        m_popDailyExchangeShopCtrl.transform.SetParent(null);
        Destroy(m_popDailyExchangeShopCtrl.transform.gameObject);
        m_popDailyExchangeShopCtrl = null;

        ToggleMainCamera(true);
        UnloadUnusedAssets(false);
    }

    // popup gacha market
    public void OpenGachaMarketPopup()
    {
        if (m_popGachaShopCtrl != null)
        {
            return;
        }

        Debug.Log("OpenGachaMarketPopup");

        ToggleMainCamera(false);
        GameObject go = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PanelPopupGachaShop"));
        RectTransform rtrfPopup = go.transform.GetComponent<RectTransform>();

        rtrfPopup.name = "PanelPopupGachaShop";
        rtrfPopup.SetParent(m_trnfCanvas);
        rtrfPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrfPopup.offsetMax = new Vector2(0, 0);
        rtrfPopup.offsetMin = new Vector2(0, 0);
        rtrfPopup.localScale = new Vector3(1, 1, 1);
        rtrfPopup.localEulerAngles = new Vector3(0, 0, 0);

        SetBackground(rtrfPopup);

        m_popGachaShopCtrl = rtrfPopup.GetComponent<PopupGachaShopControl>();

        Button btnPopupClose = rtrfPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnPopupClose.onClick.RemoveAllListeners();

        btnPopupClose.onClick.AddListener(() => PlayButtonSound());
        btnPopupClose.onClick.AddListener(() => OnCloseGachaMarketPopup());

        // The gacha control raises these events for sounds, slot extension, inventory arranging
        // and the pet requests. Each one is handled by a GameUI method, and CloseGachaMarketPopup
        // removes all of them.
        m_popGachaShopCtrl.OnPlaySound += PlaySound;
        m_popGachaShopCtrl.ExtendSlots += OnExtendSlots;
        m_popGachaShopCtrl.ArrangeInventory += OnArrangeInventory;

        m_popGachaShopCtrl.OnSendArrangePetInventory += SendArrangePetInventory;
        m_popGachaShopCtrl.OnSendArrangePickPetWarehouse += SendArrangePickPetWarehouse;
        m_popGachaShopCtrl.OnSendPickPet += SendPickPet;
        m_popGachaShopCtrl.OnSendPickPetWarehouseWithdraw += SendPickPetWarehouseWithdraw;
        m_popGachaShopCtrl.OnSendPickTenPet += SendPickTenPet;

        PopupClear += CloseGachaMarketPopup;

        m_nPopup = 1400;
    }

    public void OnCloseGachaMarketPopup()
    {
        m_nPopup = 0;
        CloseGachaMarketPopup();
    }

    public void CloseGachaMarketPopup()
    {
        // The control's item box and equipment info panels are closed before its events are
        // removed and its object is destroyed.
        m_popGachaShopCtrl.ClosePopupItemBox();
        m_popGachaShopCtrl.CloseEquipmentInfo();

        PopupClear -= CloseGachaMarketPopup;

        m_popGachaShopCtrl.OnPlaySound -= PlaySound;
        m_popGachaShopCtrl.ExtendSlots -= OnExtendSlots;
        m_popGachaShopCtrl.ArrangeInventory -= OnArrangeInventory;

        m_popGachaShopCtrl.OnSendArrangePetInventory -= SendArrangePetInventory;
        m_popGachaShopCtrl.OnSendArrangePickPetWarehouse -= SendArrangePickPetWarehouse;
        m_popGachaShopCtrl.OnSendPickPet -= SendPickPet;
        m_popGachaShopCtrl.OnSendPickPetWarehouseWithdraw -= SendPickPetWarehouseWithdraw;
        m_popGachaShopCtrl.OnSendPickTenPet -= SendPickTenPet;

        m_popGachaShopCtrl.transform.SetParent(null);
        Destroy(m_popGachaShopCtrl.gameObject);
        m_popGachaShopCtrl = null;

        ToggleMainCamera(true);
        UnloadUnusedAssets(false);
    }

    // popup pet gacha
    public void OpenPetGachaPopup()
    {
        // An open pet popup is closed first so that the gacha shop opens alone. If a gacha popup
        // is already open, OpenGachaMarketPopup returns and nothing new is created.
        if (m_popPetCtrl != null)
        {
            OnClosePetPopup();
        }

        OpenGachaMarketPopup();
    }

    // send limited product master info
    public void SendLimitedProductMasterInfo(int shopNum, int storeId, int masterId)
    {
        // The shop number is stored before the request goes out, because
        // UpdateLimitedProductMasterInfo uses it to pick the popup when the reply comes back.
        m_nShop = shopNum;
        _controller.SendLimitedProductMasterInfo(storeId, masterId);
    }

    // update limited product master info
    public void UpdateLimitedProductMasterInfo(LimitedProductMasterInfoResponseBody limitedMasterInfo)
    {
        // Shop 0 goes to the variety popup and shop 1 to the luxury popup. Any other value drops
        // the reply. Neither branch checks whether its popup is still open.
        if (m_nShop == 0)
        {
            m_popVarietyShopCtrl.UpdateLimitedProductMasterInfo(limitedMasterInfo);
        }
        else if (m_nShop == 1)
        {
            m_popLuxuryShopCtrl.UpdateLimitedProductMasterInfo(limitedMasterInfo);
        }
    }

    // send buy product
    public void SendBuyProduct(int shopNum, int productId, int count)
    {
        m_nShop = shopNum;
        _controller.SendBuyProduct(productId, count);
    }

    // update buy product
    public void UpdateBuyProduct(int returnCode)
    {
        // Return code 0 means success. The reply refreshes the popup for the stored shop, but only
        // if that popup is still open. Codes 101 to 103 show a localized toast; other codes show
        // nothing.
        if (returnCode == 0)
        {
            if (m_nShop == 0 && m_popVarietyShopCtrl != null)
            {
                m_popVarietyShopCtrl.UpdateBuyProduct();
            }
            else if (m_nShop == 1 && m_popLuxuryShopCtrl != null)
            {
                m_popLuxuryShopCtrl.UpdateBuyProduct();
            }
        }
        else if (returnCode == 101)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_059"], 0, ToastPosition.Center);
        }
        else if (returnCode == 102)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (returnCode == 103)
        {
            DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }

        // This check runs after every reply, failures included. If MarbleInventorySlotList holds
        // any entry, the marble popup is opened.
        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }
    }

    // send buy limited product
    public void SendBuyLimitedProduct(int productId)
    {
        // This does not change m_nShop, so UpdateBuyLimitedProduct sends its reply to whichever
        // shop was stored by the last SendLimitedProductMasterInfo or SendBuyProduct call.
        _controller.SendBuyLimitedProduct(productId);
    }

    // update buy limited product
    public void UpdateBuyLimitedProduct(int productId, int returnCode)
    {
        // On success the popup for the stored shop is told which product was bought, and the
        // marble popup opens only here. Codes 102 and 103 show the same message. Codes 101 to 105
        // each show a toast; other codes show nothing.
        if (returnCode == 0)
        {
            if (m_nShop == 0)
            {
                m_popVarietyShopCtrl.UpdateBuyLimitedProduct(productId);
            }
            else if (m_nShop == 1)
            {
                m_popLuxuryShopCtrl.UpdateBuyLimitedProduct(productId);
            }
            if (MarbleInventorySlotList.Count > 0)
            {
                OpenMarblePopup();
            }
        }
        else if (returnCode == 101)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_047"], 0, ToastPosition.Center);
        }
        else if (returnCode == 102)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_059"], 0, ToastPosition.Center);
        }
        else if (returnCode == 103)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_059"], 0, ToastPosition.Center);
        }
        else if (returnCode == 104)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_060"], 0, ToastPosition.Center);
        }
        else if (returnCode == 105)
        {
            DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    // buy equipment product
    public void SendBuyEquipmentProduct(EquipmentProduct product)
    {
    }

    // update buy equipment product
    public void UpdateBuyEquipmentProduct(Mount mount)
    {
        // The localized text is a format string, and the mount's OrgName fills its placeholder.
        DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_063"], mount.OrgName), 0, ToastPosition.Center);
    }

    // send daily exchange list
    public void SendDailyExchangeProductBuyCountList()
    {
        _controller.SendDailyExchangeProductBuyCountList();
    }

    // update daily exchange list
    public void UpdateDailyExchangeProductBuyCountList(DailyExchangeProductBuyCountListResponseBody productList)
    {
        // The product buy list is refreshed first, and then the reply's date is stored as
        // exchangedTime on the daily-exchange control. This needs the daily-exchange popup to be
        // open.
        m_popDailyExchangeShopCtrl.UpdateDailyExchangeProductBuyList(productList);
        m_popDailyExchangeShopCtrl.GetComponent<PopupDailyExchangeShopControl>().exchangedTime = productList.date;
    }

    // send daily exchange buy product
    public void SendDailyExchangeProductBuy(int productId)
    {
        _controller.SendDailyExchangeProductBuy(productId);
    }

    // update daily exchange buy
    public void UpdateDailyExchangeProductBuy(int productId, string date, int responseCode = -1)
    {
        if (responseCode == 0)
        {
            // Success is code 0. The bought product and its date go to the daily-exchange control.
            // Only code 101 shows a toast.
            m_popDailyExchangeShopCtrl.GetComponent<PopupDailyExchangeShopControl>().UpdateDailyExchangeProductBuy(productId, date);
        }
        else if (responseCode == 101)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_038"], 0, ToastPosition.Center);
        }
    }

    // send magic powder exchange list
    public void SendMagicPowderExchangeProductBuyCountList()
    {
        _controller.SendMagicPowderExchangeProductBuyCountList();
    }

    // update magic powder exchange list
    public void UpdateMagicPowderExchangeProductBuyCountList(MagicPowderExchangeProductBuyCountListResponseBody productList)
    {
        // For the magic-powder list only the date is used. It is written to the same exchangedTime
        // field that the daily-exchange list uses.
        m_popDailyExchangeShopCtrl.GetComponent<PopupDailyExchangeShopControl>().exchangedTime = productList.date;
    }

    // send magic powder exchange buy product
    public void SendMagicPowderExchangeProductBuy(int productId)
    {
        _controller.SendMagicPowderExchangeProductBuy(productId);
    }

    // update magic powder exchange buy
    public void UpdateMagicPowderExchangeProductBuyCount(int productId, string date, int responseCode = -1)
    {
        if (responseCode == 0)
        {
            // The magic-powder purchase is handled by the daily-exchange popup. On success the
            // marble popup may also open, as after the other successful purchases.
            m_popDailyExchangeShopCtrl.GetComponent<PopupDailyExchangeShopControl>().UpdateMagicPowderExchangeProductBuy(productId, date);
            if (MarbleInventorySlotList.Count > 0)
            {
                OpenMarblePopup();
            }
        }
        else if (responseCode == 101)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_060"], 0, ToastPosition.Center);
        }
        else if (responseCode == 102)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (responseCode == 103)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    // send pick point exchange list
    public void SendPickPointExchangeProductBuyCountList()
    {
        _controller.SendPickPointExchangeProductBuyCountList();
    }

    // update pick point exchange list
    public void UpdatePickPointExchangeProductBuyCountList(PickPointExchangeProductBuyCountListResponseBody productList)
    {
        // A reply that arrives after the gacha popup was closed is dropped here.
        if (m_popGachaShopCtrl == null)
        {
            return;
        }

        m_popGachaShopCtrl.UpdatePickPointExchangeProductCountList();
        // The list is refreshed before the date is stored. The reply's list itself is not passed
        // on; only its date is used.
        m_popGachaShopCtrl.ExchangedTime = productList.date;
    }

    // send pick point exchange buy product
    public void SendPickPointExchangeProductBuy(int productId)
    {
        _controller.SendPickPointExchangeProductBuy(productId);
    }

    // update pick point exchange buy
    public void UpdatePickPointExchangeProductBuy(int productId, string date, int responseCode = -1)
    {
        // The success branch runs when responseCode is -1, which is also the value when the caller
        // leaves the argument out. After the purchase is recorded, every inventory slot is
        // redrawn.
        if (responseCode == -1)
        {
            m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdatePickPointExchangeProductBuy(productId, date);
            m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdateInventorySlotAll();

            if (MarbleInventorySlotList.Count > 0)
            {
                OpenMarblePopup();
            }
        }
        else if (responseCode == 101)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_060"], 0, ToastPosition.Center);
        }
        else if (responseCode == 102)
        {
            DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (responseCode == 103)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    // send gacha pick costume
    public void SendPickCostume()
    {
        (InGameController.Inst.FindPlayer()).GetComponent<PlayerControl>().StopAuto(false);

        // The player's auto mode is stopped on the line above before the costume pick is
        // requested, and SendPickTenCostume does the same.
        _controller.SendPickCostume();
    }

    // update gacha pick costume
    public void UpdatePickCostume(PickCostumeResponseBody body)
    {
        // Costume pick results only reach the gacha popup while it exists. Otherwise the reply is
        // dropped without an error.
        if (m_popGachaShopCtrl != null)
        {
            m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdatePickCostume(body);
        }
    }

    // send gacha pick ten costume
    public void SendPickTenCostume()
    {
        (InGameController.Inst.FindPlayer()).GetComponent<PlayerControl>().StopAuto(false);

        _controller.SendPickTenCostume();
    }

    // update gacha pick ten costume
    public void UpdatePickTenCostume(PickTenCostumeResponseBody body)
    {
        if (m_popGachaShopCtrl != null)
        {
            m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdatePickTenCostume(body);
        }
    }
}

/*
 * Creates, wires and tears down several popups on the game canvas, and relays their requests and
 * the server's replies. Each Open method loads a prefab from an asset bundle, stretches it over
 * m_trnfCanvas, keeps its control component in a field and subscribes GameUI handlers to that
 * control's events; the matching Close method removes those subscriptions, destroys the object,
 * clears the field and unloads unused assets. The stored field doubles as the open flag, so a
 * second Open returns early while it is set. Send methods forward requests to _controller, and
 * Receive methods hand results to the popup only if it is still open. The rest drives timed help
 * hints: StartHelpMessage picks a HelpEntry, two coroutines show and hide the hint, and the
 * ShowHelp preference switches the hints off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.CommandBody;
using LitJson;

public partial class GameUI : MonoBehaviour {
    /// <summary>
    /// Opens the package popup over the whole canvas and asks the server for the Charge product
    /// list to fill it. The popup is not added to PopupClear, so only its close button or one of
    /// its two events closes it.
    /// </summary>
    public void OpenPackagePopup() {
        // The control field is the only record that the popup exists; while it is set, a second
        // call would otherwise create a duplicate instance.
        if (m_popPackageCtrl != null) {
            return;
        }

        GameObject objectPopup = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "PanelPackage");
        GameObject objectInstance = GameObject.Instantiate(objectPopup) as GameObject;

        RectTransform rt = objectInstance.transform.GetComponent<RectTransform>();
        rt.name = "PanelPackage";
        // SetParent comes before the offsets are reset, because offsetMax and offsetMin only
        // stretch the panel to the full canvas once it has a parent to be measured against.
        rt.SetParent(m_trnfCanvas);
        rt.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
        rt.offsetMax = new Vector2(0.0f, 0.0f);
        rt.offsetMin = new Vector2(0.0f, 0.0f);
        rt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        rt.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        m_popPackageCtrl = rt.GetComponent<PopupPackageControl>();

        Button buttonClose = rt.transform.Find("ButtonClose").GetComponent<Button>();
        // Clears any listeners that came with the prefab, so the button runs exactly the click
        // sound followed by the close handler.
        buttonClose.onClick.RemoveAllListeners();
        buttonClose.onClick.AddListener(PlayButtonSound);
        buttonClose.onClick.AddListener(OnClosePackagePopup);

        // Both package events first close this popup and then carry on. One opens the special
        // event popup, the other starts a purchase.
        m_popPackageCtrl.OpenPackageItems += new PopupPackageControl.OpenPackageItemsDelegate(OnOpenSpecialEventPopup);
        m_popPackageCtrl.SendPurchaseProductBegin += new PopupPackageControl.SendPurchaseProductBeginDelegate(OnSendPurchaseProductBegin);

        SendPackageProductList(EnumProductType.Charge);

        // Records which popup is open. Each close handler in this file that sets m_nPopup puts it
        // back to 0.
        m_nPopup = 2620;
    }

    private void OnClosePackagePopup() {
        // Removing a newly built delegate works because delegates compare equal when their target
        // and method match.
        m_popPackageCtrl.OpenPackageItems -= new PopupPackageControl.OpenPackageItemsDelegate(OnOpenSpecialEventPopup);
        m_popPackageCtrl.SendPurchaseProductBegin -= new PopupPackageControl.SendPurchaseProductBeginDelegate(SendPurchaseProductBegin);

        // Destroy only takes effect later in the frame, so the panel is detached first to take it
        // off the canvas at once.
        m_popPackageCtrl.transform.SetParent(null);
        GameObject.Destroy(m_popPackageCtrl.transform.gameObject);
        // Clearing the field lets OpenPackagePopup build a new instance next time.
        m_popPackageCtrl = null;

        m_nPopup = 0;

        UnloadUnusedAssets();
    }

    /// <summary>
    /// The package popup is closed before the special event popup opens, so the two panels never
    /// share the canvas.
    /// </summary>
    private void OnOpenSpecialEventPopup() {
        OnClosePackagePopup();
        OpenSpecialEventPopup();
    }

    /// <summary>
    /// Closes the package popup, then passes the product id, in-app key and product type unchanged
    /// to the purchase request.
    /// </summary>
    private void OnSendPurchaseProductBegin(int productId, int nInAppProductKey, int productType) {
        OnClosePackagePopup();
        SendPurchaseProductBegin(productId, nInAppProductKey, productType);
    }

    /// <summary>
    /// Stores the tab index before opening. If the popup is already open, the index is still stored
    /// but the open call returns without rebuilding anything.
    /// </summary>
    public void OpenSpecialEventPopup(int nIdx) {
        m_nSpecialEventPopupToggleIndex = nIdx;
        OpenSpecialEventPopup();
    }

    /// <summary>
    /// Builds the special event popup, routes every request its control raises to a GameUI method,
    /// and ends by asking the server for lucky bag event info.
    /// </summary>
    public void OpenSpecialEventPopup() {
        if (m_popSpecialEvent != null) {
            return;
        }

        // The loading state is switched on before the prefab is built and before the data request
        // at the end of this method is sent.
        SetLoading(true);

        GameObject objectPopup = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "PanelPopupSpecialEvent");
        GameObject objectInstance = GameObject.Instantiate(objectPopup) as GameObject;
        RectTransform rt = objectInstance.transform.GetComponent<RectTransform>();
        // The title text is looked up in the localized dictionary by key. An indexer on a missing
        // key would throw here, before the panel is parented.
        rt.transform.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A35_NAME_001"];
        rt.SetParent(m_trnfCanvas);
        rt.anchoredPosition3D = Vector3.zero;
        rt.localEulerAngles = Vector3.zero;
        rt.localScale = Vector3.one;
        rt.name = "PanelPopupSpecialEvent";
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;

        m_popSpecialEvent = rt.GetComponent<PopupSpecialEventControl>();
        m_popSpecialEvent.Confirm += new PopupSpecialEventControl.ConfirmDelegate(Confirm);
        m_popSpecialEvent.OpenLuxuryMarketPopup += new PopupSpecialEventControl.OpenPopupDelegate(OpenLuxuryMarketPopup);
        m_popSpecialEvent.CloseSpecialEventPopup += new PopupSpecialEventControl.ClosePopupDelegate(CloseSpecialEventPopup);
        // All six reward events share one delegate type, so each has to be bound to its own
        // handler by name.
        m_popSpecialEvent.SendFirstChargeEventRewardReceive += new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendFirstChargeEventRewardReceive);
        m_popSpecialEvent.SendLuckyBagEventRewardReceive += new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLuckyBagEventRewardReceive);
        m_popSpecialEvent.SendDungeonKingEventRewardReceive += new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendDungeonKingEventRewardReceive);
        m_popSpecialEvent.SendLevelUpPackageEventRewardReceive += new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLevelUpPackageEventRewardReceive);
        m_popSpecialEvent.SendLevelUpPackageEvent2RewardReceive += new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLevelUpPackageEvent2RewardReceive);
        m_popSpecialEvent.SendLevelUpPackageEvent3RewardReceive += new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLevelUpPackageEvent3RewardReceive);
        m_popSpecialEvent.SendPurchaseProductBegin += new PopupSpecialEventControl.SendPurchaseProductBeginDelegate(SendPurchaseProductBegin);
        m_popSpecialEvent.SendPackageProductList += new PopupSpecialEventControl.SendPackageProductListDelegate(SendPackageProductList);
        m_popSpecialEvent.AlertEvent += new PopupSpecialEventControl.AlertDelegate(Alert);

        m_nPopup = 2600;

        Button buttonClose = rt.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        buttonClose.onClick.RemoveAllListeners();
        buttonClose.onClick.AddListener(CloseSpecialEventPopup);

        // Adding the close method to PopupClear means raising that delegate also closes this
        // popup.
        PopupClear += CloseSpecialEventPopup;

        SendLuckybagEventInfo();
    }

    /// <summary>
    /// The null check lets the close button, the control's own close event and PopupClear all call
    /// this method; once the first call clears the field, later calls do nothing.
    /// </summary>
    public void CloseSpecialEventPopup() {
        if (m_popSpecialEvent != null) {
            // Unsubscribing from PopupClear first stops a later PopupClear from calling back into
            // a popup that has already been destroyed.
            PopupClear -= CloseSpecialEventPopup;

            m_popSpecialEvent.Confirm -= new PopupSpecialEventControl.ConfirmDelegate(Confirm);
            m_popSpecialEvent.OpenLuxuryMarketPopup -= new PopupSpecialEventControl.OpenPopupDelegate(OpenLuxuryMarketPopup);
            m_popSpecialEvent.CloseSpecialEventPopup -= new PopupSpecialEventControl.ClosePopupDelegate(CloseSpecialEventPopup);
            m_popSpecialEvent.SendFirstChargeEventRewardReceive -= new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendFirstChargeEventRewardReceive);
            m_popSpecialEvent.SendLuckyBagEventRewardReceive -= new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLuckyBagEventRewardReceive);
            m_popSpecialEvent.SendDungeonKingEventRewardReceive -= new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendDungeonKingEventRewardReceive);
            m_popSpecialEvent.SendLevelUpPackageEventRewardReceive -= new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLevelUpPackageEventRewardReceive);
            m_popSpecialEvent.SendLevelUpPackageEvent2RewardReceive -= new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLevelUpPackageEvent2RewardReceive);
            m_popSpecialEvent.SendLevelUpPackageEvent3RewardReceive -= new PopupSpecialEventControl.SendEventRewardReceiveDelegate(SendLevelUpPackageEvent3RewardReceive);
            m_popSpecialEvent.SendPurchaseProductBegin -= new PopupSpecialEventControl.SendPurchaseProductBeginDelegate(SendPurchaseProductBegin);
            m_popSpecialEvent.SendPackageProductList -= new PopupSpecialEventControl.SendPackageProductListDelegate(SendPackageProductList);
            m_popSpecialEvent.AlertEvent -= new PopupSpecialEventControl.AlertDelegate(Alert);

            m_popSpecialEvent.transform.SetParent(null);
            GameObject.Destroy(m_popSpecialEvent.gameObject);
            m_popSpecialEvent = null;

            UnloadUnusedAssets();

            m_nPopup = 0;
        }
    }

    /// <summary>
    /// Builds the new-server popup, which has five event tabs. Each tab has one event that asks for
    /// its info and one that claims an entry reward, and each event is tied to a matching forwarder
    /// below.
    /// </summary>
    public void OpenNewServerPopup() {
        if (m_popNewServer != null) {
            return;
        }

        GameObject objectPopup = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "PanelPopupNewServer");
        GameObject objectInstance = GameObject.Instantiate(objectPopup) as GameObject;
        RectTransform rt = objectInstance.transform.GetComponent<RectTransform>();
        rt.transform.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A34_NAME_001"];
        rt.SetParent(m_trnfCanvas);
        rt.anchoredPosition3D = Vector3.zero;
        rt.localEulerAngles = Vector3.zero;
        rt.localScale = Vector3.one;
        rt.name = "PanelPopupNewServer";
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;

        m_popNewServer = rt.GetComponent<PopupNewServerControl>();
        m_popNewServer.SendLevelUpMasterEventEntryRewardReceiveEvent += new PopupNewServerControl.SendRewardReceiveDelegate(SendLevelUpMasterEventEntryRewardReceive);
        m_popNewServer.SendBossSlayerEventRewardReceiveEvent += new PopupNewServerControl.SendRewardReceiveDelegate(SendBossSlayerEventRewardReceive);
        m_popNewServer.SendChargeMasterEventRewardReceiveEvent += new PopupNewServerControl.SendRewardReceiveDelegate(SendChargeMasterEventRewardReceive);
        m_popNewServer.SendConsumeMasterEventRewardReceiveEvent += new PopupNewServerControl.SendRewardReceiveDelegate(SendConsumeMasterEventRewardReceive);
        m_popNewServer.SendSuperCashbackEventRewardReceiveEvent += new PopupNewServerControl.SendRewardReceiveDelegate(SendSuperCashbackEventRewardReceive);



        m_popNewServer.SendLevelUpMasterEventInfoEvent += new PopupNewServerControl.SendEventInfoDelegate(SendLevelUpMasterEventInfo);
        m_popNewServer.SendBossSlayerEventInfoEvent += new PopupNewServerControl.SendEventInfoDelegate(SendBossSlayerEventInfo);
        m_popNewServer.SendChargeMasterEventInfoEvent += new PopupNewServerControl.SendEventInfoDelegate(SendChargeMasterEventInfo);
        m_popNewServer.SendConsumeMasterEventInfoEvent += new PopupNewServerControl.SendEventInfoDelegate(SendConsumeMasterEventInfo);
        m_popNewServer.SendSuperCashbackEventInfoEvent += new PopupNewServerControl.SendEventInfoDelegate(SendSuperCashbackEventInfo);

        m_nPopup = 2610;

        // Selects the first tab only after every handler is attached, so any event that SetToggle
        // raises already reaches the controller.
        m_popNewServer.SetToggle(0);

        Button buttonClose = rt.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        buttonClose.onClick.RemoveAllListeners();
        buttonClose.onClick.AddListener(CloseNewServerPopup);

        PopupClear += CloseNewServerPopup;
    }

    /// <summary>
    /// Mirrors OpenNewServerPopup: the same ten subscriptions and the PopupClear entry are removed
    /// before the panel is destroyed. The null guard makes repeated calls do nothing.
    /// </summary>
    public void CloseNewServerPopup() {
        if (m_popNewServer != null) {
            PopupClear -= CloseNewServerPopup;

            m_popNewServer.SendLevelUpMasterEventEntryRewardReceiveEvent -= new PopupNewServerControl.SendRewardReceiveDelegate(SendLevelUpMasterEventEntryRewardReceive);
            m_popNewServer.SendBossSlayerEventRewardReceiveEvent -= new PopupNewServerControl.SendRewardReceiveDelegate(SendBossSlayerEventRewardReceive);
            m_popNewServer.SendChargeMasterEventRewardReceiveEvent -= new PopupNewServerControl.SendRewardReceiveDelegate(SendChargeMasterEventRewardReceive);
            m_popNewServer.SendConsumeMasterEventRewardReceiveEvent -= new PopupNewServerControl.SendRewardReceiveDelegate(SendConsumeMasterEventRewardReceive);
            m_popNewServer.SendSuperCashbackEventRewardReceiveEvent -= new PopupNewServerControl.SendRewardReceiveDelegate(SendSuperCashbackEventRewardReceive);

            m_popNewServer.SendLevelUpMasterEventInfoEvent -= new PopupNewServerControl.SendEventInfoDelegate(SendLevelUpMasterEventInfo);
            m_popNewServer.SendBossSlayerEventInfoEvent -= new PopupNewServerControl.SendEventInfoDelegate(SendBossSlayerEventInfo);
            m_popNewServer.SendChargeMasterEventInfoEvent -= new PopupNewServerControl.SendEventInfoDelegate(SendChargeMasterEventInfo);
            m_popNewServer.SendConsumeMasterEventInfoEvent -= new PopupNewServerControl.SendEventInfoDelegate(SendConsumeMasterEventInfo);
            m_popNewServer.SendSuperCashbackEventInfoEvent -= new PopupNewServerControl.SendEventInfoDelegate(SendSuperCashbackEventInfo);

            m_popNewServer.transform.SetParent(null);
            GameObject.Destroy(m_popNewServer.gameObject);
            m_popNewServer = null;

            UnloadUnusedAssets();

            m_nPopup = 0;
        }
    }

    /// <summary>
    /// These forwarders are named methods rather than lambdas so that the delegates built in Close
    /// compare equal to those built in Open and can actually be removed.
    /// </summary>
    private void SendLevelUpMasterEventEntryRewardReceive(int entryId) {
        _controller.SendLevelUpMasterEventEntryRewardReceive(entryId);
    }
    private void SendBossSlayerEventRewardReceive(int entryId) {
        _controller.SendBossSlayerEventRewardReceive(entryId);
    }
    private void SendChargeMasterEventRewardReceive(int entryId) {
        _controller.SendChargeMasterEventRewardReceive(entryId);
    }
    private void SendConsumeMasterEventRewardReceive(int entryId) {
        _controller.SendConsumeMasterEventRewardReceive(entryId);
    }
    private void SendSuperCashbackEventRewardReceive(int entryId) {
        _controller.SendSuperCashbackEventRewardReceive(entryId);
    }

    private void SendLevelUpMasterEventInfo() {
        _controller.SendLevelUpMasterEventInfo();
    }
    private void SendBossSlayerEventInfo() {
        _controller.SendBossSlayerEventInfo();
    }
    private void SendChargeMasterEventInfo() {
        _controller.SendChargeMasterEventInfo();
    }
    private void SendConsumeMasterEventInfo() {
        _controller.SendConsumeMasterEventInfo();
    }
    private void SendSuperCashbackEventInfo() {
        _controller.SendSuperCashbackEventInfo();
    }



    /// <summary>
    /// Server reply to a level-up master reward claim. If the popup was closed before the reply
    /// arrived, the result is dropped.
    /// </summary>
    public void ReceiveLevelUpMasterEventEntryRewardReceive(bool isRewarded) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveLevelUpMasterEventEntryRewardReceive(isRewarded);

        // A reward may have placed items into the marble inventory. Any pending slot opens the
        // marble popup on top of the event popup.
        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }
    public void ReceiveBossSlayerEventRewardReceive(bool isRewarded) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveBossSlayerEventRewardReceive(isRewarded);

        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }
    public void ReceiveChargeMasterEventRewardReceive(bool isRewarded) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveChargeMasterEventRewardReceive(isRewarded);

        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }
    public void ReceiveConsumeMasterEventRewardReceive(bool isRewarded) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveConsumeMasterEventRewardReceive(isRewarded);

        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }
    /// <summary>
    /// Unlike the four reward replies before it, this one never checks the marble inventory or
    /// opens the marble popup.
    /// </summary>
    public void ReceiveSuperCashbackEventRewardReceive(bool isRewarded) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveSuperCashbackEventRewardReceive(isRewarded);
    }

    /// <summary>
    /// Info replies carry the full response body to the open popup. With no popup open they are
    /// ignored.
    /// </summary>
    public void ReceiveLevelUpMasterEventInfo(LevelUpMasterEventInfoResponseBody body) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveLevelUpMasterEventInfo(body);
    }
    public void ReceiveBossSlayerEventInfo(BossSlayerEventInfoResponseBody body) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveBossSlayerEventInfo(body);
    }
    public void ReceiveChargeMasterEventInfo(ChargeMasterEventInfoResponseBody body) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveChargeMasterEventInfo(body);
    }
    public void ReceiveConsumeMasterEventInfo(ConsumeMasterEventInfoResponseBody body) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveConsumeMasterEventInfo(body);
    }
    public void ReceiveSuperCashbackEventInfo(SuperCashbackEventInfoResponseBody body) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.ReceiveSuperCashbackEventInfo(body);
    }

    /// <summary>
    /// Passes the receive state to the gacha shop popup, but only while that popup is open.
    /// </summary>
    public void SetReceive() {
        if (m_popGachaShopCtrl == null) {
            return;
        }
        m_popGachaShopCtrl.SetReceive();
    }

    public void SetToggleMark(int toggleIndex) {
        if (m_popNewServer == null) {
            return;
        }
        m_popNewServer.SetToggleMark(toggleIndex);
    }

    public void GameStartingFocus() {
        // Points the main camera's CameraControl at the player that InGameController finds.
        Camera.main.GetComponent<CameraControl>().FocusAction(InGameController.Inst.FindPlayer().transform);
    }

    public void SendContinuationChargeRewardReceive(int entryID) {
        _controller.SendContinuationChargeRewardReceive(entryID);
    }

    /// <summary>
    /// CheckEventNotice runs before the null check, so the event notice refreshes even when the
    /// reward popup has already been closed.
    /// </summary>
    public void ReceiveContinuationChargeRewardReceive() {
        CheckEventNotice();

        if (m_popRewardCtrl == null) {
            return;
        }
        m_popRewardCtrl.ReceiveContinuationChargeRewardReceive();

        // Same marble rule as the new-server replies: after the popup updates, any slot in
        // MarbleInventorySlotList opens the marble popup.
        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }

    public void SendDailyChargeRewardReceive(int entryID) {
        _controller.SendDailyChargeRewardReceive(entryID);
    }

    public void ReceiveDailyChargeRewardReceive() {
        CheckEventNotice();

        if (m_popRewardCtrl == null) {
            return;
        }
        m_popRewardCtrl.ReceiveDailyChargeRewardReceive();

        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }

    public void SendAccumulateChargeRewardReceive(int entryID) {
        _controller.SendAccumulateChargeRewardReceive(entryID);
    }

    public void ReceiveAccumulateChargeRewardReceive() {
        CheckEventNotice();

        if (m_popRewardCtrl == null) {
            return;
        }
        m_popRewardCtrl.ReceiveAccumulateChargeRewardReceive();

        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }

    public void SendAccumulateConsumeRewardReceive(int entryID) {
        _controller.SendAccumulateConsumeRewardReceive(entryID);
    }

    public void ReceiveAccumulateConsumeRewardReceive() {
        CheckEventNotice();

        if (m_popRewardCtrl == null) {
            return;
        }
        m_popRewardCtrl.ReceiveAccumulateConsumeRewardReceive();

        if (MarbleInventorySlotList.Count > 0) {
            OpenMarblePopup();
        }
    }

    /// <summary>
    /// Refreshes combat figures only when the character popup is open and bChg is true. A false
    /// bChg, or a closed popup, leaves everything unchanged.
    /// </summary>
    public void UpdateGearSkillDegreeChangedEvent(bool bChg) {
        if (null != m_popCharcCtrl && true == bChg) {
            DisplayBattlePower();
            SetBattlePower();
            SetHP();
            // The character popup's page refreshes run after the shared battle power and HP values
            // are recomputed, so they pick up the new numbers.
            m_popCharcCtrl.Display1BattlePoint();
            m_popCharcCtrl.UpdatePageHeroGear();
        }
    }

    /// <summary>
    /// Whether an item type opens a use popup is decided by the controller. This method only
    /// forwards the question.
    /// </summary>
    public bool IsItemUsePopup(int nItemType) {
        return _controller.IsItemUsePopup(nItemType);
    }

    /// <summary>
    /// Maps an item type to a count kind. The experience potion gives 1, each of the eleven listed
    /// potion and scroll types gives 0, and any other type, such as an unknown value, gives -1.
    /// </summary>
    private int GetItemUseCountType(int nItemType) {
        if (nItemType == (int)InGameInventorySlotType.CASH_EXPERIENCE_POTION) {
            return 1;
        } else if (
            nItemType == (int)InGameInventorySlotType.CASH_GOLD_POTION || 
            nItemType == (int)InGameInventorySlotType.CASH_VIGOR_POTION ||
            nItemType == (int)InGameInventorySlotType.SCROLL_HEAL_HP ||
            nItemType == (int)InGameInventorySlotType.SCROLL_HEAL_HP_SPECIAL ||
            nItemType == (int)InGameInventorySlotType.SCROLL_HEAL_MP ||
            nItemType == (int)InGameInventorySlotType.CASH_SCROLL_HEAL_HP ||
            nItemType == (int)InGameInventorySlotType.CASH_SCROLL_HEAL_MP ||
            nItemType == (int)InGameInventorySlotType.CASH_SCROLL_HEAL_HP_SPECIAL ||
            nItemType == (int)InGameInventorySlotType.CASH_SCROLL_AUTO_TRADING ||
            nItemType == (int)InGameInventorySlotType.CASH_SCROLL_AUTO_RESTART ||
            nItemType == (int)InGameInventorySlotType.SCROLL_INSTANT_TOWN_RETURN_STONE
        ) {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Opens the help popup. Unlike the event popups it leaves m_nPopup untouched, and it registers
    /// only CloseHelpPopup with PopupClear.
    /// </summary>
    private void OpenHelpPopup() {
        if (m_popHelpCtrl != null) {
            return;
        }

        Debug.Log("OpenHelpPopup");
        GameObject objectPopup = Config.instance.LoadBundleAsset<GameObject>("gui_system", "PanelPopupHelp");
        GameObject objectInstance = GameObject.Instantiate(objectPopup) as GameObject;

        RectTransform rt = objectInstance.transform.GetComponent<RectTransform>();
        rt.name = "PanelPopupHelp";
        rt.SetParent(m_trnfCanvas);
        rt.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
        rt.offsetMax = new Vector2(0.0f, 0.0f);
        rt.offsetMin = new Vector2(0.0f, 0.0f);
        rt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        rt.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        m_popHelpCtrl = rt.GetComponent<PopupHelpControl>();
        // Both the popup's confirm event and its close button go to OnCloseHelpPopup, so either
        // way the hint cycle also ends.
        m_popHelpCtrl.HelpConfirm += new PopupHelpControl.HelpConfirmDelegate(OnCloseHelpPopup);

        Button buttonClose = rt.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        buttonClose.onClick.RemoveAllListeners();
        buttonClose.onClick.AddListener(OnCloseHelpPopup);

        PopupClear += CloseHelpPopup;
    }

    /// <summary>
    /// Beyond closing the popup, this stops the hint coroutines and sets the current entry to -1.
    /// DisplayHelpPopup needs an id above 0, so it will not reopen the popup until StartHelpMessage
    /// picks a new entry.
    /// </summary>
    private void OnCloseHelpPopup() {
        CloseHelpPopup();
        StopHelpCoroutine();
        m_nCurHelpEntryId = -1;
    }

    /// <summary>
    /// Called directly by PopupClear and StopHelpAllCoroutine, so closing this way keeps
    /// m_nCurHelpEntryId and leaves the coroutines running. The interval loop will then show the
    /// hint again because the popup field is null.
    /// </summary>
    private void CloseHelpPopup() {
        m_popHelpCtrl.HelpConfirm -= new PopupHelpControl.HelpConfirmDelegate(OnCloseHelpPopup);

        PopupClear -= CloseHelpPopup;

        m_popHelpCtrl.transform.SetParent(null);
        GameObject.Destroy(m_popHelpCtrl.transform.gameObject);
        m_popHelpCtrl = null;

        UnloadUnusedAssets();
    }

    /// <summary>
    /// A missing ShowHelp key is stored as 0, so hints count as enabled until something writes 1.
    /// </summary>
    public void DisplayHelpPopup() {
        int nShowHelp = 0;
        if (!PlayerPrefs.HasKey("ShowHelp")) {
            PlayerPrefs.SetInt("ShowHelp", nShowHelp);
        } else {
            nShowHelp = PlayerPrefs.GetInt("ShowHelp");
        }
        // Opens the full help only while hints are enabled and an entry is current. The timed hint
        // is stopped and hidden first, so the message and the popup are never shown together.
        if (nShowHelp == 0 && m_nCurHelpEntryId > 0) {
            StopHelpCoroutine();
            CloseHelpMessage();
            OpenHelpPopup();
            m_popHelpCtrl.DisplayHelp(m_nCurHelpEntryId);
        }
    }

    // nType: 1. Montser type, 2. Main quest type
    public void StartHelpMessage(int nType) {
        // Reads the ShowHelp preference exactly as DisplayHelpPopup does, creating it with 0 the
        // first time.
        int nShowHelp = 0;
        if (!PlayerPrefs.HasKey("ShowHelp")) {
            PlayerPrefs.SetInt("ShowHelp", nShowHelp);
        } else {
            nShowHelp = PlayerPrefs.GetInt("ShowHelp");
        }
        if (nShowHelp == 0) {
            HelpEntry entry = null;
            if (nType == 1) {
                // Picks the first type-1 entry whose RequiredHeroLevel equals the character's
                // total level. Finding one replaces the current entry and restarts the hint cycle
                // from the beginning.
                entry = Config.instance.HelpEntryList.Find( delegate(HelpEntry a) {
                    return a.Type == nType && a.RequiredHeroLevel == Config.instance.SelectedPlayCharacter.TotalLevel;
                });
                if (entry != null) {
                    m_nCurHelpEntryId = entry.EntryId;
                    if (m_nCurHelpEntryId > 0) {
                        StopHelpAllCoroutine();
                        m_enumIntv = StartCoroutine(StartHelpInterval());
                    }
                } else {
                    // With no entry for this level, the current hint keeps running until the level
                    // reaches its DisplayLimitHeroLevel. For example, an entry with
                    // RequiredHeroLevel 5 and DisplayLimitHeroLevel 8 starts at level 5, keeps
                    // cycling at levels 6 and 7 if no other entry matches them, and is cleared at
                    // level 8.
                    if (m_nCurHelpEntryId > 0) {
                        HelpEntry entryCur = Config.instance.HelpEntryList.Find(delegate (HelpEntry a) {
                            return a.EntryId == m_nCurHelpEntryId;
                        });
                        if (entryCur != null && entryCur.Type == 1 && entryCur.DisplayLimitHeroLevel == Config.instance.SelectedPlayCharacter.TotalLevel) {
                            m_nCurHelpEntryId = -1;
                            StopHelpAllCoroutine();
                        }
                    }
                }
            } else if (nType == 2) {
                // Same scheme for main quest hints, keyed on the current MainQuestId instead of
                // the hero level.
                entry = Config.instance.HelpEntryList.Find(delegate (HelpEntry a) {
                    return a.Type == nType && a.RequiredMainQuestId == Config.instance.SelectedPlayCharacter.MainQuest.MainQuestId;
                });
                if (entry != null) {
                    m_nCurHelpEntryId = entry.EntryId;
                    if (m_nCurHelpEntryId > 0) {
                        StopHelpAllCoroutine();
                        m_enumIntv = StartCoroutine(StartHelpInterval());
                    }
                } else {
                    if (m_nCurHelpEntryId > 0) {
                        HelpEntry entryCur = Config.instance.HelpEntryList.Find(delegate (HelpEntry a) {
                            return a.EntryId == m_nCurHelpEntryId;
                        });
                        // Clears the hint when the current quest id equals the entry's
                        // DisplayLimitMainQuestId. Only an exact match clears it, so a quest id
                        // that skips past the limit leaves the hint running.
                        if (entryCur != null && entryCur.Type == 2 && entryCur.DisplayLimitMainQuestId == Config.instance.SelectedPlayCharacter.MainQuest.MainQuestId) {
                            m_nCurHelpEntryId = -1;
                            StopHelpAllCoroutine();
                        }
                    }
                }
            }
        } else {
            // With hints turned off, any running cycle, shown message and open help popup are
            // removed.
            StopHelpAllCoroutine();
        }
    }

    /// <summary>
    /// Full shutdown of help: both coroutines are stopped, the message is hidden, and the popup is
    /// closed if it is open.
    /// </summary>
    private void StopHelpAllCoroutine() {
        StopHelpCoroutine();
        CloseHelpMessage();

        if (m_popHelpCtrl != null) {
            CloseHelpPopup();
        }
    }

    /// <summary>
    /// Each handle is set to null after stopping, so later calls skip it and the null checks
    /// elsewhere stay accurate.
    /// </summary>
    private void StopHelpCoroutine() {
        if (null != m_enumIntv) {
            StopCoroutine(m_enumIntv);
            m_enumIntv = null;
        }
        if (null != m_enumDur) {
            StopCoroutine(m_enumDur);
            m_enumDur = null;
        }
    }

    /// <summary>
    /// Every HelpDisplayInterval seconds it starts a new display coroutine, unless the help popup
    /// is open. m_enumDur is overwritten with the newest handle each time.
    /// </summary>
    private IEnumerator StartHelpInterval() {
        while (true) {
            if (m_popHelpCtrl == null) {
                m_enumDur = StartCoroutine(StartHelpDuration());
            }

            yield return new WaitForSeconds(Config.instance.GameConfig.HelpDisplayInterval);

            // The preference is checked only after each wait, so switching hints off takes effect
            // by the end of the current interval at the latest.
            int nShowHelp = PlayerPrefs.GetInt("ShowHelp");
            if (nShowHelp == 1) {
                StopHelpAllCoroutine();
                break;
            }
        }
    }

    /// <summary>
    /// Shows the hint for HelpDisplayDuration seconds and then hides it. StopHelpCoroutine can cut
    /// it short, and StopHelpAllCoroutine also hides the message.
    /// </summary>
    private IEnumerator StartHelpDuration() {
        DisplayHelpMessage();

        yield return new WaitForSeconds(Config.instance.GameConfig.HelpDisplayDuration);

        CloseHelpMessage();
    }
}

using ClientCommon.PacketData;
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using WebCommon;
#if Tapjoy
#endif

public partial class GameUI : MonoBehaviour
{
    public void OnValueChangedUserLoadingToggle()
    {
        var goToggle = m_trnfPanelMinimap.Find("Image/LoadingUserToggle").GetComponent<Toggle>();
        PlayerPrefs.SetInt("NotLoadingUserId", goToggle.isOn ? 0 : 1);

        if (InGameController.Inst != null && !IsSceneChanging)
            InGameController.Inst.UpdateNotLoadingUsers(!goToggle.isOn);
    }

    public void ShowAutoPlayerButton(bool bVisible)
    {
        m_trnfPanelRight.Find("ToggleAuto").gameObject.SetActive(bVisible);
        if (!bVisible)
        {
            var goToggle = m_trnfPanelRight.Find("ToggleAuto").GetComponent<Toggle>();
            goToggle.isOn = false;
        }
    }

    public void ShowAutoPlayerArrow(bool bVisible)
    {
        m_trnfPanelRight.Find("ToggleAuto/TutorialArrow").gameObject.SetActive(bVisible);
    }

    public void OnValueChangedAutoPlay()
    {
        Toggle goToggle = m_trnfPanelRight.Find("ToggleAuto").GetComponent<Toggle>();
        if (goToggle.isOn)
        {
            SetVisibleMainQuestBorder(false);
            SetVisibleSubQuestBorder(false);
            goToggle.transform.FindChild("Background/Image").gameObject.SetActive(true);
        }
        else
        {
            goToggle.transform.FindChild("Background/Image").gameObject.SetActive(false);
        }
        
    }

    public void SetAutoToggle(bool flag)
    {
        var autoToggle = m_trnfPanelRight.Find("ToggleAuto").GetComponent<Toggle>();
        autoToggle.isOn = flag;        
    }

    public void OpenInventoryPopup()
    {
        Debug.Log("OpenInventoryPopup");
        OpenCharacterPopup(1);
    }

    private void OnEventClickHandler()
    {
        Application.OpenURL(Config.instance.SystemSettingList["cbtEvent"] + "?accountId=" + Config.instance.AccountId);
    }

    // 인벤토리가 풀로 가득 찼는지 여부를 메인 UI에 표시한다.
    public void ShowInventoryFullWarning()
    {
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount > Config.instance.SelectedPlayCharacter.InventoryList.Count)
            m_trnfPanelWarning.Find("Warnings/ButtonWarning3").gameObject.SetActive(false);
        else
            m_trnfPanelWarning.Find("Warnings/ButtonWarning3").gameObject.SetActive(true);
    }

    // 전통 경험치가 다 찼는지 여부를 메인 UI에 표시한다.
    public void ShowTraditionWarning()
    {
        if (Config.instance.SelectedPlayCharacter.Tradition < Config.instance.TraditionList[Config.instance.TraditionList.Count - 1].TraditionId)
        {
            if (Config.instance.SelectedPlayCharacter.TotalLevel / 100 > Config.instance.SelectedPlayCharacter.Tradition)
                m_trnfPanelWarning.Find("Warnings/ButtonWarning1").gameObject.SetActive(true);
            else
                m_trnfPanelWarning.Find("Warnings/ButtonWarning1").gameObject.SetActive(false);
        }
        else
            m_trnfPanelWarning.Find("Warnings/ButtonWarning1").gameObject.SetActive(false);
    }

    // 체력이 부족한지 여부를 메인 UI에 표시한다.
    public void ShowHpWarning()
    {
        var fHpRate = Config.instance.SelectedPlayCharacter.Hp * 1.0f / Config.instance.SelectedPlayCharacter.TotalMaxHp;
        if (fHpRate >= Config.instance.SelectedPlayCharacter.HpPotionAutoRate / 100.0f)
        {
            m_trnfPanelWarning.Find("Warnings/ButtonWarning2").gameObject.SetActive(false);
        }
        else
        {
            InventorySlot oInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(o => o.SlotItemType != 1 && o.Count > 0 && ((HeroItem)o.SlotItem).Item.ItemType == 1);
            if (oInventorySlot == null)
            {
                m_trnfPanelWarning.Find("Warnings/ButtonWarning2").gameObject.SetActive(true);
            }
            else
            {
                m_trnfPanelWarning.Find("Warnings/ButtonWarning2").gameObject.SetActive(false);
            }
        }
    }

    // 경고 버튼을 눌러 경고으 대한 해결을 위해 팝업을 띄운다.
    public void OpenWarningPopup()
    {
        Debug.Log(EventSystem.current.currentSelectedGameObject.name);
        var nIndex = int.Parse(EventSystem.current.currentSelectedGameObject.name.Substring(EventSystem.current.currentSelectedGameObject.name.Length - 1));
        switch (nIndex)
        {
            case 1:
                OpenCharacterPopup(4);
                break;
            case 2:
                var oLevel = Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel);
                if (oLevel != null)
                {
                    if (oLevel.RemotePotionShopEnabled)
                        OpenVarietyMarketPopup(2);
                    else
                    {
                        if (InGameController.Inst.Location == PlayerLocation.Town)
                            OpenVarietyMarketPopup(2);
                        else
                            openVIPPopupAlert();
                    }
                }
                else
                {
                    if(InGameController.Inst.Location == PlayerLocation.Town)
                        OpenVarietyMarketPopup(2);
                    else
                        openVIPPopupAlert();
                }
                break;
            case 3:
                OpenInventoryPopup();
                break;
            case 5:
                OpenRewardsPopup(6);
                break;
        }
    }

    public void ShowVarietyMarket(bool bShow)
    {
        if (bShow)
            return;

        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
            m_bGoToVarietyMarket = false;
    }

    public void openVIPPopupAlert()
    {
        var oAlertPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "PopupAlert"));
        var m_trnfAlertPopup = oAlertPopup.transform;
        m_trnfAlertPopup.name = "PopupAlert";
        m_trnfAlertPopup.SetParent(GameObject.Find("Canvas2").transform);
        m_trnfAlertPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfAlertPopup.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfAlertPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfAlertPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        m_trnfAlertPopup.Find("PopupBackground/ImageBoard/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_067"];
        m_trnfAlertPopup.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A03_NAME_005"];

        m_trnfAlertPopup.Find("PopupBackground/ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_018"];
        m_trnfAlertPopup.Find("PopupBackground/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_019"];

        Button oButton = m_trnfAlertPopup.Find("PopupBackground/ButtonApply").GetComponent<Button>();
        oButton.onClick.RemoveAllListeners();
        oButton.onClick.AddListener(() =>
        {
            if (InGameController.Inst.FindPlayer().GetComponent<PlayerControl>().Dead)
            {
                DisplayToastMessage(Config.instance.Dic["A02_TXT_167"]);
                return;
            }

            if (InGameController.Inst.Location == PlayerLocation.Region)
                TeleportTownDelay();
            else if (InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.None && InGameController.Inst.Location != PlayerLocation.PartyDungeon)
            {
                m_DungeonUI.DungeonExit();
            }
            m_bGoToVarietyMarket = true;

            Destroy(m_trnfAlertPopup.gameObject);
            if (m_popVipCtrl != null)
                CloseVipPopup();
        });
        oButton = m_trnfAlertPopup.Find("PopupBackground/ButtonCancel").GetComponent<Button>();
        oButton.onClick.RemoveAllListeners();
        oButton.onClick.AddListener(() =>
        {
            Destroy(m_trnfAlertPopup.gameObject);
        });

        oButton = m_trnfAlertPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        oButton.onClick.RemoveAllListeners();
        oButton.onClick.AddListener(() =>
        {
            Destroy(m_trnfAlertPopup.gameObject);
        });
    }

    #region Popup Chat
    public void OpenChatPopup()
    {
        if (m_popChatCtrl != null)
            return;

        Debug.Log("OpenChatPopup");

        var goPanelPopupChat = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_chat", "PanelPopupChat"));

        var rtrnfPanelPopupChat = goPanelPopupChat.transform.GetComponent<RectTransform>();
        rtrnfPanelPopupChat.name = "PanelPopupChat";
        rtrnfPanelPopupChat.SetParent(m_trnfCanvas);
        rtrnfPanelPopupChat.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfPanelPopupChat.offsetMax = new Vector2(0, 0);
        rtrnfPanelPopupChat.offsetMin = new Vector2(0, 0);
        rtrnfPanelPopupChat.localScale = new Vector3(1, 1, 1);
        rtrnfPanelPopupChat.localEulerAngles = new Vector3(0, 0, 0);

        m_popChatCtrl = rtrnfPanelPopupChat.GetComponent<PopupChatControl>();
        InitializePopChat();

        Button oButton = rtrnfPanelPopupChat.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        oButton.onClick.RemoveAllListeners();
        oButton.onClick.AddListener(PlayButtonSound);
        oButton.onClick.AddListener(OnCloseChatPopup);
        PopupClear += CloseChatPopup;

        m_popChatCtrl.SendChatMessage += SendSendingChatMessage;
        m_popChatCtrl.SendWhisperMessage += SendSendingWhisperMessage;
        m_popChatCtrl.SendAccountHeroGearInfoEvent += SendAccountHeroGearInfo;
        m_popChatCtrl.SendFriendListEvent += SendFriendList;
        m_popChatCtrl.JoinPartyEvent += JoinParty;
        m_popChatCtrl.ToastingEvent += DisplayToastMessage;
        m_popChatCtrl.PlaySound += PlaySound;
        m_popChatCtrl.InquiryCharacter += InquiryCharacter;
        m_popChatCtrl.AlertEvent += Alert;

        m_nPopup = 2500;
    }

    public void OnCloseChatPopup()
    {
        m_nPopup = 0;
        CloseChatPopup();
    }

    public void CloseChatPopup()
    {
        PopupClear -= CloseChatPopup;

        Transform m_trnfPanelPopupBackground = m_trnfCanvas.Find("PanelPopupChat/PopupBackground");
        m_trnfPanelPopupBackground.Find("DropDown").gameObject.SetActive(false);

        m_popChatCtrl.SendChatMessage -= SendSendingChatMessage;
        m_popChatCtrl.SendWhisperMessage -= SendSendingWhisperMessage;
        m_popChatCtrl.SendAccountHeroGearInfoEvent -= SendAccountHeroGearInfo;
        m_popChatCtrl.SendFriendListEvent -= SendFriendList;
        m_popChatCtrl.JoinPartyEvent -= JoinParty;
        m_popChatCtrl.ToastingEvent -= DisplayToastMessage;
        m_popChatCtrl.PlaySound -= PlaySound;
        m_popChatCtrl.InquiryCharacter -= InquiryCharacter;
        m_popChatCtrl.AlertEvent -= Alert;

        m_popChatCtrl.transform.SetParent(null);
        Destroy(m_popChatCtrl.gameObject);
        m_popChatCtrl = null;
        UnloadUnusedAssets(false);
    }

    public void JoinParty(int nDungeonIndex, int nDungeonType, long nInstanceId)
    {
        if (PopupClear != null)
            PopupClear();

        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Town && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region)
        {
            DisplayToastMessage(Config.instance.Dic["A04_TXT_025"]);
            return;
        }

        OpenDungeonPopup(nDungeonIndex);
        m_popDungeonCtrl.SelectPartDungeon(nDungeonType);
        m_bForcedJoin = false;
        if (m_coForcedJoinParty != null)
            StopCoroutine(m_coForcedJoinParty);
        m_coForcedJoinParty = StartCoroutine(ForcedJoinParty(nDungeonType, nInstanceId));
    }

    private Coroutine m_coForcedJoinParty;

    public void SetForcedJoinPartyDungeon(bool bSet)
    {
        m_bForcedJoin = bSet;
    }

    IEnumerator ForcedJoinParty(int nDungeonType, long nInstanceId)
    {
        yield return new WaitUntil(() => m_bForcedJoin);
        m_bForcedJoin = false;

        Debug.Log("ReachReachReachReachReach" + nInstanceId);

        Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = nInstanceId;

        switch (nDungeonType)
        {
            case 1:
                SendCursedDockEnter(nInstanceId);
                break;

            case 2:
                SendFallenCityEnter(nInstanceId);
                break;

            case 3:
                SendSecretChamberEnter(nInstanceId);
                break;
        }
    }

    public void SendSendingChatMessage(byte chatType, string sMessage, PDChatItem[] chatItemList)
    {
        _controller.SendChat(chatType, sMessage, chatItemList);
    }

    public void SendSendingWhisperMessage(int nTargetAccountHeroId, string sTargetNickname, string sMessage, PDChatItem[] chatItemList)
    {
        _controller.SendWhisperChat(nTargetAccountHeroId, sTargetNickname, sMessage, chatItemList);
    }

    public void SendAccountHeroGearInfo(int nAccountHeroId, string sAccountHeroGearId)
    {
        _controller.SendAccountHeroGearInfo(nAccountHeroId, sAccountHeroGearId);
    }

    public void EventChat(Chat chat)
    {
        Transform m_trnfPanelChat1 = m_trnfPanelChat.Find("Image");

        m_chatCtrl.UpdateChattingMessage(chat);
        if (m_popChatCtrl != null)
            m_popChatCtrl.UpdateChattingMessage(chat);
    }

    private void InitializePopChat()
    {
        _controller.InitializePopChat();
    }

    public void UpdateChattingMessage(Chat chat)
    {
        if (m_popChatCtrl != null)
            m_popChatCtrl.UpdateChattingMessage(chat);
    }

    public void UpdateAccountHeroGearInfo(HeroGear heroGear)
    {
        if (m_popChatCtrl != null)
        {
            if (heroGear.Identified)
                m_popChatCtrl.UpdateRequestGearInfo(heroGear);
            else
                m_popChatCtrl.OpenUndefinedPopup(heroGear);
        }
        else
        {
            if (heroGear.Identified)
                m_chatCtrl.UpdateRequestGearInfo(heroGear);
            else
                m_chatCtrl.OpenUndefinedPopup(heroGear);
        }
    }

    private void AddEventChatControl()
    {
        m_chatCtrl.SendAccountHeroGearInfoEvent += SendAccountHeroGearInfo;
        m_chatCtrl.JoinPartyEvent += JoinParty;
        m_chatCtrl.ToastingEvent += DisplayToastMessage;
        m_chatCtrl.PlaySound += PlaySound;
        m_chatCtrl.InquiryCharacter += InquiryCharacter;
    }

    private void RemoveEventChatControl()
    {
        m_chatCtrl.SendAccountHeroGearInfoEvent -= SendAccountHeroGearInfo;
        m_chatCtrl.JoinPartyEvent -= JoinParty;
        m_chatCtrl.ToastingEvent -= DisplayToastMessage;
        m_chatCtrl.PlaySound -= PlaySound;
        m_chatCtrl.InquiryCharacter -= InquiryCharacter;
    }

    public void GoWhisper(string sName)
    {
        // 나를 선택할경우
        if (sName == Config.instance.SelectedPlayCharacter.Name)
        {
            DisplayToastMessage(Config.instance.Dic["A04_TXT_023"]);
            return;
        }

        if (m_popDetailCtrl != null)
            CloseDetailPopup();
        if (m_popFriendCtrl != null)
            OnCloseFriendsPopup();
        if (m_popPartyCtrl != null)
            ClosePartyPopup();
        if (m_popGuildCtrl != null)
            OnCloseGuildPopup();
        OpenChatPopup();

        m_popChatCtrl.GoDirectWhisper(sName);
    }
    #endregion Popup Chat

    #region Popup Warehouse
    public void OpenWarehousePopup()
    {
        if (m_popWarehouseCtrl != null)
            return;

        Debug.Log("OpenWarehousePopup");

        ToggleMainCamera(false);

        var goPanelPopupWarehouse = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_warehouse", "PanelPopupWarehouse"));

        var rtrnfPanelPopupWarehouse = goPanelPopupWarehouse.transform.GetComponent<RectTransform>();
        rtrnfPanelPopupWarehouse.name = "PanelPopupWarehouse";
        rtrnfPanelPopupWarehouse.SetParent(m_trnfCanvas);
        rtrnfPanelPopupWarehouse.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfPanelPopupWarehouse.offsetMax = new Vector2(0, 0);
        rtrnfPanelPopupWarehouse.offsetMin = new Vector2(0, 0);
        rtrnfPanelPopupWarehouse.localScale = new Vector3(1, 1, 1);
        rtrnfPanelPopupWarehouse.localEulerAngles = new Vector3(0, 0, 0);

        var imgBackground = rtrnfPanelPopupWarehouse.GetComponent<Image>();
        imgBackground.sprite = null;
        imgBackground.color = new Color(0, 0, 0, 1);

        m_popWarehouseCtrl = rtrnfPanelPopupWarehouse.GetComponent<PopupWarehouseControl>();

        Button oButton = rtrnfPanelPopupWarehouse.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        oButton.onClick.RemoveAllListeners();
        oButton.onClick.AddListener(PlayButtonSound);
        oButton.onClick.AddListener(CloseWarehousePopup);
        PopupClear += CloseWarehousePopup;

        m_popWarehouseCtrl.ExtendSlots += OnExtendWarehouseSlots;
        m_popWarehouseCtrl.ExtendInvenSlots += OnExtendSlots;
        m_popWarehouseCtrl.ArrangeInventory += OnArrangeInventory;
        m_popWarehouseCtrl.PlaySound += PlaySound;
    }

    public void CloseWarehousePopup()
    {
        PopupClear -= CloseWarehousePopup;

        m_popWarehouseCtrl.ExtendSlots -= OnExtendWarehouseSlots;
        m_popWarehouseCtrl.ExtendInvenSlots -= OnExtendSlots;
        m_popWarehouseCtrl.ArrangeInventory -= OnArrangeInventory;
        m_popWarehouseCtrl.PlaySound -= PlaySound;

        m_popWarehouseCtrl.transform.SetParent(null);
        Destroy(m_popWarehouseCtrl.gameObject);
        m_popWarehouseCtrl = null;
        ToggleMainCamera(true);
        UnloadUnusedAssets(false);
    }

    public void SendWarehouseDepositItem(int nItemCnt, int nSlotNo)
    {
        _controller.SendWarehouseDepositItem(nItemCnt, nSlotNo);
    }

    public void UpdateWarehouseDepositItem(bool isShortage)
    {
        if (isShortage)
        {
            m_popWarehouseCtrl.DisplayToast(Config.instance.Dic["A06_TXT_014"]);
            m_popWarehouseCtrl.UpdateErrorSlot();
        }
    }

    public void SendWarehouseWithdrawItem(int nItemCnt, int nSlotNo)
    {
        _controller.SendWarehouseWithdrawItem(nItemCnt, nSlotNo);
    }

    public void UpdateWarehouseWithdrawItem(bool isShortage)
    {
        if (isShortage)
        {
            m_popWarehouseCtrl.DisplayToast(Config.instance.Dic["A06_TXT_015"]);
            m_popWarehouseCtrl.UpdateErrorSlot();
        }
    }

    public void UpdateWarehouseInvenSlot(int nSlotNo)
    {
        m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
    }

    public void UpdateWarehouseSlot(int nSlotNo)
    {
        m_popWarehouseCtrl.UpdateWarehouseSlot(nSlotNo);
    }

    public void SendWarehouseDepositGold(long nCost, bool isOwn)
    {
        _controller.SendWarehouseDepositGold(nCost, isOwn);
    }

    public void UpdateWarehouseDepositGold()
    {
        m_popWarehouseCtrl.UpdateUserGold();
    }

    public void SendWarehouseWithdrawGold(long nCost, bool isOwn)
    {
        _controller.SendWarehouseWithdrawGold(nCost, isOwn);
    }

    public void UpdateWarehouseWithdrawGold()
    {
        m_popWarehouseCtrl.UpdateUserGold();
    }

    public void SendArrangeWarehouse()
    {
        _controller.SendArrangeWarehouse();
    }

    public void UpdateArrangeWarehouse()
    {
        m_popWarehouseCtrl.UpdateWarehouseSlotAll();
    }
    #endregion Popup Warehouse

    public void SetPopupPage(int nPg)
    {
        m_nPopup = nPg;
    }
}

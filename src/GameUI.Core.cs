using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


using LitJson;
using JsonFx.Serialization;
using System;
using System.Collections.Generic;

public partial class GameUI : MonoBehaviour
{
    #region Party
    public void OpenPartyPopup()
    {
        // Only one party window may exist at a time. A second call while it is open returns at
        // once, so the handlers are never subscribed twice.
        if (m_popPartyCtrl != null)
        {
            return;
        }
        Debug.Log("OpenPartyPopup");
        GameObject gobjPanelPopupParty = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_party", "PanelPopupParty"));
        RectTransform rttrfPadelPopupParty = gobjPanelPopupParty.transform.GetComponent<RectTransform>();
        rttrfPadelPopupParty.name = "PanelPopupParty";
        rttrfPadelPopupParty.SetParent(m_trnfCanvas);
        rttrfPadelPopupParty.anchoredPosition3D = new Vector3(0, 0, 0);
        rttrfPadelPopupParty.offsetMax = new Vector2(0, 0);
        rttrfPadelPopupParty.offsetMin = new Vector2(0, 0);
        rttrfPadelPopupParty.localScale = new Vector3(1, 1, 1);
        rttrfPadelPopupParty.localEulerAngles = new Vector3(0, 0, 0);
        m_popPartyCtrl = rttrfPadelPopupParty.GetComponent<PopupPartyControl>();
        m_popPartyCtrl.SendPartyCreateEvent += new PopupPartyControl.SendPartyCreateDelegate(this.SendPartyCreate);
        m_popPartyCtrl.SendPartyExitEvent += new PopupPartyControl.SendPartyExitDelegate(this.SendPartyExit);
        m_popPartyCtrl.SendMyPartyEvent += new PopupPartyControl.SendMyPartyDelegate(this.SendMyParty);
        m_popPartyCtrl.SendPartyApplyEvent += new PopupPartyControl.SendPartyApplyDelegate(this.SendPartyApply);
        m_popPartyCtrl.SendPartyAcceptEvent += new PopupPartyControl.SendPartyAcceptDelegate(this.SendPartyAccept);
        m_popPartyCtrl.SendPartyRejectEvent += new PopupPartyControl.SendPartyRejectDelegate(this.SendPartyReject);
        m_popPartyCtrl.SendPartyBanishEvent += new PopupPartyControl.SendPartyBanishDelegate(this.SendPartyBanish);
        m_popPartyCtrl.SendPartyChangeMasterEvent += new PopupPartyControl.SendPartyChangeMasterDelegate(this.SendPartyChangeMaster);
        m_popPartyCtrl.SendPartySettingChangeEvent += new PopupPartyControl.SendPartySettingChangeDelegate(this.SendPartySettingsChange);
        m_popPartyCtrl.SendPartyInviteEvent += new PopupPartyControl.SendPartyInviteDelegate(this.SendPartyInvite);
        m_popPartyCtrl.SendPartyInvitationAcceptEvent += new PopupPartyControl.SendPartyInvitationAcceptDelegate(this.SendPartyInvitationAccept);
        m_popPartyCtrl.SendPartyApplicationListEvent += new PopupPartyControl.SendPartyApplicationListDelegate(this.SendPartyApplicationList);
        m_popPartyCtrl.SendPartySurroundingPartyListEvent += new PopupPartyControl.SendPartySurroundingPartyListDelegate(this.SendPartySurroundingPartyList);
        m_popPartyCtrl.SendPartySurroundingUserListEvent += new PopupPartyControl.SendPartySurroundingUserListDelegate(this.SendPartySurroundingUserList);
        m_popPartyCtrl.GamePreferencesSettingEvent += new PopupPartyControl.GamePreferencesSettingDelegate(this.OnGamePreferencesSetting);
        m_popPartyCtrl.SetPartyInvitationNotice += new PopupPartyControl.SetPartyInvitationNoticeDelegate(this.SetPartyInvitationNotice);
        m_popPartyCtrl.ToastingEvent += DisplayToastMessage;
        m_popPartyCtrl.SendFriendAddEvent += new PopupPartyControl.SendFriendAddDelegate(this.SendFriendAdd);
        m_popPartyCtrl.GoWhisperEvent += new PopupPartyControl.GoWhisperDelegate(this.GoWhisper);
        m_popPartyCtrl.InquiryHeroEvent += new PopupPartyControl.InquiryHeroDelegate(this.InquiryCharacter);
        m_popPartyCtrl.PlaySound += new PopupPartyControl.PlaySoundDelegate(PlaySound);
        Button btnClose = rttrfPadelPopupParty.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(this.ClosePartyPopup);
        PopupClear += this.ClosePartyPopup;

        // Runs after every handler is attached, so any request EntryAction raises already reaches
        // the controller.
        m_popPartyCtrl.EntryAction();
        // Opening the window counts as seeing the party news, so the notice on the party button is
        // turned off.
        NoticePartyTransition(false);
    }

    public void ClosePartyPopup()
    {
        // Removed first so a later PopupClear no longer calls this method once the window is gone.
        PopupClear -= this.ClosePartyPopup;
        // A new delegate built from the same target and method compares equal to the one added in
        // OpenPartyPopup, so each of these lines removes the matching subscription. Every event
        // added there needs a matching removal here.
        m_popPartyCtrl.SendPartyCreateEvent -= new PopupPartyControl.SendPartyCreateDelegate(this.SendPartyCreate);
        m_popPartyCtrl.SendPartyExitEvent -= new PopupPartyControl.SendPartyExitDelegate(this.SendPartyExit);
        m_popPartyCtrl.SendMyPartyEvent -= new PopupPartyControl.SendMyPartyDelegate(this.SendMyParty);
        m_popPartyCtrl.SendPartyApplyEvent -= new PopupPartyControl.SendPartyApplyDelegate(this.SendPartyApply);
        m_popPartyCtrl.SendPartyAcceptEvent -= new PopupPartyControl.SendPartyAcceptDelegate(this.SendPartyAccept);
        m_popPartyCtrl.SendPartyRejectEvent -= new PopupPartyControl.SendPartyRejectDelegate(this.SendPartyReject);
        m_popPartyCtrl.SendPartyBanishEvent -= new PopupPartyControl.SendPartyBanishDelegate(this.SendPartyBanish);
        m_popPartyCtrl.SendPartyChangeMasterEvent -= new PopupPartyControl.SendPartyChangeMasterDelegate(this.SendPartyChangeMaster);
        m_popPartyCtrl.SendPartySettingChangeEvent -= new PopupPartyControl.SendPartySettingChangeDelegate(this.SendPartySettingsChange);
        m_popPartyCtrl.SendPartyInviteEvent -= new PopupPartyControl.SendPartyInviteDelegate(this.SendPartyInvite);
        m_popPartyCtrl.SendPartyInvitationAcceptEvent -= new PopupPartyControl.SendPartyInvitationAcceptDelegate(this.SendPartyInvitationAccept);
        m_popPartyCtrl.SendPartyApplicationListEvent -= new PopupPartyControl.SendPartyApplicationListDelegate(this.SendPartyApplicationList);
        m_popPartyCtrl.SendPartySurroundingPartyListEvent -= new PopupPartyControl.SendPartySurroundingPartyListDelegate(this.SendPartySurroundingPartyList);
        m_popPartyCtrl.SendPartySurroundingUserListEvent -= new PopupPartyControl.SendPartySurroundingUserListDelegate(this.SendPartySurroundingUserList);
        m_popPartyCtrl.GamePreferencesSettingEvent -= new PopupPartyControl.GamePreferencesSettingDelegate(this.OnGamePreferencesSetting);
        m_popPartyCtrl.SetPartyInvitationNotice -= new PopupPartyControl.SetPartyInvitationNoticeDelegate(this.SetPartyInvitationNotice);
        m_popPartyCtrl.ToastingEvent -= DisplayToastMessage;
        m_popPartyCtrl.SendFriendAddEvent -= new PopupPartyControl.SendFriendAddDelegate(this.SendFriendAdd);
        m_popPartyCtrl.GoWhisperEvent -= new PopupPartyControl.GoWhisperDelegate(this.GoWhisper);
        m_popPartyCtrl.InquiryHeroEvent -= new PopupPartyControl.InquiryHeroDelegate(this.InquiryCharacter);
        m_popPartyCtrl.PlaySound -= new PopupPartyControl.PlaySoundDelegate(PlaySound);
        // Detached from the canvas before Destroy, because Destroy only takes effect at the end of
        // the frame and the window would stay in the hierarchy until then.
        m_popPartyCtrl.transform.SetParent(null);
        Destroy(m_popPartyCtrl.gameObject);
        // Cleared so OpenPartyPopup's guard lets the next open through, and so the Event handlers
        // below treat the window as closed.
        m_popPartyCtrl = null;
        UnloadUnusedAssets(false);
    }

    public void SendPartyCreate()
    {
        _controller.SendPartyCreate();
    }
    public void UpdatePartyCreate()
    {
        // Unlike the Event handlers, this does not check for null. It expects the party window to
        // be open when the reply arrives.
        m_popPartyCtrl.UpdatePartyCreate();
        SetPartyMemberCount();
    }

    public void SendPartyExit()
    {
        _controller.SendPartyExit();
    }
    public void UpdatePartyExit()
    {
        m_popPartyCtrl.UpdatePartyExit();
        SetPartyMemberCount();
    }

    public void SendMyParty()
    {
        _controller.SendMyParty();
    }
    public void UpdateMyParty()
    {
        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.UpdateMyParty();
        }
        // The member count on the main screen is refreshed even when the party window is closed.
        SetPartyMemberCount();
    }

    public void SendPartySettingsChange(bool bAutoAccept, int nDistributeType)
    {
        _controller.SendPartySettingsChange(bAutoAccept, nDistributeType);
    }
    public void UpdatePartySettingsChange()
    {
        m_popPartyCtrl.UpdatePartySettingChange();
    }

    public void SendPartyBanish(int nMemberId)
    {
        _controller.SendPartyBanish(nMemberId);
    }
    public void UpdatePartyBanish()
    {
        m_popPartyCtrl.UpdatePartyBanish();
    }

    public void SendPartyChangeMaster(int nMemberId)
    {
        _controller.SendPartyChangeMaster(nMemberId);
    }
    public void UpdatePartyChangeMaster()
    {
        m_popPartyCtrl.UpdatePartyChangeMaster();
    }

    public void SendPartyApply(long lInstanceId)
    {
        _controller.SendPartyApply(lInstanceId);
    }
    public void UpdatePartyApply(bool bAccepted)
    {
        m_popPartyCtrl.UpdatePartyApply(bAccepted);
        SetPartyMemberCount();
    }

    public void SendPartyAccept(long lAppId)
    {
        _controller.SendPartyAccept(lAppId);
    }
    public void UpdatePartyAccept()
    {
        m_popPartyCtrl.UpdatePartyAccept();
    }

    public void SendPartyReject(long lAppId)
    {
        _controller.SendPartyReject(lAppId);
    }
    public void UpdatePartyReject()
    {
        m_popPartyCtrl.UpdatePartyReject();
    }

    public void SendPartyApplicationList()
    {
        _controller.SendPartyApplicationList();
    }
    public void UpdatePartyApplicationList(ClientCommon.PacketData.PDPartyApplication[] partyApplications)
    {
        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.UpdatePartyApplicationList(partyApplications);
        }
    }

    public void SendPartyInvite(int nAccountHeroId)
    {
        _controller.SendPartyInvite(nAccountHeroId);
    }
    public void UpdatePartyInvite()
    {
        // The invite reply goes to the detail window (m_popDetailCtrl), not the party window,
        // since invitations can be sent from there.
        if (m_popDetailCtrl != null)
        {
            m_popDetailCtrl.UpdatePartyInvite();
        }
        SetPartyMemberCount();
    }

    public void SendPartyInvitationAccept(long lPartyInstanceId)
    {
        // The stored invitation is cleared before the reply is sent, so an accept or reject is
        // used only once even if the server answer is slow.
        Config.instance.SelectedPlayCharacter.PartyInvitationMasterId = 0;
        Config.instance.SelectedPlayCharacter.PartyInvitationMasterName = string.Empty;
        Config.instance.SelectedPlayCharacter.PartyInvitationInstanceId = 0;
        _controller.SendPartyInvitationAccept(lPartyInstanceId);
    }
    public void SendPartyInvitationReject(long lPartyInstanceId)
    {
        Config.instance.SelectedPlayCharacter.PartyInvitationMasterId = 0;
        Config.instance.SelectedPlayCharacter.PartyInvitationMasterName = string.Empty;
        Config.instance.SelectedPlayCharacter.PartyInvitationInstanceId = 0;
        _controller.SendPartyInvitationReject(lPartyInstanceId);
    }
    public void UpdatePartyInvitationAccept()
    {
        // If the party window is open, it shows the change itself. Otherwise the notice on the
        // party button is raised instead.
        bool bNoticeParty = true;

        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.UpdatePartyInvitationAccept();
            bNoticeParty = false;
        }
        SetPartyMemberCount();
        NoticePartyTransition(bNoticeParty);
        DisplayToastMessage(Config.instance.Dic["A17_TXT_075"], 0, ToastPosition.Center);
    }
    public void UpdatePartyInvitationReject()
    {
        ModalPanel.Instance().ClosePanel();
        DisplayToastMessage(Config.instance.Dic["A17_TXT_078"], 0, ToastPosition.Center);
    }

    public void SendPartySurroundingPartyList()
    {
        _controller.SendPartySurroundingPartyList();
    }
    public void UpdatePartySurroundingPartyList(ClientCommon.PacketData.PDPartyInstance[] partyInstances)
    {
        if(m_popPartyCtrl == null)
        {
            return;
        }
        m_popPartyCtrl.UpdatePartySurroundingPartyList(partyInstances);
    }

    public void SendPartySurroundingUserList()
    {
        _controller.SendPartySurroundingUserList();
    }
    public void UpdatePartySurroundingUserList(ClientCommon.PacketData.PDAccountHeroSimple[] users)
    {
        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.UpdatePartySurroundingUserList(users);
        }
    }

    public void EventPartyMemberEnter()
    {
        bool bNoticeParty = true;

        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.EventPartyMemberEnter();
            bNoticeParty = false;
        }
        SetPartyMemberCount();
        NoticePartyTransition(bNoticeParty);
    }
    public void EventPartyMemberExit()
    {
        bool bNoticeParty = true;

        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.EventPartyMemberExit();
            bNoticeParty = false;
        }
        SetPartyMemberCount();
        NoticePartyTransition(bNoticeParty);
    }

    public void EventPartyMasterChanged()
    {
        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.EventPartyMasterChanged();
        }
    }

    public void EventPartyApplicationAccepted()
    {
        bool bNoticeParty = true;

        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.EventPartyApplicationAccepted();
            bNoticeParty = false;
        }
        SetPartyMemberCount();
        NoticePartyTransition(bNoticeParty);
    }
    public void EventPartyApplicationReceived()
    {
        bool bNoticeParty = true;

        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.EventPartyApplicationReceived();
            bNoticeParty = false;
        }

        // Only the party leader gets the notice for an incoming application, because only the
        // leader can accept or reject it.
        if (Config.instance.SelectedPlayCharacter.MyParty.LeaderId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            NoticePartyTransition(bNoticeParty);
        }
    }

    public void EventPartyMemberBanished()
    {
        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.EventPartyMemberBanished();
        }
        SetPartyMemberCount();
        // Being banished raises no notice, whether or not the window is open.
        NoticePartyTransition(false);
    }

    public void EventPartySettingsChange()
    {
        if (m_popPartyCtrl != null)
        {
            m_popPartyCtrl.EventPartySettingChange();
        }
    }

    public void EventPartyInvite(ClientCommon.ServerEventBody.SEBPartyInviteEventBody partyInviteEventBody)
    {
        // When the preference is on, the invite shows as a modal with a 10 second countdown.
        // Accept and reject both end in SendPartyInvitationAccept or SendPartyInvitationReject,
        // which clear the stored invitation. When it is off, only a notice is raised.
        if (Config.instance.GameConfig.PartyInvitationPopupDisplayed)
        {
            // The lambdas capture the event body, so the party instance id used is the one from
            // this invite even if another invite arrives later.
            AlertPopupWithCountdown(string.Format(Config.instance.Dic["A17_TXT_050"], partyInviteEventBody.masterName) + "\n" + Config.instance.Dic["A17_TXT_051"] + "\n" + Config.instance.Dic["A17_TXT_077"], () => { SendPartyInvitationAccept(partyInviteEventBody.partyInstanceId); }, () => { SendPartyInvitationReject(partyInviteEventBody.partyInstanceId); }, 10f);
        }
        else
        {
            if (m_popPartyCtrl != null)
            {
                m_popPartyCtrl.EventPartyInvite();
            }
            else
            {
                NoticePartyTransition(true);
            }
        }
    }

    public void SetPartyInvitationNotice(bool bNotice)
    {
        m_trnfPanelCharacterInfo.Find("ButtonParty/ContentsNoticeMark").gameObject.SetActive(bNotice);
    }
    #endregion

    #region VIP
    public void OpenVIPPopup(int type = -1)
    {
        Debug.Log("OpenVIPPopup");
        // Reopening replaces the window that is already open instead of stacking a second one.
        if (m_popVipCtrl != null)
        {
            CloseVipPopup();
        }

        // The main camera is turned off while the full-screen VIP window is shown, and turned back
        // on in CloseVipPopup. The two calls must stay paired.
        ToggleMainCamera(false);

        GameObject gobjPanelPopupVip = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "PanelPopupVip"));
        RectTransform rttrfPadelPopupVip = gobjPanelPopupVip.transform.GetComponent<RectTransform>();
        rttrfPadelPopupVip.name = "PanelPopupVip";
        rttrfPadelPopupVip.SetParent(m_trnfCanvas);
        rttrfPadelPopupVip.anchoredPosition3D = new Vector3(0, 0, 0);
        rttrfPadelPopupVip.offsetMax = new Vector2(0, 0);
        rttrfPadelPopupVip.offsetMin = new Vector2(0, 0);
        rttrfPadelPopupVip.localScale = new Vector3(1, 1, 1);
        rttrfPadelPopupVip.localEulerAngles = new Vector3(0, 0, 0);
        SetBackground(rttrfPadelPopupVip);
        m_popVipCtrl = rttrfPadelPopupVip.GetComponent<PopupVipControl>();
        m_popVipCtrl.PlaySound += new PopupVipControl.PlaySoundDelegate(PlaySound);

        m_popVipCtrl.DisplayPrivilege();

        Button btnClose = rttrfPadelPopupVip.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnClose.onClick.RemoveAllListeners();
        // The sound listener is added before the close listener, so it still plays while the
        // window is being destroyed.
        btnClose.onClick.AddListener(this.PlayButtonSound);
        btnClose.onClick.AddListener(this.CloseVipPopup);
        PopupClear += this.CloseVipPopup;
    }

    public void CloseVipPopup()
    {
        PopupClear -= CloseVipPopup;        
        m_popVipCtrl.PlaySound -= new PopupVipControl.PlaySoundDelegate(PlaySound);
        m_popVipCtrl.transform.SetParent(null);

        Destroy(m_popVipCtrl.gameObject);

        ToggleMainCamera(true);
        UnloadUnusedAssets(false);
    }

    public void SendAcquireVipLevelReward(int nSelectedVip)
    {
        _controller.SendAcquireVipLevelReward(nSelectedVip);
    }
    public void UpdateAcquireVipLevelReward()
    {
        m_popVipCtrl.UpdateAcquireVipReward();

        // When the reward put any marble into the marble slot list, the marble popup opens right
        // after the reward is shown.
        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }
    }
    #endregion

    #region Pvp
    /// <summary>
    /// 프리전투 모드 버튼 표시
    /// </summary>
    public void ShowPvpModeButton(bool bVisible)
    {
        m_trnfPanelCharacterInfo.Find("ButtonPvp").gameObject.SetActive(bVisible);
    }

    /// <summary>
    /// 프리전투 모드 변경창 표시/숨김 설정
    /// </summary>
    public void TogglePvpModePopup()
    {
        if (!m_trnfPanelPvpMode.gameObject.activeSelf)
        {
            OpenPvpModePopup();
        }
        else
        {
            ClosePvpModePopup();
        }
    }

    /// <summary>
    /// 프리전투 모드 변경창 표시
    /// </summary>
    public void OpenPvpModePopup()
    {
        m_trnfPanelPvpMode.gameObject.SetActive(true);
        // The guild member list is requested each time the window opens.
        SendGuildRequestGuildMemberList();
        // The loop covers 5 mode entries, PvpMode0 to PvpMode4. The Selected marker is shown only
        // on the entry whose index equals the current PvpModeId.
        for (int i = 0; i < 5; i++)
        {
            m_trnfPanelPvpMode.Find(string.Format("PvpModeList/PvpMode{0}/Selected", i)).gameObject.SetActive((i == Config.instance.SelectedPlayCharacter.PvpModeId));
        }
    }

    /// <summary>
    /// 프리전투 모드 변경창 숨김
    /// </summary>
    public void ClosePvpModePopup()
    {
        m_trnfPanelPvpMode.gameObject.SetActive(false);
    }

    /// <summary>
    /// 프리전투 모드 변경
    /// </summary>
    public void ChangePvpMode(int nPvpModeId)
    {
        // The local field mode is applied right away. The preference and the server request are
        // sent only when the mode actually changes.
        InGameController.Inst.SetFieldPvpMode(nPvpModeId);
        if (nPvpModeId != Config.instance.SelectedPlayCharacter.PvpModeId)
        {
            // The chosen mode is also kept locally under "FieldPvpModeId".
            PlayerPrefs.SetInt("FieldPvpModeId", nPvpModeId);
            _controller.SendSetPvpMode(nPvpModeId);
        }

        ClosePvpModePopup();
    }

    /// <summary>
    /// 프리전투 모드 버튼 갱신
    /// </summary>
    public void UpdatePvpModeButton()
    {
        var tr = m_trnfPanelCharacterInfo.Find("ButtonPvp");
        // Clear ButtonPvp (ButtonPvp / ButtonPvpMode-N) child
        GameObject.Destroy(tr.GetChild(0).gameObject);

        // Copies the button graphic of the current mode from the mode window, so each PvpModeN
        // needs a child named PvpButtonN.
        RectTransform rtrfChildNew = GameObject.Instantiate(m_trnfPanelPvpMode.Find(string.Format("PvpModeList/PvpMode{0}/PvpButton{0}", Config.instance.SelectedPlayCharacter.PvpModeId))).GetComponent<RectTransform>();
        rtrfChildNew.SetParent(tr);
        rtrfChildNew.localPosition = Vector3.zero;
        rtrfChildNew.localScale = Vector3.one;
        rtrfChildNew.anchorMin = Vector2.one * 0.5f;
        rtrfChildNew.anchorMax = Vector2.one * 0.5f;
        rtrfChildNew.anchoredPosition3D = Vector3.zero;

        Button button = rtrfChildNew.GetComponent<Button>();
        button.image.SetNativeSize();
        // A fresh click event replaces the listeners copied from the template, so clicking the
        // copy only toggles the mode window.
        button.onClick = new Button.ButtonClickedEvent();
        button.onClick.AddListener(TogglePvpModePopup);
    }
    #endregion

    #region Quest
    /// <summary>
    /// 메인 퀘스트 화살표 표시
    /// </summary>
    public void SetVisibleMainQuestArrow(bool bVisible)
    {
        m_trnfPanelQuest.Find("ArrowMainQuest").gameObject.SetActive(bVisible);
    }

    /// <summary>
    /// 메인 퀘스트 변경시 처리
    /// </summary>
    public void OnUpdateMainQuest()
    {
        SetQuest1();
    }
    public void ShowQuestInfo(bool bVisible)
    {
        m_trnfPanelQuest.gameObject.SetActive(bVisible);
    }

    public void SetQuest1()
    {
        // With no main quest, the title is emptied and a fixed text is shown. Every branch below
        // expects a non-null quest.
        if (Config.instance.SelectedPlayCharacter.MainQuest == null)
        {
            m_trnfPanelQuest.Find("ImageQuest1/Title").GetComponent<Text>().text = string.Empty;
            m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_006"];
            return;
        }

        MainQuest main = Config.instance.SelectedPlayCharacter.MainQuest;
        m_trnfPanelQuest.Find("ImageQuest1/Title").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_003"], main.MainQuestId, main.Name);

        // Type 1 is complete on arrival. Types 2 and 3 compare a current count with a target
        // count. Types 4 to 6 use the ObjectiveCompleted flag. Any other type leaves the text from
        // the last update.
        switch (main.Type)
        {
            case 1:
                {
                    m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = main.CompleteGuide;
                    if (UpdateQuestNpc != null) UpdateQuestNpc(main.CompleteNpcId, true);
                }
                break;
            case 2:
                {
                    if (main.MonsterKilledCount < main.MonsterCount)
                    {
                        // TargetGuide is a format string. For example, with 3 of 10 monsters
                        // killed, {0} becomes 3 and {1} becomes 10.
                        m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = string.Format(main.TargetGuide, main.MonsterKilledCount, main.MonsterCount);
                    }
                    else
                    {
                        // Runs on every refresh while the target count has been reached, not only
                        // the first time it is reached.
                        ShowQuestCompeleteMessage();
                        m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = main.CompleteGuide;
                        if (UpdateQuestNpc != null) UpdateQuestNpc(main.CompleteNpcId, true);
                    }
                }
                break;
            case 3:
                {
                    if (main.HoldItemCount < main.ItemCount)
                    {
                        m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = string.Format(main.TargetGuide, main.HoldItemCount, main.ItemCount);
                    }
                    else
                    {
                        ShowQuestCompeleteMessage();
                        m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = main.CompleteGuide;
                        if (UpdateQuestNpc != null) UpdateQuestNpc(main.CompleteNpcId, true);
                    }
                }
                break;
            case 4:
            case 5:
            case 6:
                {
                    if (main.ObjectiveCompleted)
                    {
                        ShowQuestCompeleteMessage();
                        m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = main.CompleteGuide;
                        if (UpdateQuestNpc != null) UpdateQuestNpc(main.CompleteNpcId, true);
                    }
                    else
                    {
                        m_trnfPanelQuest.Find("ImageQuest1/Text").GetComponent<Text>().text = main.TargetGuide;
                    }
                }
                break;
        }
    }

    private bool CanDailyQuest { get; set; }
    private bool CanSupressionQuest { get; set; }
    private bool CanEtc { get; set; }

    private void UpdateSubQuest(bool canDaily, bool canSupress)
    {
        CanDailyQuest = canDaily;
        CanSupressionQuest = canSupress;
        // Menu 13 decides whether the extra panel is built. It is checked on every call, unlike
        // the daily and suppression flags, which come from the caller.
        CanEtc = IsMenuActivated(13);

        if (CanEtc)
        {
            InstantiateEtc();
            UpdateAssignSet(false);
        }
        if (canDaily)
        {
            InstantiateDailyQuestPanel();
            UpdateDailyQuest();
        }
        if (canSupress)
        {
            InstantiateSupressionQuestPanel();
            UpdateSupressionQuest();
        }
    }

    public void DoQuest1()
    {
        // No quest action starts while the player is in the flying lift sequence. A toast is shown
        // instead.
        if (InGameController.Inst.FindPlayer().IsInFlyingLiftSequence)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_120"], 0, ToastPosition.Center);
            return;
        }

        var chr = Config.instance.SelectedPlayCharacter;
        // 메인퀘스트 완료되면 자동퀘스트 진행할 수 없도록....            
        if (chr.MainQuest == null)
        {
            // With no main quest, movement is allowed again and auto questing does not start.
            IsMovable = true;
            return;
        }

        // 100레벨이고 인내의 규범을 받을 수 있는 메인 퀘스트이면 메인퀘스트 창 열어준다.
        if (chr.MainQuestId == 79 && chr.TotalLevel == 100)
        {
            OpenCharacterPopup(4);
            return;
        }

        // 메인퀘스트는 해당 단계를 할 수 있는 레벨이 되지 않으면 자동진행 하지 않도록...
        if (chr.TotalLevel < chr.MainQuest.RequiredHeroLevel)
        {
            Debug.Log("HeroLevel < RequiredHeroLevel");
            OpenAssignmentPopup();
            IsMovable = true;
            return;
        }

        // Checks that a PlayerControl exists before looking up the object named "Player", which
        // must carry that component.
        if (FindObjectOfType<PlayerControl>() != null)
        {
            // A type 5 quest whose objective is not yet done cannot be auto-run, so a toast
            // explains this instead.
            if (Config.instance.SelectedPlayCharacter.MainQuest.Type == 5 && !Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted)
            {
                DisplayToastMessage(Config.instance.Dic["A08_TXT_050"], 0, ToastPosition.Center);
            }
            else
            {
                PlayerControl player = GameObject.Find("Player").GetComponent<PlayerControl>();
                if (player != null)
                {
                    IsMovable = true;
                    player.StartCoroutine("StartAutoQuest");
                }
            }
        }
    }

    public bool IsTeleport { get; set; }

    public void DoQuest2()
    {
        // Does nothing unless UpdateSubQuest has enabled the daily quest.
        if (!CanDailyQuest) return;

        if (InGameController.Inst.FindPlayer().IsInFlyingLiftSequence)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_120"], 0, ToastPosition.Center);
            return;
        }

        if (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound != null)
        {
            // The daily quest is turned in when the panel currently shows the A02_TXT_118 text.
            // The date saved under "DQDT:" plus the character id is in server time, so it is tied
            // to that character and day.
            if (m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest0/Text").GetComponent<Text>().text == Config.instance.Dic["A02_TXT_118"])
            {
                GoToDailyQuest();
                DateTime currentTime = Config.instance.GameConfig.GetCurrentServerTime();
                PlayerPrefs.SetString("DQDT:" + Config.instance.SelectedPlayCharacter.CharacterAccountId, currentTime.ToShortDateString());
                UpdateDailyQuest();
            }
            else if (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount <= Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount)
            {
                GoToDailyQuest();
            }
            else
            {
                PlayerControl player = GameObject.Find("Player").GetComponent<PlayerControl>();
                if (player != null)
                {
                    // IsTeleport is used once and then reset, so only the next auto run after it
                    // is set starts with the teleport option.
                    player.StartCoroutine("StartAutoDailyQuest", IsTeleport);
                    IsTeleport = false;
                }
            }
        }
    }

    public void DoQuest3()
    {
        // Does nothing unless UpdateSubQuest has enabled the suppression quest.
        if (!CanSupressionQuest) return;

        if (InGameController.Inst.FindPlayer().IsInFlyingLiftSequence)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_120"], 0, ToastPosition.Center);
            return;
        }

        if (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound != null)
        {
            // Same rule as the daily quest: with kills at or above the target, the player goes to
            // turn it in.
            if (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterCount <= Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterKillCount)
            {
                GoToSupressQuest();
            }
            else
            {
                PlayerControl player = GameObject.Find("Player").GetComponent<PlayerControl>();
                if (player != null)
                {
                    player.StartCoroutine("StartAutoSuppressionQuest", IsTeleport);
                    IsTeleport = false;
                }
            }
        }
    }
    #endregion
}

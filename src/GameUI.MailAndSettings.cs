/*
 * Party-dungeon updates from the server are passed on to the dungeon popup when it is open. The
 * file also runs the post, game-setting, config, notice, customer-service and guild popups, which
 * share one pattern. An Open method returns early if its controller field is already set.
 * Otherwise it instantiates a prefab from an asset bundle under m_trnfCanvas, stretches it to fill
 * the canvas, wires the popup's events to methods that send requests through _controller, and adds
 * its close method to PopupClear. The matching Close method undoes the wiring, destroys the panel,
 * nulls the field and calls UnloadUnusedAssets. Server replies come back through Update methods,
 * which act only while the popup still exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientCommon;
using LitJson;
using RappelzServerCommon;
using ClientCommon.PacketData;
using DG.Tweening;

public partial class GameUI : MonoBehaviour
{
    // - 던전 파티 ---------------------------------------
    public void UpdatePartyDungeonChangeMaster()
    {
        // 던전을 만든 파티장이 나갈 경우 준비 상태 off
        Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);
        // The selected character's ready flag is cleared before the change is sent through
        // _controller. Both steps run even when no dungeon popup is open; only the popup refresh
        // below depends on m_popDungeonCtrl.
        _controller.SendPartyDungeonMemberChangeReady();

        // 던전 팝업이 존재하는지 체크
        if (m_popDungeonCtrl != null)
            m_popDungeonCtrl.UpdatePartyDungeonChangeMaster();

        // Corutine 종료
        if (_buttonTimer != null) { StopCoroutine(_buttonTimer); _buttonTimer = null; }
    }

    /// <summary>
    /// 파티장 변경 처리
    /// </summary>
    /// <param name="masterId">New Party Leader character index</param>
    public void UpdatePartyDungeonChangeMaster(int masterId)
    {
        // 던전 팝업이 존재하는지 체크
        if (m_popDungeonCtrl != null)
        {
            // The popup is given the new leader's index first, and then its advertise button is
            // turned off. Neither happens if the dungeon popup is not open.
            m_popDungeonCtrl.UpdatePartyDungeonChangeMaster(masterId);
            m_popDungeonCtrl.SetPartyDungeonAdvertiseButtonActivation(false);
        }

        // Corutine 종료
        if (_buttonTimer != null) { StopCoroutine(_buttonTimer); _buttonTimer = null; }
    }

    /// <summary>
    /// 다른 사람이 파티장인 경우에 추방 패짓을 받는 경우이다.
    /// </summary>
    /// <param name="id"></param>
    public void UpdatePartyDungeonBanishMember(int id)
    {
        // 던전 팝업이 존재하는지 체크
        if (m_popDungeonCtrl != null)
            m_popDungeonCtrl.UpdatePartyDungeonBanishMember(id);
    }

    /// <summary>
    /// 일정 시간 동안 대답이 없어서 강퇴
    /// </summary>
    /// <param name="id"></param>
    public void UpdatePartyDungeonCheckExistingMember(int id)
    {
        // When no dungeon popup exists, this removal is ignored here entirely.
        if (m_popDungeonCtrl != null)
            m_popDungeonCtrl.UpdatePartyDungeonCheckExistingMember(id);
    }

    /// <summary>
    /// 저주의 부두 던전 탈출
    /// </summary>
    /// <param name="body"></param>
    public void UpdateCursedDockExit(CommandBody.CursedDockExitResponseBody body = null)
    {
        // A missing body or continentId 0 leads to "Town". Otherwise the "0#" format pads to at
        // least two digits, so continentId 3 gives "Region_03" and 12 gives "Region_12".
        string sceneName = (body == null || body.continentId == 0) ? "Town" : "Region_" + body.continentId.ToString("0#");
        
        // Scene 변경
        StartCoroutine("LoadScene", sceneName);
    }
    
    /// <summary>
    /// 파티 던전 채널 퇴장 or 마을 귀환 버튼 클릭
    /// </summary>
    public void RemovePartyDungeonResultPopup()
    {
        // 팝업 창 닫기
        Destroy(m_trnfCanvas.FindChild("PanelResult").gameObject);

        // This runs after the Destroy call above, which needs a child named PanelResult under
        // m_trnfCanvas; FindChild returns null otherwise and the .gameObject access would throw.
        UnloadUnusedAssets();
    }

    /// <summary>
    /// 파티 멤버 추가
    /// </summary>
    /// <param name="hero"></param>
    public void UpdatePartyDungeonAddMember(PDAccountHero hero)
    {
        // 던전 팝업이 존재하는지 체크
        if (m_popDungeonCtrl != null)
            m_popDungeonCtrl.UpdatePartyDungeonAddMember(hero);
    }

    // - 우편함 ---------------------------------
    /// <summary>
    /// 우편함 버튼
    /// </summary>
    public void OpenPostPopup()
    {
        // This guard stops a second copy from opening. A repeat call while the popup is open
        // changes nothing, not even the post button.
        if (m_popPostCtrl != null) return;

        // The post button stays off while the popup is open. ClosePostPopup turns it back on only
        // if the popup reports sealed mail remaining.
        TurnPostButton(false);

        Debug.Log("OpenPostPopup");
        // The main camera is disabled while the panel is shown, and ClosePostPopup re-enables it.
        ToggleMainCamera(false);

        GameObject Popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_post", "PanelPopupPost"));
        RectTransform trnf = Popup.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupPost";
        // SetParent without a second argument keeps world placement by changing local values. The
        // resets below put the panel back to a zero offset, unit scale and no rotation relative to
        // the canvas.
        trnf.SetParent(m_trnfCanvas);

        trnf.anchoredPosition3D = new Vector3(0, 0, 0);
        // With offsetMax and offsetMin both zero, the rect exactly fills its anchor area.
        trnf.offsetMax = new Vector2(0, 0);
        trnf.offsetMin = new Vector2(0, 0);
        trnf.localScale = new Vector3(1, 1, 1);
        trnf.localEulerAngles = new Vector3(0, 0, 0);

        SetBackground(trnf);

        // PopupPostControl must sit on the prefab's root object; otherwise this returns null and
        // the event wiring below throws.
        m_popPostCtrl = trnf.GetComponent<PopupPostControl>();
        // These four subscriptions route the popup's requests to the Send methods below.
        // ClosePostPopup removes exactly the same four, so reopening never doubles a handler.
        m_popPostCtrl.SendReceivedMailEvent += SendReceivedMail;
        m_popPostCtrl.SendDeletedMailEvent += SendDeletedMail;
        m_popPostCtrl.SendMailListEvent += SendMailList;
        m_popPostCtrl.SendMailInfoEvent += SendMailInfo;

        Button btn = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        // RemoveAllListeners clears only listeners added from script, not persistent ones set on
        // the prefab. The close handler is then added once.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(ClosePostPopup);

        // Adding the close method to PopupClear lets OpenConfigPopup close this popup by invoking
        // PopupClear.
        PopupClear += ClosePostPopup;
    }

    /// <summary>
    /// 우편함 닫기
    /// </summary>
    public void ClosePostPopup()
    {
        // 우편함 버튼 제어
        TurnPostButton(m_popPostCtrl.GetIsRemainSealedMail());

        // The method removes itself from PopupClear first. When it is running because PopupClear
        // was invoked, the rest of that invocation is not affected, because a multicast delegate
        // calls the list it had when invoked. This method needs m_popPostCtrl to be non-null and
        // throws if the popup is already closed.
        PopupClear -= ClosePostPopup;
        m_popPostCtrl.SendReceivedMailEvent -= SendReceivedMail;
        m_popPostCtrl.SendDeletedMailEvent -= SendDeletedMail;
        m_popPostCtrl.SendMailListEvent -= SendMailList;
        m_popPostCtrl.SendMailInfoEvent -= SendMailInfo;

        // The panel is detached before Destroy because Destroy only takes effect at the end of the
        // frame. Detaching drops it from the canvas hierarchy at once.
        m_popPostCtrl.transform.SetParent(null);
        Destroy(m_popPostCtrl.transform.gameObject);
        // Nulling the field lets OpenPostPopup create the popup again and makes the Update methods
        // skip their forwarding.
        m_popPostCtrl = null;

        ToggleMainCamera(true);

        UnloadUnusedAssets();
    }

    /// <summary>
    /// 메일 목록 서버로 요청
    /// </summary>
    public void SendMailList()
    {
        // This and the next three Send methods are the handlers wired to the post popup's events,
        // and each passes its argument unchanged to _controller. The receive and delete methods
        // take arrays so several mails can go in one request.
        _controller.SendMailList();
    }

    /// <summary>
    /// 메일 정보 서버로 요청
    /// </summary>
    /// <param name="mailId"></param>
    public void SendMailInfo(string mailId)
    {
        _controller.SendMailInfo(mailId);
    }

    /// <summary>
    /// 메일 수령 서버로 요청
    /// </summary>
    /// <param name="mailId"></param>
    public void SendReceivedMail(string[] mailId)
    {
        _controller.SendReceiveMail(mailId);
    }

    /// <summary>
    /// 메일 삭제 서버로 요청 
    /// </summary>
    /// <param name="mailId"></param>
    public void SendDeletedMail(string[] mailId)
    {
        _controller.SendDeleteMail(mailId);
    }

    /// <summary>
    /// 메일 목록 내용 처리
    /// </summary>
    /// <param name="mailList"></param>
    public void UpdateMailList(List<PostMail>mailList, bool bTransition)
    {
        // A reply can arrive after the popup has closed. In that case the list is dropped, but the
        // post button is still set below.
        if (m_popPostCtrl != null)
            m_popPostCtrl.UpdateMailList(mailList);

        // bTransition is used directly as the on or off state of the post button, whether or not
        // the popup is open.
        TurnPostButton(bTransition);
    }

    /// <summary>
    /// 메일 상세정보 내용 처리
    /// </summary>
    /// <param name="mail"></param>
    public void UpdateMailInfo(PostMail mail)
    {
        // Mail details are dropped if the popup was closed before the reply arrived.
        if (m_popPostCtrl != null)
            m_popPostCtrl.UpdateMailInfo(mail);
    }

    /// <summary>
    /// 메일 수령 응답 처리
    /// </summary>
    /// <param name="ReceivedMailId"></param>
    public void UpdateMailReceived(string[] ReceivedMailId)
    {
        // The popup's received-mail update depends on the popup being open. The marble popup check
        // that follows does not, and opens whenever MarbleInventorySlotList has any entry.
        if (m_popPostCtrl != null)
            m_popPostCtrl.UpdateReceivedMail(ReceivedMailId);

        // 구슬을 받았을때만 팝업창 띄우기
        if (MarbleInventorySlotList.Count > 0)
            OpenMarblePopup();

    }

    /// <summary>
    /// 메일 삭제 응답 처리
    /// </summary>
    public void UpdateMailDeleted()
    {
        // Deletion replies are ignored while the post popup is closed.
        if (m_popPostCtrl != null)
            m_popPostCtrl.UpdateDeletedMail();
    }

    // - 게임설정 -------------------------------
    public void OpenGameSettingPopup()
    {
        // A second call while the popup is open returns here, so m_nPopup and the camera are left
        // as they are.
        if (m_popGameSettingCtrl != null) return;

        // CloseGameSettingPopup turns the main camera back on.
        ToggleMainCamera(false);

        Debug.Log("OpenGameSettingPopup");

        GameObject Popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_system", "PanelPopupGameSetting"));
        RectTransform trnf = Popup.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupGameSetting";
        trnf.SetParent(m_trnfCanvas);

        trnf.anchoredPosition3D = new Vector3(0, 0, 0);
        trnf.offsetMax = new Vector2(0, 0);
        trnf.offsetMin = new Vector2(0, 0);
        trnf.localScale = new Vector3(1, 1, 1);
        trnf.localEulerAngles = new Vector3(0, 0, 0);

        SetBackground(trnf);

        m_popGameSettingCtrl = trnf.GetComponent<PopupGameSettingControl>();

        // 버튼 이벤트
        Button btn = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        // The close button goes through OnCloseGameSettingPopup, which resets m_nPopup. PopupClear
        // calls CloseGameSettingPopup directly and leaves m_nPopup unchanged.
        btn.onClick.AddListener(OnCloseGameSettingPopup);

        PopupClear += CloseGameSettingPopup;

        // These two events carry setting changes from the popup to the server.
        // CloseGameSettingPopup removes both.
        m_popGameSettingCtrl.PotionAutoRateBattleSetting += OnPotionAutoRateBattleSetting;
        m_popGameSettingCtrl.LootingBattleSetting += OnLootingBattleSetting;

        // m_nPopup stays 1000 while this popup is open. Only the close button path sets it back to
        // 0.
        m_nPopup = 1000;
    }

    public void OnCloseGameSettingPopup()
    {
        // m_nPopup is reset before the shared close, which does not touch it.
        m_nPopup = 0;
        CloseGameSettingPopup();
    }

    /// <summary>
    /// This needs m_popGameSettingCtrl to be non-null. It is the method PopupClear calls, and it is
    /// also reached through OnCloseGameSettingPopup.
    /// </summary>
    public void CloseGameSettingPopup()
    {
        m_popGameSettingCtrl.LootingBattleSetting -= OnLootingBattleSetting;
        m_popGameSettingCtrl.PotionAutoRateBattleSetting -= OnPotionAutoRateBattleSetting;
        PopupClear -= CloseGameSettingPopup;

        // As with the post popup, the panel is detached first so it leaves the canvas hierarchy
        // before the deferred Destroy.
        m_popGameSettingCtrl.transform.SetParent(null);
        Destroy(m_popGameSettingCtrl.transform.gameObject);
        m_popGameSettingCtrl = null;

        ToggleMainCamera(true);

        UnloadUnusedAssets();
    }

    /// <summary>
    /// The percentage is forwarded unchanged; no range is checked at this level.
    /// </summary>
    public void OnPotionAutoRateBattleSetting(int nPer)
    {
        _controller.SendPotionAutoRateBattleSetting(nPer);
    }

    /// <summary>
    /// The list of bool flags is passed through unchanged, in the order the popup built it.
    /// </summary>
    public void OnLootingBattleSetting(List<bool> list)
    {
        _controller.SendLootingBattleSetting(list);
    }

    // - 설정 ---------------------------------
    /// <summary>
    /// 설정값 팝업
    /// </summary>
    public void OpenConfigPopup()
    {
        // This guard stops duplicate config popups. Unlike the other popups, this one leaves the
        // main camera on.
        if (m_popConfigCtrl != null) return;

        Debug.Log("OpenConfigPopup");

        GameObject Popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_system", "PanelPopupConfig"));
        RectTransform trnf = Popup.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupConfig";
        trnf.SetParent(m_trnfCanvas);

        trnf.anchoredPosition3D = new Vector3(0, 0, 0);
        trnf.offsetMax = new Vector2(0, 0);
        trnf.offsetMin = new Vector2(0, 0);
        trnf.localScale = new Vector3(1, 1, 1);
        trnf.localEulerAngles = new Vector3(0, 0, 0);

        m_popConfigCtrl = trnf.GetComponent<PopupConfigControl>();

        // Event 
        m_popConfigCtrl.MuteBGMSound += MuteBGM;

        // CloseConfigPopup unsubscribes these three events, together with ClosePopupEvent and
        // MuteBGMSound.
        m_popConfigCtrl.GamePreferencesSetting += OnGamePreferencesSetting;
        m_popConfigCtrl.AccountPreferencesSetting += OnAccountPreferencesSetting;
        m_popConfigCtrl.GoLink += OnGoLink;

        // The popup can close itself through this event as well as through its close button.
        m_popConfigCtrl.ClosePopupEvent += CloseConfigPopup;

        // 버튼 이벤트
        Button btn = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(CloseConfigPopup);

        // 이전에 열려 있는 팝업 없이.
        if (PopupClear != null)
        {
            // m_nPopup is set to 0 here because the game-setting and guild entries in PopupClear
            // close their popups without resetting it.
            m_nPopup = 0;
            // Invoking PopupClear closes every popup registered so far, such as post, game
            // setting, notice, customer service or guild. The new config popup survives because
            // its close method is only added on the next line. Subscribing before this call would
            // destroy the panel just created.
            PopupClear();
        }

        // Once registered, a later OpenConfigPopup call cannot reach this point while this popup
        // is open, because the guard above returns first.
        PopupClear += CloseConfigPopup;
    }

    /// <summary>
    /// 설정값 팝업 닫기
    /// </summary>
    public void CloseConfigPopup()
    {
        // Event 
        m_popConfigCtrl.GoLink -= OnGoLink;
        // The unsubscriptions mirror those in OpenConfigPopup, so reopening never stacks handlers.
        // This method needs m_popConfigCtrl to be non-null.
        m_popConfigCtrl.AccountPreferencesSetting -= OnAccountPreferencesSetting;
        m_popConfigCtrl.GamePreferencesSetting -= OnGamePreferencesSetting;

        m_popConfigCtrl.ClosePopupEvent -= CloseConfigPopup;
        PopupClear -= CloseConfigPopup;

        m_popConfigCtrl.MuteBGMSound -= MuteBGM;

        // The panel is detached before the deferred Destroy, and then the field is cleared so the
        // popup can be opened again.
        m_popConfigCtrl.transform.SetParent(null);
        Destroy(m_popConfigCtrl.transform.gameObject);
        m_popConfigCtrl = null;

        UnloadUnusedAssets();
    }

    /// <summary>
    /// Config에서 링크 열기 (홈, 고객센터, 쿠폰등록)
    /// </summary>
    /// <param name="nDv"></param>
    public void OnGoLink(int nDv)
    {
        // The config popup is closed before the link target opens, for any value. For example, nDv
        // 2 closes config and then calls OpenCustomServicePopup, which in FIELD_OF_DUEL mode calls
        // _controller.OpenHelp instead. A value outside 1 to 3 only closes the popup.
        CloseConfigPopup();

        switch(nDv)
        {
            case 1: Homepage(); break;
            case 2: OpenCustomServicePopup(); break;
            case 3: OpenCouponPopup(); break;
        }
    }

    /// <summary>
    /// 게임보정 설정 변경
    /// </summary>
    /// <param name="nType"></param>
    /// <param name="bValue"></param>
    public void OnGamePreferencesSetting(int nType, bool bValue)
    {
        // The preference type and value are forwarded as given; nothing is stored on the client
        // here.
        _controller.SendGamePreferencesSetting(nType, bValue);
    }


    /// <summary>
    /// 계정별 설정값 설정 변경
    /// </summary>
    /// <param name="list"></param>
    public void OnAccountPreferencesSetting(List<bool> list)
    {
        // The per-account flags are sent as one list, unchanged.
        _controller.SendAccountPreferencesSetting(list);
    }

    // - 공지사항 -----------------------------
    public void OpenNoticePopup()
    {
        // The tracking event is sent on every call, even in duel mode or when the notice popup is
        // already open.
        Config.instance.SendTrackEvent("open_event");

        // 이벤트 시트 보기
        if ( Config.instance.CurrentMode == MapCommon.STATE_MODE.FIELD_OF_DUEL )
        {
            // In FIELD_OF_DUEL mode the controller shows events instead, and no popup is created.
            // This check comes before the duplicate guard.
            _controller.OpenEvent();
            return;
        }

        if (m_popNoticeCtrl != null) return;

        Debug.Log("OpenNoticePopup");

        // Unlike the other popups, this prefab is loaded from the "popup" bundle, and the main
        // camera is left on.
        GameObject Popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupNotice"));
        RectTransform trnf = Popup.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupNotice";
        trnf.SetParent(m_trnfCanvas);

        trnf.anchoredPosition3D = new Vector3(0, 0, 0);
        trnf.offsetMax = new Vector2(0, 0);
        trnf.offsetMin = new Vector2(0, 0);
        trnf.localScale = new Vector3(1, 1, 1);
        trnf.localEulerAngles = new Vector3(0, 0, 0);

        m_popNoticeCtrl = trnf.GetComponent<PopupNoticeControl>();
        // The popup can request its own close through this event, in addition to the close button
        // and PopupClear.
        m_popNoticeCtrl.ClosePopupEvent += CloseNoticePopup;

        // 버튼 이벤트
        Button btn = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(CloseNoticePopup);

        PopupClear += CloseNoticePopup;
    }

    /// <summary>
    /// 공지사항 팝업 닫기
    /// </summary>
    public void CloseNoticePopup()
    {
        // This needs m_popNoticeCtrl to be non-null. It is reachable from three places:
        // ClosePopupEvent, the close button and PopupClear.
        PopupClear -= CloseNoticePopup;
        m_popNoticeCtrl.ClosePopupEvent -= CloseNoticePopup;

        // The popup's web view is closed before the panel is detached and destroyed.
        m_popNoticeCtrl.CloseWebView();

        m_popNoticeCtrl.transform.SetParent(null);
        Destroy(m_popNoticeCtrl.transform.gameObject);
        m_popNoticeCtrl = null;

        UnloadUnusedAssets();
    }

 

    // - 고객센터 -----------------------------
    public void OpenCustomServicePopup()
    {
        // In FIELD_OF_DUEL mode _controller.OpenHelp replaces the popup, and nothing is
        // instantiated.
        if ( Config.instance.CurrentMode == MapCommon.STATE_MODE.FIELD_OF_DUEL)
        {
            _controller.OpenHelp();
            return;
        }

        if (m_popCustomerServiceCtrl != null) return;

        Debug.Log("OpenCustomServicePopup");

        GameObject Popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_system", "PanelPopupCustomerService"));
        RectTransform trnf = Popup.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupCustomerService";
        trnf.SetParent(m_trnfCanvas);

        trnf.anchoredPosition3D = new Vector3(0, 0, 0);
        trnf.offsetMax = new Vector2(0, 0);
        trnf.offsetMin = new Vector2(0, 0);
        trnf.localScale = new Vector3(1, 1, 1);
        trnf.localEulerAngles = new Vector3(0, 0, 0);


        // The controller component type here is PopupCustomerService, not a type ending in
        // Control.
        m_popCustomerServiceCtrl = trnf.GetComponent<PopupCustomerService>();

        m_popCustomerServiceCtrl.ClosePopupEvent += CloseCustomerServicePopup;

        // 버튼 이벤트
        Button btn = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(CloseCustomerServicePopup);

        // This registration is why OpenConfigPopup's PopupClear call also closes customer service.
        PopupClear += CloseCustomerServicePopup;
    }

    /// <summary>
    /// 고객센터 팝업 닫기
    /// </summary>
    public void CloseCustomerServicePopup()
    {
        // As with the notice popup, the web view is closed before the panel is detached and
        // destroyed.
        PopupClear -= CloseCustomerServicePopup;
        m_popCustomerServiceCtrl.ClosePopupEvent -= CloseCustomerServicePopup;

        m_popCustomerServiceCtrl.CloseWebView();

        m_popCustomerServiceCtrl.transform.SetParent(null);
        Destroy(m_popCustomerServiceCtrl.transform.gameObject);
        m_popCustomerServiceCtrl = null;

        UnloadUnusedAssets();
    }


    // - 우측 상단 메뉴 온오프----------------------------
    public void OnValueChangedRightTopMenu()
    {
        // The Toggle is looked up by child name on every change rather than cached.
        Toggle toggle = m_trnfPanelMenuRightTop.Find("Toggle").GetComponent<Toggle>();

        // When the toggle is on, Grid is shown and Background/Image is hidden; when it is off, the
        // two are swapped. The two children always show opposite states.
        if (toggle.isOn)
        {
            toggle.transform.Find("Background/Image").gameObject.SetActive(false);
            m_trnfPanelMenuRightTop.Find("Grid").gameObject.SetActive(true);
        }
        else
        {
            toggle.transform.Find("Background/Image").gameObject.SetActive(true);
            m_trnfPanelMenuRightTop.Find("Grid").gameObject.SetActive(false);
        }
    }

    public void OpenEventPopup()
    {
        Debug.Log("OpenEventPopup");
    }

    // - 길드 ---------------------------------
    public void OpenGuildPopup()
    {
        // This guard stops a second guild popup while one is open.
        if (m_popGuildCtrl != null) return;

        Debug.Log("OpenGuildPopup");

        GameObject Popup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "PanelPopupGuild"));
        RectTransform trnf = Popup.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupGuild";
        trnf.SetParent(m_trnfCanvas);

        trnf.anchoredPosition3D = new Vector3(0, 0, 0);
        trnf.offsetMax = new Vector2(0, 0);
        trnf.offsetMin = new Vector2(0, 0);
        trnf.localScale = new Vector3(1, 1, 1);
        trnf.localEulerAngles = new Vector3(0, 0, 0);

        // Every event wired below forwards a guild request or action from the popup to a GameUI
        // method.
        m_popGuildCtrl = trnf.GetComponent<PopupGuildControl>();

        // 길드 생성
        m_popGuildCtrl.GuildCreateEvent += SendGuildCreate;

        // - 길드 메시지 업데이트 -------------
        m_popGuildCtrl.GuildMessageRegisterEvent += SendGuildMessageRegister;

        // - 길드 정보
        m_popGuildCtrl.GuildDisbandCancellationEvent += SendGuildDisbandCancellation;       // (길드정보 - 선포철회)
        m_popGuildCtrl.GuildDisbandEvent += SendGuildDisband;                               // (길드정보 - 해산선포)
        m_popGuildCtrl.GuildExitEvent += SendGuildExit;                                     // (길드정보 - 탈퇴하기)
        m_popGuildCtrl.GuildBanishEvent += SendGuildBanish;                                 // (길드정보 - 추방하기)
        m_popGuildCtrl.GuildInfoEvent += SendGuildInfo;

        // - 길드 검색 및 신청
        m_popGuildCtrl.GuildInfoOtherEvent += SendGuildInfoOther;                           // 길드 정보보기
        m_popGuildCtrl.GuildSearchByNameEvent += SendGuildSearchByName;                     // 길드 이름으로 찾기
        m_popGuildCtrl.GuildRequestGuildListEvent += SendGuildRequestGuildList;             // 길드 랭크
        m_popGuildCtrl.GuildRequestGuildMemberListEvent += SendGuildRequestGuildMemberList; // 길드원 명단 열기
        m_popGuildCtrl.GuildRequestApplyUserListEvent += SendGuildRequestApplyUserList;     // 신청한 유저 명단 열기
        m_popGuildCtrl.GuildRequestGuildInviteListEvent += SendGuildRequestGuildInviteList; // 초대된 길드 명단 열기

        // - 길드신청
        m_popGuildCtrl.GuildApplyEvent += SendGuildApply;                                   // (신청) 신청
        m_popGuildCtrl.GuildApplyAcceptEvent += SendGuildApplyAccept;                       // (신청) 승인
        m_popGuildCtrl.GuildApplyRefuseEvent += SendGuildApplyRefuse;                       // (신청) 거절
        m_popGuildCtrl.GuildApplyRefuseAllEvent += SendGuildApplyRefuseAll;                 // (신청) 모두거절

        // - 길드초대
        m_popGuildCtrl.GuildInviteEvent += SendGuildInvite;                                 // (초대) 초대
        m_popGuildCtrl.GuildInviteByNameEvent += SendGuildInviteByName;                     // (초대) 이름으로 초대
        m_popGuildCtrl.GuildInviteAcceptEvent += SendGuildInviteAccept;                     // (초대) 승인
        m_popGuildCtrl.GuildInviteRefuseEvent += SendGuildInviteRefuse;                     // (초대) 거절
        m_popGuildCtrl.GuildInviteRefuseAllEvent += SendGuildInviteRefuseAll;               // (초대) 모두거절

        // - 길드활동
        m_popGuildCtrl.GuildActiveJournalEvent += SendGuildActiveJournal;                   // 활동일지

        // - 길드설정
        m_popGuildCtrl.GuildChangeAutoJoinEvent += SendGuildChangeAutoJoin;                 // (설정 - 신청) 길드가입 신청승인
        m_popGuildCtrl.GuildChangeAutoJoinRefusedEvent += SendGuildChangeAutoJoinRefused;   // (설정 - 신청) 비 승인

        m_popGuildCtrl.GuildChangeMemberGradeEvent += SendGuildChangeMemberGrade;           // (설정 - 변경) 간부로 변경
        m_popGuildCtrl.GuildMandateEvent += SendGuildMandate;                               // (설정 - 변경) 길드장 위임

        // - 길드기부
        m_popGuildCtrl.GuildDonationInfoEvent += SendGuildDonationInfo;                     // 기부 정보
        m_popGuildCtrl.GuildDonationWaterOfLifeEvent += SendGuildDonationWaterOfLife;       // 생명의 물
        m_popGuildCtrl.GuildDonationUnOwnGoldEvent += SendGuildDonationUnOwnGold;           // 잠유금 기부

        // - 길드버프
        m_popGuildCtrl.GuildOwnBuffInfoEvent += SendGuildOwnBuffInfo;                       // 버프 정보
        m_popGuildCtrl.GuildOwnBuffReceiveEvent += SendGuildOwnBuffReceive;                 // 버프 전승
        m_popGuildCtrl.GuildOwnBuffLevelUpEvent += SendGuildOwnBuffLevelUp;                 // 버프 제작

        // - 길드던전
        m_popGuildCtrl.GuildDungeonListEvent += SendGuildDungeonList;                       // 던전 목록
        m_popGuildCtrl.GuildDungeonInfoEvent += SendGuildDungeonInfo;                       // 던전 정보
        m_popGuildCtrl.GuildDungeonEnterEvent += SendGuildDungeonEnter;                     // 던전 입장

        // - 길드창고
        m_popGuildCtrl.GuildProductListEvent += SendGuildProductList;                       // 창고 목록
        m_popGuildCtrl.GuildProductBuyEvent += SendGuildProductBuy;                         // 창고 상품 구매

        // - Method 호출
        m_popGuildCtrl.ToastingEvent += DisplayToastMessage;                                // Toast 메시지
        m_popGuildCtrl.PlaySoundEvent += PlaySound;                                         // 사운드 출력
        m_popGuildCtrl.InquiryCharacterEvent += InquiryCharacter;                           // 1:1 유저 조회
        m_popGuildCtrl.GoWhisperEvent += GoWhisper;                                         // 속삭이기
        m_popGuildCtrl.SetPopupPageEvent += SetPopupPage;                                   // 팝업 하단 버튼 제어

        // 버튼 이벤트
        Button btn = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        // Listeners run in the order they were added, so the button sound plays before the close.
        btn.onClick.AddListener(PlayButtonSound);                                           // Button Sound
        btn.onClick.AddListener(OnCloseGuildPopup);

        // PopupClear calls CloseGuildPopup directly and skips the m_nPopup reset done by
        // OnCloseGuildPopup. OpenConfigPopup covers this by zeroing m_nPopup itself.
        PopupClear += CloseGuildPopup;

        TurnBottomGridButton(ContentsNotice.Guild, false);

        // m_nPopup is 2200 while the guild popup is open, compared with 1000 for game settings.
        m_nPopup = 2200;
        // The main camera's culling mask at open time is saved in m_nCurMask.
        m_nCurMask = Camera.main.cullingMask;

        // This call comes last, after every event is wired, so any event raised during OpenGuild
        // already has a handler.
        m_popGuildCtrl.OpenGuild(10, 0);
    }

    /// <summary>
    /// 길드 팝업 닫기
    /// </summary>
    public void OnCloseGuildPopup()
    {
        // m_nPopup is reset only on this button path. The popup itself is then torn down by
        // CloseGuildPopup, the same method PopupClear calls.
        m_nPopup = 0;
        CloseGuildPopup();
    }

}

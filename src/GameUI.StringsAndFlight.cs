/*
 * Part of the GameUI class that fills HUD labels with localized strings from Config.instance.Dic,
 * wires button listeners, and drives flight, pet-riding and bottom-menu visuals. InitString writes
 * text to fixed child paths under panels held in GameUI fields and rebinds click handlers. It also
 * shows or hides event buttons by comparing event windows with the server time. The flight methods
 * turn results from the player's control object into toasts, and resize or animate gauges under
 * the bottom notice panel. Riding shares m_fRideButtonTime, m_nRideCount and the easterEgg1
 * coroutine handle. The bottom menu hooks CloseBottomMenu into the PopupClear event while it is
 * open, and that handler removes itself when it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameUI : MonoBehaviour
{
    /// <summary>
    /// Every label is reached by a hard-coded path under a panel field, so those fields must be
    /// assigned before this runs. If a path is renamed in the scene, Transform.Find returns null
    /// and the GetComponent call after it throws. Any button wiring later in the method then never
    /// happens.
    /// </summary>
    void InitString()
    {
        // 바텀 메뉴
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuCharacter/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_010"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuAchieve/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_011"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuFriends/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_014"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuGuild/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_007"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuRanking/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_013"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuIllust/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_015"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuEssense/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_077"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuPets/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_016"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuGameSetting/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_025"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuRefinery/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_006"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Default/ButtonMenuInventory/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_009"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Default/ButtonMenuMarket/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_019"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Default/ButtonMenuFly/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_055"];
        ((RectTransform)m_trnfPanelMenuBottom.Find("Grid/ButtonMenuCostume/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_076"];

        // Server Mode 에 따른 문자열
        if (Config.instance.CurrentMode == (int)Config.ServerMode.GOOGLE_PLAY)
        {
            // The Google Play button is only switched on in GOOGLE_PLAY server mode. In any other
            // mode it is left in whatever state the scene gives it.
            Transform trnfPanelGooglePlayButton = m_trnfPanelMenuBottom.Find("Grid/ButtonGooglePlayGame");
            trnfPanelGooglePlayButton.gameObject.SetActive(true);
            trnfPanelGooglePlayButton.Find("Menu/Text").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_073"];
            Button buttonEvent = trnfPanelGooglePlayButton.Find("Menu").GetComponent<Button>();
            // Clearing first lets InitString run again without stacking a second ShowAchievement
            // handler. RemoveAllListeners only removes listeners added from script, so handlers
            // set in the Inspector stay.
            buttonEvent.onClick.RemoveAllListeners();
            buttonEvent.onClick.AddListener(ShowAchievement);
        }

        // Canvas-Base-PanelCharacterInfo
        ((RectTransform)m_trnfPanelCharacterInfo.transform.Find("SliderHp/TextHP")).GetComponent<Text>().text = Config.instance.Dic["A03_TXT_362"];
        ((RectTransform)m_trnfPanelCharacterInfo.transform.Find("SliderMp/TextMP")).GetComponent<Text>().text = Config.instance.Dic["A03_TXT_363"];

        // Canvas-Base-PanelMenuLeftTop
        ((RectTransform)m_trnfPanelMenuLeftTop.Find("Grid/ButtonMenuArena/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_022"];
        ((RectTransform)m_trnfPanelMenuLeftTop.Find("Grid/ButtonMenuTraining/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_023"];
        ((RectTransform)m_trnfPanelMenuLeftTop.Find("Grid/ButtonMenuDungeon/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_021"];

        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuRewards/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_018"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSwap/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_041"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSelect/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_042"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuGrowth/Text")).GetComponent<Text>().text = Config.instance.Dic["A25_NAME_001"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuAssignment/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_050"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuQuests/Menu/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_017"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSpecialEvent/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_064"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonNewServerEvent/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_053"];
        ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuExchange/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_005"];

        // hot time 상자뽑기 일때만 환전 버튼을 보이게 한다.
        if (IsMenuActivated((int)GameMenu.TIME_LIMITED_COIN))
        {
            ((RectTransform)m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuExchange")).gameObject.SetActive(true);
        }

        // GameObject.Find only sees active objects, so Canvas2 must exist and be active at this
        // point. If not, the coupon popup lookups below throw.
        Transform trnfPopup = GameObject.Find("Canvas2").transform.Find("PanelCoupon/PopupBackground");

        // The notice button's visibility simply follows Config.instance.IsVisibleFriend.
        m_trnfPanelMenuRight.Find("ImageSubMenu/ButtonMenuNotice").gameObject.SetActive(Config.instance.IsVisibleFriend);
        // Each event counts as live when StartTime ≤ server now ≤ RewardEndTime, with both ends
        // inclusive. Because && binds tighter than ||, each start/end pair is tested together.
        // Example: Start 10:00, RewardEnd 18:00 and now 18:00 gives two CompareTo results of ≤0
        // and ≥0, so the button shows. The last clause shows it when any cashback entry's
        // EventDate falls on the server's current calendar day.
        m_trnfPanelMenuRightTop.Find("Grid/ButtonNewServerEvent").gameObject.SetActive(Config.instance.LevelUpMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && Config.instance.LevelUpMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0 ||
                                                                                       Config.instance.BossSlayerEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && Config.instance.BossSlayerEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0 ||
                                                                                       Config.instance.ChargeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && Config.instance.ChargeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0 ||
                                                                                       Config.instance.ConsumeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && Config.instance.ConsumeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0 ||
                                                                                       Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EventDate.Date == Config.instance.GameConfig.GetCurrentServerTime().Date) != null);
        // Unlike the button above, the special event button is switched on unconditionally.
        m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSpecialEvent").gameObject.SetActive(true);
        ((RectTransform)trnfPopup.Find("ImageTitle/Text")).GetComponent<Text>().text = Config.instance.Dic["A33_NAME_001"];
        ((RectTransform)trnfPopup.Find("ImageBg/TextContent")).GetComponent<Text>().text = Config.instance.Dic["A33_TXT_001"];
        ((RectTransform)trnfPopup.Find("Buttons/Button0/Text")).GetComponent<Text>().text = Config.instance.Dic["A33_BTN_001"];

        // Button0 sends the coupon, and Button1 and the close icon both route to CloseCouponPopup.
        // Each is cleared before binding, for the same reason as above.
        Button buttonSendCoupon = ((RectTransform)trnfPopup.Find("Buttons/Button0")).GetComponent<Button>();
        buttonSendCoupon.onClick.RemoveAllListeners();
        buttonSendCoupon.onClick.AddListener(SendCoupon);

        ((RectTransform)trnfPopup.Find("Buttons/Button1/Text")).GetComponent<Text>().text = Config.instance.Dic["A33_BTN_002"];

        // Button1 and ButtonClose below share one handler, so both close paths behave the same.
        Button buttonClosePopup = ((RectTransform)trnfPopup.Find("Buttons/Button1")).GetComponent<Button>();
        buttonClosePopup.onClick.RemoveAllListeners();
        buttonClosePopup.onClick.AddListener(CloseCouponPopup);

        Button buttonClose = ((RectTransform)trnfPopup.Find("ButtonClose")).GetComponent<Button>();
        buttonClose.onClick.RemoveAllListeners();
        buttonClose.onClick.AddListener(CloseCouponPopup);

        // 메뉴 1페이지
        ((RectTransform)m_trnfPanelQuest.Find("ImageTitle/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_002"];
        ((RectTransform)m_trnfPanelQuest.Find("ImageQuest1/QuestCompleteText/Image/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_065"];
        ((RectTransform)m_trnfPanelQuest.Find("ImageQuest1/NewQuestText/Image/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_066"];
        OnValueChangedAutoPlay();

        // 메뉴 2페이지
        ((RectTransform)m_trnfPanelMenuRightBottom1.Find("Grid/ButtonMenuExchange/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_005"];
        ((RectTransform)m_trnfPanelMenuRightBottom1.Find("Grid/ButtonMenuWarehouse/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_008"];
        ((RectTransform)m_trnfPanelMenuRightBottom1.Find("Grid/ButtonMenuMarket/Text")).GetComponent<Text>().text = Config.instance.Dic["A23_BTN_011"];

        // 경고창
        ((RectTransform)m_trnfPanelWarning.Find("Warnings/ButtonWarning1/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_030"];
        ((RectTransform)m_trnfPanelWarning.Find("Warnings/ButtonWarning2/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_031"];
        ((RectTransform)m_trnfPanelWarning.Find("Warnings/ButtonWarning3/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_032"];
        ((RectTransform)m_trnfPanelWarning.Find("Warnings/ButtonWarning4/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_033"];
        ((RectTransform)m_trnfPanelWarning.Find("Warnings/ButtonWarning5/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_082"];

        // 선택 키
        ((RectTransform)m_trnfPanelGame.Find("TargetPlayer/ImageMenu/ImageBg/ButtonCharInfo/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_044"];
        ((RectTransform)m_trnfPanelGame.Find("TargetPlayer/ImageMenu/ImageBg/ButtonWhisper/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_045"];
        ((RectTransform)m_trnfPanelGame.Find("TargetPlayer/ImageMenu/ImageBg/ButtonInvite/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_046"];
        ((RectTransform)m_trnfPanelGame.Find("TargetPlayer/ImageMenu/ImageBg/ButtonTrade/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_047"];

        ((RectTransform)m_trnfPanelGame2.Find("ImageEqmpt/Button/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_029"];
        ((RectTransform)m_trnfPanelGame2.Find("ImageEqmpt/BattlePower/Text0")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_006"];
        ((RectTransform)m_trnfPanelGame2.Find("ImageMarble/Button/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_063"];

        // 구슬 강화 확인
        Button buttonUseOneMarble = ((RectTransform)m_trnfPanelGame2.Find("ImageMarble/Button")).GetComponent<Button>();
        // Cleared first so a repeated InitString still leaves a single OnUseOneMarbleHandler per
        // click.
        buttonUseOneMarble.onClick.RemoveAllListeners();
        buttonUseOneMarble.onClick.AddListener(OnUseOneMarbleHandler);

        ((RectTransform)m_trnfPanelBottomMenuNotice.Find("Layout/PanelFallingGauge/Background/GaugeText")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_112"];

        // 죽으면 나타나는 UI
        ((RectTransform)m_trnfPanelDead.Find("ButtonHp/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_029"];
        ((RectTransform)m_trnfPanelDead.Find("ButtonSafe/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_030"];
        ((RectTransform)m_trnfPanelDead.Find("Title/Text1")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_031"];
        ((RectTransform)m_trnfPanelDead.Find("Title/Text2")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_032"];
        ((RectTransform)m_trnfPanelDead.Find("Text01")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_096"];
        ((RectTransform)m_trnfPanelDead.Find("AutoRevive/Text0")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_158"];
        ((RectTransform)m_trnfPanelDead.Find("AutoRevive/Text1")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_165"];
        ((RectTransform)m_trnfPanelDead.Find("Image2/Text1")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_163"];
        ((RectTransform)m_trnfPanelDead.Find("Image2/TextNone")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_164"];

        // 전장에서 죽었을 때 UI
        ((RectTransform)m_trnfPanelDeadInBattlefield.Find("Title/Text1")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_031"];
        ((RectTransform)m_trnfPanelDeadInBattlefield.Find("Title/Text2")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_032"];

        // 포션
        ((RectTransform)m_trPanelPotion.Find("Background/TextTitle")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_177"];
        ((RectTransform)m_trPanelPotion.Find("Background/ScrollView/TextNoPotion")).GetComponent<Text>().text = Config.instance.Dic["A02_TXT_180"];

        // 전장 입장
        for (int count = 0; count < Config.instance.PvpModeList.Count; count++)
        {
            ((RectTransform)m_trnfPanelPvpMode.Find(string.Format("PvpModeList/PvpMode{0}/Text", count))).GetComponent<Text>().text = Config.instance.PvpModeList[count].Description;
            ((RectTransform)m_trnfPanelPvpMode.Find(string.Format("PvpModeList/PvpMode{0}/PvpButton{0}/Text", count))).GetComponent<Text>().text = Config.instance.PvpModeList[count].Name;
        }
        ((RectTransform)m_trnfPanelPvpMode.Find("PvpModeList/PvpMode2")).gameObject.SetActive(false);

        // HelpButton
        Transform trnfHelpButton = m_trnfPanelGame.Find("HelpMessage");
        // InfoPeng is a child of HelpMessage, and both buttons open the same DisplayHelpPopup.
        Transform trnfPengHelpButton = trnfHelpButton.Find("InfoPeng");

        Button helpButton = trnfHelpButton.GetComponent<Button>();
        Button pengButton = trnfPengHelpButton.GetComponent<Button>();

        helpButton.onClick.RemoveAllListeners();
        helpButton.onClick.AddListener(DisplayHelpPopup);

        pengButton.onClick.RemoveAllListeners();
        pengButton.onClick.AddListener(DisplayHelpPopup);
    }

    /// <summary>
    /// Each call adds another subscription to OnClickNotice and OnMissionUpdated with no removal.
    /// It is therefore meant to run once per GameUI, or every notice click would trigger twice.
    /// </summary>
    void InitializeMissionNotice()
    {
        m_missionTimeNoticeCtrl = m_trnfCanvas.Find("PanelBottomNotice/Layout/PanelMissionTimeNotice").GetComponent<FlightMissionControl>();
        ((RectTransform)m_missionTimeNoticeCtrl.transform.Find("Message/Button/Text")).GetComponent<Text>().text = Config.instance.Dic["A02_BTN_071"];

        // Clicking the notice calls back with the mission type, and OpenClickMissionNotice maps
        // that type to an action.
        m_missionTimeNoticeCtrl.OnClickNotice += OpenClickMissionNotice;
        m_missionTimeNoticeCtrl.OnMissionUpdated += UpdateTrainingNotice;
    }

    /// <summary>
    /// Ankou tomb and trade ship enter a flight dungeon with the matching MissionType id. The other
    /// four types call their Send…Info methods with true. A type not listed here does nothing.
    /// </summary>
    void OpenClickMissionNotice(FlightMissionControl.MissionNoticeType missionType)
    {
        switch (missionType)
        {
            case FlightMissionControl.MissionNoticeType.AnkouTomb:
                EnterFlightDungeon((int)MissionType.ANKOU);
                break;
            case FlightMissionControl.MissionNoticeType.BossAnnihilation:
                SendBossAnnihilationInfo(true);
                break;
            case FlightMissionControl.MissionNoticeType.TradeShip:
                EnterFlightDungeon((int)MissionType.CARGO);
                break;
            case FlightMissionControl.MissionNoticeType.Arena:
                SendArenaInfo(true);
                break;
            case FlightMissionControl.MissionNoticeType.TeamBattleField:
                SendTeamBattlefieldInfo(true);
                break;
            case FlightMissionControl.MissionNoticeType.GuildBattleField:
                SendGuildBattlefieldInfo(true);
                break;
        }
    }

    // 비행 버튼 토글
    public void ChangeFlyingButton(bool isFlying)
    {
        // The On and Off images are always opposite, with On visible while grounded. The label
        // switches to A02_BTN_068 while flying and back to A02_BTN_055, the key InitString also
        // uses.
        m_trnfPanelMenuBottom.Find("Default/ButtonMenuFly/On").gameObject.SetActive(!isFlying);
        m_trnfPanelMenuBottom.Find("Default/ButtonMenuFly/Off").gameObject.SetActive(isFlying);
        ((RectTransform)m_trnfPanelMenuBottom.Find("Default/ButtonMenuFly/Text")).GetComponent<Text>().text = (isFlying ? Config.instance.Dic["A02_BTN_068"] : Config.instance.Dic["A02_BTN_055"]);
    }

    // 비행 버튼 클릭
    public void OnClickFlyingButton()
    {
        // Nothing happens outside a game scene, or while the selected character has a fly dungeon
        // set, meaning any nonzero SelectedFlyDungeon.
        if (InGameController.Inst == null || Config.instance.SelectedPlayCharacter.SelectedFlyDungeon != 0)
        {
            return;
        }

        // FindPlayer's result is used without a null check, so this path assumes the local player
        // exists whenever InGameController.Inst does.
        CPlayerObject pc = InGameController.Inst.FindPlayer();
        // Auto-play is stopped before the flight request, even if the request is then refused.
        pc.playerControl.StopAuto(false);

        // The request is always the opposite of the current IsFlying state, so one button handles
        // both take-off and landing.
        int flightCanResult = pc.playerControl.Fly(!Config.instance.SelectedPlayCharacter.IsFlying, false);
        // Codes 0, 1 and 5 return silently, and 2, 3, 4, 6 and 7 each show a top toast with their
        // own string. Any other code is ignored.
        switch (flightCanResult)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                // 입장 1시간 지난 공중 등에서는 날 수 없음
                DisplayToastMessage(Config.instance.Dic["A02_TXT_092"], ToastType.Normal, ToastPosition.Top);
                break;
            case 3:
                // 길드전에서는 사용할 수 없음
                DisplayToastMessage(Config.instance.Dic["A02_TXT_093"], ToastType.Normal, ToastPosition.Top);
                break;
            case 4:
                // 내려서 하세요
                DisplayToastMessage(Config.instance.Dic["A02_TXT_094"], ToastType.Normal, ToastPosition.Top);
                break;
            case 5:
                break;
            case 6:
                DisplayToastMessage(Config.instance.Dic["A02_TXT_098"], ToastType.Normal, ToastPosition.Top);
                break;
            case 7:
                DisplayToastMessage(Config.instance.Dic["A31_TXT_038"], ToastType.Normal, ToastPosition.Top);
                break;
        }

    }

    // 비행 캐스팅 시작
    public void StartFlyCasting()
    {
        // Callers are expected to use StartFlyCasting, then UpdateFlyCasting each step, then
        // EndFlyCasting. All three act on the same PanelCastingGauge.
        Transform trnfPanelGauge = m_trnfPanelBottomMenuNotice.Find("Layout/PanelCastingGauge");
        trnfPanelGauge.gameObject.SetActive(true);
    }

    // 비행 Casting 업데이트
    public void UpdateFlyCasting(float nMax, float nCurrent)
    {
        RectTransform gauge = m_trnfPanelBottomMenuNotice.Find("Layout/PanelCastingGauge/Background/Image").GetComponent<RectTransform>();
        // The fill width scales linearly to a 472-unit full bar, and the current height is kept.
        // Example: nCurrent 1.5 and nMax 3 give 0.5 × 472 = 236. nCurrent above nMax overflows
        // past 472. nMax of zero gives an infinite or NaN width.
        Vector2 widthHeight = new Vector2((nCurrent / nMax) * 472.0f, gauge.rect.height);
        gauge.sizeDelta = widthHeight;
    }

    // 비행 캐스팅 종료
    public void EndFlyCasting()
    {
        Transform trnfPanelGauge = m_trnfPanelBottomMenuNotice.Find("Layout/PanelCastingGauge");
        trnfPanelGauge.gameObject.SetActive(false);
    }

    // 자유 낙하 종료 카운트다운 시작
    public void StartCountDownEndFly()
    {
        // Each call starts a separate coroutine, and no handle to it is kept here.
        StartCoroutine(CountDownEndFlyCoroutine());
    }

    IEnumerator CountDownEndFlyCoroutine()
    {
        // The countdown lasts 5 seconds of scaled game time, since it is reduced by
        // Time.deltaTime.
        float maxTime = 5.0f;

        Transform trnfPanelGauge = m_trnfPanelBottomMenuNotice.Find("Layout/PanelFallingGauge");
        trnfPanelGauge.gameObject.SetActive(true);

        RectTransform rtrnfShake = trnfPanelGauge.Find("Background").GetComponent<RectTransform>();
        // The starting position is saved because the shake below overwrites anchoredPosition every
        // frame.
        Vector2 originalAnchordPos = rtrnfShake.anchoredPosition;

        Image gauge = trnfPanelGauge.Find("Background/Image").GetComponent<Image>();
        Text mainText = trnfPanelGauge.Find("Background/MainText").GetComponent<Text>();
        gauge.fillAmount = 1.0f;

        float remainTime = maxTime;

        // The text shows the seconds rounded up, and the bar empties linearly. Example: remainTime
        // 4.2 shows "5" and a fill of 4.2/5 = 0.84, while 0.3 shows "1" and 0.06. The loop ends on
        // the first frame remainTime drops below zero.
        while (remainTime >= 0f)
        {
            mainText.text = string.Format(Config.instance.Dic["A02_TXT_101"], Mathf.Ceil(remainTime).ToString());
            gauge.fillAmount = (remainTime / maxTime);

            // The jitter is a random point within 2 units of zero, not of the saved position.
            // Restoring originalAnchordPos afterwards is what puts the panel back.
            rtrnfShake.anchoredPosition = UnityEngine.Random.insideUnitCircle * 2.0f;

            // The coroutine waits one frame, then subtracts that frame's deltaTime. The first
            // frame therefore always shows the full 5 seconds.
            yield return null;
            remainTime -= Time.deltaTime;
        }

        // The panel is put back in place before hiding, so the next countdown starts from the
        // correct position.
        rtrnfShake.anchoredPosition = originalAnchordPos;
        trnfPanelGauge.gameObject.SetActive(false);
    }

    // 펫에 탑승
    public void TogglePetRideButton()
    {
        // A character with zero or negative HP cannot mount or dismount.
        if (Config.instance.SelectedPlayCharacter.Hp <= 0)
        {
            return;
        }

        // Presses are debounced by 0.25 s of real time, which time scale does not affect. Example:
        // an accepted press at 10.00 s blocks presses until after 10.25 s. Presses in that gap are
        // dropped without feedback.
        if (m_fRideButtonTime < Time.realtimeSinceStartup)
        {
            if (!Config.instance.SelectedPlayCharacter.IsRiding)
            {
                RidePet();
            }
            else
            {
                UnRidePet();
            }

            // The cooldown is set after an accepted press whether riding succeeded or not.
            m_fRideButtonTime = Time.realtimeSinceStartup + 0.25f;
        }
    }

    /// <summary>
    /// true shows Background_On and label A02_BTN_062. false shows Background_Off and A02_BTN_061.
    /// </summary>
    public void UpdateRidePetButton(bool flag)
    {
        m_trnfPanelMenuBottom.Find("Default/ButtonMenuPetRide/Background_Off").gameObject.SetActive(!flag);
        m_trnfPanelMenuBottom.Find("Default/ButtonMenuPetRide/Background_On").gameObject.SetActive(flag);
        ((RectTransform)m_trnfPanelMenuBottom.Find("Default/ButtonMenuPetRide/Text")).GetComponent<Text>().text = (flag ? Config.instance.Dic["A02_BTN_062"] : Config.instance.Dic["A02_BTN_061"]);
    }

    /// <summary>
    /// Only result 0 feeds the ride counter. Codes 1 and 2 show top toasts, and other codes do
    /// nothing.
    /// </summary>
    void RidePet()
    {
        if (InGameController.Inst == null)
        {
            return;
        }

        CPlayerObject player = InGameController.Inst.FindPlayer();

        if (player != null)
        {
            int result = player.playerControl.StartRidePet();

            switch (result)
            {
                case 0:
                    {
                        // The first successful ride opens a counting window instead of being
                        // counted. Later successful rides while the window is open each add one to
                        // m_nRideCount.
                        if (easterEgg1 == null)
                        {
                            easterEgg1 = StartCoroutine(EasterEgg1());
                        }
                        else
                        {
                            m_nRideCount++;
                        }
                        break;
                    }

                case 1:
                    DisplayToastMessage(Config.instance.Dic["A31_TXT_035"], ToastType.Normal, ToastPosition.Top);
                    break;
                case 2:
                    DisplayToastMessage(Config.instance.Dic["A31_TXT_032"], ToastType.Normal, ToastPosition.Top);
                    break;
            }
        }
    }

    void UnRidePet()
    {
        if (InGameController.Inst == null)
        {
            return;
        }

        CPlayerObject player = InGameController.Inst.FindPlayer();

        if (player != null)
        {
            player.playerControl.EndRidePet();
        }
    }

    /// <summary>
    /// Shows the EASTER_DESC_0001 toast if m_nRideCount reaches 4 within a 4 second scaled-time
    /// window. Since the opening ride is not counted, that means five successful rides in all.
    /// Example: with the 0.25 s debounce, a ride and unride take at least 0.5 s, so rides at 0,
    /// 0.5, 1.0, 1.5 and 2.0 s would trigger it.
    /// </summary>
    IEnumerator EasterEgg1()
    {
        float remainTime = 4.0f;

        while (remainTime > 0f)
        {
            if (m_nRideCount >= 4)
            {
                DisplayToastMessage(Config.instance.Dic["EASTER_DESC_0001"], ToastType.Normal, ToastPosition.Top);
                m_nRideCount = 0;

                // Clearing the handle lets the next successful ride open a fresh window.
                easterEgg1 = null;
                yield break;
            }

            yield return null;
            remainTime -= Time.deltaTime;
        }

        // On timeout the count and handle are reset, so partial counts never carry into the next
        // window.
        m_nRideCount = 0;
        easterEgg1 = null;
    }

    /// <summary>
    /// Runs through PopupClear while the bottom menu is open and unsubscribes itself at once, so it
    /// acts only once per opening. Setting Toggle.isOn raises that toggle's onValueChanged event.
    /// </summary>
    void CloseBottomMenu()
    {
        PopupClear -= CloseBottomMenu;

        ((RectTransform)m_trnfJoystickImg).gameObject.SetActive(true);
        ((RectTransform)m_trnfPanelChat).gameObject.SetActive(true);

        m_trnfPanelMenuBottom.Find("Toggle").GetComponent<Toggle>().isOn = false;
    }

    /// <summary>
    /// m_bBottomMenuOpen mirrors the toggle on every change. Opening swaps the Default button row
    /// for the full Grid and hides the joystick and chat. It also hides the toggle itself, so
    /// closing then comes through PopupClear calling CloseBottomMenu. Closing is handed to the
    /// CloseBottomGridMenu coroutine with the same toggle.
    /// </summary>
    public void OnValueChangedBottomMenu()
    {
        Toggle menu = m_trnfPanelMenuBottom.Find("Toggle").GetComponent<Toggle>();

        m_bBottomMenuOpen = menu.isOn;

        if (menu.isOn)
        {
            // While open, any PopupClear invocation also closes this menu.
            PopupClear += CloseBottomMenu;

            // 조이스틱 위치 초기화
            ((RectTransform)m_trnfJoystickImg).GetComponent<CJoyStick>().Reset();

            m_trnfPanelMenuBottom.Find("Background").gameObject.SetActive(true);
            m_trnfPanelMenuBottom.Find("Image").gameObject.SetActive(true);
            m_trnfPanelMenuBottom.Find("Grid").gameObject.SetActive(true);
            m_trnfPanelMenuBottom.Find("Default").gameObject.SetActive(false);

            ((RectTransform)m_trnfJoystickImg).gameObject.SetActive(false);
            ((RectTransform)m_trnfPanelChat).gameObject.SetActive(false);

            // In the Town scene the first right-bottom panel is hidden. In any other scene the
            // second one is hidden and hero skills are refreshed.
            if (SceneManager.GetActiveScene().name.Equals("Town") == true)
            {
                ((RectTransform)m_trnfPanelMenuRightBottom1).gameObject.SetActive(false);
            }
            else
            {
                ((RectTransform)m_trnfPanelMenuRightBottom2).gameObject.SetActive(false);
                UpdateHeroSkills();
            }

            // The toggle is hidden last, after the menu panels have been switched over.
            menu.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(CloseBottomGridMenu(menu));
        }
    }
}

/*
 * Sets up the in-game interface and keeps part of it refreshed. Init creates the GameUIController,
 * finds the cameras and shared controls, applies the saved quality preset and resets the ping
 * statistics. InitializeGameUI caches the canvas panels, loads HUD prefabs, builds a text pool and
 * wires quest, menu, chapter and scene-change events. The coroutines load popup prefabs and pool
 * templates, show network figures each second and poll notice flags every two seconds. Ping
 * statistics live on Config.instance and are shared between StartTimer and InitPingData, and
 * OnDestroy undoes the MainQuest and chat subscriptions that InitializeGameUI made.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using ClientCommon;

public partial class GameUI : MonoBehaviour
{
    /// <summary>
    /// Coroutine that loads the four popup panel prefabs and five pooled display templates one
    /// after another, waiting on each asynchronous bundle request before starting the next. Each
    /// popup panel gets its font applied as soon as it arrives, while the pooled templates get
    /// theirs in one pass at the end.
    /// </summary>
    private System.Collections.IEnumerator StartLoadResources()
    {
        // Reused for every request, so each asset must be read out of it before the next request
        // is assigned.
        AssetBundleRequest resReq;

        resReq = Config.instance.GetAssetBundleFromDic("gui_popupcharacter").LoadAssetAsync<GameObject>("PanelPopupCharacter");
        yield return resReq;
        m_objPopCharc = resReq.asset as GameObject;
        Config.instance.SetObjectFont(m_objPopCharc);

        resReq = Config.instance.GetAssetBundleFromDic("gui_popupdungeon").LoadAssetAsync<GameObject>("PanelPopupDungeon");
        yield return resReq;
        m_objPopDgn = resReq.asset as GameObject;
        Config.instance.SetObjectFont(m_objPopDgn);

        resReq = Config.instance.GetAssetBundleFromDic("gui_training").LoadAssetAsync<GameObject>("PanelPopupTraining");
        yield return resReq;
        m_objPopTrn = resReq.asset as GameObject;
        Config.instance.SetObjectFont(m_objPopTrn);

        resReq = Config.instance.GetAssetBundleFromDic("gui_reward").LoadAssetAsync<GameObject>("PanelPopupReward");
        yield return resReq;
        m_objPopRwd = resReq.asset as GameObject;
        Config.instance.SetObjectFont(m_objPopRwd);

        // Emptied before filling so a second run of this coroutine starts from an empty set of
        // keys rather than adding the same keys again.
        Config.instance.GuiPoolList.Clear();

        resReq = Config.instance.GetAssetBundleFromDic("gui_popupcharacter").LoadAssetAsync<GameObject>("Display0");
        yield return resReq;
        // The same bundle is fetched again by name here, so the character popup panel and its
        // display templates share one loaded bundle.
        Config.instance.GuiPoolList.Add("popChDisp0", resReq.asset as GameObject);

        resReq = Config.instance.GetAssetBundleFromDic("gui_popupcharacter").LoadAssetAsync<GameObject>("Display1");
        yield return resReq;
        Config.instance.GuiPoolList.Add("popChDisp1", resReq.asset as GameObject);

        resReq = Config.instance.GetAssetBundleFromDic("gui_popupcharacter").LoadAssetAsync<GameObject>("PanelPopupCharacterPopup");
        yield return resReq;
        Config.instance.GuiPoolList.Add("popChPop", resReq.asset as GameObject);

        resReq = Config.instance.GetAssetBundleFromDic("gui_reward").LoadAssetAsync<GameObject>("Display0");
        yield return resReq;
        Config.instance.GuiPoolList.Add("popRwdDisp0", resReq.asset as GameObject);

        resReq = Config.instance.GetAssetBundleFromDic("gui_reward").LoadAssetAsync<GameObject>("Display4");
        yield return resReq;
        Config.instance.GuiPoolList.Add("popRwdDisp4", resReq.asset as GameObject);

        // Runs only after all five templates are in GuiPoolList, so every entry gets the font.
        Config.instance.SetGUIPoolFont();
    }

    /// <summary>
    /// Endless coroutine that writes the round-trip time, queued incoming and outgoing command
    /// counts and m_sFps into the joystick image's Text once per second. It relies on
    /// m_trnfJoystickImg having been assigned by InitializeGameUI.
    /// </summary>
    private System.Collections.IEnumerator StartTimer()
    {
        // Number of one-second samples in a window, so statistics cover roughly 100 seconds before
        // they are reset.
        int nSendCount = 100;

        while (true)
        {
            // Produces text such as "85 I:0 O:2 30" for an 85 ms round trip, 0 incoming, 2
            // outgoing and an FPS text of 30.
            string sFmt = "{0} I:{1} O:{2} {3}";

            yield return new WaitForSeconds(1);

            int nRoundTripTime = PhotonEngine.Instance.Peer.RoundTripTime;

            m_trnfJoystickImg.Find("Text").GetComponent<Text>().text
                = string.Format(sFmt,
                    nRoundTripTime.ToString(),
                    PhotonEngine.Instance.Peer.QueuedIncomingCommands.ToString(),
                    PhotonEngine.Instance.Peer.QueuedOutgoingCommands.ToString(),
                    m_sFps
                );

            // Running maximum, starting at 0 after InitPingData, so the first sample always raises
            // it.
            if(Config.instance.MaxPingTime < nRoundTripTime)
            {
                Config.instance.MaxPingTime = nRoundTripTime;
            }

            // Running minimum, starting at 9999999, so the first realistic sample always lowers
            // it.
            if(Config.instance.MinPingTime > nRoundTripTime)
            {
                Config.instance.MinPingTime = nRoundTripTime; 
            }

            Config.instance.PingTimeList.Add(nRoundTripTime);

            // Equality is enough because the list grows by exactly one per loop and is cleared
            // here when it reaches 100.
            if(Config.instance.PingTimeList.Count == nSendCount)
            {
                int nTot = 0;
                float fAvg = 0.0f;

                for (int i = 0; i < Config.instance.PingTimeList.Count; i++)
                {
                    nTot += Config.instance.PingTimeList[i];
                }

                // Multiplying by 1.0f forces float division, e.g. a total of 8550 over 100 samples
                // gives 85.5 rather than 85.
                fAvg = nTot*1.0f / (nSendCount);

                // Clears max, min and samples so the next window begins fresh.
                InitPingData();
            }
        } //end of while
    }

    /// <summary>
    /// Endless coroutine that shows the bottom menu's notice mark whenever any entry of
    /// _isShowingNotice is true, checking every two seconds.
    /// </summary>
    private System.Collections.IEnumerator CheckContentsNotice()
    {
        int i = 0;

        while(true)
        {
            m_trnfPanelMenuBottom.Find("Toggle/Background/ContentsNoticeMark").gameObject.SetActive(false);

            for(i = 0; i < _isShowingNotice.Length;i++)
            {
                // Stops at the first true flag, leaving i below the array length; if none is set
                // the loop ends with i equal to the length, which the next test uses.
                if (_isShowingNotice[i])
                    break;
            }

            if (i != _isShowingNotice.Length)
                m_trnfPanelMenuBottom.Find("Toggle/Background/ContentsNoticeMark").gameObject.SetActive(true);
            else
                m_trnfPanelMenuBottom.Find("Toggle/Background/ContentsNoticeMark").gameObject.SetActive(false);

            yield return new WaitForSeconds(2.0f);
        }

    }

    /// <summary>
    /// Passes the ping figures to the controller, which does the sending.
    /// </summary>
    private void SendPingLogAdd(int nMax, int nMin, float fAvg)
    {
        _controller.SendPingLogAdd(nMax,nMin,fAvg);
    }

    /// <summary>
    /// Must run before InitializeGameUI's chapter event fires, because a handler wired there writes
    /// to _controller.
    /// </summary>
    public void Init()
    {
        _controller = new GameUIController(this);

        // Set Cameras
        UICamera1 = GameObject.Find("UI Camera").GetComponent<Camera>();
        UICamera2 = GameObject.Find("UI Camera2").GetComponent<Camera>();

        m_chatCtrl = GameObject.Find("Canvas/PanelChat").GetComponent<ChatControl>();
        
        m_toastCtrl = GameObject.Find("Canvas2/Toast Panel").GetComponent<ToastControl>();

        m_loadingCtrl = FindObjectOfType<LoadingControl>();

        // Starts the frame with disassembly checking off and movement allowed.
        DisassembleCheck = false;

        IsMovable = true;

        // Boss Annihilation
        m_BossAnnihilationUserDic = new Dictionary<int, HeroDamageRanking>();
        m_BossAnnihilationRankingList = new List<HeroDamageRanking>();

        // initialize sound system
        if (!SoundController.Instance.Initialized)
        {
            SoundController.Instance.Initialize();
        }

        // Turns vertical sync off so Application.targetFrameRate takes effect.
        QualitySettings.vSyncCount = 0;

        // Reads the saved preset, defaulting to 2 when none is stored; values outside 0 to 3 match
        // no case and leave quality, frame rate and resolution as they were. Presets 2 and 3 share
        // quality level 3 and differ only in frame rate and resolution.
        switch (PlayerPrefs.GetInt("QualityLevelId", 2))
        {
            case 0: //최저
                QualitySettings.SetQualityLevel(0);
                Application.targetFrameRate = 24;
                Screen.SetResolution(1280, 720, true);
                break;
            case 1: //보통
                QualitySettings.SetQualityLevel(2);
                Application.targetFrameRate = 24;
                Screen.SetResolution(1280, 720, true);
                break;
            case 2: //높음
                QualitySettings.SetQualityLevel(3);
                Application.targetFrameRate = 30;
                Screen.SetResolution(1280, 720, true);
                break;
            case 3: //최고
                QualitySettings.SetQualityLevel(3);
                Application.targetFrameRate = 60;
                Screen.SetResolution(1920, 1080, true);
                break;
        }

        // Sets the ping statistics to their starting values before StartTimer samples them.
        InitPingData();
    }

    private void InitPingData()
    {
        Config.instance.MaxPingTime = 0;
        // A large starting minimum so any measured round trip replaces it.
        Config.instance.MinPingTime = 9999999;
        Config.instance.PingTimeList.Clear();
    }

    private void MuteBGM(bool isMute)
    {
        SoundController.Instance.MuteBgm(isMute);
    }

    /// <summary>
    /// Unsubscribes the same handler that InitializeGameUI added to MainQuest and removes the chat
    /// events, so the destroyed object stops receiving callbacks. The null check mirrors the one
    /// used at subscription time.
    /// </summary>
    void OnDestroy()
    {
        if (Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            Config.instance.SelectedPlayCharacter.MainQuest.UpdateMainQuest -= new MainQuest.UpdateMainQuestDelegate(OnUpdateMainQuest);
        }

        RemoveEventChatControl();
    }

    /// <summary>
    /// Caches panel transforms by name under Canvas and Canvas2, loads the HUD, chat and buff
    /// prefabs, and subscribes handlers to quest, chapter, menu activation and scene-change events.
    /// Paths passed to Find are relative to the named parent, so renaming a panel in the scene
    /// breaks the matching lookup.
    /// </summary>
    private void InitializeGameUI()
    {
        m_trnfCanvas        = GameObject.Find("Canvas").transform;

        m_trnfPanelHUD      = m_trnfCanvas.Find("PanelHUD");
        m_trnfPanelBottomMenuNotice = m_trnfCanvas.Find("PanelBottomNotice");
        m_trnfPanelCharacterInfo = m_trnfCanvas.Find("PanelCharacterInfo");
        m_trnfPanelQuest    = m_trnfCanvas.Find("PanelQuest");
        m_trnfPanelMenuBottom = m_trnfCanvas.Find("PanelMenuBottom");
        m_trnfPanelMenuRight    = m_trnfCanvas.Find("PanelMenuRight");
        m_trnfPanelMenuRightTop = m_trnfCanvas.Find("PanelMenuRightTop");
        m_trnfPanelMenuLeftTop = m_trnfCanvas.Find("PanelMenuLeftTop");
        m_trnfPanelMenuRightBottom1 = m_trnfCanvas.Find("PanelMenuRightBottom1");
        m_trnfPanelMenuRightBottom2 = m_trnfCanvas.Find("PanelMenuRightBottom2");
        // Holds the same PanelMenuRight transform as m_trnfPanelMenuRight.
        m_trnfPanelRight    = m_trnfCanvas.Find("PanelMenuRight");
        m_trnfPanelWarning  = m_trnfCanvas.Find("PanelWarning");
        m_trnfPanelMinimap  = m_trnfCanvas.Find("PanelMinimap");
        m_trnfPanelChat     = m_trnfCanvas.Find("PanelChat");
        m_trnfPanelGame     = m_trnfCanvas.Find("PanelGame");
        m_trnfPanelSkill    = m_trnfCanvas.Find("PanelSkill");
        m_trPanelPotion     = m_trnfCanvas.Find("PanelPotion");

        // Potion cooldown overlays and their count texts are looked up once here and reused by
        // later cooldown updates.
        m_goAutoPotionCoolTime = m_trnfPanelRight.Find("ToggleAutoPotion/CoolTime").gameObject;
        m_goManualPotionCoolTime = m_trnfPanelRight.Find("ButtonPotion/CoolTime").gameObject;

        m_imageAutoPotionCoolTime = m_goAutoPotionCoolTime.GetComponent<Image>();
        m_imageManualPotionCoolTime = m_goManualPotionCoolTime.GetComponent<Image>();

        m_textAutoPotionCoolTime = m_goAutoPotionCoolTime.transform.Find("TextCount").GetComponent<Text>();
        m_textManualPotionCoolTime = m_goManualPotionCoolTime.transform.Find("TextCount").GetComponent<Text>();

        m_trnfPanelDead     = m_trnfCanvas.Find("PanelDeadPopup");
        m_trnfPanelDeadInBattlefield = m_trnfCanvas.Find("PanelDeadPopupInBattlefield");
        m_trnfPanelBuff     = m_trnfCanvas.Find("PanelBuff");
        m_trnfPanelPvpMode  = m_trnfCanvas.Find("PanelPvpMode");
        m_trnfJoystickImg   = m_trnfCanvas.Find("JoystickImg");
        m_trnfPopTrainingRes = m_trnfCanvas.Find("PanelBottomNotice/Layout/PopupTrainingRes");

        m_trnfPanelPopup = m_trnfCanvas.Find("PanelPopup");

        m_trnfCanvas2       = GameObject.Find("Canvas2").transform;
        m_trnfPanelGame2    = m_trnfCanvas2.Find("PanelGame");
        this.canvas = m_trnfCanvas.gameObject.GetComponent<Canvas>();

        // These bundle loads are synchronous, unlike the coroutine loads above.
        m_trnfChatPref = Config.instance.LoadBundleAsset<GameObject>("gui_chat", "ChatItem").transform;
        m_trnfHUDPref = Config.instance.LoadBundleAsset<GameObject>("gui_game", "HUD").transform;
        m_trnfNPCHUDPref = Config.instance.LoadBundleAsset<GameObject>("gui_game", "NPCHUD").transform;
        m_trnfBuffItemPref = Config.instance.LoadBundleAsset<GameObject>("gui_game", "ToggleBuffItem").transform;
        m_trnfBuffTxtPref = Config.instance.LoadBundleAsset<GameObject>("gui_game", "TextBuff").transform;

        if (Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            Config.instance.SelectedPlayCharacter.MainQuest.UpdateMainQuest += new MainQuest.UpdateMainQuestDelegate(OnUpdateMainQuest);
        }

        AddEventChatControl();

        m_subQuestSwipeCtrl = m_trnfPanelQuest.Find("ImageQuestScroll").GetComponent<SlowSwipeCircularScroll>();
        m_subQuestSwipeCtrl.OnChangedPage += new SlowSwipeCircularScroll.ChangedPageDelegate(OnPageChangedQuest);

        m_chapterOpenCtrl = GameObject.Find("PanelChapterOpen").GetComponent<ChapterOpenControl>();
        m_chapterOpenCtrl.OnChapterOpenComplete += new ChapterOpenControl.ChapterOpenCompleteDelegate(OpenTutorial);
        m_chapterOpenCtrl.UpdateBattlePowerEvent += new ChapterOpenControl.UpdateBattlePowerDelegate(DisplayBattlePower);
        m_chapterOpenCtrl.UpdateBattlePowerEvent += new ChapterOpenControl.UpdateBattlePowerDelegate(SetBattlePower);
        // This lambda reads _controller only when the event fires, so Init has to have run by
        // then.
        m_chapterOpenCtrl.UpdateBattlePowerEvent += new ChapterOpenControl.UpdateBattlePowerDelegate(() => _controller.ChapterComplete = false);
        m_menuActivationCtrl = GameObject.Find("PanelMenuActivation").GetComponent<MenuActivationControl>();
        m_menuActivationCtrl.OnMenuActivationComplete += new MenuActivationControl.MenuActivationCompleteDelegate(UpdateChapterOpen);
        m_menuActivationCtrl.OnUpdateSubQuest += new MenuActivationControl.UpdateSubQuestDelegate(UpdateSubQuest);
        // Lambdas are subscribed directly, so the fly and pet ride buttons follow whatever bool
        // the menu control reports.
        m_menuActivationCtrl.OnUpdateCanFlying += bCanFly => m_trnfPanelMenuBottom.Find("Default/ButtonMenuFly").gameObject.SetActive(bCanFly);
        m_menuActivationCtrl.OnUpdatePetRiding += bCanPetRide => m_trnfPanelMenuBottom.Find("Default/ButtonMenuPetRide").gameObject.SetActive(bCanPetRide);
        m_menuActivationCtrl.PopupClearEvent += new MenuActivationControl.PopupClearDelegate(ClearPopup);

        m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSelect").gameObject.SetActive(true);
        m_trnfPanelMenuBottom.Find("Grid/ButtonMenuRefinery").gameObject.SetActive(true);

        m_systemMessageCtrl = m_trnfCanvas.Find("SystemMessagePanel").GetComponent<SystemMessageControl>();

        UpdateMenuActivationByQuest(false);

        m_panelTouch = GameObject.Find("PanelTouch").GetComponent<PanelTouch>();

        // 씬이 바뀔때 열려있던 HUD가 제어가 안되는 현상 방지
        ExitScene += new SceneChangeDelegate(ClearHUDs);

        ExitScene += new SceneChangeDelegate(LockMovement);
        ExitScene += new SceneChangeDelegate(ClearSoundControllerEvents);
        EnterNewScene += new SceneChangeDelegate(ReleaseMovement);
        EnterNewScene += new SceneChangeDelegate(ReActiveRevivalDeadPopupButton);
        EnterNewScene += new SceneChangeDelegate(UpdateDungeonNotice);
        EnterNewScene += new SceneChangeDelegate(UpdateTrainingNotice);

        UpdateQuestPanel += new UpdateQuestPanelDelegate(UpdateDailyQuest);
        UpdateQuestPanel += new UpdateQuestPanelDelegate(UpdateSupressionQuest);

        // Battle power is recalculated first, then set buffs are applied with toast messages, and
        // only then is the current value saved.
        Config.instance.SelectedPlayCharacter.UpdateBattlePower();
        Config.instance.SelectedPlayCharacter.UpdateSetBuff(DisplayToastMessage, true);
        SaveCurrentBattlePower();

        InitString();

        UpdateHeroSkills();
        UpdateSkillPopup();

        UpdateRidePetButton(Config.instance.SelectedPlayCharacter.IsRiding);

        InitializeMissionNotice();

        UpdateBuffs();

        // Activation numbers 15 and 16 give the main quest ids that unlock daily and suppression
        // quests.
        m_nDailyRequireQuestId = Config.instance.MenuActivationList.Find(a => a.ActivationNo == 15).RequiredMainQuestId;
        m_nSupressRequireQuestId = Config.instance.MenuActivationList.Find(a => a.ActivationNo == 16).RequiredMainQuestId;

        // Adds a GameObjectPoolManager component to this object and parents its container under
        // the canvas so pooled texts render in the UI.
        m_gameUIObjectPool = gameObject.AddComponent<GameObjectPoolManager>();

        m_gameUIObjectPool.containerTransform.SetParent(m_trnfCanvas);
        // Starts with three attack texts, three evasion texts and one critical text.
        m_gameUIObjectPool.AddObjectPoolByAssetBundle("gui_game", "AttackText", 3);
        m_gameUIObjectPool.AddObjectPoolByAssetBundle("gui_game", "EvasionText", 3);
        m_gameUIObjectPool.AddObjectPoolByAssetBundle("gui_game", "CriticalText", 1);

        UpdateUserLoadingToggleButton();

        m_trnfFlyingGauge = m_trnfPanelBottomMenuNotice.Find("Layout/StartFlying");
        // The gauge label comes from the localisation dictionary Config.instance.Dic.
        m_trnfFlyingGauge.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_130"];
        m_sliderGauge = m_trnfFlyingGauge.Find("Slider").GetComponent<Slider>();

        m_trnfFlyingGauge.gameObject.SetActive(false);

        // 부활 팝업 - 자동부활
        m_trnfPanelDead.Find("AutoRevive/Toggle").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        m_trnfPanelDead.Find("AutoRevive/Toggle").GetComponent<Toggle>().onValueChanged.AddListener((bool isOn) =>
        {
            // Stores the auto-revive choice as 1 or 0 in PlayerPrefs, so it persists between
            // sessions.
            if (isOn) PlayerPrefs.SetInt("AutoReviveId", 1);

            else PlayerPrefs.SetInt("AutoReviveId", 0);
        }
        );

        // 부활 팝업 - 마을로 가기
        m_trnfPanelDead.Find("Image2/Button").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPanelDead.Find("Image2/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            // GoToTown is called with true from the dead popup's town button.
            GoToTown(true);
        }
        );

        Transform _worldBtn = m_trnfPanelMinimap.Find("Image/ButtonTime");
        // The time button is optional, so its handler is wired only when the minimap contains it.
        if (_worldBtn != null)
        {
            Button _btn = _worldBtn.GetComponent<Button>();
            _btn.onClick.RemoveAllListeners();
            _btn.onClick.AddListener(OpenPopupTime);
        }

        // 최하단 오토 물약 버튼 비활성화
        m_trnfPanelMenuRight.Find("ToggleAutoPotion").GetComponent<Toggle>().enabled = false;

        // 물약 버튼
        m_trnfPanelMenuRight.Find("ButtonPotion").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPanelMenuRight.Find("ButtonPotion").GetComponent<Button>().onClick.AddListener(OnClickManualPotionButton);

        // 메인 캐릭터의 팝업 진입
        m_trnfCanvas.Find("PanelCharacterInfo/ImageCharacter/Button").GetComponent<Button>().onClick.RemoveAllListeners();
        // The character portrait opens the character popup with argument 0.
        m_trnfCanvas.Find("PanelCharacterInfo/ImageCharacter/Button").GetComponent<Button>().onClick.AddListener(() => OpenCharacterPopup(0));
    }
}

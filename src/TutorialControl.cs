/*
 * Runs scripted, step-by-step tutorials on top of existing popups: StartTutorial compares the
 * selected character's main quest id against m_nQuestId, picks a TutorialType, and after the
 * current frame ends Wait1FrameAndDo calls the matching scenario method. Each scenario method is a
 * switch on m_nScenarioIndex. A step opens a popup through an event, clones one of its buttons
 * onto this object with PullTargetObject, places the clone over the original, attaches the shared
 * arrow and rewires the clone's click. Progress comes either from that click handler or from
 * outside calls to the Update* methods, which hide the clone, bump the index and re-enter the
 * scenario. Every game action leaves through the public events, and EndTutorial closes the
 * scenario's popup and raises TutorialCompleteEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialControl : MonoBehaviour
{
    /// <summary>
    /// Selects which edge of the target the arrow is moved to and which of four z rotations it
    /// gets; see SetArrowPosition.
    /// </summary>
    private enum ArrowPosition{ TOP, BOTTOM, LEFT, RIGHT}
    /// <summary>
    /// Root under which each scenario looks up its popup by name right after opening it.
    /// </summary>
    private Transform m_trnfCanvas;
    private Transform m_trnfCanvas2;
    /// <summary>
    /// Gear instance id and display name chosen by ReadyForGearEnchant; the enchant click sends the
    /// id and the final step puts the name into the toast.
    /// </summary>
    private string m_sAccountHeroGearId = string.Empty;
    private string m_sGearName = string.Empty;
    /// <summary>
    /// Instance ids filled by ReadyForGearCompose. It returns true only when at least three are
    /// present, so the compose steps can read indices 0 to 2.
    /// </summary>
    private List<string> m_sAccountHeroGearList = new List<string>();
    /// <summary>
    /// Popup that PullTargetObject resolves paths against; step 0 of each scenario sets it before
    /// any later step pulls a button.
    /// </summary>
    private Transform m_trnfPopup;
    /// <summary>
    /// Real button inside the popup; the clone is positioned from its world position and takes its
    /// pivot.
    /// </summary>
    private RectTransform m_rtrnfOrigin;
    /// <summary>
    /// Latest clone shown on the tutorial layer. Each PullTargetObject overwrites it, so
    /// RevertTargetObject only reaches the most recent clone.
    /// </summary>
    private RectTransform m_rtrnfTarget;
    private TutorialType m_tutorialType;
    /// <summary>
    /// Current step of the running scenario, reset to 0 by StartTutorial; a value with no case in a
    /// scenario's switch does nothing.
    /// </summary>
    private int m_nScenarioIndex;

    /// <summary>
    /// Trigger quest per tutorial, in order VehicleEnchant, Gacha, Constellation, GearEnchant,
    /// GearCompose, ExchangeShop. Computed entries are the quest after the one a menu activation
    /// requires: a RequiredMainQuestId of 40 gives 41. The initializer runs when the component is
    /// created, so Config.instance and each listed activation number must already exist; a failed
    /// Find yields null and the property read throws.
    /// </summary>
    private int[] m_nQuestId = new int[]{Config.instance.MenuActivationList.Find(ma => ma.ActivationNo == 32).RequiredMainQuestId + 1
                                        , 72
                                        , Config.instance.MenuActivationList.Find(ma => ma.ActivationNo == 34).RequiredMainQuestId + 1
                                        , Config.instance.MenuActivationList.Find(ma => ma.ActivationNo == 6).RequiredMainQuestId + 1
                                        , 160
                                        , Config.instance.MenuActivationList.Find(ma => ma.ActivationNo == 7).RequiredMainQuestId + 1
                                        };
    /// <summary>
    /// UI cameras chosen by index 1 or 2 in SetTargetObjectPosition; only index 1 is passed in this
    /// class.
    /// </summary>
    private Camera m_uiCamera;
    private Camera m_uiCamera2;
    /// <summary>
    /// Prefab loaded once in Awake. The single instance is created lazily on the first
    /// SetArrowPosition and then reparented for each step.
    /// </summary>
    private GameObject m_objTutorialArrow;
    private RectTransform m_rtrnfTutorialArrow;

    /// <summary>
    /// Each event below is invoked directly with no null check, so every event a chosen scenario
    /// reaches needs a listener before that step runs.
    /// </summary>
    public delegate void OpenCharacterPopupDelegate(int nIndex);
    public delegate void CloseCharacterPopupDelegate();
    public event OpenCharacterPopupDelegate OpenCharacterPopupEvent;
    public event CloseCharacterPopupDelegate CloseCharacterPopupEvent;
    public delegate void EnchantMountDelegate(MountTier mount);
    public event EnchantMountDelegate EnchantMountEvent;
    public delegate void SelectConstellationDelegate();
    public event SelectConstellationDelegate SelectConstellationEvent;
    public delegate void AcquireConstellationDelegate(Constellation constellation, int nStep);
    public event AcquireConstellationDelegate AcquireConstellationEvent;
    public delegate void OpenGachaPopupDelegate();
    public event OpenGachaPopupDelegate OpenGachaPopupEvent;
    public delegate void CloseGachaPopupDelegate();
    public event CloseGachaPopupDelegate CloseGachaPopupEvent;
    public delegate void GachaTutorialScenario(int nScenarioPhase);
    public event GachaTutorialScenario GachaTutorialScenarioEvent;
    public delegate void OpenRefineryPopupDelegate();
    public event OpenRefineryPopupDelegate OpenRefineryPopupEvent;
    public delegate void CloseRefineryPopupDelegate();
    public event CloseRefineryPopupDelegate CloseRefineryPopupEvent;
    public delegate void ShortCutRefineryDelegate(int nIndex, string AccountHeroGeadId);
    public event ShortCutRefineryDelegate ShortCutRefineryEvent;
    /// <summary>
    /// The gear enchant step omits iAssistantItemId, so 0 is sent.
    /// </summary>
    public delegate void EnchantGearDelegate(string sAccountGeadId, bool bUseOwn, bool bUseProtection, int iAssistantItemId = 0);
    public event EnchantGearDelegate EnchantGearEvent;
    public delegate void ComposeGearDelegate(string sMainGearId, string sSubGearId1, string sSubGearId2, bool bOwnFirstUse, int assistantItemId);
    public event ComposeGearDelegate ComposeGearEvent;
    public delegate void OpenExchangeShopDelegate();
    public event OpenExchangeShopDelegate OpenExchangeShopEvent;
    public delegate void TutorialCompleteDelegate();
    public event TutorialCompleteDelegate TutorialCompleteEvent;
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public event ToastingDelegate ToastingEvent;
    public delegate void PlaySoundDelegate(string sSnd);
    public event PlaySoundDelegate PlaySound;

    public bool UniqueProduct { get; set; }

    /// <summary>
    /// Looks up scene objects by name; a missing Canvas, Canvas2, UI Camera or UI Camera2 makes the
    /// chained member access throw.
    /// </summary>
    private void Awake()
    {
        m_trnfCanvas = GameObject.Find("Canvas").transform;
        m_trnfCanvas2 = GameObject.Find("Canvas2").transform;
        m_uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
        m_uiCamera2 = GameObject.Find("UI Camera2").GetComponent<Camera>();
        m_objTutorialArrow = Config.instance.LoadBundleAsset<GameObject>("gui_tutorial", "TutorialArrow");

        // The skip button ends the tutorial at whatever step is active, through the same
        // EndTutorial path as a finished scenario.
        transform.Find("TextSkip").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("TextSkip").GetComponent<Button>().onClick.AddListener(EndTutorial);

        transform.Find("TextSkip").gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Branches are tested in array order, so if two entries hold the same quest id only the first
    /// tutorial starts. With no match nothing starts and TutorialCompleteEvent is not raised.
    /// </summary>
    public void StartTutorial()
    {
        m_nScenarioIndex = 0;

        if (Config.instance.SelectedPlayCharacter.MainQuestId == m_nQuestId[0])
        {
            // 퀘스트 진입 시 튜토리얼 자동 진행 : 탈것 무기 강화
            m_tutorialType = TutorialType.VehicleEnchant;
            StartCoroutine(Wait1FrameAndDo());
        }
        else if (Config.instance.SelectedPlayCharacter.MainQuestId == m_nQuestId[1])
        {
            // 퀘스트 진입 시 튜토리얼 자동 진행 : 가챠뽑기
            m_tutorialType = TutorialType.Gacha;
            StartCoroutine(Wait1FrameAndDo());
        }
        else if (Config.instance.SelectedPlayCharacter.MainQuestId == m_nQuestId[2])
        {
            // 퀘스트 진입 시 튜토리얼 자동 진행 : 성좌 획득
            m_tutorialType = TutorialType.Constellation;
            StartCoroutine(Wait1FrameAndDo());
        }
        else if (Config.instance.SelectedPlayCharacter.MainQuestId == m_nQuestId[3])
        {
            // 퀘스트 진입 시 튜토리얼 자동 진행 : 장비 강화
            m_tutorialType = TutorialType.GearEnchant;
            StartCoroutine(Wait1FrameAndDo());
        }
        else if (Config.instance.SelectedPlayCharacter.MainQuestId == m_nQuestId[4])
        {
            // 퀘스트 진입 시 튜토리얼 자동 진행 : 장비 합성
            m_tutorialType = TutorialType.GearCompose;
            StartCoroutine(Wait1FrameAndDo());
        }
        else if (Config.instance.SelectedPlayCharacter.MainQuestId == m_nQuestId[5])
        {
            // 퀘스트 진입 시 튜토리얼 자동 진행 : 성장 도우미
            m_tutorialType = TutorialType.ExchangeShop;
            StartCoroutine(Wait1FrameAndDo());
        }
    }

    // 탈것 무기 강화 설명
    private void VehicleEnchantTutorial()
    {
        switch (m_nScenarioIndex)
        {
            case 0: // Step.1 캐릭터 팝업 열기
                // A character already past mount tier 1 skips the tutorial. It raises completion
                // directly, without opening the popup or going through EndTutorial.
                if (Config.instance.SelectedPlayCharacter.MountTier.Tier > 1)
                {
                    Debug.Log("Mount Level is Not 1");
                    TutorialCompleteEvent();
                    break;
                }

                // After the character popup opens on index 5, step 1 is deferred to the end of the
                // frame instead of running in this call.
                OpenCharacterPopupEvent(5);    // 인덱스 = 5 : 탈것
                m_trnfPopup = m_trnfCanvas.Find("PanelPopupCharacter");
                m_nScenarioIndex++;
                StartCoroutine(Wait1FrameAndDo());
                break;
            case 1:
                // Step 1: clones the enchant button. Its click only raises EnchantMountEvent and
                // does not advance; the next step comes from UpdateEnchantMount, UpdateEquipMount
                // or IResultEffect.
                PullTargetObject("PopupBackground/Display5/ImageEnchant/ButtonEnchant");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.TOP);

                // Runtime listeners on the clone are cleared so the handler added below is the
                // only one this class attaches.
                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        EnchantMountEvent(Config.instance.SelectedPlayCharacter.MountTier);
                    });
                break;
            case 2:
                // Step 2: the close button's clone hides itself, advances to 3 and re-enters
                // synchronously, so EndTutorial closes the character popup in the same click.
                PullTargetObject("PopupBackground/ButtonClose");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.BOTTOM);

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        RevertTargetObject();
                        m_nScenarioIndex++;
                        VehicleEnchantTutorial();
                    });
                break;
            case 3:
                EndTutorial();
                break;
        }
    }

    // 가챠 설명
    private void GachaTutorial()
    {
        // Declared outside the switch so the FinishEvent lambda captures the same panel it
        // destroys.
        Transform trPanel = null;
        switch (m_nScenarioIndex)
        {
            case 0: // Step.1 가챠 팝업 열기
                // Step 0 opens the gacha popup and puts a talk panel on this object at the centre,
                // scale 1. When the panel's FinishEvent fires, the panel is destroyed and step 1
                // runs.
                OpenGachaPopupEvent();

                trPanel = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupTalk")).transform;
                trPanel.GetComponent<PopupTalkControl>().FinishEvent += new PopupTalkControl.finishDelegate(() =>
                {
                    Destroy(trPanel.gameObject);
                    m_nScenarioIndex++;
                    GachaTutorial();
                });
                trPanel.SetParent(this.transform);
                RectTransform rtrnfTalkPanel = trPanel.GetComponent<RectTransform>();
                rtrnfTalkPanel.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
                rtrnfTalkPanel.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                rtrnfTalkPanel.sizeDelta = new Vector2(1920f, 1080f);

                break;
            case 1:
                // Completion is raised directly rather than through EndTutorial, so
                // CloseGachaPopupEvent is not raised on this path.
                TutorialCompleteEvent();
                break;
        }
    }

    // 성좌 획득 설명
    private void ConstellationTutorial()
    {
        switch (m_nScenarioIndex)
        {
            case 0: // Step.1 캐릭터 팝업 열기
                // Index 6 opens the character popup on the tab this scenario drives; step 1
                // follows at the end of the frame.
                OpenCharacterPopupEvent(6);    // 인덱스 = 6 : 성좌
                m_trnfPopup = m_trnfCanvas.Find("PanelPopupCharacter");
                m_nScenarioIndex++;
                StartCoroutine(Wait1FrameAndDo());
                break;
            case 1:
                PullTargetObject("PopupBackground/Display6/ImageCenterBackground/ImageMain/Constels/ButtonConstel01");
                // The clone is resized before positioning and arrow placement. With height 163,
                // the TOP arrow ends at anchoredPosition (0, 81.5) relative to the clone.
                m_rtrnfTarget.sizeDelta = new Vector2(163f, 163f);
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.TOP);
                // Instantiate appends "(Clone)" to the name; this sets the clone's name back to
                // the original's.
                m_rtrnfTarget.name = "ButtonConstel01";

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                // Selecting runs step 2 in the same click, so the acquire button is pulled from
                // the popup right after SelectConstellationEvent returns.
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        SelectConstellationEvent();
                        RevertTargetObject();
                        m_nScenarioIndex++;
                        ConstellationTutorial();
                    });
                break;
            case 2:
                PullTargetObject("PopupBackground/Display6/ImageCenterBackground/Constel/ImageCnd/Button");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.TOP);

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        // Always offers constellation id 1 at step 1; if the list lacks id 1, Find
                        // returns null and that null is what the event receives. Advancing waits
                        // for UpdateAcquireConstellation.
                        Constellation constellation1 = Config.instance.ConstellationList.Find(c => c.ConstellationId == 1);
                        AcquireConstellationEvent(constellation1, 1);
                    });
                break;
            case 3:
                // Step 3 closes through the same pattern as the other scenarios; step 4 then calls
                // EndTutorial.
                PullTargetObject("PopupBackground/ButtonClose");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.BOTTOM);

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        RevertTargetObject();
                        m_nScenarioIndex++;
                        ConstellationTutorial();
                    });
                break;
            case 4:
                EndTutorial();
                break;
        }
    }

    // 장비 강화 설명
    private void GearEnchantTutorial()
    {
        switch (m_nScenarioIndex)
        {
            case 0: // Step.1 제련소 팝업 열기
                // ReadyForGearEnchant also selects the gear id and name used by later steps. When
                // it fails, completion is raised without opening the refinery.
                if (!ReadyForGearEnchant())
                {
                    TutorialCompleteEvent();
                    break;
                }

                OpenRefineryPopupEvent();
                m_trnfPopup = m_trnfCanvas.Find("PanelPopupRefinery");
                m_nScenarioIndex++;
                StartCoroutine(Wait1FrameAndDo());
                break;
            case 1:
                // Runs a frame after the popup opens. It jumps the refinery to mode 11 for the
                // chosen gear, then falls into step 2 in the same call, so the panel named in step
                // 2's path must exist once the event returns.
                ShortCutRefineryEvent(11, m_sAccountHeroGearId);       // 11 : 강화
                m_nScenarioIndex++;
                GearEnchantTutorial();
                break;
            case 2:
                PullTargetObject("PopupBackground/ReinforcementRefinery(Clone)/LeftDisplay/Display0/ButtonApply");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.TOP);

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        // Sends bUseOwn true and bUseProtection false; the step advances only when
                        // UpdateEnchantGear is called.
                        EnchantGearEvent(m_sAccountHeroGearId, true, false);
                    });
                break;
            case 3:
                PullTargetObject("PopupBackground/ButtonClose");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.BOTTOM);

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        RevertTargetObject();
                        m_nScenarioIndex++;
                        GearEnchantTutorial();
                    });
                break;
            case 4:
                // The dictionary text is formatted with the gear name as argument {0}, shown as
                // type 0 at the centre before the popup closes.
                ToastingEvent(string.Format(Config.instance.Dic["A02_TXT_135"], m_sGearName), 0, ToastPosition.Center);
                EndTutorial();
                break;
        }
    }

    // 장비 합성 설명
    private void GearComposeTutorial()
    {
        switch (m_nScenarioIndex)
        {
            case 0: // Step.1 제련소 팝업 열기
                if (!ReadyForGearCompose())
                {
                    TutorialCompleteEvent();
                    break;
                }

                OpenRefineryPopupEvent();
                m_trnfPopup = m_trnfCanvas.Find("PanelPopupRefinery");
                m_nScenarioIndex++;
                StartCoroutine(Wait1FrameAndDo());
                break;
            case 1:
                // The first collected gear is the main item; the shortcut mode here is 21 rather
                // than the enchant step's 11.
                ShortCutRefineryEvent(21, m_sAccountHeroGearList[0]);       // 21 : 합성
                m_nScenarioIndex++;
                GearComposeTutorial();
                break;
            case 2:
                PullTargetObject("PopupBackground/EnchantRefinery(Clone)/LeftDisplay/Display0/ButtonApply");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.TOP);

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        // Uses the first three ids as main and two sub gears; any further ids are
                        // ignored. The step advances only through UpdateComposeGear.
                        ComposeGearEvent(m_sAccountHeroGearList[0], m_sAccountHeroGearList[1], m_sAccountHeroGearList[2], true, 0);
                    });
                break;
            case 3:
                PullTargetObject("PopupBackground/ButtonClose");
                SetTargetObjectPosition(m_rtrnfOrigin.pivot, 1);
                SetArrowPosition(ArrowPosition.BOTTOM);

                m_rtrnfTarget.GetComponent<Button>().onClick.RemoveAllListeners();
                m_rtrnfTarget.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlaySound("BTN");
                        RevertTargetObject();
                        m_nScenarioIndex++;
                        GearComposeTutorial();
                    });
                break;
            case 4:
                EndTutorial();
                break;
        }
    }

    // 교환소 설명
    private void ExchangeShopTutorial()
    {
        switch (m_nScenarioIndex)
        {
            case 0: // Step.1 리스톨 큐브 교환소
                // A single step opens the shop and ends at once. EndTutorial's ExchangeShop case
                // closes nothing, so the shop stays open when completion is raised.
                OpenExchangeShopEvent();
                EndTutorial();
                break;
        }
    }

    /// <summary>
    /// Maps the running type to its close event, then raises completion. This is reached from a
    /// final step or from the skip button at any step.
    /// </summary>
    private void EndTutorial()
    {
        switch (m_tutorialType)
        {
            case TutorialType.VehicleEnchant:
                CloseCharacterPopupEvent();
                break;
            case TutorialType.Gacha:
                CloseGachaPopupEvent();
                break;
            case TutorialType.Constellation:
                CloseCharacterPopupEvent();
                break;
            case TutorialType.GearEnchant:
                CloseRefineryPopupEvent();
                break;
            case TutorialType.GearCompose:
                CloseRefineryPopupEvent();
                break;
            case TutorialType.ExchangeShop:
                break;
        }
        TutorialCompleteEvent();
    }

    /// <summary>
    /// The path is resolved under m_trnfPopup. The clone gets centre anchors and unit scale but no
    /// position, so SetTargetObjectPosition must follow before it lines up with the original.
    /// </summary>
    private void PullTargetObject(string sPath)
    {
        m_rtrnfOrigin = m_trnfPopup.Find(sPath).GetComponent<RectTransform>();
        m_rtrnfTarget = Instantiate<RectTransform>(m_rtrnfOrigin).GetComponent<RectTransform>();
        m_rtrnfTarget.SetParent(this.transform);
        m_rtrnfTarget.anchorMin = new Vector2(0.5f, 0.5f);
        m_rtrnfTarget.anchorMax = new Vector2(0.5f, 0.5f);
        m_rtrnfTarget.localScale = Vector3.one;
    }

    /// <summary>
    /// Projects the original's world position to screen space with the chosen camera, then into
    /// this object's local space. That point becomes the clone's anchoredPosition, which lines up
    /// because the clone's anchors are centred and matches when this object's pivot is also
    /// centred. Any index other than 1 or 2 leaves convertPos at zero, which puts the clone at the
    /// centre.
    /// </summary>
    private void SetTargetObjectPosition(Vector2 pivot, int nCameraIndex)
    {
        Vector2 convertPos = new Vector2();
        Vector2 screenPos = new Vector2();

        switch (nCameraIndex)
        {
            case 1:
                screenPos = RectTransformUtility.WorldToScreenPoint(m_uiCamera, m_rtrnfOrigin.position);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.GetComponent<RectTransform>(), screenPos, m_uiCamera, out convertPos);
                break;
            case 2:
                screenPos = RectTransformUtility.WorldToScreenPoint(m_uiCamera2, m_rtrnfOrigin.position);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.GetComponent<RectTransform>(), screenPos, m_uiCamera2, out convertPos);
                break;
        }

        // The original's pivot is copied so the clone's pivot lands where the original's pivot is.
        m_rtrnfTarget.pivot = pivot;
        m_rtrnfTarget.anchoredPosition3D = convertPos;
    }

    /// <summary>
    /// Deactivates rather than destroys, so each step's clone stays as a hidden child of this
    /// object, together with the arrow if it is still parented there.
    /// </summary>
    private void RevertTargetObject()
    {
        if (m_rtrnfTarget == null)
            return;

        m_rtrnfTarget.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Parents the one arrow to the given transform or, by default, to the current clone, so it
    /// moves and hides with that target. Reparenting it under the next active clone shows it again.
    /// </summary>
    private void SetArrowPosition(ArrowPosition position, Transform trnfTarget = null)
    {
        if (m_rtrnfTutorialArrow == null)
        {
            m_rtrnfTutorialArrow = Instantiate(m_objTutorialArrow).GetComponent<RectTransform>();
        }
        
        RectTransform rtrnfTarget;
        if (trnfTarget != null)
        {
            rtrnfTarget = trnfTarget.GetComponent<RectTransform>();
        }
        else
        {
            rtrnfTarget = m_rtrnfTarget;
        }
        
        m_rtrnfTutorialArrow.transform.SetParent(rtrnfTarget);
        m_rtrnfTutorialArrow.anchorMin = new Vector2(0.5f, 0.5f);
        m_rtrnfTutorialArrow.anchorMax = new Vector2(0.5f, 0.5f);
        m_rtrnfTutorialArrow.pivot = new Vector2(0.5f, 0.5f);
        m_rtrnfTutorialArrow.anchoredPosition3D = Vector3.zero;
        m_rtrnfTutorialArrow.localScale = Vector3.one;
        // Starts from the target's centre, sets the world rotation, then shifts by half the
        // target's height or width. For an 80-high target, BOTTOM gives rotation z 90 and
        // anchoredPosition (0, -40).
        switch (position)
        {
            case ArrowPosition.TOP:
                m_rtrnfTutorialArrow.rotation = Quaternion.Euler(Vector3.forward * 270f);
                m_rtrnfTutorialArrow.anchoredPosition += Vector2.up * (rtrnfTarget.rect.height / 2f);
                break;

            case ArrowPosition.BOTTOM:
                m_rtrnfTutorialArrow.rotation = Quaternion.Euler(Vector3.forward * 90f);
                m_rtrnfTutorialArrow.anchoredPosition += Vector2.down * (rtrnfTarget.rect.height / 2f);
                break;

            case ArrowPosition.LEFT:
                m_rtrnfTutorialArrow.rotation = Quaternion.Euler(Vector3.forward * 0f);
                m_rtrnfTutorialArrow.anchoredPosition += Vector2.left * (rtrnfTarget.rect.width / 2f);
                break;

            case ArrowPosition.RIGHT:
                m_rtrnfTutorialArrow.rotation = Quaternion.Euler(Vector3.forward * 180f);
                m_rtrnfTutorialArrow.anchoredPosition += Vector2.right * (rtrnfTarget.rect.width / 2f);
                break;
        }
    }

    private bool ReadyForGearEnchant()
    {
        bool isReady = true;
        int gearId = 0;
        int protectionCount = 0;

        // Only character ids 1 to 3 map to a gear id; any other id leaves gearId at 0 for the
        // searches below.
        switch (Config.instance.SelectedPlayCharacter.CharacterId)
        {
            case 1:
                gearId = 2001;
                break;
            case 2:
                gearId = 4001;
                break;
            case 3:
                gearId = 6001;
                break;
        }

        // Slots of item type 1 are cast to HeroGear. The first with grade 4 and enchant level 0 is
        // taken.
        InventorySlot[] invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(i => i.SlotItemType == 1 && i.SlotItemId == gearId).ToArray();

        for (int i = 0; i < invenSlot.Length; i++)
        {
            if (((HeroGear)invenSlot[i].SlotItem).Grade == 4 && ((HeroGear)invenSlot[i].SlotItem).EnchantLevel == 0)
            {
                this.m_sAccountHeroGearId = ((HeroGear)invenSlot[i].SlotItem).AccountHeroGearId;
                this.m_sGearName = ((HeroGear)invenSlot[i].SlotItem).ItemName;
                break;
            }
        }

        // The equipped fallback checks only the gear id and enchant level, not the grade.
        if (m_sAccountHeroGearId.Length == 0)   // 장착된 장비중 해당 장비가 있는지 찾는다
        {
            EquippedHeroGear equipGear = null;
            equipGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(eg => eg.HeroGear.GearId == gearId);
            if (equipGear != null && equipGear.HeroGear.EnchantLevel == 0)
            {
                this.m_sAccountHeroGearId = equipGear.HeroGear.AccountHeroGearId;
                this.m_sGearName = equipGear.HeroGear.ItemName;
            }
            else
                isReady = false;
            
        }

        // Adds the Count of every owned slot of item type 2 with item id 10001. The method returns
        // true only if a gear was found and this total is above zero.
        invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(i => i.SlotItemType == 2 && i.SlotItemId == 10001 && ((HeroItem)i.SlotItem).Owned).ToArray();
        
        for (int i = 0; i < invenSlot.Length; i++)
        {
            protectionCount += invenSlot[i].Count;
        }

        if (protectionCount <= 0)
            isReady = false;

        return isReady;
    }

    private bool ReadyForGearCompose()
    {
        bool isReady = false;
        int gearId = 0;
        
        List<Gear> gearList = new List<Gear>();
        // Builds distinct Gear entries from the previous main quest's rewards, keeping only gears
        // for the selected character. Only the first one's id is used, or 0 when none match.
        List<MainQuestReward> rewardList = Config.instance.SelectedPlayCharacter.PrevMainQuest.MainQuestRewardList;
        for (int i=0; i<rewardList.Count; i++)
        {
            if (gearList.Find(a => a.GearId == rewardList[i].GearId) != null)
                continue;

            Gear findGear = Config.instance.GearList.Find(id => id.GearId == rewardList[i].GearId 
                                                        && id.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId);
            if (findGear != null)
                gearList.Add(findGear);
        }
        
        if (gearList.Count > 0)
            gearId = gearList[0].GearId;


        m_sAccountHeroGearList.Clear();
        // Each owned, unenchanted slot of that gear adds one id; a slot's Count is not read, so a
        // stacked slot counts once.
        InventorySlot[] invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(i => i.SlotItemType == 1 && i.SlotItemId == gearId).ToArray();
        for (int i = 0; i < invenSlot.Length; i++)
        {
            HeroGear hg = (HeroGear)invenSlot[i].SlotItem;
            if (hg.EnchantLevel == 0 && hg.Owned)
            {
                m_sAccountHeroGearList.Add(((HeroGear)invenSlot[i].SlotItem).AccountHeroGearId);
            }
        }

        if (m_sAccountHeroGearList.Count >= 3)
            isReady = true;

        // A powder shortfall overrides the gear count: if the tier 3 recipe needs 500 and the
        // character holds 499, the method returns false even with five gears.
        if (Config.instance.SelectedPlayCharacter.MagicPowder 
            < Config.instance.GearComposeRecipeList.Find(cr => cr.Tier == 3).MagicPowder)
        {
            isReady = false;
        }

        return isReady;
    }

    /// <summary>
    /// Waits one second of scaled time, then hides the clone and advances the mount scenario, like
    /// UpdateEnchantMount but delayed.
    /// </summary>
    private IEnumerator IResultEffect()
    {
        yield return new WaitForSeconds(1f);
        RevertTargetObject();
        m_nScenarioIndex++;
        VehicleEnchantTutorial();
    }

    /// <summary>
    /// Started by UpdatePickProduct. After two seconds it enables this object's Image and advances
    /// the gacha scenario.
    /// </summary>
    private IEnumerator WaitShakeItBox()
    {
        yield return new WaitForSeconds(2f);
        transform.GetComponent<Image>().enabled = true;
        m_nScenarioIndex++;
        GachaTutorial();
    }

    /// <summary>
    /// WaitForEndOfFrame resumes after the current frame has rendered; the step is then dispatched
    /// to the running type's method.
    /// </summary>
    private IEnumerator Wait1FrameAndDo()
    {
        yield return new WaitForEndOfFrame();

        switch (m_tutorialType)
        {
            case TutorialType.VehicleEnchant:
                VehicleEnchantTutorial();
                break;
            case TutorialType.Gacha:
                GachaTutorial();
                break;
            case TutorialType.Constellation:
                ConstellationTutorial();
                break;
            case TutorialType.GearEnchant:
                GearEnchantTutorial();
                break;
            case TutorialType.GearCompose:
                GearComposeTutorial();
                break;
            case TutorialType.ExchangeShop:
                ExchangeShopTutorial();
                break;
        }
    }

    /// <summary>
    /// The Update* methods are the outside callbacks that advance a waiting step. Each re-enters
    /// one specific scenario, so a caller must match the running type, or another scenario's switch
    /// runs with the current index.
    /// </summary>
    public void UpdateEquipMount()
    {
        RevertTargetObject();
        m_nScenarioIndex++;
        VehicleEnchantTutorial();
    }

    public void UpdateEnchantMount()
    {
        RevertTargetObject();
        m_nScenarioIndex++;
        VehicleEnchantTutorial();
    }

    public void UpdateGacha()
    {
        RevertTargetObject();
        m_nScenarioIndex++;
        GachaTutorial();
    }

    public void UpdateAcquireConstellation()
    {
        RevertTargetObject();
        m_nScenarioIndex++;
        ConstellationTutorial();
    }

    /// <summary>
    /// Advancing is delayed by the WaitShakeItBox coroutine instead of happening immediately.
    /// </summary>
    public void UpdatePickProduct()
    {
        StartCoroutine(WaitShakeItBox());
    }

    public void UpdateEnchantGear()
    {
        RevertTargetObject();
        m_nScenarioIndex++;
        GearEnchantTutorial();
    }

    public void UpdateComposeGear()
    {
        RevertTargetObject();
        m_nScenarioIndex++;
        GearComposeTutorial();
    }
}

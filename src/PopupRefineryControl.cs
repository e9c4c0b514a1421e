/*
 * Runs a refinery popup that shows one of four workshop panels at a time, numbered 0 to 3, inside
 * its PopupBackground child. Each Create method instantiates a panel prefab from the gui_refinery
 * bundle, stretches it over the background and subscribes to the panel control's events. Popup and
 * shortcut requests are handled here, while send, toast, sound, battle-power and page events pass
 * out through this class's own events to its owner. m_nRefineryIndex records the live panel and
 * steers DestroyRefinery, the enchantable notice and the shortcut paths. Server results come back
 * through the Update methods, which show a one-second success or failure effect, play a sound and
 * then call the live panel's control. The owner must subscribe this class's events before
 * InitButton runs or any panel opens, because they are invoked and wrapped without null checks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using ClientCommon;

/// <summary>
/// The component expects a direct child named PopupBackground and an Image on this same object,
/// reached below as m_trnfBg.parent. Every transform.Find path in this class must stay in step with
/// the prefabs' hierarchy, since a missing child makes Find return null and the next GetComponent
/// call throw.
/// </summary>
public class PopupRefineryControl : MonoBehaviour
{
    /// <summary>
    /// Holds -1 until a panel index is first chosen; after that, 0 is reinforcement, 1 enchant, 2
    /// inherit and 3 making. The shortcut methods destroy m_trnfRefinery whenever this is not -1.
    /// DestroyRefinery and ActivateNoticeEnchantable switch on it, so it has to name the panel type
    /// that was actually built.
    /// </summary>
    private int					m_nRefineryIndex				= -1;

    /// <summary>
    /// Found once in Awake. Every sub-panel and every result effect is parented under it, and its
    /// parent is this object, whose Image turns opaque black when a panel opens.
    /// </summary>
    private Transform			m_trnfBg						= null;
    /// <summary>
    /// Root transform of the single sub-panel instance. Each Create method overwrites it, and each
    /// Destroy method destroys its object and sets it back to null.
    /// </summary>
    private Transform			m_trnfRefinery					= null;

    /// <summary>
    /// Overlay popups are parented to this object rather than to the background. Each one is built
    /// at most once while its guard flag below stays true.
    /// </summary>
    private Transform			m_trnfSelectElementPopup		= null;
    private Transform			m_trnfSelectArmorRunePopup		= null;
    private Transform			m_trnfSelectWeaponRunePopup		= null;
    private Transform			m_trnfInfoPopup					= null;
    private Transform			m_trnfAlertPopup				= null;

    /// <summary>
    /// Prefab assets cached from the bundle. Each is loaded on first need by its Create method, or
    /// ahead of time by LoadResources, and is then reused for every later instance.
    /// </summary>
    private GameObject			m_objReinforcementRefinery		= null;
    private GameObject			m_objEnchantRefinery			= null;
    private GameObject          m_objInheritRefinery			= null;
    private GameObject          m_objMakingRefinery				= null;

    /// <summary>
    /// Control component on the live sub-panel, set by the matching Create method and set back to
    /// null by its Destroy method. The Update methods and the popup creators dereference these
    /// without null checks, so the matching panel must exist when they run.
    /// </summary>
    private PopupReinforceControl	m_popReinforceCtrl			= null;
    private PopupEnchantControl		m_popEnchantCtrl			= null;
    private PopupInheritControl		m_popInheritCtrl			= null;
    private PopupMakingControl		m_popMakingCtrl				= null;

    /// <summary>
    /// Setting this refreshes the notice mark at once on whichever panel m_nRefineryIndex names.
    /// While the index is -1 no switch case matches and only the backing field changes; every
    /// EntryAction call passes the current value on.
    /// </summary>
    public bool						Enchantable
    {
        get { return m_bEnchantable; }
        set {
            m_bEnchantable = value;
            ActivateNoticeEnchantable();
        }
    }
    private bool					m_bEnchantable					= false;

    /// <summary>
    /// Guards for the overlay popups. Each Create method returns early while its flag is true and
    /// sets the flag only after building, so repeated requests keep the first instance instead of
    /// stacking copies.
    /// </summary>
    private bool m_bCheckInSelectElement		= false;
    private bool m_bCheckInSelectWeaponRune		= false;
    private bool m_bCheckInSelectArmorRune		= false;
    private bool m_bCheckInInfo					= false;
    private bool m_bCheckInAlert				= false;

    /// <summary>
    /// These signatures mirror the sub-panel controls' events. The Create methods wrap this class's
    /// event delegates in each panel's own delegate types, so a request raised by a panel goes
    /// straight out to whoever subscribed here.
    /// </summary>
    public delegate void SendEnchantGearDelegate(string sAccountHeroGearID, bool bUseOwn, bool bUseProtection, int nAssistantItemId);
    public delegate void SendEnchantGearElementalDelegate(string sAccountHeroGearID, bool bUseOwn);
    public delegate void SendComposeGearDelegate(string sMainGearId, string sSubGearId1, string sSubGearId2, bool bUseOwn, int assistantItemId);
    public delegate void SendInheritGearEnchantLevelDelegate(string sExtractionGearID, string sInheritGearID, bool bUseOwn, bool bUseDia);
    public delegate void SendInheritGearAttrEnchantLevelDelegate(string sExtractionGearID, string sInheritGearID, bool bUseOwn, bool bUseDia);
    public delegate void SendInheritGearRuneDelegate(string sExtractionGearID, string sInheritGearID, bool bUseOwn, bool bUseDia);
    public delegate void SendCreateJewelDelegate(int nItemId, bool bUseOwn);
    public delegate void SendCreateShiningOrichalcumDelegate(bool bUseOwn);
    public delegate void SendCreateMarbleDelegate(bool bUseOwn);
    public delegate void PlaySoundDelegate(string sSnd);
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public delegate void OpenGetWayDelegate(ShortageItem shortage, Transform trnfCallPopup);
    public delegate void UpdateBattlePowerDelegate();
    public delegate void ToggleMainCameraDelegate(bool isVisible);
    public delegate void SetPopupPageDelegate(int nPg);
    public delegate void SendEnchantRuneDelegate(string sAccountHeroGearID, int nRuneID, bool bUseProtection);

    public event SendEnchantGearDelegate		SendEnchantGearEvent;
    public event SendEnchantGearElementalDelegate SendEnchantGearElementalEvent;

    public event SendComposeGearDelegate		SendComposeGearEvent;

    public event SendInheritGearEnchantLevelDelegate		SendInheritGearEnchantLevelEvent;
    public event SendInheritGearAttrEnchantLevelDelegate	SendInheritGearAttrEnchantLevelEvent;
    public event SendInheritGearRuneDelegate				SendInheritGearRuneEvent;

    public event SendCreateJewelDelegate					SendCreateJewelEvent;
    public event SendCreateShiningOrichalcumDelegate		SendCreateShiningOrichalcumEvent;
    public event SendCreateMarbleDelegate					SendCreateMarbleEvent;

    public event PlaySoundDelegate				PlaySound;
    public event ToastingDelegate				ToastingEvent;
    public event OpenGetWayDelegate				OpenGetWayEvent;
    public event UpdateBattlePowerDelegate		UpdateBattlePowerEvent;

    /// <summary>
    /// Answers whether an activation number is unlocked. The code gates panel 0 on 6, panel 2 on 18
    /// and panel 3 on 19, and never gates panel 1. It is invoked without a null check, so a handler
    /// must be attached before InitButton, OpenRefinerys or DestroyRefinery runs.
    /// </summary>
    public delegate bool IsMenuActivate(int nActivationNo);
    public event IsMenuActivate					IsMenuActivateEvent;

    public event ToggleMainCameraDelegate		ToggleMainCameraEvent;
    /// <summary>
    /// Receives page numbers: 1911, 1921, 1931 or 1944 from the Create methods, then 1900 plus the
    /// combination index from the shortcut methods, which run after creation.
    /// </summary>
    public event SetPopupPageDelegate			SetPopupPageEvent;

    public event SendEnchantRuneDelegate		SendEnchantRuneEvent;


    /// <summary>
    /// InitTransform must run first, because InitString reaches every label through m_trnfBg.
    /// </summary>
    void Awake()
    {
        InitTransform();
        InitString();
    }

    void InitTransform()
    {
        m_trnfBg = transform.Find("PopupBackground");
    }

    void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_001"];

        Transform trnfImageFrontMenu = m_trnfBg.Find("ImageFrontMenu");

        // Buttons ButtonNpc0 to ButtonNpc3 each get a name label and a title label. A button's
        // number matches the panel index that InitButton later binds to it.
        trnfImageFrontMenu.Find("ButtonNpc0/Name").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_063"];
        trnfImageFrontMenu.Find("ButtonNpc1/Name").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_064"];
        trnfImageFrontMenu.Find("ButtonNpc2/Name").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_065"];
        trnfImageFrontMenu.Find("ButtonNpc3/Name").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_066"];

        trnfImageFrontMenu.Find("ButtonNpc0/Title").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_001"];
        trnfImageFrontMenu.Find("ButtonNpc1/Title").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_002"];
        trnfImageFrontMenu.Find("ButtonNpc2/Title").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_003"];
        trnfImageFrontMenu.Find("ButtonNpc3/Title").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_004"];
    }

    /// <summary>
    /// Binds the four front-menu buttons to OpenRefinerys with their own index and shows lock
    /// overlays on buttons 2 and 3. It then opens a starting panel, so this class's events must
    /// already have subscribers.
    /// </summary>
    public void InitButton()
    {
        Transform trnfImageFrontMenu = m_trnfBg.Find("ImageFrontMenu");

        // One PointerClick entry is shared by all four buttons' EventTriggers. Its callback goes
        // through PlayButtonSound to play "BTN", separately from the onClick handlers that open
        // panels. Each button needs an EventTrigger component, or GetComponent returns null where
        // the entry is added.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((data) => { PlayButtonSound(data); });

        // RemoveAllListeners clears only the listeners added at runtime to onClick. Calling
        // InitButton again therefore replaces the OpenRefinerys handler instead of adding a second
        // one; the EventTrigger trigger list is not cleared by it.
        trnfImageFrontMenu.Find("ButtonNpc0").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageFrontMenu.Find("ButtonNpc0").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenRefinerys(0);
        });
        trnfImageFrontMenu.Find("ButtonNpc0").GetComponent<EventTrigger>().triggers.Add(entry);

        trnfImageFrontMenu.Find("ButtonNpc1").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageFrontMenu.Find("ButtonNpc1").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenRefinerys(1);
        });
        trnfImageFrontMenu.Find("ButtonNpc1").GetComponent<EventTrigger>().triggers.Add(entry);

        trnfImageFrontMenu.Find("ButtonNpc2").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageFrontMenu.Find("ButtonNpc2").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenRefinerys(2);
        });
        trnfImageFrontMenu.Find("ButtonNpc2").GetComponent<EventTrigger>().triggers.Add(entry);

        // Dim and ImageLock show exactly when activation 18 is locked. The lock text fills the
        // first format slot of the A10_TXT_115 entry with the required quest id of the
        // MenuActivationList entry for 18, and that result is used directly, so the list needs an
        // entry for 18.
        trnfImageFrontMenu.Find("ButtonNpc2/Dim").gameObject.SetActive(!IsMenuActivateEvent(18));
        trnfImageFrontMenu.Find("ButtonNpc2/ImageLock").gameObject.SetActive(!IsMenuActivateEvent(18));
        trnfImageFrontMenu.Find("ButtonNpc2/ImageLock/Text").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A10_TXT_115"], Config.instance.MenuActivationList.Find(match => match.ActivationNo == 18).RequiredMainQuestId);

        trnfImageFrontMenu.Find("ButtonNpc3").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageFrontMenu.Find("ButtonNpc3").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenRefinerys(3);
        });
        trnfImageFrontMenu.Find("ButtonNpc3").GetComponent<EventTrigger>().triggers.Add(entry);

        // Same lock overlay for button 3, driven by activation 19 and its list entry.
        trnfImageFrontMenu.Find("ButtonNpc3/Dim").gameObject.SetActive(!IsMenuActivateEvent(19));
        trnfImageFrontMenu.Find("ButtonNpc3/ImageLock").gameObject.SetActive(!IsMenuActivateEvent(19));
        trnfImageFrontMenu.Find("ButtonNpc3/ImageLock/Text").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A10_TXT_115"], Config.instance.MenuActivationList.Find(match => match.ActivationNo == 19).RequiredMainQuestId);

        // Starts on panel 0 when activation 6 is unlocked and otherwise on panel 1. Panel 1 is the
        // only panel OpenRefinerys never gates, so a panel always opens from here.
        if (IsMenuActivateEvent(6))
        {
            OpenRefinerys(0);
        }
        else
        {
            OpenRefinerys(1);
        }
    }

    /// <summary>
    /// Loads the four panel prefabs, waiting one fixed-update step before each load so the bundle
    /// reads spread over several steps. Once a field is filled, the matching Create method skips
    /// its own load.
    /// </summary>
    IEnumerator LoadResources()
    {
        yield return new WaitForFixedUpdate();
        m_objReinforcementRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "ReinforcementRefinery");

        yield return new WaitForFixedUpdate();
        m_objEnchantRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "EnchantRefinery");

        yield return new WaitForFixedUpdate();
        m_objInheritRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "InheritRefinery");

        yield return new WaitForFixedUpdate();
        m_objMakingRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "MakingRefinery");
    }

    /// <summary>
    /// Stores the index, opens the matching panel with its title and EntryAction, then switches the
    /// frame from the front menu to the panel view. It does not destroy a panel that is already
    /// live: m_trnfRefinery and the control field are simply overwritten, so call it only with no
    /// panel open.
    /// </summary>
    public void OpenRefinerys(int nRefineryIndex)
    {
        // The index is stored before the unlock check, so after a locked-panel return it names a
        // panel that was never built. DestroyRefinery repeats the same checks, and that keeps it
        // from tearing down a panel this early return skipped.
        m_nRefineryIndex = nRefineryIndex;

        switch (m_nRefineryIndex)
        {
            // 강화
            case 0:

                if (IsMenuActivateEvent(6))
                {
                    m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_002"];

                    // Create must come before EntryAction, because the control field is set only
                    // inside the Create method.
                    CreateReinforcementRefinery();
                    m_popReinforceCtrl.EntryAction(Enchantable);
                }
                else
                {
                    // For a locked panel the toast shows and the method returns before the styling
                    // at the end, so the front menu stays visible.
                    ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
                    return;
                }

                break;

            // 축성	
            case 1:

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_004"];

                CreateEnchantRefinery();
                m_popEnchantCtrl.EntryAction(Enchantable);

                break;

            // 계승
            case 2:

                if (IsMenuActivateEvent(18))
                {
                    m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_005"];

                    CreateInheritRefinery();
                    m_popInheritCtrl.EntryAction(Enchantable);
                }
                else
                {
                    ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
                    return;
                }

                break;

            case 3:

                if (IsMenuActivateEvent(19))
                {
                    // 마블
                    m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_006"];

                    CreateMakingRefinery();
                    m_popMakingCtrl.EntryAction(Enchantable);
                }
                else
                {
                    ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
                    return;
                }

                break;

            default:

                break;
        }

        // Reached for every case except a locked panel, including an index outside 0 to 3 where no
        // panel was made. The frame behind the background turns opaque black, the title moves to y
        // 30, the background Image is enabled and the front menu hides.
        m_trnfBg.parent.GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        m_trnfBg.Find("ImageTitle").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 30f, 0f);
        m_trnfBg.GetComponent<Image>().enabled = true;
        m_trnfBg.Find("ImageFrontMenu").gameObject.SetActive(false);
    }

    /// <summary>
    /// Jumps straight to one panel and one function for a given gear. The tens digit of
    /// nCombinationIndex picks the panel and the ones digit picks the function. Unlike
    /// OpenRefinerys it checks no unlock gates, destroys any existing panel first and ends by
    /// reporting page 1900 plus the combination index.
    /// </summary>
    public void ShortCutRefinery(int nCombinationIndex, string sAccountHeroGearId )
    {
        m_trnfBg.parent.GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        m_trnfBg.Find("ImageTitle").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 30f, 0f);
        m_trnfBg.GetComponent<Image>().enabled = true;

        if (m_nRefineryIndex != -1)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old panel object is
            // still in the hierarchy while the new one is created below. Unlike the Destroy
            // helpers, this call does not unsubscribe the old control's events or null its field.
            Destroy(m_trnfRefinery.gameObject);
        }

        // For non-negative input this equals nCombinationIndex / 10 - 1. For example, with 12: 12
        // % 10 is 2 and (12 - 2) / 10 - 1 is 0, so panel 0. nMenuIndex is then 2 - 1 = 1, which
        // calls ShortCutEnchantElement, and the page reported at the end is 1912.
        m_nRefineryIndex = (nCombinationIndex - (nCombinationIndex % 10)) / 10 - 1;

        // The ones digit minus one. A ones digit of 0 gives -1, which matches no menu case, so the
        // panel opens after only its EntryAction.
        int nMenuIndex = nCombinationIndex % 10 - 1;

        m_trnfBg.Find("ImageFrontMenu").gameObject.SetActive(false);

        Debug.Log(m_nRefineryIndex);

        switch (m_nRefineryIndex)
        {
            // 강화/크리스탈
            case 0:
                
                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_002"];

                CreateReinforcementRefinery();
                m_popReinforceCtrl.EntryAction(Enchantable);

                // Function inside the reinforcement panel: 0 enchants the gear, 1 enchants its
                // element and 2 enchants its rune, each receiving the gear id. Any other value
                // does nothing more.
                switch (nMenuIndex)
                {
                    // 강화
                    case 0:
                        m_popReinforceCtrl.ShortCutEnchant(sAccountHeroGearId);
                        break;
                    case 1:
                        m_popReinforceCtrl.ShortCutEnchantElement(sAccountHeroGearId);
                        break;
                    case 2:
                        m_popReinforceCtrl.ShortCutRuneEnchant(sAccountHeroGearId);
                        break;
                }

                break;

            // 축성
            case 1:

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_004"];

                CreateEnchantRefinery();
                m_popEnchantCtrl.EntryAction(Enchantable);

                // Inside the enchant panel, 0 composes and 1 transcends the given gear.
                switch (nMenuIndex)
                {
                    case 0:
                        m_popEnchantCtrl.ShortCutCompose(sAccountHeroGearId);
                        break;
                    case 1:
                        m_popEnchantCtrl.ShortCutTranscend(sAccountHeroGearId);
                        break;
                }

                break;

            // 계승
            case 2:

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_005"];

                // The inherit panel ignores both the menu digit and the gear id on this path.
                CreateInheritRefinery();
                m_popInheritCtrl.EntryAction(Enchantable);

                break;

            // 마블
            case 3:

                // A tens digit of 4 opens the reinforcement panel on its rune function rather than
                // the making panel. The index is then reset to 0, so later switches in
                // DestroyRefinery and ActivateNoticeEnchantable address the reinforcement control
                // that was actually built.
                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_002"];

                CreateReinforcementRefinery();
                m_popReinforceCtrl.EntryAction(Enchantable);

                m_popReinforceCtrl.ShortCutRuneEnchant(sAccountHeroGearId);
                m_nRefineryIndex = 0;

                break;

            default:

                break;
        }

        // The Create call has already reported its fixed page id. This later call replaces it with
        // the page for the exact shortcut, for example 1900 + 12 = 1912.
        SetPopupPageEvent.Invoke(1900 + nCombinationIndex);
    }

    /// <summary>
    /// Decodes the digits the same way as the overload above, but takes no gear id; it turns on the
    /// panel toggle named by the ones digit. For example, with 41: panel 3 (making) and nMenuIndex
    /// 0, so Toggles/Toggle0 is switched on, and page 1944 from creation is replaced by 1941.
    /// </summary>
    public void ShortCutRefinery(int nCombinationIndex)
    {
        m_trnfBg.parent.GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        m_trnfBg.Find("ImageTitle").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 30f, 0f);
        m_trnfBg.GetComponent<Image>().enabled = true;

        if (m_nRefineryIndex != -1)
        {
            Destroy(m_trnfRefinery.gameObject);
        }

        m_nRefineryIndex = (nCombinationIndex - (nCombinationIndex % 10)) / 10 - 1;

        int nMenuIndex = nCombinationIndex % 10 - 1;

        m_trnfBg.Find("ImageFrontMenu").gameObject.SetActive(false);

        switch (m_nRefineryIndex)
        {
            // 강화/크리스탈
            case 0:

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_002"];

                CreateReinforcementRefinery();
                m_popReinforceCtrl.EntryAction(Enchantable);

                ChangeDisplayMenuPage(m_popReinforceCtrl.transform, nMenuIndex);

                break;

            // 축성
            case 1:

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_004"];

                CreateEnchantRefinery();
                m_popEnchantCtrl.EntryAction(Enchantable);

                ChangeDisplayMenuPage(m_popEnchantCtrl.transform, nMenuIndex);

                break;

            // 계승
            case 2:

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_005"];

                CreateInheritRefinery();
                m_popInheritCtrl.EntryAction(Enchantable);

                // The inherit panel always selects its first toggle and then lets its own control
                // choose the view from the menu digit through ChangeDisplayByButton.
                ChangeDisplayMenuPage(m_popInheritCtrl.transform, 0);
                m_popInheritCtrl.ChangeDisplayByButton(nMenuIndex);

                break;

            // 마블
            case 3:

                m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_006"];

                CreateMakingRefinery();
                m_popMakingCtrl.EntryAction(Enchantable);

                ChangeDisplayMenuPage(m_popMakingCtrl.transform, nMenuIndex);

                break;

            default:

                break;
        }

        SetPopupPageEvent(1900 + nCombinationIndex);
    }

    /// <summary>
    /// This opens the making workshop directly on its marble view. m_nRefineryIndex is set to 3
    /// here.
    /// </summary>
    public void ShortCutMarble()
    {
        // Applies the same frame styling that OpenRefinerys uses once a panel opens, before the
        // old panel is removed.
        m_trnfBg.parent.GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        m_trnfBg.Find("ImageTitle").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 30f, 0f);
        m_trnfBg.GetComponent<Image>().enabled = true;

        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_006"];

        m_trnfBg.Find("ImageFrontMenu").gameObject.SetActive(false);

        if (m_nRefineryIndex != -1)
        {
            Destroy(m_trnfRefinery.gameObject);
        }

        m_nRefineryIndex = 3;

        // The old panel is destroyed and the index set before creation. EntryAction then prepares
        // the new panel before its control is asked to switch views.
        CreateMakingRefinery();
        m_popMakingCtrl.EntryAction(Enchantable);

        m_popMakingCtrl.ShortCutMarble();
    }

    /// <summary>
    /// Tears down the live panel through the Destroy helper that matches m_nRefineryIndex, which
    /// unsubscribes its events, destroys its object and clears the fields. Panels 0, 2 and 3 are
    /// destroyed only while their activation is unlocked, mirroring the gates in OpenRefinerys.
    /// Panel 1 is destroyed unconditionally, and -1 or any other index does nothing.
    /// </summary>
    public void DestroyRefinery()
    {
        switch (m_nRefineryIndex)
        {
            // 강화
            case 0:

                if (IsMenuActivateEvent(6))
                {
                    DestroyReinforcementRefinery();
                }

                break;

            // 축성
            case 1:

                DestroyEnchantRefinery();
                break;

            // 계승
            case 2:

                if (IsMenuActivateEvent(18))
                {
                    DestroyInheritRefinery();
                }

                break;

            case 3:

                if (IsMenuActivateEvent(19))
                {
                    DestroyMakingRefinery();
                }

                break;

            default:

                break;
        }
    }

    /// <summary>
    /// Loads the reinforcement prefab if it is not cached and reports page 1911. It then
    /// instantiates the prefab under the background, stretches it to fill, and subscribes to its
    /// control's events.
    /// </summary>
    private void CreateReinforcementRefinery()
    {
        if (m_objReinforcementRefinery == null)
        {
            m_objReinforcementRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "ReinforcementRefinery");
        }

        SetPopupPageEvent(1911);

        m_trnfRefinery = Instantiate<GameObject>(m_objReinforcementRefinery).transform;
        // SetParent keeps the world position by default, so the next lines reset the anchored
        // position, the scale and both edge offsets. With zero offsets, a panel anchored to
        // stretch fills the background exactly.
        m_trnfRefinery.SetParent(m_trnfBg);

        m_trnfRefinery.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfRefinery.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        m_popReinforceCtrl = m_trnfRefinery.GetComponent<PopupReinforceControl>();
        // new D(SendEnchantGearEvent) wraps the delegate that this class's event holds right now.
        // Handlers added to this class's event later are not reached through the panel. Creating a
        // delegate from a null delegate throws, so every event wrapped here needs a subscriber
        // before a panel is built.
        m_popReinforceCtrl.SendEnchantGearEvent += new PopupReinforceControl.SendEnchantGearDelegate(SendEnchantGearEvent);
        m_popReinforceCtrl.SendEnchantGearElementalEvent += new PopupReinforceControl.SendEnchantGearElementalDelegate(SendEnchantGearElementalEvent);
        // Popup requests are handled here instead of being forwarded, because the overlay popups
        // become children of this object.
        m_popReinforceCtrl.CreateAlertPopupEvent += CreateAlertPopup;
        m_popReinforceCtrl.CreateInfoPopupEvent += CreateInfoPopup;
        m_popReinforceCtrl.CreateSelectElementPopupEvent += CreateSelectElementPopup;
        m_popReinforceCtrl.IsMenuActivateEvent += new PopupReinforceControl.IsMenuActivate(IsMenuActivateEvent);
        m_popReinforceCtrl.OpenGetWayEvent += new PopupReinforceControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popReinforceCtrl.ToastingEvent += new PopupReinforceControl.ToastingDelegate(ToastingEvent);
        m_popReinforceCtrl.PlaySound += new PopupReinforceControl.PlaySoundDelegate(PlaySound);
        m_popReinforceCtrl.UpdateBattlePowerEvent += new PopupReinforceControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        // Both ShortCutRefinery overloads are attached; the compiler picks the overload whose
        // parameters match each delegate type. A panel can therefore request a jump with or
        // without a gear id.
        m_popReinforceCtrl.ShortCutRefineryEvent += new PopupReinforceControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popReinforceCtrl.ShortCutRefineryDetailEvent += new PopupReinforceControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popReinforceCtrl.SendEnchantRuneEvent += new PopupReinforceControl.SendEnchantRuneDelegate(SendEnchantRuneEvent);
        m_popReinforceCtrl.SetPopupPageEvent += new PopupReinforceControl.SetPopupPageDelegate(SetPopupPageEvent);
    }

    private void DestroyReinforcementRefinery()
    {
        // A wrapper is removed by delegate equality. It matches the one added in
        // CreateReinforcementRefinery only while this class's event still holds the same delegate
        // instance it held at creation.
        m_popReinforceCtrl.SendEnchantGearEvent -= new PopupReinforceControl.SendEnchantGearDelegate(SendEnchantGearEvent);
        m_popReinforceCtrl.SendEnchantGearElementalEvent -= new PopupReinforceControl.SendEnchantGearElementalDelegate(SendEnchantGearElementalEvent);
        m_popReinforceCtrl.CreateAlertPopupEvent -= CreateAlertPopup;
        m_popReinforceCtrl.CreateInfoPopupEvent -= CreateInfoPopup;
        m_popReinforceCtrl.CreateSelectElementPopupEvent -= CreateSelectElementPopup;
        m_popReinforceCtrl.OpenGetWayEvent -= new PopupReinforceControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popReinforceCtrl.ToastingEvent -= new PopupReinforceControl.ToastingDelegate(ToastingEvent);
        m_popReinforceCtrl.PlaySound -= new PopupReinforceControl.PlaySoundDelegate(PlaySound);
        m_popReinforceCtrl.UpdateBattlePowerEvent -= new PopupReinforceControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        m_popReinforceCtrl.ShortCutRefineryEvent -= new PopupReinforceControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popReinforceCtrl.ShortCutRefineryDetailEvent -= new PopupReinforceControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popReinforceCtrl.SendEnchantRuneEvent -= new PopupReinforceControl.SendEnchantRuneDelegate(SendEnchantRuneEvent);
        m_popReinforceCtrl.SetPopupPageEvent -= new PopupReinforceControl.SetPopupPageDelegate(SetPopupPageEvent);
        // The control field is cleared first; the object itself is removed by Destroy at the end
        // of the frame.
        m_popReinforceCtrl = null;

        Destroy(m_trnfRefinery.gameObject);
        m_trnfRefinery = null;
    }

    /// <summary>
    /// Built the same way as the reinforcement panel, but from the enchant prefab with page 1921
    /// and the enchant control's events. This panel raises no select-element or rune popup
    /// requests.
    /// </summary>
    private void CreateEnchantRefinery()
    {
        if (m_objEnchantRefinery == null)
        {
            m_objEnchantRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "EnchantRefinery");
        }

        SetPopupPageEvent(1921);

        m_trnfRefinery = Instantiate<GameObject>(m_objEnchantRefinery).transform;
        m_trnfRefinery.SetParent(m_trnfBg);

        m_trnfRefinery.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfRefinery.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        m_popEnchantCtrl = m_trnfRefinery.GetComponent<PopupEnchantControl>();
        m_popEnchantCtrl.SendComposeGearEvent += new PopupEnchantControl.SendComposeGearDelegate(SendComposeGearEvent);
        m_popEnchantCtrl.IsMenuActivateEvent += new PopupEnchantControl.IsMenuActivate(IsMenuActivateEvent);
        m_popEnchantCtrl.CreateAlertPopupEvent += CreateAlertPopup;
        m_popEnchantCtrl.CreateInfoPopupEvent += CreateInfoPopup;
        m_popEnchantCtrl.OpenGetWayEvent += new PopupEnchantControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popEnchantCtrl.ToastingEvent += new PopupEnchantControl.ToastingDelegate(ToastingEvent);
        m_popEnchantCtrl.PlaySound += new PopupEnchantControl.PlaySoundDelegate(PlaySound);
        m_popEnchantCtrl.UpdateBattlePowerEvent += new PopupEnchantControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        m_popEnchantCtrl.ShortCutRefineryEvent += new PopupEnchantControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popEnchantCtrl.ShortCutRefineryDetailEvent += new PopupEnchantControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popEnchantCtrl.SetPopupPageEvent += new PopupEnchantControl.SetPopupPageDelegate(SetPopupPageEvent);
    }

    private void DestroyEnchantRefinery()
    {
        m_popEnchantCtrl.SendComposeGearEvent -= new PopupEnchantControl.SendComposeGearDelegate(SendComposeGearEvent);
        m_popEnchantCtrl.CreateAlertPopupEvent -= CreateAlertPopup;
        m_popEnchantCtrl.CreateInfoPopupEvent -= CreateInfoPopup;
        m_popEnchantCtrl.IsMenuActivateEvent -= new PopupEnchantControl.IsMenuActivate(IsMenuActivateEvent);
        m_popEnchantCtrl.OpenGetWayEvent -= new PopupEnchantControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popEnchantCtrl.ToastingEvent -= new PopupEnchantControl.ToastingDelegate(ToastingEvent);
        m_popEnchantCtrl.PlaySound -= new PopupEnchantControl.PlaySoundDelegate(PlaySound);
        m_popEnchantCtrl.UpdateBattlePowerEvent -= new PopupEnchantControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        m_popEnchantCtrl.ShortCutRefineryEvent -= new PopupEnchantControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popEnchantCtrl.ShortCutRefineryDetailEvent -= new PopupEnchantControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popEnchantCtrl.SetPopupPageEvent -= new PopupEnchantControl.SetPopupPageDelegate(SetPopupPageEvent);
        m_popEnchantCtrl = null;

        Destroy(m_trnfRefinery.gameObject);
        m_trnfRefinery = null;
    }

    /// <summary>
    /// Built the same way, from the inherit prefab with page 1931, and forwards the three inherit
    /// send events.
    /// </summary>
    private void CreateInheritRefinery()
    {
        if (m_objInheritRefinery == null)
        {
            m_objInheritRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "InheritRefinery");
        }

        SetPopupPageEvent(1931);

        m_trnfRefinery = Instantiate<GameObject>(m_objInheritRefinery).transform;
        m_trnfRefinery.SetParent(m_trnfBg);

        m_trnfRefinery.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfRefinery.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        m_popInheritCtrl = m_trnfRefinery.GetComponent<PopupInheritControl>();
        m_popInheritCtrl.SendInheritGearEnchantLevelEvent += new PopupInheritControl.SendInheritGearEnchantLevelDelegate(SendInheritGearEnchantLevelEvent);
        m_popInheritCtrl.SendInheritGearAttrEnchantLevelEvent += new PopupInheritControl.SendInheritGearAttrEnchantLevelDelegate(SendInheritGearAttrEnchantLevelEvent);
        m_popInheritCtrl.SendInheritGearRuneEvent += new PopupInheritControl.SendInheritGearRuneDelegate(SendInheritGearRuneEvent);
        m_popInheritCtrl.CreateAlertPopupEvent += CreateAlertPopup;
        m_popInheritCtrl.CreateInfoPopupEvent += CreateInfoPopup;
        m_popInheritCtrl.OpenGetWayEvent += new PopupInheritControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popInheritCtrl.ToastingEvent += new PopupInheritControl.ToastingDelegate(ToastingEvent);
        m_popInheritCtrl.PlaySound += new PopupInheritControl.PlaySoundDelegate(PlaySound);
        m_popInheritCtrl.UpdateBattlePowerEvent += new PopupInheritControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        m_popInheritCtrl.ShortCutRefineryEvent += new PopupInheritControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popInheritCtrl.ShortCutRefineryDetailEvent += new PopupInheritControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popInheritCtrl.SetPopupPageEvent += new PopupInheritControl.SetPopupPageDelegate(SetPopupPageEvent);
    }

    private void DestroyInheritRefinery()
    {
        m_popInheritCtrl.SendInheritGearEnchantLevelEvent -= new PopupInheritControl.SendInheritGearEnchantLevelDelegate(SendInheritGearEnchantLevelEvent);
        m_popInheritCtrl.SendInheritGearAttrEnchantLevelEvent -= new PopupInheritControl.SendInheritGearAttrEnchantLevelDelegate(SendInheritGearAttrEnchantLevelEvent);
        m_popInheritCtrl.SendInheritGearRuneEvent -= new PopupInheritControl.SendInheritGearRuneDelegate(SendInheritGearRuneEvent);
        m_popInheritCtrl.CreateAlertPopupEvent -= CreateAlertPopup;
        m_popInheritCtrl.CreateInfoPopupEvent -= CreateInfoPopup;
        m_popInheritCtrl.OpenGetWayEvent -= new PopupInheritControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popInheritCtrl.ToastingEvent -= new PopupInheritControl.ToastingDelegate(ToastingEvent);
        m_popInheritCtrl.PlaySound -= new PopupInheritControl.PlaySoundDelegate(PlaySound);
        m_popInheritCtrl.UpdateBattlePowerEvent -= new PopupInheritControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        m_popInheritCtrl.ShortCutRefineryEvent -= new PopupInheritControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popInheritCtrl.ShortCutRefineryDetailEvent -= new PopupInheritControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popInheritCtrl.SetPopupPageEvent -= new PopupInheritControl.SetPopupPageDelegate(SetPopupPageEvent);
        m_popInheritCtrl = null;

        Destroy(m_trnfRefinery.gameObject);
        m_trnfRefinery = null;
    }

    /// <summary>
    /// Built the same way, from the making prefab with page 1944. It also wires the weapon and
    /// armor rune selection popups, whose creators call back into m_popMakingCtrl.
    /// </summary>
    private void CreateMakingRefinery()
    {
        if (m_objMakingRefinery == null)
        {
            m_objMakingRefinery = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "MakingRefinery");
        }

        SetPopupPageEvent(1944);

        m_trnfRefinery = Instantiate<GameObject>(m_objMakingRefinery).transform;
        m_trnfRefinery.SetParent(m_trnfBg);

        m_trnfRefinery.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfRefinery.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfRefinery.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        m_popMakingCtrl = m_trnfRefinery.GetComponent<PopupMakingControl>();
        m_popMakingCtrl.SendCreateJewelEvent += new PopupMakingControl.SendCreateJewelDelegate(SendCreateJewelEvent);
        m_popMakingCtrl.SendCreateShiningOrichalcumEvent += new PopupMakingControl.SendCreateShiningOrichalcumDelegate(SendCreateShiningOrichalcumEvent);
        m_popMakingCtrl.SendCreateMarbleEvent += new PopupMakingControl.SendCreateMarbleDelegate(SendCreateMarbleEvent);
        m_popMakingCtrl.CreateAlertPopupEvent += CreateAlertPopup;
        m_popMakingCtrl.CreateInfoPopupEvent += CreateInfoPopup;
        m_popMakingCtrl.CreateSelectWeaponRuneEvent += CreateSelectWeaponRunePopup;
        m_popMakingCtrl.CreateSelectArmorRuneEvent += CreateSelectArmorRunePopup;
        m_popMakingCtrl.OpenGetWayEvent += new PopupMakingControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popMakingCtrl.ToastingEvent += new PopupMakingControl.ToastingDelegate(ToastingEvent);
        m_popMakingCtrl.PlaySound += new PopupMakingControl.PlaySoundDelegate(PlaySound);
        m_popMakingCtrl.UpdateBattlePowerEvent += new PopupMakingControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        m_popMakingCtrl.ShortCutRefineryEvent += new PopupMakingControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popMakingCtrl.ShortCutRefineryDetailEvent += new PopupMakingControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popMakingCtrl.SetPopupPageEvent += new PopupMakingControl.SetPopupPageDelegate(SetPopupPageEvent);
    }

    private void DestroyMakingRefinery()
    {
        m_popMakingCtrl.SendCreateJewelEvent -= new PopupMakingControl.SendCreateJewelDelegate(SendCreateJewelEvent);
        m_popMakingCtrl.SendCreateShiningOrichalcumEvent -= new PopupMakingControl.SendCreateShiningOrichalcumDelegate(SendCreateShiningOrichalcumEvent);
        m_popMakingCtrl.SendCreateMarbleEvent -= new PopupMakingControl.SendCreateMarbleDelegate(SendCreateMarbleEvent);
        m_popMakingCtrl.CreateAlertPopupEvent -= CreateAlertPopup;
        m_popMakingCtrl.CreateInfoPopupEvent -= CreateInfoPopup;
        m_popMakingCtrl.CreateSelectWeaponRuneEvent -= CreateSelectWeaponRunePopup;
        m_popMakingCtrl.CreateSelectArmorRuneEvent -= CreateSelectArmorRunePopup;
        m_popMakingCtrl.OpenGetWayEvent -= new PopupMakingControl.OpenGetWayDelegate(OpenGetWayEvent);
        m_popMakingCtrl.ToastingEvent -= new PopupMakingControl.ToastingDelegate(ToastingEvent);
        m_popMakingCtrl.PlaySound -= new PopupMakingControl.PlaySoundDelegate(PlaySound);
        m_popMakingCtrl.UpdateBattlePowerEvent -= new PopupMakingControl.UpdateBattlePowerDelegate(UpdateBattlePowerEvent);
        m_popMakingCtrl.ShortCutRefineryEvent -= new PopupMakingControl.ShortCutRefineryDelegate(ShortCutRefinery);
        m_popMakingCtrl.ShortCutRefineryDetailEvent -= new PopupMakingControl.ShortCutRefineryDetailDelegate(ShortCutRefinery);
        m_popMakingCtrl.SetPopupPageEvent -= new PopupMakingControl.SetPopupPageDelegate(SetPopupPageEvent);
        m_popMakingCtrl = null;

        Destroy(m_trnfRefinery.gameObject);
        m_trnfRefinery = null;
    }

    /// <summary>
    /// Only the reinforcement control subscribes to this request, so m_popReinforceCtrl is live
    /// when it runs and can fill the popup's labels.
    /// </summary>
    private void CreateSelectElementPopup()
    {
        if (m_bCheckInSelectElement)
        {
            return;
        }

        m_trnfSelectElementPopup = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "PopupSelectElement")).transform;
        // Instantiate gives the copy a "(Clone)" suffix; renaming it lets path lookups by the
        // plain name find it.
        m_trnfSelectElementPopup.name = "PopupSelectElement";
        // SetParent appends the popup as the last child, and Unity UI draws later siblings on top,
        // so it covers PopupBackground and the panel inside it.
        m_trnfSelectElementPopup.SetParent(transform);

        m_trnfSelectElementPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfSelectElementPopup.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfSelectElementPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfSelectElementPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // The guard flag is set only after this call, so if building fails before this point, a
        // later request tries again.
        m_popReinforceCtrl.InitElementPopupString();

        m_bCheckInSelectElement = true;
    }

    private void CreateSelectWeaponRunePopup()
    {
        if (m_bCheckInSelectWeaponRune)
        {
            return;
        }

        m_trnfSelectWeaponRunePopup = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "PopupSelectWeaponRune")).transform;
        m_trnfSelectWeaponRunePopup.name = "PopupSelectWeaponRune";
        m_trnfSelectWeaponRunePopup.SetParent(transform);

        m_trnfSelectWeaponRunePopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfSelectWeaponRunePopup.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfSelectWeaponRunePopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfSelectWeaponRunePopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // Only the making control subscribes to the rune popup requests, so m_popMakingCtrl is
        // live here.
        m_popMakingCtrl.InitWeaponRunePopupString();

        m_bCheckInSelectWeaponRune = true;
    }

    private void CreateSelectArmorRunePopup()
    {
        if (m_bCheckInSelectArmorRune)
        {
            return;
        }

        m_trnfSelectArmorRunePopup = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "PopupSelectArmorRune")).transform;
        m_trnfSelectArmorRunePopup.name = "PopupSelectArmorRune";
        m_trnfSelectArmorRunePopup.SetParent(transform);

        m_trnfSelectArmorRunePopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfSelectArmorRunePopup.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfSelectArmorRunePopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfSelectArmorRunePopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // Armor runes follow the same order as the weapon popup: place the popup, let the making
        // control fill its labels, then set the guard.
        m_popMakingCtrl.InitArmorRunePopupString();

        m_bCheckInSelectArmorRune = true;
    }

    private void CreateInfoPopup()
    {
        if (m_bCheckInInfo)
        {
            return;
        }
        // PopupInfo contains both ImageEquipmentInfo and ImageItemInfo, so both label sets are
        // filled once at creation.
        m_trnfInfoPopup = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "PopupInfo")).transform;
        m_trnfInfoPopup.name = "PopupInfo";
        m_trnfInfoPopup.SetParent(transform);

        m_trnfInfoPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfInfoPopup.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfInfoPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfInfoPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // These lookups go through "PopupInfo/...", so they depend on the rename done just above.
        InitGearPopupString();
        InitItemPopupString();

        m_bCheckInInfo = true;
    }

    private void CreateAlertPopup()
    {
        if (m_bCheckInAlert)
        {
            return;
        }

        m_trnfAlertPopup = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "PopupAlert")).transform;
        m_trnfAlertPopup.name = "PopupAlert";
        m_trnfAlertPopup.SetParent(transform);

        m_trnfAlertPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfAlertPopup.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfAlertPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfAlertPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // InitAlertPopupString finds the popup by the name "PopupAlert", so it must run after the
        // rename.
        InitAlertPopupString();

        m_bCheckInAlert = true;
    }

    private void InitAlertPopupString()
    {
        // Fills the alert popup's title, apply label and cancel label from the dictionary.
        Transform trnfPopup = transform.Find("PopupAlert/PopupBackground");

        // Title
        trnfPopup.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A03_NAME_005"];
        trnfPopup.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_018"];
        trnfPopup.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_019"];
    }

    private void InitGearPopupString()
    {
        // Fills the fixed section labels of the gear view and its apply button. trnfPopup is then
        // pointed at the option list's scroll content for the option labels and their buttons.
        Transform trnfPopup = transform.Find("PopupInfo/ImageEquipmentInfo");
            
        Transform trnfSections = trnfPopup.Find("Sections");

        trnfSections.Find("ItemSection/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_050"];
        trnfSections.Find("QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        trnfSections.Find("QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
        trnfSections.Find("QualificationSection/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
        trnfSections.Find("OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];

        trnfSections.Find("DisassembleSection/TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];

        trnfPopup.Find("Buttons/ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_185"];

        trnfPopup = transform.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        trnfPopup.Find("TextOptionChange").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];
        trnfPopup.Find("TextOptionRare").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
        trnfPopup.Find("TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trnfPopup.Find("TextOptionBless").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];

        trnfPopup.Find("TextOptionRare/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_040"];
        trnfPopup.Find("TextOptionAttr/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_041"];
        trnfPopup.Find("TextOptionPiercing/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_042"];

        trnfPopup.Find("TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
    }

    private void InitItemPopupString()
    {
        // Fills the fixed job, level and sell-price labels of the item view.
        Transform trnfPopup = transform.Find("PopupInfo/ImageItemInfo");
       
        trnfPopup.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
        trnfPopup.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
        trnfPopup.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
        trnfPopup.Find("SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
    }

    /// <summary>
    /// Parents one result effect under the background at x -187, keeps it for one second of scaled
    /// game time and then destroys it. Each result call starts its own copy, so rapid results can
    /// overlap.
    /// </summary>
    IEnumerator IResultEffect(Transform trnfEffect)
    {
        // StartCoroutine runs this body up to the first yield at once, so the effect is placed
        // before the calling Update method continues.
        trnfEffect.transform.SetParent(m_trnfBg);

        // SetParent keeps the world transform, so the position and scale are reset here to fit the
        // background's space.
        trnfEffect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-187f, 0f, 0f);
        trnfEffect.GetComponent<RectTransform>().localScale = Vector3.one;

        yield return new WaitForSeconds(1f);

        Destroy(trnfEffect.gameObject);
    }

    /// <summary>
    /// The BaseEventData parameter only matches the EventTrigger callback signature and is not
    /// read.
    /// </summary>
    private void PlayButtonSound(BaseEventData data)
    {
        PlaySound("BTN");
    }

    /// <summary>
    /// Looks up Toggles/Toggle plus the index under the panel; for example, 2 gives
    /// "Toggles/Toggle2". Setting isOn raises onValueChanged and, inside a ToggleGroup, turns the
    /// other toggles off, so the panel changes view through its own toggle handlers.
    /// </summary>
    private void ChangeDisplayMenuPage(Transform trnfRefinery, int nDisplayIndex)
    {
        Debug.Log(nDisplayIndex + "nDisplayIndex");
        trnfRefinery.transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Shows or hides the notice mark on the live panel's first tab: Toggle0 in reinforcement and
    /// Button0 in the other three. With any other index, including -1, nothing changes.
    /// </summary>
    private void ActivateNoticeEnchantable()
    {
        switch (m_nRefineryIndex)
        {
            // 강화
            case 0:
                m_popReinforceCtrl.transform.Find("Toggles/Toggle0/ContentsNoticeMark").gameObject.SetActive(Enchantable);
                break;
            // 축
            case 1:
                m_popEnchantCtrl.transform.Find("Toggles/Button0/ContentsNoticeMark").gameObject.SetActive(Enchantable);
                break;
            // 계승
            case 2:
                m_popInheritCtrl.transform.Find("Toggles/Button0/ContentsNoticeMark").gameObject.SetActive(Enchantable);
                break;
            // 마블
            case 3:
                m_popMakingCtrl.transform.Find("Toggles/Button0/ContentsNoticeMark").gameObject.SetActive(Enchantable);
                break;
        }
    }

    /// <summary>
    /// Wraps text in a rich-text color tag for types 1, 4, 6 and 8. For example, type 6 with
    /// "Sword" gives "&lt;color=#74E521FF&gt;Sword&lt;/color&gt;". Any other type returns an empty
    /// string, not the plain text.
    /// </summary>
    private string CoverColorToString(int nColorType, string sContents)
    {
        string strCoverdContents = string.Empty;

        switch (nColorType)
        {
            //	Normal(White)
            case 1:
                strCoverdContents = "<color=#FFFFFFFF>" + sContents + "</color>";
                break;

            //	Blue(CCByte4(219, 167, 113, 255))
            case 4:
                strCoverdContents = "<color=#DBA771FF>" + sContents + "</color>";
                break;

            //	Legend(CCByte4(116, 229, 33, 255))
            case 6:
                strCoverdContents = "<color=#74E521FF>" + sContents + "</color>";
                break;

            //	Myth(CCByte4(255, 0, 0, 255))
            case 8:
                strCoverdContents = "<color=#FF0000FF>" + sContents + "</color>";
                break;

        }

        return strCoverdContents;
    }

    /// <summary>
    /// Returns the bare hex without '#' for types 4, 6 and 8, the same values CoverColorToString
    /// uses. Type 1 and every other type give an empty string.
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
        }

        return sResult;

    }

    /// <summary>
    /// Starts from opaque white, so type 1 and any unlisted type yield white. Types 4, 6 and 8 give
    /// the same components as the hex strings above, written as 0 to 255 bytes.
    /// </summary>
    private Color32 GetColor32(int nColorType)
    {
        Color32 vecColor = new Color32(255, 255, 255, 255);

        switch (nColorType)
        {
            // Normal like White	(255, 255, 255, 255)
            case 1:
                vecColor = new Color32(255, 255, 255, 255);
                break;

            // Discipline like Blue	(219, 167, 113, 255)
            case 4:
                vecColor = new Color32(219, 167, 113, 255);
                break;

            // Noiz			Yellow (255, 213, 44, 255);					
            case 5:
                vecColor = new Color32(255, 213, 44, 255);
                break;

            // Legend Green(116, 229, 33, 255)
            case 6:
                vecColor = new Color32(116, 229, 33, 255);
                break;

            // Puple (252, 41, 255,255);
            case 7:
                vecColor = new Color32(252, 41, 255, 255);
                break;

            // Myth	Red(255, 0, 0, 255)
            case 8:
                vecColor = new Color32(255, 0, 0, 255);
                break;

            // Skyblue
            case 9:
                vecColor = new Color32(16, 213, 255, 255);
                break;

            // Orange
            case 10:
                vecColor = new Color32(255, 114, 0, 255);
                break;

            // Common eqip upgrade
            case 17:
                vecColor = new Color32(255, 100, 184, 255);
                break;

            default:
                break;
        }

        return vecColor;
    }

    /// <summary>
    /// Handles a gear enchant result: shows the success or failure effect with its sound, then
    /// passes the level, the owned flag and the result to the reinforcement control, which must be
    /// live.
    /// </summary>
    public void UpdateEnchantGear(int nEnchantLevel, bool bOwned, bool bIsSuccess)
    {
        if (bIsSuccess)
        {
            // The effect prefab's root needs a RectTransform, because GetComponent is called on it
            // right after Instantiate.
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("SUCCESS");
        }
        else
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "FailEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("FAIL");
        }

        m_popReinforceCtrl.UpdateEnchantGear(nEnchantLevel, bOwned, bIsSuccess);
    }

    /// <summary>
    /// An attribute enchant result always shows the success effect before the reinforcement control
    /// refreshes.
    /// </summary>
    public void UpdateGearAttributeEnchant()
    {
        Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

        StartCoroutine(IResultEffect(trnfEffect));

        PlaySound("SUCCESS");

        m_popReinforceCtrl.UpdateGearAttributeEnchant();
    }

    /// <summary>
    /// The flag only chooses the effect and sound; the reinforcement control's rune update receives
    /// no arguments.
    /// </summary>
    public void UpdateGearRuneEnchant(bool bSuccess)
    {
        if (bSuccess)
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("SUCCESS");
        }
        else
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "FailEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("FAIL");
        }

        m_popReinforceCtrl.UpdateGearRuneEnchant();
    }

    /// <summary>
    /// An element change always shows success and passes the new element id to the reinforcement
    /// control.
    /// </summary>
    public void UpdateChangeGearElemental(int nElementalId)
    {
        Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

        StartCoroutine(IResultEffect(trnfEffect));

        PlaySound("SUCCESS");

        m_popReinforceCtrl.UpdateChangeGearElemental(nElementalId);
    }

    /// <summary>
    /// Compose always shows success and passes the resulting gear id, the owned flag and the
    /// attribute array to the enchant control.
    /// </summary>
    public void UpdateComposeGear(int nGearId, bool bOwned, PacketData.PDAccountHeroGearAttribute[] pdAccountHeroGearAttribute)
    {
        Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

        StartCoroutine(IResultEffect(trnfEffect));

        PlaySound("SUCCESS");

        m_popEnchantCtrl.UpdateComposeGear(nGearId, bOwned, pdAccountHeroGearAttribute);
    }

    /// <summary>
    /// A transcend can fail; the flag picks the effect and sound and is also passed on with the
    /// grade and the attributes.
    /// </summary>
    public void UpdateTranscendGear(int nGrade, bool bOwned, bool bIsSuccess, PacketData.PDAccountHeroGearAttribute[] pdAccountHeroGearAttribute)
    {
        if (bIsSuccess)
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("SUCCESS");
        }
        else
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "FailedEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("FAIL");
        }

        m_popEnchantCtrl.UpdateTranscendGear(nGrade, bOwned, bIsSuccess, pdAccountHeroGearAttribute);
    }

    /// <summary>
    /// Passes both gears' resulting enchant levels and the result to the inherit control, which
    /// must be live.
    /// </summary>
    public void UpdateInheritGearEnchantLevel(int nExtractionEnchantLevel, int nInheritEnchantLevel, bool bOwned, bool bSuccess)
    {
        if (bSuccess)
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("SUCCESS");
        }
        else
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "FailedEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("FAIL");
        }

        m_popInheritCtrl.UpdateInheritGearEnchantLevel(nExtractionEnchantLevel, nInheritEnchantLevel, bOwned, bSuccess);
    }

    /// <summary>
    /// Same pattern for attribute enchant levels: effect and sound from the flag, then both gears'
    /// levels go to the inherit control.
    /// </summary>
    public void UpdateInheritGearAttrEnchantLevel(int nExtractionGearAttrEnchantLevel, int nInheritGearAttrEnchantLevel, bool bOwned, bool bSuccess)
    {
        if (bSuccess)
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("SUCCESS");
        }
        else
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "FailedEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("FAIL");
        }

        m_popInheritCtrl.UpdateInheritGearAttrEnchantLevel(nExtractionGearAttrEnchantLevel, nInheritGearAttrEnchantLevel, bOwned, bSuccess);
    }

    /// <summary>
    /// Same pattern for rune inheritance: both gears' rune arrays, the owned flag and the result go
    /// to the inherit control.
    /// </summary>
    public void UpdateInheritGearRune(PacketData.PDAccountHeroGearRune[] extractionGearRunes, PacketData.PDAccountHeroGearRune[] inheritGearRunes, bool inheritGearOwned, bool bSuccess)
    {
        if (bSuccess)
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("SUCCESS");
        }
        else
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "FailedEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("FAIL");
        }

        m_popInheritCtrl.UpdateInheritGearRune(extractionGearRunes, inheritGearRunes, inheritGearOwned, bSuccess);
    }

    /// <summary>
    /// Jewel creation always shows success, then tells the making control, which must be live.
    /// </summary>
    public void UpdateCreateJewel()
    {
        Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

        StartCoroutine(IResultEffect(trnfEffect));

        PlaySound("SUCCESS");

        m_popMakingCtrl.UpdateCreateJewel();
    }

    /// <summary>
    /// Orichalcum creation follows the jewel path: success effect and sound, then a call to the
    /// making control.
    /// </summary>
    public void UpdateCreateShiningOrichalcum()
    {
        Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

        StartCoroutine(IResultEffect(trnfEffect));

        PlaySound("SUCCESS");

        m_popMakingCtrl.UpdateCreateShiningOrichalcum();
    }

    /// <summary>
    /// Mounting a rune always shows success and passes the socket number and the owned flag to the
    /// making control.
    /// </summary>
    public void UpdateMountRune(int nSocketNo, bool bOwned)
    {
        Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

        StartCoroutine(IResultEffect(trnfEffect));

        PlaySound("SUCCESS");

        m_popMakingCtrl.UpdateMountRune(nSocketNo, bOwned);
    }

    /// <summary>
    /// Removing a rune always shows success and passes only the owned flag to the making control.
    /// </summary>
    public void UpdateRemoveRune(bool bOwned)
    {
        Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

        StartCoroutine(IResultEffect(trnfEffect));

        PlaySound("SUCCESS");

        m_popMakingCtrl.UpdateRemoveRune(bOwned);
    }

    /// <summary>
    /// The flag only chooses the effect and sound; the making control is told that creation
    /// finished without the result.
    /// </summary>
    public void UpdateCreateMarble(bool bIsSuccess)
    {
        if (bIsSuccess)
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "SuccessEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("SUCCESS");
        }
        else
        {
            Transform trnfEffect = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "FailedEffect")).GetComponent<RectTransform>().transform;

            StartCoroutine(IResultEffect(trnfEffect));

            PlaySound("FAIL");
        }

        m_popMakingCtrl.UpdateCreateMarble();
    }
}

/*
 * Builds and runs a tabbed reward popup whose tab toggles, labels and equipment detail panel are
 * all found by fixed child path names under the popup background. Init must run first: it caches
 * the background, GameUI, the text option prefab and the selected character, then wires the tab
 * toggles before turning on the starting tab so that its change handler runs. It then reorders
 * tabs by country and hides tabs whose purchase product type is missing. The per-display string
 * methods fill labels from Config's text dictionary. The equipment info panel is instantiated once
 * on first display, cached in m_trnfEqmtInfo, and only shown or hidden after that.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public partial class PopupRewardControl : MonoBehaviour
{
    // Popup Background Transform
    private Transform m_trnfBg;

    // Popup Equipment Info Transform
    private Transform m_trnfEqmtInfo;

    // textOption Bring holder
    private Transform m_trnfOptPref;

    // Popup button
    private Transform[] m_trnfCntLogin;
    /// <summary>
    /// Declared but not assigned anywhere in this file.
    /// </summary>
    private Transform[] m_trnfDailyLogin;

    // Current Play Character
    private Character m_character;

    // Now Game UI
    private GameUI _gameUI;

    // Now Total Active Point
    private int m_nTotalActivePoint;

    // Now LoginTime
    private int m_nLoginTimeMin;

    // Continuation Access Roullet Available Count
    private int m_nDailyAccessMaxRoulletCnt;
    // Continuation Access Roullet Start Count
    private int m_nContinuationRulletStartCount;
    // Exp Item Reward Roullet Start Count
    private int m_nDailyAccessRewardRulletStartCount;
    // Array LoginTime Which Reward Roullet Begin
    private int[] m_arrayLoginTimes;
    // Array Reward No List
    private int[] m_arrayRewardNos;

    // Check NotifyLog
    private bool m_bIsContinuationRoullet;
    /// <summary>
    /// Set nowhere in this file.
    /// </summary>
    private bool m_bIsDailyAccessRewardRoullet;
    private bool m_bIsTimer;

    // PopupReward Default Toggle Index
    private int m_nToggleIndex;

    // Equipment Fitting Inst
    private Transform _popupItemInfo;

    /// <summary>
    /// Callers pass a sound key string; the close buttons, for example, use "BTN".
    /// </summary>
    public delegate void PlaySoundDelegate(string strSnd);
    public event PlaySoundDelegate PlaySound;

    /// <summary>
    /// Login time in seconds: the character's stored LoginTime plus the absolute time elapsed since
    /// StartCharacterLoginTime. Duration() keeps the result from going down if the server clock is
    /// earlier than the start time. For example, with LoginTime 600 and 90 seconds elapsed, the
    /// result is 690.
    /// </summary>
    private float m_nLoginTime
    {
        get
        {
            // TimeSpan.FromSeconds(...).TotalSeconds gives back the same number of seconds, so the
            // first term is just LoginTime as a float.
            return (float)TimeSpan.FromSeconds(m_character.LoginTime).TotalSeconds + (float)(Config.instance.GameConfig.GetCurrentServerTime() - m_character.StartCharacterLoginTime).Duration().TotalSeconds;
        }
    }

    /// <summary>
    /// Call this before Init so that Init opens this tab. If it is never called, the field stays 0
    /// and Init opens Toggle0.
    /// </summary>
    public void SetToggleIndex(int nIndex)
    {
        m_nToggleIndex = nIndex;
    }

    /// <summary>
    /// Must run before anything else on this class, because every other method reads m_trnfBg or
    /// the other references cached here.
    /// </summary>
    public void Init()
    {
        m_trnfBg = transform.Find("PopupBackground");

        // Throws if no object named "GameUI" exists, because GetComponent is called on the Find
        // result without a null check.
        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();

        //textOpt Resources Load
        m_trnfOptPref = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;

        // Init Character
        m_character = Config.instance.SelectedPlayCharacter;

        // Only the array is allocated here, with four zeroed slots; nothing in this file fills it.
        m_arrayLoginTimes = new int[4];

        // The steps run in a set order. Labels are set first. Listeners are attached before
        // InitToggle sets isOn, because Unity raises onValueChanged only for listeners that are
        // already registered and only when the value actually changes.
        InitString();
        InsertToggleSound();
        InitToggle(m_nToggleIndex);

        // Reordering happens after the toggles are wired. The wiring looks toggles up by name, so
        // changing sibling order does not affect it. In Japan, Toggle0, Toggle1 and Toggle7 are
        // moved to the end in that order. Elsewhere, Toggle7 is moved to sibling index 2.
        if (Config.CountryType == EnCountryType.Japan)
        {
            // 軽減申請
            m_trnfBg.Find("Toggles/Toggle" + 0).SetAsLastSibling();
            // シリアルコード
            m_trnfBg.Find("Toggles/Toggle" + 1).SetAsLastSibling();
            // ビデオ広告
            m_trnfBg.Find("Toggles/Toggle" + 7).SetAsLastSibling();
        } 
        else
        {
            // ビデオ広告
            m_trnfBg.Find("Toggles/Toggle" + 7).SetSiblingIndex(2);
        }

        // List.Find returns null when no product of the type exists, and in that case the matching
        // tab is hidden. This runs after InitToggle, so a hidden tab can still be the one that is
        // turned on.
        if (Config.instance.PurchaseProductList.Find(type => type.Type == PurchaseProduct.PurchaseProductType.Permanent) == null)
        {
            m_trnfBg.Find("Toggles/Toggle1").gameObject.SetActive(false);
        }

        if (Config.instance.PurchaseProductList.Find(type => type.Type == PurchaseProduct.PurchaseProductType.VideoAD) == null)
        {
            m_trnfBg.Find("Toggles/Toggle7").gameObject.SetActive(false);
        }

        UpdateToggleNoticeMark();
    }

    /// <summary>
    /// Labels Toggle0 to Toggle7, and the title, by fixed path. A missing child makes GetComponent
    /// throw.
    /// </summary>
    private void InitString()
    {
        //Title
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A20_NAME_001"];

        //Button Name
        m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_001"];
        m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_002"];
        m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_003"];
        m_trnfBg.Find("Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_004"];
        m_trnfBg.Find("Toggles/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_005"];
        m_trnfBg.Find("Toggles/Toggle5/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_006"];
        m_trnfBg.Find("Toggles/Toggle6/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_007"];
        m_trnfBg.Find("Toggles/Toggle7/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_034"];
    }

    /// <summary>
    /// Assumes the Toggles children are named Toggle0 to ToggleN-1 with no gaps, where N is
    /// childCount. Any other name makes Find return null.
    /// </summary>
    private void InsertToggleSound()
    {
        int nToggleCnt = m_trnfBg.Find("Toggles").childCount;
        for (int i = 0; i < nToggleCnt; ++i)
        {
            // This is declared inside the loop body, so each lambda captures its own toggle rather
            // than the last one.
            Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + i).GetComponent<Toggle>();
            InsertSoundEvent(toggle.transform, 1);
            // A tab turned on shows its display, building it the first time.
            toggle.onValueChanged.RemoveAllListeners();
            // RemoveAllListeners just before this clears earlier runtime listeners, so calling
            // this method again does not stack handlers.
            toggle.onValueChanged.AddListener(value => OnValueChangedLeftMenu(toggle));
        }
    }

    /// <summary>
    /// Setting isOn to true fires OnValueChangedLeftMenu through the listener added in
    /// InsertToggleSound, but only if the toggle was off.
    /// </summary>
    public void InitToggle(int nToggleNum = -1)
    {
        Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nToggleNum).GetComponent<Toggle>();
        toggle.isOn = true;
    }

    /// <summary>
    /// Fills Display0's four sub-tab labels and their texts. Toggle0's text joins two entries with
    /// one newline, and Toggle1's text joins three.
    /// </summary>
    private void InitDisplay0String()
    {
        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_029"];
        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_010"];
        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_011"];
        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_012"];

        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle0/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_082"] + '\n' + Config.instance.Dic["A20_TXT_083"];
        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle1/Text").GetComponent<Text>().text  = Config.instance.Dic["A20_TXT_002"] + "\n" + Config.instance.Dic["A20_TXT_003"] + "\n" + Config.instance.Dic["A20_TXT_004"];

        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle2/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_005"];
        m_trnfBg.Find("Displays/Display0/ToggleTop/Toggle3/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_006"];
    }

    private void InitDisplay2String()
    {
        m_trnfBg.Find("Displays/Display2/ImageLeft/ImageTitle/TextPurpose").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_026"];
        m_trnfBg.Find("Displays/Display2/ImageLeft/ImageTitle/TextPoint").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_027"];
        m_trnfBg.Find("Displays/Display2/ImageLeft/ImageTitle/TextProgress").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_028"];
    }
    
    /// <summary>
    /// Sets the two banner titles of Display3.
    /// </summary>
    private void InitDisplay3String()
    {
		m_trnfBg.Find ("Displays/Display3/ImageBackground/ImageTopBanner/TextBannerTitle0").GetComponent<Text> ().text = Config.instance.Dic ["A20_TXT_034"];
		m_trnfBg.Find ("Displays/Display3/ImageBackground/ImageTopBanner/TextBannerTitle1").GetComponent<Text> ().text = Config.instance.Dic ["A20_TXT_035"];
    }

    private void InitDisplay4String()
    {
        m_trnfBg.Find("Displays/Display4/ImageBanner/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_039"];
        m_trnfBg.Find("Displays/Display4/ImageDisplay/ButtonGetReward/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_023"];
    }

    /// <summary>
    /// Sets the two banner titles of Display5.
    /// </summary>
    private void InitDisplay5String()
    {
        m_trnfBg.Find("Displays/Display5/ImageTopBanner/TextBannerTitle0").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_045"];
        m_trnfBg.Find("Displays/Display5/ImageTopBanner/TextBannerTitle1").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_046"];
    }

    private void InitDisplay6String()
    {
        m_trnfBg.Find("Displays/Display6/ImageBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_050"];

        m_trnfBg.Find("Displays/Display6/ImageBackground/ButtonGetReward/Text").GetComponent<Text>().text = Config.instance.Dic["A20_BTN_025"];

        // Gives the same "reward OK" text to the four fixed slots item0 to item3. A slot that is
        // missing throws.
        for (int i = 0; i < 4; i++)
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageRewardOk/Text").GetComponent<Text>().text = Config.instance.Dic["A13_TXT_043"];
    }

    /// <summary>
    /// Requires m_trnfEqmtInfo to be instantiated already; DisplayPopupEquipmentInfo calls this
    /// only after creating it. It labels the equipment, option, undefined item and item sell
    /// sections.
    /// </summary>
    public void InitGearString()
    {
        Transform trnfOption = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trnfEqmtInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfQuestItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        
        trnfEqmtInfo.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        trnfEqmtInfo.Find("TextOptionCnd").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        trnfEqmtInfo.Find("TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];

        trnfOption.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trnfOption.Find("Scroll View/Viewport/Content/TextOptionAttr/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];

        Transform trnfUndefinedInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem");
        trnfUndefinedInfo.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
        trnfUndefinedInfo.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        trnfUndefinedInfo.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];

        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];

        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_193"];
    }

    /// <summary>
    /// Creates the panel on the first call and reuses it on later calls, so the labels and
    /// listeners are set up only once.
    /// </summary>
    private void DisplayPopupEquipmentInfo()
    {
        if (m_trnfEqmtInfo == null)
        {
            m_trnfEqmtInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "PopupEquipmentInfo").transform);
            m_trnfEqmtInfo.name = "PopupEquipmentInfo";

            RectTransform rectTransform = m_trnfEqmtInfo.GetComponent<RectTransform>();
            // SetParent keeps the world transform by default, which can change local scale and
            // rotation. The resets below restore them.
            rectTransform.SetParent(transform);

            rectTransform.anchoredPosition3D = new Vector3(1f, 1f, 1f);
            // Setting zero offsets after anchoredPosition3D overrides its x and y, making the
            // panel's edges match its anchors. Only z = 1 from the line above survives.
            rectTransform.offsetMax = new Vector2(0, 0);
            rectTransform.offsetMin = new Vector2(0, 0);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            rectTransform.localEulerAngles = new Vector3(0f, 0f, 0f);

            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_193"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_007"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_008"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonIn/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_087"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_086"];

            InitGearString();

            // Both close buttons clear their runtime listeners first, then add the sound before
            // the close action, so the sound plays before the panel is hidden.
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePopupEquipmentInfo);

            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePopupEquipmentInfo);
            m_trnfEqmtInfo.gameObject.SetActive(true);
        }
        else
        {
            m_trnfEqmtInfo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only deactivates the panel, leaving the cached instance in place for the next
    /// DisplayPopupEquipmentInfo call.
    /// </summary>
    private void ClosePopupEquipmentInfo()
    {
        m_trnfEqmtInfo.gameObject.SetActive(false);
    }
}

/*
 * Drives the in-game settings popup for potion use rates, the auto-hunting range, battle options
 * and looting choices. Awake caches the panels, fills localized labels from Config.instance.Dic,
 * wires listeners, seeds any missing PlayerPrefs defaults and then loads the saved values back
 * into the scrollbars and toggles. The MP rate, the range and battle toggles 1 to 4 are saved
 * straight to PlayerPrefs. The HP rate and the looting choices leave through the
 * PotionAutoRateBattleSetting and LootingBattleSetting events, and the small-potion choice goes to
 * the character and GameUI. The looting and revive-alert sub-popups are loaded from the
 * "gui_system" bundle on first use, then hidden and reused.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupGameSettingControl : MonoBehaviour
{
    /// <summary>
    /// "PopupBackground" child; the potion, auto-range and battle panels are its Display0, Display1
    /// and Display2 children.
    /// </summary>
    private Transform m_trnfBg;
    private Transform m_trnfPortion;
    private Transform m_trnfAutoRange;
    private Transform m_trnfBattle;

    /// <summary>
    /// "Popup" child that both bundle-loaded sub-popups are parented under.
    /// </summary>
    private Transform m_trnfPopup;
    /// <summary>
    /// Stays null until OpenAlarmPopup first instantiates the alert, and that null is how it knows
    /// to load it.
    /// </summary>
    private Transform m_trnfPopupAlert;
    /// <summary>
    /// Stays null until OpenRootSetting first instantiates the looting popup, and that null is how
    /// it knows to load it.
    /// </summary>
    private Transform m_trnfPopupRoot;
    private Transform m_trnfCanvas;
    private GameUI m_GameUI;

    /// <summary>
    /// HP auto-use percentage, 0 to 99 once set from the scrollbar. It starts from the character's
    /// HpPotionAutoRate and is never written to PlayerPrefs.
    /// </summary>
    private int HPPortionPerc;
    /// <summary>
    /// MP auto-use percentage, kept in step with the PlayerPrefs key "MpPortionId".
    /// </summary>
    private int MPPortionPerc;

    public delegate void PotionAutoRateBattleSettingDelegate (int nPer);
    /// <summary>
    /// Raised with the HP percentage. It is invoked directly, so a subscriber must be attached
    /// before OnHpSettingPointerUp runs.
    /// </summary>
    public event PotionAutoRateBattleSettingDelegate PotionAutoRateBattleSetting;

    public delegate void LootingBattleSettingDelegate(List<bool> list);
    /// <summary>
    /// Raised with ten flags ordered like the looting popup's Toggle0 to Toggle9. It is invoked
    /// directly, so a subscriber must be attached.
    /// </summary>
    public event LootingBattleSettingDelegate LootingBattleSetting;
    
    void Awake()
    {
        //캐싱
        m_trnfBg = transform.Find("PopupBackground");
        m_trnfPopup = transform.Find("Popup");
        m_trnfPortion = m_trnfBg.Find("Display0"); //포션
        m_trnfAutoRange = m_trnfBg.Find("Display1"); //자동사냥범위
        m_trnfBattle = m_trnfBg.Find("Display2"); //전투설정

        // Both objects are found by name, so "Canvas" and "GameUI" must exist and be active when
        // Awake runs.
        m_trnfCanvas = GameObject.Find ("Canvas").transform;
        m_GameUI = GameObject.Find ("GameUI").GetComponent<GameUI> ();

        // InitParameter must come before SetPlayerPrefsSetting, because the MP default of 60 it
        // sets is what gets saved when no key exists.
        InitParameter();
        InitString();
        // Listeners are attached before the saved values are loaded. Each isOn assignment in
        // GetPlayerPrefsSetting that changes a toggle therefore fires its listener once.
        InitButton();

        // This writes only keys that are absent, so GetPlayerPrefsSetting can read every key
        // without a fallback.
        SetPlayerPrefsSetting();
        GetPlayerPrefsSetting();

        SetHPScroll();
        SetMPScroll();

        // Shows the auto-hunt button state from the scene's PlayerControl, which must exist at
        // this point.
        SetAutoHuntingButtonText (Object.FindObjectOfType<PlayerControl>().IsAutoAttack);
    }

    private void InitString()
    {
        Transform trnf = null;
        /*공통*/
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A18_NAME_001"];

        m_trnfBg.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A18_BTN_001"];

        m_trnfPortion.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_001"];

        m_trnfAutoRange.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_008"];

        m_trnfBattle.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_012"];

        //포션 설정
        m_trnfPortion.Find("Image0/Scroll Bar/Text0").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_003"];
        m_trnfPortion.Find("Image0/Scroll Bar/Text100").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_004"];

        m_trnfPortion.Find("Image1/Scroll Bar/Text0").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_006"];
        m_trnfPortion.Find ("Image1/Scroll Bar/Text100").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_007"];

        //자동 사냥 범위
        trnf = m_trnfAutoRange.Find("Toggles");
        trnf.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_009"];
        trnf.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_010"];
        trnf.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_011"];

        //전투 설정
        trnf = m_trnfBattle.Find("Toggles");
        trnf.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_013"];
        trnf.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_014"];
        trnf.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_015"];
        trnf.Find("Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_016"];
        trnf.Find("Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_058"];
        trnf.Find("Toggle5/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_059"];
    }

    /// <summary>
    /// Runs only once, when the alert is first created, so its listeners are never added twice.
    /// Button0 turns auto-revive on; ButtonClose and Button1 both turn it off. Every path then
    /// hides the alert.
    /// </summary>
    private void InitAlertPopup()
    {
        m_trnfPopupAlert.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A18_NAME_002"];
        m_trnfPopupAlert.Find("ImageBg/Text").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_017"];
        m_trnfPopupAlert.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A18_BTN_003"];
        m_trnfPopupAlert.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A18_BTN_004"];

        /*버튼 매소드*/

        m_trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
            // Clearing the revive toggle fires its listener with false, which writes 0 again.
            UnUseDiaToRespone();
            CloseAlarmPopup();
        });

        m_trnfPopupAlert.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(() => {
            UseDiaToRespone();
            CloseAlarmPopup();
        });

        m_trnfPopupAlert.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(() => {
            UnUseDiaToRespone();
            CloseAlarmPopup();
        });
    }

    /// <summary>
    /// Runs only once, when the looting popup is first created. Its toggle listeners are attached
    /// separately by GetPlayerPrefsPopup on every open.
    /// </summary>
    private void InitRootPopup()
    {
        m_trnfPopupRoot.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A18_NAME_003"];

        /*버튼 매소드*/

        m_trnfPopupRoot.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
            CloseRootSetting();
        });

        Transform trnfToggles = m_trnfPopupRoot.Find("ImageBg/Toggles");
        for (int i = 0; i < 10; ++i)
        {
            // Builds keys from an offset index; for example i = 0 gives "A18_TXT_018" and i = 9
            // gives "A18_TXT_027".
            trnfToggles.Find("Toggle" + i + "/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_0" + (18 + i).ToString("00")];
        }
    }

    private void InitParameter ()
    {
        HPPortionPerc = Config.instance.SelectedPlayCharacter.HpPotionAutoRate;

        // With no saved key, MP starts at 60. Otherwise it stays 0 until GetPlayerPrefsSetting
        // reads the saved value.
        if (!PlayerPrefs.HasKey ("MpPortionId")) {
            MPPortionPerc = 60;
        }
    }

    private void InitButton()
    {
        m_trnfBg.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(() => {
            OpenRootSetting();
        });
        m_trnfBg.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(() => {
            StartAutoHunting();
        });

        Transform trnfAutoHuntingSetting = m_trnfAutoRange.Find("Toggles");
        // Only the turn-on event is handled, so a range toggle switching off never overwrites the
        // saved range.
        trnfAutoHuntingSetting.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value)
                OnValueChangedAutoHunting(0);
        });
        trnfAutoHuntingSetting.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value)
                OnValueChangedAutoHunting(1);
        });
        trnfAutoHuntingSetting.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value)
                OnValueChangedAutoHunting(2);
        });

        Transform trnfHuntSetting = m_trnfBattle.Find("Toggles");
        // Both states are passed on, because turning a battle option off must also be saved.
        trnfHuntSetting.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            OnValueChangedHuntSettingToggle (value, 0);
        });
        trnfHuntSetting.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            OnValueChangedHuntSettingToggle (value, 1);
        });
        trnfHuntSetting.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            OnValueChangedHuntSettingToggle (value, 2);
        });
        trnfHuntSetting.Find("Toggle3").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            OnValueChangedHuntSettingToggle (value, 3);
        });
        trnfHuntSetting.Find("Toggle4").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            OnValueChangedHuntSettingToggle (value, 4);
        });
        trnfHuntSetting.Find("Toggle5").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            OnValueChangedHuntSettingToggle (value, 5);
        });
    }

    /// <summary>
    /// First-run defaults: range 2, auto-revive off, and evade, counter-attack, buff and
    /// keep-setting on (1).
    /// </summary>
    private void SetPlayerPrefsSetting()
    {
        if (!PlayerPrefs.HasKey ("MpPortionId")) {
            PlayerPrefs.SetInt("MpPortionId", MPPortionPerc);
        }
        if (!PlayerPrefs.HasKey ("AutoBattleRangeId")) {
            PlayerPrefs.SetInt("AutoBattleRangeId", 2);
        }
        if (!PlayerPrefs.HasKey("AutoReviveId"))
        {
            PlayerPrefs.SetInt("AutoReviveId", 0);
        }
        if (!PlayerPrefs.HasKey("AutoEvadeId"))
        {
            PlayerPrefs.SetInt("AutoEvadeId", 1);
        }
        if (!PlayerPrefs.HasKey("AutoCounterAttackId"))
        {
            PlayerPrefs.SetInt("AutoCounterAttackId", 1);
        }
        if (!PlayerPrefs.HasKey("AutoBuffSkillId"))
        {
            PlayerPrefs.SetInt("AutoBuffSkillId", 1);
        }
        if (!PlayerPrefs.HasKey("MaintainAutoBattleId"))
        {
            PlayerPrefs.SetInt("MaintainAutoBattleId", 1);
        }
    }

    private void GetPlayerPrefsSetting()
    {
        // Overwrites the value from InitParameter with the saved one, which may be the 60 just
        // seeded.
        MPPortionPerc = PlayerPrefs.GetInt("MpPortionId");

        Transform trnfToggles = null;
        
        SetHPScroll();
        SetMPScroll();

        trnfToggles = m_trnfAutoRange.Find("Toggles");
        // The saved index picks the toggle name; for example 2 gives "Toggle2". The stored value
        // must therefore be 0 to 2.
        trnfToggles.Find("Toggle" + PlayerPrefs.GetInt("AutoBattleRangeId")).GetComponent<Toggle>().isOn = true;

        trnfToggles = m_trnfBattle.Find("Toggles");
        // Only a stored 1 turns a toggle on; any other number reads as off.
        trnfToggles.Find("Toggle0").GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("AutoReviveId") == 1 ? true : false;
        trnfToggles.Find("Toggle1").GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("AutoEvadeId") == 1 ? true : false;
        trnfToggles.Find("Toggle2").GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("AutoCounterAttackId") == 1 ? true : false;
        trnfToggles.Find("Toggle3").GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("AutoBuffSkillId") == 1 ? true : false;
        trnfToggles.Find("Toggle4").GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("MaintainAutoBattleId") == 1 ? true : false;
        // The small-potion choice comes from the selected character, not from PlayerPrefs.
        // Changing it here fires the listener, which sends it through GameUI.
        trnfToggles.Find("Toggle5").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.SmallPotionPrefered;
    }

    private void SetHPScroll()
    {
        // Formats the label with the percentage in red rich text, and maps the percentage to the
        // scrollbar range, so 45 becomes 0.45.
        m_trnfPortion.Find("Image0/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A18_TXT_002"], "<color=#FF0000FF>" + HPPortionPerc.ToString() + "</color>");
        var hpScrollbar = m_trnfPortion.Find("Image0/Scroll Bar").GetComponent<Scrollbar>();
        hpScrollbar.value = (float)HPPortionPerc / 100.0f;
    }

    private void SetMPScroll()
    {
        m_trnfPortion.Find("Image1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A18_TXT_005"], "<color=#FF0000FF>" + MPPortionPerc.ToString() + "</color>");
        var mpScrollbar = m_trnfPortion.Find("Image1/Scroll Bar").GetComponent<Scrollbar>();
        mpScrollbar.value = (float)MPPortionPerc / 100.0f;
    }

    /// <summary>
    /// Removes the runtime listeners first, so that loading each toggle from character data does
    /// not raise LootingBattleSetting once per change. They are added back at the end.
    /// </summary>
    private void GetPlayerPrefsPopup()
    {
        Transform trnfToggles = m_trnfPopupRoot.Find("ImageBg/Toggles");

        for (int i = 0; i < 10; ++i)
        {
            trnfToggles.Find("Toggle" + i).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        }
        
        trnfToggles.Find("Toggle0").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootGearGrade1;
        trnfToggles.Find("Toggle1").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootGearGrade2;
        trnfToggles.Find("Toggle2").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootGearGrade3;
        trnfToggles.Find("Toggle3").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootGearGrade4;
        trnfToggles.Find("Toggle4").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootGearGrade5;
        // Toggle4 is hidden but still set, so its grade-5 value is still reported in the list.
        trnfToggles.Find("Toggle4").GetComponent<Toggle>().gameObject.SetActive (false);
        trnfToggles.Find("Toggle5").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootJewel; //보석
        trnfToggles.Find("Toggle6").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootPotion; //포션
        trnfToggles.Find("Toggle7").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootGold; //금화
        trnfToggles.Find("Toggle8").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootMonsterEssense; //몬스터 에센스
        trnfToggles.Find("Toggle9").GetComponent<Toggle>().isOn = Config.instance.SelectedPlayCharacter.IsLootEtc; //기타

        for (int i = 0; i < 10; ++i)
        {
            // The copy gives each lambda its own index. All iterations of a for loop share i, so
            // without it every listener would see 10.
            int idx = i;
            trnfToggles.Find("Toggle" + i).GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
                OnValueChangedRootToggle(value, idx);
            });
        }
    }

    /// <summary>
    /// The HP rate is sent only when the pointer is released; dragging just updates the text and
    /// the field.
    /// </summary>
    public void OnHpSettingPointerUp ()
    {
        PotionAutoRateBattleSetting (HPPortionPerc);
    }

    public void OnValueChangedHPScroll(Scrollbar scrollbar)
    {
        // Clamps the top end so the percentage tops out at 99. Values are truncated, so 0.456
        // becomes 45.
        if(scrollbar.value >= 1)
        {
            scrollbar.value = 0.99f;
        }

        HPPortionPerc = (int)(scrollbar.value * 100);
        SetHPScroll();
    }

    public void OnValueChangedMPScroll(Scrollbar scrollbar)
    {
        if (scrollbar.value >= 1)
        {
            scrollbar.value = 0.99f;
        }

        MPPortionPerc = (int)(scrollbar.value * 100);
        // Unlike HP, the MP rate is saved on every change, with no event.
        PlayerPrefs.SetInt("MpPortionId", MPPortionPerc);

        SetMPScroll();
    }

    /// <summary>
    /// Rebuilds the state of all ten looting toggles, whichever one changed, and sends the full
    /// list.
    /// </summary>
    public void OnValueChangedRootToggle(bool value, int index)
    {
        Transform trnfToggles = m_trnfPopupRoot.Find("ImageBg/Toggles");
        List<bool> list = new List<bool>();

        for (int i = 0; i < 10; ++i)
        {
            list.Add (trnfToggles.Find ("Toggle" + i).GetComponent<Toggle> ().isOn);
        }

        LootingBattleSetting(list);
    }

    public void OnValueChangedHuntSettingToggle (bool value, int nSelIdx)
    {
        switch (nSelIdx)
        {
            case 0://죽었을 때 부활
                // Turning revive on while the saved value is 0 opens the confirmation alert and
                // saves nothing yet; the alert's buttons decide the value. If 1 is already saved,
                // nothing happens.
                if (value)
                {
                    if (PlayerPrefs.GetInt("AutoReviveId") == 0)
                    {
                        OpenAlarmPopup();
                    }
                }
                else
                {
                    // Turning revive off is saved at once, without confirmation.
                    PlayerPrefs.SetInt("AutoReviveId", 0);
                }
                break;
            case 1://회피기
                PlayerPrefs.SetInt("AutoEvadeId", (value == true ? 1 : 0));
                break;
            case 2://반격기
                PlayerPrefs.SetInt("AutoCounterAttackId", (value == true ? 1 : 0));
                break;
            case 3://버프
                PlayerPrefs.SetInt("AutoBuffSkillId", (value == true ? 1 : 0));
                break;
            case 4://최초 전투 설정 유지
                PlayerPrefs.SetInt("MaintainAutoBattleId", (value == true ? 1 : 0));
                break;
            case 5://작은포션 선호 여부
                // Stored on the character rather than in PlayerPrefs, and pushed out through
                // GameUI.
                Config.instance.SelectedPlayCharacter.SmallPotionPrefered = value;
                m_GameUI.SendSmallPotionPreferenceBattleSetting();
                break;
            default:
                break;
        }
    }

    public void OnValueChangedAutoHunting (int nSelIdx)
    {
        PlayerPrefs.SetInt ("AutoBattleRangeId", nSelIdx);
    }

    /// <summary>
    /// The first call loads and instantiates the prefab and stretches it over the "Popup" parent.
    /// Every call reloads the toggles from character data before showing it.
    /// </summary>
    private void OpenRootSetting()
    {
        if (m_trnfPopupRoot == null)
        {
            var goRootSetting = Config.instance.LoadBundleAsset<GameObject>("gui_system", "RootPopup");
            GameObject goRootItems = GameObject.Instantiate(goRootSetting);

            m_trnfPopupRoot = goRootItems.transform.Find("PopupBackground");

            // The RectTransform belongs to the instance root, the parent of PopupBackground, which
            // is the object that gets shown and hidden.
            RectTransform m_trnfRootPopup = m_trnfPopupRoot.parent.GetComponent<RectTransform> ();

            m_trnfRootPopup.name = "RootPopup";
            m_trnfRootPopup.SetParent (m_trnfPopup);

            // Zero offsets and unit scale make the instance fill its new parent, whatever
            // placement it had before parenting.
            m_trnfRootPopup.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trnfRootPopup.offsetMin = new Vector2 (0, 0);
            m_trnfRootPopup.offsetMax = new Vector2 (0, 0);
            m_trnfRootPopup.localScale = new Vector3 (1, 1, 1);
            m_trnfRootPopup.localEulerAngles = new Vector3(0, 0, 0);

            InitRootPopup();
        }

        GetPlayerPrefsPopup();
        m_trnfPopupRoot.parent.gameObject.SetActive(true);
    }

    private void OpenAlarmPopup()
    {
        // A newly created alert shows in the prefab's own active state. Later calls only
        // reactivate the hidden instance.
        if (m_trnfPopupAlert == null)
        {
            var goAlarm = Config.instance.LoadBundleAsset<GameObject>("gui_system", "AlertPopup");
            GameObject goAlarmItems = GameObject.Instantiate(goAlarm);

            m_trnfPopupAlert = goAlarmItems.transform.Find("PopupBackground");

            RectTransform m_trnfAlarm = m_trnfPopupAlert.parent.GetComponent<RectTransform>();

            m_trnfAlarm.name = "AlertPopup";
            m_trnfAlarm.SetParent(m_trnfPopup);

            m_trnfAlarm.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trnfAlarm.offsetMin = new Vector2(0, 0);
            m_trnfAlarm.offsetMax = new Vector2(0, 0);
            m_trnfAlarm.localScale = new Vector3(1, 1, 1);
            m_trnfAlarm.localEulerAngles = new Vector3(0, 0, 0);

            InitAlertPopup();
        }
        else
            m_trnfPopupAlert.parent.gameObject.SetActive(true);
    }

    private void CloseRootSetting()
    {
        // Hides the instance but keeps it for reuse, so m_trnfPopupRoot stays set.
        m_trnfPopupRoot.parent.gameObject.SetActive(false);
    }

    private void CloseAlarmPopup()
    {
        m_trnfPopupAlert.parent.gameObject.SetActive(false);
    }

    private void UseDiaToRespone()
    {
        // The key is written before the toggle. If turning the toggle on fires its listener, the
        // saved 1 then keeps the alert from reopening.
        PlayerPrefs.SetInt("AutoReviveId", 1);
        m_trnfBattle.Find("Toggles").Find("Toggle0").GetComponent<Toggle>().isOn = true;
    }

    private void UnUseDiaToRespone()
    {
        PlayerPrefs.SetInt("AutoReviveId", 0);
        m_trnfBattle.Find("Toggles").Find("Toggle0").GetComponent<Toggle>().isOn = false;
    }

    private void SetAutoHuntingButtonText (bool value)
    {
        // The button's image is shown only while auto-attack is on. The label uses A18_BTN_017
        // when it is on and A18_BTN_002 when it is off.
        m_trnfBg.Find("Buttons/Button1/Image").gameObject.SetActive (value);

        if (!value)
            m_trnfBg.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A18_BTN_002"];
        else
            m_trnfBg.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A18_BTN_017"];
    }

    private void StartAutoHunting ()
    {
        // In town a toast is shown instead of toggling. Elsewhere the right-menu ToggleAuto is
        // flipped, and its own handlers carry the change.
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A18_TXT_028"], 0, ToastPosition.Center);
        }
        else
        {
            var toggleAutoHunting = m_trnfCanvas.Find ("PanelMenuRight/ToggleAuto").GetComponent<Toggle> ();
            toggleAutoHunting.isOn = !toggleAutoHunting.isOn;
        }

        // The settings popup is closed in both cases.
        m_GameUI.CloseGameSettingPopup();
    }
}

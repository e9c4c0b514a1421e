/*
 * Shows a popup for a statue of either the arena or the guild battlefield. It fills the labels
 * from the localized dictionary and renders the statue's hero as a 3D model with gear or costume.
 * Init must run first: it caches the background transform and type, wires labels and handlers,
 * builds the model and fills the info texts. Two toggles pick a praise option whose index is kept
 * in m_nSelIdx and shown as reward text. Praise, inquiry and sound requests go out through events
 * for subscribers to handle, and all data is read from Config.instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientCommon.PacketData;

public class PopupStatueControl : MonoBehaviour
{
    /// <summary>
    /// Root under which every UI path in this class is looked up; it is null until Init runs, so
    /// any other method called earlier fails.
    /// </summary>
    private Transform m_trnfBg;
    /// <summary>
    /// Selected praise option, taken from the last character of a toggle's name; it starts at 0, so
    /// the first reward text shown is the gold one (A32_TXT_006).
    /// </summary>
    private int m_nSelIdx;
    private GameUI.StatueType m_StatueType;

    //3DModel
    private Transform m_trnfModelBox;
    /// <summary>
    /// Camera under ModelBox that renders the hero model; it is set by InitModel.
    /// </summary>
    private Camera m_modelCamera;


    /// <summary>
    /// The type must be stored before InitString, DisplayCharacter and DisplayInfo run, since each
    /// of them switches on it.
    /// </summary>
    public void Init(GameUI.StatueType type)
    {
        m_trnfBg = transform.Find("PopupBackground");
        m_StatueType = type;

        InitString();
        DisplayCharacter();

        DisplayInfo();
    }

    private void InitString()
    {
        switch(m_StatueType)
        {
            // An unknown type leaves the title text as it was and only logs.
            case GameUI.StatueType.ARENA: m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A32_NAME_001"]; break;
            case GameUI.StatueType.GUILD: m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A32_NAME_002"]; break;
            default: Debug.Log("Type is None"); break;
        }
        m_trnfBg.Find("ImageStatue/ImagePraise/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A32_TXT_003"];
        m_trnfBg.Find("ImageStatue/ImagePraise/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A32_TXT_004"];

        Toggle toggle0 = m_trnfBg.Find("ImageStatue/ImagePraise/Toggle0").GetComponent<Toggle>();
        // The lambda ignores the new bool and passes the toggle itself, so the handler can read
        // both its name and its isOn state.
        toggle0.onValueChanged.AddListener((bool value) => { OnValueChangedPraiseTypeHandler(toggle0); });
        Toggle toggle1 = m_trnfBg.Find("ImageStatue/ImagePraise/Toggle1").GetComponent<Toggle>();
        toggle1.onValueChanged.AddListener((bool value) => { OnValueChangedPraiseTypeHandler(toggle1); });


        Button btn = m_trnfBg.Find("ImageStatue/ImagePraise/ButtonPraise").GetComponent<Button>();
        btn.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A32_BTN_001"]; 
        // Clearing first keeps a single click handler if Init runs again on the same popup; the
        // toggle listeners above are added without clearing.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(OnPraiseHandler);

        m_trnfBg.Find("BottomInfo/ImagePraiseCount/Text").GetComponent<Text>().text = Config.instance.Dic["A32_TXT_005"];
        
        Button btn1 = m_trnfBg.Find("BottomInfo/Button").GetComponent<Button>();
        btn1.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A32_BTN_002"]; 
        btn1.onClick.RemoveAllListeners();
        btn1.onClick.AddListener(OnInquiryHandler);

    }

    private void DisplayCharacter()
    {
        // InitModel must run before DisplayModel, which parents the hero under the ModelBox
        // transform that InitModel finds.
        InitModel();
        DisplayModel();
    }

    /// <summary>
    /// Public so callers can refresh the texts; it reads current values from Config each time it
    /// runs.
    /// </summary>
    public void DisplayInfo()
    {
        Debug.Log("DisplayInfo - " + m_StatueType.ToString());
        // Reward text, worked: with PraiseTotalGoldExp 100 and Tradition 2 the shown experience is
        // 100 * (2 + 1) = 300; "#,##0" groups thousands, so 1500 prints as 1,500 in a culture that
        // uses commas.
        if(m_nSelIdx == 0)
        {
            m_trnfBg.Find("BottomInfo/ImageInfo/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_006"]
                , Config.instance.GameConfig.PraiseTotalGold.ToString("#,##0")
                , (Config.instance.GameConfig.PraiseTotalGoldExp * ( Config.instance.SelectedPlayCharacter.Tradition + 1 )).ToString("#,##0")
                , Config.instance.GameConfig.PraiseTotalGoldFame.ToString("#,##0"));
        }
        else
        {
            m_trnfBg.Find("BottomInfo/ImageInfo/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_007"]
                , Config.instance.GameConfig.PraiseUnOwnDia.ToString("#,##0")
                , (Config.instance.GameConfig.PraiseUnOwnDiaExp * ( Config.instance.SelectedPlayCharacter.Tradition + 1 )).ToString("#,##0")
                , Config.instance.GameConfig.PraiseUnOwnDiaFame.ToString("#,##0"));
        }
            
        switch(m_StatueType)
        {
            case GameUI.StatueType.ARENA: 
                m_trnfBg.Find("ImageStatue/ImageInfo/TextNm").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_001"], Config.instance.ArenaStatue.Level, Config.instance.ArenaStatue.Name); 
                m_trnfBg.Find("ImageStatue/ImageInfo/TextBp").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_002"], Config.instance.ArenaStatue.BattlePower); 
                
                // The first argument is 0 while PossiblePraise is true and 1 once it is false,
                // with 1 as the second argument.
                m_trnfBg.Find("BottomInfo/ImagePraiseCount/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_008"], Config.instance.SelectedPlayCharacter.PossiblePraise ? 0 : 1, 1);

                break;
            case GameUI.StatueType.GUILD: 
                m_trnfBg.Find("ImageStatue/ImageInfo/TextNm").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_001"], Config.instance.GuildBattlefieldStatue.Level, Config.instance.GuildBattlefieldStatue.Name); 
                m_trnfBg.Find("ImageStatue/ImageInfo/TextBp").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_002"], Config.instance.GuildBattlefieldStatue.BattlePower); 
                
                m_trnfBg.Find("BottomInfo/ImagePraiseCount/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A32_TXT_008"], Config.instance.SelectedPlayCharacter.PossibleGuildBattlefieldStatuePraise ? 0 : 1, 1);
                break;
            default: 
                Debug.Log("StatueType Error"); 
                break;
        }

        // 보너스 이벤트
        m_trnfBg.Find("BottomInfo/ImagePraiseCount/ImageCountDouble").gameObject.SetActive(false);
    }

    // PRAISE STATUE
    public delegate void PraiseStatueDelegate(GameUI.StatueType statueType, int nType);
    /// <summary>
    /// Raised with the statue type and the selected option index; a subscriber must be attached
    /// before the praise button is clicked, because the event is invoked without a null check.
    /// </summary>
    public event PraiseStatueDelegate PraiseStatue;
    private void OnPraiseHandler()
    {
        // PlaySound is also invoked directly, so it needs a subscriber too.
        PlaySound("BTN");
        PraiseStatue(m_StatueType, m_nSelIdx);
    }

    // INQUIRY ACCOUNT
    public delegate void InquiryHeroDelegate(int nAccountHeroId);
    public event InquiryHeroDelegate InquiryHero;

    /// <summary>
    /// Passes the account hero id of the statue matching m_StatueType; for any other type no event
    /// is raised.
    /// </summary>
    private void OnInquiryHandler()
    {
        PlaySound("BTN");
        
        switch(m_StatueType)
        {
            case GameUI.StatueType.ARENA: InquiryHero(Config.instance.ArenaStatue.AccountHeroId); break;
            case GameUI.StatueType.GUILD: InquiryHero(Config.instance.GuildBattlefieldStatue.AccountHeroId); break;
            default: Debug.Log("StatueType Error"); break;
        }
    }


    // SOUND
    public delegate void PlaySoundDelegate(string sSnd);
    public event PlaySoundDelegate PlaySound;

    private void OnValueChangedPraiseTypeHandler(Toggle toggle)
    {
        // The index comes from the last character of the toggle's name: "Toggle1" gives 1. It is
        // updated on any change, including a toggle turning off, while the text below is rewritten
        // only for a toggle that turned on.
        m_nSelIdx = int.Parse(toggle.name.Substring(toggle.name.Length-1));
        
        if(toggle.isOn)
        {
            Text txt = m_trnfBg.Find("BottomInfo/ImageInfo/Text").GetComponent<Text>();
            if(m_nSelIdx == 0)
            {
                txt.text = string.Format(Config.instance.Dic["A32_TXT_006"]
                    , Config.instance.GameConfig.PraiseTotalGold.ToString("#,##0")
                    , (Config.instance.GameConfig.PraiseTotalGoldExp * ( Config.instance.SelectedPlayCharacter.Tradition + 1 )).ToString("#,##0")
                    , Config.instance.GameConfig.PraiseTotalGoldFame.ToString("#,##0"));
            }
            else
            {
                txt.text = string.Format(Config.instance.Dic["A32_TXT_007"]
                    , Config.instance.GameConfig.PraiseUnOwnDia.ToString("#,##0")
                    , (Config.instance.GameConfig.PraiseUnOwnDiaExp * ( Config.instance.SelectedPlayCharacter.Tradition + 1 )).ToString("#,##0")
                    , Config.instance.GameConfig.PraiseUnOwnDiaFame.ToString("#,##0"));
            }
        }
    }


    // 3D MODEL
    private void InitModel()
    {
        m_trnfModelBox = m_trnfBg.Find("ModelBox");
        m_modelCamera = m_trnfModelBox.Find("Camera").GetComponent<Camera>();
        // The camera is reset to the ModelBox origin with no rotation, so the hero placement in
        // DisplayModel is relative to it.
        m_modelCamera.transform.localPosition     = new Vector3(0f, 0f, 0f);
        m_modelCamera.transform.localEulerAngles  = new Vector3(0f, 0f,0f);
        // The viewport rectangle starts at 10% of the width and height; the 1.45 width reaches
        // past the right edge of the screen.
        m_modelCamera.rect = new Rect(0.1f, 0.1f, 1.45f, 1f);
        // For an orthographic camera this is half the visible height, 2 world units.
        m_modelCamera.orthographicSize = 2.0f;
    }

    /// <summary>
    /// This and RevivalModelCamera both require InitModel to have set m_modelCamera.
    /// </summary>
    private void SleepModelCamera()
    {
        m_modelCamera.gameObject.SetActive(false);
    }

    public void RevivalModelCamera()
    {
        m_modelCamera.gameObject.SetActive(true);
    }

    private void DisplayModel()
    {
        m_trnfModelBox.gameObject.SetActive(true);
        switch(m_StatueType)
        {
            case GameUI.StatueType.ARENA:
                // HeroId is zero-padded to two digits: hero 3 loads "Characters/Player03" from
                // Resources.
                Transform trnfCharacter = Resources.Load<GameObject>("Characters/Player" + Config.instance.ArenaStatue.HeroId.ToString("D2")).transform;
                // Instantiating the prefab's Transform clones its whole GameObject and returns the
                // clone's Transform.
                Transform trnf = Instantiate(trnfCharacter, Vector3.zero, Quaternion.identity) as Transform;
            
                trnf.transform.SetParent(m_trnfModelBox);
                // Local values are set after parenting so they are relative to ModelBox; the 180°
                // yaw turns the model around, and z 10 places it ahead of the camera at the
                // origin.
                trnf.localEulerAngles = new Vector3(0f, 180f, 0f);
                trnf.localPosition = new Vector3(-0.38f, -1.3f, 10f);
                trnf.localScale = new Vector3(1.2f, 1.2f, 1.2f);

                SwitchEquipment arenaSwitchEquipment = trnf.GetComponent<SwitchEquipment>();
                // SetBroom is called with false and the statue's mount tier in both branches
                // below.
                arenaSwitchEquipment.SetBroom(false, Config.instance.ArenaStatue.MountTier);

                // With a visible costume, only slots 6 and 7 are applied through ChangeWeapon
                // before the costume goes on; otherwise the model is reset with Init, any costume
                // is removed, and every equipped gear is applied in array order.
                if (Config.instance.ArenaStatue.CostumeId > 0 && Config.instance.ArenaStatue.CostumeVisible)
                {
                    arenaSwitchEquipment.SetCharacterIdx(Config.instance.ArenaStatue.HeroId);
                    ChangeWeapon(arenaSwitchEquipment, Config.instance.ArenaStatue.EquippedGears);
                    arenaSwitchEquipment.SetCostume(Config.instance.ArenaStatue.CostumeId, null);
                }
                else
                { 
                    arenaSwitchEquipment.Init(Config.instance.ArenaStatue.HeroId);
                    arenaSwitchEquipment.RemoveCostume();
    
                    for (int i = 0; i < Config.instance.ArenaStatue.EquippedGears.Length; ++i)
                    {
                        trnf.GetComponent<SwitchEquipment>().ChangeEquipment(Config.instance.ArenaStatue.EquippedGears[i].slotId
                            , Config.instance.ArenaStatue.EquippedGears[i].gearId
                            , Config.instance.ArenaStatue.EquippedGears[i].enchantLevel);
                    }
                }
                break;
            case GameUI.StatueType.GUILD:
                // Same steps as the arena case, reading GuildBattlefieldStatue; trnfCharacter and
                // trnf are declared in the arena case and reused here, since switch sections share
                // one scope.
                trnfCharacter = Resources.Load<GameObject>("Characters/Player" + Config.instance.GuildBattlefieldStatue.HeroId.ToString("D2")).transform;
                trnf = Instantiate(trnfCharacter, Vector3.zero, Quaternion.identity) as Transform;
            
                trnf.transform.SetParent(m_trnfModelBox);
                trnf.localEulerAngles = new Vector3(0f, 180f, 0f);
                trnf.localPosition = new Vector3(-0.38f, -1.3f, 10f);
                trnf.localScale = new Vector3(1.2f, 1.2f, 1.2f);

                SwitchEquipment guildSwitchEquipment = trnf.GetComponent<SwitchEquipment>();
                guildSwitchEquipment.SetBroom(false, Config.instance.GuildBattlefieldStatue.MountTier);

                if (Config.instance.GuildBattlefieldStatue.CostumeId > 0 && Config.instance.GuildBattlefieldStatue.CostumeVisible)
                {
                    guildSwitchEquipment.SetCharacterIdx(Config.instance.GuildBattlefieldStatue.HeroId);
                    ChangeWeapon(guildSwitchEquipment, Config.instance.GuildBattlefieldStatue.EquippedGears);
                    guildSwitchEquipment.SetCostume(Config.instance.GuildBattlefieldStatue.CostumeId, null);
                }
                else
                { 
                    guildSwitchEquipment.Init(Config.instance.GuildBattlefieldStatue.HeroId);
                    guildSwitchEquipment.RemoveCostume();
    
                    for (int i = 0; i < Config.instance.GuildBattlefieldStatue.EquippedGears.Length; ++i)
                    {
                        trnf.GetComponent<SwitchEquipment>().ChangeEquipment(Config.instance.GuildBattlefieldStatue.EquippedGears[i].slotId
                            , Config.instance.GuildBattlefieldStatue.EquippedGears[i].gearId
                            , Config.instance.GuildBattlefieldStatue.EquippedGears[i].enchantLevel);
                    }
                }
                break;
            default: Debug.Log("StatueType Error"); break;
        }

    }

    /// <summary>
    /// Applies only gears in slot 6 and slot 7 and skips every other slot. If no slot-6 gear is
    /// found, including for an empty array, slot 6 is set afterward with gear 0 and enchant 0.
    /// </summary>
    public void ChangeWeapon(SwitchEquipment switchEquipment, PDArenaStatueEquippedGear[] heroGear)
    {
        {
            PDArenaStatueEquippedGear gear = null;
            bool bInitWeapon = false;

            for (int i = 0; i < heroGear.Length; ++i)
            {
                gear = heroGear[i];
                if (gear.slotId == 6)
                {
                    switchEquipment.ChangeEquipment(gear.slotId, gear.gearId, gear.enchantLevel);
                    bInitWeapon = true;
                }

                if (gear.slotId == 7)
                {
                    switchEquipment.ChangeEquipment(gear.slotId, gear.gearId, gear.enchantLevel);
                }
            }

            if (bInitWeapon == false)
			{
				switchEquipment.ChangeEquipment(6, 0, 0);
			}
        }
    }

    /// <summary>
    /// Same logic as the overload above, for guild battlefield gear.
    /// </summary>
    public void ChangeWeapon(SwitchEquipment switchEquipment, PDGuildBattlefieldStatueEquippedGear[] heroGear)
    {
        {
            PDGuildBattlefieldStatueEquippedGear gear = null;
            bool bInitWeapon = false;

            for (int i = 0; i < heroGear.Length; ++i)
            {
                gear = heroGear[i];
                if (gear.slotId == 6)
                {
                    switchEquipment.ChangeEquipment(gear.slotId, gear.gearId, gear.enchantLevel);
                    bInitWeapon = true;
                }

                if (gear.slotId == 7)
                {
                    switchEquipment.ChangeEquipment(gear.slotId, gear.gearId, gear.enchantLevel);
                }
            }

            if (bInitWeapon == false)
			{
				switchEquipment.ChangeEquipment(6, 0, 0);
			}
        }
    }


    void OnDestroy()
    {
        // Leaves the type at NONE, which every switch in this class sends to its logging default.
        m_StatueType = GameUI.StatueType.NONE;
    }

}

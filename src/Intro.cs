/*
 * Runs the game's intro scene as one Unity view that hands network and account work to an
 * IntroController and shows the results on screen. Awake prepares the photon engine, Tapjoy, the
 * controller and default player settings. Start caches scene objects, UI widgets and audio, then
 * calls the controller's InitStart after a short delay. The controller then calls back public
 * methods such as Init, Loding_Open, MainLobby_Open, Server_OpenPopup and the character
 * create/delete results, which move the player through logo, intro movie, agreement, login, asset
 * download and warm-up, main lobby, and the character select or create screens. CurrentOperation
 * records which screen is active so Update can map the Escape key, and the three introCharacters
 * slots are shared between the create and select screens. LoadScene ends the flow by tearing the
 * intro down and loading the GameUI scene on top.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using TapjoyUnity;

public class Intro : View {
	/// <summary>
	/// Screen states stored in CurrentOperation by SetOperation; Update's Escape handler switches
	/// on them. Animation is set during transitions so Escape is ignored until the transition sets
	/// a real screen state. None is -1 so the first real state, Logo, is 0.
	/// </summary>
	private enum IntroOperation
	{
		None = -1,
		Logo,
		IntroMovie,
		Agreement,
		Loding,
		MainLobby,
		Login,
        Server,
        Config,
        Advertising,
		CharacterCreate,
		CharacterSelect,
		CharacterDelete,
		MessageLog,
		Animation,
		Max
	}

	/// <summary>
	/// Playable classes. Their values 0..2 index introCharacters, the prefab, sound and
	/// create-screen UI arrays. The character ids exchanged with Config and the controller are
	/// these values plus one: CharacterCreate_Create adds 1 and the select screen subtracts 1 from
	/// CharacterId.
	/// </summary>
	private enum GalmerelCharacter
	{
		None = -1,
		Mercenary = 0,
		Acrobat = 1,
		Magician = 2,
		Max = 3
	}

	/// <summary>
	/// Face choice within a class. The flat face-button index is class * CharacterFaceNumber +
	/// face, so Magician Face2 is 2 * 3 + 1 = 7, and the id sent on creation is face + 1.
	/// </summary>
	private enum CharacterFaces
	{
		None = -1,
		Face1 = 0,
		Face2 = 1,
		Face3 = 2,
		Max = 3
	}

	/// <summary>
	/// Holds template objects found under "Object/Resources". The screens Instantiate copies of
	/// these templates and never move the templates themselves.
	/// </summary>
	private class IntroResources
	{
		public GameObject[] prefab_character;
		public GameObject[] prefab_character_fx;
		public GameObject[] prefab_character_pet;

		public GameObject prefab_CharacterCreate_FX;
		public GameObject prefab_characterSelect_Fx;

		/// <summary>
		/// Each array has one entry per class, three in all, matching CharacterNumber.
		/// </summary>
		public IntroResources()
		{
			prefab_character = new GameObject[3];
			prefab_character_fx = new GameObject[3];
			prefab_character_pet = new GameObject[3];
		}

		/// <summary>
		/// Needs "Object/Resources" to still exist, because the Find result is dereferenced
		/// directly. Only the FX and Image children are destroyed here; the Characters and Pet
		/// children are left in the scene, and every field is cleared.
		/// </summary>
		public void Dispose()
		{
			GameObject objRoot = GameObject.Find("Object/Resources");
			DestroyImmediate(objRoot.transform.FindChild("FX").gameObject);
			DestroyImmediate(objRoot.transform.FindChild("Image").gameObject);
			prefab_character = null;
			prefab_character_fx = null;
			prefab_character_pet = null;
			prefab_CharacterCreate_FX = null;
            prefab_characterSelect_Fx = null;
		}
	}

	/// <summary>
	/// Pairs a Transform with a stored pose so a scene object can be put back at a known place.
	/// position, rotation and scale are fields of struct type, so calling Set on them changes the
	/// stored value in place.
	/// </summary>
	private class IntroTransform
	{
		public Transform transform;
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;

		public IntroTransform()
		{
			this.position = new Vector3();
			this.rotation = new Vector3();
			this.scale = new Vector3();
		}

		public IntroTransform(Transform transform)
		{
			this.transform = transform;
			this.position = new Vector3();
			this.rotation = new Vector3();
			this.scale = new Vector3();
		}

		public IntroTransform(GameObject gameObject)
		{
			transform = gameObject.transform;
			position = new Vector3();
			rotation = new Vector3();
			scale = new Vector3();
		}

		/// <summary>
		/// Writes the stored pose: position in world space, rotation and scale in local space.
		/// </summary>
		public void Translate()
		{
			// UnityEngine.Object overrides equality, so a Transform that has been destroyed
			// compares equal to null here; the method then logs and moves nothing.
			if (transform.Equals(null)) {
				Debug.LogError("IntroTransform Translate() Error / transform null. Check Inisilize!!!");
				return;
			}

			transform.position = position;
			transform.localEulerAngles = rotation;
			transform.localScale = scale;
		}

		/// <summary>
		/// Applies the given pose once and leaves the stored fields unchanged, so a later
		/// Translate() brings back the stored pose.
		/// </summary>
		public void Translate(Vector3 position, Vector3 rotation, Vector3 scale)
		{
			if (transform.Equals(null)) {
				Debug.LogError("IntroTransform Translate() Error / transform null. Check Inisilize!!!");
				return;
			}
			transform.position = position;
			transform.localEulerAngles = rotation;
			transform.localScale = scale;
		}

		/// <summary>
		/// Parks the object at (0, 150, 0), far above the stage at CharacterPosition, and keeps the
		/// stored rotation and scale. Unlike Translate it does not check the Transform first.
		/// </summary>
		public void ResetTranslate()
		{
			transform.position = new Vector3(0, 150, 0);
			transform.localEulerAngles = rotation;
			transform.localScale = scale;
		}

		/// <summary>
		/// Drops only the Transform reference. The stored pose stays, so a later SetGameObject can
		/// bind a new instance and Translate will reuse the same pose.
		/// </summary>
		public void Dispose()
		{
			transform = null;
		}
	}

	/// <summary>
	/// One of the three stage slots. It holds an instantiated character with its cached Animator
	/// and SwitchEquipment, plus an optional pet and effect object that are destroyed together with
	/// it.
	/// </summary>
	private class IntroCharacter
	{
		public GameObject gameObject;
		public GameObject pet;
		public GameObject fx;
		public Animator animator;
		public SwitchEquipment equipment;

		public IntroTransform transform;

		/// <summary>
		/// The pose is filled in later by Setting_Character_Variable_Transform, and the Transform
		/// is bound by SetGameObject.
		/// </summary>
		public IntroCharacter()
		{
			transform = new IntroTransform();
		}

		/// <summary>
		/// Caches Animator and SwitchEquipment right away because callers use equipment and
		/// animator on the next line, and it rebinds the slot's pose wrapper to the new instance.
		/// </summary>
		public void SetGameObject(GameObject obj)
		{
			gameObject = obj;
			animator = GetSafeComponent<Animator>(gameObject);
			equipment = GetSafeComponent<SwitchEquipment>(gameObject);
			transform.transform = gameObject.transform;
		}

		public void AddPet(GameObject obj)
		{
			pet = obj;
		}

		public void SetFx(GameObject obj)
		{
			fx = obj;
		}

		/// <summary>
		/// Does nothing when no character is bound, so calling it twice is harmless. Object.Destroy
		/// takes effect at the end of the frame, so the old objects are still present during the
		/// rest of the current frame even though the references are cleared at once.
		/// </summary>
		public void Dispose()
		{
			if (gameObject != null)
			{
				UnityEngine.Object.Destroy(gameObject);

				if(pet != null)
				{
					UnityEngine.Object.Destroy(pet);
					pet = null;
				}

				if (fx != null)
				{
					UnityEngine.Object.Destroy(fx);
					fx = null;
				}

				gameObject = null;
				animator = null;
				equipment = null;
				transform.Dispose();
			}
		}

		/// <summary>
		/// Logs an error naming the expected type when the component compares equal to null. It
		/// still returns the result, so the caller receives the missing value.
		/// </summary>
		private T GetSafeComponent<T>(GameObject obj)
		{
			T component = obj.GetComponent<T>();
			if (component.Equals(null))
			{
				Debug.LogError ("Expected to find component of type " + typeof(T) + " but found none", obj);
			}
			return component;
		}
	}

	/// <summary>
	/// Current choices on the create and select screens. None or -1 mean nothing is chosen.
	/// CharacterSelect_SelectNumber_Character holds a slot on the page (0..2), while
	/// CharacterSelect_SelectDeleteNumber_Character holds a full CharacterList index.
	/// </summary>
	private class IntroData
	{
		public string CharacterCreate_SelectNumber_Name;
		public GalmerelCharacter CharacterCreate_SelectNumber_Character = GalmerelCharacter.None;
		public CharacterFaces CharacterCreate_SelectNumber_Face = CharacterFaces.None;
		public int CharacterSelect_SelectNumber_Character = -1;
		public int CharacterSelect_SelectDeleteNumber_Character = -1;

		public IntroData()
		{
		}

		/// <summary>
		/// Called when a screen opens so the first job or slot choice always counts as a change and
		/// runs its full setup.
		/// </summary>
		public void Reset()
		{
			CharacterCreate_SelectNumber_Character = GalmerelCharacter.None;
			CharacterCreate_SelectNumber_Face = CharacterFaces.None;
			CharacterCreate_SelectNumber_Name = null;
			CharacterSelect_SelectNumber_Character = -1;
			CharacterSelect_SelectDeleteNumber_Character = -1;
		}
	}

	private const int CharacterCreatelimitNumber = 3;
	private const int CharacterNumber = 3;
	private const int CharacterFaceNumber = 3;
	/// <summary>
	/// The select screen shows three characters per page. A CharacterList index is page *
	/// SlotPerPage + slot; for example page 2, slot 1 is index 7.
	/// </summary>
	private const int SlotPerPage = 3;

	/// <summary>
	/// The single stage pose shared by every character and its effect. Only the selected one is
	/// moved here; the others are parked by ResetTranslate.
	/// </summary>
	private readonly Vector3 CharacterPosition = new Vector3(13.3f, 0.05f, 3.3f);
    private readonly Vector3 CharacterRotation = new Vector3(0, 160, 0);
	private readonly Vector3 CharacterScale = Vector3.one;

	/// <summary>
	/// Pet poses for each class. They are written to localPosition on unparented instances, so they
	/// act as world positions beside the stage.
	/// </summary>
	private readonly Vector3 PetPosition_Mercenary = new Vector3(11.35f, 0.05f, 3.75f);
	private readonly Vector3 PetRotation_Mercenary = new Vector3(0, 140, 0);
	private readonly Vector3 PetScale_Mercenary = new Vector3(0.95f, 0.95f, 0.95f);

	private readonly Vector3 PetPosition_Acrobat = new Vector3(11.65f, 0.05f, 3.5f);
	private readonly Vector3 PetRotation_Acrobat = new Vector3(0, 130, 0);
	private readonly Vector3 PetScale_Acrobat = new Vector3(0.7f, 0.7f, 0.7f);

	private readonly Vector3 PetPosition_Magician = new Vector3(11.2f, 0.01f, 3.05f);
	private readonly Vector3 PetRotation_Magician = new Vector3(0, 131, 0);
	private readonly Vector3 PetScale_Magician = new Vector3(0.85f, 0.85f, 0.85f);

	/// <summary>
	/// When set before the game-server login finishes, GameServerLoginAnimation skips the lobby
	/// tween and opens character select directly, and Init plays the select music.
	/// Config.instance.isTransform_CharacterSelect is a separate flag with the same effect in Init.
	/// </summary>
	[HideInInspector]
	public Boolean isTransform_CharacterSelect = false;

	/// <summary>
	/// Setter casts with "as", so assigning a controller of another type leaves _controller null.
	/// </summary>
	private IntroController _controller = null;
	public override IViewController Controller {
		get { return _controller; }
		protected set { _controller = value as IntroController; }
	}

	/// <summary>
	/// Passed to PhotonEngine.UseExistingOrCreateNewPhotonEngine in Awake.
	/// </summary>
	[HideInInspector]
	public string ServerAddress;
	[HideInInspector]
	public string ApplicationName;

	public ShaderVariantCollection mShaderVariantCollection;
    private EventSystem mEventSystem;
	/// <summary>
	/// One-level history. SetOperation moves the current state into PreviousOperation, and popups
	/// such as the message log and the delete dialog close by restoring it.
	/// </summary>
	private IntroOperation CurrentOperation = IntroOperation.None;
	private IntroOperation PreviousOperation = IntroOperation.None;

	private IntroData introData;
	private IntroResources introResources;
	private Transform introResoucesBox;
	/// <summary>
	/// Three slots shared by both character screens. The create screen indexes them by class, and
	/// the select screen indexes them by slot on the current page.
	/// </summary>
	private IntroCharacter[] introCharacters;
	[HideInInspector]
	public Camera introCamera;
	/// <summary>
	/// Both wrappers wrap the same camera Transform and differ only in their stored pose, so
	/// Translate on either one moves the one camera.
	/// </summary>
	private IntroTransform introCamera_MainLobby_Transform;
	private IntroTransform introCamera_CharacterView_Transform;
	private Vignetting introCamera_Vignetting;

    /// <summary>
    /// Set from outside. Together with mode 100 it makes Escape on the agreement, loading or lobby
    /// screens call the controller's ExitPopup instead of the local quit dialog.
    /// </summary>
    private bool m_bSDKInitialized;
    public bool SDKInitialized
    {
        get { return m_bSDKInitialized;  }
        set { m_bSDKInitialized = value; }
    }

    /// <summary>
    /// True from Init until the character-select transition. It decides whether the
    /// background-music toggle controls the main track or the select track.
    /// </summary>
    private bool isMainSound;
	private AudioSource BGMBox;						// BGM 스피커
	private AudioClip MainBGM;						// BGM 음원
	private AudioClip IntroBGM;						// BGM 음원
	private AudioClip SelectBGM;						// BGM 음원
	private AudioSource mAudio;						// 효과음 스피커
	private AudioClip CheckButtonSound;
	private AudioClip BasicButtonSound;
	private AudioClip[] CharacterSelectSounds;

	private Transform ui_Canvas;					
	private Transform ui_Logo_Panel;				
	private Transform ui_Agreement_Panel;			
	private Transform ui_MainLoding_Panel;			
	private Transform ui_MainLobby_Panel;			
	private Transform ui_Login_Panel;				
	private Transform ui_Server_Panel;				
	private Transform ui_Config_Panel;				
	private Transform ui_Advertising_Panel;			
	private Transform ui_CharacterCreate_Panel;		
	[HideInInspector]
	public Transform ui_CharacterSelect_Panel;		
	private Transform ui_MessageLog_Panel;			
	private Transform ui_SimpleLoading_Panel;		

	private Toggle ui_Agreement_Toggle_CheckAgree1;						
	private Toggle ui_Agreement_Toggle_CheckAgree2;						
	private Button ui_Agreement_Button_Agree;						
	private Material ui_Loding_Progress_Material;					
	private Text ui_Loding_Progress_Title;							
	private Text ui_Loding_Progress_Value;							
	private IntroBaner ui_Loading_IntroBaner;						
	private Button ui_MainLobby_Button_GameStart;					
	private Button ui_MainLobby_Button_ServerOpen;					
	private Button ui_MainLobby_Button_Login;						
	private Button ui_MainLobby_Button_Config;						
	private Text ui_MainLobby_Text_Server;							
	private Button ui_Login_Button_FaceBook;						
	private Button ui_Login_Button_Google;							
	private Button ui_Login_Button_Guest;							
	private Button ui_Login_Button_Close;							
	private Text ui_Login_Text_FirstLogin;
    private Text ui_Login_Text_CurrLoginText;

    private Button ui_Server_Button_Close;							
	private Transform ui_Config_Panel_Sound;						
	private Transform ui_Config_Panel_Graphic;						
	private Button ui_Config_Button_Close;							
	private Toggle ui_Config_Toggle_Sound0;							
	private Toggle ui_Config_Toggle_Sound1;							
	private Toggle ui_Config_Toggle_Graphic0;						
	private Toggle ui_Config_Toggle_Graphic1;						
	private Toggle ui_Config_Toggle_Graphic2;						
	private Toggle ui_Config_Toggle_Graphic3;						
	private bool isAdvertisingView = false;
	private Transform ui_CharacterCreate_Panel_Left;				
	private Transform ui_CharacterCreate_Panel_Right;				
	private Transform[] ui_CharacterCreate_Transform_Faces;			
	private Button[] ui_CharacterCreate_Button_JobsSelect;			
	private Button ui_CharacterCreate_Button_Back;					
	private Button ui_CharacterCreate_Button_Create;				
	private Button[] ui_CharacterCreate_Button_FacesSelect;			
	private Image[] ui_CharacterCreate_Image_Stets;					
	private Text ui_CharacterCreate_Text_Name;						
	private Text ui_CharacterCreate_Text_Description;				
	private InputField ui_CharacterCreate_InputField_Name;			
	private Transform ui_CharacterSelect_Panel_Right;				
	private Transform ui_CharacterSelect_Panel_Delete;				
	private Transform ui_CharacterSelect_Transform_Baner;			
	private InputField ui_CharacterSelect_InputField_Delete;		
	private Button ui_CharacterSelect_Button_Delete;				
	private Button[] ui_CharacterSelect_Button_OpenDeletePopup;		
	private Button ui_CharacterSelect_Button_CloseDeletePopup;		
	private Button ui_CharacterSelect_Button_Back;					
	private Button ui_CharacterSelect_Button_GameStart;				
	private Button[] ui_CharacterSelect_Button_Characters;			
	private Button[] ui_CharacterSelect_Button_Create;				
	private Image[] ui_CharacterSelect_Image_CharactersSelect;		
	/// <summary>
	/// Current select-screen page. CharacterSelect_Open recomputes it from
	/// Config.instance.SelectedIndex, and the slot button lambdas read it at click time.
	/// </summary>
	private int m_nSlotPageNum = 0;
	private Transform ui_CharacterSelect_Page;
	private Button ui_CharacterSelect_Button_Prev;
	private Button ui_CharacterSelect_Button_Next;
	private Text ui_CharacterSelect_Text_SlotLabel;   
	private Button ui_MessageLog_Button_Okey;						

	/// <summary>
	/// m_nDownFiles is the number of bundles CheckVersion found uncached; m_nDowndFiles counts
	/// downloads started so far. Both are filled into the loading title as the current and total
	/// count.
	/// </summary>
	private int m_nDownFiles = 0;                       // 파일 수
	private int m_nDowndFiles = 0;						// 다운로드한 파일 수
	private String m_sAssetBundleURL;
	/// <summary>
	/// The request in flight. DownloadAssetSliderStart polls it for progress and errors, and it is
	/// set to null between bundles so the poller skips those gaps.
	/// </summary>
	private WWW m_www;
	private Boolean isDownloading = false;
	/// <summary>
	/// Interval in seconds between progress polls, not a transfer rate.
	/// </summary>
	private float downloadSpeed = 0.3f;
	/// <summary>
	/// Incremented on every failed bundle and reset to 0 after a successful one. DownloadAssets
	/// restarts the whole check while it is at most 1000.
	/// </summary>
	private int m_nRetryCnt = 0;                        // 재시도 횟수
    /// <summary>
    /// ReStatrt shows its alert only while this is true and sets it back to true afterwards.
    /// Closing character select, or deleting the last character, sets it false, so exactly one
    /// following ReStatrt is silent.
    /// </summary>
    bool m_bOpenAlert = true;                           // 경고 팝업창 숨기기/보이기 (상점 창 on -> 일때 창 닫으면 경고 login 창 나오는거 방지)

    UnityRayGunInit RaygunInit;

	/// <summary>
	/// Runs before Start. It sets up the network engine and the controller, gives PlayerPrefs their
	/// default values and installs crash reporting.
	/// </summary>
	private void Awake()
    {
		TouchScreenKeyboard.hideInput = true;

		// Records the device's native size before SetResolution below changes Screen.width and
		// Screen.height.
		Config.instance.DeviceScreenWidth = Screen.width;
		Config.instance.DeviceScreenHeight = Screen.height;

		PhotonEngine.UseExistingOrCreateNewPhotonEngine (ServerAddress, ApplicationName);
        InitTapjoy();
        Controller = new IntroController (this, 1);

		// Forces 1920x1080 fullscreen and very-high quality for the intro whatever the saved
		// QualityLevelId is; the saved value is only shown and stored by the config popup.
		Screen.SetResolution (1920, 1080, true);                                                          // UI - 1920, 16 : 9
        // 버전업 수정
        QualitySettings.SetQualityLevel ((int)Config.GraphicsQuality.VeryHigh);

		// First-run defaults: background music on, effects on, quality High and auto-battle 1.
		// Later GetInt calls rely on these keys existing.
		if(!PlayerPrefs.HasKey("BackgroundSoundId"))
			PlayerPrefs.SetInt("BackgroundSoundId",1);

		if(!PlayerPrefs.HasKey("SfxSoundId"))
			PlayerPrefs.SetInt("SfxSoundId",1);

		if(!PlayerPrefs.HasKey("QualityLevelId"))
            PlayerPrefs.SetInt("QualityLevelId", (int)Config.GraphicsQuality.High);
            
		if(!PlayerPrefs.HasKey("MaintainAutoBattleId"))
			PlayerPrefs.SetInt("MaintainAutoBattleId",1);

		InitRaygun4Unity();

        // Turns off output through Debug's logger, so the summary log on the next line and later
        // Debug.Log calls print nothing while it stays off.
        Debug.logger.logEnabled = false;

		Debug.Log("[Intro] Awake() \n\n 1. PhotonEngine.UseExistingOrCreateNewPhotonEngine(ServerAddress, ApplicationName) \n 2. Controller = new IntroController(this) \n 3. InitRaygun4Unity() \n");
	}

    /// <summary>
    /// With Tapjoy enabled, subscribes the connect callbacks; otherwise removes the scene object
    /// named "TapjoyUnity" if there is one.
    /// </summary>
    void InitTapjoy()
    {
        if (Config.instance.UseTapjoy())
        {
            Tapjoy.OnConnectSuccess += TapjoyOnConnectSuccess;
            Tapjoy.OnConnectFailure += TapjoyOnConnectFailure;
        }
        else
        {
            GameObject oTapjoy = GameObject.Find("TapjoyUnity");
            if (oTapjoy != null)
                Destroy(oTapjoy);
        }
    }

	/// <summary>
	/// Finds the templates by path; the loop builds the names Player01..Player03 and
	/// FX_Character01..03. FindChild returns null for a missing path, and reading .gameObject on it
	/// then throws and stops Start.
	/// </summary>
	private void Setting_Resouces()
	{
		introResources = new IntroResources();
        introResoucesBox = GameObject.Find("Object/Resources").transform;	
		for (int i = 0; i < CharacterNumber; i++)
		{
			introResources.prefab_character[i] = introResoucesBox.FindChild("Characters/Player0" + (i + 1)).gameObject;
			introResources.prefab_character_fx[i] = introResoucesBox.FindChild("FX/FX_Character0" + (i + 1)).gameObject;
		}
		introResources.prefab_CharacterCreate_FX = introResoucesBox.FindChild("FX/FX_CharacterCreate").gameObject;
		// Pets are assigned by class index: slot 0 Mercenary, 1 Acrobat, 2 Magician.
		introResources.prefab_character_pet[0] = introResoucesBox.FindChild ("Pet/Pet_3003").gameObject;
		introResources.prefab_character_pet[1] = introResoucesBox.FindChild ("Pet/Pet_3004").gameObject;
		introResources.prefab_character_pet[2] = introResoucesBox.FindChild ("Pet/Pet_90002").gameObject;
	}

	/// <summary>
	/// Order matters: the Variable methods create the wrappers and slots that the
	/// Variable_Transform methods then fill with poses.
	/// </summary>
	private void Setting_Object()
	{
		mEventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
		introData = new IntroData();

		Setting_Camera_Variable();
		Setting_Camera_Variable_Transform();
		Setting_Character_Variable();
		Setting_Character_Variable_Transform();
	}

	private void Setting_UI()
	{
		ui_Canvas = GameObject.Find("Canvas").transform;
		
		Setting_UI_Variable();
		Setting_UI_Init_Event();
	}

	/// <summary>
	/// Uses two sources: BGMBox on the first child carries the music, and the source on this object
	/// plays one-shot effects. The character voices are loaded as _1.._3 into indexes 0..2 by
	/// class.
	/// </summary>
	private void Setting_Sound()
	{
		mAudio = GetComponent<AudioSource>();
		BGMBox = transform.GetChild(0).GetComponent<AudioSource>();
		MainBGM = Resources.Load<AudioClip>("Sound/BGM_A_Intro");
		IntroBGM = Resources.Load<AudioClip>("Sound/BGM_A_IntroMovie");
		SelectBGM = Resources.Load<AudioClip>("Sound/BGM_S_Region_02");
		BasicButtonSound = Resources.Load<AudioClip>("Sound/sound_gui_tab002");
		CheckButtonSound = Resources.Load<AudioClip>("Sound/sound_gui_check");

		CharacterSelectSounds = new AudioClip[CharacterNumber];

		for(int i=0; i<CharacterNumber; i++)
			CharacterSelectSounds[i] = Resources.Load<AudioClip>("Sound/sound_intro_selectedCharacter_" + (i + 1));
	}

	/// <summary>
	/// The camera stays inactive until the lobby or a character screen turns it on. Both pose
	/// wrappers wrap its Transform.
	/// </summary>
	private void Setting_Camera_Variable()
	{
        introCamera = GetSafeComponent<Camera>(GameObject.Find("Object").transform.FindChild("Main Camera"));
        introCamera.gameObject.SetActive(false);

		introCamera_MainLobby_Transform = new IntroTransform(introCamera.transform);
		introCamera_CharacterView_Transform = new IntroTransform(introCamera.transform);
		introCamera_Vignetting = GetSafeComponent<Vignetting>(introCamera.transform);
	}


	/// <summary>
	/// Set works here because position, rotation and scale are plain fields of a class object. If
	/// they became properties, Set would change a temporary copy and the pose would stay zero.
	/// </summary>
	private void Setting_Camera_Variable_Transform()
	{
		introCamera_MainLobby_Transform.position.Set(0.8f, 12f, -5f);
		introCamera_MainLobby_Transform.rotation.Set(15f, 0f, 0f);
		introCamera_MainLobby_Transform.scale.Set(1f, 1f, 1f);

		introCamera_CharacterView_Transform.position.Set(15.4f, 2f, -2.5f);
        introCamera_CharacterView_Transform.rotation.Set(7f, 342f, 0f);
        introCamera_CharacterView_Transform.scale.Set(1f, 1f, 1f);
	}

	private void Setting_Character_Variable()
	{
		introCharacters = new IntroCharacter[CharacterNumber];

		for (int i = 0; i < CharacterNumber; i++)
		{
			introCharacters[i] = new IntroCharacter();
		}
	}

	/// <summary>
	/// Every slot gets the same stage pose, since only one character is shown at a time.
	/// </summary>
	private void Setting_Character_Variable_Transform()
	{
		for (int i = 0; i < CharacterNumber; i++)
		{
			introCharacters[i].transform.position = CharacterPosition;
			introCharacters[i].transform.rotation = CharacterRotation;
			introCharacters[i].transform.scale = CharacterScale;
		}
	}

	/// <summary>
	/// Caches every widget by its hierarchy path. A renamed object in the Canvas makes the lookup
	/// fail on the next access.
	/// </summary>
	private void Setting_UI_Variable()
	{
        //Logo
        ui_Logo_Panel = GetSafeComponent<Transform>(ui_Canvas, "Logo");
		//Agreement
		ui_Agreement_Panel = GetSafeComponent<Transform>(ui_Canvas, "Agreement");
		ui_Agreement_Toggle_CheckAgree1 = GetSafeComponent<Toggle>(ui_Agreement_Panel, "Background/Agreement1/Toggle");
		ui_Agreement_Toggle_CheckAgree2 = GetSafeComponent<Toggle>(ui_Agreement_Panel, "Background/Agreement2/Toggle");
		ui_Agreement_Button_Agree = GetSafeComponent<Button>(ui_Agreement_Panel, "Background/Button");
		//Loding
        ui_MainLoding_Panel = GetSafeComponent<Transform>(ui_Canvas, "MainLoding");
        // The loading bar is driven by the "_Fill" float of the image's material, from 0 to 1, and
        // starts empty.
        ui_Loding_Progress_Material = GetSafeComponent<Image>(ui_MainLoding_Panel, "Progress Bar/Fill").material;
        ui_Loding_Progress_Material.SetFloat("_Fill", 0f);
        ui_Loding_Progress_Title = GetSafeComponent<Text>(ui_MainLoding_Panel.transform.FindChild("Progress Bar/PerText/Title"));
		ui_Loding_Progress_Value = GetSafeComponent<Text>(ui_MainLoding_Panel.transform.FindChild("Progress Bar/PerText/Value"));
		ui_Loading_IntroBaner = GetSafeComponent<IntroBaner>(ui_MainLoding_Panel.transform.FindChild("BanerList"));
		//MainLobby
        ui_MainLobby_Panel = GetSafeComponent<Transform>(ui_Canvas, "MainLobby");
        ui_MainLobby_Button_GameStart = GetSafeComponent<Button>(ui_MainLobby_Panel, "GameStart");
        ui_MainLobby_Button_ServerOpen = GetSafeComponent<Button>(ui_MainLobby_Panel, "Server/Button");
        ui_MainLobby_Button_Login = GetSafeComponent<Button>(ui_MainLobby_Panel, "Login/Button");
        ui_MainLobby_Button_Config = GetSafeComponent<Button>(ui_MainLobby_Panel, "Config/Button");
		//Login
        ui_Login_Panel = GetSafeComponent<Transform>(ui_Canvas, "Login");
        ui_Login_Button_FaceBook = GetSafeComponent<Button>(ui_Login_Panel, "Group/ButtonFacebook");
        ui_Login_Button_Google = GetSafeComponent<Button>(ui_Login_Panel, "Group/ButtonGoogle");
        ui_Login_Button_Guest = GetSafeComponent<Button>(ui_Login_Panel, "Group/ButtonGuest");
        ui_Login_Button_Close = GetSafeComponent<Button>(ui_Login_Panel, "CloseButton");
		ui_Login_Text_FirstLogin = GetSafeComponent<Text>(ui_Login_Panel, "FirstLoginText");
        ui_Login_Text_CurrLoginText = GetSafeComponent<Text>(ui_Login_Panel, "CurrLoginText");
		//Server
        ui_Server_Panel = GetSafeComponent<Transform>(ui_Canvas, "Server");
        ui_Server_Button_Close = GetSafeComponent<Button>(ui_Server_Panel, "ButtonClose");
		//Config
        ui_Config_Panel = GetSafeComponent<Transform>(ui_Canvas, "Config");
        ui_Config_Panel_Sound = GetSafeComponent<Transform>(ui_Config_Panel, "PopupBackground/ImageSound");
        ui_Config_Panel_Graphic = GetSafeComponent<Transform>(ui_Config_Panel, "PopupBackground/ImageGraphic");
        ui_Config_Button_Close = GetSafeComponent<Button>(ui_Config_Panel, "PopupBackground/ButtonClose");
        ui_Config_Toggle_Sound0 = GetSafeComponent<Toggle>(ui_Config_Panel_Sound, "Items/SoundItem0");
        ui_Config_Toggle_Sound1 = GetSafeComponent<Toggle>(ui_Config_Panel_Sound, "Items/SoundItem1");
        ui_Config_Toggle_Graphic0 = GetSafeComponent<Toggle>(ui_Config_Panel_Graphic, "Items/GraphicItem0");
        ui_Config_Toggle_Graphic1 = GetSafeComponent<Toggle>(ui_Config_Panel_Graphic, "Items/GraphicItem1");
        ui_Config_Toggle_Graphic2 = GetSafeComponent<Toggle>(ui_Config_Panel_Graphic, "Items/GraphicItem2");
        ui_Config_Toggle_Graphic3 = GetSafeComponent<Toggle>(ui_Config_Panel_Graphic, "Items/GraphicItem3");
		//Advertising
        ui_Advertising_Panel = GetSafeComponent<Transform>(ui_Canvas, "Advertising");

        //CharacterCreate
        ui_CharacterCreate_Button_JobsSelect = new Button[CharacterNumber];
		ui_CharacterCreate_Transform_Faces = new Transform[CharacterNumber];
		ui_CharacterCreate_Image_Stets = new Image[CharacterNumber];
		ui_CharacterCreate_Button_FacesSelect = new Button[CharacterNumber * CharacterFaceNumber];

        ui_CharacterCreate_Panel = GetSafeComponent<Transform>(ui_Canvas, "CharacterCreate");
        ui_CharacterCreate_Panel_Left = GetSafeComponent<Transform>(ui_CharacterCreate_Panel, "LeftPanel");
        ui_CharacterCreate_Panel_Right = GetSafeComponent<Transform>(ui_CharacterCreate_Panel, "RightPanel");
		ui_CharacterCreate_Text_Name = GetSafeComponent<Text>(ui_CharacterCreate_Panel, "RightPanel/Description/Name");
		ui_CharacterCreate_Text_Description = GetSafeComponent<Text>(ui_CharacterCreate_Panel, "RightPanel/Description/Text");
		ui_CharacterCreate_InputField_Name = GetSafeComponent<InputField>(ui_CharacterCreate_Panel, "TextNickname");

		ui_CharacterCreate_Button_JobsSelect[0] = GetSafeComponent<Button>(ui_CharacterCreate_Panel, "LeftPanel/Character/Character1");
		ui_CharacterCreate_Button_JobsSelect[1] = GetSafeComponent<Button>(ui_CharacterCreate_Panel, "LeftPanel/Character/Character2");
		ui_CharacterCreate_Button_JobsSelect[2] = GetSafeComponent<Button>(ui_CharacterCreate_Panel, "LeftPanel/Character/Character3");

		ui_CharacterCreate_Transform_Faces[0] = GetSafeComponent<Transform>(ui_CharacterCreate_Panel, "RightPanel/Face/Character1");
		ui_CharacterCreate_Transform_Faces[1] = GetSafeComponent<Transform>(ui_CharacterCreate_Panel, "RightPanel/Face/Character2");
		ui_CharacterCreate_Transform_Faces[2] = GetSafeComponent<Transform>(ui_CharacterCreate_Panel, "RightPanel/Face/Character3");

		ui_CharacterCreate_Image_Stets[0] = GetSafeComponent<Image>(ui_CharacterCreate_Panel, "RightPanel/Stet/Character1");
		ui_CharacterCreate_Image_Stets[1] = GetSafeComponent<Image>(ui_CharacterCreate_Panel, "RightPanel/Stet/Character2");
		ui_CharacterCreate_Image_Stets[2] = GetSafeComponent<Image>(ui_CharacterCreate_Panel, "RightPanel/Stet/Character3");

		for (GalmerelCharacter i = GalmerelCharacter.Mercenary; i < GalmerelCharacter.Max; i++)
		{
			for (CharacterFaces j = CharacterFaces.Face1; j < CharacterFaces.Max; j++)
			{
				// Face buttons are found under each class's face group by the enum name
				// ("Face1".."Face3") and stored flat. For example Acrobat Face3 is the child
				// "Face3" of RightPanel/Face/Character2, stored at 1 * 3 + 2 = 5.
				ui_CharacterCreate_Button_FacesSelect[(int)i * CharacterFaceNumber + (int)j] = GetSafeComponent<Button>(ui_CharacterCreate_Transform_Faces[(int)i].transform, j.ToString());
			}
		}

		ui_CharacterCreate_Button_Back = GetSafeComponent<Button>(ui_CharacterCreate_Panel, "BackButton");
		ui_CharacterCreate_Button_Create = GetSafeComponent<Button>(ui_CharacterCreate_Panel, "CreateButton");

		//CharacterSelect
        ui_CharacterSelect_Panel = GetSafeComponent<Transform>(ui_Canvas, "CharacterSelect");
        ui_CharacterSelect_Panel_Right = GetSafeComponent<Transform>(ui_CharacterSelect_Panel, "RightPanel");
        ui_CharacterSelect_Panel_Delete = GetSafeComponent<Transform>(ui_CharacterSelect_Panel, "DeletePanel");
		ui_CharacterSelect_Transform_Baner = GetSafeComponent<Transform>(ui_CharacterSelect_Panel, "CharacterBaner");
		ui_CharacterSelect_InputField_Delete = GetSafeComponent<InputField>(ui_CharacterSelect_Panel_Delete, "Popup/InputField");
		ui_CharacterSelect_Button_Delete = GetSafeComponent<Button>(ui_CharacterSelect_Panel_Delete, "Popup/ButtonConfirm");
		ui_CharacterSelect_Button_CloseDeletePopup = GetSafeComponent<Button>(ui_CharacterSelect_Panel_Delete, "ButtonClose");

		ui_CharacterSelect_Button_GameStart = GetSafeComponent<Button>(ui_CharacterSelect_Panel, "GameStartButton");
		ui_CharacterSelect_Button_Back = GetSafeComponent<Button>(ui_CharacterSelect_Panel, "BackButton");

        // The pager buttons drop any listeners set in the scene before adding these, so only the
        // code's paging action runs.
        ui_CharacterSelect_Page = ui_CharacterSelect_Panel.Find("Page");

        ui_CharacterSelect_Button_Prev = ui_CharacterSelect_Page.Find("PrevButton").GetComponent<Button>();
        ui_CharacterSelect_Button_Prev.onClick.RemoveAllListeners();
        // Prev is hidden on the first page by CharacterSelect_Open, so the page does not go below
        // 0. It selects the first character of the previous page, e.g. page 1 to page 0 selects
        // CharacterList[0].
        ui_CharacterSelect_Button_Prev.onClick.AddListener(() => 
        {
            m_nSlotPageNum--;
            Config.instance.SelectedPlayCharacter = Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage];
            // CharacterSelect_Open recomputes the page from Config.instance.SelectedIndex, so the
            // page shown follows that value rather than the counter changed above.
            CharacterSelect_Open(false, true);
        });

        ui_CharacterSelect_Button_Next = ui_CharacterSelect_Page.Find("NextButton").GetComponent<Button>();
        ui_CharacterSelect_Button_Next.onClick.RemoveAllListeners();
        // Next is hidden on the last page, so (page + 1) * 3 stays inside the list. With 7
        // characters, Next from page 1 selects index 6 on page 2.
        ui_CharacterSelect_Button_Next.onClick.AddListener(() =>
        {
            m_nSlotPageNum++;
            Config.instance.SelectedPlayCharacter = Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage];
            CharacterSelect_Open(false, true);
        });

        ui_CharacterSelect_Text_SlotLabel = ui_CharacterSelect_Page.Find("Text").GetComponent<Text>();   
        
        
        ui_CharacterSelect_Button_Characters = new Button[CharacterNumber];
		ui_CharacterSelect_Button_Create = new Button[CharacterNumber];
		ui_CharacterSelect_Image_CharactersSelect = new Image[CharacterNumber];
		ui_CharacterSelect_Button_OpenDeletePopup = new Button[CharacterNumber];

		for (int i = 0; i < CharacterNumber; i++)
		{
			ui_CharacterSelect_Image_CharactersSelect[i] = GetSafeComponent<Image>(ui_CharacterSelect_Panel, "RightPanel/Character/Character" + (i + 1));
			ui_CharacterSelect_Button_Characters[i] = GetSafeComponent<Button>(ui_CharacterSelect_Image_CharactersSelect[i].transform, "frame");
			ui_CharacterSelect_Button_Create[i] = GetSafeComponent<Button>(ui_CharacterSelect_Panel, "RightPanel/Slot/Empty" + (i + 1));
			ui_CharacterSelect_Button_OpenDeletePopup[i] = GetSafeComponent<Button>(ui_CharacterSelect_Image_CharactersSelect[i].transform, "DeleteButton");
		}

		//MessageLog
        ui_MessageLog_Panel = GetSafeComponent<Transform>(ui_Canvas, "MessageLog");
		ui_MessageLog_Button_Okey = GetSafeComponent<Button>(ui_MessageLog_Panel, "Popup/ButtonConfirm");

		//Simple Loading Panel
        ui_SimpleLoading_Panel = GetSafeComponent<Transform>(ui_Canvas, "SimpleLoading");
	}

	/// <summary>
	/// Listeners are invoked in the order they were added, so each button's click sound is
	/// registered first and plays before its action.
	/// </summary>
	private void Setting_UI_Init_Event()
	{
		// Either agreement toggle re-evaluates whether both are on and shows or hides the Agree
		// button.
		ui_Agreement_Toggle_CheckAgree1.onValueChanged.AddListener((bool value) => {Agreement_CheckAgree();});
		ui_Agreement_Toggle_CheckAgree2.onValueChanged.AddListener((bool value) => {Agreement_CheckAgree();});
        // The terms and privacy buttons are optional in the layout; each is wired only when both
        // the object and its Button exist.
        Transform termsOfServiceButtonTrans = ui_Agreement_Panel.Find("Background/Agreement1/Button");
        if (termsOfServiceButtonTrans != null)
        {
            Button termsOfServiceButton = termsOfServiceButtonTrans.GetComponent<Button>();
            if (termsOfServiceButton != null)
            {
                termsOfServiceButton.onClick.RemoveAllListeners();
                termsOfServiceButton.onClick.AddListener(ShowTermsOfService);
            }
        }
        Transform privacyPolicyButtonTrans = ui_Agreement_Panel.Find("Background/Agreement2/Button");
        if (privacyPolicyButtonTrans != null)
        {
            Button privacyPolicyButton = privacyPolicyButtonTrans.GetComponent<Button>();
            if (privacyPolicyButton != null)
            {
                privacyPolicyButton.onClick.RemoveAllListeners();
                privacyPolicyButton.onClick.AddListener(ShowPrivacyPolicy);
            }
        }
		ui_Agreement_Button_Agree.onClick.AddListener(() => {Agreement_Agree();});

		// Click sounds for the lobby buttons. The actions follow as separate listeners below.
		ui_MainLobby_Button_GameStart.onClick.AddListener(() => {Sound_Button_Play();});
		ui_MainLobby_Button_ServerOpen.onClick.AddListener(() => {Sound_Button_Play();});
		ui_MainLobby_Button_Login.onClick.AddListener(() => {Sound_Button_Play();});
		ui_MainLobby_Button_Config.onClick.AddListener(() => {Sound_Button_Play();});

		ui_MainLobby_Button_GameStart.onClick.AddListener(MainLobby_GameStart);
        ui_MainLobby_Button_ServerOpen.onClick.AddListener(MainLobby_Server_Open);
        ui_MainLobby_Button_Login.onClick.AddListener(MainLobby_Login_Open);
        ui_MainLobby_Button_Config.onClick.AddListener(MainLobby_Config_Open);

		ui_Login_Button_FaceBook.onClick.AddListener(() => {Sound_Button_Play();});
		ui_Login_Button_Google.onClick.AddListener(() => {Sound_Button_Play();});
		ui_Login_Button_Guest.onClick.AddListener(() => {Sound_Button_Play();});
		ui_Login_Button_Close.onClick.AddListener(() => {Sound_Button_Play();});

		ui_Login_Button_FaceBook.onClick.AddListener(Login_FaceBook);
		ui_Login_Button_Google.onClick.AddListener(Login_Google);
		ui_Login_Button_Guest.onClick.AddListener(Login_Guest);
		ui_Login_Button_Close.onClick.AddListener(Login_Close);

		ui_Server_Button_Close.onClick.AddListener(() => {Sound_Button_Play();});
		ui_Server_Button_Close.onClick.AddListener(Server_Close);

		ui_CharacterCreate_Button_Back.onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_Create.onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_JobsSelect[0].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_JobsSelect[1].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_JobsSelect[2].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[0].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[1].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[2].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[3].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[4].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[5].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[6].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[7].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterCreate_Button_FacesSelect[8].onClick.AddListener(() => {Sound_Button_Play();});

		ui_CharacterCreate_Button_Back.onClick.AddListener(CharacterCreate_Close);
		ui_CharacterCreate_Button_Create.onClick.AddListener(CharacterCreate_Create);
		ui_CharacterCreate_Button_JobsSelect[0].onClick.AddListener(() => {CharacterCreate_JobSelect(GalmerelCharacter.Mercenary, 0f);});
		ui_CharacterCreate_Button_JobsSelect[1].onClick.AddListener(() => {CharacterCreate_JobSelect(GalmerelCharacter.Acrobat, 0f);});
		ui_CharacterCreate_Button_JobsSelect[2].onClick.AddListener(() => {CharacterCreate_JobSelect(GalmerelCharacter.Magician, 0f);});
		ui_CharacterCreate_Button_FacesSelect[0].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Mercenary, CharacterFaces.Face1);});
		ui_CharacterCreate_Button_FacesSelect[1].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Mercenary, CharacterFaces.Face2);});
		ui_CharacterCreate_Button_FacesSelect[2].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Mercenary, CharacterFaces.Face3);});
		ui_CharacterCreate_Button_FacesSelect[3].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Acrobat, CharacterFaces.Face1);});
		ui_CharacterCreate_Button_FacesSelect[4].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Acrobat, CharacterFaces.Face2);});
		ui_CharacterCreate_Button_FacesSelect[5].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Acrobat, CharacterFaces.Face3);});
		ui_CharacterCreate_Button_FacesSelect[6].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Magician, CharacterFaces.Face1);});
		ui_CharacterCreate_Button_FacesSelect[7].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Magician, CharacterFaces.Face2);});
		ui_CharacterCreate_Button_FacesSelect[8].onClick.AddListener(() => {CharacterCreate_FaceSelect(GalmerelCharacter.Magician, CharacterFaces.Face3);});

		ui_CharacterSelect_Button_GameStart.onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Back.onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_CloseDeletePopup.onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Delete.onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Characters[0].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Characters[1].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Characters[2].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Create[0].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Create[1].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_Create[2].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_OpenDeletePopup[0].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_OpenDeletePopup[1].onClick.AddListener(() => {Sound_Button_Play();});
		ui_CharacterSelect_Button_OpenDeletePopup[2].onClick.AddListener(() => {Sound_Button_Play();});

		ui_CharacterSelect_Button_GameStart.onClick.AddListener(CharacterSelect_GameStart);
		ui_CharacterSelect_Button_Back.onClick.AddListener(CharacterSelect_Close);
		ui_CharacterSelect_Button_CloseDeletePopup.onClick.AddListener(CharacterSelect_DeletePopup_Close);
		ui_CharacterSelect_Button_Delete.onClick.AddListener(CharacterSelect_Delete);
		// The slot lambdas read m_nSlotPageNum when clicked rather than when registered, so the
		// same three buttons address the visible page. For example, slot 2 on page 1 selects index
		// 1 * 3 + 2 = 5.
		ui_CharacterSelect_Button_Characters[0].onClick.AddListener(() => {CharacterSelect_SelectCharacter(m_nSlotPageNum * SlotPerPage, 0f);});
		ui_CharacterSelect_Button_Characters[1].onClick.AddListener(() => {CharacterSelect_SelectCharacter(m_nSlotPageNum * SlotPerPage + 1, 0f);});
		ui_CharacterSelect_Button_Characters[2].onClick.AddListener(() => {CharacterSelect_SelectCharacter(m_nSlotPageNum * SlotPerPage + 2, 0f);});
		ui_CharacterSelect_Button_Create[0].onClick.AddListener(CharacterSelect_OpenCreate);
		ui_CharacterSelect_Button_Create[1].onClick.AddListener(CharacterSelect_OpenCreate);
		ui_CharacterSelect_Button_Create[2].onClick.AddListener(CharacterSelect_OpenCreate);
		ui_CharacterSelect_Button_OpenDeletePopup[0].onClick.AddListener(() => {CharacterSelect_DeletePopup_Open(m_nSlotPageNum * SlotPerPage + 0);});
		ui_CharacterSelect_Button_OpenDeletePopup[1].onClick.AddListener(() => {CharacterSelect_DeletePopup_Open(m_nSlotPageNum * SlotPerPage + 1);});
		ui_CharacterSelect_Button_OpenDeletePopup[2].onClick.AddListener(() => {CharacterSelect_DeletePopup_Open(m_nSlotPageNum * SlotPerPage + 2);});

		ui_MessageLog_Button_Okey.onClick.AddListener(MessageLog_Close);
	}

	/// <summary>
	/// Needs the localization dictionary in Config.instance.Dic, so it runs from Init, after the
	/// controller has started, not from Start. A missing key makes the dictionary lookup throw.
	/// </summary>
	private void Setting_UI_Init_String()
    {
        //Login
        GetSafeComponent<Text> (ui_Agreement_Panel, "Background/Agreement1/Toggle/Label").text = Config.instance.Dic["A01_TXT_002"];
        GetSafeComponent<Text> (ui_Agreement_Panel, "Background/Agreement1/Button/Text").text = Config.instance.Dic["A01_BTN_003"];
        GetSafeComponent<Text> (ui_Agreement_Panel, "Background/Agreement2/Toggle/Label").text = Config.instance.Dic["A01_TXT_004"];
        GetSafeComponent<Text> (ui_Agreement_Panel, "Background/Agreement2/Button/Text").text = Config.instance.Dic["A01_BTN_003"];
        GetSafeComponent<Text> (ui_Agreement_Panel, "Background/Button/Text").text = Config.instance.Dic["A01_BTN_004"];
		GetSafeComponent<Text> (ui_MainLobby_Panel, "GameStart/Text").text = Config.instance.Dic["A01_BTN_007"];
        GetSafeComponent<Text> (ui_MainLobby_Panel, "Server/Button/Text").text = Config.instance.Dic["A01_BTN_028"];
        GetSafeComponent<Text> (ui_MainLobby_Panel, "Config/Button/Text").text = Config.instance.Dic["A01_BTN_029"];
        GetSafeComponent<Text> (ui_MainLobby_Panel, "Login/Button/Text").text = Config.instance.Dic["A01_BTN_030"];
		GetSafeComponent<Text> (ui_MainLobby_Panel, "Copiright").text = Config.instance.Dic["A01_TXT_066"];
		GetSafeComponent<Text> (ui_Server_Panel, "Background/Titles/Title").text = Config.instance.Dic["A01_NAME_001"];
        GetSafeComponent<Text> (ui_Server_Panel, "Background/Titles/ServerListTitle").text = Config.instance.Dic["A01_TXT_070"];
        GetSafeComponent<Text> (ui_Server_Panel, "Background/Titles/RecomendServerTitle").text = Config.instance.Dic["A01_TXT_008"];
		GetSafeComponent<Text> (ui_Server_Panel, "Background/Titles/RecentServerTitle").text = Config.instance.Dic["A01_TXT_009"];
        ui_Login_Text_FirstLogin.text = Config.instance.Dic["A01_TXT_007"];
        ui_Login_Text_CurrLoginText.text = Config.instance.Dic["A01_TXT_084"] + "\n" + Config.instance.Dic["A01_TXT_085"];

        //CreateCharacter
        GetSafeComponent<Text>(ui_CharacterCreate_Panel, "TextNickname/Placeholder").text = Config.instance.Dic["A01_TXT_023"];
		GetSafeComponent<Text> (ui_CharacterCreate_Panel, "CreateButton/Text").text = Config.instance.Dic["A01_BTN_010"];
		GetSafeComponent<Text> (ui_CharacterCreate_Panel, "RightPanel/Stet/Help/Int").text = Config.instance.Dic["A01_TXT_025"];
		GetSafeComponent<Text> (ui_CharacterCreate_Panel, "RightPanel/Stet/Help/Dex").text = Config.instance.Dic["A01_TXT_026"];
		GetSafeComponent<Text> (ui_CharacterCreate_Panel, "RightPanel/Stet/Help/Str").text = Config.instance.Dic["A01_TXT_027"];
		GetSafeComponent<Text> (ui_CharacterCreate_Panel, "RightPanel/Stet/Help/Range").text = Config.instance.Dic["A01_TXT_028"];
		GetSafeComponent<Text> (ui_CharacterCreate_Panel, "RightPanel/Stet/Help/HP").text = Config.instance.Dic["A01_TXT_029"];
		
		//SelectCharacter
		GetSafeComponent<Text> (ui_CharacterSelect_Panel, "RightPanel/Slot/Empty1/Create/Text").text = Config.instance.Dic["A01_BTN_012"];
		GetSafeComponent<Text> (ui_CharacterSelect_Panel, "RightPanel/Slot/Empty2/Create/Text").text = Config.instance.Dic["A01_BTN_012"];
		GetSafeComponent<Text> (ui_CharacterSelect_Panel, "RightPanel/Slot/Empty3/Create/Text").text = Config.instance.Dic["A01_BTN_012"];
		GetSafeComponent<Text> (ui_CharacterSelect_Panel, "DeletePanel/Title").text = Config.instance.Dic["A01_NAME_007"];
		GetSafeComponent<Text> (ui_CharacterSelect_Panel, "DeletePanel/Popup/ButtonConfirm/Text").text = Config.instance.Dic["A01_BTN_015"];
		GetSafeComponent<Text> (ui_CharacterSelect_Panel, "DeletePanel/Popup/Text").text = Config.instance.Dic["A01_TXT_022"];
		GetSafeComponent<Text>(ui_CharacterSelect_Panel, "DeletePanel/Popup/InputField/Placeholder").text = Config.instance.Dic["A01_TXT_024"];
		GetSafeComponent<Text> (ui_CharacterSelect_Panel, "GameStartButton/Text").text = Config.instance.Dic["A01_BTN_007"];
		
		//MessageLog
        GetSafeComponent<Text> (ui_MessageLog_Panel, "Popup/Title/Text").text = Config.instance.Dic["A01_NAME_006"];
        GetSafeComponent<Text> (ui_MessageLog_Panel, "Popup/ButtonConfirm/Text").text = Config.instance.Dic["A01_BTN_017"];
	}

	/// <summary>
	/// Localizes the config popup and connects its toggles to PlayerPrefs.
	/// </summary>
	private void Setting_UI_Config()
	{
		ui_Config_Panel.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A18_NAME_004"];
		ui_Config_Panel_Sound.Find("ImageTit/Text").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_031"];
		ui_Config_Panel_Sound.Find("Items/SoundItem0/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_032"];
		ui_Config_Panel_Sound.Find("Items/SoundItem1/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_033"];
		ui_Config_Panel_Graphic.Find("ImageTit/Text").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_034"];
		ui_Config_Panel_Graphic.Find("Items/GraphicItem0/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_036"];
		ui_Config_Panel_Graphic.Find("Items/GraphicItem1/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_052"];
		ui_Config_Panel_Graphic.Find("Items/GraphicItem2/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_035"];
		ui_Config_Panel_Graphic.Find("Items/GraphicItem3/Label").GetComponent<Text>().text = Config.instance.Dic["A18_TXT_053"];

		ui_Config_Button_Close.onClick.AddListener(() => {Sound_Button_Play();});
		ui_Config_Button_Close.onClick.AddListener(Config_Close);

		// The saved values are applied before listeners are attached, so setting isOn here does
		// not call the save and music handlers.
		ui_Config_Toggle_Sound0.isOn = PlayerPrefs.GetInt ("BackgroundSoundId") == 1 ? true : false;
		ui_Config_Toggle_Sound1.isOn = PlayerPrefs.GetInt ("SfxSoundId") == 1 ? true : false;

		// The music toggle both saves the setting and starts or pauses the current track; the
		// effects toggle only saves.
		ui_Config_Toggle_Sound0.onValueChanged.AddListener((bool value) => { Config_SetBGMSound(value);});
		ui_Config_Toggle_Sound1.onValueChanged.AddListener((bool value) => { Config_SetSfxSound(value);});

		// Marks the saved quality level's toggle, defaulting to High. A value outside the four
		// known levels leaves every toggle unchanged.
		switch (PlayerPrefs.GetInt("QualityLevelId", (int)Config.GraphicsQuality.High))
		{
			case (int)Config.GraphicsQuality.Simple:
				ui_Config_Toggle_Graphic0.isOn = true;
				break;
			case (int)Config.GraphicsQuality.Normal:
				ui_Config_Toggle_Graphic1.isOn = true;
				break;
			case (int)Config.GraphicsQuality.High:
				ui_Config_Toggle_Graphic2.isOn = true;
				break;
			case (int)Config.GraphicsQuality.VeryHigh:
				ui_Config_Toggle_Graphic3.isOn = true;
				break;
		}

		// Each quality listener ignores the bool it receives and records its own level, so it
		// fires on both switching on and switching off.
		ui_Config_Toggle_Graphic0.onValueChanged.AddListener((bool value) => { Config_SetGraphicQuality((int)Config.GraphicsQuality.Simple);});
		ui_Config_Toggle_Graphic1.onValueChanged.AddListener((bool value) => { Config_SetGraphicQuality((int)Config.GraphicsQuality.Normal);});
		ui_Config_Toggle_Graphic2.onValueChanged.AddListener((bool value) => { Config_SetGraphicQuality((int)Config.GraphicsQuality.High);});
		ui_Config_Toggle_Graphic3.onValueChanged.AddListener((bool value) => { Config_SetGraphicQuality((int)Config.GraphicsQuality.VeryHigh);});
	}

	/// <summary>
	/// Builds the scene's object, UI and sound references, then chooses between the logo start and
	/// the return-to-select start.
	/// </summary>
	void Start ()
    {
		Debug.Log("[Intro] Start() \n\n 1. Settings \n 2. StartCoroutine(StartGetSystemSettings(2.8f)) \n 3. _controller.InitStart() \n");

        // When the shared SoundController is already running, its music is stopped and its
        // AudioListener switched off before the intro sets up its own audio.
        if(SoundController.Instance.Initialized == true)
		{
			SoundController.Instance.StopBgm(true);
			SoundController.Instance.AudioListener.enabled = false;
		}

		// -1 is SleepTimeout.NeverSleep: the screen stays on during the intro.
		Screen.sleepTimeout = -1;
		Setting_Resouces();
		Setting_Object();
		Setting_UI();
		Setting_Sound();

		// When returning to character select, a black loading overlay covers the screen and the
		// logo is hidden; otherwise the logo animation object is switched on after 0.1 s.
		if(Config.instance.isTransform_CharacterSelect)
		{
			SimpleLoading_Open(true);
			ui_Logo_Panel.gameObject.SetActive(false);
		}else{
			StartCoroutine(ActivateLogo(true));
		}

		// The controller starts only after the Setting_* calls above, so its callbacks find every
		// cached widget.
		StartCoroutine(StartGetSystemSettings(0.1f));
	}

	IEnumerator StartGetSystemSettings(float fSec)
	{
		yield return new WaitForSeconds(fSec);

		_controller.InitStart();
	}

	/// <summary>
	/// Localizes the UI and loads the config widgets, then branches. A first-time user gets the
	/// intro-movie music and the movie; anyone else gets the select or main music and goes straight
	/// to authentication.
	/// </summary>
	public void Init(bool isFirstUser)
    {
        Setting_UI_Init_String();
        Setting_UI_Config();

        isMainSound = true;

        // isFirstUser is supplied by the caller. The movie path reaches authentication later
        // through IntroMovie_Close and the agreement or login screens.
        if (isFirstUser)
        {
            Debug.Log("[Intro] Init() \n\n 1. Setting_UI_Init_String() \n 2. FirstUser -> IntroMovie_Open() \n");
            Sound_IntroBGM_Play();
            IntroMovie_Open();
        }
		else
        {
			Debug.Log("[Intro] Init() \n\n 1. Setting_UI_Init_String() \n 2. ReconnetUser -> _controller.AuthenticateUser() \n" );
			// Either flag means the player is going back to character select, so the select track
			// plays instead of the lobby track.
			if(Config.instance.isTransform_CharacterSelect || isTransform_CharacterSelect)
				Sound_SelectBGM_Play();
			else
				Sound_BGM_Play();
			_controller.AuthenticateUser();
		}
	}

	private void Logo_Open()
    {
        SetOperation(IntroOperation.Logo);
        ui_Logo_Panel.gameObject.SetActive(true);
        StartCoroutine(Logo_Sync());
    }

    /// <summary>
    /// Guarded because Logo_Dispose may already have destroyed the panel and cleared the field.
    /// </summary>
    public void Logo_Close()
    {
        if (ui_Logo_Panel != null)
        {
            StopCoroutine("Logo_Sync");
            ui_Logo_Panel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts the logo tween, then after 1.6 s turns on the FadeIn child and restarts its tween.
    /// </summary>
    IEnumerator Logo_Sync()
    {
        GetSafeComponent<DOTweenAnimation>(ui_Logo_Panel, "ObmeTix").DORestart(false);
        yield return new WaitForSeconds(1.6f);
        Transform fadeIn = GetSafeComponent<Transform>(ui_Logo_Panel, "FadeIn");
        fadeIn.gameObject.SetActive(true);
        GetSafeComponent<DOTweenAnimation>(fadeIn).DORestart(false);
    }

    public void Logo_Dispose()
    {
        if (ui_Logo_Panel != null)
        {
            DestroyImmediate(ui_Logo_Panel.gameObject);
            ui_Logo_Panel = null;
        }
    }

    IEnumerator ActivateLogo(bool isActive)
    {
        yield return new WaitForSeconds(0.1f);
        ui_Logo_Panel.Find("ObmeTix").gameObject.SetActive(isActive);
    }


    /// <summary>
    /// The movie scene loads additively, so the intro scene and its objects stay alive until
    /// IntroMovie_Close unloads it.
    /// </summary>
    private void IntroMovie_Open()
	{
		SetOperation (IntroOperation.IntroMovie);
		SceneManager.LoadScene ("IntroMovie", LoadSceneMode.Additive);
	}

	/// <summary>
	/// Unloads the movie and hands its music over to the main track, which fades in over 10
	/// seconds.
	/// </summary>
	public void IntroMovie_Close()
	{
		SceneManager.UnloadScene ("IntroMovie");
		Sound_IntroBGM_Stop();
		StartCoroutine(Sound_BGM_VolumeControlPlay());
		Logo_Close();

        // In mode 100 the agreement screen is skipped: the background panel is shown and
        // authentication starts at once; other modes show the agreement first.
        if (Config.instance.CurrentMode == 100)
        {
            OpenBackground();
            _controller.AuthenticateUser();
        }
        else
        {
            Agreement_Open();
        }
    }

    public void OpenBackground()
    {
        ui_Canvas.Find("PanelBackground").gameObject.SetActive(true);
    }

    public void CloseBackground()
    {
        ui_Canvas.Find("PanelBackground").gameObject.SetActive(false);
    }

    /// <summary>
    /// The toggle states are checked before the panel appears, so the Agree button shows straight
    /// away if both boxes are already ticked.
    /// </summary>
    private void Agreement_Open()
	{
		SetOperation (IntroOperation.Agreement);

		Agreement_CheckAgree ();
		ui_Agreement_Panel.gameObject.SetActive (true);
	}

	public void Agreement_Close()
	{
		ui_Agreement_Panel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Destroyed while loading finishes, so the agreement cannot be reopened after that point.
	/// </summary>
	public void Agreement_Dispose()
	{
		DestroyImmediate(ui_Agreement_Panel.gameObject);
		ui_Agreement_Panel = null;
		ui_Agreement_Toggle_CheckAgree1 = null;
		ui_Agreement_Toggle_CheckAgree2 = null;
	}

	private void Agreement_CheckAgree()
	{
		if (ui_Agreement_Toggle_CheckAgree1.isOn && ui_Agreement_Toggle_CheckAgree2.isOn)
		{
			Agreement_OpenButton();
		}
		else
		{
			Agreement_CloseButton();
		}
	}

	private void Agreement_OpenButton()
	{
		ui_Agreement_Button_Agree.gameObject.SetActive(true);
	}

	private void Agreement_CloseButton()
	{
		ui_Agreement_Button_Agree.gameObject.SetActive(false);
	}

	/// <summary>
	/// Agreeing sends a tracking event, then replaces the agreement with the login panel.
	/// </summary>
	private void Agreement_Agree()
	{
        Config.instance.SendTrackEvent("terms_complete");

        Agreement_Close();
		Login_Open();
	}

	/// <summary>
	/// Both paths end in LodingResouces and then Loding_Close. With isAssetDownload, CheckVersion
	/// counts uncached bundles and DownloadAssets fetches them first.
	/// </summary>
	public void Loding_Open(bool isAssetDownload)
	{
		SetOperation (IntroOperation.Loding);

		Debug.Log("[Intro] Loding_Open(bool isAssetDownload) \n\n 1. isAssetDownload = true ?  StartCoroutine(CheckVersion()) -> DownloadAssets() : StartCoroutine(LodingResouces()) -> LodingResouces() \n ");
		Logo_Close();
		introCamera.gameObject.SetActive (false);
		ui_MainLoding_Panel.gameObject.SetActive(true);
		Sound_MainBGM_Play();

		// The banner rotation on the loading panel starts only when bundles are to be checked and
		// downloaded.
		if(isAssetDownload)
		{
            ui_Loading_IntroBaner.BasicLoadingUserStart();
            StartCoroutine(CheckVersion());
		}
		else
		{
			StartCoroutine(LodingResouces());
		}
	}

	/// <summary>
	/// Runs once loading finishes. It destroys the loading, agreement and logo panels, asks for the
	/// notice list, creates the splash placements and then opens the lobby.
	/// </summary>
	private void Loding_Close()
	{
		ui_MainLoding_Panel.gameObject.SetActive(false);
		Loading_Dispose();
		Agreement_Dispose();
		Logo_Dispose();
		_controller.GetNoticeList ();

        // 플레이스먼트 생성
        CreatePlacement();

        MainLobby_Open();
	}

	/// <summary>
	/// UnloadUnusedAssets is started after the panel is destroyed, so the panel's textures and
	/// material can be released.
	/// </summary>
	public void Loading_Dispose()
	{
		DestroyImmediate(ui_MainLoding_Panel.gameObject);
		ui_MainLoding_Panel = null;
		ui_Loding_Progress_Material = null;
		ui_Loding_Progress_Title = null;
		ui_Loding_Progress_Value = null;

		Resources.UnloadUnusedAssets();
	}

    /// <summary> 업데이트가 필요한 에셋 검색 </summary>

	IEnumerator CheckVersion()
    {
		// Each VersionList entry is split on the backtick into three parts: the text before the
		// version, the text after it, and the cache version. An entry "a`b`3" becomes base + "a" +
		// AssetBundleVersion + "b" with version 3. An entry with fewer than three parts, or a
		// non-numeric third part, throws.
		m_nDownFiles = 0;
		m_sAssetBundleURL = Config.instance.SystemSettingList["assetBundleUrl"];

        ui_Loding_Progress_Material.SetFloat("_Fill", 0);
        ui_Loding_Progress_Title.text = Config.instance.Dic["A01_TXT_075"];

		int cnt = 0;
		while(cnt < Config.instance.VersionList.Count)
        {
			String[] sArr = Config.instance.VersionList[cnt].Split('`');
			String sUrl = m_sAssetBundleURL +  sArr[0] + Config.instance.AssetBundleVersion + sArr[1];
			int nVer = int.Parse(sArr[2]);

            // Only counts what is missing; nothing is loaded here. The count becomes the total in
            // DownloadAssets' progress title.
            if (!Caching.IsVersionCached(sUrl, nVer))
            {
                m_nDownFiles++;
            }

            // Yields once per entry so the bar redraws. With 4 entries it reads 25.0%, 50.0%,
            // 75.0% and 100.0%. An empty list skips the loop and goes straight to DownloadAssets.
            yield return null;
            float UIProgresValue = (cnt + 1f) / Config.instance.VersionList.Count;

            ui_Loding_Progress_Value.text = String.Format("{0:F1}%", UIProgresValue * 100f);
            ui_Loding_Progress_Material.SetFloat("_Fill", UIProgresValue);

            cnt++;
        }

        StartCoroutine(DownloadAssets());
	}

    /// <summary> 다운로드 시작 </summary>

    IEnumerator DownloadAssets() {

        // Downloads or loads from cache every listed bundle not yet held by Config, registers each
        // one, and on the first failure schedules a full retry starting from CheckVersion.
        Config.instance.SendTrackEvent("Start_Downloading_Resources");

        Boolean bError = false;
		m_nDowndFiles = 0;
        String Message = Config.instance.Dic["A01_TXT_037"];

        ui_Loding_Progress_Material.SetFloat("_Fill", 0);
        // 1296000 seconds is 15 days before unused cache entries expire; the disk limit is 1024^3
        // bytes, 1 GiB, computed as a long.
        Caching.expirationDelay = 1296000;
        Caching.maximumAvailableDiskSpace = 1024 * 1024 * 1024 * 1L;

        // The cache must be ready before IsVersionCached and LoadFromCacheOrDownload can be used.
        while (!Caching.ready)
            yield return null;

        int cnt = 0;

        while (cnt < Config.instance.VersionList.Count)
        {
            String[] sArr = Config.instance.VersionList[cnt].Split('`');
			String sUrl = m_sAssetBundleURL +  sArr[0] + Config.instance.AssetBundleVersion + sArr[1];
            int nVer = int.Parse(sArr[2]);

            // Bundles already registered in Config are skipped entirely, so a retry pass only
            // redoes the ones still missing.
            if (Config.instance.GetAssetBundle(sUrl, nVer) == null)
            {
                // A cached version is marked as used, which renews its expiry. An uncached one
                // moves the title to the next count; for example the 2nd of 5 downloads formats
                // the message with 2 and 5.
                if (Caching.IsVersionCached(sUrl, nVer))
                {
                    Caching.MarkAsUsed(sUrl, nVer);
                }
                else
                {
                    m_nDowndFiles++;
                    ui_Loding_Progress_Title.text = String.Format(Message, m_nDowndFiles, m_nDownFiles);
                }
                // The same call covers both cases: it loads from the cache when present and
                // downloads otherwise, so every bundle is obtained through m_www.
                m_www = WWW.LoadFromCacheOrDownload(sUrl, nVer);

                if (isDownloading == false) 
                {
                    isDownloading = false;

                    StartCoroutine(DownloadAssetSliderStart());
                }

                yield return m_www;

                // On error the request is released, the retry counter grows, and the loop stops;
                // entries after this one wait for the next pass.
                if (string.IsNullOrEmpty(m_www.error) == false)
                {
                    Debug.Log(sUrl + " :: " + nVer + " :: m_www.errorm_www.error : " + m_www.error + ":" + Time.time);

                    bError = true;

                    m_www.Dispose();
                    m_www = null;
                    System.GC.Collect();

                    m_nRetryCnt++;

                    break;
                }

                // Registers the bundle under URL plus version, e.g. URL ".../x" with version 3
                // becomes ".../x3". Dictionary.Add throws if that key is already present.
                AssetBundleRef abRef = new AssetBundleRef(sUrl, nVer);
				abRef.assetBundle = m_www.assetBundle;
                Config.instance.AssetBundleRefList.Add(sUrl + nVer.ToString(), abRef);

                m_www.Dispose();
                m_www = null;
                System.GC.Collect();
                m_nRetryCnt = 0;
            }
            else
            {
                bError = false;
            }
            cnt++;
		}
		// Success path: everything on this behaviour is stopped first, including the progress
		// pollers, and only then is LodingResouces started, so the stop does not cancel the new
		// coroutine.
		if(!bError) 
		{
            yield return null;

			// 변수 초기화
            Message = null;
            m_www = null;
			
            StopAllCoroutines();

            Config.instance.SendTrackEvent("Complete_Downloading_Resources");

            // 리소스캐싱으로 이동
            StartCoroutine (LodingResouces ());
		}
		else {

            // Failure path: after 0.2 s every coroutine is stopped and CheckVersion is started
            // again by name.
            yield return new WaitForSeconds(0.2f);

            StopAllCoroutines();

            // After more than 1000 consecutive failures nothing further is started, and the
            // loading panel stays where it is.
            if (m_nRetryCnt <= 1000)
            {
                StartCoroutine("CheckVersion");
            }
        }
	}

	IEnumerator DownloadAssetSliderStart()
    {
		// Runs until StopAllCoroutines ends it, copying the current request's progress into the
		// bar every downloadSpeed seconds.
		while(true)
        {
            yield return new WaitForSeconds(downloadSpeed);

			if (m_www != null)
			{
				ui_Loding_Progress_Material.SetFloat("_Fill", m_www.progress);
                ui_Loding_Progress_Value.text = String.Format("{0:F1}%", m_www.progress * 100);

				// A request error seen here also restarts the process from CheckVersion after 0.2
				// s.
				if (string.IsNullOrEmpty(m_www.error) == false) {
	
	                Debug.Log("==========================================================");
	                yield return new WaitForSeconds(0.2f);

	                StopAllCoroutines();
	                StartCoroutine("CheckVersion");
	                break;
	            }
        	}
        }
	}

    /// <summary> 리소스 캐싱 1: 씬 검색 </summary>
    IEnumerator LodingResouces()
    {
        // The bar here is timed, not measured. AddValue runs from 0 to 10, shown as AddValue * 10
        // percent and a fill of AddValue * 0.1. WarmUp below compiles the collection's shader
        // variants before the bar starts moving.
        float AddValue = 0;
        
        // 셰이더 초기화.
        mShaderVariantCollection.WarmUp();

        ui_Loding_Progress_Title.text = Config.instance.Dic["A01_TXT_036"];

        // Steps of 0.11 every 0.03 s: 28 steps to reach 30%, about 0.84 s, plus frame rounding.
        while (AddValue < 3f)
        {
            ui_Loding_Progress_Value.text = String.Format("{0:F1}%", (AddValue * 10));
            ui_Loding_Progress_Material.SetFloat("_Fill", (AddValue * 0.1f));
            yield return new WaitForSeconds(0.03f);
            AddValue += 0.11f;
        }
        AddValue = 3;
        // Preloading starts at the 30% mark and runs alongside the next stretch of the bar, 46
        // steps up to 80%.
        StartCoroutine(PreloadingResources());

        while (AddValue < 8f)
        {
            ui_Loding_Progress_Value.text = String.Format("{0:F1}%", (AddValue * 10));
            ui_Loding_Progress_Material.SetFloat("_Fill", (AddValue * 0.1f));
            yield return new WaitForSeconds(0.03f);
            AddValue += 0.11f;
        }
        AddValue = 8;
		
        // The server list UI is built at 80%, then 19 more steps fill the bar to 100%.
        Server_DisplayList ();

        while (AddValue < 10f)
        {
            ui_Loding_Progress_Value.text = String.Format("{0:F1}%", (AddValue * 10));
            ui_Loding_Progress_Material.SetFloat("_Fill", (AddValue * 0.1f));
            yield return new WaitForSeconds(0.03f);
            AddValue += 0.11f;
        }

        AddValue = 10;
        ui_Loding_Progress_Value.text = String.Format("{0:F1}%", (AddValue * 10));
        ui_Loding_Progress_Material.SetFloat("_Fill", (AddValue * 0.1f));

        ((ui_MainLoding_Panel.transform.FindChild("FadeIn")).gameObject).SetActive(true);

        // Creates all three classes with their equipment and pets and then destroys them again.
        // CharacterCreate returns true for each, so the disposal always runs; Dispose uses
        // deferred Destroy, so the objects disappear at the end of the frame.
        if (CharacterCreate (GalmerelCharacter.Mercenary) && CharacterCreate (GalmerelCharacter.Acrobat) && CharacterCreate (GalmerelCharacter.Magician)) {
			for (int i = 0; i < CharacterNumber; i++)
			{
				introCharacters[i].Dispose();
			}
		}

        // Waits for the fade started above before the panels are torn down.
        yield return new WaitForSeconds(1.5f);

        Config.instance.SendTrackEvent("Complete_Caching_Resources");

        Loding_Close();
    }

    /// <summary> 리소스 캐싱 2. 어셋번들 </summary>
    IEnumerator PreloadingResources()
    {
        // Runs only when no ResourceContainer exists yet. It registers bundle pools for five
        // effect groups and a Resources pool for drop items.
        if (ResourceContainer.Instance == null)
        {
            GameObject containerObj = new GameObject("ResourceContainer");
            containerObj.AddComponent<ResourceContainer>();

            ResourceContainer container = ResourceContainer.Instance;

            container.BundleLoadTagList.Add(new ResourceContainer.LoadTag("effect_1", 1));
            container.BundleLoadTagList.Add(new ResourceContainer.LoadTag("effect_2", 1));
            container.BundleLoadTagList.Add(new ResourceContainer.LoadTag("effect_3", 1));
            container.BundleLoadTagList.Add(new ResourceContainer.LoadTag("effect_common", 1));
            container.BundleLoadTagList.Add(new ResourceContainer.LoadTag("effect_mon", 1));

            container.ResourcesLoadTagList.Add(new ResourceContainer.LoadTag("DropItem", 2));
			
            float progressMax = container.BundleLoadTagList.Count + container.ResourcesLoadTagList.Count;

            // Bundle pools are loaded as separate coroutines that are not waited on, so the
            // loading bar does not wait for them to finish.
            for(int i = 0; i < container.BundleLoadTagList.Count; ++i)
            {
                // Coroutine -> No Lock UI
                StartCoroutine(container.GameObjectPoolManager.AddObjectPoolByAssetBundleAsync(
                    container.BundleLoadTagList[i].name,
                    container.BundleLoadTagList[i].count
                ));
            }

            // Resources pools load synchronously, one per frame, with a yield between them.
            for (int i = 0; i < container.ResourcesLoadTagList.Count; ++i)
            {
                container.GameObjectPoolManager.AddObjectPoolByResources(
                    container.ResourcesLoadTagList[i].name,
                    container.ResourcesLoadTagList[i].count
                );
                yield return null; // Lock UI
            }
        }
    }

    public void MainLobby_Open()
    {
		// Fills in the version and user-id label and then passes control to the controller. This
		// overload does not show the lobby panel or move the camera; the overloads that take a
		// server do that.
		GetSafeComponent<Text> (ui_MainLobby_Panel, "TextVersionName").text = string.Format(Config.instance.Dic["A01_TXT_083"], "2.4.2") + "\n" + string.Format(Config.instance.Dic["A01_TXT_082"], Config.instance.CurrentUser.userId);


        Config.instance.InitializeFont();
        Debug.Log("[Intro] MainLobby_Open() \n\n 1. _controller.OpenGameStart() \n ");
        _controller.OpenGameStart();


    }

    /// <summary>
    /// Shows the lobby for a given last-used server: the localized logo sprite, the recent-server
    /// entry and title, and the camera sweep with the vignette fade.
    /// </summary>
    public void MainLobby_Open(Server lastServer)
    {
        Debug.Log("[Intro] MainLobby_Open(Server lastServer) \n\n 1. PhotonEngine.Instance.Disconnect() \n 2. UI Animation \n ");
        // The logo sprite comes from the bundle named "res_" plus the current language.
        ui_MainLobby_Panel.Find("Logo").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, "img_logo");
        PhotonEngine.Instance.Disconnect();
		UpdateAccountLinkButton ();

        Server_SetServerText(lastServer);
        introCamera_MainLobby_Transform.Translate();
        // DOPause stops any tween still running on the shared camera Transform before the new
        // 12-second descent from y = 12 to y = 5.
        introCamera_MainLobby_Transform.transform.DOPause();
        introCamera_MainLobby_Transform.transform.DOLocalMove(new Vector3(0.8f, 5f, -5f), 12f);

        introCamera.gameObject.SetActive(true);

        // The vignette holds for 0.5 s and then clears over 5 s.
        StartCoroutine(VignettingFade(5f, 0.5f));
        ui_MainLobby_Panel.FindChild("FadeOut").gameObject.SetActive(true);
        ui_MainLobby_Panel.gameObject.SetActive(true);
	}

	/// <summary>
	/// The account-link button shows only outside mode 100 and only for userType 1.
	/// </summary>
	public void UpdateAccountLinkButton()
	{
        if (Config.instance.CurrentMode == 100)
        {
            ui_MainLobby_Button_Login.gameObject.SetActive(false);
        }
        else if (Config.instance.CurrentUser.userType == 1)
        {
            ui_MainLobby_Button_Login.gameObject.SetActive(true);
        }
        else
        {
            ui_MainLobby_Button_Login.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Same as the Server overload but takes a CalraroServer, and it leaves the logo sprite
	/// unchanged.
	/// </summary>
	public void MainLobby_Open(CalraroServer lastServer)
	{
		PhotonEngine.Instance.Disconnect ();
		UpdateAccountLinkButton ();

		Server_SetServerText (lastServer);
		introCamera_MainLobby_Transform.Translate ();
		introCamera_MainLobby_Transform.transform.DOPause ();
		introCamera_MainLobby_Transform.transform.DOLocalMove (new Vector3 (0.8f, 5f, -5f), 12f);

		introCamera.gameObject.SetActive (true);

		StartCoroutine (VignettingFade (5f, 0.5f));
		ui_MainLobby_Panel.FindChild ("FadeOut").gameObject.SetActive (true);
		ui_MainLobby_Panel.gameObject.SetActive (true);
	}

	private void MainLobby_Close()
	{
		ui_MainLobby_Panel.gameObject.SetActive (false);
	}

	private void MainLobby_Dispose()
	{
		DestroyImmediate (ui_MainLobby_Panel.gameObject);
		ui_MainLobby_Panel = null;
		ui_MainLobby_Button_ServerOpen = null;
		ui_MainLobby_Button_Login = null;
		ui_MainLobby_Button_GameStart = null;
		ui_MainLobby_Button_Config = null;
		ui_MainLobby_Text_Server = null;
	}

	/// <summary>
	/// Starts at intensity 3 and blur 4, waits delay seconds, then lowers both linearly to 0 over
	/// duration seconds and disables the effect.
	/// </summary>
	IEnumerator VignettingFade(float duration = 3f,float delay = 3f)
	{
		introCamera_Vignetting.intensity = 3f;
		introCamera_Vignetting.blur = 4f;
		introCamera_Vignetting.enabled = true;

		yield return new WaitForSeconds (delay);

		float f = 0;
		while (f < duration) {
			// With duration 5, at f = 2.5 the intensity is 3 - 2.5 * 3 / 5 = 1.5 and the blur is
			// 2.
			introCamera_Vignetting.intensity = 3f - f * 3f / duration;
			introCamera_Vignetting.blur = 4f - f * 4f / duration;
			yield return 0;
			f += Time.deltaTime;
		}
		introCamera_Vignetting.intensity = 0f;
		introCamera_Vignetting.blur = 0f;
		introCamera_Vignetting.enabled = false;
	}

	private void MainLobby_Server_Open()
	{
        Server_Open ();
	}

	/// <summary>
	/// Reuses the login panel for account linking from the lobby: the guest button is hidden, the
	/// close button shown, and Google and Facebook are pointed at the link actions.
	/// </summary>
	private void MainLobby_Login_Open()
	{
        ui_Login_Button_Guest.gameObject.SetActive(false);
        ui_Login_Button_Close.gameObject.SetActive(true);

        // RemoveAllListeners also removes the click-sound listener added at setup, so after this
        // these two buttons only run the link action.
        ui_Login_Button_Google.onClick.RemoveAllListeners();
        ui_Login_Button_Google.onClick.AddListener(_controller.AccountLinkWithGoogle);

        ui_Login_Button_FaceBook.onClick.RemoveAllListeners();
        ui_Login_Button_FaceBook.onClick.AddListener(_controller.AccountLinkWithFacebook);

        StartCoroutine(Login_OpenAnimation());
    }

	public void CloseLoginPanel()
	{
		ui_Login_Panel.gameObject.SetActive (false);
	}

	private void MainLobby_Config_Open()
	{
		Config_Open ();
	}

	/// <summary>
	/// Entry point for the lobby's game-start button, and for TryServerConn after a server refusal.
	/// </summary>
	public void MainLobby_GameStart()
	{
        Config.instance.SendTrackEvent("Gamestart");

        Debug.Log("MainLobby_GameStart");
        Config.instance.InitializeFont();
        // Without a network connection, an alert appears whose button quits the application, and
        // nothing else is started.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (Config.CountryType == EnCountryType.Korea)
            {
                Alert(Config.instance.Dic["A01_TXT_080"], Config.instance.Dic["A01_BTN_019"], Application.Quit);
            }
            else
            {
                Alert(Config.instance.Dic["A01_TXT_080"], Config.instance.Dic["A01_BTN_019"], Application.Quit);
            }
            return;
        }

        // The transparent overlay blocks input while connecting, except on the return-to-select
        // path, which already has the black overlay up.
        if (!Config.instance.isTransform_CharacterSelect)
            SimpleLoading_Open();

        // In mode 100 the controller also checks the server and the friend visibility before the
        // login.
        if (Config.instance.CurrentMode == 100)
        {
            _controller.HealthCheckServer();                            // 서버 IP 체크
            _controller.IsVisibleFriend();
        }

        _controller.GameServerLogin();
	}

	public void GameServerLogin()
	{
		StartCoroutine (StartGameServerLogin ());
	}

	/// <summary>
	/// Polls the photon engine every 0.1 s, with no time limit, until its state reads "Connected",
	/// then removes the overlay and sends the login.
	/// </summary>
	IEnumerator StartGameServerLogin()
	{
		while(true)
		{
            // Compares the state enum by its name string.
            if (PhotonEngine.Instance.State.ToString() == "Connected")
            {
				SimpleLoading_Close ();
				_controller.SendLogin ();
				break;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// Input stays off until CharacterSelect_ClickedBlock turns it back on two seconds after the
	/// select screen opens. StopAllCoroutines also ends the connection poll and any camera or
	/// vignette fade still running.
	/// </summary>
	public void AfterLogin()
	{
		mEventSystem.enabled = false;
		StopAllCoroutines ();
		StartCoroutine (GameServerLoginAnimation ());
	}

	/// <summary>
	/// Moves from the lobby to character select and switches to the select music.
	/// </summary>
	IEnumerator GameServerLoginAnimation()
	{
		SetOperation(IntroOperation.Animation);
		Sound_MainBGM_Stop();
		Sound_SelectBGM_Play();
		isMainSound = false;
		introCamera_Vignetting.enabled = false;

		// Return-to-select path: no lobby tween. The camera jumps to the character view, and the
		// logo is destroyed after 0.8 s.
		if (isTransform_CharacterSelect)
		{
			isTransform_CharacterSelect = false;
			MainLobby_Close();
			introCamera_CharacterView_Transform.Translate();
			CharacterSelect_Open(true);

			yield return new WaitForSeconds(0.8f);
			Logo_Dispose();	
		}
		else
		{
			// Normal path: plays the lobby tweens with id "GameServerLogin", waits one second,
			// then replaces the lobby with the select screen.
			introCamera_CharacterView_Transform.transform.DOPause();
		    ui_MainLobby_Panel.GetComponentInChildren<DOTweenAnimation>().DORestartAllById("GameServerLogin");

		    yield return new WaitForSeconds (1f);
		    MainLobby_Close ();
		    CharacterSelect_Open (true);
		}
    }

    /// <summary>
    /// On a first visit the close button is hidden, and the Escape handler also keeps the panel
    /// open, so a login has to be chosen.
    /// </summary>
    public void Login_Open()
	{
		SetOperation (IntroOperation.Login);

        if (_controller.IsFirstVisit)
        {
            ui_Login_Button_Close.gameObject.SetActive(false);
        }
        else
        {
            ui_Login_Button_Close.gameObject.SetActive(true);
        }
		StartCoroutine (Login_OpenAnimation ());
	}

	public void Login_Close()
	{
		StartCoroutine (Login_CloseAnimation ());
	}

	private void Login_Dispose()
	{
		DestroyImmediate(ui_Login_Panel.gameObject);
		ui_Login_Panel = null;
		ui_Login_Button_FaceBook = null;
		ui_Login_Button_Google = null;
		ui_Login_Button_Guest = null;
		ui_Login_Button_Close = null;
		ui_Login_Text_FirstLogin = null;
        ui_Login_Text_CurrLoginText = null;
    }

	void Login_FaceBook () {
		_controller.FacebookLoginButton_OnClicked();
	}

	void Login_Google () {
		_controller.GoogleLoginButton_OnClicked();
	}

	void Login_Guest () {
		_controller.GuestLoginButton_OnClicked();
	}

	/// <summary>
	/// State is Animation while the buttons move, so Escape is ignored until the state returns to
	/// Login at the end.
	/// </summary>
	IEnumerator Login_OpenAnimation()
	{
		SetOperation (IntroOperation.Animation);
        ui_Login_Panel.gameObject.SetActive(true);

        // For Japan the guest button is hidden on every opening of the panel.
        if(Config.CountryType == EnCountryType.Japan)
        {
            ui_Login_Panel.Find("Group/ButtonGuest").gameObject.SetActive(false);
        }

		ui_Login_Text_FirstLogin.gameObject.SetActive(true);
		// Every button starts at y = -670, rises to 60 in 0.25 s and then settles at 20, each one
		// starting 0.05 s after the one before.
		ui_Login_Button_FaceBook.transform.localPosition = new Vector3(ui_Login_Button_FaceBook.transform.localPosition.x, -670f, ui_Login_Button_FaceBook.transform.localPosition.z);
		ui_Login_Button_Google.transform.localPosition = new Vector3(ui_Login_Button_Google.transform.localPosition.x, -670f, ui_Login_Button_Google.transform.localPosition.z);
		ui_Login_Button_Guest.transform.localPosition = new Vector3(ui_Login_Button_Guest.transform.localPosition.x, -670f, ui_Login_Button_Guest.transform.localPosition.z);

		ui_Login_Button_FaceBook.transform.DOLocalMoveY(60f,0.25f);
		yield return new WaitForSeconds (0.05f);

		ui_Login_Button_Google.transform.DOLocalMoveY(60f,0.25f);
		yield return new WaitForSeconds (0.05f);

		ui_Login_Button_Guest.transform.DOLocalMoveY(60f,0.25f);
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForEndOfFrame ();

		ui_Login_Button_FaceBook.transform.DOLocalMoveY(20f,0.20f);
		yield return new WaitForSeconds (0.05f);

		ui_Login_Button_Google.transform.DOLocalMoveY(20f,0.2f);
		yield return new WaitForSeconds (0.05f);

		ui_Login_Button_Guest.transform.DOLocalMoveY(20f,0.2f);
		yield return new WaitForSeconds (0.2f);

		SetOperation (IntroOperation.Login);
	}

	/// <summary>
	/// Plays the panel and text tweens backwards, punches and lifts each button to y = 700, and
	/// deactivates the panel about 0.35 s later.
	/// </summary>
	IEnumerator Login_CloseAnimation()
	{
		SetOperation (IntroOperation.Animation);
		ui_Login_Panel.GetComponent<DOTweenAnimation> ().DOPlayBackwards ();
		ui_Login_Text_FirstLogin.GetComponent<DOTweenAnimation> ().DOPlayBackwards ();
		ui_Login_Button_FaceBook.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.15f);
		ui_Login_Button_FaceBook.transform.DOLocalMoveY (700f,0.25f);
		yield return new WaitForSeconds (0.05f);

		ui_Login_Button_Google.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.15f);
		ui_Login_Button_Google.transform.DOLocalMoveY (700f,0.25f);
		yield return new WaitForSeconds (0.05f);

		ui_Login_Button_Guest.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.15f);
		ui_Login_Button_Guest.transform.DOLocalMoveY (700f,0.25f);
		yield return new WaitForSeconds (0.25f);

		ui_Login_Text_FirstLogin.gameObject.SetActive (false);
		ui_Login_Panel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Shows the overlay and asks the controller for server list page 1. The popup opens later
	/// through Server_OpenPopup.
	/// </summary>
	public void Server_Open()
	{
		SimpleLoading_Open();

        _controller.GetServerList (1);
	}

    /// <summary>
    /// Server_UpdateList returns true in every path, so the popup opens whenever this is called.
    /// </summary>
    public void Server_OpenPopup()
    {
        if (Server_UpdateList())
        {
            SetOperation(IntroOperation.Server);
            SimpleLoading_Close();
            ui_Server_Panel.gameObject.SetActive(true);
        }
    }

	private void Server_Close()
	{
		ui_Server_Panel.gameObject.SetActive (false);
	}

	private void Server_Dispose()
	{
		DestroyImmediate(ui_Server_Panel.gameObject);
		ui_Server_Panel = null;
		ui_Server_Button_Close = null;
	}

	/// <summary>
	/// Builds one list item per server under the scroll content, then fills the recommended-server
	/// slot. This runs once during loading; later refreshes go through Server_UpdateList.
	/// </summary>
	public void Server_DisplayList ()
    {
		Transform UI_Parent = ui_Server_Panel.Find ("Background/ServerList/Content");

		GameObject ServerItemPrefab = Config.instance.LoadBundleAsset<GameObject> ("gui_intro", "ServerItem");
        
        GameObject go;

		List<Server> serverList = _controller.ServerList;
        for (int i = 0; i < serverList.Count; i++) {
            go = Instantiate (ServerItemPrefab);
			RectTransform t_rectTransform = go.GetComponent<RectTransform>();

			t_rectTransform.SetParent(UI_Parent);
            t_rectTransform.anchoredPosition3D = Vector3.zero;
            t_rectTransform.localScale = Vector3.one;

			t_rectTransform.transform.Find ("ServerTitle").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A01_TXT_069"], serverList [i].DisplayNo);
			t_rectTransform.transform.Find ("ServerName").GetComponent<Text> ().text = serverList [i].ServerName ;
			t_rectTransform.transform.Find ("ServerStatus/Text").GetComponent<Text> ().text = serverList[i].State;
			t_rectTransform.transform.Find ("Button/Text").GetComponent<Text> ().text = Config.instance.Dic ["A01_BTN_014"];
			// The item name carries the server id after a colon; Server_Select parses it back from
			// the clicked button's parent.
			t_rectTransform.name = "ServerItem:" + serverList [i].ServerId;
			Button btn = t_rectTransform.Find ("Button").GetComponent<Button>();

			btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => { Sound_Button_Play(); });
            btn.onClick.AddListener(() => { Server_Select(); });

            // A server under maintenance, or with StateCode 4, gets a disabled button.
            if (serverList[i].IsMaintenance || serverList[i].StateCode == 4)
            {
                btn.interactable = false;
            }
            else
            {
                btn.interactable = true;
            }
        }

        // Picks the first server flagged as recommended.
        Server recomendServer = _controller.ServerList.Find(a => { var edit = true; return a.IsRecommend == edit; });

        // Without a recommended server, the last one in the list is used; an empty list makes this
        // index throw.
        if (recomendServer == null)
        {
            recomendServer = _controller.ServerList[_controller.ServerList.Count - 1];
        }

        RectTransform recomendRect = ui_Server_Panel.FindChild ("Background/RecomendServer/ServerItem").GetComponent<RectTransform> ();
		recomendRect.transform.Find ("ServerTitle").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A01_TXT_069"], recomendServer.DisplayNo);
		recomendRect.transform.Find ("ServerName").GetComponent<Text> ().text = recomendServer.ServerName ;
		recomendRect.transform.Find ("ServerStatus/Text").GetComponent<Text> ().text = recomendServer.State;
		recomendRect.transform.Find ("Button/Text").GetComponent<Text> ().text = Config.instance.Dic ["A01_BTN_014"];
		recomendRect.name = "ServerItem:" + recomendServer.ServerId;
		Button recomendBtn = recomendRect.transform.Find ("Button").GetComponent<Button>();

		recomendBtn.onClick.RemoveAllListeners();
        recomendBtn.onClick.AddListener(() => { Sound_Button_Play(); });
        recomendBtn.onClick.AddListener(() => { Server_Select(); });

        if (recomendServer.IsMaintenance || recomendServer.StateCode == 4)
        {
            recomendBtn.interactable = false;
        }
        else
        {
            recomendBtn.interactable = true;
        }
    }

    /// <summary>
    /// Refreshes status and buttons of items that already exist and creates items for servers that
    /// have none.
    /// </summary>
    private bool Server_UpdateList()
    {
        Transform UI_Parent = ui_Server_Panel.Find("Background/ServerList/Content");

        GameObject ServerItemPrefab = Config.instance.LoadBundleAsset<GameObject>("gui_intro", "ServerItem");

        GameObject go;

        List<Server> serverList = _controller.ServerList;
        for (int i = 0; i < serverList.Count; i++)
        {
            // Existence is checked by the item name built from the server id.
            Transform transform = UI_Parent.FindChild("ServerItem:" + serverList[i].ServerId);

            if (transform != null)
            {
                // The item at child position i is updated, which is the same item only while the
                // children keep the list's order.
                UI_Parent.GetChild(i).transform.Find("ServerStatus/Text").GetComponent<Text>().text = serverList[i].State;

                Button btn = UI_Parent.GetChild(i).Find("Button").GetComponent<Button>();

                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => { Sound_Button_Play(); });
                btn.onClick.AddListener(() => { Server_Select(); });

                if (serverList[i].IsMaintenance || serverList[i].StateCode == 4)
                {
                    btn.interactable = false;
                }
                else
                {
                    btn.interactable = true;
                }
                continue;
            }

            go = Instantiate(ServerItemPrefab);
            RectTransform t_rectTransform = go.GetComponent<RectTransform>();

            t_rectTransform.SetParent(UI_Parent);
            t_rectTransform.anchoredPosition3D = Vector3.zero;
            t_rectTransform.localScale = Vector3.one;

            t_rectTransform.transform.Find("ServerTitle").GetComponent<Text>().text = string.Format(Config.instance.Dic["A01_TXT_069"], serverList[i].DisplayNo);
            t_rectTransform.transform.Find("ServerName").GetComponent<Text>().text = serverList[i].ServerName;
            t_rectTransform.transform.Find("ServerStatus/Text").GetComponent<Text>().text = serverList[i].State;
            t_rectTransform.transform.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A01_BTN_014"];
            t_rectTransform.name = "ServerItem:" + serverList[i].ServerId;
            Button newBtn = t_rectTransform.Find("Button").GetComponent<Button>();

            newBtn.onClick.RemoveAllListeners();
            newBtn.onClick.AddListener(() => { Sound_Button_Play(); });
            newBtn.onClick.AddListener(() => { Server_Select(); });

            if (serverList[i].IsMaintenance || serverList[i].StateCode == 4)
            {
                newBtn.interactable = false;
            }
            else
            {
                newBtn.interactable = true;
            }
        }

        return true;
    }

    /// <summary>
    /// Parses the server id from the name of the selected button's parent; for example
    /// "ServerItem:12" gives 12. It relies on EventSystem.current having the clicked button
    /// selected.
    /// </summary>
    private void Server_Select()
	{
		int index = int.Parse (EventSystem.current.currentSelectedGameObject.transform.parent.name.Split (':')[1]);

		_controller.SelectServer(index);
	}

    /// <summary>
    /// Fills the recent-server slot, which is the first child of RecentServer, and the lobby's
    /// server title. The server popup is closed even when no server is given.
    /// </summary>
    public void Server_SetServerText(Server lastServerNum)
    {
        if (lastServerNum != null)
        {
			// The slot is renamed with the server id so its button goes through Server_Select like
			// the list items.
			RectTransform recentRect = ui_Server_Panel.FindChild ("Background/RecentServer").GetChild (0).GetComponent<RectTransform> ();

			recentRect.transform.Find ("ServerTitle").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A01_TXT_069"], lastServerNum.DisplayNo);
			recentRect.transform.Find ("ServerName").GetComponent<Text> ().text = lastServerNum.ServerName ;
			recentRect.transform.Find ("ServerStatus/Text").GetComponent<Text> ().text = lastServerNum.State;
			recentRect.transform.Find ("Button/Text").GetComponent<Text> ().text = Config.instance.Dic ["A01_BTN_014"];
			recentRect.name = "ServerItem:" + lastServerNum.ServerId;
			Button btn = recentRect.transform.Find ("Button").GetComponent<Button>();

			btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => { Sound_Button_Play(); });
            btn.onClick.AddListener(() => { Server_Select(); });

            if (lastServerNum.IsMaintenance || lastServerNum.StateCode == 4)
            {
                btn.interactable = false;
            }
            else
            {
                btn.interactable = true;
            }
            ui_MainLobby_Panel.FindChild("Server/Title/Text").GetComponent<Text>().text = lastServerNum.ServerName;
        }
        Server_Close();
    }

	/// <summary>
	/// CalraroServer version: Id serves as both the display number and the parsed id, and the
	/// button's interactable state is left as it was.
	/// </summary>
	public void Server_SetServerText(CalraroServer lastServerNum)
	{
		if(lastServerNum != null)
		{
			RectTransform recentRect = ui_Server_Panel.FindChild ("Background/RecentServer").GetChild (0).GetComponent<RectTransform> ();

			recentRect.transform.Find ("ServerTitle").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A01_TXT_069"], lastServerNum.Id);
			recentRect.transform.Find ("ServerName").GetComponent<Text> ().text = lastServerNum.Name;
			recentRect.transform.Find ("ServerStatus/Text").GetComponent<Text> ().text = lastServerNum.State;
			recentRect.transform.Find ("Button/Text").GetComponent<Text> ().text = Config.instance.Dic ["A01_BTN_014"];
			recentRect.name = "ServerItem:" + lastServerNum.Id;
			Button btn = recentRect.transform.Find ("Button").GetComponent<Button>();

			btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => { Sound_Button_Play(); });
            btn.onClick.AddListener(() => { Server_Select(); });

			ui_MainLobby_Panel.FindChild ("Server/Title/Text").GetComponent<Text> ().text = lastServerNum.Name;
		}
		Server_Close();
	}

    private void Config_Open()
	{
		SetOperation (IntroOperation.Config);
		ui_Config_Panel.gameObject.SetActive (true);
	}

	private void Config_Close()
	{
		ui_Config_Panel.gameObject.SetActive (false);
	}

	private void Config_Dispose()
	{
		DestroyImmediate(ui_Config_Panel.gameObject);
		ui_Config_Panel = null;
		ui_Config_Panel_Sound = null;
		ui_Config_Panel_Graphic = null;
		ui_Config_Button_Close = null;
		ui_Config_Toggle_Sound0 = null;
		ui_Config_Toggle_Sound1 = null;
		ui_Config_Toggle_Graphic0 = null;
		ui_Config_Toggle_Graphic1 = null;
		ui_Config_Toggle_Graphic2 = null;
		ui_Config_Toggle_Graphic3 = null;
	}

	/// <summary>
	/// Saves the choice, then starts or pauses the track that belongs to the current stage: main
	/// before character select, select after.
	/// </summary>
	private void Config_SetBGMSound(bool isOn)
	{
		PlayerPrefs.SetInt("BackgroundSoundId", isOn ? 1 : 0);

		if(isOn)
		{
			// Sound_BGM_Play restarts only when nothing is playing and then jumps to 3.5 s into
			// the track.
			if(isMainSound)
				Sound_BGM_Play();
			else
				Sound_SelectBGM_Play();
		}
		else
		{
			if(isMainSound)
				Sound_MainBGM_Stop();
			else
				Sound_SelectBGM_Stop();
		}
	}

	private void Config_SetSfxSound(bool isOn)
	{
		PlayerPrefs.SetInt("SfxSoundId", isOn ? 1 : 0);
	}

	/// <summary>
	/// Only stores the level; the intro's QualitySettings are not changed here.
	/// </summary>
	private void Config_SetGraphicQuality(int qualityLevel)
	{
		if (PlayerPrefs.GetInt ("QualityLevelId") != qualityLevel)
			PlayerPrefs.SetInt ("QualityLevelId", qualityLevel);
	}

	public void Advertising_Init(List<string> urls)
	{
	}

	private void Advertising_Dispose()
	{
		DestroyImmediate(ui_Advertising_Panel.gameObject);
		ui_Advertising_Panel = null;
	}

	/// <summary>
	/// Only mode 100 passes this on to the controller.
	/// </summary>
	public void OpenIntro()
	{
        Debug.Log("[Intro] OpenIntro() \n\n");

        if (Config.instance.CurrentMode == 100)
            _controller.OpenIntro();
    }

	/// <summary>
	/// Opens the create screen. It resets the choices, blocks input for two seconds, creates all
	/// three classes parked off stage and then selects Mercenary.
	/// </summary>
	public void CharacterCreate_Open(bool isCameraAnim)
	{
		SetOperation (IntroOperation.Animation);

		introData.Reset ();
		StartCoroutine (CharacterCreate_ClickedBlock ());

		// CharacterCreate_ObjectCreate_All returns true whenever it completes, so the panel always
		// opens.
		if (CharacterCreate_ObjectCreate_All ()) {
            ui_CharacterCreate_InputField_Name.text = String.Empty;
			introCamera.gameObject.SetActive (true);
			ui_CharacterCreate_Panel.gameObject.SetActive (true);

            // Because Reset cleared the class choice, the job select below takes its first-time
            // branch, with both side panels sliding in; with isCameraAnim the character animation
            // waits 0.8 s.
            if (isCameraAnim)
                CharacterCreate_JobSelect(GalmerelCharacter.Mercenary, 0.8f);
            else
                CharacterCreate_JobSelect(GalmerelCharacter.Mercenary);
		}
	}

	/// <summary>
	/// The first opening slides both side panels in from the edges after 0.2 s. A class change only
	/// slides the right panel back in.
	/// </summary>
	IEnumerator CharacterCreate_Open_UIAnimation(bool isfirst)
	{
		if (isfirst)
		{
			ui_CharacterCreate_Panel_Left.localPosition = new Vector3(-500f, 0f, 0f);
			ui_CharacterCreate_Panel_Right.localPosition = new Vector3(700f, 0f, 0f);

			yield return new WaitForSeconds(0.2f);

			ui_CharacterCreate_Panel_Left.DOLocalMove(Vector3.zero, 0.3f);
			ui_CharacterCreate_Panel_Right.DOLocalMove(Vector3.zero, 0.25f);
		}
		else
		{
			ui_CharacterCreate_Panel_Right.localPosition = new Vector3(700f, 0f, 0f);

			yield return new WaitForSeconds(0.2f);

			ui_CharacterCreate_Panel_Right.DOLocalMove(Vector3.zero, 0.25f);
		}
	}

	/// <summary>
	/// Input is off for two seconds, and the state stays Animation until the end, so Escape cannot
	/// close the screen during the opening.
	/// </summary>
	IEnumerator CharacterCreate_ClickedBlock()
	{
		mEventSystem.enabled = false;

		yield return new WaitForSeconds (2f);

		SetOperation (IntroOperation.CharacterCreate);

		mEventSystem.enabled = true;
	}

    /// <summary>
    /// Without any characters, Back returns to the lobby and sets isTransform_CreateCharacter in
    /// Config; otherwise it returns to the select screen.
    /// </summary>
    private void CharacterCreate_Close()
	{
		if (Config.instance.CharacterList.Count == 0) {
            Config.instance.isTransform_CreateCharacter = true;
            if (CharacterCreate_Reset())
            {
                ui_CharacterCreate_Panel.gameObject.SetActive(false);
                MainLobby_Open();
            }
        }else
        { 
            if (CharacterCreate_Reset())
            {
                ui_CharacterCreate_Panel.gameObject.SetActive(false);
                CharacterSelect_Open(false);
            }
        }
	}

	/// <summary>
	/// Hides the stats and face panels of every class and destroys the three slots. It returns true
	/// in every case.
	/// </summary>
	private bool CharacterCreate_Reset()
	{
		CharacterCreate_ChangeImage(GalmerelCharacter.Mercenary, false);
		CharacterCreate_ChangeImage(GalmerelCharacter.Acrobat, false);
		CharacterCreate_ChangeImage(GalmerelCharacter.Magician, false);

		for (int i = 0; i < CharacterNumber; i++)
		{
			introCharacters[i].Dispose();
		}
		return true;
	}

	private void CharacterCreate_Dispose()
	{
		DestroyImmediate(ui_CharacterCreate_Panel.gameObject);
		ui_CharacterCreate_Panel = null;
		ui_CharacterCreate_Panel_Left = null;
		ui_CharacterCreate_Panel_Right = null;
		ui_CharacterCreate_Transform_Faces = null;
		ui_CharacterCreate_Button_JobsSelect = null;
		ui_CharacterCreate_Button_FacesSelect = null;
		ui_CharacterCreate_Button_Create = null;
		ui_CharacterCreate_Button_Back = null;
		ui_CharacterCreate_Image_Stets = null;
		ui_CharacterCreate_InputField_Name = null;
		ui_CharacterCreate_Text_Description = null;
		ui_CharacterCreate_Text_Name = null;
	}

	/// <summary>
	/// Does nothing when the class is already selected.
	/// </summary>
	private void CharacterCreate_JobSelect(GalmerelCharacter characterId, float delay=0f)
	{
		GalmerelCharacter oldCharacterId = introData.CharacterCreate_SelectNumber_Character;

		// On a class change the old class is parked and its panels hidden, and the animation plays
		// with no delay. On the first choice the delay argument is used and both UI panels slide
		// in.
		if (!oldCharacterId.Equals(characterId))
		{
			if (!oldCharacterId.Equals(GalmerelCharacter.None))
			{
				SetTransform_Character(oldCharacterId, false);
				CharacterCreate_ChangeImage(oldCharacterId, false);

				StartCoroutine (CharacterCreate_CharacterAnimation (characterId, 0f));
				StartCoroutine(CharacterCreate_Open_UIAnimation(false));
			}
			else
			{
				StartCoroutine(CharacterCreate_Open_UIAnimation(true));
				StartCoroutine (CharacterCreate_CharacterAnimation (characterId, delay));
			}

			oldCharacterId = characterId;

			introData.CharacterCreate_SelectNumber_Character = oldCharacterId;
			SetTransform_Character(oldCharacterId, true);
			CharacterCreate_ChangeImage(oldCharacterId, true);
			CharacterCreate_ChangeText(oldCharacterId);

			// The face choice is cleared first so FaceSelect treats Face2 as a change and redraws
			// that class's face buttons. For example Mercenary to Magician parks Mercenary and
			// shows Magician with face 2 highlighted.
			introData.CharacterCreate_SelectNumber_Face = CharacterFaces.None;
			CharacterCreate_FaceSelect(oldCharacterId, CharacterFaces.Face2);
		}
	}

	/// <summary>
	/// After the delay, plays the class's pose trigger ("skill1" for Mercenary, "win" for the
	/// others), attaches a fresh copy of the create effect to the character and plays its voice.
	/// </summary>
	IEnumerator CharacterCreate_CharacterAnimation(GalmerelCharacter characterId,float delay)
	{
		yield return new WaitForSeconds (delay);

		int id = (int)characterId;

		switch (characterId) {
		case GalmerelCharacter.Mercenary:
			introCharacters [id].animator.SetTrigger("skill1");
			break;
		case GalmerelCharacter.Acrobat:
			introCharacters [id].animator.SetTrigger("win");
			break;
		case GalmerelCharacter.Magician:
			introCharacters [id].animator.SetTrigger("win");
			break;
		}

		// prefab_characterSelect_Fx is overwritten on each call. Earlier copies stay as children
		// of their characters and are destroyed along with them.
		introResources.prefab_characterSelect_Fx = Instantiate(introResources.prefab_CharacterCreate_FX);
		introResources.prefab_characterSelect_Fx.SetActive(false);
		introResources.prefab_characterSelect_Fx.transform.parent = introCharacters[id].transform.transform;
		introResources.prefab_characterSelect_Fx.transform.localPosition = Vector3.zero;
		introResources.prefab_characterSelect_Fx.transform.localEulerAngles = Vector3.zero;
		introResources.prefab_characterSelect_Fx.transform.localScale = Vector3.one;
		introResources.prefab_characterSelect_Fx.SetActive(true);
		Sound_SelectedCharacter_Play(id);
	}

	private void CharacterCreate_ChangeText(GalmerelCharacter characterId)
	{
		ui_CharacterCreate_Text_Name.text = Config.instance.DefaultCharacterList[(int)characterId].Name;
		ui_CharacterCreate_Text_Description.text = Config.instance.DefaultCharacterList[(int)characterId].Description;
	}

	/// <summary>
	/// Shows or hides a class's stats and face panels and switches raycasts on its job button.
	/// </summary>
	private void CharacterCreate_ChangeImage(GalmerelCharacter characterId, bool isActive)
	{
		int index = (int)characterId;

		ui_CharacterCreate_Image_Stets[index].gameObject.SetActive(isActive);
		ui_CharacterCreate_Transform_Faces[index].gameObject.SetActive(isActive);
		// The active class's job button stops receiving clicks, so it cannot be chosen again while
		// selected.
		GetSafeComponent<Image>(ui_CharacterCreate_Button_JobsSelect[index].gameObject).raycastTarget = !isActive;
	}

	/// <summary>
	/// Highlights the chosen face and dims the others to alpha 150 of 255, showing the check mark
	/// only on the choice. The chosen face stops receiving clicks.
	/// </summary>
	private void CharacterCreate_FaceSelect(GalmerelCharacter characterId, CharacterFaces faceId)
	{
		CharacterFaces oldFaceId = introData.CharacterCreate_SelectNumber_Face;

		if(!oldFaceId.Equals(faceId))
		{
			for(CharacterFaces i = CharacterFaces.Face1; i < CharacterFaces.Max; i++)
			{
				Image faceImage = GetSafeComponent<Image>(ui_CharacterCreate_Button_FacesSelect[(int)characterId * CharacterFaceNumber + (int)i].transform);

				if (i.Equals(faceId))
				{
					faceImage.raycastTarget = false;
					faceImage.color = new Color32(255, 255, 255, 255);
					GetSafeComponent<Transform>(ui_CharacterCreate_Button_FacesSelect[(int)characterId * CharacterFaceNumber + (int)i].transform, "Frame/CheakMark").gameObject.SetActive(true);
				}
				else
				{
					faceImage.raycastTarget = true;
					faceImage.color = new Color32(255, 255, 255, 150);
					GetSafeComponent<Transform>(ui_CharacterCreate_Button_FacesSelect[(int)characterId * CharacterFaceNumber + (int)i].transform, "Frame/CheakMark").gameObject.SetActive(false);
				}
			}
			
			// Set Data
			oldFaceId = faceId;
			introData.CharacterCreate_SelectNumber_Face = oldFaceId;
		}
	}

	/// <summary>
	/// Checks in order: no spaces, length, banned words, the configured name pattern. The first
	/// failing check shows its message and stops.
	/// </summary>
	public void CharacterCreate_Create()
	{
		// Both the full-width ideographic space and the ASCII space are rejected outright.
		if (ui_CharacterCreate_InputField_Name.text.IndexOf("　") > -1 || ui_CharacterCreate_InputField_Name.text.IndexOf(" ") > -1) {
			MessageLog_Open (Config.instance.Dic ["A01_TXT_071"]);
			return;
		}
		// After the check above no ASCII space remains, so strVal equals the typed text.
		string strVal = ui_CharacterCreate_InputField_Name.text.Replace (" ", string.Empty);

		// A name is allowed 2 to 8 characters, so "ab" passes and a 9-character name is rejected.
		if (strVal.Length < 2 || strVal.Length > 8) {
			MessageLog_Open (Config.instance.Dic ["A01_TXT_033"]);
			return;
		}

        // ContainsBanWord matches case-insensitive substrings anywhere in the name.
        if (ContainsBanWord(Config.instance.NameBanWordList, strVal))
        {
            MessageLog_Open(Config.instance.Dic["A01_TXT_060"]);
			return;
		}

        // The pattern comes from the game config and is compiled on each attempt.
        Regex r = new Regex(Config.instance.GameConfig.NameRegex);

        if (!r.IsMatch(strVal)) 
        {
            MessageLog_Open(Config.instance.Dic["A01_TXT_076"]);
            return;
        }

        SimpleLoading_Open();

		introData.CharacterCreate_SelectNumber_Name = ui_CharacterCreate_InputField_Name.text;
        // Class and face are sent one-based: Acrobat with Face2 is sent as (2, 2).
        _controller.CreateCharacter((int)introData.CharacterCreate_SelectNumber_Character + 1, (int)introData.CharacterCreate_SelectNumber_Face + 1, introData.CharacterCreate_SelectNumber_Name);
    }

    /// <summary>
    /// A created character goes straight into the game through CharacterSelect_GameStart, skipping
    /// the select screen.
    /// </summary>
    public void CharacterCreate_Create_Succese()
    {
        Config.instance.SendTrackEvent("Create_character");
        CharacterSelect_GameStart();
        SimpleLoading_Close();
    }

	/// <summary>
	/// Result codes 101, 102 and 103 each wrap their own message in the A01_TXT_031 format; any
	/// other code uses a general one.
	/// </summary>
	public void CharacterCreate_Create_Failed (int nRes) {
        SimpleLoading_Close();

        switch (nRes)
        {
            case(101):
                MessageLog_Open(string.Format(Config.instance.Dic["A01_TXT_031"], Config.instance.Dic["A01_TXT_076"]));
                break;
            case(102):
                MessageLog_Open(string.Format(Config.instance.Dic["A01_TXT_031"], Config.instance.Dic["A01_TXT_032"]));
                break;
            case(103):
                MessageLog_Open(string.Format(Config.instance.Dic["A01_TXT_031"], Config.instance.Dic["A01_TXT_068"]));
                break;
            default:
                MessageLog_Open(string.Format(Config.instance.Dic["A01_TXT_031"], Config.instance.Dic["A01_TXT_067"]));
                break;
        }
	}

	/// <summary>
	/// Rebuilds the select screen for the page holding Config.instance.SelectedIndex, or opens the
	/// create screen when there are no characters.
	/// </summary>
	public void CharacterSelect_Open(bool isCameraAnim, bool pageChange = false)
	{
		if (Config.instance.CharacterList.Count > 0)
		{
            // Index of the last page. With 7 characters it is (7 - 1) / 3 = 2, that is three
            // pages.
            int slotMaxNum = (Config.instance.CharacterList.Count - 1) / SlotPerPage;

            // The page is taken from the selected index: index 4 is on page 1.
            m_nSlotPageNum = Config.instance.SelectedIndex / SlotPerPage;

            // With more than three characters, the pager appears with a label such as "2/3", Prev
            // and Next are hidden at the ends, and the create slots are hidden.
            if (Config.instance.CharacterList.Count > SlotPerPage)
            {
                ui_CharacterSelect_Page.gameObject.SetActive(true);
                ui_CharacterSelect_Text_SlotLabel.text = String.Format("{0}/{1}", m_nSlotPageNum + 1, slotMaxNum + 1);

                if (m_nSlotPageNum <= 0)
                    ui_CharacterSelect_Button_Prev.gameObject.SetActive(false);
                else
                    ui_CharacterSelect_Button_Prev.gameObject.SetActive(true);

                if (m_nSlotPageNum >= slotMaxNum)
                    ui_CharacterSelect_Button_Next.gameObject.SetActive(false);
                else
                    ui_CharacterSelect_Button_Next.gameObject.SetActive(true);

                for (int i = 0; i < SlotPerPage; ++i)
                {
                    ui_CharacterSelect_Button_Create[i].gameObject.SetActive(false);
                }
            }
            else
            {
                ui_CharacterSelect_Page.gameObject.SetActive(false);

                // With three or fewer characters, each empty slot offers creation: one character
                // shows the create buttons in slots 2 and 3.
                for (int i = Config.instance.CharacterList.Count; i < SlotPerPage; ++i)
                {
                    ui_CharacterSelect_Button_Create[i].gameObject.SetActive(true);
                }
            }

			SetOperation (IntroOperation.Animation);
			StartCoroutine (CharacterSelect_ClickedBlock ());

            // Paging keeps the selection data; a fresh opening clears it.
            if (!pageChange)
                introData.Reset ();
            
			introCamera.gameObject.SetActive (true);
			ui_CharacterSelect_Panel.gameObject.SetActive (true);

            int baseIdx = m_nSlotPageNum * SlotPerPage;
            // maxIdx is the last list index shown on this page. With 7 characters on page 2, base
            // is 6 and one remains, so maxIdx is 6.
            int maxIdx = Config.instance.CharacterList.Count - baseIdx > 3 ? baseIdx + 2 : Config.instance.CharacterList.Count - 1;

            // When the page is not full, the slots after maxIdx % 3 are hidden. In the example 6 %
            // 3 = 0 hides Character2 and Character3. Slots that hold a character are switched on
            // by CharacterSelect_Open_InitData.
            if (maxIdx % 3 != 2)
            {
                for (int i = maxIdx % 3 + 1; i < SlotPerPage; i++)
                {
                    ui_CharacterSelect_Panel.Find("RightPanel/Character/Character" + (i+1)).gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < SlotPerPage; i++)
                {
                    ui_CharacterSelect_Panel.Find("RightPanel/Character/Character" + (i+1)).gameObject.SetActive(true);
                }
            }
			
            // The previous page's characters are destroyed before the new page's instances fill
            // the same slots.
            if (pageChange)
            {
                for (int i = 0; i < SlotPerPage; ++i)
                    introCharacters[i].Dispose();
            }


            // Stops at the first slot past the end of the list, so a page holding one character
            // fills only slot 0.
            for (int i = 0; i < SlotPerPage; i++)
            {
                //Character slot upper isempty
                if (m_nSlotPageNum * SlotPerPage + i >= Config.instance.CharacterList.Count)
                    break;

                // The template is chosen by CharacterId - 1, so class 1 uses Player01.
                introCharacters[i].SetGameObject(Instantiate(introResources.prefab_character[Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CharacterId - 1]));
                introCharacters[i].equipment.Init(Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CharacterId);
                introCharacters[i].equipment.SetBroom(false, Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].MountTierId);
				// A visible costume replaces the gear look; otherwise every piece of equipped gear
				// is applied with its enchant level.
				if (Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CostumeId > 0 && Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CostumeVisible)
				{
                    introCharacters[i].equipment.SetCharacterIdx(Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CharacterId);
					introCharacters[i].equipment.SetCostume(Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CostumeId, Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].EquippedHeroGearList);
				}
				else
				{
					introCharacters[i].equipment.Init(Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CharacterId);
					for(int j = 0; j < Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].EquippedHeroGearList.Count; j++)
					{
						EquippedHeroGear eHeroGear = Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].EquippedHeroGearList[j];
						introCharacters[i].equipment.ChangeEquipment(eHeroGear.SlotId, eHeroGear.HeroGear.GearId, eHeroGear.HeroGear.EnchantLevel);
					}
				}
				introCharacters[i].animator.SetBool("change", false);
                // Each character gets its class effect at the stage pose and is parked until it is
                // selected.
                introCharacters[i].SetFx(Instantiate(introResources.prefab_character_fx[Config.instance.CharacterList[m_nSlotPageNum * SlotPerPage + i].CharacterId - 1]));
                introCharacters[i].fx.transform.localPosition = CharacterPosition;
                introCharacters[i].fx.transform.localEulerAngles = CharacterRotation;
                introCharacters[i].fx.transform.localScale = CharacterScale;

                SetTransform_Character(i, false);
                CharacterSelect_Open_InitData(i, m_nSlotPageNum * SlotPerPage + i);
			}
			StartCoroutine(CharacterSelect_Open_UIAnimation());

            // Selecting the saved index moves that character to the stage; with isCameraAnim its
            // animation waits 0.8 s.
            if (isCameraAnim)
                CharacterSelect_SelectCharacter(Config.instance.SelectedIndex, 0.8f, pageChange);
            else
                CharacterSelect_SelectCharacter(Config.instance.SelectedIndex, pageChange: pageChange);
		}
		else
		{
			// With no characters at all the create screen opens, with its delayed animation.
			CharacterCreate_Open(true);
			return;
		}
	}

	/// <summary>
	/// Fills a slot's face image, class name, nickname and level, then shows the slot.
	/// </summary>
	private void CharacterSelect_Open_InitData(int slotIndex, int characterIndex)
	{
        // The sprite path pads class and face to two digits: class 2, face 3 reads
        // "Image/img_face_02_03".
        ui_CharacterSelect_Image_CharactersSelect[slotIndex].sprite = GetSafeComponent<Image>(introResoucesBox.FindChild(String.Format("Image/img_face_{0:00}_{1:00}", Config.instance.CharacterList[characterIndex].CharacterId, Config.instance.CharacterList[characterIndex].FaceId))).sprite;
        GetSafeComponent<Text>(ui_CharacterSelect_Button_Characters[slotIndex].transform, "Job").text = Config.instance.DefaultCharacterList[Config.instance.CharacterList[characterIndex].CharacterId - 1].Name;
        GetSafeComponent<Text>(ui_CharacterSelect_Button_Characters[slotIndex].transform, "NickName").text = Config.instance.CharacterList[characterIndex].Name;
		GetSafeComponent<Text>(ui_CharacterSelect_Button_Characters[slotIndex].transform, "Level").text = "Lv." + Config.instance.CharacterList[characterIndex].TotalLevel;
        ui_CharacterSelect_Image_CharactersSelect[slotIndex].gameObject.SetActive(true);
	}

	IEnumerator CharacterSelect_Open_UIAnimation()
	{
		ui_CharacterSelect_Panel_Right.localPosition = new Vector3(700f, 0f, 0f);

		yield return new WaitForSeconds(0.2f);

		ui_CharacterSelect_Panel_Right.DOLocalMove(Vector3.zero, 0.25f);
	}
			
	/// <summary>
	/// Same two-second input lock as the create screen, ending in the CharacterSelect state.
	/// </summary>
	IEnumerator CharacterSelect_ClickedBlock()
	{
		mEventSystem.enabled = false;

		yield return new WaitForSeconds (2f);

		SetOperation (IntroOperation.CharacterSelect);

		mEventSystem.enabled = true;
	}

	/// <summary>
	/// Clearing m_bOpenAlert makes the next ReStatrt skip its alert while the lobby reopens.
	/// </summary>
	public void CharacterSelect_Close()
	{
        m_bOpenAlert = false;
		if (CharacterSelect_Reset())
		{
			ui_CharacterSelect_Panel.gameObject.SetActive(false);
			MainLobby_Open ();
		}
	}

	/// <summary>
	/// Hides the selection effects, destroys the slot characters, and clears and hides every slot
	/// image and create button. It returns true in every case.
	/// </summary>
	public bool CharacterSelect_Reset()
	{
        for (int i = 0; i < ui_CharacterSelect_Image_CharactersSelect.Length; i++)
        {
            ui_CharacterSelect_Image_CharactersSelect[i].transform.FindChild("SelectFX").gameObject.SetActive(false);
        }

		for (int i = 0; i < introCharacters.Length; i++)
		{
			if (introCharacters[i] != null)
			{
				introCharacters[i].Dispose();
			}
		}

		for (int i = 0; i < SlotPerPage; ++i)
		{
			ui_CharacterSelect_Image_CharactersSelect[i].sprite = null;
			ui_CharacterSelect_Image_CharactersSelect[i].gameObject.SetActive(false);
			ui_CharacterSelect_Button_Create[i].gameObject.SetActive(false);
		}
		return true;
	}

	private void CharacterSelect_Dispose()
	{
		DestroyImmediate(ui_CharacterSelect_Panel.gameObject);
		ui_CharacterSelect_Panel = null;
		ui_CharacterSelect_Panel_Delete = null;
		ui_CharacterSelect_Panel_Right = null;
		ui_CharacterSelect_Transform_Baner = null;
		ui_CharacterSelect_Button_OpenDeletePopup = null;
		ui_CharacterSelect_Button_GameStart = null;
		ui_CharacterSelect_Button_Delete = null;
		ui_CharacterSelect_Button_Create = null;
		ui_CharacterSelect_Button_CloseDeletePopup = null;
		ui_CharacterSelect_Button_Characters = null;
		ui_CharacterSelect_Button_Back = null;
		ui_CharacterSelect_Image_CharactersSelect = null;
		ui_CharacterSelect_InputField_Delete = null;
	}

    /// <summary>
    /// characterIndex is a full CharacterList index; only its slot, index % 3, is stored. Index 4
    /// becomes slot 1.
    /// </summary>
    private void CharacterSelect_SelectCharacter(int characterIndex, float delay=0f, bool pageChange = false)
	{
        int oldCharacterId = introData.CharacterSelect_SelectNumber_Character;

        // A repeat click on the selected slot does nothing, unless pageChange forces a redraw
        // after paging.
        if (!oldCharacterId.Equals(characterIndex % SlotPerPage) || pageChange)
		{
            if (!oldCharacterId.Equals(-1))
            {
                CharacterSelect_SelectFX(oldCharacterId % SlotPerPage, false);
                SetTransform_Character(oldCharacterId % SlotPerPage, false);
            }

            // The previous slot was parked first, so only one character stands on the stage.
            introData.CharacterSelect_SelectNumber_Character = characterIndex % SlotPerPage;

            Config.instance.SelectedPlayCharacter = Config.instance.CharacterList[characterIndex];

            SetTransform_Character(characterIndex % SlotPerPage, true);
            CharacterSelect_SelectFX(characterIndex % SlotPerPage, true);

            StartCoroutine(CharacterSelect_CharacterAnimation(characterIndex, delay));
        }
	}

	/// <summary>
	/// characterId is a list index: its class picks the trigger and voice, and index % 3 picks the
	/// slot that receives the effect.
	/// </summary>
	IEnumerator CharacterSelect_CharacterAnimation(int characterId,float delay)
    {
        yield return new WaitForSeconds(delay);

        // The class is read from the list entry as CharacterId - 1.
        switch ((GalmerelCharacter)(Config.instance.CharacterList[characterId].CharacterId - 1))
        {
            case GalmerelCharacter.Mercenary:
                introCharacters[characterId % SlotPerPage].animator.SetTrigger("skill1");
                break;
            case GalmerelCharacter.Acrobat:
                introCharacters[characterId % SlotPerPage].animator.SetTrigger("win");
                break;
            case GalmerelCharacter.Magician:
                introCharacters[characterId % SlotPerPage].animator.SetTrigger("win");
                break;
        }

        // Same effect spawning as on the create screen, attached to this slot's character.
        introResources.prefab_characterSelect_Fx = Instantiate(introResources.prefab_CharacterCreate_FX);
        introResources.prefab_characterSelect_Fx.SetActive(false);
        introResources.prefab_characterSelect_Fx.transform.parent = introCharacters[characterId % SlotPerPage].transform.transform;
        introResources.prefab_characterSelect_Fx.transform.localPosition = Vector3.zero;
        introResources.prefab_characterSelect_Fx.transform.localEulerAngles = Vector3.zero;
        introResources.prefab_characterSelect_Fx.transform.localScale = Vector3.one;
        introResources.prefab_characterSelect_Fx.SetActive(true);
        Sound_SelectedCharacter_Play(Config.instance.CharacterList[characterId].CharacterId - 1);
    }

    private void CharacterSelect_SelectFX(int characterId, bool isActive)
    {
        ui_CharacterSelect_Image_CharactersSelect[characterId].transform.FindChild("SelectFX").gameObject.SetActive(isActive);
    }

	/// <summary>
	/// Stores the full list index of the character to delete and clears the confirmation input.
	/// </summary>
	private void CharacterSelect_DeletePopup_Open(int characterIndex)
	{
		SetOperation (IntroOperation.CharacterDelete);
		introData.CharacterSelect_SelectDeleteNumber_Character = characterIndex;

		ui_CharacterSelect_Panel_Delete.gameObject.SetActive(true);
		ui_CharacterSelect_InputField_Delete.text = String.Empty;
	}

	/// <summary>
	/// Goes back to the state the dialog was opened from and clears the pending index.
	/// </summary>
	private void CharacterSelect_DeletePopup_Close()
	{
		CurrentOperation = PreviousOperation;
		introData.CharacterSelect_SelectDeleteNumber_Character = -1;
		ui_CharacterSelect_Panel_Delete.gameObject.SetActive(false);
	}

	/// <summary>
	/// Deletion is sent only when the typed text equals the localized confirmation word; otherwise
	/// an error message appears and the dialog stays open.
	/// </summary>
	private void CharacterSelect_Delete()
	{
		// The dialog closes right after the request. The result arrives later through
		// CharacterSelect_Delete_Sucesse.
		if (ui_CharacterSelect_InputField_Delete.text.Equals(Config.instance.Dic["A01_TXT_035"]))
		{
			_controller.DeleteCharacter(Config.instance.CharacterList[introData.CharacterSelect_SelectDeleteNumber_Character].CharacterAccountId);
			CharacterSelect_DeletePopup_Close();
		}
		else
		{
			MessageLog_Open(Config.instance.Dic["A01_TXT_034"]);
		}
	}

	/// <summary>
	/// When the last character has been deleted the create screen opens, without the alert on the
	/// next ReStatrt; otherwise the select screen is rebuilt.
	/// </summary>
	public void CharacterSelect_Delete_Sucesse()
	{
        if (Config.instance.CharacterList.Count == 0)
        {
            m_bOpenAlert = false;
            if (CharacterSelect_Reset())
            {
                ui_CharacterSelect_Panel.gameObject.SetActive(false);
                CharacterCreate_Open(false);
            }
        }
        else if (CharacterSelect_Reset())
        {
            CharacterSelect_Open(false);
        }
    }

	public void CharacterSelect_Delete_Failed()
	{
    }

	/// <summary>
	/// An empty-slot click clears the select screen and opens the create screen without the delayed
	/// animation.
	/// </summary>
	private void CharacterSelect_OpenCreate()
	{
		if (CharacterSelect_Reset())
		{
			ui_CharacterSelect_Panel.gameObject.SetActive(false);
			CharacterCreate_Open (false);
		}
	}

	/// <summary>
	/// A block status of 2 shows an alert and stops; 0, 1 and any other value continue.
	/// </summary>
	private void CharacterSelect_GameStart()
	{
        switch(Config.instance.SelectedPlayCharacter.IsBlocked()){
            case 0:
            case 1:
                break;
            case 2:
                Alert(Config.instance.Dic["A01_TXT_072"], Config.instance.Dic["A04_BTN_016"], null);
                return;
        }

        // The banner shown is "Character" plus the class id, 1 to 3, of the entry at
        // SelectedIndex.
        CharacterSelect_CharacterBaner_Open(Config.instance.CharacterList[Config.instance.SelectedIndex].CharacterId);
        _controller.AccountHeroInfo();
        Config.instance.LoginTime = Config.instance.GameConfig.GetCurrentServerTime();
        Config.instance.StartTime = Time.realtimeSinceStartup;
        // Records the server's display number and the character account for crash reports, then
        // registers the log callback.
        RaygunInit.SetRaygunClientUser(_controller.SelectedServer.DisplayNo, Config.instance.SelectedPlayCharacter.CharacterAccountId);
        RaygunInit.RegisterLogCallBack();
	}

	/// <summary>
	/// Activates the banner child for the given class id.
	/// </summary>
	private void CharacterSelect_CharacterBaner_Open(int characterId)
	{
		Debug.Log(characterId);
		ui_CharacterSelect_Transform_Baner.FindChild ("Character" + characterId).gameObject.SetActive(true);
	}

	/// <summary>
	/// Fills a create-screen slot with a fixed showcase of the class: template, effect, set
	/// equipment at enchant level 15 and its pet, all parked off stage. It returns true in every
	/// case.
	/// </summary>
	private bool CharacterCreate(GalmerelCharacter characterId)
	{
		int id = (int)characterId;

		introCharacters[id].SetGameObject(Instantiate(introResources.prefab_character[id]));
		introCharacters[id].SetFx(Instantiate(introResources.prefab_character_fx[(int)characterId]));
		introCharacters[id].fx.transform.localPosition = CharacterPosition;
		introCharacters[id].fx.transform.localEulerAngles = CharacterRotation;
		introCharacters[id].fx.transform.localScale = CharacterScale;

        // The equipment component takes the one-based class id.
        introCharacters[id].equipment.SetCharacterIdx(id+1);
		switch (characterId)
		{
			case GalmerelCharacter.Mercenary:
				//Equip 

				introCharacters[id].equipment.ChangeEquipment(6, 1008, 15);
				introCharacters[id].equipment.ChangeEquipment(7, 7015, 15);
				introCharacters[id].equipment.ChangeEquipment(8, 8022, 15);
				introCharacters[id].equipment.ChangeEquipment(9, 9022, 15);
				introCharacters[id].equipment.ChangeEquipment(10, 10022, 15);
				introCharacters[id].equipment.ChangeEquipment(11, 11022, 15);
				// Pets are placed with the class's fixed pose, which acts as a world position
				// because the pets have no parent.
				introCharacters[id].AddPet(Instantiate(introResources.prefab_character_pet[id]));
				introCharacters[id].pet.transform.localPosition = PetPosition_Mercenary;
				introCharacters[id].pet.transform.localEulerAngles = PetRotation_Mercenary;
				introCharacters[id].pet.transform.localScale = PetScale_Mercenary;

				break;
			case GalmerelCharacter.Acrobat:
				//Equip 
				introCharacters[id].equipment.ChangeEquipment(6, 3008, 15);
				introCharacters[id].equipment.ChangeEquipment(8, 8023, 15);
				introCharacters[id].equipment.ChangeEquipment(9, 9023, 15);
				introCharacters[id].equipment.ChangeEquipment(10, 10023, 15);
				introCharacters[id].equipment.ChangeEquipment(11, 11023, 15);
				introCharacters[id].AddPet(Instantiate(introResources.prefab_character_pet[id]));
				introCharacters[id].pet.transform.localPosition = PetPosition_Acrobat;
				introCharacters[id].pet.transform.localEulerAngles = PetRotation_Acrobat;
				introCharacters[id].pet.transform.localScale = PetScale_Acrobat;
				break;
			case GalmerelCharacter.Magician:
				//Equip
				introCharacters[id].equipment.ChangeEquipment(6, 6008, 15);
				introCharacters[id].equipment.ChangeEquipment(8, 8024, 15);
				introCharacters[id].equipment.ChangeEquipment(9, 9024, 15);
				introCharacters[id].equipment.ChangeEquipment(10, 10024, 15);
				introCharacters[id].equipment.ChangeEquipment(11, 11024, 15);
				introCharacters[id].AddPet(Instantiate(introResources.prefab_character_pet[id]));
				introCharacters[id].pet.transform.localPosition = PetPosition_Magician;
				introCharacters[id].pet.transform.localEulerAngles = PetRotation_Magician;
				introCharacters[id].pet.transform.localScale = PetScale_Magician;
				break;
		}

		// The "change" flag is cleared and the slot parked, so nothing shows until a class is
		// chosen.
		introCharacters[id].animator.SetBool("change", false);
		SetTransform_Character(characterId, false);
		return true;
	}

	/// <summary>
	/// Creates the three classes in order; since each call returns true, all three are always
	/// created.
	/// </summary>
	private bool CharacterCreate_ObjectCreate_All()
	{
		return CharacterCreate(GalmerelCharacter.Mercenary) && CharacterCreate(GalmerelCharacter.Acrobat) && CharacterCreate(GalmerelCharacter.Magician);
	}

	/// <summary>
	/// This enum overload also shows or hides the pet, without a null check, so it suits only slots
	/// filled by CharacterCreate, where every class has a pet. The select screen uses the int
	/// overload.
	/// </summary>
	private void SetTransform_Character(GalmerelCharacter characterId, bool isView)
	{
		int id = (int)characterId;

		if (isView)
		{
			if (introCharacters[id].gameObject != null)
			{
				introCharacters[id].transform.Translate();
			}

			if (introCharacters [id].fx != null) {
				introCharacters [id].fx.SetActive (true);
			}

            // The pet is switched on together with the character's effect.
            introCharacters[id].pet.SetActive(true);
        }
		else
		{
			if (introCharacters[id].gameObject != null)
			{
				introCharacters[id].transform.ResetTranslate();
			}

			if (introCharacters [id].fx != null) {
				introCharacters [id].fx.SetActive (false);
			}

            introCharacters[id].pet.SetActive(false);
        }
	}

	/// <summary>
	/// Slot-based variant for the select screen: moves the character and switches its effect, and
	/// does nothing with pets.
	/// </summary>
	private void SetTransform_Character(int characterId, bool isView)
	{
		if (isView)
		{
			if (introCharacters[characterId].gameObject != null)
			{
				introCharacters[characterId].transform.Translate();
			}

			if (introCharacters[characterId].fx != null)
			{
				introCharacters[characterId].fx.SetActive(true);
			}
		}
		else
		{
			if (introCharacters[characterId].gameObject != null)
			{
				introCharacters[characterId].transform.ResetTranslate();
			}

			if (introCharacters[characterId].fx != null)
			{
				introCharacters[characterId].fx.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Fades the main track in from 0 to full volume over 10 seconds; at 4 s the volume is 0.4.
	/// </summary>
	IEnumerator Sound_BGM_VolumeControlPlay()
	{
		BGMBox.volume = 0f;
		BGMBox.clip = MainBGM;
		BGMBox.Play();
		float f = 0;
		while (f < 10f)
		{
			BGMBox.volume = f * 0.1f;
			yield return null;
			f += Time.deltaTime;
		}
		BGMBox.volume = 1f;
	}
	
	/// <summary>
	/// Only starts when nothing is playing, and then skips the first 3.5 seconds of the track.
	/// </summary>
	private void Sound_BGM_Play()
	{
		if (!BGMBox.isPlaying)
		{
			Sound_MainBGM_Play();
			BGMBox.time = 3.5f;
		}
	}

	/// <summary>
	/// Returns early when music is off or the main track is already playing, so repeated calls do
	/// not restart it.
	/// </summary>
	private void Sound_MainBGM_Play()
	{
		if (PlayerPrefs.GetInt("BackgroundSoundId", 1) == 0)
			return;

		if (BGMBox.clip == MainBGM && BGMBox.isPlaying)
			return;

		BGMBox.clip = MainBGM;
		BGMBox.Play();
	}

	/// <summary>
	/// All the stop methods pause the same source, so any one of them pauses whatever clip is
	/// loaded.
	/// </summary>
	private void Sound_MainBGM_Stop()
	{
		BGMBox.Pause();
	}

	private void Sound_IntroBGM_Play()
	{
		if (PlayerPrefs.GetInt("BackgroundSoundId", 1) == 0)
			return;

		BGMBox.clip = IntroBGM;
		BGMBox.Play();
	}

	private void Sound_IntroBGM_Stop()
	{
		BGMBox.Pause();
	}

	private void Sound_SelectBGM_Play()
	{
		if (PlayerPrefs.GetInt("BackgroundSoundId", 1) == 0)
			return;

		if (BGMBox.clip == SelectBGM && BGMBox.isPlaying)
			return;

		BGMBox.clip = SelectBGM;
		BGMBox.Play();
	}

	private void Sound_SelectBGM_Stop()
	{
		BGMBox.Pause();
	}

	/// <summary>
	/// The click sound plays at full volume; with effects off nothing plays.
	/// </summary>
	private void Sound_Button_Play()
	{
		if (PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
			return;

		mAudio.volume = 1f;
		mAudio.PlayOneShot(BasicButtonSound);
	}

	private void Sound_Check_Play()
	{
		if (PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
			return;

		mAudio.volume = 1f;
		mAudio.PlayOneShot(CheckButtonSound);
	}

	/// <summary>
	/// The voice plays at 0.6 volume. The index is the class, 0 to 2.
	/// </summary>
	private void Sound_SelectedCharacter_Play(int characterIdx)
	{
		if (PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
			return;

		mAudio.volume = 0.6f;
		mAudio.PlayOneShot(CharacterSelectSounds[characterIdx]);
	}

	/// <summary>
	/// SetOperation keeps the screen underneath as PreviousOperation so closing the log returns to
	/// it.
	/// </summary>
	public void MessageLog_Open(string text)
	{
		SetOperation (IntroOperation.MessageLog);
		ui_MessageLog_Panel.gameObject.SetActive(true);
		Transform trans = ui_MessageLog_Panel.FindChild("Popup");
		trans.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.4f);
		trans.FindChild ("Text").GetComponent<Text> ().text = text;
	}

	/// <summary>
	/// Restores the state the message was opened over.
	/// </summary>
	private void MessageLog_Close()
	{
		CurrentOperation = PreviousOperation;
		ui_MessageLog_Panel.gameObject.SetActive(false);
	}

	private void MessageLog_Dispose()
	{
		DestroyImmediate(ui_MessageLog_Panel.gameObject);
		ui_MessageLog_Panel = null;
	}

	/// <summary>
	/// Input is switched back on so the modal can be clicked even when a loading overlay had
	/// disabled it.
	/// </summary>
	public void Alert(string message, string buttonText, UnityAction unityAction)
	{
		mEventSystem.enabled = true;
        ModalPanelDetails details = new ModalPanelDetails();
        details.question = message;
        details.button1Details = new EventButtonDetails();
		details.button1Details.buttonTitle = buttonText;
        details.button1Details.action = unityAction;
        ModalPanel.Instance().NewChoice(details);
    }

    /// <summary>
    /// Offers a restart that reloads the first scene. It is shown only when m_bOpenAlert allows it,
    /// and the flag is armed again afterwards.
    /// </summary>
    public void ReStatrt()
    {
        if (m_bOpenAlert)
        {
            Alert(Config.instance.Dic["A01_TXT_074"], Config.instance.Dic["A01_BTN_026"], StartLoadScene);

        }
        m_bOpenAlert = true;
    }

    public void ReTry(string sMsg="")
    {
        Alert(sMsg, "Retry", StartLoadScene);
    }

    /// <summary>
    /// Reloads build index 0, starting the flow from the beginning.
    /// </summary>
    public void StartLoadScene()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Keeps one step of history: open select, then the message log, then close, and the state is
    /// back to CharacterSelect. A second popup opened over the first replaces that history.
    /// </summary>
    private void SetOperation(IntroOperation operation)
	{
		PreviousOperation = CurrentOperation;
		CurrentOperation = operation;
	}

	/// <summary>
	/// Same check as IntroCharacter's helper: it logs when the component is missing and returns the
	/// result anyway.
	/// </summary>
	private T GetSafeComponent<T>(GameObject obj)
	{
		var component = obj.GetComponent<T>();
		if (component.Equals(null))
		{
			Debug.LogError ("Expected to find component of type " + typeof(T) + " but found none", obj);
		}
		return component;
	}

	private T GetSafeComponent<T>(Transform obj)
	{
		var component = obj.GetComponent<T>();
		if (component.Equals(null))
		{
			Debug.LogError ("Expected to find component of type " + typeof(T) + " but found none", obj);
		}
		return component;
	}

	/// <summary>
	/// Looks up a child by path, then its component. A missing child makes GetComponent throw
	/// before the check is reached.
	/// </summary>
	private T GetSafeComponent<T>(Transform obj, string childName)
	{
		var component = obj.FindChild(childName.ToString()).GetComponent<T>();
		if (component.Equals(null))
		{
			Debug.LogError ("Expected to find component of type " + typeof(T) + " but found none / "+ typeof(T) + " Finding : " + obj.name.ToString() + "/" + childName.ToString(), obj);
		}
		return component;
	}


	/// <summary>
	/// Transparent overlay: it blocks clicks by disabling the EventSystem without darkening the
	/// screen.
	/// </summary>
	public void SimpleLoading_Open()
	{
		mEventSystem.enabled = false;
		ui_SimpleLoading_Panel.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
		ui_SimpleLoading_Panel.gameObject.SetActive(true);
	}

	/// <summary>
	/// The bool is not read; picking this overload is what makes the overlay opaque black.
	/// </summary>
	public void SimpleLoading_Open(bool isBackgroundBlack)
	{
		mEventSystem.enabled = false;
		ui_SimpleLoading_Panel.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
		ui_SimpleLoading_Panel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Turns input back on, so any earlier input lock ends here too.
	/// </summary>
	public void SimpleLoading_Close()
	{
		mEventSystem.enabled = true;
		ui_SimpleLoading_Panel.gameObject.SetActive(false);
	}

	private void SimpleLoading_Dispose()
	{
		DestroyImmediate(ui_SimpleLoading_Panel.gameObject);
		ui_SimpleLoading_Panel = null;
	}

	private void Camera_Dispose()
	{
		DestroyImmediate (introCamera.gameObject);
		introCamera = null;
		introCamera_MainLobby_Transform = null;
		introCamera_CharacterView_Transform = null;
		introCamera_Vignetting = null;
	}

	private void Sound_Dispose()
	{
		DestroyImmediate (BGMBox.gameObject);
		BGMBox = null;
		MainBGM = null;
		IntroBGM = null;
		SelectBGM = null;
		mAudio = null;
		CheckButtonSound = null;
		BasicButtonSound = null;
		CharacterSelectSounds = null;
	}

	/// <summary>
	/// introResources.Dispose looks up "Object/Resources", so this has to run while that object
	/// still exists.
	/// </summary>
	private void InerClass_Dispose()
	{
		introData = null;
		introResources.Dispose ();
		introResources = null;
		introResoucesBox = null;
		introCharacters = null;
	}

    /// <summary>
    /// Hands over to the game: frees the intro's panels, loads GameUI additively, unloads the intro
    /// scene and starts GameUI's first scene load with sSceneName.
    /// </summary>
    public IEnumerator LoadScene(string sSceneName)
    {
        Debug.Log("Start GameUI Scene");
        // The intro's EventSystem is destroyed before GameUI loads.
        EventSystem es = FindObjectOfType<EventSystem>();
        Destroy(es.gameObject);

        MainLobby_Dispose();
        Login_Dispose();
        Server_Dispose();
        Config_Dispose();
        Advertising_Dispose();
        CharacterCreate_Dispose();
        MessageLog_Dispose();
        InerClass_Dispose();

        // Camera, sound, select panel and loading overlay stay until the new scene has loaded, so
        // something remains on screen while it loads.
        AsyncOperation async = SceneManager.LoadSceneAsync("GameUI", LoadSceneMode.Additive);

        yield return async;

        // These are destroyed only after the additive load has completed.
        Camera_Dispose();
        Sound_Dispose();
        CharacterSelect_Dispose();
        SimpleLoading_Dispose();

        // An additive load does not change the active scene, so the scene unloaded here is still
        // the intro scene.
        string name = SceneManager.GetActiveScene().name;
        SceneManager.UnloadScene(name);

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        // GameUI continues the flow in its FirstLoadScene coroutine with the requested scene name.
        GameUI gameui = FindObjectOfType<GameUI>();
        gameui.StartCoroutine("FirstLoadScene", (object)sSceneName);
    }

	//플레이스먼트 생성
	private void CreatePlacement(){
        Debug.Log("[Intro] CreatePlacement() \n\n");
        // Creates the placements Splash1, Splash2 and Splash3.
        for(int i =  1; i <= 3; i++)
			Config.instance.CreatePlacement("Splash" + i);
	}

	public void DisplaySteps(string sMsg)
	{
    }

    /// <summary>
    /// Case-insensitive substring match against every banned word. "ab" matches "xAbc", and an
    /// empty banned word matches every name.
    /// </summary>
    public bool ContainsBanWord(List<BanWord> list, string sWord)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // The name is lowercased again on each loop pass.
            if (sWord.ToLower().IndexOf(list[i].Word.ToLower()) > -1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Opens the terms URL from the system settings; a missing key makes the lookup throw.
    /// </summary>
    void ShowTermsOfService()
    {
        Application.OpenURL(Config.instance.SystemSettingList["termsOfServiceUrl"]);
    }

    void ShowPrivacyPolicy()
    {
        Application.OpenURL(Config.instance.SystemSettingList["privacyPolicyUrl"]);
    }

    /// <summary>
    /// Maps the Escape key to the close action of the current screen. Logo, intro movie,
    /// advertising and animation states ignore it.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (CurrentOperation)
            {
                case IntroOperation.None:
                case IntroOperation.Logo:
                case IntroOperation.IntroMovie:
                    break;
                case IntroOperation.Agreement:
                case IntroOperation.Loding:
                case IntroOperation.MainLobby:
                    // In mode 100 with the SDK up, the controller handles the exit; otherwise the
                    // local quit confirmation appears.
                    if(Config.instance.CurrentMode == 100 && SDKInitialized)
                    {
                        ExitGame();
                    }
                    else
                    {
                        OpenQuitGamePopup();
                    }
                    break;
                // On a first visit Escape does not close the login panel.
                case IntroOperation.Login:
                    if (!_controller.IsFirstVisit)
                        Login_Close();
                    break;
                case IntroOperation.Server:
                    Server_Close();
                    break;
                case IntroOperation.Config:
                    Config_Close();
                    break;
                case IntroOperation.Advertising:
                    break;
                case IntroOperation.CharacterCreate:
                    CharacterCreate_Close();
                    break;
                case IntroOperation.CharacterSelect:
                    CharacterSelect_Close();
                    break;
                case IntroOperation.CharacterDelete:
                    CharacterSelect_DeletePopup_Close();
                    break;
                case IntroOperation.Animation:
                    break;
                case IntroOperation.MessageLog:
                    MessageLog_Close();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The first button quits the application; the second has no action and only dismisses the
    /// dialog.
    /// </summary>
    public void OpenQuitGamePopup()
    {
        Confirm(
            Config.instance.Dic["A99_TXT_001"],
            Config.instance.Dic["A99_BTN_001"],
            Config.instance.Dic["A99_BTN_002"],
            QuitGame,
            null
        );
    }

    void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Two-button version of Alert. Unlike Alert it leaves the EventSystem's enabled state as it
    /// is.
    /// </summary>
    public void Confirm(string message, string buttonText1, string buttonText2, UnityAction unityAction1, UnityAction unityAction2)
    {
        ModalPanelDetails details = new ModalPanelDetails();
        details.question = message;
        details.button1Details = new EventButtonDetails();
        details.button1Details.buttonTitle = buttonText1;
        details.button1Details.action = unityAction1;
        details.button2Details = new EventButtonDetails();
        details.button2Details.buttonTitle = buttonText2;
        details.button2Details.action = unityAction2;
        ModalPanel.Instance().NewChoice(details);
    }

    /// <summary>
    /// Only for Japan, five named placements are created and each requests its content.
    /// </summary>
    private void TapjoyOnConnectSuccess()
    {
        Debug.Log("TapjoyOnConnectSuccess");

        if (Config.CountryType == EnCountryType.Japan)
        {
            Config.instance.PlacementGameLogin = TJPlacement.CreatePlacement("Game Login");
            Config.instance.PlacementGameLogin.RequestContent();

            Config.instance.PlacementPotionSlotExplanation = TJPlacement.CreatePlacement("Potion Slot Explanation");
            Config.instance.PlacementPotionSlotExplanation.RequestContent();

            Config.instance.PlacementShop = TJPlacement.CreatePlacement("Shop");
            Config.instance.PlacementShop.RequestContent();

            Config.instance.PlacementEvent = TJPlacement.CreatePlacement("Event");
            Config.instance.PlacementEvent.RequestContent();

            Config.instance.PlacementGacha = TJPlacement.CreatePlacement("Gacha");
            Config.instance.PlacementGacha.RequestContent();
        }

    }

    private void TapjoyOnConnectFailure()
    {
        Debug.Log("TapjoyOnConnectFailure");
    }

    public void LoginCalraro()
    {
		Debug.Log("Intro::LoginCalraro");
        _controller.CalraroLoginButton_OnClicked();
    }

	public void ExitGame()
	{
		_controller.ExitPopup ();
	}


    /// <summary>
    /// Reuses an existing "RAYGUN" object when there is one; otherwise creates it, adds the
    /// component and turns reporting on.
    /// </summary>
    void InitRaygun4Unity()
    {
        GameObject obj = GameObject.Find("RAYGUN");

        if (obj != null)
        {
            RaygunInit = obj.GetComponent<UnityRayGunInit>();
        }
        else
        {
            GameObject raygun = new GameObject("RAYGUN");
            RaygunInit = raygun.AddComponent<UnityRayGunInit>();
            RaygunInit.UseRaygun(true);
        }
    }

    /// <summary>
    /// Despite its name this does not close the application; it asks the controller for the system
    /// settings again.
    /// </summary>
    public void Quit()
    {
        Debug.Log("Quit");
        _controller.GetSystemSettings();
    }

	/// <summary>
	/// Opens the update URL from the system settings.
	/// </summary>
	public void GoUpdateURL()
	{
		Application.OpenURL(Config.instance.SystemSettingList["updateUrl"]);
	}

	/// <summary>
	/// The OK of the game server's refusals: tries the game server connection again as the lobby's
	/// game start does.
	/// </summary>
	public void TryServerConn () {
		MainLobby_GameStart();
	}
}

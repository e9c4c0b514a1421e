/*
 * A test bench view for inspecting one character at a time: it finds its scene cameras and UI in
 * Awake, then, once the controller calls Initialize, wires input panels that spawn a hero or
 * monster, swap gear, and show the spawned Animator's parameters as clickable rows. It shares the
 * spawned object's Transform and Animator across all of these, and each spawn first clears the
 * previous one. A coroutine chain (CheckVersion, then DownloadAssets) loads the game's asset
 * bundles before handing off to the controller's server login. A gizmo section keeps the current
 * skill's area shape in fields that OnDrawGizmos reads and the lower-left panel edits.
 */
using RalsaRen.CharacterMonitor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace RalsaRen.CharacterMonitor
{
    /// <summary>
    /// Scene-side view whose public methods are driven by UI events and by
    /// CharacterMonitorController; only one spawned character is tracked at a time.
    /// </summary>
    public class CharacterMonitor : View
    {
        /// <summary>
        /// Typed copy of the controller, set through the Controller property so controller-specific
        /// calls need no cast.
        /// </summary>
        private CharacterMonitorController _controller;        

        /// <summary>
        /// Listener on the main camera; turned off while a hero carries its own listener so only
        /// one is active, and turned back on by ClearObject.
        /// </summary>
        private AudioListener m_mainAudioListener;
        /// <summary>
        /// The currently spawned character, or null before the first spawn; the touch-drag handler,
        /// ClearObject and the equipment and animator-panel code all act on it.
        /// </summary>
        private Transform m_trnfCreatedObject;
        /// <summary>
        /// Animator of the spawned character; Update and the parameter rows drive it.
        /// </summary>
        private Animator m_animCreatedObject;

        /// <summary>
        /// Number of bundles CheckVersion found missing from the cache; it is the total in the
        /// download progress message.
        /// </summary>
        private int m_nDownFiles;
        /// <summary>
        /// Running count of bundles actually downloaded during DownloadAssets, shown against
        /// m_nDownFiles.
        /// </summary>
        private int m_nDowndFiles;
        private string m_sAssetBundleURL;
        private WWW m_www;
        private bool isDownloading;


        private Camera m_camMain;
        private Camera m_camUI;

        private CharacterMonitorTouchPanel m_touchPanel;
        private Text m_consoleViewTextField;
        private Transform m_trnfLeftTopPanel;
        private Transform m_trnfLeftBottomPanel;
        private Transform m_trnfPlayerSettingGroup;
        private Transform m_trnfPlayerSettingGroupFoldout;
        private Transform m_trnfMonsterCreationGroup;
        private Transform m_trnfMonsterCreationGroupFoldout;
        private Transform m_trnfSettingsGroup;
        private Transform m_trnfSettingsGroupFoldout;

        private CharacterMonitorInputFieldControl m_playerGearSettingControl;
        private CharacterMonitorInputFieldControl m_monsterCreationControl;
        private CharacterMonitorInputFieldControl m_monsterCreationByIdControl;
        private CharacterMonitorInputFieldControl m_heroSkillSettingControl;

        private Transform m_trnfAnimatorParameterPanel;
        private Transform m_trnfPrameterContainer;
        private Transform m_trnfAnimatorParameterFoldoutButton;

        /// <summary>
        /// Parameter rows keyed by their GameObject name, which has the form
        /// "Parameter:&lt;name&gt;:&lt;type&gt;", so Update can reach a row's control from the
        /// child Transform alone.
        /// </summary>
        private Dictionary<string, CharacterMonitorParameterControl> m_dicParameterControls;        

        /// <summary>
        /// Counts failed bundle loads; it resets after any successful load and caps the automatic
        /// restarts in DownloadAssets.
        /// </summary>
        private int m_nRetryCnt;       

        private int caster;

        public CharacterMonitor()
        {
        }

        /// <summary>
        /// The setter stores the value with an "as" cast, so anything other than a
        /// CharacterMonitorController leaves _controller null.
        /// </summary>
        public override IViewController Controller
        {
            get 
            {
                return _controller;
            }
            protected set
            {
                _controller = value as CharacterMonitorController;
            }
        }

        /// <summary>
        /// Finds cameras and UI by fixed scene paths, so renaming or moving any of these objects
        /// makes Find return null and the chained call throw. The top-left and animator panels
        /// start hidden until Initialize and a spawn show them.
        /// </summary>
        public override void Awake()
        {
            Config.instance.SetCharacterMonitorFont();
            m_camMain = GameObject.Find("Main Camera").GetComponent<Camera>();
            m_camUI = GameObject.Find("UI Camera").GetComponent<Camera>();

            m_mainAudioListener = m_camMain.GetComponent<AudioListener>();

            m_consoleViewTextField = GameObject.Find("Canvas/ConsoleView/Text").GetComponent<Text>();
            m_trnfLeftTopPanel = GameObject.Find("Canvas/LeftTopPanel").transform;
            m_trnfLeftBottomPanel = GameObject.Find("Canvas/LeftBottomPanel").transform;
            m_trnfPlayerSettingGroup = GameObject.Find("Canvas/LeftTopPanel/SetPlayerGroup").transform;
            m_trnfPlayerSettingGroupFoldout = GameObject.Find("Canvas/LeftTopPanel/HeroCreationSectorTitle/FoldoutMark").transform;
            m_trnfMonsterCreationGroup = GameObject.Find("Canvas/LeftTopPanel/CreateMonsterGroup").transform;
            m_trnfMonsterCreationGroupFoldout = GameObject.Find("Canvas/LeftTopPanel/MonsterCreationSectorTitle/FoldoutMark").transform;
            m_trnfSettingsGroup = GameObject.Find("Canvas/LeftTopPanel/SettingsGroup").transform;
            m_trnfSettingsGroupFoldout = GameObject.Find("Canvas/LeftTopPanel/SettingsSectorTitle/FoldoutMark").transform;
            m_trnfAnimatorParameterPanel = GameObject.Find("Canvas/AnimatorParameterPanel").transform;
            m_trnfPrameterContainer = GameObject.Find("Canvas/AnimatorParameterPanel/Parameters").transform;
            m_trnfAnimatorParameterFoldoutButton = GameObject.Find("Canvas/AnimatorParameterPanel/Title/Button").transform;

            m_trnfLeftTopPanel.gameObject.SetActive(false);
            m_trnfAnimatorParameterPanel.gameObject.SetActive(false);

            m_dicParameterControls = new Dictionary<string, CharacterMonitorParameterControl>();

            // Makes sure a Photon engine exists before the controller is built, since the
            // controller is created right after.
            PhotonEngine.UseExistingOrCreateNewPhotonEngine(string.Empty, string.Empty);

            this.Controller = new CharacterMonitorController(this, 1);
        }        

        /// <summary>
        /// Called once the view is ready for use; it shows the creation panel and subscribes the
        /// input panels, so calling it twice would add each handler twice.
        /// </summary>
        public void Initialize()
        {
            m_trnfLeftTopPanel.gameObject.SetActive(true);
            m_touchPanel = GameObject.Find("Canvas/TouchPanel").GetComponent<CharacterMonitorTouchPanel>();
            // Touch drags spin the spawned character around the world up axis; drags with nothing
            // spawned are ignored.
            m_touchPanel.OnDragYRotation += (yRotation) =>
            {
                if (m_trnfCreatedObject != null)
                {
                    m_trnfCreatedObject.Rotate(Vector3.up * yRotation);
                }
            };

            m_playerGearSettingControl = m_trnfPlayerSettingGroup.FindChild("SetHeroGearSlotPanel")
                .GetComponent<CharacterMonitorInputFieldControl>();
            m_playerGearSettingControl.Initialize();
            m_playerGearSettingControl.OnClickedSubmitButton += (content) =>
            {
                // int.TryParse leaves 0 on bad input, so non-numeric text submits gear id 0.
                int nContent = 0;
                int.TryParse(content, out nContent);
                ChangePlayerEquipment(nContent);
            };

            m_monsterCreationControl = m_trnfLeftTopPanel.Find("CreateMonsterGroup/CreateMonsterPanel")
                .GetComponent<CharacterMonitorInputFieldControl>();
            m_monsterCreationControl.Initialize();
            m_monsterCreationControl.OnClickedSubmitButton += (content) =>
            {
                int nContent = 0;
                int.TryParse(content, out nContent);
                CreateMonster(nContent);
            };

            m_monsterCreationByIdControl = m_trnfLeftTopPanel.Find("CreateMonsterGroup/CreateMonsterByCharacterIdPanel")
                .GetComponent<CharacterMonitorInputFieldControl>();
            m_monsterCreationByIdControl.Initialize();
            // This panel takes a monster character id, maps it to the first monster entry with
            // that id, and spawns by that entry's monster id; an unknown id does nothing and logs
            // nothing.
            m_monsterCreationByIdControl.OnClickedSubmitButton += (content) =>
            {
                int nCharacterId = 0; int.TryParse(content, out nCharacterId);
                Monster monster = Config.instance.MonsterList.Find(a => a.MonsterCharacterId == nCharacterId);
                if (monster != null)
                {
                    CreateMonster(monster.MonsterId);
                }
            };

            LogDebug("준비 완료.");
            QualitySettings.SetQualityLevel(3);

            
        }

        /// <summary>
        /// Keyboard shortcuts for the animator panel: keys A to J fire the first ten parameter rows
        /// in child order, matching the letters given to rows in InitializeAnimatorPanel.
        /// </summary>
        void Update()
        {
            if (m_animCreatedObject != null && m_trnfPrameterContainer != null)
            {
                if (Input.anyKeyDown)
                {
                    // Unity's KeyCode values for letter keys equal their lowercase ASCII codes, so
                    // 'a' + i gives KeyCode.A, KeyCode.B and so on.
                    int nKeyCode = (int)'a';
                    for (int i = 0; i < 26; ++i)
                    {
                        if (i < 10)
                        {
                            // Only indices below ten act, and an index beyond the number of rows
                            // is skipped, so with four rows only A to D respond.
                            if (Input.GetKeyDown((KeyCode)(nKeyCode + i)) && i < m_trnfPrameterContainer.childCount)
                            {
                                Transform trnfParam = m_trnfPrameterContainer.GetChild(i);
                                if (trnfParam != null && m_dicParameterControls.ContainsKey(trnfParam.name))
                                {
                                    m_dicParameterControls[trnfParam.name].InvokeParameter();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a category string sent by a UI button to its panel and arrow mark; an unknown
        /// category does nothing.
        /// </summary>
        public void OnClickFoldout(string category)
        {
            switch (category)
            {
                case "Parameters":
                    SetPanelFoldout(m_trnfPrameterContainer, m_trnfAnimatorParameterFoldoutButton);
                    break;

                case "SetPlayerGroup":
                    SetPanelFoldout(m_trnfPlayerSettingGroup, m_trnfPlayerSettingGroupFoldout);
                    break;

                case "CreateMonsterGroup":
                    SetPanelFoldout(m_trnfMonsterCreationGroup, m_trnfMonsterCreationGroupFoldout);
                    break;

                case "SettingsGroup":
                    SetPanelFoldout(m_trnfSettingsGroup, m_trnfSettingsGroupFoldout);
                    break;
            }
        }

        /// <summary>
        /// Flips the panel's active state and rotates the mark to 0 degrees when open or 180 when
        /// closed, so the arrow always reflects the new state.
        /// </summary>
        private void SetPanelFoldout(Transform trnfPanel, Transform trnfFoldoutMark)
        {
            bool bToggle = trnfPanel.gameObject.activeSelf == false;
            trnfFoldoutMark.localEulerAngles = Vector3.forward * (bToggle ? 0 : 180);
            trnfPanel.gameObject.SetActive(bToggle);
        }

        /// <summary>
        /// The console text shows only the latest message, replacing whatever was there, and it is
        /// also written to the Unity log.
        /// </summary>
        public void LogDebug(string message)
        {
            if (m_consoleViewTextField != null)
            {
                m_consoleViewTextField.color = Color.white;
                m_consoleViewTextField.text = message;
            }
            Debug.Log(message);
        }

        /// <summary>
        /// Same as LogDebug, but shows the text in red and logs it as an error.
        /// </summary>
        public void LogError(string message)
        {
            if (m_consoleViewTextField != null)
            {
                m_consoleViewTextField.color = Color.red;
                m_consoleViewTextField.text = message;
            }
            Debug.LogError(message);
        }

        /// <summary>
        /// Builds one row per Animator parameter of the spawned character, letters its shortcut
        /// from A in build order, and routes each row's change event back to the matching Animator
        /// setter. It returns early when nothing is spawned.
        /// </summary>
        public void InitializeAnimatorPanel()
        {
            if (m_trnfCreatedObject == null || m_animCreatedObject == null)
                return;

            // Rows left over from a previous character are destroyed and the dictionary cleared
            // before the new set is built.
            if (m_trnfPrameterContainer.childCount > 1 || m_dicParameterControls.Count > 0)
            {
                TerminateAnimatorPanel();
            }
            m_trnfAnimatorParameterPanel.gameObject.SetActive(true);

            AnimatorControllerParameter[] aParams = m_animCreatedObject.parameters;
            GameObject goParamPanel = Resources.Load<GameObject>("CharacterMonitor/ParameterAttribute");
            int startChar = 'A';
            int nIndex = 0;
            for(int i = 0;i < aParams.Length; ++i)
            {
                // These three bools are set by ChangePlayerEquipment when a slot 6 gear is
                // equipped, so they get no row and use no shortcut letter.
                if (aParams[i].name == "change" || aParams[i].name == "first" || aParams[i].name == "second")
                {
                    continue;
                }

                RectTransform rtrnfAttribute = GameObject.Instantiate(goParamPanel).GetComponent<RectTransform>();
                // The name becomes the dictionary key; for example, a float parameter "speed"
                // gives "Parameter:speed:Float".
                rtrnfAttribute.name = "Parameter:" + aParams[i].name + ":" + aParams[i].type.ToString() ;
                rtrnfAttribute.SetParent(m_trnfPrameterContainer);
                rtrnfAttribute.localPosition = Vector3.one;
                rtrnfAttribute.localScale = Vector3.one;
                rtrnfAttribute.anchoredPosition3D = Vector3.zero;

                // nIndex counts only rows actually built, so skipped parameters don't leave gaps:
                // the first three kept rows get A, B and C.
                string shortcut = ((char)(startChar + nIndex)).ToString();

                var control = rtrnfAttribute.GetComponent<CharacterMonitorParameterControl>();
                // Each branch seeds the row with the parameter's default value and subscribes the
                // setter for its type; the handlers capture m_animCreatedObject as a field, so
                // they act on whichever Animator the field holds when they fire.
                switch(aParams[i].type)
                {
                    case AnimatorControllerParameterType.Bool:
                        control.Initialize(shortcut, new AnimatorParameterValue(aParams[i].name, aParams[i].defaultBool));
                        control.OnValueChangedBool += (paramName, value) =>
                        {
                            m_animCreatedObject.SetBool(paramName, value);
                        };
                        break;
                    case AnimatorControllerParameterType.Float:
                        control.Initialize(shortcut, new AnimatorParameterValue(aParams[i].name, aParams[i].defaultFloat));
                        control.OnValueChangedFloat += (paramName, value) =>
                        {
                            m_animCreatedObject.SetFloat(paramName, value);
                        };
                        break;
                    case AnimatorControllerParameterType.Int:
                        control.Initialize(shortcut, new AnimatorParameterValue(aParams[i].name, aParams[i].defaultInt));
                        control.OnValueChangedInt += (paramName, value) =>
                        {
                            m_animCreatedObject.SetInteger(paramName, value);
                        };
                        break;
                    case AnimatorControllerParameterType.Trigger:
                        control.Initialize(shortcut, new AnimatorParameterValue(aParams[i].name));
                        control.OnActivatedTrigger += (paramName) =>
                        {
                            m_animCreatedObject.SetTrigger(paramName);
                        };
                        break;
                }


                m_dicParameterControls.Add(rtrnfAttribute.name, control);

                nIndex++;
            }
            // Font and layout are refreshed after the new rows exist so their text uses the
            // monitor font and their sizes are current.
            Config.instance.SetCharacterMonitorFont();
            Canvas.ForceUpdateCanvases();
        }

        /// <summary>
        /// Destroys every parameter row, empties the lookup, and hides the panel.
        /// </summary>
        public void TerminateAnimatorPanel()
        {
            for(int i = 0; i < m_trnfPrameterContainer.childCount; i++)
            {
                Destroy(m_trnfPrameterContainer.GetChild(i).gameObject);
            }
            m_dicParameterControls.Clear();
            m_trnfAnimatorParameterPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Restores the main audio listener and destroys the spawned character, if any; CreateHero
        /// turns the main listener off again right after calling this.
        /// </summary>
        public void ClearObject()
        {
            m_mainAudioListener.enabled = true;
            if (m_animCreatedObject != null)
            {
                m_animCreatedObject = null;
            }
            if (m_trnfCreatedObject != null)
            {
                Destroy(m_trnfCreatedObject.gameObject);
            }
        }       

        /// <summary>
        /// Spawns a hero prefab from Resources, moves its audio listener onto the hero, swaps its
        /// gameplay component for the monitor version, and builds the animator panel.
        /// </summary>
        public void CreateHero(int characterId)
        {
            ClearObject();
            m_mainAudioListener.enabled = false;
            // The id is appended to a fixed prefix, so characterId 2 loads "Avatar/Player12".
            GameObject goChar = Resources.Load<GameObject>("Avatar/Player1" + characterId);
            Transform trnfChar = GameObject.Instantiate(goChar).transform;
            m_trnfCreatedObject = trnfChar;
            m_trnfCreatedObject.position = Vector3.zero;
            m_trnfCreatedObject.localEulerAngles = Vector3.zero;
            m_trnfCreatedObject.gameObject.AddComponent<AudioListener>();

            m_animCreatedObject = trnfChar.GetComponent<Animator>();

            // The gameplay player component is removed and a monitor-side hero component added in
            // its place, which is what ChangePlayerEquipment and SetDefaultHeroSkill look up
            // later.
            Destroy(trnfChar.GetComponent<CPlayerObject>());
            var hero = trnfChar.gameObject.AddComponent<CharacterMonitorHeroObject>();
            hero.Initialize(characterId);
            InitializeAnimatorPanel();
            // Deferred one frame because Unity destroys objects at the end of the frame; until
            // then FindWithTag in SetDefaultHeroSkill could still return the previous character.
            StartCoroutine(Sleep1Frame(SetDefaultHeroSkill));
        }

        /// <summary>
        /// Equips a gear on the spawned hero after checking that a character exists and the gear id
        /// is known; a spawned monster has no hero component, so nothing changes for it.
        /// </summary>
        public void ChangePlayerEquipment(int gearId)
        {
            if (m_trnfCreatedObject == null)
            {
                LogError("Player Object를 먼저 생성해 주세요.");
                return;
            }
            Gear gear = Config.instance.GearList.Find(a => a.GearId == gearId);
            if (gear == null)
            {
                LogError("Gear ID " + gearId + " 를 찾을 수 없습니다.");
                return;
            }
            CharacterMonitorHeroObject hero = m_trnfCreatedObject.GetComponent<CharacterMonitorHeroObject>();
            if (hero != null)
            {
                // For slot 6 gear, the thousands digit's parity picks the animator pose: gearId
                // 2005 gives 2, which is even, so "second" is set and weaponId becomes 1; gearId
                // 3005 gives 3, which is odd, so "first" is set and weaponId becomes 0.
                if (gear.EquippedSlotId == 6)
                {
                    if ((gearId / 1000) % 2 == 0 && gearId != 0)
                    {
                        m_animCreatedObject.SetBool("second", true);
                        m_animCreatedObject.SetBool("first", false);
                        m_animCreatedObject.SetBool("change", true);
                        hero.weaponId = 1;
                    }
                    else
                    {
                        m_animCreatedObject.SetBool("second", false);
                        m_animCreatedObject.SetBool("first", true);
                        m_animCreatedObject.SetBool("change", true);
                        hero.weaponId = 0;
                    }
                }
                hero.ChangeEquipment(gear.EquippedSlotId, gearId);
            }
        }

        /// <summary>
        /// Clears the current character first, so even an unknown id leaves the stage empty. It
        /// then loads the monster from the "monster" asset bundle, which must already be loaded by
        /// DownloadAssets.
        /// </summary>
        public void CreateMonster(int monsterId)
        {
            ClearObject();
            Monster monster = Config.instance.MonsterList.Find(a => a.MonsterId == monsterId);
            if (monster == null)
            {
                LogError("Monster " + monsterId + " is Null!");
                return;
            }

            // The character id is zero-padded to four digits, so MonsterCharacterId 12 loads asset
            // "mon_0012".
            GameObject goMon = Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + monster.MonsterCharacterId.ToString("0000"));
            if (goMon == null)
            {
                LogError("Monster Character mon_" + monster.MonsterCharacterId.ToString("0000") + " is Null!");
                return;
            }

            Transform trnfMon = GameObject.Instantiate(goMon).transform;
            m_trnfCreatedObject = trnfMon;
            m_animCreatedObject = trnfMon.GetComponent<Animator>();
            // Scale multiplies the prefab's own scale rather than replacing it.
            m_trnfCreatedObject.localScale *= monster.Scale;

            EditorShaderFixer.FixEditorShader(trnfMon.gameObject);

            // Swaps the gameplay monster component for the monitor version and hands it the
            // monster's data, which SetDefaultMonsterSkill reads back via the "Mob" tag.
            Destroy(trnfMon.GetComponent<CMonsterObject>());
            var charMon = trnfMon.gameObject.AddComponent<CharacterMonitorMonsterObject>();
            charMon.monsterData = monster;
            charMon.GetComponent<NavMeshAgent>().speed = (monster.MoveSpeed);
            // The animator's speed is scaled down from the agent's speed: MoveSpeed 5 sets the
            // agent to 5 and "speed" to 1.5.
            m_animCreatedObject.SetFloat("speed", monster.MoveSpeed * 0.3f);

            StartCoroutine(Sleep1Frame(SetDefaultMonsterSkill));

            if (trnfMon != null)
            {
                LogDebug("로드 완료 :: [ Monster ID : " + monster.MonsterId + " ][ Monster Character Id : mon_" + monster.MonsterCharacterId.ToString("0000") + " ]");
            }

            this.InitializeAnimatorPanel();
        }

        /// <summary>
        /// Copies one settings toggle into CharacterMonitorSettings; the toggle path is built from
        /// the name, so "IsPlayHitEvent" reads
        /// ".../SettingsGroup/IsPlayHitEventToggle/ToggleBackground/Toggle".
        /// </summary>
        public void ToggleSettings(string propertyName)
        {
            Toggle toggleProperty = GameObject.Find("Canvas/LeftTopPanel/SettingsGroup/"+ propertyName +"Toggle/ToggleBackground/Toggle").GetComponent<Toggle>();

            switch(propertyName)
            {
                case "IsPlayCastingEvent":
                    CharacterMonitorSettings.IsPlayCastingEvent = toggleProperty.isOn;
                    break;

                case "IsPlayHitEvent":
                    CharacterMonitorSettings.IsPlayHitEvent = toggleProperty.isOn;
                    break;

                case "IsPlaySummonEvent":
                    CharacterMonitorSettings.IsPlaySummonEvent = toggleProperty.isOn;
                    break;

                case "IsPlayProjectileEvent":
                    CharacterMonitorSettings.IsPlayProjectileEvent = toggleProperty.isOn;
                    break;

                case "IsPlayBulletHitEvent":
                    CharacterMonitorSettings.IsPlayBulletHitEvent = toggleProperty.isOn;
                    break;
            }
        }

        /// <summary>
        /// Event-handler signature; it forwards to the controller to fetch the bundle list.
        /// </summary>
        public void GetAssetBundleList(object sender, EventArgs e)
        {
            _controller.GetGameAssetBundleList();
        }

        /// <summary>
        /// Event-handler entry point for loading bundles; the work runs as coroutines on this
        /// component.
        /// </summary>
        public void StartDownloadBundles(object sender, EventArgs e)
        {   
            LogDebug("StartDownloadBundles :: " + this.ToString());
            StartCoroutine(CheckVersion());
        }


        /// <summary>
        /// Reached once DownloadAssets finishes without error; it moves the flow on to the server
        /// login.
        /// </summary>
        public void OnCompleteDownloadAssetBundles()
        {
            LogDebug("에셋 번들 로드 성공!");           
            _controller.GameServerLogin();
        }

        /// <summary>
        /// Counts how many listed bundles are not yet cached, to give the progress message its
        /// total, then starts the download pass. Yielding each iteration spreads the cache checks
        /// over frames.
        /// </summary>
        public IEnumerator CheckVersion()
        {
            yield return null;
            LogDebug("CheckVersion");

            m_nDownFiles = 0;

            m_sAssetBundleURL = Config.instance.SystemSettingList["assetBundleUrl"];
            LogDebug("AssetBundle URL = " + m_sAssetBundleURL);
                
            for (int i = 0; i < Config.instance.VersionList.Count; i++)
            {
                // Each version entry holds three backtick-separated parts: a URL piece before the
                // global asset bundle version, a URL piece after it, and the integer cache
                // version.
                string[] sArr = Config.instance.VersionList[i].Split('`');
				
                string sUrl = m_sAssetBundleURL + sArr[0] + Config.instance.AssetBundleVersion + sArr[1];
				
                int nVer = int.Parse(sArr[2]);
                
                if (!Caching.IsVersionCached(sUrl, nVer))
                {
                    m_nDownFiles++;
                }
                yield return null;
            }


            // Started by name, which keeps it stoppable and restartable by name through the Unity
            // coroutine API.
            StartCoroutine("DownloadAssets");
        }

        /// <summary>
        /// Loads every listed bundle that is not already held, from the cache or the network, and
        /// stores each under its URL plus version. The first error stops the pass; a retry then
        /// restarts from CheckVersion.
        /// </summary>
        public IEnumerator DownloadAssets()
        {
            bool bError = false;
            m_nDowndFiles = 0;
            string Message = Config.instance.Dic["A01_TXT_037"];
            LogDebug("DownloadAssets()");
            // The cache system must be ready before IsVersionCached or LoadFromCacheOrDownload are
            // used.
            while (!Caching.ready)
            {
                yield return null;
            }

            for (int i = 0; i < Config.instance.VersionList.Count; i++)
            {
                string[] sArr = Config.instance.VersionList[i].Split('`');
                string sUrl = m_sAssetBundleURL + sArr[0] + Config.instance.AssetBundleVersion + sArr[1];
                int nVer = int.Parse(sArr[2]);
                
                // Bundles already held in memory are skipped, so a restarted pass only loads what
                // is still missing.
                if (Config.instance.GetAssetBundle(sUrl, nVer) == null)
                {
                    // Cached bundles are marked as used; only real downloads advance the progress
                    // counter, which is formatted with the done count as {0} and the total as {1}.
                    if (Caching.IsVersionCached(sUrl, nVer))
                    {
                        Caching.MarkAsUsed(sUrl, nVer);
                    }
                    else
                    {
                        m_nDowndFiles++;
                        LogDebug(string.Format(Message, m_nDowndFiles, m_nDownFiles));
                    }

                    m_www = WWW.LoadFromCacheOrDownload(sUrl, nVer);

                    if (!isDownloading)
                    {
                        isDownloading = false;
                    }

                    yield return m_www;


                    // On error the request is released and the loop abandoned, leaving later
                    // bundles for the retry.
                    if (!string.IsNullOrEmpty(m_www.error))
                    {
                        LogError("m_www.errorm_www.error : " + m_www.error + ":" + Time.time);
                        bError = true;
                        m_www.Dispose();
                        m_www = null;
                        System.GC.Collect();
                        m_nRetryCnt++;
                        break;
                    }
                    else
                    {
                        AssetBundleRef abRef = new AssetBundleRef(sUrl, nVer);
                        abRef.assetBundle = m_www.assetBundle;
                        // The key joins the URL and version with no separator, so version 3 of
                        // ".../char" is stored as ".../char3".
                        Config.instance.AssetBundleRefList.Add(sUrl + nVer.ToString(), abRef);
                        m_www.Dispose();
                        m_www = null;

                        System.GC.Collect();

                        m_nRetryCnt = 0;
                    }
                }
                else
                {
                    bError = false;
                }

            } //for문

            // Success hands off to OnCompleteDownloadAssetBundles and stops this component's
            // coroutines. On failure it waits 0.2 seconds and restarts CheckVersion while the
            // retry count is at most 1000.
            if (!bError)
            {
                yield return null;
                OnCompleteDownloadAssetBundles();
                StopAllCoroutines();
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                StopAllCoroutines();
                if (m_nRetryCnt <= 1000)
                {
                    StartCoroutine("CheckVersion");
                }
            }
        }

        /// <summary>
        /// Shape of the skill area being previewed, seeded from skill data and edited from the
        /// lower-left panel; OnDrawGizmos reads these every editor repaint.
        /// </summary>
        private float angle = 360;
        /// <summary>
        /// 1 anchors the shape at this object, 2 at four units in front of it; the Self and Target
        /// buttons set these values.
        /// </summary>
        private int anchorType = 1;
        /// <summary>
        /// OnDrawGizmos draws a sphere with two angle lines for 1 and a box for 3; other values
        /// draw nothing.
        /// </summary>
        private int areaType = 1;
        private float areaDistance;
        private float radius;
        private float width;
        private float height;
        private bool isDraw;
        private HeroSkill heroSkill;
        private MonsterSkill monsterSkill;
        //     ~Level Editor~
        private void InitGizmoDrawing()
        {
            Transform trnfLeftBottomUIPanel = m_trnfLeftBottomPanel.Find("SetShapeGroup");

            Transform trnfAreaUIPanel = trnfLeftBottomUIPanel.Find("SetAreaPanel");

            Transform trnfAnchorTypeUIPanel = trnfLeftBottomUIPanel.Find("SetAnchorTypePanel");

            Transform trnfValueUIPanel = trnfLeftBottomUIPanel.Find("SetValuePanel");

            trnfLeftBottomUIPanel.gameObject.SetActive(true);         

            if (heroSkill != null || monsterSkill != null)
                return;

            trnfAreaUIPanel.Find("InputFieldDistance").GetComponent<InputField>().onValueChanged.RemoveAllListeners();
            trnfAreaUIPanel.Find("InputFieldDistance").GetComponent<InputField>().onValueChanged.AddListener((value) =>
            {
                // A failed parse, including clearing the field, sets the distance to 0.
                float.TryParse(value, out areaDistance);
            });

            trnfAnchorTypeUIPanel.Find("ButtonSelf").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfAnchorTypeUIPanel.Find("ButtonSelf").GetComponent<Button>().onClick.AddListener(() =>
            {
                anchorType = 1;
            });
            trnfAnchorTypeUIPanel.Find("ButtonTarget").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfAnchorTypeUIPanel.Find("ButtonTarget").GetComponent<Button>().onClick.AddListener(() =>
            {
                anchorType = 2;
            });

            trnfValueUIPanel.Find("InputFieldValue1").GetComponent<InputField>().onValueChanged.RemoveAllListeners();
            trnfValueUIPanel.Find("InputFieldValue1").GetComponent<InputField>().onValueChanged.AddListener((value) =>
            {
                // The first value field feeds both radius and width, and the second feeds angle
                // and height, so one pair serves both shape types. Empty text is ignored, leaving
                // the previous values.
                if (value.Length > 0)
                {
                    float.TryParse(value, out radius);
                    float.TryParse(value, out width);
                }
            });

            trnfValueUIPanel.Find("InputFieldValue2").GetComponent<InputField>().onValueChanged.RemoveAllListeners();
            trnfValueUIPanel.Find("InputFieldValue2").GetComponent<InputField>().onValueChanged.AddListener((value) =>
            {
                if (value.Length > 0)
                {
                    float.TryParse(value, out angle);
                    float.TryParse(value, out height);
                }
            });
        }       

        /// <summary>
        /// Editor-only preview of the current skill area, anchored at this component's own
        /// Transform rather than the spawned character.
        /// </summary>
        void OnDrawGizmos()
        {
            Vector3 pos = Vector3.zero;

            if (isDraw)
            {
                if (anchorType == 1)
                {
                    Gizmos.color = new Color32(0xFF, 0xFF, 0x00, 128);
                    pos = transform.position;
                }
                else if (anchorType == 2)
                {
                    Gizmos.color = new Color32(0xFF, 0x00, 0xFF, 128);
                    pos = transform.position + transform.forward * 4;
                }
                if (areaType == 1)
                {
                    
                    // Half the angle in radians: angle 90 gives 45 degrees, about 0.785, whose
                    // sine and cosine are both about 0.707, so the two lines point roughly 45
                    // degrees left and right of world forward.
                    float angleSet = Mathf.Deg2Rad * ( angle / 2 );
                    
                    Vector3 newPos = pos + transform.forward * areaDistance;
                    
                    Gizmos.DrawSphere(pos + transform.forward * areaDistance, radius);
                    
                    Gizmos.color = new Color32(0x00, 0x00, 0xFF, 128);
                    // The line offsets are built on world axes from sine and cosine, so they don't
                    // rotate with this transform's facing.
                    Gizmos.DrawLine(newPos, newPos + new Vector3(Mathf.Sin(angleSet) * radius, pos.y, Mathf.Cos(angleSet) * radius));
                    Gizmos.DrawLine(newPos, newPos + new Vector3(Mathf.Sin(-angleSet) * radius, pos.y, Mathf.Cos(angleSet) * radius));
                }
                else if (areaType == 3)
                {
                    // Width and height map to the box's x and z sizes; its vertical size is fixed
                    // at 5.
                    Gizmos.DrawCube(pos + transform.forward * areaDistance, new Vector3(width, 5, height));
                }
            }
        }

        /// <summary>
        /// Runs one frame after CreateHero; it picks the hero's default skill, loads its shape into
        /// the fields and the panel, and turns drawing on.
        /// </summary>
        void SetDefaultHeroSkill()
        {            
            InitGizmoDrawing();

            int characterId = GameObject.FindWithTag("Player").GetComponent<CharacterMonitorHeroObject>().characterId;

            heroSkill = Config.instance.HeroSkillList.Find(hs =>
            {
                // Each character owns a block of five skill ids and the first is the default:
                // characterId 3 gives (2 * 5) + 1 = 11.
                return hs.HeroSkillId == (((characterId - 1) * 5) + 1);
            });

            anchorType = heroSkill.AnchorType;
            areaType = heroSkill.AreaType;
            areaDistance = heroSkill.AreaDistance;
            radius = heroSkill.Radius;
            angle = heroSkill.Angle;
            width = heroSkill.Width;
            height = heroSkill.Height;

            InputSkillInfo();
            DrawGizmo();
        }

        /// <summary>
        /// Runs one frame after CreateMonster; it takes the spawned monster's data, then the first
        /// monster entry with the same character id that has skills, and draws that skill's shape.
        /// If none has skills, drawing is turned off.
        /// </summary>
        void SetDefaultMonsterSkill()
        {
            InitGizmoDrawing();

            Monster monster = GameObject.FindWithTag("Mob").GetComponent<CharacterMonitorMonsterObject>().monsterData;

            monster = Config.instance.MonsterList.Find(m => m.MonsterCharacterId == monster.MonsterCharacterId && m.MonsterSkillList.Count > 0);
            if(monster == null)
            {   
                Debug.Log("Clear");
                ClearGizmo();
                return;
            }
            Debug.Log("Draw");
            monsterSkill = monster.MonsterSkill;

            anchorType = monsterSkill.AnchorType;
            areaType = monsterSkill.AreaType;
            areaDistance = monsterSkill.AreaDistance;
            radius = monsterSkill.Radius;
            angle = monsterSkill.Angle;
            width = monsterSkill.Width;
            height = monsterSkill.Height;

            InputSkillInfo();
            DrawGizmo();
        }

        /// <summary>
        /// Loads a skill's shape into the fields only; unlike the default loaders it neither
        /// refreshes the panel nor turns drawing on.
        /// </summary>
        void SetHeroSkill(int nSkillId)
        {        
            heroSkill = Config.instance.HeroSkillList.Find(hs =>
            {
                return hs.HeroSkillId == nSkillId;
            });

            anchorType = heroSkill.AnchorType;
            areaType = heroSkill.AreaType;
            areaDistance = heroSkill.AreaDistance;
            radius = heroSkill.Radius;
            angle = heroSkill.Angle;
            width = heroSkill.Width;
            height = heroSkill.Height;
        }

        void DrawGizmo()
        {
            isDraw = true;
        }

        void ClearGizmo()
        {
            isDraw = false;
        }

        /// <summary>
        /// Writes the current shape into the panel, relabelling the value pair for the area type:
        /// type 1 shows radius and angle, any other type shows width and height.
        /// </summary>
        void InputSkillInfo()
        {
            Transform trnfLeftBottomUIPanel = m_trnfLeftBottomPanel.Find("SetShapeGroup");

            Transform trnfAreaUIPanel = trnfLeftBottomUIPanel.Find("SetAreaPanel");

            Transform trnfAnchorTypeUIPanel = trnfLeftBottomUIPanel.Find("SetAnchorTypePanel");

            Transform trnfValueUIPanel = trnfLeftBottomUIPanel.Find("SetValuePanel");

            trnfAreaUIPanel.Find("InputFieldDistance").GetComponent<InputField>().text = areaDistance.ToString();

            trnfValueUIPanel.Find("Title").GetComponent<Text>().text = areaType == 1 ? "Radius & Angle" : "Width & Height";
            trnfValueUIPanel.Find("InputFieldValue1").GetComponent<InputField>().text = (areaType == 1 ? radius : width).ToString();
            trnfValueUIPanel.Find("InputFieldValue2").GetComponent<InputField>().text = (areaType == 1 ? angle : height).ToString();
        }

        /// <summary>
        /// Waits one frame, then runs the action; used after spawns so deferred destroys and
        /// component swaps have completed.
        /// </summary>
        IEnumerator Sleep1Frame(Action action)
        {
            yield return null;
            action();
        }

        /// <summary>
        /// A parameter's name and type plus a value slot for each type; each constructor sets the
        /// type and zeroes the slots it doesn't use, since a struct constructor must assign every
        /// field.
        /// </summary>
        public struct AnimatorParameterValue
        {
            public string parameterName;
            public AnimatorControllerParameterType parameterType;
            public bool boolValue;
            public int intValue;
            public float floatValue;

            /// <summary>
            /// Trigger parameters carry no value, so all value slots stay at their defaults.
            /// </summary>
            public AnimatorParameterValue(string parameterName)
            {
                this.parameterName = parameterName;
                this.parameterType = AnimatorControllerParameterType.Trigger;
                this.boolValue = false;
                this.intValue = 0;
                this.floatValue = 0f;
            }

            public AnimatorParameterValue(string parameterName, bool boolValue)
            {
                this.parameterName = parameterName;
                this.parameterType = AnimatorControllerParameterType.Bool;
                this.boolValue = boolValue;
                this.intValue = 0;
                this.floatValue = 0f;
            }

            public AnimatorParameterValue(string parameterName, int intValue)
            {
                this.parameterName = parameterName;
                this.parameterType = AnimatorControllerParameterType.Int;
                this.boolValue = false;
                this.intValue = intValue;
                this.floatValue = 0f;
            }      

            public AnimatorParameterValue(string parameterName, float floatValue)
            {
                this.parameterName = parameterName;
                this.parameterType = AnimatorControllerParameterType.Float;
                this.boolValue = false;
                this.intValue = 0;
                this.floatValue = floatValue;
            }
        }
    }
}

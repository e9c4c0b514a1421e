/*
 * Runs a client's start-up chain against the account server and, once a game server is chosen,
 * fills the Config.instance singleton with the game's reference data. The constructor restores
 * saved credentials from PlayerPrefs and starts two requests. The language reply leads to client
 * texts, then the server list, then Init, which logs in with a stored guest credential or with a
 * newly created guest. Each step is a command whose Finished handler starts the next one, so the
 * order comes from chaining rather than from call order. GameServerLogin then logs into the chosen
 * server, loads metadata from a cached file or a download, rebuilds Config, reads the account's
 * heroes, and initializes the view and Photon.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.IO;

using UnityEngine;

using DG.Tweening;

namespace RalsaRen.CharacterMonitor
{
    /// <summary>
    /// Every request here follows one pattern: build a command, subscribe a Finished handler, set
    /// its inputs, and call Run. Each handler casts sender back to the command type. When isAllOK
    /// is false it logs command.Trace() and returns; otherwise it casts response to the matching
    /// response type. A failed account login, server list, asset bundle list or game-server login
    /// also calls Application.Quit. A failed guest creation, settings, language, client-text or
    /// game-data request is only logged, which ends that branch of the chain.
    /// </summary>
    public class CharacterMonitorController : ViewController
    {
        /// <summary>
        /// Same object as the view handed to the constructor, cast once so that CharacterMonitor's
        /// logging, bundle and Initialize members can be reached. Passing any other View subtype
        /// makes the constructor throw InvalidCastException.
        /// </summary>
        private CharacterMonitor _view;

        /// <summary>
        /// Main credential, mirrored to the PlayerPrefs keys UserCredentialId and
        /// UserCredentialSecret. It is null whenever either part is missing or empty.
        /// </summary>
        private UserCredential m_userCredential;
        /// <summary>
        /// Guest credential kept under its own pair of PlayerPrefs keys. When it is non-null, Init
        /// logs in with it instead of asking the server for a new guest.
        /// </summary>
        private UserCredential m_guestUserCredential;

        /// <summary>
        /// Set only by a successful account login. GameServerLogin reads its accessToken, so that
        /// login must have finished before GameServerLogin is called.
        /// </summary>
        private User m_currentUser;

        /// <summary>
        /// Holds LastCharacterAccountId from the most recent game-server login reply whose result
        /// was 0.
        /// </summary>
        private int m_nLastAccountId;

        /// <summary>
        /// JSON content of the game-server login reply. ParseCharacterData reads its hero and
        /// equipped-gear arrays from here, so the field must be assigned before that parse;
        /// LoginGSCommand_Finished assigns it before either metadata path starts.
        /// </summary>
        private  LitJson.JsonData m_jLoingData;

        private string m_userType = "Guest";

        /// <summary>
        /// Replaced by each game-server list reply before Init is called from that reply. The
        /// account-login handler searches this list, so it must be non-null by the time that
        /// handler runs.
        /// </summary>
        public List<Server> ServerList { get; private set; }
        /// <summary>
        /// Picked after account login: the entry matching the user's last game server, or else the
        /// entry whose ServerId is 2. It stays null when neither exists, and GameServerLogin then
        /// throws NullReferenceException on its first line.
        /// </summary>
        public Server SelectedServer { get; private set; }


        private Character character;
        private Monster monster;

        /// <summary>
        /// Only the synchronous part of start-up runs here: both credential slots are read from
        /// PlayerPrefs, then two independent requests start. The language request alone leads on to
        /// client texts, the server list and Init. The system-settings reply ends in its own
        /// handler.
        /// </summary>
        public CharacterMonitorController(View controlledView, byte subOperationCode = 1)
            : base(controlledView, subOperationCode)
        {
            _view = (CharacterMonitor)controlledView;

            // Credentials are loaded before any request starts, so Init, reached later through the
            // callback chain, already sees a stored guest credential.
            LoadUserCredential();
            LoadGuestUserCredential();

            // The settings request does not depend on any step before it, so it can be started
            // alongside the language request.
            GetSystemSettings();
            GetSupportedLanguage();

          
        }

        /// <summary>
        /// Requires ServerList to be loaded, because the login it triggers resolves SelectedServer
        /// from that list; in the shown flow it is called from the server-list handler after the
        /// list is stored. A stored guest credential skips guest creation. Without one, the server
        /// is asked for a new guest id and secret, which go straight to Login.
        /// </summary>
        public void Init()
        {
            
            // The guest credential is non-null only when both guest keys held non-empty values at
            // load time or were set by a later successful login.
            if( m_guestUserCredential != null )
            {
                Login( m_guestUserCredential.userId, m_guestUserCredential.userSecret );
                // Returning here keeps a device on one guest account for as long as both guest
                // PlayerPrefs keys hold non-empty values.
                return;
            }
            // No usable guest credential is stored, so a fresh guest account is requested first
            // and the login waits for that reply.
            CreateGuestUserASCommand createGuestUserASCommand = new CreateGuestUserASCommand();
            createGuestUserASCommand.Finished += OnCreateGuestUserASCommand_Finished;
            createGuestUserASCommand.Run();
            
        }

        /// <summary>
        /// On failure the trace is logged and no login follows, so start-up stops here without
        /// quitting the application.
        /// </summary>
        private void OnCreateGuestUserASCommand_Finished( object sender, EventArgs e )
        {
            CreateGuestUserASCommand command = (CreateGuestUserASCommand) sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                return;
            }
            CreateGuestUserASResponse responses = (CreateGuestUserASResponse)command.response;
            // The server-issued id and secret are passed on unchanged. They are written to
            // PlayerPrefs only after the login that uses them succeeds, so a failed login leaves
            // nothing saved.
            Login( responses.userId, responses.userSecret );
        }

        /// <summary>
        /// Two handlers share one Finished event and run in the order they were added. The
        /// controller's handler therefore stores the user, the selected server and the credentials
        /// before the view's GetAssetBundleList runs.
        /// </summary>
        private void Login( string sUserId, string sUserSecret )
        {
            LoginASCommand loginASCommand = new LoginASCommand();
            loginASCommand.Finished += OnInit_LoginASCommand_Finished;
            loginASCommand.Finished += _view.GetAssetBundleList;

            loginASCommand.userId = sUserId;
            loginASCommand.userSecret = sUserSecret;
            // The language id is read from Config at the moment the request is built, not when the
            // chain started.
            loginASCommand.languageId = Config.instance.LanguageId;
            
            loginASCommand.Run();
        }

        /// <summary>
        /// Builds the session User from the command's own userId and userSecret plus the reply's
        /// access token and last game server. It then chooses SelectedServer from ServerList and
        /// writes the credential to both PlayerPrefs slots. A failed login logs the trace and quits
        /// the application.
        /// </summary>
        private void OnInit_LoginASCommand_Finished( object sender, EventArgs e )
        {
            LoginASCommand command = (LoginASCommand) sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                Application.Quit();
                return;
            }
            // Past the failure check, so the response cast below applies only to a completed
            // request.
            LoginASResponse responses = (LoginASResponse)command.response;


            var user = new User();
            // The user type is assigned unconditionally here, and that value decides the
            // guest-slot branch further down.
            user.userType = 1;
            // The id comes from the command rather than the reply, so the saved credential is
            // exactly the pair that just authenticated.
            user.userId = command.userId;
            user.accessToken = responses.accessToken;
            user.lastGameServer = responses.lastGameServer;
            // Find returns null when no ServerId equals lastGameServer. For example, a last server
            // of 7 against a list holding servers 1, 2 and 3 gives null and falls through to the
            // fallback below.
            SelectedServer = ServerList.Find( a => a.ServerId == user.lastGameServer );
            if( SelectedServer == null )
            { 
                // The fallback looks for the entry whose ServerId is 2. When the list has no such
                // entry, SelectedServer stays null.
                SelectedServer = ServerList.Find( a => a.ServerId == 2 );
            }
            
            // The main slot is rewritten after every successful login. An empty id or secret would
            // store a null credential instead.
            SetUserCredential( user.userId, command.userSecret );
            // userType was set to 1 a few lines above, so this branch runs on every successful
            // login and the guest slot always receives the same id and secret as the main slot.
            if( user.userType == 1 )
            {
                SetGuestUserCredential( user.userId, command.userSecret );
            }
            // Stored last, after both credential slots are saved. GameServerLogin later takes the
            // access token from this object.
            m_currentUser = user;
            _view.LogDebug( "OnInit_LoginASCommand_Finished" );
        }

        /// <summary>
        /// Not part of the login chain. Its handler logs a failure and otherwise starts no further
        /// request, so start-up does not wait for it.
        /// </summary>
        public void GetSystemSettings()
        {
            SystemSettingsASCommand command = new SystemSettingsASCommand();
            command.Finished += SystemSettingsASCommand_Finish;
            command.Run();
        }
        /// <summary>
        /// A failure is logged twice, once as the full trace and once as the error message, and the
        /// application keeps running.
        /// </summary>
        void SystemSettingsASCommand_Finish( object sender, EventArgs e )
        {
            SystemSettingsASCommand command = (SystemSettingsASCommand)sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                Debug.Log( command.error.Message );
                return;
            }
            SystemSettingsASResponse responses = (SystemSettingsASResponse) command.response;
        }
        /// <summary>
        /// Sets Config.instance.Language to a fixed value before the request is sent, replacing any
        /// language set before this call.
        /// </summary>
        public void GetSupportedLanguage()
        {
            Config.instance.Language = "ko";
            SupportedLanguageASCommand command = new SupportedLanguageASCommand();
            command.Finished += SupprotedLanguageASCommand_Finish;
            command.Run();
        }

        /// <summary>
        /// First link of the start-up chain. Only a successful reply moves on to client texts; a
        /// failure is logged and start-up stops there without quitting.
        /// </summary>
        public void SupprotedLanguageASCommand_Finish( object sender, EventArgs e )
        {
            SupportedLanguageASCommand command = (SupportedLanguageASCommand)sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                Debug.Log( command.error.Message );
                return;
            }
            SupportedLanguageASResponse responses = (SupportedLanguageASResponse) command.response;
            // Client texts are requested only after languages succeed, and the rest of start-up
            // depends on this ordering.
            GetClientTexts();

        }

        /// <summary>
        /// Asks for the client texts of Config.instance.LanguageId as it stands when this method
        /// runs.
        /// </summary>
        private void GetClientTexts()
        {
            ClientTextsASCommand command = new ClientTextsASCommand();
            command.languageId = Config.instance.LanguageId;
            command.Finished += ClientTextsASCommand_Finished;
            command.Run();
        }

        /// <summary>
        /// Success moves on to the server list. Failure is logged through both Util and the view
        /// and ends the chain without quitting.
        /// </summary>
        private void ClientTextsASCommand_Finished( object sender, EventArgs e )
        {
            ClientTextsASCommand command = (ClientTextsASCommand)sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                _view.LogError( command.error.Message );
                return;
            }

            ClientTextsASResponse responses = (ClientTextsASResponse)command.response;
            // The server list is fetched only after texts arrive, so every earlier step has
            // completed by the time Init is reached.
            CheakUserCredentialAfterGetServerList();
        }

        /// <summary>
        /// stateData 0 marks this request as the start-up request; the reply handler calls Init
        /// only when it reads 0 back.
        /// </summary>
        private void CheakUserCredentialAfterGetServerList()
        {
            GameServersASCommand command = new GameServersASCommand();
            command.Finished += GameServersASCommand_Finished;
            // stateData is typed object, so the int 0 is boxed here and unboxed in the handler.
            command.stateData = 0;
            command.Run();
        }

        /// <summary>
        /// ServerList is replaced before stateData is checked, so the list is updated whatever the
        /// state value. Only state 0 goes on to Init; any other value is reported through the
        /// view's error log.
        /// </summary>
        private void GameServersASCommand_Finished( object sender, EventArgs e )
        {
            GameServersASCommand command = (GameServersASCommand) sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                _view.LogError( command.error.Message );
                // A missing server list is fatal, because login cannot pick a server without it.
                Application.Quit();
                return;
            }

            GameServersASResponse responses = (GameServersASResponse)command.response;
            ServerList = responses.ServerList;
            
            // Unboxing to int throws InvalidCastException when stateData holds another boxed type,
            // such as a long, so callers must store a plain int.
            if( (int)command.stateData == 0 )
            {
                // Start-up continues into Init only from here, after ServerList is set, which the
                // login handler needs.
                Init();
                return;
            }
            else
            {
                _view.LogError("GameServersASResponse :: "+ command.stateData);
            }
        }

        /// <summary>
        /// Public entry that fetches the asset bundle list. Its reply is stored in
        /// Config.instance.VersionList before the view is told to start downloading.
        /// </summary>
        public void GetGameAssetBundleList()
        {
            GameAssetBundlesASCommand command = new GameAssetBundlesASCommand();
            command.Finished += GameAssetBundlesASCommand_Finished;
            command.Run();
        }

        /// <summary>
        /// A failed request is fatal: it is logged and the application quits.
        /// </summary>
        private void GameAssetBundlesASCommand_Finished( object sender, EventArgs e )
        {
            GameAssetBundlesASCommand command = (GameAssetBundlesASCommand) sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                _view.LogError( command.error.Message );
                Application.Quit();
                return;
            }
            GameAssetBundlesASResponse responses = (GameAssetBundlesASResponse)command.response;
            // VersionList is written before StartDownloadBundles is called, so the download sees
            // the list from this reply. The original sender and event args are passed on to the
            // view unchanged.
            Config.instance.VersionList = responses.AssetBundleList;
            _view.LogDebug(  "GameAssetBundlesASCommand_Finished" );
            _view.StartDownloadBundles( sender, e );
        }

        /// <summary>
        /// PlayerPrefs.GetString returns an empty string for a missing key, so IsNullOrEmpty treats
        /// a missing key and an empty stored value alike. A credential is built only when both id
        /// and secret are present. Otherwise the field is set to null, even if one half was stored.
        /// </summary>
        private void LoadUserCredential()
        {
            string sUserId = PlayerPrefs.GetString("UserCredentialId");
            string sUserSecret = PlayerPrefs.GetString("UserCredentialSecret");
            UserCredential userCredential = null;
            if( !string.IsNullOrEmpty( sUserId ) && !string.IsNullOrEmpty( sUserSecret ) )
            {
                userCredential = new UserCredential( sUserId, sUserSecret );
            }
            // Assigned in every case, so a previously held credential is replaced by null when the
            // stored pair is incomplete.
            m_userCredential = userCredential;
        }

        /// <summary>
        /// Same rule as LoadUserCredential, applied to the guest keys: both parts non-empty give a
        /// credential, and anything else gives null.
        /// </summary>
        private void LoadGuestUserCredential()
        {
            string sUserId = PlayerPrefs.GetString("GuestUserCredentialId");
            string sUserSecret = PlayerPrefs.GetString("GuestUserCredentialSecret");
            UserCredential userCredential = null;
            if( !string.IsNullOrEmpty( sUserId ) && !string.IsNullOrEmpty( sUserSecret ) )
            {
                userCredential = new UserCredential( sUserId, sUserSecret );
            }
            m_guestUserCredential = userCredential;
        }

        /// <summary>
        /// Requires SelectedServer and m_currentUser from a finished account login. The server's
        /// API URL and proxy endpoint are written into the Config and PhotonEngine singletons
        /// before the login command runs.
        /// </summary>
        public void GameServerLogin()
        {
            Config.instance.GameServerApiUrl = SelectedServer.ApiUrl;
            // The proxy IP and port are joined with a colon, so a port of 5055 makes the address
            // end in :5055.
            PhotonEngine.Instance.ServerAddress = SelectedServer.ProxyServerIp + ":" + SelectedServer.ProxyServerPort;

            LoginGSCommand loginCommand = new LoginGSCommand();
            loginCommand.Finished += LoginGSCommand_Finished;
            // The game server is authenticated with the access token saved in m_currentUser, not
            // with the stored secret.
            loginCommand.UserAccessToken = m_currentUser.accessToken;
            loginCommand.Run();
        }

        /// <summary>
        /// A failed command logs and quits. Only a reply with result 0 goes on; any other result
        /// falls into the empty else branch and no further step runs.
        /// </summary>
        private void LoginGSCommand_Finished( object sender, EventArgs e )
        {
            LoginGSCommand command = (LoginGSCommand) sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                _view.LogError( command.error.Message );
                Application.Quit();
                return;
            }

            LoginGSResponse responses = (LoginGSResponse)command.response;

            if( responses.result == 0 )
            {
                // The login JSON is kept in a field because ParseCharacterData reads it later,
                // possibly from the GameDataGSCommand callback rather than from this method.
                m_nLastAccountId = responses.LastCharacterAccountId;
                m_jLoingData = responses.content;

                // Version string saved after the last successful metadata download; it is empty
                // when nothing has been saved yet.
                string sMetaDataVersion = PlayerPrefs.GetString( "GameMetaData" );
                Debug.Log( sMetaDataVersion );
                // The cached file is used only when the stored metadata version matches the
                // current one and the file exists. Otherwise the data is downloaded again.
                if( string.IsNullOrEmpty( sMetaDataVersion ) || sMetaDataVersion != Config.instance.GameEnvSetting.MetaDataVersion.ToString() || !File.Exists( Config.instance.FN_GAME_DATA ) )
                {
                    // Download path. Parsing, character loading and post-login setup all happen in
                    // GameDataGSCommand_Finished, so this branch does not call them.
                    GameDataGSCommand gameDataCommand = new GameDataGSCommand();
                    gameDataCommand.Finished += GameDataGSCommand_Finished;
                    // The game access token is read from Config, not from the login reply handled
                    // above.
                    gameDataCommand.GameAccessToken = Config.instance.AccessToken;
                    
                    gameDataCommand.Run();
                }
                else
                {
                    // Cache path. Everything runs synchronously here: the file is read,
                    // deserialized from base64 and parsed into Config, and only then are
                    // characters loaded and post-login setup run.
                    using( FileStream fs = File.OpenRead( Config.instance.FN_GAME_DATA ) )
                    {
                        // The string is read in full before the stream is closed, so the
                        // deserialization below does not touch the file.
                        string sGameMetaDataFromFile = ReadSerializedString( fs );
                        fs.Close( );
                        fs.Dispose( );
                        WebCommon.WPDGameDatas gameData = new WebCommon.WPDGameDatas();
                        // The string read above is treated as base64 text holding the serialized
                        // game data tables.
                        gameData.DeserializeFromBase64String( sGameMetaDataFromFile );
                        Debug.Log( Application.persistentDataPath + "/GameData.json 파일이 로드되었습니다." );
                        ParseGameData( gameData );
                    }

                    // Same order as the download path: game data first, then characters, then
                    // DoAfterGameServerLogin.
                    ParseCharacterData();
                    DoAfterGameServerLogin();
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Reads one string from a fixed binary layout. It skips 17 bytes and requires the next
        /// byte to equal 6, returning null otherwise. It then reads and discards a 4-byte integer
        /// and reads the rest with BinaryReader.ReadString, which takes a 7-bit-encoded length
        /// prefix followed by that many UTF-8 bytes. ReadBytes returns fewer bytes at the end of
        /// the stream without throwing, but ReadByte then throws EndOfStreamException, so a file
        /// shorter than 18 bytes throws rather than returning null.
        /// </summary>
        private static string ReadSerializedString( Stream stream )
        {
            BinaryReader reader = new BinaryReader( stream, System.Text.Encoding.UTF8 );
            reader.ReadBytes( 17 );
            if( reader.ReadByte() != 6 )
            {
                return null;
            }
            // The integer only moves the position to the start of the string; its value is not
            // used.
            reader.ReadInt32();
            return reader.ReadString();
        }

        /// <summary>
        /// Replaces the in-memory main credential and persists it at once. If either part is null
        /// or empty, the field becomes null and SaveUserCredential passes null for both keys.
        /// </summary>
        private void SetUserCredential( string sUserId, string sUserSecret )
        {
            UserCredential userCredential = null;
            if( !string.IsNullOrEmpty(sUserId) && !string.IsNullOrEmpty(sUserSecret))
            {
                userCredential = new UserCredential( sUserId, sUserSecret );
            }
            m_userCredential = userCredential;
            SaveUserCredential();
        }

        /// <summary>
        /// Both keys are written together and PlayerPrefs.Save flushes them immediately, so the
        /// pair is on disk even if the process ends soon after.
        /// </summary>
        private void SaveUserCredential()
        {
            string sUserId = null;
            string sUserSecret = null;
            if( m_userCredential != null )
            {
                sUserId = m_userCredential.userId;
                sUserSecret = m_userCredential.userSecret;
            }

            PlayerPrefs.SetString( "UserCredentialId", sUserId );
            PlayerPrefs.SetString( "UserCredentialSecret", sUserSecret );
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Guest counterpart of SetUserCredential: the same non-empty rule is applied, then the
        /// guest keys are persisted.
        /// </summary>
        private void SetGuestUserCredential( string sUserId, string sUserSecret )
        {
            UserCredential userCredential = null;
            if( !string.IsNullOrEmpty(sUserId) && !string.IsNullOrEmpty(sUserSecret))
            {
                userCredential = new UserCredential( sUserId, sUserSecret );
            }
            m_guestUserCredential = userCredential;
            SaveGuestUserCredential();
        }

        private void SaveGuestUserCredential()
        {
            string sUserId = null;
            string sUserSecret = null;
            if( m_userCredential != null )
            {
                sUserId = m_guestUserCredential.userId;
                sUserSecret = m_guestUserCredential.userSecret;
            }

            // The guest keys are written as a pair and flushed right away, mirroring
            // SaveUserCredential.
            PlayerPrefs.SetString( "GuestUserCredentialId", sUserId );
            PlayerPrefs.SetString( "GuestUserCredentialSecret", sUserSecret );
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Download path of the metadata. It parses game data and characters, records the metadata
        /// version so the next login can take the cache path, then finishes post-login setup. A
        /// failed command or a nonzero result leaves the stored version untouched, so the next
        /// login downloads again.
        /// </summary>
        private void GameDataGSCommand_Finished( object sender, EventArgs e )
        {
            GameDataGSCommand command = (GameDataGSCommand) sender;
            if( !command.isAllOK )
            {
                Util.LogError( command.Trace() );
                return;
            }

            GameDataGSResponse responses = (GameDataGSResponse)command.response;

            // A nonzero result does nothing further, so post-login setup is not reached on that
            // path.
            if( responses.result == 0 )
            {
                ParseGameData( responses.GameData );
                ParseCharacterData();
                // Saved only after both parses return. An exception in either leaves the previous
                // version in place and forces another download on the next login.
                PlayerPrefs.SetString( "GameMetaData", Config.instance.GameEnvSetting.MetaDataVersion.ToString() );
                PlayerPrefs.Save();
                
                DoAfterGameServerLogin();
            }
        }

        /// <summary>
        /// View setup runs before the Photon engine is initialized, and both run only after Config
        /// holds the parsed data and the characters.
        /// </summary>
        private void DoAfterGameServerLogin()
        {
            _view.Initialize();
            PhotonEngine.Instance.Initialize();
        }

        /// <summary>
        /// Rebuilds Config.instance.CharacterList from the login JSON. Each accountHeros element
        /// becomes one Character, then each equipped-gear element is added to the character whose
        /// CharacterAccountId equals its accountHeroId. A gear row whose accountHeroId matches no
        /// hero makes Find return null, and the Add throws NullReferenceException. An empty array
        /// adds nothing.
        /// </summary>
        private void ParseCharacterData()
        {
            // The list is replaced, not cleared, so any code still holding the old CharacterList
            // keeps the previous characters.
            Config.instance.CharacterList = new List<Character>();

            // Needs m_jLoingData from the game-server login. Property names are passed exactly as
            // spelled in the JSON, including accountHeros.
            LitJson.JsonData accountHeroArrayProperty = LitJsonUtil.GetArrayProperty(m_jLoingData, "accountHeros");

            // Heroes are added in JSON order, and all of them exist before the gear loop below
            // searches for them.
            foreach( LitJson.JsonData accountHero in accountHeroArrayProperty.Cast<LitJson.JsonData>( ) )
            {
                Config.instance.CharacterList.Add( new Character(
                            LitJsonUtil.GetIntProperty( accountHero, "accountHeroId" ),
                            LitJsonUtil.GetIntProperty( accountHero, "heroId" ),
                            LitJsonUtil.GetIntProperty( accountHero, "faceId" ),
                            LitJsonUtil.GetStringProperty( accountHero, "name" ),
                            LitJsonUtil.GetIntProperty( accountHero, "tradition" ),
                            LitJsonUtil.GetIntProperty( accountHero, "level" )
                            ) );
            }

            LitJson.JsonData accountHeroEquipedGearArrayProperty = LitJsonUtil.GetArrayProperty( m_jLoingData, "accountHeroEquipedGears" );

            foreach( LitJson.JsonData accountHeroEquipedGear in accountHeroEquipedGearArrayProperty.Cast<LitJson.JsonData>( ) )
            {
                // The lambda reads accountHeroId from the JSON once for each candidate, so
                // matching one gear scans the characters and repeats that lookup every time. With
                // several heroes sharing an id, Find returns the first.
                Character c = Config.instance.CharacterList.Find( a => a.CharacterAccountId == LitJsonUtil.GetIntProperty( accountHeroEquipedGear, "accountHeroId" ) );
                // accountHeroGearId is read as a string while the other gear fields are read as
                // integers.
                c.EquippedHeroGearList.Add( new EquippedHeroGear( ) { 
                    SlotId = LitJsonUtil.GetIntProperty(accountHeroEquipedGear, "slotId"),
                    HeroGear = new HeroGear( ) { 
                        AccountHeroGearId = LitJsonUtil.GetStringProperty( accountHeroEquipedGear, "accountHeroGearId")
                        , GearId = LitJsonUtil.GetIntProperty( accountHeroEquipedGear, "gearId")
                        , EnchantLevel = LitJsonUtil.GetIntProperty( accountHeroEquipedGear, "enchantLevel")
                        , ElementalId = LitJsonUtil.GetIntProperty( accountHeroEquipedGear, "elemental")
                        , ElementalLevel = LitJsonUtil.GetIntProperty( accountHeroEquipedGear, "elementalLevel")
        
                    }
                   } );
            }

        }

        /// <summary>
        /// Turns the deserialized metadata tables into client model objects in Config.instance.
        /// Top-level lists are replaced with new ones. Child rows such as buffs, rewards, levels
        /// and positions are appended to parents found by id in lists built earlier in this call,
        /// so a parent table must be parsed before any table that looks it up. Most child loops
        /// assume the parent exists and throw NullReferenceException on an unmatched id. The loops
        /// for event entries, sky dungeons, costumes, gear attribute enchant levels and charge
        /// entries skip such rows instead.
        /// </summary>
        private void ParseGameData( WebCommon.WPDGameDatas gameData )
        {
            // A fresh GameConfig replaces the previous one, so any field not copied below holds
            // its default value rather than a value from an earlier parse.
            Config.instance.GameConfig = new GameConfig( );

            // The config fields are copied one to one under matching names; MonsterReturnDistance
            // is the only one narrowed with a cast.
            Config.instance.GameConfig.ElementalLevelWeightingFactor = gameData.gameConfig.elementalLevelWeightingFactor;
            Config.instance.GameConfig.DailyQuestRoundCount = gameData.gameConfig.dailyQuestRoundCount;
            Config.instance.GameConfig.SuppressionQuestRoundCount = gameData.gameConfig.suppressionQuestRoundCount;
            Config.instance.GameConfig.StoryDungeonEnterCount = gameData.gameConfig.storyDungeonEnterCount;
            Config.instance.GameConfig.StoryDungeonLimitTime = gameData.gameConfig.storyDungeonLimitTime;
            Config.instance.GameConfig.StoryDungeonRewardDuration = gameData.gameConfig.storyDungeonRewardDuration;

            // Parsed with the invariant culture in the exact pattern year-month-day, 24-hour time
            // and a signed offset such as +09:00. Taking .DateTime keeps the clock reading as
            // written and drops the offset without converting to local or UTC time, so inputs with
            // different offsets but the same clock reading give equal values. Any other layout
            // throws FormatException and aborts the whole parse.
            Config.instance.GameConfig.ServerTime = DateTimeOffset.ParseExact( gameData.gameConfig.serverTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;

            Config.instance.GameConfig.TrainingStartDelayTime = gameData.gameConfig.trainingStartDelayTime;
            Config.instance.GameConfig.TrainingTimeMaxAmount = gameData.gameConfig.trainingTimeMaxAmount;
            Config.instance.GameConfig.Training2xExpInterval = gameData.gameConfig.training2xExpInterval;
            Config.instance.GameConfig.Training2xExpGold = gameData.gameConfig.training2xExpGold;
            Config.instance.GameConfig.Training4xExpInterval = gameData.gameConfig.training4xExpInterval;
            Config.instance.GameConfig.Training4xExpUnOwnDia = gameData.gameConfig.training4xExpUnOwnDia;
            Config.instance.GameConfig.PickWarehouseSlotCount = gameData.gameConfig.pickWarehouseSlotCount;
            Config.instance.GameConfig.PickFreeInterval = gameData.gameConfig.pickFreeInterval;
            Config.instance.GameConfig.Pick1xUnOwnDia = gameData.gameConfig.pick1xUnOwnDia;
            Config.instance.GameConfig.Pick10xUnOwnDia = gameData.gameConfig.pickPet10xUnOwnDia;
            Config.instance.GameConfig.MaxFriendCount = gameData.gameConfig.maxFriendCount;
            Config.instance.GameConfig.MaxEnemyFriendCount = gameData.gameConfig.maxEnemyFriendCount;
            Config.instance.GameConfig.MaxBlockFriendCount = gameData.gameConfig.maxBlockFriendCount;
            Config.instance.GameConfig.TradeRequestDuration = gameData.gameConfig.tradeRequestDuration;
            Config.instance.GameConfig.TradeSlotCount = gameData.gameConfig.tradeSlotCount;
            Config.instance.GameConfig.MarketRegistLimitCount = gameData.gameConfig.marketRegistLimitCount;
            Config.instance.GameConfig.ResurrectionUnOwnDia = gameData.gameConfig.resurrectionUnOwnDia;
            Config.instance.GameConfig.DailyQuestRoundClearUnOwnDia = gameData.gameConfig.dailyQuestRoundClearUnOwnDia;
            Config.instance.GameConfig.DailyQuestStarGradeUpGold = gameData.gameConfig.dailyQuestStarGradeUpGold;
            Config.instance.GameConfig.DailyQuestClearUnOwnDiaPerRound = gameData.gameConfig.dailyQuestClearUnOwnDiaPerRound;
            Config.instance.GameConfig.SuppressionQuestRewardOwnDia = gameData.gameConfig.suppressionQuestRewardOwnDia;
            Config.instance.GameConfig.MaxDailyGoldBarUseCount = gameData.gameConfig.maxDailyGoldBarUseCount;
            Config.instance.GameConfig.PartyMemberMaxCount = gameData.gameConfig.partyMemberMaxCount;
            Config.instance.GameConfig.PartyRequestReceiveMaxCount = gameData.gameConfig.partyRequestReceiveMaxCount;
            Config.instance.GameConfig.SurroundingPartyMaxCount = gameData.gameConfig.surroundingPartyMaxCount;
            Config.instance.GameConfig.SurroundingUserMaxCount = gameData.gameConfig.surroundingUserMaxCount;
            Config.instance.GameConfig.PraiseTotalGoldExp = gameData.gameConfig.praiseTotalGoldExp;
            Config.instance.GameConfig.PraiseTotalGoldFame = gameData.gameConfig.praiseTotalGoldFame;
            Config.instance.GameConfig.PraiseUnOwnDiaExp = gameData.gameConfig.praiseUnOwnDiaExp;
            Config.instance.GameConfig.PraiseUnOwnDiaFame = gameData.gameConfig.praiseUnOwnDiaFame;
            Config.instance.GameConfig.FlyRequiredMainQuestId = gameData.gameConfig.flyRequiredMainQuestId;
            Config.instance.GameConfig.MountEnchantRequiredMainQuestId = gameData.gameConfig.mountEnchantRequiredMainQuestId;
            Config.instance.GameConfig.PraiseTotalGold = gameData.gameConfig.praiseTotalGold;
            Config.instance.GameConfig.PraiseUnOwnDia = gameData.gameConfig.praiseUnOwnDia;
            Config.instance.GameConfig.TownWaitingPkPointDecInterval = gameData.gameConfig.townWaitingPkPointDecInterval;
            Config.instance.GameConfig.TownWaitingPkPointDecAmount = gameData.gameConfig.townWaitingPkPointDecAmount;
            Config.instance.GameConfig.BeadInventorySlotCount = gameData.gameConfig.beadInventorySlotCount;
            Config.instance.GameConfig.BeadSocketCount = gameData.gameConfig.beadSocketCount;
            Config.instance.GameConfig.BeadMakeStepChangeUnOwnDia = gameData.gameConfig.beadMakeStepChangeUnOwnDia;
            Config.instance.GameConfig.PickPetWarehouseSlotCount = gameData.gameConfig.pickPetWarehouseSlotCount;
            Config.instance.GameConfig.PetInventorySlotCount = gameData.gameConfig.petInventorySlotCount;
            Config.instance.GameConfig.PetEquipSlotCount = gameData.gameConfig.petEquipSlotCount;
            Config.instance.GameConfig.PickPetFreeInterval = gameData.gameConfig.pickPetFreeInterval;
            Config.instance.GameConfig.PickPet1xUnOwnDia = gameData.gameConfig.pickPet1xUnOwnDia;
            Config.instance.GameConfig.PickPet10xUnOwnDia = gameData.gameConfig.pickPet10xUnOwnDia;
            Config.instance.GameConfig.GuildRequiredMainQuestId = gameData.gameConfig.guildRequiredMainQuestId;
            Config.instance.GameConfig.GuildExecutiveMemberCount = gameData.gameConfig.guildExecutiveMemberCount;
            Config.instance.GameConfig.GuildMemberMaxCount = gameData.gameConfig.guildMemberMaxCount;
            Config.instance.GameConfig.GuildMakeRequiredHeroLevel = gameData.gameConfig.guildMakeRequiredHeroLevel;
            Config.instance.GameConfig.GuildMakeRequiredOwnGold = gameData.gameConfig.guildMakeRequiredOwnGold;
            Config.instance.GameConfig.GuildBuffLevelMax = gameData.gameConfig.guildBuffLevelMax;
            Config.instance.GameConfig.MarketFeeRate = gameData.gameConfig.marketFeeRate;
            Config.instance.GameConfig.TakeoffMotionDuration = gameData.gameConfig.takeoffMotionDuration;
            Config.instance.GameConfig.HelpDisplayDuration = gameData.gameConfig.helpDisplayDuration;
            Config.instance.GameConfig.HelpDisplayInterval = gameData.gameConfig.helpDisplayInterval;
            Config.instance.GameConfig.PartyDungeonAdInterval = gameData.gameConfig.partyDungeonAdInterval;
            Config.instance.GameConfig.EssenceExchangeDuration = gameData.gameConfig.essenceExchangeDuration;
            Config.instance.GameConfig.EssenceExchangeRoundCount = gameData.gameConfig.essenceExchangeRoundCount;
            Config.instance.GameConfig.InventorySlotMaxCount = gameData.gameConfig.inventorySlotMaxCount;
            Config.instance.GameConfig.WarehouseSlotMaxCount = gameData.gameConfig.warehouseSlotMaxCount;
            // Narrowing cast: the source value is converted to float, which keeps about seven
            // significant digits.
            Config.instance.GameConfig.MonsterReturnDistance = (float)gameData.gameConfig.monsterReturnDistance;
            Config.instance.GameConfig.GuildJoinInterval = gameData.gameConfig.guildJoinInterval;
            Config.instance.GameConfig.GearRuneInheritGold = gameData.gameConfig.gearRuneInheritGold;
            Config.instance.GameConfig.GearRuneInheritGoldRate = gameData.gameConfig.gearRuneInheritGoldRate;
            Config.instance.GameConfig.GearRuneInheritUnOwnDia = gameData.gameConfig.gearRuneInheritUnOwnDia;
            Config.instance.GameConfig.GearComposeBlessRate1 = gameData.gameConfig.gearComposeBlessRate1;
            Config.instance.GameConfig.GearComposeBlessRate2 = gameData.gameConfig.gearComposeBlessRate2;
            Config.instance.GameConfig.GearComposeBlessRate3 = gameData.gameConfig.gearComposeBlessRate3;
            Config.instance.GameConfig.HeroHighLevelMinLevel = gameData.gameConfig.heroHighLevelMinLevel;
            Config.instance.GameConfig.FpRecoveryAmount = gameData.gameConfig.fpRecoveryAmount;
            Config.instance.GameConfig.FpRecoveryInterval = gameData.gameConfig.fpRecoveryInterval;
            Config.instance.GameConfig.NameRegex = gameData.gameConfig.nameRegex;
            Config.instance.GameConfig.GuildNameRegex = gameData.gameConfig.guildNameRegex;
            Config.instance.GameConfig.GuildBreakUpDelayTime = gameData.gameConfig.guildBreakUpDelayTime;
            Config.instance.GameConfig.GuildBreakUpInformInterval = gameData.gameConfig.guildBreakUpInformInterval;
            Config.instance.GameConfig.AutomaticHpPotionCoolTime = gameData.gameConfig.automaticHpPotionCoolTime;
            Config.instance.GameConfig.ManualHpPotionCoolTime = gameData.gameConfig.manualHpPotionCoolTime;
            Config.instance.GameConfig.PartyInvitationLifetime = gameData.gameConfig.partyInvitationLifetime;
            Config.instance.GameConfig.PartyInvitationPopupDisplayed = gameData.gameConfig.partyInvitationPopUpDisplayed;
            Config.instance.GameConfig.MarketPetSaleable = gameData.gameConfig.marketPetSaleable;
            Config.instance.GameConfig.LanguageChatEnabled = gameData.gameConfig.languageChatEnabled;
            Config.instance.GameConfig.AutoBattleBaseSetting = gameData.gameConfig.autoBattleBaseSetting;
            Config.instance.GameConfig.AutoQuestBaseSetting = gameData.gameConfig.autoQuestBaseSetting;
            Config.instance.GameConfig.BlessScrollEnabled = gameData.gameConfig.blessScrollEnabled;

			// Records Time.realtimeSinceStartup at the moment this config is built, next to the
			// ServerTime parsed from the same data.
			Config.instance.GameConfig.RealtimeSinceStartup = Time.realtimeSinceStartup;

            // Each table from here on is copied in source order. Where a local list is used,
            // Config receives it only after the loop, so a row that throws leaves Config holding
            // the previous list. Every source array must be non-null; an empty array gives an
            // empty list.
            List<Attr> attrList = new List<Attr>();
            for( int i = 0; i < gameData.attrs.Length; i++ )
            {
                attrList.Add( new Attr( 
                            gameData.attrs[i].attrId,
                            gameData.attrs[i].name,
                            gameData.attrs[i].nameKey,
                            gameData.attrs[i].weightingFactor 
                    ) );
            }
            // Config receives the list only once every attribute row has been added.
            Config.instance.AttrList = attrList;

            // Item types form a flat table; nothing later in this method looks them up by id.
            List<ItemType> itemTypeList = new List<ItemType>();
            for( int i = 0; i < gameData.itemTypes.Length; i++ )
            {
                itemTypeList.Add( new ItemType(
                            gameData.itemTypes[i].itemType,
                            gameData.itemTypes[i].name,
                            gameData.itemTypes[i].nameKey,
                            gameData.itemTypes[i].dailyUseMaxCount
                    ) );
            }
            Config.instance.ItemTypeList = itemTypeList;

            // Items pass every column positionally. The constructor's parameter order must match
            // this argument order exactly, because neighbouring arguments of the same type can be
            // swapped without a compile error.
            List<Item> itemList = new List<Item>();
            for( int i = 0; i < gameData.items.Length; i++ )
            {
                itemList.Add( new Item(
                            gameData.items[i].itemId,
                            gameData.items[i].itemType,
                            gameData.items[i].name,
                            gameData.items[i].nameKey,
                            gameData.items[i].description,
                            gameData.items[i].descriptionKey,
                            gameData.items[i].saleable,
                            gameData.items[i].sellingPrice,
                            gameData.items[i].cs_requiredHeroLevel,
                            gameData.items[i].elemental,
                            gameData.items[i].ru_grade,
                            gameData.items[i].ru_attrId,
                            gameData.items[i].ru_attrValue,
                            gameData.items[i].multipleUsable,
                            gameData.items[i].usable,
                            gameData.items[i].value1,
                            gameData.items[i].value2,
                            gameData.items[i].value3,
                            gameData.items[i].grade,
                            gameData.items[i].maxQuantity,
                            gameData.items[i].manualUseEnabled
                    ) );
            }
            // Items are not a parent for any later table in this method, so the list can be
            // assigned here without affecting later loops.
            Config.instance.ItemList = itemList;

            // Three lookup arrays, indexed by the tradition value itself rather than by row
            // position and sized by the row count, so tradition values must lie between 0 and the
            // row count minus one. With three rows holding traditions 0, 1 and 2 every slot is
            // filled; a row with tradition 3 throws IndexOutOfRangeException.
            int[] tradeStatPointWithTradition = new int[gameData.traditions.Length];
            int[] tradeRequiredGoldWithTradition = new int[gameData.traditions.Length];
            int[] tradeRequiredMagicPowderWithTradition = new int[gameData.traditions.Length];
            // TraditionList is created directly in Config and filled in place. traditionBuffs rows
            // later find their parent here by TraditionId.
            Config.instance.TraditionList = new List<Tradition>();
            for(int j = 0;j < gameData.traditions.Length;j++)
            {
                int nTradition = gameData.traditions[j].tradition;
                int nStatPoint = gameData.traditions[j].statPoint;
                int nRequiredGold = gameData.traditions[j].requiredGold;
                int nRequiredMagicPowder = gameData.traditions[j].requiredMagicPowder;
                // When two rows share a tradition value, the later row overwrites the earlier
                // one's numbers in the arrays, while both rows still become Tradition objects.
                tradeStatPointWithTradition[nTradition] = nStatPoint;
                tradeRequiredGoldWithTradition[nTradition] = nRequiredGold;
                tradeRequiredMagicPowderWithTradition[nTradition] = nRequiredMagicPowder;

                // The Tradition keeps the same three values stored in the arrays plus the rest of
                // the row, so both views agree whenever tradition values are unique.
                Config.instance.TraditionList.Add( new Tradition( 
                        nTradition, 
                        nStatPoint, 
                        nRequiredGold, 
                        nRequiredMagicPowder,
                        gameData.traditions[j].trainingRewardExpInterval,
                        gameData.traditions[j].trainingRewardExp,
                        gameData.traditions[j].statPointResetUnOwnDia,
                        gameData.traditions[j].marbleStatLimit,
                        gameData.traditions[j].maxFP,
                        gameData.traditions[j].trainingRewardStarEssenseInterval,
                        gameData.traditions[j].trainingRewardStarEssense,
                        gameData.traditions[j].petEquipSlotCount,
                        gameData.traditions[j].arenaRewardExp,
                        gameData.traditions[j].arenaRewardAchievePoint,
                        gameData.traditions[j].gouthanMineMineralExp,
                        gameData.traditions[j].beadSocketCount
                        
                    ) );
            }


            // Hero level rows carry their own combat stats but take StatPoint, RequiredGold and
            // RequiredMagicPowder from the tradition arrays above, so traditions must be parsed
            // first. For a row with tradition 2, StatPoint is tradeStatPointWithTradition[2]. A
            // slot that no tradition row filled yields 0, and a tradition outside the array throws
            // IndexOutOfRangeException.
            List<CharacterLevel> characterLevelList = new List<CharacterLevel>();
            for(int i = 0;i < gameData.heroLevels.Length;i++)
            {
                int nTradition = gameData.heroLevels[i].tradition;
                characterLevelList.Add( new CharacterLevel { 
							 CharacterId = gameData.heroLevels[i].heroId
                           , Trandition = nTradition
                           , Level = gameData.heroLevels[i].level
                           , RequiredLevelUpExp = gameData.heroLevels[i].requiredLevelUpExp
                           , MaxHp = gameData.heroLevels[i].maxHp
                           , MaxMp = gameData.heroLevels[i].maxMp
                           , HpRecovery = gameData.heroLevels[i].hpRecovery
                           , MpRecovery = gameData.heroLevels[i].mpRecovery
                           , PhysicalOffense = gameData.heroLevels[i].physicalOffense
                           , MagicalOffense = gameData.heroLevels[i].magicalOffense
                           , PhysicalDefense = gameData.heroLevels[i].physicalDefense
                           , MagicalDefense = gameData.heroLevels[i].magicalDefense
                           , Accuracy = gameData.heroLevels[i].accuracy
                           , Dodge = gameData.heroLevels[i].dodge
                           , Critical = gameData.heroLevels[i].critical
                           , Block = gameData.heroLevels[i].block
                           , AttackSpeed = (float)gameData.heroLevels[i].attackSpeed
                           , MoveSpeed = (float)gameData.heroLevels[i].moveSpeed
							, StatPoint = tradeStatPointWithTradition[nTradition]
							, RequiredGold = tradeRequiredGoldWithTradition[nTradition]
							, RequiredMagicPowder = tradeRequiredMagicPowderWithTradition[nTradition]
                           , RecommendBattlePower = gameData.heroLevels[i].recommendBattlePower
                } );
            }
            // Hero levels stay one flat list keyed by hero, tradition and level rather than being
            // nested under heroes.
            Config.instance.CharacterLevelList = characterLevelList;

            // Default heroes are built before faces, because each face row is attached to the hero
            // with the same heroId.
            List<DefaultCharacter> characterList = new List<DefaultCharacter>();
            for(int i = 0;i < gameData.heros.Length;i++)
            {
                characterList.Add( new DefaultCharacter(
                            gameData.heros[i].heroId,
                            gameData.heros[i].name,
                            gameData.heros[i].nameKey,
                            gameData.heros[i].description,
                            gameData.heros[i].descriptionKey,
                            (float)gameData.heros[i].attackRange,
                            (float)gameData.heros[i].hitRange,
                            gameData.heros[i].statStrength,
                            gameData.heros[i].statAgility,
                            gameData.heros[i].statStamina,
                            gameData.heros[i].statIntelligence
                    ));
            }
            Config.instance.DefaultCharacterList = characterList;

            // Faces search the local characterList, which is the same list just assigned to
            // Config. An unknown heroId makes Find return null, and the Add throws
            // NullReferenceException.
            for (int i = 0; i < gameData.faces.Length; i++)
            {
                DefaultCharacter defaultCharacter = characterList.Find(a => a.CharacterId == gameData.faces[i].heroId);
                defaultCharacter.FaceList.Add(new Face { FaceId = gameData.faces[i].faceId, Name = gameData.faces[i].name, NameKey = gameData.faces[i].nameKey });
            }

            // Gear types, attrs and tiers are flat lists; nothing in this method attaches children
            // to them.
            List<GearType> gearTypeList = new List<GearType>();
            for(int i = 0;i < gameData.gearTypes.Length;i++)
            {
                gearTypeList.Add( new GearType(
                            gameData.gearTypes[i].gearType,
                            gameData.gearTypes[i].category,
                            gameData.gearTypes[i].name,
                            gameData.gearTypes[i].nameKey,
                            gameData.gearTypes[i].attrEnchantMaterialItemId,
                            gameData.gearTypes[i].attrEnchantEnabled,
                            gameData.gearTypes[i].runeEnchantEnabled
                    ) );
            }
            Config.instance.GearTypeList = gearTypeList;

            List<GearAttr> gearAttrList = new List<GearAttr>();

            for(int i = 0;i < gameData.gearAttrs.Length;i++)
            {
                gearAttrList.Add( new GearAttr {
                     GearId = gameData.gearAttrs[i].gearId
                    ,Type = gameData.gearAttrs[i].type
                    ,AttrId = gameData.gearAttrs[i].attrId
                    ,MinValue = gameData.gearAttrs[i].minValue
                    ,MaxValue = gameData.gearAttrs[i].maxValue
                } );
            }
            Config.instance.GearAttrList = gearAttrList;

            List<GearTier> gearTierList = new List<GearTier>( );

            for(int i = 0;i < gameData.gearTiers.Length;i++)
            {
                gearTierList.Add( new GearTier(
                    gameData.gearTiers[i].tier
                    ,gameData.gearTiers[i].maxElementalLevel
                        ,gameData.gearTiers[i].attrEnchantEnabled
                    )
                    );
            }
            Config.instance.GearTierList = gearTierList;

            // Gears are the parents, later in this method, for gearGradeDisassembleResults,
            // gearGrades (and through them skill-degree steps) and gearAttrEnchantLevelAttrs, all
            // attached by GearId.
            List<Gear> gearList = new List<Gear>();

            for(int i = 0;i < gameData.gears.Length;i++)
            {
                gearList.Add( new Gear(
                            gameData.gears[i].gearId,
                            gameData.gears[i].name,
                            gameData.gears[i].nameKey,
                            gameData.gears[i].description,
                            gameData.gears[i].descriptionKey,
                            gameData.gears[i].gearType, 
                            gameData.gears[i].heroId, 
                            gameData.gears[i].tier,
                            gameData.gears[i].requiredHeroLevel,
                            gameData.gears[i].twoHand,
                            gameData.gears[i].attackMotionCount,
                            (float)gameData.gears[i].attackRange,
                            gameData.gears[i].minSocketCount,
                            gameData.gears[i].maxSocketCount,
                            gameData.gears[i].nextTierGearId,
                            gameData.gears[i].requiredStrength,
                            gameData.gears[i].requiredAgility,
                            gameData.gears[i].requiredIntelligence,
                            gameData.gears[i].requiredStamina

                    ) );
            }
            Config.instance.GearList = gearList;

            // Grades and elementals are flat reference lists stored in Config after their loops.
            List<Grade> gradeList = new List<Grade>();

            for(int i = 0;i < gameData.grades.Length;i++)
            {
                gradeList.Add( new Grade(
                            gameData.grades[i].grade,
                            gameData.grades[i].name,
                            gameData.grades[i].nameKey,
                            gameData.grades[i].maxGearAttrEnchantLevel,
                            gameData.grades[i].runeEnchantEnabled
                    ) );
            }
            Config.instance.GradeList = gradeList;

            List<Elemental> elementalList = new List<Elemental>();

            for(int i = 0;i < gameData.elementals.Length;i++)
            {
                elementalList.Add( new Elemental(
                            gameData.elementals[i].elemental,
                            gameData.elementals[i].name,
                            gameData.elementals[i].nameKey
                    ) );
            }
            Config.instance.ElementalList = elementalList;

            // Fames are built before fameBuffs, so each buff can find its fame by FameId.
            List<Fame> fameList = new List<Fame>();

            for(int i = 0;i < gameData.fames.Length;i++)
            {
                fameList.Add( new Fame(
                            gameData.fames[i].fameId,
                            gameData.fames[i].point,
                            gameData.fames[i].title,
                            gameData.fames[i].titleKey
                    ) );
            }
            Config.instance.FameList = fameList;

            // The lambda captures nFameId, which is declared inside the loop body, so each pass
            // searches with its own row's id. Find returns the first match, so duplicate FameIds
            // send every buff to the first fame.
            for(int i = 0;i < gameData.fameBuffs.Length;i++)
            {
                int nFameId = gameData.fameBuffs[i].fameId;
                Fame fame = fameList.Find(a => a.FameId == nFameId);
                fame.FameBuffList.Add( new FameBuff ( 
                            nFameId,
                            gameData.fameBuffs[i].attrId,
                            (float)gameData.fameBuffs[i].value
                    ) );
            }

            // Achieves are the parents for heroAchieveBuffs and are keyed by both hero and achieve
            // id.
            List<Achieve> achieveList = new List<Achieve>();
            for(int i = 0;i < gameData.heroAchieves.Length;i++)
            {
                achieveList.Add( new Achieve(
                            gameData.heroAchieves[i].heroId,
                            gameData.heroAchieves[i].achieveId,
                            gameData.heroAchieves[i].title,
                            gameData.heroAchieves[i].titleKey,
                            gameData.heroAchieves[i].point
                    ) );
            }
            Config.instance.AchieveList = achieveList;

            for(int i = 0;i < gameData.heroAchieveBuffs.Length;i++)
            {
                int nHeroId = gameData.heroAchieveBuffs[i].heroId;
                int nAcheveId = gameData.heroAchieveBuffs[i].achieveId;
                // Buffs are matched on both AchieveId and CharacterId, so the same achieve id used
                // by two heroes keeps separate buff lists: a buff row for hero 1, achieve 5 never
                // lands on hero 2's achieve 5.
                Achieve achieve = achieveList.Find(a => a.AchieveId == nAcheveId && a.CharacterId == nHeroId);
                achieve.AchieveBuffList.Add( new AchieveBuff ( 
                            nHeroId,
                            nAcheveId,
                            gameData.heroAchieveBuffs[i].attrId,
                            (float)gameData.heroAchieveBuffs[i].value
                    ) );
            }

            // Disassemble results form a flat list keyed by grade and tier; no parent lookup is
            // involved.
            List<GearDisassembleResult> gearDisassembleResultList = new List<GearDisassembleResult>();

            for(int i = 0;i < gameData.gearDisassembleResults.Length;i++)
            {
                gearDisassembleResultList.Add( new GearDisassembleResult( ) { 
                    GradeId = gameData.gearDisassembleResults[i].grade,
                    Tier = gameData.gearDisassembleResults[i].tier,
                    AcquireItemId = gameData.gearDisassembleResults[i].acquireItemId,
                    AcquireRate = gameData.gearDisassembleResults[i].acquireRate,
                    MinAmount = gameData.gearDisassembleResults[i].minAmount,
                    MaxAmount = gameData.gearDisassembleResults[i].maxAmount,
                } );
            }
            Config.instance.GearDisassembleResultList = gearDisassembleResultList;

            // Three source tables are merged into one list, and each is tagged with its own
            // constant first argument (2, 3 or 4), so entries from different tables stay
            // distinguishable. Rune and jewel rows both take a piece id and a count.
            List<Recipe> recipeList = new List<Recipe>();
            for(int i = 0;i < gameData.runeRecipes.Length;i++)
            {
                recipeList.Add( new Recipe( 
                            2,
                            gameData.runeRecipes[i].itemId,
                            gameData.runeRecipes[i].requiredGold,
                            gameData.runeRecipes[i].runePieceId,
                            gameData.runeRecipes[i].count
                    ) );
            }
            for(int i = 0;i < gameData.jewelRecipes.Length;i++)
            {
                recipeList.Add( new Recipe( 
                            3,
                            gameData.jewelRecipes[i].itemId,
                            gameData.jewelRecipes[i].requiredGold,
                            gameData.jewelRecipes[i].jewelPieceId,
                            gameData.jewelRecipes[i].count
                    ) );
            }
            // Shine orichalcum rows need two materials and use ShineOrichalcumRecipe, which the
            // List<Recipe> accepts as a Recipe.
            for (int i = 0; i < gameData.shineOrichalcumRecipes.Length; i++)
            {
                recipeList.Add(new ShineOrichalcumRecipe(
                            4,
                            gameData.shineOrichalcumRecipes[i].itemId,
                            gameData.shineOrichalcumRecipes[i].requiredGold,
                            gameData.shineOrichalcumRecipes[i].orichalcumId,
                            gameData.shineOrichalcumRecipes[i].orichalcumCount,
                            gameData.shineOrichalcumRecipes[i].moonstoneId,
                            gameData.shineOrichalcumRecipes[i].moonstoneCount
                    ));
            }
            Config.instance.RecipeList = recipeList;

            // An AbnormalState is built only when abnormalStateId is above zero. An id of 0 or
            // less passes null, and the row's as_ columns are not used, except as_value1, which
            // also goes straight to HeroSkill as a float.
            List<HeroSkill> heroSkillList = new List<HeroSkill>();
            for(int i = 0;i < gameData.heroSkills.Length;i++)
            {
                AbnormalState abnormalState = null ;
                int nAsId = gameData.heroSkills[i].abnormalStateId;
                if( nAsId > 0 )
                {
                    // The int cast of as_value1 at the end truncates toward zero, so a value of
                    // 2.9 reaches AbnormalState as 2 while the HeroSkill argument keeps the
                    // fraction.
                    abnormalState = new AbnormalState( 
                    nAsId,
                    gameData.heroSkills[i].as_type,
                    gameData.heroSkills[i].as_isCasterOverlap,
                    gameData.heroSkills[i].as_isOtherOverlap,
                    gameData.heroSkills[i].as_buffType,
                    (float)gameData.heroSkills[i].as_factor,
                    (float)gameData.heroSkills[i].as_factorPerLevel,
                    (float)gameData.heroSkills[i].as_duration,
                    gameData.heroSkills[i].as_hitCount,
                    gameData.heroSkills[i].as_effect,
                    gameData.heroSkills[i].as_effectHeight,
                    gameData.heroSkills[i].as_sound,
                    gameData.heroSkills[i].as_resetEnabled,
                    (int)gameData.heroSkills[i].as_value1
                    );
                }

                // The possibly null abnormal state is passed along, so code reading a HeroSkill
                // must allow for a skill without one.
                heroSkillList.Add( new HeroSkill(
                            gameData.heroSkills[i].heroSkillId,
                            gameData.heroSkills[i].heroId,
                            gameData.heroSkills[i].name,
                            gameData.heroSkills[i].nameKey,
                            gameData.heroSkills[i].description,
                            gameData.heroSkills[i].descriptionKey,
                            gameData.heroSkills[i].requiredHeroLevel,
                            (float)gameData.heroSkills[i].range,
                            (float)gameData.heroSkills[i].castRange,
                            gameData.heroSkills[i].mp,
                            gameData.heroSkills[i].mpPerLevel,
                            (float)gameData.heroSkills[i].coolTime,
                            gameData.heroSkills[i].skillType,
                            gameData.heroSkills[i].anchorType,
                            gameData.heroSkills[i].areaType,
                            gameData.heroSkills[i].hitTarget,
                            (float)gameData.heroSkills[i].radius,
                            gameData.heroSkills[i].angle,
                            (float)gameData.heroSkills[i].width,
                            (float)gameData.heroSkills[i].height,
                            (float)gameData.heroSkills[i].factor,
                            (float)gameData.heroSkills[i].factorPerLevel,
                            (float)gameData.heroSkills[i].duration,
                            gameData.heroSkills[i].hitCount,
                            (float)gameData.heroSkills[i].hitDelay,
                            gameData.heroSkills[i].projectileEffect,
                            (float)gameData.heroSkills[i].projectileRange,
                            (float)gameData.heroSkills[i].projectileSpeed,
                            gameData.heroSkills[i].castEffect,
                            gameData.heroSkills[i].skillEffect,
                            gameData.heroSkills[i].hitEffect,
                            gameData.heroSkills[i].hitEffectHeight,
                            gameData.heroSkills[i].castSound,
                            gameData.heroSkills[i].hitSound,
                            gameData.heroSkills[i].damaged,
                            abnormalState,
                            (float)gameData.heroSkills[i].areaDistance,
                            (float)gameData.heroSkills[i].as_value1
                    ) );
            }
            Config.instance.HeroSkillList = heroSkillList;

            // Continents are the parents for regions, portals, NPCs, monster positions,
            // monster-book buffs, boss rewards and spawn schedules, story dungeons and essence
            // exchange rounds, all attached later by ContinentId.
            List<Continent> continentList = new List<Continent>();
            for(int i = 0;i < gameData.continents.Length;i++)
            {
                continentList.Add( new Continent(
                            gameData.continents[i].continentId,
                            gameData.continents[i].continentType,
                            gameData.continents[i].name,
                            gameData.continents[i].nameKey,
                            (float)gameData.continents[i].startXPosition,
                            (float)gameData.continents[i].startYPosition,
                            (float)gameData.continents[i].startZPosition,
                            gameData.continents[i].enterRequiredMainChapterId,
                            gameData.continents[i].locationId,
                            gameData.continents[i].minLevel,
                            gameData.continents[i].maxLevel,
                            gameData.continents[i].bossMonsterId,
                            (float)gameData.continents[i].spawnXPosition,
                            (float)gameData.continents[i].spawnYPosition,
                            (float)gameData.continents[i].spawnZPosition,
                            (float)gameData.continents[i].bossMoveRadius,
                            gameData.continents[i].recommendPower,
                            gameData.continents[i].bossTargetingInterval,
                            gameData.continents[i].pkEnabled,
                            gameData.continents[i].essenceExchangeResetUnOwnDia
                    ) );
            }
            // Config receives the list now, because later loops in this method look continents up
            // through Config.instance.ContinentList as well as through the local list.
            Config.instance.ContinentList = continentList;

            // Each region is added to its continent. An unmatched continentId makes Find return
            // null, and the Add throws NullReferenceException.
            for(int i = 0;i < gameData.regions.Length;i++)
            {
                int nContinentId = gameData.regions[i].continentId;
                Continent continent = continentList.Find(a => a.ContinentId == nContinentId);
                continent.RegionList.Add( new ContinentRegion(
                            gameData.regions[i].regionId,    
                            nContinentId,    
                            gameData.regions[i].name,    
                            gameData.regions[i].nameKey,    
                            (float)gameData.regions[i].startXPosition,    
                            (float)gameData.regions[i].startYPosition,    
                            (float)gameData.regions[i].startZPosition    
                    ) );
            }

            // Portals are stored under their continent. linkedPortalId is kept as a plain id and
            // is not resolved to a Portal object here.
            for(int i = 0;i < gameData.portals.Length;i++)
            {
                int nContinentId = gameData.portals[i].continentId;
                Continent continent = continentList.Find(a => a.ContinentId == nContinentId);
                continent.PortalList.Add( new Portal(
                            gameData.portals[i].portalId,
                            gameData.portals[i].name,
                            gameData.portals[i].nameKey,
                            gameData.portals[i].continentId,
                            (float)gameData.portals[i].startXPosition,
                            (float)gameData.portals[i].startYPosition,
                            (float)gameData.portals[i].startZPosition,
                            gameData.portals[i].linkedPortalId
                    ) );
            }

            // NPCs follow the same rule; the continent id passed in is the local copy, which
            // equals the row's own value.
            for(int i = 0;i < gameData.npcs.Length;i++)
            {
                int nContinentId = gameData.npcs[i].continentId;
                Continent continent = continentList.Find(a => a.ContinentId == nContinentId);
                continent.NpcList.Add( new Npc(
                            gameData.npcs[i].npcId,
                            gameData.npcs[i].name,
                            gameData.npcs[i].nameKey,
                            gameData.npcs[i].description,
                            gameData.npcs[i].descriptionKey,
                            nContinentId,
                            (float)gameData.npcs[i].xPosition,
                            (float)gameData.npcs[i].yPosition,
                            (float)gameData.npcs[i].zPosition,
                            (float)gameData.npcs[i].yRotation
                    ) );
            }

            // Chapters are built before chapter buffs, which find their parent by ChapterId.
            List<Chapter> chapterList = new List<Chapter>();
            for(int i = 0;i < gameData.mainChapters.Length;i++)
            {
                chapterList.Add( new Chapter(
                            gameData.mainChapters[i].chapterId,
                            gameData.mainChapters[i].name,
                            gameData.mainChapters[i].nameKey,
                            gameData.mainChapters[i].description,
                            gameData.mainChapters[i].descriptionKey,
                            gameData.mainChapters[i].mainQuestCount,
                            gameData.mainChapters[i].buffName,
                            gameData.mainChapters[i].buffNameKey
                    ) );
            }
            Config.instance.ChapterList =  chapterList;

            for(int i = 0;i < gameData.mainChapterBuffs.Length;i++)
            {
                int nChapterId = gameData.mainChapterBuffs[i].chapterId;
                // An unknown chapterId makes Find return null, and the Add below throws.
                Chapter chapter = chapterList.Find(a => a.ChapterId == nChapterId);
                chapter.ChapterBuffList.Add( new ChapterBuff(
                            nChapterId,
                            gameData.mainChapterBuffs[i].attrId,
                            (float)gameData.mainChapterBuffs[i].value
                    ) );
            }

            // Monsters are assigned to Config right after the loop, because the monster-skill loop
            // further down searches Config.instance.MonsterList.
            List<Monster> monsterList = new List<Monster>();
            for(int i = 0;i < gameData.monsters.Length;i++)
            {
                monsterList.Add( new Monster(
                            gameData.monsters[i].monsterId,
                            gameData.monsters[i].level,
                            (float)gameData.monsters[i].scale,
                            gameData.monsters[i].monsterCharacterId,
                            gameData.monsters[i].name,
                            gameData.monsters[i].nameKey,
                            gameData.monsters[i].maxHp,
                            gameData.monsters[i].hpRecovery,
                            gameData.monsters[i].physicalOffense,
                            gameData.monsters[i].magicalOffense,
                            gameData.monsters[i].physicalDefense,
                            gameData.monsters[i].magicalDefense,
                            gameData.monsters[i].accuracy,
                            gameData.monsters[i].dodge,
                            gameData.monsters[i].critical,
                            gameData.monsters[i].block,
                            (float)gameData.monsters[i].attackSpeed,
                            (float)gameData.monsters[i].moveSpeed,
                            (float)gameData.monsters[i].attackRange,
                            (float)gameData.monsters[i].hitRange,
                            gameData.monsters[i].hpPerHit,
                            gameData.monsters[i].addDamage,
                            gameData.monsters[i].damageReduction,
                            gameData.monsters[i].damageReflex,
                            gameData.monsters[i].elemental,
                            gameData.monsters[i].elementalLevel,
                            (float)gameData.monsters[i].visibilityDistance,
                            gameData.monsters[i].monsterSkillId,
                            gameData.monsters[i].knockBackImmune,
                            (float)gameData.monsters[i].activityRange

                    ) );
            }
            Config.instance.MonsterList = monsterList;

            // Gear enchant recipes form a flat table keyed by enchant level; they are not attached
            // to gears.
            List<GearEnchantRecipe> gearEnchantRecipeList = new List<GearEnchantRecipe>();
            for(int i = 0;i < gameData.gearEnchantRecipes.Length;i++)
            {
                gearEnchantRecipeList.Add( new GearEnchantRecipe(
                            gameData.gearEnchantRecipes[i].enchantLevel,
                            gameData.gearEnchantRecipes[i].gold,
                            gameData.gearEnchantRecipes[i].orichalcumId,
                            gameData.gearEnchantRecipes[i].orichalcumCount,
                            gameData.gearEnchantRecipes[i].successRate,
                            gameData.gearEnchantRecipes[i].material1ItemId,
                            gameData.gearEnchantRecipes[i].material1ItemCount,
                            gameData.gearEnchantRecipes[i].material2ItemId,
                            gameData.gearEnchantRecipes[i].material2ItemCount,
                            gameData.gearEnchantRecipes[i].protectionScrollCount
                    ) );
            }
            Config.instance.GearEnchantRecipeList = gearEnchantRecipeList;

            // The next several recipe tables are flat lists keyed by a level, tier or grade, and
            // each is stored in Config after its loop.
            List<GearEnchantLevelInheritRecipe> gearEnchantLevelInheritRecipeList = new List<GearEnchantLevelInheritRecipe>();
            for(int i = 0;i < gameData.gearEnchantLevelInheritRecipes.Length;i++)
            {
                gearEnchantLevelInheritRecipeList.Add( new GearEnchantLevelInheritRecipe(
                            gameData.gearEnchantLevelInheritRecipes[i].enchantLevel,
                            gameData.gearEnchantLevelInheritRecipes[i].gold,
                            gameData.gearEnchantLevelInheritRecipes[i].goldRate,
                            gameData.gearEnchantLevelInheritRecipes[i].unOwnDia
                    ) );
            }
            Config.instance.GearEnchantLevelInheritRecipeList = gearEnchantLevelInheritRecipeList;

            List<GearElementalEnchantRecipe> gearElementalEnchantRecipeList = new List<GearElementalEnchantRecipe>();
            for(int i = 0;i <  gameData.gearElementalEnchantRecipes.Length; i++)
            {
                gearElementalEnchantRecipeList.Add( new GearElementalEnchantRecipe( 
                            gameData.gearElementalEnchantRecipes[i].elementalLevel, 
                            gameData.gearElementalEnchantRecipes[i].gold, 
                            gameData.gearElementalEnchantRecipes[i].cardCount, 
                            gameData.gearElementalEnchantRecipes[i].successRate
                    ) );
            }
            Config.instance.GearElementalEnchantRecipeList = gearElementalEnchantRecipeList;



            List<GearElementalChangeRecipe> gearElementalChangeRecipeList = new List<GearElementalChangeRecipe>();
            for(int i = 0;i <  gameData.gearElementalChangeRecipes.Length; i++)
            {
                gearElementalChangeRecipeList.Add( new GearElementalChangeRecipe( 
                            gameData.gearElementalChangeRecipes[i].elementalLevel, 
                            gameData.gearElementalChangeRecipes[i].dia
                    ) );
            }
            Config.instance.GearElementalChangeRecipeList = gearElementalChangeRecipeList;

            List<GearElementalLevelInheritRecipe> gearElementalLevelInheritRecipeList = new List<GearElementalLevelInheritRecipe>();
            for(int i = 0;i <  gameData.gearElementalLevelInheritRecipes.Length; i++)
            {
                gearElementalLevelInheritRecipeList.Add( new GearElementalLevelInheritRecipe( 
                            gameData.gearElementalLevelInheritRecipes[i].elementalLevel, 
                            gameData.gearElementalLevelInheritRecipes[i].gold
                    ) );
            }
            Config.instance.GearElementalLevelInheritRecipeList = gearElementalLevelInheritRecipeList;

            List<GearComposeRecipe> gearComposeRecipeList = new List<GearComposeRecipe>();
            for(int i = 0;i <  gameData.gearComposeRecipes.Length; i++)
            {
                gearComposeRecipeList.Add( new GearComposeRecipe( 
                            gameData.gearComposeRecipes[i].tier,
                            gameData.gearComposeRecipes[i].magicPowder
                    ) );
            }
            Config.instance.GearComposeRecipeList = gearComposeRecipeList;

            List<GearTranscendRecipe> gearTranscendRecipeList = new List<GearTranscendRecipe>();
            for(int i = 0;i <  gameData.gearTranscendRecipes.Length; i++)
            {
                gearTranscendRecipeList.Add( new GearTranscendRecipe( 
                            gameData.gearTranscendRecipes[i].grade,
                            gameData.gearTranscendRecipes[i].gold,
                            gameData.gearTranscendRecipes[i].shineOrichalcumId,
                            gameData.gearTranscendRecipes[i].shineOrichalcumCount,
                            gameData.gearTranscendRecipes[i].jewelId,
                            gameData.gearTranscendRecipes[i].jewelCount,
                            gameData.gearTranscendRecipes[i].successRate
                    ) );
            }
            Config.instance.GearTranscendRecipeList = gearTranscendRecipeList;

            // Monster positions are attached per continent by ContinentId, with the same
            // null-on-miss rule as regions.
            for(int i = 0;i < gameData.continentMonsterPositions.Length;i++)
            {
                int nContinentId = gameData.continentMonsterPositions[i].continentId;
                Continent continent = continentList.Find(a => a.ContinentId == nContinentId);
                continent.ContinentMonsterList.Add( new ContinentMonster(
                            nContinentId,
                            gameData.continentMonsterPositions[i].monsterCharacterId,
                            (float)gameData.continentMonsterPositions[i].xPosition,
                            (float)gameData.continentMonsterPositions[i].yPosition,
                            (float)gameData.continentMonsterPositions[i].zPosition,
                            gameData.continentMonsterPositions[i].name,
                            gameData.continentMonsterPositions[i].nameKey,
                            gameData.continentMonsterPositions[i].level,
                            gameData.continentMonsterPositions[i].type
                    ) );
            }

            // Inventory and warehouse slot-extension recipes are flat lists keyed by slot number.
            List<InventorySlotExtendRecipe> inventorySlotExtendRecipeList = new List<InventorySlotExtendRecipe>();
            for(int i = 0;i < gameData.inventorySlotExtendRecipes.Length;i++)
            {
                inventorySlotExtendRecipeList.Add( new InventorySlotExtendRecipe(
                            gameData.inventorySlotExtendRecipes[i].slotNo,
                            gameData.inventorySlotExtendRecipes[i].unOwnDia,
                            gameData.inventorySlotExtendRecipes[i].requiredTime
                    ) );
            }
            Config.instance.InventorySlotExtendRecipeList = inventorySlotExtendRecipeList;

            List<WarehouseSlotExtendRecipe> warehouseSlotExtendRecipe = new List<WarehouseSlotExtendRecipe>();
            for(int i = 0;i < gameData.warehouseSlotExtendRecipes.Length;i++)
            {
                warehouseSlotExtendRecipe.Add( new WarehouseSlotExtendRecipe(
                            gameData.warehouseSlotExtendRecipes[i].slotNo,
                            gameData.warehouseSlotExtendRecipes[i].unOwnDia,
                            gameData.warehouseSlotExtendRecipes[i].requiredTime
                    ) );
            }
            Config.instance.WarehouseSlotExtendRecipeList = warehouseSlotExtendRecipe;

            // Enchant-level attributes stay in a flat list keyed by gear id and enchant level
            // rather than being attached to each Gear.
            List<GearEnchantLevelAttr> gearEnchantLevelAttrList = new List<GearEnchantLevelAttr>();
            for(int i = 0;i < gameData.gearEnchantLevelAttrs.Length;i++)
            {
                gearEnchantLevelAttrList.Add( new GearEnchantLevelAttr(
                            gameData.gearEnchantLevelAttrs[i].gearId,
                            gameData.gearEnchantLevelAttrs[i].enchantLevel,
                            gameData.gearEnchantLevelAttrs[i].attrId,
                            (float)gameData.gearEnchantLevelAttrs[i].value
                    ) );
            }
            Config.instance.GearEnchantLevelAttrList = gearEnchantLevelAttrList;

            List<GearElementalLevel> gearElementalLevelList = new List<GearElementalLevel>();
            for(int i = 0;i < gameData.gearElementalLevels.Length;i++)
            {
                gearElementalLevelList.Add( new GearElementalLevel(
                            gameData.gearElementalLevels[i].elementalLevel,
                            gameData.gearElementalLevels[i].value
                    ) );
            }
            Config.instance.GearElementalLevelList = gearElementalLevelList;

            // Achieve masters are a flat list unrelated to the per-hero achieves above.
            List<AchieveMaster> achieveMasterList = new List<AchieveMaster>();
            for(int i = 0;i < gameData.achieveMasters.Length;i++)
            {
                achieveMasterList.Add( new AchieveMaster(
                            gameData.achieveMasters[i].achieveMasterId,
                            gameData.achieveMasters[i].name,
                            gameData.achieveMasters[i].nameKey
                    ) );
            }
            Config.instance.AchieveMasterList = achieveMasterList;

            // Monster-book buffs attach to continents by ContinentId and throw at the Add on an
            // unknown id.
            for(int i = 0;i < gameData.monsterBookContinentBuffs.Length;i++)
            {
                int nContinentId = gameData.monsterBookContinentBuffs[i].continentId;
                Continent continent = continentList.Find(a => a.ContinentId == nContinentId);
                continent.MonsterBookContinentBuffList.Add( new MonsterBookContinentBuff(
                        nContinentId,
                        gameData.monsterBookContinentBuffs[i].attrId,
                        (float)gameData.monsterBookContinentBuffs[i].value
                    ) );
            }

            // Tradition buffs find their parent in Config.instance.TraditionList, built earlier.
            // An unmatched tradition throws at the Add.
            for(int i = 0;i < gameData.traditionBuffs.Length;i++)
            {
                int nTradition = gameData.traditionBuffs[i].tradition;
                Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == nTradition);
                tradition.TraditionBuffList.Add( new TraditionBuff(
                    gameData.traditionBuffs[i].heroId,
                    nTradition,
                    gameData.traditionBuffs[i].attrId,
                    (float)gameData.traditionBuffs[i].value
                    ) );
            }

            // Each skill row is copied onto every monster whose MonsterSkillId matches, so
            // monsters sharing an id get separate MonsterSkill objects built from the same row.
            // FindAll returns an empty list when nothing matches, so such a row is dropped without
            // an error, unlike the single-parent loops.
            for(int i = 0;i < gameData.monsterSkills.Length;i++)
            {
                int nMonsterSkillId = gameData.monsterSkills[i].monsterSkillId;
                List<Monster> monsterList2 = Config.instance.MonsterList.FindAll(a => a.MonsterSkillId == nMonsterSkillId);
                for(int i2 = 0;i2 < monsterList2.Count;i2++)
                {
                    monsterList2[i2].MonsterSkillList.Add( new MonsterSkill(
                                nMonsterSkillId,
                                gameData.monsterSkills[i].description,
                                (float)gameData.monsterSkills[i].range,
                                (float)gameData.monsterSkills[i].castRange,
                                (float)gameData.monsterSkills[i].coolTime,
                                gameData.monsterSkills[i].skillType,
                                gameData.monsterSkills[i].anchorType,
                                gameData.monsterSkills[i].areaType,
                                gameData.monsterSkills[i].hitTarget,
                                (float)gameData.monsterSkills[i].radius,
                                gameData.monsterSkills[i].angle,
                                (float)gameData.monsterSkills[i].width,
                                (float)gameData.monsterSkills[i].height,
                                (float)gameData.monsterSkills[i].factor,
                                (float)gameData.monsterSkills[i].duration,
                                gameData.monsterSkills[i].hitCount,
                                (float)gameData.monsterSkills[i].hitDelay,
                                gameData.monsterSkills[i].projectileEffect,
                                (float)gameData.monsterSkills[i].projectileRange,
                                (float)gameData.monsterSkills[i].projectileSpeed,
                                gameData.monsterSkills[i].castEffect,
                                gameData.monsterSkills[i].skillEffect,
                                gameData.monsterSkills[i].hitEffect,
                                gameData.monsterSkills[i].hitEffectHeight,
                                gameData.monsterSkills[i].castSound,
                                gameData.monsterSkills[i].hitSound,
                                (float)gameData.monsterSkills[i].areaDistance

                        ) );
                }
            }

            // Config receives the new list before it is filled, so a row that throws leaves Config
            // with a partly filled VIP list. The same holds for every list created directly in
            // Config below.
            Config.instance.VIPLevelList = new List<VIPLevel> ( );
            for(int i = 0;i < gameData.vipLevels.Length;i++)
            {
                Config.instance.VIPLevelList.Add( new VIPLevel( 
                        gameData.vipLevels[i].vipLevel,
                        gameData.vipLevels[i].requiredTotalPurchasedDia,
                        gameData.vipLevels[i].rewardMagicPowder,
                        gameData.vipLevels[i].teleportEnabled,
                        gameData.vipLevels[i].remoteWarehouseEnabled,
                        gameData.vipLevels[i].dailyQuestCompleteEnabled,
                        gameData.vipLevels[i].fieldOfHonorWaitingTimeRemoved,
                        gameData.vipLevels[i].additionalEnchantSuccessRate,
                        gameData.vipLevels[i].resurrectionCount,
                        gameData.vipLevels[i].additionalUseGoldCount,
                        gameData.vipLevels[i].additionalActivePoint,
                        gameData.vipLevels[i].fieldOfHonorBuyLimitCount,
                        gameData.vipLevels[i].training2xExpEnabled,
                        gameData.vipLevels[i].training4xExpEnabled,
                        gameData.vipLevels[i].additionalTombEnterCount,
                        gameData.vipLevels[i].additionalTradeShipEnterCount,
                        gameData.vipLevels[i].additionalExchangeGoldCount,
                        gameData.vipLevels[i].additionalExchangeOwnGoldCount,
                        gameData.vipLevels[i].additionalExchangeDiaCount,
                        gameData.vipLevels[i].additionalExchangeOwnDiaCount,
                        gameData.vipLevels[i].vipBossDungeonEnabled,
                        gameData.vipLevels[i].vipGoldDungeonEnabled,
                        true,
                        gameData.vipLevels[i].rewardStarEssence,
                        gameData.vipLevels[i].remotePotionShopEnabled
                        ) );
            }

            // VIP buffs find their level by VipLevel and throw at the Add when none matches.
            for(int i = 0;i < gameData.vipLevelBuffs.Length;i++)
            {
                int nVipLevel = gameData.vipLevelBuffs[i].vipLevel;
                VIPLevel vipLevel = Config.instance.VIPLevelList.Find(a => a.VipLevel == nVipLevel);
                vipLevel.VipLevelBuffList.Add( new VipLevelBuff(
                            nVipLevel,
                            gameData.vipLevelBuffs[i].attrId,
                            (float)gameData.vipLevelBuffs[i].value
                    ) );
            }

            // VIP rewards use the same lookup; a reward may name an item or a pet, and both ids
            // are stored as given.
            for(int i = 0;i < gameData.vipLevelRewards.Length;i++)
            {
                int nVipLevel = gameData.vipLevelRewards[i].vipLevel;
                VIPLevel vipLevel = Config.instance.VIPLevelList.Find(a => a.VipLevel == nVipLevel);
                vipLevel.VipLevelRewardList.Add( new VipLevelReward(
                            nVipLevel,
                            gameData.vipLevelRewards[i].rewardNo,
                            gameData.vipLevelRewards[i].type,
                            gameData.vipLevelRewards[i].itemId,
                            gameData.vipLevelRewards[i].count,
                            gameData.vipLevelRewards[i].petId,
                            gameData.vipLevelRewards[i].petInstanceId
                    ) );
            }

            // The value is cast to int, so a fractional weighting factor loses its fraction; for
            // example, 1.5 becomes 1.
            Config.instance.StatWeightingFactorList = new List<StatWeightingFactor>();
            for(int i = 0;i < gameData.statWeightingFactors.Length;i++)
            {
                Config.instance.StatWeightingFactorList.Add( new StatWeightingFactor( 
                    gameData.statWeightingFactors[i].statId,
                    gameData.statWeightingFactors[i].heroId,
                    gameData.statWeightingFactors[i].attrId,
                    (int)gameData.statWeightingFactors[i].value
                    ) );
            }

            // Enchant sets are built first, so their buff rows can find them by SetId.
            Config.instance.EquippedGearEnchantSetList = new List<EquippedGearEnchantSet>();
            for(int i = 0;i < gameData.equippedGearEnchantSets.Length;i++)
            {
                Config.instance.EquippedGearEnchantSetList.Add( new EquippedGearEnchantSet(
                        gameData.equippedGearEnchantSets[i].setId,
                        gameData.equippedGearEnchantSets[i].enchantLevel,
                        gameData.equippedGearEnchantSets[i].count
                    ) );
            }

            for(int i = 0;i < gameData.equippedGearEnchantSetBuffs.Length;i++)
            {
                int nSetId = gameData.equippedGearEnchantSetBuffs[i].setId;
                EquippedGearEnchantSet equippedGearEnchantSet = Config.instance.EquippedGearEnchantSetList.Find(a => a.SetId == nSetId);
                equippedGearEnchantSet.EquippedGearEnchantSetBuffList.Add( new EquippedGearEnchantSetBuff(
                    nSetId,
                    gameData.equippedGearEnchantSetBuffs[i].attrId,
                    (float)gameData.equippedGearEnchantSetBuffs[i].value
                    ) );
            }

            // Grade sets follow the same order as enchant sets: parents first, then buffs.
            Config.instance.EquippedGearGradeSetList = new List<EquippedGearGradeSet>();
            for(int i = 0;i < gameData.equippedGearGradeSets.Length;i++)
            {
                Config.instance.EquippedGearGradeSetList.Add( new EquippedGearGradeSet(
                        gameData.equippedGearGradeSets[i].setId,
                        gameData.equippedGearGradeSets[i].grade,
                        gameData.equippedGearGradeSets[i].count,
                        gameData.equippedGearGradeSets[i].blessed
                    ) );
            }

            for(int i = 0;i < gameData.equippedGearGradeSetBuffs.Length;i++)
            {
                int nSetId = gameData.equippedGearGradeSetBuffs[i].setId;
                var equippedGearGradeSet = Config.instance.EquippedGearGradeSetList.Find(a => a.SetId == nSetId);
                equippedGearGradeSet.EquippedGearGradeSetBuffList.Add( new EquippedGearGradeSetBuff(
                    nSetId,
                    gameData.equippedGearGradeSetBuffs[i].attrId,
                    (float)gameData.equippedGearGradeSetBuffs[i].value
                    ) );
            }

            // The cursed dock section is optional. When it is null, Config.instance.CursedDock
            // keeps whatever value it already had, and the NPC, clear-grade, waypoint and reward
            // tables are not read.
            WebCommon.WPDCursedDock wpdCursedDock = gameData.cursedDock;
            if (wpdCursedDock != null)
            {
                Config.instance.CursedDock = new CursedDock(
                                wpdCursedDock.requiredMainQuestId,
                                wpdCursedDock.enterCount,
                                wpdCursedDock.maxMemberCount,
                                wpdCursedDock.startDelayTime,
                                wpdCursedDock.limitTime,
                                wpdCursedDock.rewardDuration,
                                wpdCursedDock.exp,
                                wpdCursedDock.ownGold,
                                (float)wpdCursedDock.startXPosition,
                                (float)wpdCursedDock.startYPosition,
                                (float)wpdCursedDock.startZPosition,
                                (float)wpdCursedDock.startRadius,
                                (float)wpdCursedDock.endXPosition,
                                (float)wpdCursedDock.endYPosition,
                                (float)wpdCursedDock.endZPosition,
                                wpdCursedDock.locationId,
                                wpdCursedDock.requiredMountTier,
                                wpdCursedDock.rewardPick2UnOwnDia,
                                wpdCursedDock.rewardPick3UnOwnDia,
                                wpdCursedDock.rewardPick4UnOwnDia,
                                wpdCursedDock.rewardPickAllUnOwnDia
                    );
                

                // Read without a null check, so the data must include the NPC whenever the dock
                // itself is present.
                WebCommon.WPDCursedDockNpc wpdCursedDockNpc = gameData.cursedDockNpc;
                Config.instance.CursedDock.CursedDockNpc = new CursedDockNpc(
                            wpdCursedDockNpc.name,
                            wpdCursedDockNpc.nameKey,
                            wpdCursedDockNpc.level,
                            wpdCursedDockNpc.maxHp,
                            wpdCursedDockNpc.physicalDefense,
                            wpdCursedDockNpc.magicalDefense,
                            wpdCursedDockNpc.dodge,
                            (float)wpdCursedDockNpc.moveSpeed
                    );

                for( int i = 0; i < gameData.cursedDockClearGrades.Length; i++ )
                {
                    Config.instance.CursedDock.CursedDockClearGradeList.Add( new CursedDockClearGrade( 
                                gameData.cursedDockClearGrades[i].clearGradeId,
                                gameData.cursedDockClearGrades[i].npcRemainHpRate,
                                gameData.cursedDockClearGrades[i].rewardRate
                        ) );
                }

                // Waypoints are appended in source order; wayPointNo is stored, but the list is
                // not sorted by it.
                for( int i = 0; i < gameData.cursedDockWayPoints.Length; i++ )
                {
                    Config.instance.CursedDock.CursedDockWayPointList.Add( new CursedDockWayPoint( 
                                gameData.cursedDockWayPoints[i].wayPointNo,
                                (float)gameData.cursedDockWayPoints[i].xPosition,
                                (float)gameData.cursedDockWayPoints[i].yPosition,
                                (float)gameData.cursedDockWayPoints[i].zPosition
                        ) );
                }

                for( int i = 0; i < gameData.cursedDockAvailableRewards.Length; i++ )
                {
                    Config.instance.CursedDock.CursedDockAvailableRewardList.Add( new CursedDockAvailableReward( 
                                gameData.cursedDockAvailableRewards[i].rewardNo,
                                gameData.cursedDockAvailableRewards[i].itemId

                        ) );
                }
            }

            // Market categories and locations are flat lists replaced on each parse.
            Config.instance.MarketCategoryList = new List<MarketCategory>( );
            for( int i = 0; i < gameData.marketCategories.Length; i++ )
            {
                Config.instance.MarketCategoryList.Add( new MarketCategory ( 
                            gameData.marketCategories[i].categoryId,
                            gameData.marketCategories[i].depth,
                            gameData.marketCategories[i].group,
                            gameData.marketCategories[i].name,
                            gameData.marketCategories[i].nameKey,
                            gameData.marketCategories[i].subCategoryGroup
                    ) );
            }

            Config.instance.LocationList = new List<Location> ( );
            for( int i = 0; i < gameData.locations.Length; i++ )
            {
                Config.instance.LocationList.Add( new Location ( 
                            gameData.locations[i].locationId,
                            gameData.locations[i].name,
                            gameData.locations[i].nameKey,
                            gameData.locations[i].moneyBuffEnabled
                    ) );
            }

            // Unlike the cursed dock, this section is used without a null check, so the data must
            // supply it. Its mineral, arrangement and schedule tables are then appended to the new
            // GouthanMine.
            WebCommon.WPDGouthanMine wpdGouthanMine = gameData.gouthanMine;
			Config.instance.GouthanMine = new GouthanMine(
							wpdGouthanMine.requiredMainQuestId,
							wpdGouthanMine.miningCount,
							(float)wpdGouthanMine.startXPosition,
							(float)wpdGouthanMine.startYPosition,
							(float)wpdGouthanMine.startZPosition,
							(float)wpdGouthanMine.startRadius,
							(float)wpdGouthanMine.safezoneXPosition,
							(float)wpdGouthanMine.safezoneYPosition,
							(float)wpdGouthanMine.safezoneZPosition,
							(float)wpdGouthanMine.safezoneRadius,
							wpdGouthanMine.locationId,
							wpdGouthanMine.pkEnabled
					);

            for( int i = 0; i < gameData.gouthanMineMinerals.Length; i++ )
            {
			    Config.instance.GouthanMine.GouthanMineMineralList.Add( new GouthanMineMineral ( 
						gameData.gouthanMineMinerals[i].mineralId,
						gameData.gouthanMineMinerals[i].name,
						gameData.gouthanMineMinerals[i].nameKey,
						gameData.gouthanMineMinerals[i].type,
						gameData.gouthanMineMinerals[i].size,
						gameData.gouthanMineMinerals[i].ownGold,
						gameData.gouthanMineMinerals[i].magicPowder,
						gameData.gouthanMineMinerals[i].ownDia,
						gameData.gouthanMineMinerals[i].miningDuration,
						gameData.gouthanMineMinerals[i].regenDuration,
						(float)gameData.gouthanMineMinerals[i].miningRange
					) );
            }

            // Arrangements refer to minerals by mineralId only; no lookup links them here.
            for( int i = 0; i < gameData.gouthanMineMineralArranges.Length; i++ )
            {
			    Config.instance.GouthanMine.GouthanMineMineralArrangeList.Add( new GouthanMineMineralArrange ( 
							gameData.gouthanMineMineralArranges[i].arrangeId,
							gameData.gouthanMineMineralArranges[i].mineralId,
							(float)gameData.gouthanMineMineralArranges[i].xPosition,
							(float)gameData.gouthanMineMineralArranges[i].yPosition,
							(float)gameData.gouthanMineMineralArranges[i].zPosition,
							(float)gameData.gouthanMineMineralArranges[i].xRotation,
							(float)gameData.gouthanMineMineralArranges[i].yRotation,
							(float)gameData.gouthanMineMineralArranges[i].zRotation
					) );
            }

            for( int i = 0; i < gameData.gouthanMineEventSchedules.Length; i++ )
            {
			    Config.instance.GouthanMine.GouthanMineEventScheduleList.Add( new GouthanMineEventSchedule ( 
							gameData.gouthanMineEventSchedules[i].scheduleId,
							gameData.gouthanMineEventSchedules[i].startTime,
							gameData.gouthanMineEventSchedules[i].endTime,
							(float)gameData.gouthanMineEventSchedules[i].rewardFactor
					) );
            }

            // System messages, menu activations, growth entries and hero-level growth entries are
            // flat lookup tables built directly into Config.
            Config.instance.SystemMessageList = new List<SystemMessage> ( );
            for( int i = 0; i < gameData.systemMessages.Length; i++ )
            {
                Config.instance.SystemMessageList.Add( new SystemMessage ( 
                            gameData.systemMessages[i].messageId,
                            gameData.systemMessages[i].description,
                            gameData.systemMessages[i].descriptionKey,
                            gameData.systemMessages[i].applyType
                    ) );
            }

            Config.instance.MenuActivationList = new List<MenuActivation> ( );
            for( int i = 0; i < gameData.menuActivations.Length; i++ )
            {
                Config.instance.MenuActivationList.Add(new MenuActivation(
                                                                               gameData.menuActivations[i].activationNo,
                                                                               gameData.menuActivations[i].requiredMainQuestId,
                                                                               gameData.menuActivations[i].iconId,
                                                                               gameData.menuActivations[i].menuType,
                                                                               gameData.menuActivations[i].description,
                                                                               gameData.menuActivations[i].descriptionKey,
                                                                               gameData.menuActivations[i].displayType,
                                                                               gameData.menuActivations[i].title,
                                                                               gameData.menuActivations[i].titleKey
                                                                           ));
            }

            Config.instance.GrowthEntryList = new List<GrowthEntry> ( );
            for( int i = 0; i < gameData.growthEntries.Length; i++ )
            {
                Config.instance.GrowthEntryList.Add( new GrowthEntry ( 
                            gameData.growthEntries[i].entryId,
                            gameData.growthEntries[i].description,
                            gameData.growthEntries[i].descriptionKey
                    ) );
            }

            Config.instance.HeroLevelGrowthEntryList = new List<HeroLevelGrowthEntry> ( );
            for( int i = 0; i < gameData.heroLevelGrowthEntries.Length; i++ )
            {
                Config.instance.HeroLevelGrowthEntryList.Add( new HeroLevelGrowthEntry ( 
                            gameData.heroLevelGrowthEntries[i].level,
                            gameData.heroLevelGrowthEntries[i].entryId,
                            gameData.heroLevelGrowthEntries[i].value
                    ) );
            }

            Config.instance.HeroSetGearList = new List<HeroSetGear>( );
            for( int i = 0; i < gameData.heroSetGears.Length; i++ )
            {
                Config.instance.HeroSetGearList.Add( new HeroSetGear ( 
                            gameData.heroSetGears[i].heroId,
                            gameData.heroSetGears[i].tier,
                            gameData.heroSetGears[i].gearId,
                            gameData.heroSetGears[i].grade,
                            gameData.heroSetGears[i].enchantLevel
                    ) );
            }

            // Money buffs come before their attribute rows, which find the buff by BuffId.
            Config.instance.MoneyBuffList = new List<MoneyBuff> ( );
            for( int i = 0; i < gameData.moneyBuffs.Length; i++ )
            {
                Config.instance.MoneyBuffList.Add( new MoneyBuff ( 
                            gameData.moneyBuffs[i].buffId,
                            gameData.moneyBuffs[i].name,
                            gameData.moneyBuffs[i].nameKey,
                            gameData.moneyBuffs[i].duration,
                            gameData.moneyBuffs[i].moneyType,
                            gameData.moneyBuffs[i].price
                    ) );
            }

            for( int i = 0; i < gameData.moneyBuffAttrs.Length; i++ )
            {
                int nBuffId = gameData.moneyBuffAttrs[i].buffId;
                var moneyBuff = Config.instance.MoneyBuffList.Find(a => a.BuffId == nBuffId);
                moneyBuff.MoneyBuffAttrList.Add( new MoneyBuffAttr ( 
                            nBuffId,
                            gameData.moneyBuffAttrs[i].attrId,
                            (float)gameData.moneyBuffAttrs[i].value
                    ) );
            }

            // The daily quest reward tables are kept as separate flat lists. Reward items are tied
            // to rewards only through group ids, not by nesting.
            Config.instance.DailyQuestRewardList = new List<DailyQuestReward> ( );
            for( int i = 0; i < gameData.dailyQuestRewards.Length; i++ )
            {
                Config.instance.DailyQuestRewardList.Add( new DailyQuestReward ( 
                            gameData.dailyQuestRewards[i].rewardId,
                            gameData.dailyQuestRewards[i].exp
                    ) );
            }

            Config.instance.DailyQuestRewardItemList = new List<DailyQuestRewardItem> ( );
            for( int i = 0; i < gameData.dailyQuestRewardItems.Length; i++ )
            {
                Config.instance.DailyQuestRewardItemList.Add( new DailyQuestRewardItem ( 
                            gameData.dailyQuestRewardItems[i].rewardItemGroupId,
                            gameData.dailyQuestRewardItems[i].itemId,
                            gameData.dailyQuestRewardItems[i].count
                    ) );
            }

            Config.instance.DailyQuestRoundRewardList = new List<DailyQuestRoundReward> ( );
            for( int i = 0; i < gameData.dailyQuestRoundRewards.Length; i++ )
            {
                Config.instance.DailyQuestRoundRewardList.Add( new DailyQuestRoundReward ( 
                            gameData.dailyQuestRoundRewards[i].rewardId,
                            gameData.dailyQuestRoundRewards[i].exp,
                            gameData.dailyQuestRoundRewards[i].starEssense
                    ) );
            }

            Config.instance.DailyQuestRoundRewardItemList = new List<DailyQuestRoundRewardItem> ( );
            for( int i = 0; i < gameData.dailyQuestRoundRewardItems.Length; i++ )
            {
                Config.instance.DailyQuestRoundRewardItemList.Add( new DailyQuestRoundRewardItem ( 
                            gameData.dailyQuestRoundRewardItems[i].rewardItemGroupId,
                            gameData.dailyQuestRoundRewardItems[i].itemId,
                            gameData.dailyQuestRoundRewardItems[i].count
                    ) );
            }

            Config.instance.SuppressionQuestRoundRewardList = new List<SuppressionQuestRoundReward>( );
            for( int i = 0; i < gameData.suppressionQuestRoundRewards.Length; i++ )
            {
                Config.instance.SuppressionQuestRoundRewardList.Add( new SuppressionQuestRoundReward ( 
                            gameData.suppressionQuestRoundRewards[i].rewardId,
                            gameData.suppressionQuestRoundRewards[i].ownDia,
                            gameData.suppressionQuestRoundRewards[i].exp
                    ) );
            }

            // The marble recipe is a single object read without a null check, so the data must
            // always contain it.
            WebCommon.WPDMarbleRecipe wpdMarbleRecipe = gameData.marbleRecipe;
            Config.instance.MarbleRecipe = new MarbleRecipe ( 
                            wpdMarbleRecipe.requiredGold,
                            wpdMarbleRecipe.marblePieceId,
                            wpdMarbleRecipe.marblePieceCount,
                            wpdMarbleRecipe.questionPieceId,
                            wpdMarbleRecipe.questionPieceCount,
                            wpdMarbleRecipe.successRate
                    );

            // Pet phases and pets are built before pet levels, which find their pet by PetId.
            Config.instance.PetPhaseList = new List<PetPhase>( );
            for( int i = 0; i < gameData.petPhases.Length; i++ )
            {
                Config.instance.PetPhaseList.Add( new PetPhase ( 
                            gameData.petPhases[i].phaseId
                    ) );
            }

            Config.instance.PetList = new List<Pet> ( );
            for( int i = 0; i < gameData.pets.Length; i++ )
            {
                Config.instance.PetList.Add( new Pet ( 
                            gameData.pets[i].petId,
                            gameData.pets[i].name,
                            gameData.pets[i].nameKey,
                            gameData.pets[i].phaseId,
                            gameData.pets[i].heroId,
                            gameData.pets[i].requiredHeroLevel,
                            gameData.pets[i].ridable,
                            (float)gameData.pets[i].viewScale
                    ) );
            }

            for( int i = 0; i < gameData.petLevels.Length; i++ )
            {
                int nPetId = gameData.petLevels[i].petId;
                // An unknown petId makes Find return null, and the Add below throws.
                var pet = Config.instance.PetList.Find(a => a.PetId == nPetId);
                pet.PetLevelList.Add( new PetLevel ( 
                            nPetId,
                            gameData.petLevels[i].level,
                            gameData.petLevels[i].requiredHeart,
                            gameData.petLevels[i].physicalOffense,
                            gameData.petLevels[i].magicalOffense,
                            gameData.petLevels[i].physicalDefense,
                            gameData.petLevels[i].magicalDefense,
                            gameData.petLevels[i].accuracy,
                            gameData.petLevels[i].maxHp,
                            (float)gameData.petLevels[i].moveSpeed,
                            gameData.petLevels[i].dodge,
                            gameData.petLevels[i].addDamage,
                            gameData.petLevels[i].hpPerHit,
                            gameData.petLevels[i].hpAmp,
                            gameData.petLevels[i].disassembleHeart,
                            gameData.petLevels[i].qualityDisassembleUnOwnDia,
                            gameData.petLevels[i].qualityDisassembleHeart
                    ) );
            }

            // Field of honor is required data: it is read without a null check, and its ranking
            // rewards and reward items are appended to it.
            WebCommon.WPDFieldOfHonor wpdFieldOfHonor = gameData.fieldOfHonor;
            Config.instance.FOH = new FieldOfHonor (
                            wpdFieldOfHonor.requiredMainQuestId,
                            wpdFieldOfHonor.freeChallengeCount,
                            wpdFieldOfHonor.additionalChallengeUnOwnDia,
                            wpdFieldOfHonor.waitingTimeResetUnOwnDia,
                            wpdFieldOfHonor.waitingTime,
                            wpdFieldOfHonor.startDelayTime,
                            wpdFieldOfHonor.limitTime,
                            wpdFieldOfHonor.rewardDuration,
                            wpdFieldOfHonor.rankingRewardInterval,
                            wpdFieldOfHonor.sceneName,
                            (float)wpdFieldOfHonor.startXPosition,
                            (float)wpdFieldOfHonor.startYPosition,
                            (float)wpdFieldOfHonor.startZPosition,
                            (float)wpdFieldOfHonor.targetXPosition,
                            (float)wpdFieldOfHonor.targetYPosition,
                            (float)wpdFieldOfHonor.targetZPosition,
                            wpdFieldOfHonor.locationId
                    );

            for( int i = 0; i < gameData.fieldOfHonorRankingRewards.Length; i++ )
            {
				Config.instance.FOH.FieldOfHonorRankingRewardList.Add( new FieldOfHonorRankingReward ( 
				            gameData.fieldOfHonorRankingRewards[i].minRank,
				            gameData.fieldOfHonorRankingRewards[i].maxRank,
				            gameData.fieldOfHonorRankingRewards[i].exp
				        ) );
            }

            // Reward items are matched to a ranking reward by the exact pair of MinRank and
            // MaxRank. An item row for ranks 1 to 3 attaches only to the reward for 1 to 3, not to
            // one covering 1 to 10, and with no exact match the Add throws.
            for( int i = 0; i < gameData.fieldOfHonorRankingRewardItems.Length; i++ )
            {
                int nMinRank = gameData.fieldOfHonorRankingRewardItems[i].minRank;
                int nMaxRank = gameData.fieldOfHonorRankingRewardItems[i].maxRank;
                var fieldOfHonorRankingReward = Config.instance.FOH.FieldOfHonorRankingRewardList.Find(a => a.MinRank == nMinRank && a.MaxRank == nMaxRank);
				fieldOfHonorRankingReward.FieldOfHonorRankingRewardItemList.Add( new FieldOfHonorRankingRewardItem( 
				            gameData.fieldOfHonorRankingRewardItems[i].minRank,
				            gameData.fieldOfHonorRankingRewardItems[i].maxRank,
				            gameData.fieldOfHonorRankingRewardItems[i].itemId,
				            gameData.fieldOfHonorRankingRewardItems[i].itemCount
				    ) );
            }

            // Abyss tower is required data, read without a null check; its floors are appended in
            // source order.
            WebCommon.WPDAbyssTower wpdAbyssTower = gameData.abyssTower;
            Config.instance.AbyssTower = new AbyssTower(
                            wpdAbyssTower.requiredMainQuestId,
                            wpdAbyssTower.startDelayTime,
                            wpdAbyssTower.limitTime,
                            wpdAbyssTower.locationId
                );

            for( int i = 0; i < gameData.abyssTowerFloors.Length; i++ )
            {
			    Config.instance.AbyssTower.AbyssTowerFloorList.Add( new AbyssTowerFloor ( 
						gameData.abyssTowerFloors[i].floor,
						gameData.abyssTowerFloors[i].sceneName,
						gameData.abyssTowerFloors[i].clearOwnGold,
						gameData.abyssTowerFloors[i].clearStarEssense,
						gameData.abyssTowerFloors[i].sweepOwnGold,
						gameData.abyssTowerFloors[i].sweepStarEssense,
						(float)gameData.abyssTowerFloors[i].startXPosition,
						(float)gameData.abyssTowerFloors[i].startYPosition,
						(float)gameData.abyssTowerFloors[i].startZPosition,
						(float)gameData.abyssTowerFloors[i].spawnXPosition,
						(float)gameData.abyssTowerFloors[i].spawnYPosition,
						(float)gameData.abyssTowerFloors[i].spawnZPosition,
						(float)gameData.abyssTowerFloors[i].spawnRadius,
                        gameData.abyssTowerFloors[i].clearItemId,
                        gameData.abyssTowerFloors[i].clearItemCount,
                        gameData.abyssTowerFloors[i].sweepItemId,
                        gameData.abyssTowerFloors[i].sweepItemCount,
						gameData.abyssTowerFloors[i].recommendPower
					) );
            }

            // Arena is required data. Its winner buffs, rewards and open schedules are appended to
            // the new Arena without lookups.
            WebCommon.WPDArena wpdArena = gameData.arena;
            Config.instance.Arena = new Arena( 
                            wpdArena.requiredMainQuestId,
                            wpdArena.recommendPower,
                            wpdArena.sceneName,
                            (float)wpdArena.startXPosition,
                            (float)wpdArena.startYPosition,
                            (float)wpdArena.startZPosition,
                            wpdArena.startDelayTime,
                            wpdArena.limitTime,
                            wpdArena.maxMemberCount,
                            wpdArena.pointPerKill,
                            wpdArena.winnerPoint,
                            wpdArena.winnerBuffDuration,
                            wpdArena.locationId,
                            wpdArena.teleportConsumeFp,
                            wpdArena.maxPlayCount,
                            wpdArena.requiredMountTier,
                            wpdArena.resurrectionInvincibleTime
                    );

            for(int i = 0;i < gameData.arenaWinnerBuffs.Length; i++)
            {
                Config.instance.Arena.ArenaWinnerBuffList.Add( new ArenaWinnerBuff(
                            gameData.arenaWinnerBuffs[i].attrId,
                            (float)gameData.arenaWinnerBuffs[i].value
                    ) );
            }

            for( int i = 0; i < gameData.arenaAvailableRewards.Length; i++ )
            {
                // itemId is cast to int here, as in the battlefield reward tables below.
                Config.instance.Arena.ArenaAvailableRewardList.Add( new ArenaAvailableReward( 
                            gameData.arenaAvailableRewards[i].rewardNo,
                            (int)gameData.arenaAvailableRewards[i].itemId
                    ) );
            }

            for( int i = 0; i < gameData.arenaOpenSchedules.Length; i++ )
            {
                Config.instance.Arena.OpenScheduleList.Add( new OpenSchedule( 
                            gameData.arenaOpenSchedules[i].scheduleId,
                            gameData.arenaOpenSchedules[i].openTime
                    ) );
            }

            // Team, job and guild battlefields are optional: a null section leaves the matching
            // Config field unchanged and skips its child tables.
            WebCommon.WPDTeamBattlefield wpdTeamBattlefield = gameData.teamBattlefield;
            if( wpdTeamBattlefield != null )
            {
                Config.instance.TeamBattlefield = new TeamBattlefield( 
                                wpdTeamBattlefield.requiredMainQuestId,
                                wpdTeamBattlefield.requiredMountTier,
                                wpdTeamBattlefield.recommendPower,
                                wpdTeamBattlefield.sceneName,
                                (float)wpdTeamBattlefield.startXPosition,
                                (float)wpdTeamBattlefield.startYPosition,
                                (float)wpdTeamBattlefield.startZPosition,
                                (float)wpdTeamBattlefield.startRadius,
                                wpdTeamBattlefield.startDelayTime,
                                wpdTeamBattlefield.limitTime,
                                wpdTeamBattlefield.openTime,
                                wpdTeamBattlefield.maxMemberCount,
                                wpdTeamBattlefield.maxMemberCountPerTeam,
                                wpdTeamBattlefield.pointPerKill,
                                wpdTeamBattlefield.rewardDuration,
                                wpdTeamBattlefield.maxPlayCount,
                                wpdTeamBattlefield.locationId,
                                wpdTeamBattlefield.battleDelayTime,
                                wpdTeamBattlefield.resurrectionInvincibleTime,
                                wpdTeamBattlefield.winPoint
                        );

                for(int i = 0;i < gameData.teamBattlefieldAvailableRewards.Length; i++)
                {
                    Config.instance.TeamBattlefield.TeamBattlefieldAvailableRewardList.Add( new TeamBattlefieldAvailableReward(
                                gameData.teamBattlefieldAvailableRewards[i].rewardNo,
                                (int)gameData.teamBattlefieldAvailableRewards[i].itemId
                        ) );
                }
            }

            // The job battlefield adds winner buffs as well as rewards, both appended in source
            // order.
            WebCommon.WPDJobBattlefield wpdJobBattlefield = gameData.jobBattlefield;
            if( wpdJobBattlefield != null )
            {
                Config.instance.JobBattlefield = new JobBattlefield( 
                                wpdJobBattlefield.requiredMainQuestId,
                                wpdJobBattlefield.requiredMountTier,
                                wpdJobBattlefield.recommendPower,
                                wpdJobBattlefield.sceneName,
                                (float)wpdJobBattlefield.startXPosition,
                                (float)wpdJobBattlefield.startYPosition,
                                (float)wpdJobBattlefield.startZPosition,
                                (float)wpdJobBattlefield.startRadius,
                                wpdJobBattlefield.startDelayTime,
                                wpdJobBattlefield.limitTime,
                                wpdJobBattlefield.openTime,
                                wpdJobBattlefield.maxMemberCount,
                                wpdJobBattlefield.maxMemberCountPerJob,
                                wpdJobBattlefield.pointPerKill,
                                wpdJobBattlefield.rewardDuration,
                                wpdJobBattlefield.maxPlayCount,
                                wpdJobBattlefield.locationId
                        );

                for(int i = 0;i < gameData.jobBattlefieldAvailableRewards.Length; i++)
                {
                    Config.instance.JobBattlefield.JobBattlefieldAvailableRewardList.Add( new JobBattlefieldAvailableReward(
                                gameData.jobBattlefieldAvailableRewards[i].rewardNo,
                                (int)gameData.jobBattlefieldAvailableRewards[i].itemId
                        ) );
                }

                for(int i = 0;i < gameData.jobBattlefieldWinnerBuffs.Length; i++)
                {
                    Config.instance.JobBattlefield.JobBattlefieldWinnerBuffList.Add( new JobBattlefieldWinnerBuff(
                                gameData.jobBattlefieldWinnerBuffs[i].attrId,
                                (float)gameData.jobBattlefieldWinnerBuffs[i].value
                        ) );
                }
            }

            // The guild battlefield has the same child tables as the job battlefield.
            WebCommon.WPDGuildBattlefield wpdGuildBattlefield = gameData.guildBattlefield;
            if( wpdGuildBattlefield != null )
            {
                Config.instance.GuildBattlefield = new GuildBattlefield( 
                                wpdGuildBattlefield.requiredMainQuestId,
                                wpdGuildBattlefield.requiredMountTier,
                                wpdGuildBattlefield.recommendPower,
                                wpdGuildBattlefield.sceneName,
                                (float)wpdGuildBattlefield.startXPosition,
                                (float)wpdGuildBattlefield.startYPosition,
                                (float)wpdGuildBattlefield.startZPosition,
                                (float)wpdGuildBattlefield.startRadius,
                                wpdGuildBattlefield.startDelayTime,
                                wpdGuildBattlefield.limitTime,
                                wpdGuildBattlefield.openTime,
                                wpdGuildBattlefield.maxMemberCount,
                                wpdGuildBattlefield.maxMemberCountPerGuild,
                                wpdGuildBattlefield.pointPerKill,
                                wpdGuildBattlefield.rewardDuration,
                                wpdGuildBattlefield.maxPlayCount,
                                wpdGuildBattlefield.locationId,
                                wpdGuildBattlefield.resurrectionInvincibleTime

                        );

                for(int i = 0;i < gameData.guildBattlefieldAvailableRewards.Length; i++)
                {
                    Config.instance.GuildBattlefield.GuildBattlefieldAvailableRewardList.Add( new GuildBattlefieldAvailableReward(
                                gameData.guildBattlefieldAvailableRewards[i].rewardNo,
                                (int)gameData.guildBattlefieldAvailableRewards[i].itemId
                        ) );
                }

                for(int i = 0;i < gameData.guildBattlefieldWinnerBuffs.Length; i++)
                {
                    Config.instance.GuildBattlefield.GuildBattlefieldWinnerBuffList.Add( new GuildBattlefieldWinnerBuff(
                                gameData.guildBattlefieldWinnerBuffs[i].attrId,
                                (float)gameData.guildBattlefieldWinnerBuffs[i].value
                        ) );
                }
            }

            // Link places are a flat list; continentId is stored as a number, not resolved to a
            // Continent.
            Config.instance.LinkPlaceList = new List<LinkPlace>( );
            for( int i = 0; i < gameData.linkPlaces.Length; i++ )
            {
                Config.instance.LinkPlaceList.Add( new LinkPlace ( 
                            gameData.linkPlaces[i].placeId,
                            gameData.linkPlaces[i].name,
                            gameData.linkPlaces[i].nameKey,
                            gameData.linkPlaces[i].continentId,
                            (float)gameData.linkPlaces[i].xPosition,
                            (float)gameData.linkPlaces[i].yPosition,
                            (float)gameData.linkPlaces[i].zPosition,
                            gameData.linkPlaces[i].locationId
                    ) );
            }

            // Actual training is created here, but its additional-enter rows are appended much
            // further down, so this object must exist before that later loop.
            WebCommon.WPDActualTraining wpdActualTraining = gameData.actualTraining;
            Config.instance.ActualTraining = new ActualTraining( 
                            wpdActualTraining.requiredMainQuestId,
                            wpdActualTraining.availableTime,
                            wpdActualTraining.sceneName,
                            (float)wpdActualTraining.startXPosition,
                            (float)wpdActualTraining.startYPosition,
                            (float)wpdActualTraining.startZPosition,
                            wpdActualTraining.locationId,
                            wpdActualTraining.additionalAvailableTime,
                            wpdActualTraining.pkEnabled
                    );

            // Bead and PvP tables are flat lists replaced on each parse.
            Config.instance.BeadLevelList = new List<BeadLevel>( );
            for( int i = 0; i < gameData.beadLevels.Length; i++ )
            {
                Config.instance.BeadLevelList.Add( new BeadLevel ( 
                            gameData.beadLevels[i].beadId,
                            gameData.beadLevels[i].name,
                            gameData.beadLevels[i].nameKey,
                            gameData.beadLevels[i].beadRankId,
                            gameData.beadLevels[i].level,
                            gameData.beadLevels[i].exp,
                            gameData.beadLevels[i].grade,
                            gameData.beadLevels[i].requiredExp,
                            gameData.beadLevels[i].attrId,
                            (float)gameData.beadLevels[i].value
                    ) );
            }

            Config.instance.BeadMakeStepList = new List<BeadMakeStep> ( );
            for( int i = 0; i < gameData.beadMakeSteps.Length; i++ )
            {
                Config.instance.BeadMakeStepList.Add( new BeadMakeStep ( 
                            gameData.beadMakeSteps[i].stepId,
                            gameData.beadMakeSteps[i].make1xBeadPowder,
                            gameData.beadMakeSteps[i].make10xBeadPowder
                    ) );
            }

            Config.instance.BeadSocketExtendRecipeList = new List<BeadSocketExtendRecipe>( );
            for( int i = 0; i < gameData.beadSocketExtendRecipes.Length; i++ )
            {
                Config.instance.BeadSocketExtendRecipeList.Add( new BeadSocketExtendRecipe ( 
                            gameData.beadSocketExtendRecipes[i].socketId,
                            gameData.beadSocketExtendRecipes[i].unOwnDia
                    ) );
            }

            Config.instance.PvpModeList = new List<PvpMode>( );
            for( int i = 0; i < gameData.pvpModes.Length; i++ )
            {
                Config.instance.PvpModeList.Add( new PvpMode ( 
                            gameData.pvpModes[i].pvpModeId,
                            gameData.pvpModes[i].name,
                            gameData.pvpModes[i].nameKey,
                            gameData.pvpModes[i].description,
                            gameData.pvpModes[i].descriptionKey
                    ) );
            }

			// Chaotic steps keep their PK point thresholds in source order; the list is not sorted
			// here.
			Config.instance.ChaoticStepList = new List<ChaoticStep>( );
			for( int i = 0; i < gameData.chaoticSteps.Length; i++ )
			{
				Config.instance.ChaoticStepList.Add( new ChaoticStep ( 
							gameData.chaoticSteps[i].chaoticStepId,
							gameData.chaoticSteps[i].requiredPkPoint,
							(float)gameData.chaoticSteps[i].factor,
							gameData.chaoticSteps[i].pkPoint,
							gameData.chaoticSteps[i].punishable,
							gameData.chaoticSteps[i].colorCode
					) );
			}

            // Guild donation entries and guild buffs are built before the buff levels that
            // reference the buffs.
            Config.instance.GuildDonationEntryList = new List<GuildDonationEntry> ( );
            for( int i = 0; i < gameData.guildDonationEntries.Length; i++ )
            {
                Config.instance.GuildDonationEntryList.Add( new GuildDonationEntry ( 
                            gameData.guildDonationEntries[i].entryId,
                            gameData.guildDonationEntries[i].amount,
                            gameData.guildDonationEntries[i].dailyLimit,
                            gameData.guildDonationEntries[i].guildPoint
                    ) );
            }

            Config.instance.GuildBuffList = new List<GuildBuff> ( );
            for( int i = 0; i < gameData.guildBuffs.Length; i++ )
            {
                Config.instance.GuildBuffList.Add( new GuildBuff ( 
                            gameData.guildBuffs[i].buffId,
                            gameData.guildBuffs[i].name,
                            gameData.guildBuffs[i].nameKey,
                            gameData.guildBuffs[i].consumeGuildPoint,
                            gameData.guildBuffs[i].isGuildLevel
                    ) );
            }

            // Guild buff levels find their buff by BuffId; an unmatched id throws at the Add.
            for( int i = 0; i < gameData.guildBuffLevels.Length; i++ )
            {
                int nBuffId = gameData.guildBuffLevels[i].buffId;
                var guildBuff = Config.instance.GuildBuffList.Find(a => a.BuffId == nBuffId);
                guildBuff.GuildBuffLevelList.Add( new GuildBuffLevel ( 
                            nBuffId,
                            gameData.guildBuffLevels[i].level,
                            gameData.guildBuffLevels[i].requiredWaterOfLife,
                            gameData.guildBuffLevels[i].requiredUnOwnGold,
                            gameData.guildBuffLevels[i].duration,
                            (float)gameData.guildBuffLevels[i].factor
                    ) );
            }

            // Guild products are a flat list; sortNo is stored, but the list is not sorted here.
            Config.instance.GuildProductList = new List<GuildProduct> ( );
            for( int i = 0; i < gameData.guildProducts.Length; i++ )
            {
                Config.instance.GuildProductList.Add( new GuildProduct ( 
                            gameData.guildProducts[i].productId,
                            gameData.guildProducts[i].requiredGuildLevel,
                            gameData.guildProducts[i].dailyChangeLimit,
                            gameData.guildProducts[i].guildPoint,
                            gameData.guildProducts[i].itemId,
                            gameData.guildProducts[i].count,
                            gameData.guildProducts[i].sortNo
                    ) );
            }

            Config.instance.GuildDungeonList = new List<GuildDungeon> ( );
            for( int i = 0; i < gameData.guildDungeons.Length; i++ )
            {
                Config.instance.GuildDungeonList.Add( new GuildDungeon ( 
                            gameData.guildDungeons[i].dungeonId,
                            gameData.guildDungeons[i].sceneName,
                            (float)gameData.guildDungeons[i].startXPosition,
                            (float)gameData.guildDungeons[i].startYPosition,
                            (float)gameData.guildDungeons[i].startZPosition,
                            (float)gameData.guildDungeons[i].startRadius,
                            gameData.guildDungeons[i].locationId,
                            gameData.guildDungeons[i].spawnMonsterId
                    ) );
            }
            // Guild dungeon rewards find their dungeon by DungeonId, so the dungeons above must
            // come first.
            for( int i = 0; i < gameData.guildDungeonAvailableRewards.Length; i++ )
            {
                int nDungeonId = gameData.guildDungeonAvailableRewards[i].dungeonId;
                var guildDungeon = Config.instance.GuildDungeonList.Find(a => a.DungeonId == nDungeonId);
                guildDungeon.GuildDungeonAvailableRewardList.Add( new GuildDungeonAvailableReward ( 
                            nDungeonId,
                            gameData.guildDungeonAvailableRewards[i].rewardNo,
                            gameData.guildDungeonAvailableRewards[i].itemId
                    ) );
            }

            Config.instance.GuildMemberGradeList = new List<GuildMemberGrade> ( );
            for( int i = 0; i < gameData.guildMemberGrades.Length; i++ )
            {
                Config.instance.GuildMemberGradeList.Add( new GuildMemberGrade ( 
                            gameData.guildMemberGrades[i].guildMemberGrade,
                            gameData.guildMemberGrades[i].name,
                            gameData.guildMemberGrades[i].nameKey
                    ) );
            }



            // Secret chamber is required data. Floors are created before floor portals, which find
            // their floor by Floor number.
            WebCommon.WPDSecretChamber wpdSecretChamber = gameData.secretChamber;
            Config.instance.SecretChamber = new SecretChamber (
                            wpdSecretChamber.requiredMainQuestId,
                            wpdSecretChamber.enterCount,
                            wpdSecretChamber.maxMemberCount,
                            wpdSecretChamber.startDelayTime,
                            wpdSecretChamber.limitTime,
                            wpdSecretChamber.rewardDuration,
                            wpdSecretChamber.beadPowder,
                            wpdSecretChamber.exp,
                            wpdSecretChamber.ownGold,
                            (float)wpdSecretChamber.clearCrackRewardFactor,
                            (float)wpdSecretChamber.failRewardFactor,
                            wpdSecretChamber.locationId,
                            wpdSecretChamber.requiredMountTier
                    );

            for( int i = 0; i < gameData.secretChamberAvailableRewards.Length; i++ )
            {
                Config.instance.SecretChamber.SecretChamberAvailableRewardList.Add( new SecretChamberAvailableReward(
                            gameData.secretChamberAvailableRewards[i].rewardNo,
                            gameData.secretChamberAvailableRewards[i].itemId
                    ) );
            }

            for( int i = 0; i < gameData.secretChamberFloors.Length; i++ )
            {
                Config.instance.SecretChamber.SecretChamberFloorList.Add( new SecretChamberFloor( 
                            gameData.secretChamberFloors[i].floor,
                            gameData.secretChamberFloors[i].name,
                            gameData.secretChamberFloors[i].nameKey,
                            gameData.secretChamberFloors[i].sceneName,
                            (float)gameData.secretChamberFloors[i].startXPosition,
                            (float)gameData.secretChamberFloors[i].startYPosition,
                            (float)gameData.secretChamberFloors[i].startZPosition,
                            (float)gameData.secretChamberFloors[i].startRadius,
                            gameData.secretChamberFloors[i].monsterId
                    ) );
            }

            for( int i = 0; i < gameData.secretChamberFloorPortals.Length; i++ )
            {
                int nFloor = gameData.secretChamberFloorPortals[i].floor;
                var secretChamberFloor = Config.instance.SecretChamber.SecretChamberFloorList.Find(a => a.Floor == nFloor);
                secretChamberFloor.SecretChamberFloorPortalList.Add( new SecretChamberFloorPortal( 
                            nFloor,
                            gameData.secretChamberFloorPortals[i].portalId,
                            (float)gameData.secretChamberFloorPortals[i].xPosition,
                            (float)gameData.secretChamberFloorPortals[i].yPosition,
                            (float)gameData.secretChamberFloorPortals[i].zPosition
                    ) );
            }

            // Fallen city is required data. Its rewards and hidden bosses are appended in source
            // order without lookups.
            WebCommon.WPDFallenCity wpdFallenCity = gameData.fallenCity;
            Config.instance.FallenCity = new FallenCity(
                            wpdFallenCity.requiredMainQuestId,
                            wpdFallenCity.enterCount,
                            wpdFallenCity.maxMemberCount,
                            wpdFallenCity.startDelayTime,
                            wpdFallenCity.limitTime,
                            wpdFallenCity.rewardDuration,
                            wpdFallenCity.exp,
                            wpdFallenCity.ownGold,
                            (float)wpdFallenCity.failRewardFactor,
                            (float)wpdFallenCity.startXPosition,
                            (float)wpdFallenCity.startYPosition,
                            (float)wpdFallenCity.startZPosition,
                            (float)wpdFallenCity.startRadius,
                            wpdFallenCity.sceneName,
                            wpdFallenCity.locationId,
                            wpdFallenCity.bossMonsterId,
                            wpdFallenCity.requiredMountTier,
                            wpdFallenCity.rewardPick2UnOwnDia,
                            wpdFallenCity.rewardPick3UnOwnDia,
                            wpdFallenCity.rewardPick4UnOwnDia,
                            wpdFallenCity.rewardPickAllUnOwnDia
                    );

            for( int i = 0; i < gameData.fallenCityAvailableRewards.Length; i++ )
            {
				Config.instance.FallenCity.FallenCityAvailableRewardList.Add( new FallenCityAvailableReward( 
						gameData.fallenCityAvailableRewards[i].rewardNo,
						gameData.fallenCityAvailableRewards[i].itemId
					) );
            }
            for( int i = 0; i < gameData.fallenCityHiddenBossMonsters.Length; i++ )
            {
				Config.instance.FallenCity.FallenCityHiddenBossMonsterList.Add( new FallenCityHiddenBossMonster( 
						gameData.fallenCityHiddenBossMonsters[i].arrangeId,
						gameData.fallenCityHiddenBossMonsters[i].monsterId,
						gameData.fallenCityHiddenBossMonsters[i].requiredMonsterId,
						gameData.fallenCityHiddenBossMonsters[i].requiredMonsterCount
					) );
            }

            // Requires GearList from earlier in this call; each result attaches to the gear whose
            // GearId matches.
            for( int i = 0; i < gameData.gearGradeDisassembleResults.Length; i++ )
            {
                int nGearId = gameData.gearGradeDisassembleResults[i].gearId;
                var gear = Config.instance.GearList.Find(a => a.GearId == nGearId);
                gear.GearGradeDisassembleResultList.Add( new GearGradeDisassembleResult ( 
                            nGearId,
                            gameData.gearGradeDisassembleResults[i].grade,
                            gameData.gearGradeDisassembleResults[i].magicPowder
                    ) );
            }

            // Each constellation is created with two zero arguments. Steps, cycles, buffs, entries
            // and entry buffs are then nested below it by id.
            Config.instance.ConstellationList = new List<Constellation> ( );
            for( int i = 0; i < gameData.constellations.Length; i++ )
            {
                Config.instance.ConstellationList.Add( new Constellation ( 
                            gameData.constellations[i].constellationId,
                            gameData.constellations[i].name,
                            gameData.constellations[i].nameKey,
                            gameData.constellations[i].requiredHeroLevel,
							0,
							0
                    ) );
            }

            // Steps find their constellation by id, so every step needs a constellation parsed
            // above.
            for( int i = 0; i < gameData.constellationSteps.Length; i++ )
            {
                int nConstellationId = gameData.constellationSteps[i].constellationId;
				var constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
                constellation.ConstellationStepList.Add( new ConstellationStep ( 
                            nConstellationId,
                            gameData.constellationSteps[i].step,
                            gameData.constellationSteps[i].requiredDia
                    ) );
            }

            // Cycles need their step to exist. The lookup goes to the constellation, then the
            // step, and a miss at either level throws NullReferenceException.
            for( int i = 0; i < gameData.constellationCycles.Length; i++ )
            {
                int nConstellationId = gameData.constellationCycles[i].constellationId;
				int nStep = gameData.constellationCycles[i].step;
                int nCycle = gameData.constellationCycles[i].cycle;
                var constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
                var constellationStep = constellation.ConstellationStepList.Find(step => step.Step == nStep);
                constellationStep.ConstellationCycleList.Add( new ConstellationCycle ( 
                            nConstellationId,
                            nStep,
                            nCycle
                    ) );
            }

            // The constellation, step and cycle keys are read from each cycle buff row.
            for( int i = 0; i < gameData.constellationCycleBuffs.Length; i++ )
            {
                int nConstellationId = gameData.constellationCycleBuffs[i].constellationId;
                int nStep = gameData.constellationCycleBuffs[i].step;
                int nCycle = gameData.constellationCycleBuffs[i].cycle;
                var constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
                var constellationStep = constellation.ConstellationStepList.Find(step => step.Step == nStep);
                // The cycle is the third lookup level, so a buff for a cycle that was never listed
                // throws at the Add.
                var constellationCycle = constellationStep.ConstellationCycleList.Find(cycle => cycle.Cycle == nCycle);
                constellationCycle.ConstellationCycleBuffList.Add( new ConstellationCycleBuff ( 
                            nConstellationId,
                            nStep,
                            nCycle,
                            gameData.constellationCycleBuffs[i].attrId,
                            (float)gameData.constellationCycleBuffs[i].value
                    ) );
            }

            // Step entries are nested three levels down (constellation, step, cycle), so all three
            // tables must be parsed first. The constant false is passed for every entry.
            for( int i = 0; i < gameData.constellationStepEntries.Length; i++ )
            {
                int nConstellationId = gameData.constellationStepEntries[i].constellationId;
                int nStep = gameData.constellationStepEntries[i].step;
                int nCycle = gameData.constellationStepEntries[i].cycle;
                var constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
                var constellationStep = constellation.ConstellationStepList.Find(step => step.Step == nStep);
                var constellationCycle = constellationStep.ConstellationCycleList.Find(cycle => cycle.Cycle == nCycle);
                constellationCycle.ConstellationStepEntryList.Add( new ConstellationStepEntry ( 
                            nConstellationId,
                            nStep,
                            nCycle,
                            gameData.constellationStepEntries[i].entryId,
                            gameData.constellationStepEntries[i].starEssense,
                            gameData.constellationStepEntries[i].requiredGold,
                            gameData.constellationStepEntries[i].successRate,
                            false,
                            gameData.constellationStepEntries[i].failPoint
                    ) );
            }

            // Entry buffs need a four-level match: constellation, step, cycle and entry id. The
            // buff itself stores the constellation, step and entry id, but not the cycle.
            for( int i = 0; i < gameData.constellationStepEntryBuffs.Length; i++ )
            {
                int nConstellationId = gameData.constellationStepEntryBuffs[i].constellationId;
                int nStep = gameData.constellationStepEntryBuffs[i].step;
                int nCycle = gameData.constellationStepEntryBuffs[i].cycle;
                int nEntryId = gameData.constellationStepEntryBuffs[i].entryId;
                var constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
                var constellationStep = constellation.ConstellationStepList.Find(step => step.Step == nStep);
                var constellationCycle = constellationStep.ConstellationCycleList.Find(cycle => cycle.Cycle == nCycle);
                var constellationStepEntry = constellationCycle.ConstellationStepEntryList.Find(a => a.EntryId == nEntryId);
                constellationStepEntry.ConstellationStepEntryBuffList.Add( new ConstellationStepEntryBuff ( 
                            nConstellationId,
                            nStep,
                            nEntryId,
                            gameData.constellationStepEntryBuffs[i].attrId,
                            (float)gameData.constellationStepEntryBuffs[i].value
                    ) );
            }
					
            // Quest adjust tokens and game tips are flat lists.
            Config.instance.MainQuestAdjustTokenList = new List<MainQuestAdjustToken>();
            for( int i = 0; i < gameData.mainQuestAdjustTokens.Length; i++ )
            {
                Config.instance.MainQuestAdjustTokenList.Add( new MainQuestAdjustToken( 
                            gameData.mainQuestAdjustTokens[i].mainQuestId,
                            gameData.mainQuestAdjustTokens[i].token
                    ) );
            }


            Config.instance.GameTipList = new List<GameTip>();
            for( int i = 0; i < gameData.gameTips.Length; i++ )
            {
                Config.instance.GameTipList.Add( new GameTip( 
                            gameData.gameTips[i].tipNo,
                            gameData.gameTips[i].description,
							gameData.gameTips[i].descriptionKey,
							gameData.gameTips[i].imageName
                    ) );
            }

            // Ban words are split by type: 1 goes to the name list, 2 to the chat list, and any
            // other type is dropped because the switch has no default.
            Config.instance.NameBanWordList = new List<BanWord>();
            Config.instance.ChatBanWordList = new List<BanWord>();
            for( int i = 0; i < gameData.banWords.Length; i++ )
            {
                int nType = gameData.banWords[i].type;
                switch( nType )
                {
                    case 1:
                        Config.instance.NameBanWordList.Add( new BanWord( 
                                    nType,
                                    gameData.banWords[i].word
                            ) );
                        break;
                    case 2:
                        Config.instance.ChatBanWordList.Add( new BanWord( 
                                    nType,
                                    gameData.banWords[i].word
                            ) );
                        break;
                }
            }

            // Gear grades attach to gears by GearId and must come before skill-degree steps, which
            // look up a grade inside its gear.
            for( int i = 0; i < gameData.gearGrades.Length; i++ )
            {
                int nGearId = gameData.gearGrades[i].gearId;
                var gear = Config.instance.GearList.Find(a => a.GearId == nGearId);
                gear.GearGradeList.Add( new GearGrade ( 
                            nGearId,
                            gameData.gearGrades[i].grade,
                            gameData.gearGrades[i].maxSkillDegree,
                            gameData.gearGrades[i].maxDurability
                    ) );
            }

            // Steps need both a matching gear and a matching grade under it; a miss at either
            // level throws.
            for( int i = 0; i < gameData.gearSkillDegreeSteps.Length; i++ )
            {
                int nGearId = gameData.gearSkillDegreeSteps[i].gearId;
                int nGrade = gameData.gearSkillDegreeSteps[i].grade;
                var gear = Config.instance.GearList.Find(a => a.GearId == nGearId);
                var gearGrade = gear.GearGradeList.Find(a => a.Grade == nGrade);
                gearGrade.GearSkillDegreeStepList.Add( new GearSkillDegreeStep( 
                            nGearId,
                            nGrade,
                            gameData.gearSkillDegreeSteps[i].step,
                            gameData.gearSkillDegreeSteps[i].requiredSkillDegree,
                            (float)gameData.gearSkillDegreeSteps[i].offenseFactor
                    ) );
            }

            // Boss rewards and spawn schedules look continents up through
            // Config.instance.ContinentList, the same list assigned earlier.
            for(int i = 0;i < gameData.continentBossMonsterAvailableRewards.Length; i++)
            {
                int nContinentId = gameData.continentBossMonsterAvailableRewards[i].continentId;
                var continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
                continent.ContinentBossMonsterAvailableRewardList.Add( new ContinentBossMonsterAvailableReward(
                            nContinentId,
                            gameData.continentBossMonsterAvailableRewards[i].rewardNo,
                            gameData.continentBossMonsterAvailableRewards[i].itemId
                    ) );
            }

			for(int i = 0;i < gameData.continentBossMonsterSpawnSchedules.Length; i++)
            {
                int nContinentId = gameData.continentBossMonsterSpawnSchedules[i].continentId;
                var continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
                continent.ContinentBossMonsterSpawnScheduleList.Add( new ContinentBossMonsterSpawnSchedule(
                            nContinentId,
							gameData.continentBossMonsterSpawnSchedules[i].scheduleId,
							gameData.continentBossMonsterSpawnSchedules[i].spawnTime
                    ) );
            }

            // Mount tiers come before their levels, which find a tier by Tier.
            Config.instance.MountTierList = new List<MountTier>();
            for(int i = 0;i < gameData.mountTiers.Length; i++)
            {
                Config.instance.MountTierList.Add( new MountTier(
                            gameData.mountTiers[i].tier,
                            gameData.mountTiers[i].name,
                            gameData.mountTiers[i].nameKey,
                            gameData.mountTiers[i].enchantLevelUpRequiredExp,
                            gameData.mountTiers[i].enchantMaterialItemId,
                            gameData.mountTiers[i].enchantMaterialItemCount,
                            gameData.mountTiers[i].enchantExp,
                            gameData.mountTiers[i].enchantJackpotExp,
                            gameData.mountTiers[i].evolutionTierUpRequiredExp,
                            gameData.mountTiers[i].evolutionMaterialItemId,
                            gameData.mountTiers[i].evolutionMaterialItemCount,
                            gameData.mountTiers[i].evolutionExp,
                            gameData.mountTiers[i].freeFlyEnabled
                    ) );
            }

            for(int i = 0;i < gameData.mountTierLevels.Length;i++)
            {
                int nTier = gameData.mountTierLevels[i].tier;
                var mountTier = Config.instance.MountTierList.Find(a => a.Tier == nTier);
                mountTier.MountTierLevelList.Add( new MountTierLevel( 
                            nTier,
                            gameData.mountTierLevels[i].level,
                            gameData.mountTierLevels[i].physicalOffense,
                            gameData.mountTierLevels[i].magicalOffense,
                            gameData.mountTierLevels[i].physicalDefense,
                            gameData.mountTierLevels[i].magicalDefense,
                            gameData.mountTierLevels[i].accuracy,
                            gameData.mountTierLevels[i].dodge,
                            gameData.mountTierLevels[i].maxHP,
                            gameData.mountTierLevels[i].hpPerHit,
                            (float)gameData.mountTierLevels[i].moveSpeed,
                            gameData.mountTierLevels[i].fpConsume
                    ) );
            }

            // Any story dungeons already on a continent are removed before new ones are added; a
            // continent whose list is null is skipped here.
            List<Continent> continentList3 = Config.instance.ContinentList;
            for(int i = 0;i < continentList3.Count; i++)
            {
                if( continentList3[i].StoryDungeonList != null )
                {

                    continentList3[i].StoryDungeonList.Clear();
                }
            }
            // Story dungeons are also collected in a flat local list, so the difficulty, reward
            // and obstacle loops can find them by id without searching each continent.
            List<StoryDungeon> storyDungeonList = new List<StoryDungeon> ();
            for( int i = 0; i < gameData.storyDungeons.Length; i++ )
            {
                int nContinentId = gameData.storyDungeons[i].continentId;
                var continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
                var storyDungeon = new StoryDungeon(
                            gameData.storyDungeons[i].storyDungeonId,
                            nContinentId,
                            gameData.storyDungeons[i].name,
                            gameData.storyDungeons[i].nameKey,
                            gameData.storyDungeons[i].requiredMainQuestId,
                            gameData.storyDungeons[i].sceneName,
                            (float)gameData.storyDungeons[i].startXPosition,
                            (float)gameData.storyDungeons[i].startYPosition,
                            (float)gameData.storyDungeons[i].startZPosition,
                            gameData.storyDungeons[i].locationId,
                            gameData.storyDungeons[i].rewardPick2UnOwnDia,
                            gameData.storyDungeons[i].rewardPick3UnOwnDia,
                            gameData.storyDungeons[i].rewardPick4UnOwnDia,
                            gameData.storyDungeons[i].rewardPickAllUnOwnDia
                    );
                // Adding to the continent relies on its list being non-null and on the continent
                // id being known; otherwise this line throws.
                continent.StoryDungeonList.Add( storyDungeon );
                storyDungeonList.Add( storyDungeon) ;
            }

            Config.instance.StoryDungeonClearGradeList = new List<StoryDungeonClearGrade>();
            for(int i = 0;i < gameData.storyDungeonClearGrades.Length; i++)
            {
                Config.instance.StoryDungeonClearGradeList.Add( new StoryDungeonClearGrade(
                            gameData.storyDungeonClearGrades[i].storyDungeonClearGradeId,
                            gameData.storyDungeonClearGrades[i].playTimeLimit,
                            gameData.storyDungeonClearGrades[i].goldRewardRate,
                            gameData.storyDungeonClearGrades[i].expRewardRate
                    ) );
            }

            for(int i = 0;i < gameData.storyDungeonDifficulties.Length;i++)
            {
                int nStoryDungeonId = gameData.storyDungeonDifficulties[i].storyDungeonId;
                // Difficulties find their dungeon in the flat list; an unknown storyDungeonId
                // throws at the Add.
                var storyDungeon = storyDungeonList.Find(a => a.StoryDungeonId == nStoryDungeonId);
                storyDungeon.StoryDungeonDifficultyList.Add( new StoryDungeonDifficulty(
                            nStoryDungeonId,
                            gameData.storyDungeonDifficulties[i].difficulty,
                            gameData.storyDungeonDifficulties[i].recommandPower,
                            gameData.storyDungeonDifficulties[i].ownGold,
                            gameData.storyDungeonDifficulties[i].exp,
                            gameData.storyDungeonDifficulties[i].monsterId
                    ) );
            }

            // Rewards are matched by dungeon id and then by difficulty within that dungeon: a row
            // for dungeon 4, difficulty 2 lands only on that difficulty.
            for(int i = 0;i < gameData.storyDungeonAvailableRewards.Length;i++)
            {
                int nStoryDungeonId = gameData.storyDungeonAvailableRewards[i].storyDungeonId;
                int nDifficulty = gameData.storyDungeonAvailableRewards[i].difficulty;
                var storyDungeon = storyDungeonList.Find(a => a.StoryDungeonId == nStoryDungeonId);
                var storyDungeonDifficulty = storyDungeon.StoryDungeonDifficultyList.Find(a => a.Difficulty == nDifficulty);
                storyDungeonDifficulty.StoryDungeonAvailableRewardList.Add( new StoryDungeonAvailableReward(
                            nStoryDungeonId,
                            nDifficulty,
                            gameData.storyDungeonAvailableRewards[i].rewardNo,
                            gameData.storyDungeonAvailableRewards[i].itemId
                    ) );

            }

            // Obstacles attach to their dungeon by id through the same flat list.
            for(int i = 0;i < gameData.storyDungeonObstacles.Length;i++)
            {
                int nStoryDungeonId = gameData.storyDungeonObstacles[i].storyDungeonId;
                var storyDungeon = storyDungeonList.Find(a => a.StoryDungeonId == nStoryDungeonId);
                storyDungeon.StoryDungeonObstacleList.Add( new StoryDungeonObstacle(
                            nStoryDungeonId,
                            gameData.storyDungeonObstacles[i].obstacleId
                    ) );

            }


            // Exp dungeons hold difficulties keyed by tradition, and their rewards are matched by
            // dungeon id and tradition.
            Config.instance.ExpDungeonList = new List<ExpDungeon>();
            for(int i = 0;i < gameData.expDungeons.Length;i++)
            {
                Config.instance.ExpDungeonList.Add( new ExpDungeon(
                            gameData.expDungeons[i].expDungeonId,
                            gameData.expDungeons[i].requiredMainQuestId,
                            gameData.expDungeons[i].enterCount,
                            gameData.expDungeons[i].waveCount,
                            gameData.expDungeons[i].limitTime,
                            (float)gameData.expDungeons[i].startXPosition,
                            (float)gameData.expDungeons[i].startYPosition,
                            (float)gameData.expDungeons[i].startZPosition,
                            gameData.expDungeons[i].rewardDuration,
                            gameData.expDungeons[i].startDelayTime,
                            gameData.expDungeons[i].locationId,
                            gameData.expDungeons[i].rewardPick2UnOwnDia,
                            gameData.expDungeons[i].rewardPick3UnOwnDia,
                            gameData.expDungeons[i].rewardPick4UnOwnDia,
                            gameData.expDungeons[i].rewardPickAllUnOwnDia
                    ) );
            }

            for(int i = 0;i < gameData.expDungeonDifficulties.Length;i++)
            {
                int nExpDungeonId = gameData.expDungeonDifficulties[i].expDungeonId;
                var expDungeon = Config.instance.ExpDungeonList.Find(a => a.ExpDungeonId == nExpDungeonId);
                expDungeon.ExpDungeonDifficultyList.Add( new ExpDungeonDifficulty(
                            nExpDungeonId,
                            gameData.expDungeonDifficulties[i].tradition,
                            gameData.expDungeonDifficulties[i].exp,
                            gameData.expDungeonDifficulties[i].recommandPower
                    ) );
            }

            for(int i = 0;i < gameData.expDungeonAvailableRewards.Length;i++)
            {
                int nExpDungeonId = gameData.expDungeonAvailableRewards[i].expDungeonId;
                var expDungeon = Config.instance.ExpDungeonList.Find(a => a.ExpDungeonId == nExpDungeonId);
                int nTradition = gameData.expDungeonAvailableRewards[i].tradition;
                // A reward row whose tradition has no difficulty entry makes Find return null, and
                // the Add throws.
                var expDungeonDifficulty = expDungeon.ExpDungeonDifficultyList.Find(a => a.Tradition == nTradition);
                expDungeonDifficulty.ExpDungeonAvailableRewardList.Add( new ExpDungeonAvailableReward(
                            nExpDungeonId,
                            nTradition,
                            gameData.expDungeonAvailableRewards[i].rewardNo,
                            gameData.expDungeonAvailableRewards[i].itemId
                    ) );
            }
            Config.instance.ExpDungeonClearGradeList = new List<ExpDungeonClearGrade>();
            for(int i = 0;i < gameData.expDungeonClearGrades.Length; i++)
            {
                Config.instance.ExpDungeonClearGradeList.Add( new ExpDungeonClearGrade(
                            gameData.expDungeonClearGrades[i].expDungeonClearGradeId,
                            gameData.expDungeonClearGrades[i].playTimeLimit,
                            gameData.expDungeonClearGrades[i].expRewardRate
                    ) );
            }

            // Gold dungeons use the same dungeon, tradition and reward nesting as exp dungeons.
            Config.instance.GoldDungeonList = new List<GoldDungeon> ( );
            for( int i = 0; i < gameData.goldDungeons.Length; i++ )
            {
                Config.instance.GoldDungeonList.Add( new GoldDungeon ( 
                            gameData.goldDungeons[i].goldDungeonId,
                            gameData.goldDungeons[i].requiredMainQuestId,
                            gameData.goldDungeons[i].enterCount,
                            gameData.goldDungeons[i].waveCount,
                            gameData.goldDungeons[i].limitTime,
                            gameData.goldDungeons[i].spawnInterval,
                            (float)gameData.goldDungeons[i].startXPosition,
                            (float)gameData.goldDungeons[i].startYPosition,
                            (float)gameData.goldDungeons[i].startZPosition,
                            gameData.goldDungeons[i].rewardDuration,
                            gameData.goldDungeons[i].startDelayTime,
                            gameData.goldDungeons[i].locationId,
                            gameData.goldDungeons[i].waveInterval,
                            (float)gameData.goldDungeons[i].startRadius,
                            (float)gameData.goldDungeons[i].spawnXPosition,
                            (float)gameData.goldDungeons[i].spawnYPosition,
                            (float)gameData.goldDungeons[i].spawnZPosition,
                            (float)gameData.goldDungeons[i].spawnRadius,
                            (float)gameData.goldDungeons[i].targetXPosition,
                            (float)gameData.goldDungeons[i].targetYPosition,
                            (float)gameData.goldDungeons[i].targetZPosition,
                            (float)gameData.goldDungeons[i].targetRadius
                    ) );
            }

            for( int i = 0; i < gameData.goldDungeonDifficulties.Length; i++ )
            {
                int nGoldDungeonId = gameData.goldDungeonDifficulties[i].goldDungeonId;
                var goldDungeon = Config.instance.GoldDungeonList.Find(a => a.GoldDungeonId == nGoldDungeonId);
                goldDungeon.GoldDungeonDifficultyList.Add( new GoldDungeonDifficulty( 
                            nGoldDungeonId,
                            gameData.goldDungeonDifficulties[i].tradition,
                            gameData.goldDungeonDifficulties[i].recommandPower
                    ) );
            }

            for( int i = 0; i < gameData.goldDungeonAvailableRewards.Length; i++ )
            {
                int nGoldDungeonId = gameData.goldDungeonAvailableRewards[i].goldDungeonId;
                var goldDungeon = Config.instance.GoldDungeonList.Find(a => a.GoldDungeonId == nGoldDungeonId);
                int nTradition = gameData.goldDungeonAvailableRewards[i].tradition;
                var goldDungeonDifficulty = goldDungeon.GoldDungeonDifficultyList.Find(a => a.Tradition == nTradition);
                goldDungeonDifficulty.GoldDungeonAvailableRewardList.Add( new GoldDungeonAvailableReward(
                            nGoldDungeonId,
                            nTradition,
                            gameData.goldDungeonAvailableRewards[i].rewardNo,
                            gameData.goldDungeonAvailableRewards[i].itemId
                    ) );
            }

            // Ankou tomb is required data. Its difficulties, rewards and schedules are flat lists
            // on the tomb, with tradition stored per row rather than used for nesting.
            WebCommon.WPDAnkouTomb wpdAnkouTomb = gameData.ankouTomb;
            Config.instance.AnkouTomb = new AnkouTomb(
                            wpdAnkouTomb.requiredMainQuestId,
                            wpdAnkouTomb.enterCount,
                            wpdAnkouTomb.waveCount,
                            wpdAnkouTomb.sceneName,
                            wpdAnkouTomb.startDelayTime,
                            wpdAnkouTomb.limitTime,
                            wpdAnkouTomb.rewardDuration,
                            wpdAnkouTomb.maxMemberCount,
                            (float)wpdAnkouTomb.startXPosition,
                            (float)wpdAnkouTomb.startYPosition,
                            (float)wpdAnkouTomb.startZPosition,
                            (float)wpdAnkouTomb.startRadius,
                            (float)wpdAnkouTomb.spawnXPosition,
                            (float)wpdAnkouTomb.spawnYPosition,
                            (float)wpdAnkouTomb.spawnZPosition,
                            (float)wpdAnkouTomb.spawnRadius,
                            wpdAnkouTomb.bossTargetingInterval,
                            wpdAnkouTomb.monsterPoint,
                            wpdAnkouTomb.bossPoint,
                            wpdAnkouTomb.exp2xUnOwnDia,
                            wpdAnkouTomb.exp3xUnOwnDia,
                            wpdAnkouTomb.locationId,
                            wpdAnkouTomb.teleportConsumeFp,
                            wpdAnkouTomb.requiredMountTier
                    );


            for(int i = 0;i < gameData.ankouTombDifficulties.Length;i++)
            {
                Config.instance.AnkouTomb.AnkouTombDifficultyList.Add( new AnkouTombDifficulty( 
                            gameData.ankouTombDifficulties[i].tradition,
                            gameData.ankouTombDifficulties[i].recommendPower,
                            gameData.ankouTombDifficulties[i].exp,
                            gameData.ankouTombDifficulties[i].ownGold
                    ) );
            }

            for(int i = 0;i < gameData.ankouTombAvailableRewards.Length;i++)
            {
                Config.instance.AnkouTomb.AnkouTombAvailableRewardList.Add( new AnkouTombAvailableReward( 
                            gameData.ankouTombAvailableRewards[i].tradition,
                            gameData.ankouTombAvailableRewards[i].rewardNo,
                            gameData.ankouTombAvailableRewards[i].itemId
                    ) );
            }

            for(int i = 0;i < gameData.ankouTombOpenSchedules.Length;i++)
            {
                Config.instance.AnkouTomb.OpenScheduleList.Add( new OpenSchedule(
                            gameData.ankouTombOpenSchedules[i].scheduleId,
                            gameData.ankouTombOpenSchedules[i].openTime
                    ) );

            }

            // Boss annihilation follows the same layout as the Ankou tomb: a required section,
            // then flat child lists.
            WebCommon.WPDBossAnnihilation wpdBossAnnihilation = gameData.bossAnnihilation;
            Config.instance.BossAnnihilation = new BossAnnihilation( 
                            wpdBossAnnihilation.requiredMainQuestId,
                            wpdBossAnnihilation.sceneName,
                            wpdBossAnnihilation.startDelayTime,
                            wpdBossAnnihilation.limitTime,
                            wpdBossAnnihilation.rewardDuration,
                            wpdBossAnnihilation.maxMemberCount,
                            (float)wpdBossAnnihilation.startXPosition,
                            (float)wpdBossAnnihilation.startYPosition,
                            (float)wpdBossAnnihilation.startZPosition,
                            (float)wpdBossAnnihilation.startRadius,
                            (float)wpdBossAnnihilation.spawnXPosition,
                            (float)wpdBossAnnihilation.spawnYPosition,
                            (float)wpdBossAnnihilation.spawnZPosition,
                            (float)wpdBossAnnihilation.spawnRadius,
                            wpdBossAnnihilation.bossTargetingInterval,
                            wpdBossAnnihilation.locationId,
                            wpdBossAnnihilation.teleportConsumeFp,
                            wpdBossAnnihilation.maxPlayCount,
                            wpdBossAnnihilation.requiredMountTier
                    );


            for(int i = 0;i < gameData.bossAnnihilationDifficulties.Length;i++)
            {
                Config.instance.BossAnnihilation.BossAnnihilationDifficultyList.Add( new BossAnnihilationDifficulty( 
                            gameData.bossAnnihilationDifficulties[i].tradition,
                            gameData.bossAnnihilationDifficulties[i].recommendPower
                    ) );
            }

            for(int i = 0;i < gameData.bossAnnihilationAvailableRewards.Length;i++)
            {
                Config.instance.BossAnnihilation.BossAnnihilationAvailableRewardList.Add( new BossAnnihilationAvailableReward( 
                            gameData.bossAnnihilationAvailableRewards[i].tradition,
                            gameData.bossAnnihilationAvailableRewards[i].rewardNo,
                            gameData.bossAnnihilationAvailableRewards[i].itemId
                    ) );
            }

            for(int i = 0;i < gameData.bossAnnihilationOpenSchedules.Length;i++)
            {
                Config.instance.BossAnnihilation.OpenScheduleList.Add( new OpenSchedule(
                            gameData.bossAnnihilationOpenSchedules[i].scheduleId,
                            gameData.bossAnnihilationOpenSchedules[i].openTime
                    ) );

            }

            // Trade ship is required data. All six child tables are appended in source order
            // without lookups, and steps and objects refer to obstacles and steps only by id.
            WebCommon.WPDTradeShip wpdTradeShop = gameData.tradeShip;
            Config.instance.TradeShip = new TradeShip(
                            wpdTradeShop.requiredMainQuestId,
                            wpdTradeShop.enterCount,
                            wpdTradeShop.sceneName,
                            wpdTradeShop.startDelayTime,
                            wpdTradeShop.limitTime,
                            wpdTradeShop.rewardDuration,
                            wpdTradeShop.maxMemberCount,
                            (float)wpdTradeShop.startXPosition,
                            (float)wpdTradeShop.startYPosition,
                            (float)wpdTradeShop.startZPosition,
                            (float)wpdTradeShop.startRadius,
                            wpdTradeShop.objectPoint,
                            wpdTradeShop.exp2xUnOwnDia,
                            wpdTradeShop.exp3xUnOwnDia,
                            wpdTradeShop.locationId,
                            wpdTradeShop.teleportConsumeFp,
                            wpdTradeShop.requiredMountTier,
                            wpdTradeShop.pkEnabled
                    );


            for(int i = 0;i < gameData.tradeShipDifficulties.Length;i++)
            {
                Config.instance.TradeShip.TradeShipDifficultyList.Add( new TradeShipDifficulty( 
                            gameData.tradeShipDifficulties[i].tradition,
                            gameData.tradeShipDifficulties[i].recommendPower,
                            gameData.tradeShipDifficulties[i].exp,
                            gameData.tradeShipDifficulties[i].ownGold
                    ) );
            }

            for(int i = 0;i < gameData.tradeShipAvailableRewards.Length;i++)
            {
                Config.instance.TradeShip.TradeShipAvailableRewardList.Add( new TradeShipAvailableReward( 
                            gameData.tradeShipAvailableRewards[i].tradition,
                            gameData.tradeShipAvailableRewards[i].rewardNo,
                            gameData.tradeShipAvailableRewards[i].itemId
                    ) );
            }

            for(int i = 0;i < gameData.tradeShipObstacles.Length;i++)
            {
                Config.instance.TradeShip.TradeShipObstacleList.Add( new TradeShipObstacle( 
                            gameData.tradeShipObstacles[i].obstacleId,
                            (float)gameData.tradeShipObstacles[i].xPosition,
                            (float)gameData.tradeShipObstacles[i].yPosition,
                            (float)gameData.tradeShipObstacles[i].zPosition
                    ) );
            }

            for(int i = 0;i < gameData.tradeShipSteps.Length;i++)
            {
                Config.instance.TradeShip.TradeShipStepList.Add( new TradeShipStep( 
                            gameData.tradeShipSteps[i].stepId,
                            gameData.tradeShipSteps[i].requiredMonsterCount,
                            gameData.tradeShipSteps[i].obstacleId
                    ) );
            }

            for(int i = 0;i < gameData.tradeShipOpenSchedules.Length;i++)
            {
                Config.instance.TradeShip.OpenScheduleList.Add( new OpenSchedule(
                            gameData.tradeShipOpenSchedules[i].scheduleId,
                            gameData.tradeShipOpenSchedules[i].openTime
                    ) );
            }

            for(int i = 0;i < gameData.tradeShipObjects.Length;i++)
            {
                Config.instance.TradeShip.TradeShipObjectList.Add( new TradeShipObject( 
                            gameData.tradeShipObjects[i].tradition,
                            gameData.tradeShipObjects[i].objectId,
                            gameData.tradeShipObjects[i].monsterId,
                            (float)gameData.tradeShipObjects[i].xPosition,
                            (float)gameData.tradeShipObjects[i].yPosition,
                            (float)gameData.tradeShipObjects[i].zPosition,
                            gameData.tradeShipObjects[i].stepId,
                            gameData.tradeShipObjects[i].hitMessageDisplayable,
                            gameData.tradeShipObjects[i].hitMessageDisplayInterval
                    ) );
            }

            // In-app products come before their store prices, which find the product by
            // InAppProductId.
            Config.instance.InAppProductList = new List<InAppProduct>( );
            for( int i = 0; i < gameData.inAppProducts.Length; i++ )
            {
                Config.instance.InAppProductList.Add( new InAppProduct ( 
                            gameData.inAppProducts[i].inAppProductId,
                            gameData.inAppProducts[i].inAppProductKey,
                            gameData.inAppProducts[i].price,
                            gameData.inAppProducts[i].unOwnDia,
                            gameData.inAppProducts[i].isAvailableFirstPurchase,
                            gameData.inAppProducts[i].firstPurchaseOwnDia,
                            gameData.inAppProducts[i].firstPurchaseDiscountRate
                    ) );
            }

            for( int i = 0; i < gameData.inAppProductPrices.Length; i++ )
            {
                int nInAppProductId = gameData.inAppProductPrices[i].inAppProductId;
                var inAppProudct = Config.instance.InAppProductList.Find(a => a.InAppProductId == nInAppProductId);
                inAppProudct.InAppProductPriceList.Add( new InAppProductPrice ( 
                            nInAppProductId,
                            gameData.inAppProductPrices[i].storeType,
                            gameData.inAppProductPrices[i].priceString
                    ) );
            }

            // Event sections are optional. Within a present event, reward rows for an unknown
            // entry or ranking are skipped by the null check instead of throwing.
            WebCommon.WPDLevelUpMasterEvent wpdLevelUpMasterEvent = gameData.levelUpMasterEvent;
            if( wpdLevelUpMasterEvent != null )
            {
                Config.instance.LevelUpMasterEvent = new LevelUpMasterEvent ( 
                            wpdLevelUpMasterEvent.name,
                            wpdLevelUpMasterEvent.nameKey,
                            wpdLevelUpMasterEvent.description,
                            wpdLevelUpMasterEvent.descriptionKey,
                            wpdLevelUpMasterEvent.startTime,
                            wpdLevelUpMasterEvent.endTime,
                            wpdLevelUpMasterEvent.rewardStartTime,
                            wpdLevelUpMasterEvent.rewardEndTime
                    );

                for( int i = 0; i < gameData.levelUpMasterEventEntries.Length; i++ )
                {
                    Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList.Add( new LevelUpMasterEventEntry ( 
                                gameData.levelUpMasterEventEntries[i].entryId,
                                gameData.levelUpMasterEventEntries[i].requiredHeroLevel,
                                gameData.levelUpMasterEventEntries[i].limitCount
                        ) );
                }

                for( int i = 0; i < gameData.levelUpMasterEventEntryRewards.Length; i++ )
                {
                    int nEntryId = gameData.levelUpMasterEventEntryRewards[i].entryId;
                    var levelUpMasterEventEntry = Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList.Find(a => a.EntryId == nEntryId);
                    if( levelUpMasterEventEntry != null )
                    {
                        levelUpMasterEventEntry.LevelUpMasterEventEntryRewardList.Add( new LevelUpMasterEventEntryReward ( 
                                    nEntryId,
                                    gameData.levelUpMasterEventEntryRewards[i].rewardNo,
                                    gameData.levelUpMasterEventEntryRewards[i].itemId,
                                    gameData.levelUpMasterEventEntryRewards[i].count
                            ) );
                    }
                }
            }

            // The boss slayer event follows the same optional pattern: rankings first, then
            // rewards attached by ranking.
            WebCommon.WPDBossSlayerEvent wpdBossSlayerEvent = gameData.bossSlayerEvent;
            if( wpdBossSlayerEvent != null )
            {
                Config.instance.BossSlayerEvent = new BossSlayerEvent ( 
                            wpdBossSlayerEvent.name,
                            wpdBossSlayerEvent.nameKey,
                            wpdBossSlayerEvent.description,
                            wpdBossSlayerEvent.descriptionKey,
                            wpdBossSlayerEvent.startTime,
                            wpdBossSlayerEvent.endTime,
                            wpdBossSlayerEvent.rewardStartTime,
                            wpdBossSlayerEvent.rewardEndTime
                    );

                for( int i = 0; i < gameData.bossSlayerEventRankings.Length; i++ )
                {
                    Config.instance.BossSlayerEvent.BossSlayerEventRankingList.Add( new BossSlayerEventRanking ( 
                                gameData.bossSlayerEventRankings[i].ranking,
                                gameData.bossSlayerEventRankings[i].minKillCount
                        ) );
                }

                for( int i = 0; i < gameData.bossSlayerEventRankingRewards.Length; i++ )
                {
                    int nRanking = gameData.bossSlayerEventRankingRewards[i].ranking;
                    var bossSlayerEventRanking = Config.instance.BossSlayerEvent.BossSlayerEventRankingList.Find(a => a.Ranking == nRanking);
                    if( bossSlayerEventRanking != null )
                    {
                        bossSlayerEventRanking.BossSlayerEventRankingRewardList.Add( new BossSlayerEventRankingReward ( 
                                    nRanking,
                                    gameData.bossSlayerEventRankingRewards[i].rewardNo,
                                    gameData.bossSlayerEventRankingRewards[i].itemId,
                                    gameData.bossSlayerEventRankingRewards[i].count
                            ) );
                    }
                }
            }

            // The charge master event uses the same ranking-then-reward layout with a null-checked
            // lookup.
            WebCommon.WPDChargeMasterEvent wpdChargeMasterEvent = gameData.chargeMasterEvent;
            if( wpdChargeMasterEvent != null )
            {
                Config.instance.ChargeMasterEvent = new ChargeMasterEvent ( 
                            wpdChargeMasterEvent.name,
                            wpdChargeMasterEvent.nameKey,
                            wpdChargeMasterEvent.description,
                            wpdChargeMasterEvent.descriptionKey,
                            wpdChargeMasterEvent.startTime,
                            wpdChargeMasterEvent.endTime,
                            wpdChargeMasterEvent.rewardStartTime,
                            wpdChargeMasterEvent.rewardEndTime
                    );

                for( int i = 0; i < gameData.chargeMasterEventRankings.Length; i++ )
                {
                    Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList.Add( new ChargeMasterEventRanking ( 
                                gameData.chargeMasterEventRankings[i].ranking,
                                gameData.chargeMasterEventRankings[i].minChargeUnOwnDia
                        ) );
                }

                for( int i = 0; i < gameData.chargeMasterEventRankingRewards.Length; i++ )
                {
                    int nRanking = gameData.chargeMasterEventRankingRewards[i].ranking;
                    var chargeMasterEventRanking = Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList.Find(a => a.Ranking == nRanking);
                    if( chargeMasterEventRanking != null )
                    {
                        chargeMasterEventRanking.ChargeMasterEventRankingRewardList.Add( new ChargeMasterEventRankingReward ( 
                                    nRanking,
                                    gameData.chargeMasterEventRankingRewards[i].rewardNo,
                                    gameData.chargeMasterEventRankingRewards[i].itemId,
                                    gameData.chargeMasterEventRankingRewards[i].count
                            ) );
                    }
                }
            }

            // The consume master event mirrors the charge master event.
            WebCommon.WPDConsumeMasterEvent wpdConsumeMasterEvent = gameData.consumeMasterEvent;
            if( wpdConsumeMasterEvent != null )
            {
                Config.instance.ConsumeMasterEvent = new ConsumeMasterEvent ( 
                            wpdConsumeMasterEvent.name,
                            wpdConsumeMasterEvent.nameKey,
                            wpdConsumeMasterEvent.description,
                            wpdConsumeMasterEvent.descriptionKey,
                            wpdConsumeMasterEvent.startTime,
                            wpdConsumeMasterEvent.endTime,
                            wpdConsumeMasterEvent.rewardStartTime,
                            wpdConsumeMasterEvent.rewardEndTime
                    );

                for( int i = 0; i < gameData.consumeMasterEventRankings.Length; i++ )
                {
                    Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList.Add( new ConsumeMasterEventRanking ( 
                                gameData.consumeMasterEventRankings[i].ranking,
                                gameData.consumeMasterEventRankings[i].minConsumeUnOwnDia
                        ) );
                }

                for( int i = 0; i < gameData.consumeMasterEventRankingRewards.Length; i++ )
                {
                    int nRanking = gameData.consumeMasterEventRankingRewards[i].ranking;
                    var consumeMasterEventRanking = Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList.Find(a => a.Ranking == nRanking);
                    if( consumeMasterEventRanking != null )
                    {
                        consumeMasterEventRanking.ConsumeMasterEventRankingRewardList.Add( new ConsumeMasterEventRankingReward ( 
                                    nRanking,
                                    gameData.consumeMasterEventRankingRewards[i].rewardNo,
                                    gameData.consumeMasterEventRankingRewards[i].itemId,
                                    gameData.consumeMasterEventRankingRewards[i].count
                            ) );
                    }
                }
            }

            // Cashback rankings and entries are appended in source order without lookups.
            WebCommon.WPDSuperCashbackEvent wpdSuperCashbackEvent = gameData.superCashbackEvent;
            if( wpdSuperCashbackEvent != null )
            {
                Config.instance.SuperCashbackEvent = new SuperCashbackEvent ( 
                            wpdSuperCashbackEvent.name,
                            wpdSuperCashbackEvent.nameKey,
                            wpdSuperCashbackEvent.description,
                            wpdSuperCashbackEvent.descriptionKey
                    );

                for( int i = 0; i < gameData.superCashbackEventRankings.Length; i++ )
                {
                    Config.instance.SuperCashbackEvent.SuperCashbackEventRankingList.Add( new SuperCashbackEventRanking ( 
                                gameData.superCashbackEventRankings[i].ranking,
                                (float)gameData.superCashbackEventRankings[i].cashbackRate
                        ) );
                }

                for( int i = 0; i < gameData.superCashbackEventEntries.Length; i++ )
                {
                    Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Add( new SuperCashbackEventEntry ( 
                                gameData.superCashbackEventEntries[i].entryId,
                                gameData.superCashbackEventEntries[i].eventDate
                        ) );
                }
            }

            // Charge and consume entries are built before their rewards, and each reward loop
            // skips rows whose entry id is unknown.
            Config.instance.ContinuationChargeEntryList = new List<ContinuationChargeEntry>( );
            for( int i = 0; i < gameData.continuationChargeEntries.Length; i++ )
            {
                Config.instance.ContinuationChargeEntryList.Add( new ContinuationChargeEntry ( 
                            gameData.continuationChargeEntries[i].entryId,
                            gameData.continuationChargeEntries[i].dayCount
                    ) );
            }

            for( int i = 0; i < gameData.continuationChargeEntryRewards.Length; i++ )
            {
                int nEntryId = gameData.continuationChargeEntryRewards[i].entryId;
                var continuationChargeEntry = Config.instance.ContinuationChargeEntryList.Find(a => a.EntryId == nEntryId);
                if( continuationChargeEntry != null )
                {
                    continuationChargeEntry.ContinuationChargeEntryRewardList.Add( new ContinuationChargeEntryReward ( 
                                nEntryId,
                                gameData.continuationChargeEntryRewards[i].rewardNo,
                                gameData.continuationChargeEntryRewards[i].itemId,
                                gameData.continuationChargeEntryRewards[i].count
                        ) );
                }
            }

            Config.instance.DailyChargeEntryList = new List<DailyChargeEntry>( );
            for( int i = 0; i < gameData.dailyChargeEntries.Length; i++ )
            {
                Config.instance.DailyChargeEntryList.Add( new DailyChargeEntry ( 
                            gameData.dailyChargeEntries[i].entryId,
                            gameData.dailyChargeEntries[i].chargeDia
                    ) );
            }

            for( int i = 0; i < gameData.dailyChargeEntryRewards.Length; i++ )
            {
                int nEntryId = gameData.dailyChargeEntryRewards[i].entryId;
                var dailyChargeEntry = Config.instance.DailyChargeEntryList.Find(a => a.EntryId == nEntryId);
                if( dailyChargeEntry != null )
                {
                    dailyChargeEntry.DailyChargeEntryRewardList.Add( new DailyChargeEntryReward ( 
                                nEntryId,
                                gameData.dailyChargeEntryRewards[i].rewardNo,
                                gameData.dailyChargeEntryRewards[i].itemId,
                                gameData.dailyChargeEntryRewards[i].count
                        ) );
                }
            }

            Config.instance.AccumulateChargeEntryList = new List<AccumulateChargeEntry>( );
            for( int i = 0; i < gameData.accumulateChargeEntries.Length; i++ )
            {
                Config.instance.AccumulateChargeEntryList.Add( new AccumulateChargeEntry ( 
                            gameData.accumulateChargeEntries[i].entryId,
                            gameData.accumulateChargeEntries[i].chargeDia
                    ) );
            }

            for( int i = 0; i < gameData.accumulateChargeEntryRewards.Length; i++ )
            {
                int nEntryId = gameData.accumulateChargeEntryRewards[i].entryId;
                var accumulateChargeEntry = Config.instance.AccumulateChargeEntryList.Find(a => a.EntryId == nEntryId);
                if( accumulateChargeEntry != null )
                {
                    accumulateChargeEntry.AccumulateChargeEntryRewardList.Add( new AccumulateChargeEntryReward ( 
                                nEntryId,
                                gameData.accumulateChargeEntryRewards[i].rewardNo,
                                gameData.accumulateChargeEntryRewards[i].itemId,
                                gameData.accumulateChargeEntryRewards[i].count
                        ) );
                }
            }

            Config.instance.AccumulateConsumeEntryList = new List<AccumulateConsumeEntry>( );
            for( int i = 0; i < gameData.accumulateConsumeEntries.Length; i++ )
            {
                Config.instance.AccumulateConsumeEntryList.Add( new AccumulateConsumeEntry ( 
                            gameData.accumulateConsumeEntries[i].entryId,
                            gameData.accumulateConsumeEntries[i].consumeDia
                    ) );
            }

            for( int i = 0; i < gameData.accumulateConsumeEntryRewards.Length; i++ )
            {
                int nEntryId = gameData.accumulateConsumeEntryRewards[i].entryId;
                var accumulateConsumeEntry = Config.instance.AccumulateConsumeEntryList.Find(a => a.EntryId == nEntryId);
                if( accumulateConsumeEntry != null )
                {
                    accumulateConsumeEntry.AccumulateConsumeEntryRewardList.Add( new AccumulateConsumeEntryReward ( 
                                nEntryId,
                                gameData.accumulateConsumeEntryRewards[i].rewardNo,
                                gameData.accumulateConsumeEntryRewards[i].itemId,
                                gameData.accumulateConsumeEntryRewards[i].count
                        ) );
                }
            }

            // Appends to the ActualTraining created earlier in this call, so this loop must stay
            // after that construction.
            for( int i = 0; i < gameData.actualTrainingAdditionalEnters.Length; i++ )
            {
                Config.instance.ActualTraining.ActualTrainingAdditionalEnterList.Add( new ActualTrainingAdditionalEnter( 
                            gameData.actualTrainingAdditionalEnters[i].turn,
                            gameData.actualTrainingAdditionalEnters[i].unOwnDia
                    ) );
            }

            // Additional story dungeon entries are a flat list keyed by difficulty and turn.
            Config.instance.StoryDungeonAdditionalEnterList = new List<StoryDungeonAdditionalEnter>( );
            for( int i = 0; i < gameData.storyDungeonAdditionalEnters.Length; i++ )
            {
                Config.instance.StoryDungeonAdditionalEnterList.Add( new StoryDungeonAdditionalEnter ( 
                            gameData.storyDungeonAdditionalEnters[i].difficulty,
                            gameData.storyDungeonAdditionalEnters[i].turn,
                            gameData.storyDungeonAdditionalEnters[i].itemId
                    ) );
            }

            // Help entries are a flat list copied column by column.
            Config.instance.HelpEntryList = new List<HelpEntry>();
            for( int i = 0; i < gameData.helpEntries.Length; i++ )
            {
                Config.instance.HelpEntryList.Add( new HelpEntry ( 
                            gameData.helpEntries[i].entryId,
                            gameData.helpEntries[i].type,
                            gameData.helpEntries[i].requiredHeroLevel,
                            gameData.helpEntries[i].requiredMainQuestId,
                            gameData.helpEntries[i].imageName,
                            gameData.helpEntries[i].title,
                            gameData.helpEntries[i].titleKey,
                            gameData.helpEntries[i].description,
                            gameData.helpEntries[i].descriptionKey,
                            gameData.helpEntries[i].displayLimitHeroLevel,
                            gameData.helpEntries[i].displayLimitMainQuestId
                    ) );
            }

            // The 30-day reward event is always created, even when there are no reward rows,
            // unlike the optional events above.
            Config.instance.Day30RewardEvent = new Day30RewardEvent();
            for( int i = 0; i < gameData.day30Rewards.Length; i++ )
            {
                Config.instance.Day30RewardEvent.Day30RewardList.Add( new Day30Reward ( 
                            gameData.day30Rewards[i].day,
                            gameData.day30Rewards[i].fixedItemId,
                            gameData.day30Rewards[i].fixedItemCount,
                            gameData.day30Rewards[i].itemId,
                            gameData.day30Rewards[i].itemCount
                    ) );
            }

            // The first charge event is optional; its rewards may name items or pets.
            WebCommon.WPDFirstChargeEvent wpdFirstChargeEvent = gameData.firstChargeEvent;
            if( wpdFirstChargeEvent != null )
            {
                Config.instance.FirstChargeEvent = new FirstChargeEvent ( 
                            wpdFirstChargeEvent.startTime,
                            wpdFirstChargeEvent.endTime
                    );

                for( int i = 0; i < gameData.firstChargeEventRewards.Length; i++ )
                {
                    Config.instance.FirstChargeEvent.FirstChargeEventRewardList.Add( new FirstChargeEventReward ( 
                                gameData.firstChargeEventRewards[i].rewardNo,
                                gameData.firstChargeEventRewards[i].type,
                                gameData.firstChargeEventRewards[i].itemId,
                                gameData.firstChargeEventRewards[i].itemCount,
                                gameData.firstChargeEventRewards[i].petId,
                                gameData.firstChargeEventRewards[i].petInstanceId
                        ) );
                }
            }

            // Level-up package events are optional, and each adds entries only when its own
            // section is present.
            WebCommon.WPDLevelUpPackageEvent wpdLevelUpPackageEvent = gameData.levelUpPackageEvent;
            if( wpdLevelUpPackageEvent != null )
            {
                Config.instance.LevelUpPackageEvent = new LevelUpPackageEvent ( 
                            wpdLevelUpPackageEvent.startTime,
                            wpdLevelUpPackageEvent.endTime,
                            wpdLevelUpPackageEvent.rewardDay
                    );

                for( int i = 0; i < gameData.levelUpPackageEventEntries.Length; i++ )
                {
                    Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Add( new LevelUpPackageEventEntry ( 
                                gameData.levelUpPackageEventEntries[i].entryId,
                                gameData.levelUpPackageEventEntries[i].requiredHeroLevel,
                                gameData.levelUpPackageEventEntries[i].moneyType,
                                gameData.levelUpPackageEventEntries[i].amount
                        ) );
                }
            }

            WebCommon.WPDLevelUpPackageEvent2 wpdLevelUpPackageEvent2 = gameData.levelUpPackageEvent2;
            if( wpdLevelUpPackageEvent2 != null )
            {
                Config.instance.LevelUpPackageEvent2 = new LevelUpPackageEvent2( 
                            wpdLevelUpPackageEvent2.startTime,
                            wpdLevelUpPackageEvent2.endTime,
                            wpdLevelUpPackageEvent2.rewardDay
                    );

                for( int i = 0; i < gameData.levelUpPackageEvent2Entries.Length; i++ )
                {
                    Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Add( new LevelUpPackageEvent2Entry ( 
                                gameData.levelUpPackageEvent2Entries[i].entryId,
                                gameData.levelUpPackageEvent2Entries[i].requiredHeroLevel,
                                gameData.levelUpPackageEvent2Entries[i].moneyType,
                                gameData.levelUpPackageEvent2Entries[i].amount,
                                gameData.levelUpPackageEvent2Entries[i].itemId,
                                gameData.levelUpPackageEvent2Entries[i].itemCount
                        ) );
                }
            }

            WebCommon.WPDLevelUpPackageEvent3 wpdLevelUpPackageEvent3 = gameData.levelUpPackageEvent3;
            if( wpdLevelUpPackageEvent3 != null )
            {
                Config.instance.LevelUpPackageEvent3 = new LevelUpPackageEvent3( 
                            wpdLevelUpPackageEvent3.startTime,
                            wpdLevelUpPackageEvent3.endTime,
                            wpdLevelUpPackageEvent3.rewardDay
                    );

                for( int i = 0; i < gameData.levelUpPackageEvent3Entries.Length; i++ )
                {
                    Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Add( new LevelUpPackageEvent3Entry ( 
                                gameData.levelUpPackageEvent3Entries[i].entryId,
                                gameData.levelUpPackageEvent3Entries[i].requiredHeroLevel,
                                gameData.levelUpPackageEvent3Entries[i].moneyType,
                                gameData.levelUpPackageEvent3Entries[i].amount
                        ) );
                }
            }

            // The dungeon king event is optional and takes its entries in source order.
            WebCommon.WPDDungeonKingEvent wpdDungeonKingEvent = gameData.dungeonKingEvent;
            if( wpdDungeonKingEvent != null )
            {
                Config.instance.DungeonKingEvent = new DungeonKingEvent( 
                            wpdDungeonKingEvent.startTime,
                            wpdDungeonKingEvent.endTime
                    );

                for( int i = 0; i < gameData.dungeonKingEventEntries.Length; i++ )
                {
                    Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Add( new DungeonKingEventEntry ( 
                                gameData.dungeonKingEventEntries[i].entryId,
                                gameData.dungeonKingEventEntries[i].requiredClearCount,
                                gameData.dungeonKingEventEntries[i].itemId,
                                gameData.dungeonKingEventEntries[i].itemCount
                        ) );
                }
            }

            // Full moon buffs are a flat list.
            Config.instance.FullMoonBuffList = new List<FullMoonBuff>( );
            for( int i = 0; i < gameData.fullMoonBuffs.Length; i++ )
            {
                Config.instance.FullMoonBuffList.Add( new FullMoonBuff ( 
                            gameData.fullMoonBuffs[i].buffId,
                            gameData.fullMoonBuffs[i].name,
                            gameData.fullMoonBuffs[i].nameKey,
                            gameData.fullMoonBuffs[i].description,
                            gameData.fullMoonBuffs[i].descriptionKey,
                            gameData.fullMoonBuffs[i].colorCode,
                            gameData.fullMoonBuffs[i].attrId,
                            (float)gameData.fullMoonBuffs[i].value
                    ) );
            }


            // Essence exchange rounds attach to continents. Their entries and reward entries are
            // matched by continent id and round number, and a miss at either level throws.
            for( int i = 0; i < gameData.essenceExchangeRounds.Length; i++ )
            {
                int nContinentId = gameData.essenceExchangeRounds[i].continentId;
                var continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
                continent.EssenceExchangeRoundList.Add( new EssenceExchangeRound ( 
                            nContinentId,
                            gameData.essenceExchangeRounds[i].round,
                            gameData.essenceExchangeRounds[i].requiredGold,
                            gameData.essenceExchangeRounds[i].exp
                    ) );
            }

            for( int i = 0; i < gameData.essenceExchangeRoundEntries.Length; i++ )
            {
                int nContinentId = gameData.essenceExchangeRoundEntries[i].continentId;
                int nRound = gameData.essenceExchangeRoundEntries[i].round;
                var continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
                var essenceExchangeRound = continent.EssenceExchangeRoundList.Find(a => a.Round == nRound);
                essenceExchangeRound.EssenceExchangeRoundEntryList.Add( new EssenceExchangeRoundEntry(
                            nContinentId,
                            nRound,
                            gameData.essenceExchangeRoundEntries[i].monsterCharacterId,
                            gameData.essenceExchangeRoundEntries[i].essenceItemId,
                            gameData.essenceExchangeRoundEntries[i].essenceCount,
                            gameData.essenceExchangeRoundEntries[i].itemId,
                            gameData.essenceExchangeRoundEntries[i].count,
                            gameData.essenceExchangeRoundEntries[i].owned,
							gameData.essenceExchangeRoundEntries[i].nameKey
                    ) );
            }

            for( int i = 0; i < gameData.essenceExchangeRoundRewardEntries.Length; i++ )
            {
                int nContinentId = gameData.essenceExchangeRoundRewardEntries[i].continentId;
                int nRound = gameData.essenceExchangeRoundRewardEntries[i].round;
                var continent = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
                var essenceExchangeRound = continent.EssenceExchangeRoundList.Find(a => a.Round == nRound);
                essenceExchangeRound.EssenceExchangeRoundRewardEntryList.Add( new EssenceExchangeRoundRewardEntry( 
                            nContinentId,
                            nRound,
                            gameData.essenceExchangeRoundRewardEntries[i].entryNo,
                            gameData.essenceExchangeRoundRewardEntries[i].itemId,
                            gameData.essenceExchangeRoundRewardEntries[i].count,
                            gameData.essenceExchangeRoundRewardEntries[i].owned
                    ) );
            }

            // Unlike the other gear child tables, rows for an unknown gear are skipped here.
            for( int i = 0; i < gameData.gearAttrEnchantLevelAttrs.Length; i++ )
            {
                int nGearId = gameData.gearAttrEnchantLevelAttrs[i].gearId;
                var gear = Config.instance.GearList.Find(a => a.GearId == nGearId);
                if( gear != null )
                {
                    gear.GearAttrEnchantLevelAttrList.Add( new GearAttrEnchantLevelAttr ( 
                                nGearId,
                                gameData.gearAttrEnchantLevelAttrs[i].attrEnchantLevel,
                                gameData.gearAttrEnchantLevelAttrs[i].attrId,
                                (float)gameData.gearAttrEnchantLevelAttrs[i].value
                        ) );
                }
            }

            // The rune and attribute-enchant tables are flat lists keyed by level, tier, grade or
            // type.
            Config.instance.GearAttrEnchantRecipeList = new List<GearAttrEnchantRecipe>( );
            for( int i = 0; i < gameData.gearAttrEnchantRecipes.Length; i++ )
            {
                Config.instance.GearAttrEnchantRecipeList.Add( new GearAttrEnchantRecipe ( 
                            gameData.gearAttrEnchantRecipes[i].attrEnchantLevel,
                            gameData.gearAttrEnchantRecipes[i].gold,
                            gameData.gearAttrEnchantRecipes[i].materialItemCount
                    ) );
            }

            Config.instance.GearRuneList = new List<GearRune>( );
            for( int i = 0; i < gameData.gearRunes.Length; i++ )
            {
                Config.instance.GearRuneList.Add( new GearRune ( 
                            gameData.gearRunes[i].runeId,
                            gameData.gearRunes[i].attrId,
                            gameData.gearRunes[i].materialItemId
                    ) );
            }

            Config.instance.GearRuneEnchantSettingList = new List<GearRuneEnchantSetting>( );
            for( int i = 0; i < gameData.gearRuneEnchantSettings.Length; i++ )
            {
                Config.instance.GearRuneEnchantSettingList.Add( new GearRuneEnchantSetting ( 
                            gameData.gearRuneEnchantSettings[i].gearId,
                            gameData.gearRuneEnchantSettings[i].grade,
                            gameData.gearRuneEnchantSettings[i].runeId,
                            (float)gameData.gearRuneEnchantSettings[i].maxValue
                    ) );
            }

            Config.instance.GearRuneEnchantRecipeList = new List<GearRuneEnchantRecipe>( );
            for( int i = 0; i < gameData.gearRuneEnchantRecipes.Length; i++ )
            {
                Config.instance.GearRuneEnchantRecipeList.Add( new GearRuneEnchantRecipe ( 
                            gameData.gearRuneEnchantRecipes[i].tier,
                            gameData.gearRuneEnchantRecipes[i].grade,
                            gameData.gearRuneEnchantRecipes[i].gold,
                            gameData.gearRuneEnchantRecipes[i].materialItemCount
                    ) );
            }

            Config.instance.GearTypeRuneList = new List<GearTypeRune>( );
            for( int i = 0; i < gameData.gearTypeRunes.Length; i++ )
            {
                Config.instance.GearTypeRuneList.Add( new GearTypeRune ( 
                            gameData.gearTypeRunes[i].gearType,
                            gameData.gearTypeRunes[i].runeId
                    ) );
            }

            Config.instance.PetEquippedSlotExtendRecipeList = new List<PetEquippedSlotExtendRecipe>( );
            for( int i = 0; i < gameData.petEquippedSlotExtendRecipes.Length; i++ )
            {
                Config.instance.PetEquippedSlotExtendRecipeList.Add( new PetEquippedSlotExtendRecipe ( 
                            gameData.petEquippedSlotExtendRecipes[i].slotId,
                            gameData.petEquippedSlotExtendRecipes[i].unOwnDia
                    ) );
            }

            Config.instance.PatternList = new List<Pattern>( );
            for( int i = 0; i < gameData.patterns.Length; i++ )
            {
                Config.instance.PatternList.Add( new Pattern ( 
                            gameData.patterns[i].patternId,
                            gameData.patterns[i].name,
                            gameData.patterns[i].nameKey,
                            gameData.patterns[i].description,
                            gameData.patterns[i].descriptionKey,
                            (float)gameData.patterns[i].lootingRange,
                            gameData.patterns[i].duration,
                            gameData.patterns[i].grade
                    ) );
            }

            Config.instance.GearAttrEnchantLevelInheritRecipeList = new List<GearAttrEnchantLevelInheritRecipe>( );
            for( int i = 0; i < gameData.gearAttrEnchantLevelInheritRecipes.Length; i++ )
            {
                Config.instance.GearAttrEnchantLevelInheritRecipeList.Add( new GearAttrEnchantLevelInheritRecipe ( 
                            gameData.gearAttrEnchantLevelInheritRecipes[i].attrEnchantLevel,
                            gameData.gearAttrEnchantLevelInheritRecipes[i].gold,
                            gameData.gearAttrEnchantLevelInheritRecipes[i].goldRate,
                            gameData.gearAttrEnchantLevelInheritRecipes[i].unOwnDia
                    ) );
            }

            // Sky dungeons are built before their rewards and obstacles, and those loops skip rows
            // for an unknown dungeon id.
            Config.instance.SkyDungeonList = new List<SkyDungeon>( );
            for( int i = 0; i < gameData.skyDungeons.Length; i++ )
            {
                Config.instance.SkyDungeonList.Add( new SkyDungeon ( 
                            gameData.skyDungeons[i].dungeonId,
                            gameData.skyDungeons[i].continentId,
                            gameData.skyDungeons[i].name,
                            gameData.skyDungeons[i].nameKey,
                            gameData.skyDungeons[i].requiredMainQuestId,
                            gameData.skyDungeons[i].maxMemberCount,
                            gameData.skyDungeons[i].sceneName,
                            gameData.skyDungeons[i].startDelayTime,
                            gameData.skyDungeons[i].limitTime,
                            gameData.skyDungeons[i].rewardDuration,
                            (float)gameData.skyDungeons[i].startXPosition,
                            (float)gameData.skyDungeons[i].startYPosition,
                            (float)gameData.skyDungeons[i].startZPosition,
                            (float)gameData.skyDungeons[i].startRadius,
                            gameData.skyDungeons[i].locationId,
                            gameData.skyDungeons[i].requiredConsumeFp,
                            gameData.skyDungeons[i].requiredMountTier,
                            gameData.skyDungeons[i].rewardPick2UnOwnDia,
                            gameData.skyDungeons[i].rewardPick3UnOwnDia,
                            gameData.skyDungeons[i].rewardPick4UnOwnDia,
                            gameData.skyDungeons[i].rewardPickAllUnOwnDia
                    ) );
            }

            for( int i = 0; i < gameData.skyDungeonAvailableRewards.Length; i++ )
            {
                int nDungeonId = gameData.skyDungeonAvailableRewards[i].dungeonId;
                var skyDungeon = Config.instance.SkyDungeonList.Find(a => a.DungeonId == nDungeonId);
                if( skyDungeon != null )
                {
                    skyDungeon.SkyDungeonAvailableRewardList.Add( new SkyDungeonAvailableReward ( 
                                nDungeonId,
                                gameData.skyDungeonAvailableRewards[i].rewardNo,
                                gameData.skyDungeonAvailableRewards[i].itemId
                        ) );
                }
            }

            for( int i = 0; i < gameData.skyDungeonObstacles.Length; i++ )
            {
                int nDungeonId = gameData.skyDungeonObstacles[i].dungeonId;
                var skyDungeon = Config.instance.SkyDungeonList.Find(a => a.DungeonId == nDungeonId);
                if( skyDungeon != null )
                {
                    skyDungeon.SkyDungeonObstacleList.Add( new SkyDungeonObstacle ( 
                                nDungeonId,
                                gameData.skyDungeonObstacles[i].obstacleId
                        ) );
                }
            }

            // Sky dungeon clear grades are a flat list shared by all sky dungeons.
            Config.instance.SkyDungeonClearGradeList = new List<SkyDungeonClearGrade>( );
            for( int i = 0; i < gameData.skyDungeonClearGrades.Length; i++ )
            {
                Config.instance.SkyDungeonClearGradeList.Add( new SkyDungeonClearGrade ( 
                            gameData.skyDungeonClearGrades[i].clearGradeId,
                            gameData.skyDungeonClearGrades[i].playTimeLimit,
                            (float)gameData.skyDungeonClearGrades[i].goldRewardFactor,
                            (float)gameData.skyDungeonClearGrades[i].expRewardFactor
                    ) );
            }

            // Costume types and costumes are flat lists. Costume levels then nest under costumes,
            // and level attributes under levels, with unmatched rows skipped at both levels.
            Config.instance.CostumeTypeList = new List<CostumeType>( );
            for( int i = 0; i < gameData.costumeTypes.Length; i++ )
            {
                Config.instance.CostumeTypeList.Add( new CostumeType ( 
                            gameData.costumeTypes[i].type,
                            gameData.costumeTypes[i].name,
                            gameData.costumeTypes[i].nameKey,
                            gameData.costumeTypes[i].grade,
                            gameData.costumeTypes[i].materialItemId,
                            gameData.costumeTypes[i].disassembleItemId
                    ) );
            }

            Config.instance.CostumeList = new List<Costume>( );
            for( int i = 0; i < gameData.costumes.Length; i++ )
            {
                Config.instance.CostumeList.Add( new Costume ( 
                            gameData.costumes[i].costumeId,
                            gameData.costumes[i].type,
                            gameData.costumes[i].name,
                            gameData.costumes[i].nameKey,
                            gameData.costumes[i].description,
                            gameData.costumes[i].descriptionKey,
                            gameData.costumes[i].heroId
                    ) );
            }

            for( int i = 0; i < gameData.costumeLevels.Length; i++ )
            {
                int nCostumeId = gameData.costumeLevels[i].costumeId;
                var costume = Config.instance.CostumeList.Find(a => a.CostumeId == nCostumeId);
                if( costume != null )
                {
                    costume.CostumeLevelList.Add( new CostumeLevel ( 
                                nCostumeId,
                                gameData.costumeLevels[i].level,
                                gameData.costumeLevels[i].materialItemCount,
                                gameData.costumeLevels[i].disassembleItemCount
                        ) );
                }
            }

            for( int i = 0; i < gameData.costumeLevelAttrs.Length; i++ )
            {
                int nCostumeId = gameData.costumeLevelAttrs[i].costumeId;
                var costume = Config.instance.CostumeList.Find(a => a.CostumeId == nCostumeId);
                if( costume != null )
                {
                    // The level lookup happens only after the costume is found, so an attribute
                    // row needs both a known costume and a known level to be kept.
                    int nLevel = gameData.costumeLevelAttrs[i].level;
                    var costumeLevel = costume.CostumeLevelList.Find(a => a.Level == nLevel);
                    if( costumeLevel != null )
                    {
                        costumeLevel.CostumeLevelAttrList.Add( new CostumeLevelAttr ( 
                                    nCostumeId,
                                    nLevel,
                                    gameData.costumeLevelAttrs[i].attrId,
                                    (float)gameData.costumeLevelAttrs[i].value
                            ) );
                    }
                }
            }

            // The dead-tip tables are flat lists.
            Config.instance.DeadTipLowLevelEntryList = new List<DeadTipLowLevelEntry>( );
            for( int i = 0; i < gameData.deadTipLowLevelEntries.Length; i++ )
            {
                Config.instance.DeadTipLowLevelEntryList.Add( new DeadTipLowLevelEntry ( 
                            gameData.deadTipLowLevelEntries[i].entryId,
                            gameData.deadTipLowLevelEntries[i].name,
                            gameData.deadTipLowLevelEntries[i].nameKey,
                            gameData.deadTipLowLevelEntries[i].minLevel,
                            gameData.deadTipLowLevelEntries[i].maxLevel,
                            gameData.deadTipLowLevelEntries[i].requiredMenuActivationNo,
                            gameData.deadTipLowLevelEntries[i].displaySeq,
                            gameData.deadTipLowLevelEntries[i].repeatCount,
                            gameData.deadTipLowLevelEntries[i].iconName
                    ) );
            }

            Config.instance.DeadTipHighLevelEntryList = new List<DeadTipHighLevelEntry>( );
            for( int i = 0; i < gameData.deadTipHighLevelEntries.Length; i++ )
            {
                Config.instance.DeadTipHighLevelEntryList.Add( new DeadTipHighLevelEntry ( 
                            gameData.deadTipHighLevelEntries[i].entryId,
                            gameData.deadTipHighLevelEntries[i].name,
                            gameData.deadTipHighLevelEntries[i].nameKey,
                            gameData.deadTipHighLevelEntries[i].currentName,
                            gameData.deadTipHighLevelEntries[i].currentNameKey,
                            gameData.deadTipHighLevelEntries[i].recommendName,
                            gameData.deadTipHighLevelEntries[i].recommendNameKey
                    ) );
            }

            Config.instance.HeroLevelDeadTipHighLevelEntryList = new List<HeroLevelDeadTipHighLevelEntry>( );
            for( int i = 0; i < gameData.heroLevelDeadTipHighLevelEntries.Length; i++ )
            {
                Config.instance.HeroLevelDeadTipHighLevelEntryList.Add( new HeroLevelDeadTipHighLevelEntry ( 
                            gameData.heroLevelDeadTipHighLevelEntries[i].level,
                            gameData.heroLevelDeadTipHighLevelEntries[i].entryId,
                            gameData.heroLevelDeadTipHighLevelEntries[i].value
                    ) );
            }

            // The source array pickCostumeAvailableProducts fills PickAvailableCostumeList.
            Config.instance.PickAvailableCostumeList = new List<PickAvailableCostume>( );
            for( int i = 0; i < gameData.pickCostumeAvailableProducts.Length; i++ )
            {
                Config.instance.PickAvailableCostumeList.Add( new PickAvailableCostume ( 
                            gameData.pickCostumeAvailableProducts[i].storeId,
                            gameData.pickCostumeAvailableProducts[i].categoryId,
                            gameData.pickCostumeAvailableProducts[i].itemId,
                            gameData.pickCostumeAvailableProducts[i].sortNo
                    ) );
            }

            // Events are collected in source order and then sorted.
            Config.instance.EventList = new List<Event>( );
            for( int i = 0; i < gameData.eventLists.Length; i++ )
            {
                Config.instance.EventList.Add( new Event ( 
                            gameData.eventLists[i].eventId,
                            gameData.eventLists[i].sortNo,
                            gameData.eventLists[i].eventNameKey
                    ) );
            }
            // Sorts ascending by SortNo, so SortNo values 3, 1, 2 end as 1, 2, 3. List.Sort is not
            // stable, so events with equal SortNo may not keep their source order.
            Config.instance.EventList.Sort( (a, b) => 
			{ 
				if ( a.SortNo > b.SortNo )
				{
					return 1; 
				}
				if ( a.SortNo < b.SortNo ) 
				{
					return -1; 
				}
			    return 0; 
			} );
            

        }
    }
}

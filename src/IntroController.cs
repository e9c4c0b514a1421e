/*
 * Runs the client's intro sequence, from startup checks to entering the game with a chosen
 * character. Each step creates a command, subscribes a Finished handler and calls Run, and that
 * handler picks the next step. Native info leads to the version gate and then to tracking
 * locations. Client texts lead to the version, maintenance and IP checks. Game server login loads
 * game data from a local cache or from the server, then builds the character list. Results pass
 * between steps through Config.instance and fields such as SelectedServer, m_jLoingData and
 * m_sServerTime, so each handler relies on earlier steps having set them, and most failures end in
 * a quit alert or a retry prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using LitJson;
using UnityEngine;
using WebCommon;
using Body = ClientCommon.Body;

public partial class IntroController : ViewController
{
    #region Life Cycle

    /// <summary>
    /// Handles the client text download. isAllOK covers the command failing to complete and
    /// response.isOK covers a server-side rejection; either one ends in an alert that quits the
    /// app.
    /// </summary>
    private void ClientTextsASCommand_Finished(object sender, EventArgs e)
    {
        ClientTextsASCommand command = (ClientTextsASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.Alert("ClientTextsASCommand Error", "Close", Application.Quit);
            return;
        }

        ClientTextsASResponse response = (ClientTextsASResponse) command.response;
        if (!response.isOK)
        {
            Util.LogError(response.Trace());
            _view.Alert("ClientTextsASResponse Error", "Close", Application.Quit);
            return;
        }

        // The text version from the system settings is stored only after a successful download, so
        // the saved value matches texts that were actually received.
        PlayerPrefs.SetString("ClientText", Config.instance.SystemSettingList["clientTextVersion"]);
        PlayerPrefs.Save();

        // && short-circuits, so if the version check fails its alert is shown and the maintenance
        // check never runs; at most one blocking alert appears, and IpCheck runs only when both
        // checks pass.
        if (CheckVersion() && CheckMaintenance()) IpCheck();
    }

    /// <summary>
    /// Starts the chain that runs native info, then the version gate, then tracking locations.
    /// </summary>
    public void GetNativeInfo()
    {
        NativeClientInfoNACommand command = new NativeClientInfoNACommand();
        command.Finished += NativeClientInfoNACommand_Finished;
        command.Run();
    }

    private void NativeClientInfoNACommand_Finished(object sender, EventArgs e)
    {
        NativeClientInfoNACommand command = (NativeClientInfoNACommand) sender;
        if (!command.isOK)
        {
            Util.LogError(command.Trace());
            _view.Alert("NativeClientInfoNACommand Error", "Close", Application.Quit);
            return;
        }

        NativeClientInfoNAResponse response = (NativeClientInfoNAResponse) command.response;
        if (!response.isOK)
        {
            Util.LogError(response.Trace());
            _view.Alert("NativeClientInfoNAResponse Error", "Close", Application.Quit);
        }
        else
        {
            // Platform and language come from the native layer. NoticeLanguage is converted from
            // this native language here, before SendStageFarmVersionGateServerCommand applies any
            // language saved in PlayerPrefs.
            Config.instance.PlatformID = (EnPlatformID) response.PlatformId;
            Config.instance.Language = response.Language;
            Config.instance.NoticeLanguage = Config.instance.ConvertToServerLanguage(response.Language);
            SendStageFarmVersionGateServerCommand(response.PlatformId, response.VersionName, response.BuildNo);
        }
    }

    private void SendStageFarmVersionGateServerCommand(int nPlatformId, string sVersionName, int nBuildNo)
    {
        // A language saved under "Language" in PlayerPrefs replaces the native one, but only in
        // Config.instance.Language.
        if (PlayerPrefs.HasKey("Language"))
            Config.instance.Language = PlayerPrefs.GetString("Language");

        StageFarmVersionGateServerCommand command = new StageFarmVersionGateServerCommand();
        command.PlatformId = nPlatformId;
        command.VersionName = sVersionName;
        command.BuildNo = nBuildNo;
        command.Finished += StageFarmVersionGateServerCommand_Finished;
        command.Run();
    }

    private void StageFarmVersionGateServerCommand_Finished(object sender, EventArgs e)
    {
        StageFarmVersionGateServerCommand command = (StageFarmVersionGateServerCommand) sender;
        if (!command.isOK)
        {
            Util.LogError(command.Trace());
            _view.Alert("StageFarmVersionGateServerCommand Error", "Close", Application.Quit);
            return;
        }

        var res = (StageFarmVersionGateServerResponse) command.response;
        if (!res.isOK)
        {
            // Result 101 is handled apart from other failures: it is not logged, and the alert's
            // button opens the download URL from the response instead of quitting.
            if (res.result == 101)
            {
                _view.Alert("Client Version Error.\nPlease click \"OK\" to download the new version.", "OK",
                    delegate { Application.OpenURL(res.DownloadUrl); });
            }
            else
            {
                Util.LogError(res.Trace());
                _view.Alert("StageFarmVersionGateServerResponse Error", "Close", Application.Quit);
            }
        }
        else
        {
            // The server URL returned by the gate becomes the auth server API base for the calls
            // that follow.
            Config.instance.authServerApiUrl = res.ServerUrl;
            GetTrackingLocations();
        }
    }

    private bool CheckVersion()
    {
        // This is a plain string comparison, so any difference, whether the local version is older
        // or newer, counts as a mismatch and sends the user to the update URL.
        if (Config.instance.SystemSettingList["clientVersion"] != Config.instance.Version)
        {
            _view.Alert(Config.instance.Dic["A01_TXT_041"], Config.instance.Dic["A01_BTN_017"], _view.GoUpdateURL);
            return false;
        }

        return true;
    }

    private bool CheckMaintenance()
    {
        // Only the exact value "Y" means maintenance; any other value lets the flow continue.
        if (Config.instance.SystemSettingList["isMaintenance"] == "Y")
        {
            _view.Alert(Config.instance.Dic["A01_TXT_040"], Config.instance.Dic["A01_BTN_033"],
                delegate { Application.OpenURL(Config.instance.NoticeUrl); });
            return false;
        }

        return true;
    }

    public void GetNoticeList() // 공지사항 URL 받아오기
    {
        NoticesASCommand command = new NoticesASCommand();
        command.Finished += NoticesASCommand_Finished;
        command.Run();
    }

    private void NoticesASCommand_Finished(object sender, EventArgs e)
    {
        var command = (NoticesASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            // Result 2 shows an alert that closes the app; any other failure offers a retry with
            // the error message.
            switch (command.result)
            {
                case 2:
                    _view.Alert(Config.instance.Dic["A01_TXT_080"], Config.instance.Dic["A01_BTN_019"],
                        Application.Quit);
                    break;
                default:
                    _view.ReTry(command.error.Message);
                    break;
            }
        }
        else
        {
            var response = (NoticesASResponse) command.response;
            // The notice list is stored before the intro view opens, so the view can read it.
            NoticeList = response.NoticeList;
            _view.OpenIntro();
        }
    }

    public void GetGameAssetBundleList() // 최종 리소스 URL 받아오기
    {
        Debug.Log("[IntroController] GetGameAssetBundleList() \n\n" +
                  " 1. BundleList Load \n" +
                  " 2. Finished -> _view.Loding_Open(true); \n" +
                  " ");

        GameAssetBundlesASCommand command = new GameAssetBundlesASCommand();
        command.Finished += GameAssetBundlesASCommand_Finished;
        command.Run();
    }

    private void GameAssetBundlesASCommand_Finished(object sender, EventArgs e)
    {
        var command = (GameAssetBundlesASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        var response = (GameAssetBundlesASResponse) command.response;
        // The asset bundle list replaces Config.instance.VersionList before the loading view
        // opens.
        Config.instance.VersionList = response.AssetBundleList;
        _view.Loding_Open(true);
    }

    #endregion


    #region Server Util

    public void SelectServer(int nSelServerId)
    {
        // List.Find returns the first server with the matching id, and that server's id and name
        // are copied into Config for later steps.
        SelectedServer = ServerList.Find(a => a.ServerId == nSelServerId);

        Config.instance.SelectedServerId = SelectedServer.ServerId;
        Config.instance.SelectedServerName = SelectedServer.ServerName;
        // The user's last game server and the no-selection flag change only when a user is loaded.
        if (m_currentUser != null)
        {
            m_currentUser.lastGameServer = Config.instance.SelectedServerId;
            IsNoSelectServer = false;
        }

        _view.Server_SetServerText(SelectedServer);
    }

    public Server GetSelectedServer()
    {
        return SelectedServer;
    }

    #endregion


    #region Login GameServer

    public void GameServerLogin()
    {
        Debug.Log("GameServerLogin");
        // The API URL and the Photon proxy address both come from SelectedServer, so SelectServer
        // must run first. The address has the form "ip:port".
        Config.instance.GameServerApiUrl = SelectedServer.ApiUrl;

        PhotonEngine.Instance.ServerAddress = SelectedServer.ProxyServerIp + ":" + SelectedServer.ProxyServerPort;

        LoginGSCommand command = new LoginGSCommand();
        command.Finished += LoginGSCommand_Finished;
        // The access token of m_currentUser authenticates the game server login.
        command.UserAccessToken = m_currentUser.accessToken;
        command.Run();
    }

    /// <summary>
    /// 이벤트 캐릭터 생성 다음에 쓰임
    /// </summary>
    public void GameServerLogin(bool isReConnect)
    {
        // Unlike the parameterless overload, this sets the address, initializes Photon directly
        // and hands control to the view without sending LoginGSCommand.
        PhotonEngine.Instance.ServerAddress = SelectedServer.ProxyServerIp + ":" + SelectedServer.ProxyServerPort;
        PhotonEngine.Instance.Initialize();
        _view.GameServerLogin();
    }

    private void LoginGSCommand_Finished(object sender, EventArgs e)
    {
        LoginGSCommand command = (LoginGSCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        var response = (LoginGSResponse) command.response;
        // Result 0 means the login was accepted. IsMaintenance is checked only inside that branch,
        // and it only offers a reconnect.
        if (response.result == 0)
        {
            if (response.IsMaintenance)
            {
                _view.Alert(Config.instance.Dic["A01_TXT_043"], Config.instance.Dic["A01_BTN_016"],
                    _view.TryServerConn);
            }
            else
            {
                // These three values are kept for ParseCharacterData and DisplayCharacter, which
                // run later in both the cache branch and the server branch.
                m_nLastAccountId = response.LastCharacterAccountId;
                m_jLoingData = response.content;
                m_sServerTime = response.ServerTime;

                var metaDataVersion = PlayerPrefs.GetString("GameMetaData");
                // Game data is fetched from the server when no version is stored, when the stored
                // version differs from the current MetaDataVersion, or when the cache file is
                // missing. For example, a stored "12" against a current 13 gives a non-zero
                // CompareTo and refetches, while "13" with the file present reads the cache.
                if (string.IsNullOrEmpty(metaDataVersion) ||
                    (metaDataVersion.CompareTo(Config.instance.GameEnvSetting.MetaDataVersion.ToString()) != 0 ||
                     !File.Exists(Config.instance.FN_GAME_DATA)))
                {
                    // The server path continues in GameDataGSCommand_Finished, which parses the
                    // data itself and then calls DoAfterGameServerLogin.
                    GameDataGSCommand gamegsCommand = new GameDataGSCommand();
                    gamegsCommand.Finished += GameDataGSCommand_Finished;
                    gamegsCommand.GameAccessToken = Config.instance.AccessToken;
                    gamegsCommand.Run();
                }
                else
                {
                    using (var fs = File.OpenRead(Config.instance.FN_GAME_DATA))
                    {
                        var bf = new BinaryFormatter();
                        // With NoTypeBinder set, the formatter can read the cache only when no
                        // type has to be resolved. The content expected here is a single string
                        // holding base64 game data.
                        bf.Binder = new NoTypeBinder();
                        string base64 = bf.Deserialize(fs) as string;
                        fs.Close();
                        fs.Dispose();

                        var gamesDatas = new WPDGameDatas();
                        // The base64 string is decoded into game data and passed to the same
                        // ParseGameData that the server path uses.
                        gamesDatas.DeserializeFromBase64String(base64);
                        Debug.Log(Application.persistentDataPath + "/GameData.json 파일이 로드되었습니다.");
                        ParseGameData(gamesDatas);
                    }

                    // Characters are read from the login response in m_jLoingData, not from the
                    // cached file, so this step runs after the cache load as well.
                    ParseCharacterData();
                    DoAfterGameServerLogin();
                }
            }
        }
        else
        {
            // A tracking event is sent for every non-zero result, including ones no case matches.
            // Results 1, 101 and 102 each show their own text with a reconnect button; any other
            // result shows nothing.
            Config.instance.SendTrackEvent("login_fail", null);
            switch (response.result)
            {
                case 1:
                    _view.Alert(Config.instance.Dic["A01_TXT_054"], Config.instance.Dic["A01_BTN_016"],
                        _view.TryServerConn);
                    break;
                case 101: //account blocked
                    _view.Alert(Config.instance.Dic["A01_TXT_055"], Config.instance.Dic["A01_BTN_016"],
                        _view.TryServerConn);
                    break;
                case 102:
                    _view.Alert(Config.instance.Dic["A01_TXT_056"], Config.instance.Dic["A01_BTN_016"],
                        _view.TryServerConn);
                    break;
            }
        }
    }

    /// <summary>
    /// Rejects every type the formatter asks it to bind by throwing SerializationException, so
    /// reading the cache fails instead of creating any named type.
    /// </summary>
    private sealed class NoTypeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException("Unexpected type in game data cache: " + typeName);
        }
    }

    private void DoAfterGameServerLogin()
    {
        DisplayCharacter();
    }

    /// <summary>
    /// Loads the gear object of each gear whose CharacterId is non-zero, waiting about 0.01 seconds
    /// between items so the work spreads over frames, then shows the character. It has to run as a
    /// Unity coroutine.
    /// </summary>
    private IEnumerator StartLoadEquipments()
    {
        Debug.Log($"StartLoadEquipments.... : {Config.instance.GearList.Count}");
        for (var i = 0; i < Config.instance.GearList.Count; i++)
        {
            var gear = Config.instance.GearList[i];
            if (gear.CharacterId == 0) continue;

            gear.LoadGearObject();


            yield return new WaitForSeconds(0.01f);
        }

        DisplayCharacter();
    }

    public void DisplayCharacter()
    {
        Debug.Log("DisplayCharacter...");
        // Photon is initialized in both branches before the view continues the login.
        PhotonEngine.Instance.Initialize();

        if (Config.instance.CharacterList.Count == 0) // 캐릭터가 하나도 없음
        {
            _view.GameServerLogin();
        }
        else // 캐릭터가 하나라도 있을때
        {
            // The character last played on this account is selected if it is still in the list;
            // otherwise the first character is used. With ids 5 and 8 and a last id of 9,
            // character 5 is chosen.
            Character selHero =
                Config.instance.CharacterList.Find(a => a.CharacterAccountId == m_nLastAccountId);
            if (selHero == null)
                Config.instance.SelectedPlayCharacter = Config.instance.CharacterList[0];
            else
                Config.instance.SelectedPlayCharacter = selHero;

            _view.GameServerLogin();
        }
    }

    #endregion


    #region Create Character

    public void CreateCharacter(int nCharcId, int nFaceId, string sNm)
    {
        Debug.Log("CreateCharacter : " + nCharcId + ":" + nFaceId + ":" + sNm);
        // Sends the chosen hero id, face id and name with the game access token; the result
        // arrives in CreateAccountHeroGSCommand_Finished.
        var command = new CreateAccountHeroGSCommand();
        command.Finished += CreateAccountHeroGSCommand_Finished;
        command.GameAccessToken = Config.instance.AccessToken;
        command.CharacterId = nCharcId;
        command.FaceId = nFaceId;
        command.Name = sNm;
        command.Run();
    }

    private void CreateAccountHeroGSCommand_Finished(object sender, EventArgs e)
    {
        CreateAccountHeroGSCommand command = (CreateAccountHeroGSCommand) sender;
        // Any non-zero command result is treated as a request failure and offers a retry.
        if (command.result != 0)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        var response = (CreateAccountHeroGSResponse) command.response;


        Debug.Log(response.Trace());

        switch (response.result)
        {
            case 0: // 생성
                // The new character is added to the list and selected at once, and both of its
                // realtime stamps are set to the current time since startup.
                Config.instance.CharacterList.Add(response.Character);
                Config.instance.SelectedPlayCharacter = response.Character;

                Config.instance.SelectedPlayCharacter.RealtimeSinceStartup = Time.realtimeSinceStartup;
                Config.instance.SelectedPlayCharacter.WarehouseRealtimeSinceStartup = Time.realtimeSinceStartup;

                _view.CharacterCreate_Create_Succese();
                break;
            // Results 102, 103 and any other non-zero value all pass the result code to the view's
            // failure handler.
            case 102: // Character ID is not exist.
                _view.CharacterCreate_Create_Failed(response.result);
                break;
            case 103:
                _view.CharacterCreate_Create_Failed(response.result);
                break;
            default:
                _view.CharacterCreate_Create_Failed(response.result);
                break;
        }
    }

    #endregion


    #region Delete Character

    public void DeleteCharacter(int nCharacAcntId)
    {
        var command = new DeleteAccountHeroGSCommand();
        command.Finished += DeleteAccountHeroGSCommand_Finished;
        command.GameAccessToken = Config.instance.AccessToken;
        command.CharacterAccountId = nCharacAcntId;
        command.Run();
    }

    private void DeleteAccountHeroGSCommand_Finished(object sender, EventArgs e)
    {
        var command = (DeleteAccountHeroGSCommand) sender;
        // A failed command is only logged, and no message is shown in the view.
        if (command.result != 0)
        {
            Util.LogError(command.Trace());
        }
        else
        {
            var res = (DeleteAccountHeroGSResponse) command.response;
            Debug.Log("res.result : " + res.result);
            switch (res.result)
            {
                case 0:
                    // Every character with the deleted account id is removed. If it was the
                    // selected one, selection moves to the first remaining character, or to null
                    // when the list is empty.
                    Config.instance.CharacterList.RemoveAll(a => a.CharacterAccountId == res.CharacterAccountId);
                    if (Config.instance.SelectedPlayCharacter.CharacterAccountId == res.CharacterAccountId)
                    {
                        if (Config.instance.CharacterList.Count == 0)
                            Config.instance.SelectedPlayCharacter = null;
                        else
                            Config.instance.SelectedPlayCharacter = Config.instance.CharacterList[0];
                    }

                    _view.CharacterSelect_Delete_Sucesse();
                    break;
                // Results not listed here show nothing.
                case 101: // Character Lack.
                    _view.MessageLog_Open(Config.instance.Dic["A18_TXT_056"]);
                    break;
                case 102: // delete target is equipped.
                    _view.MessageLog_Open(Config.instance.Dic["A01_TXT_073"]);
                    break;
            }
        }
    }

    #endregion


    #region Select Character

    public void AccountHeroInfo()
    {
        var command = new AccountHeroInfoGSCommand();
        command.Finished += AccountHeroInfoGSCommand_Finished;

        command.GameAccessToken = Config.instance.AccessToken;
        // Requires SelectedPlayCharacter to be set, because its account id picks the character
        // whose details are requested.
        command.CharacterAccountId = Config.instance.SelectedPlayCharacter.CharacterAccountId;

        command.Run();
        _view.DisplaySteps("Send AccountHeroInfo");
    }

    private void AccountHeroInfoGSCommand_Finished(object sender, EventArgs e)
    {
        var command = (AccountHeroInfoGSCommand) sender;
        if (command.result != 0)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        var response = (AccountHeroInfoGSResponse) command.response;
        if (response.result == 0)
        {
            _view.DisplaySteps("Recevie AccountHeroInfo");
            // The server's copy replaces the selected character before SendChangeHero, which reads
            // its account id.
            Config.instance.SelectedPlayCharacter = response.Character;
            SendChangeHero();
        }
        else if (response.result == 101)
            _view.Alert(Config.instance.Dic["A01_TXT_072"], Config.instance.Dic["A04_BTN_016"], _view.StartLoadScene);
        else
        {
            _view.ReTry(response.errorMessage);
            Debug.Log("AccountHeroInfoGSCommand_Finished : " + response.result + " :: " + response.errorMessage);
        }
    }

    #endregion


    #region  send commands

    public void SendLogin()
    {
        Debug.Log("SendLogin");
        var body = new LoginCommandBody();
        body.accessToken = Config.instance.AccessToken;
        // The login body carries the access token and is sent reliably and unencrypted.
        SendGenericCommand(body, ClientCommandName.LOGIN, true, false);

        _view.DisplaySteps("SendLogin");
    }

    public void ResponseLoginHandler()
    {
        _view.DisplaySteps("Response SendLogin");

        // When a character is selected, both of its realtime stamps are reset to the current time
        // since startup.
        if (Config.instance.SelectedPlayCharacter != null)
        {
            Config.instance.SelectedPlayCharacter.RealtimeSinceStartup = Time.realtimeSinceStartup;
            Config.instance.SelectedPlayCharacter.WarehouseRealtimeSinceStartup = Time.realtimeSinceStartup;
        }

        _view.AfterLogin();
    }

    public void SendChangeHero()
    {
        var body = new ChangeHeroCommandBody();
        // The selected character's account id is the target hero.
        body.targetAccountHeroId = Config.instance.SelectedPlayCharacter.CharacterAccountId;
        SendGenericCommand(body, ClientCommandName.CHANGE_HERO, true, false);
        _view.DisplaySteps("SendChangeHero");
    }

    public void SendGenericCommand(Body body, ClientCommandName Name, bool bReliable, bool bEncrypt)
    {
        // Parameter 0 carries the command name as a short, parameter 2 carries the body serialized
        // by Body.SerializeRaw, and parameter 1 carries a long zero. All of them go out under
        // operation code 0.
        var dict = new Dictionary<byte, object>
        {
            {1, (long) 0},
            {0, (short) Name},
            {2, Body.SerializeRaw(body)}
        };


        // The reliable and encrypt flags are passed through unchanged.
        SendOperation(new OperationRequest
        {
            OperationCode = 0,
            Parameters = dict
        }, bReliable, 0, bEncrypt);
    }

    public void SendMyAccountHeroInfo()
    {
        _view.DisplaySteps("SendMyAccountHeroInfo");
        var requestCommandData = new MyAccountHeroInfoCommandBody();
        // The selected character's account id names the hero whose info is requested, so a
        // character must be selected first.
        requestCommandData.accountHeroId = Config.instance.SelectedPlayCharacter.CharacterAccountId;

        SendGenericCommand(requestCommandData, ClientCommandName.MY_ACCOUNT_HERO_INFO,
            true, false);
    }

    #endregion

    #region Common - GameData Process

    private void GameDataGSCommand_Finished(object sender, EventArgs e)
    {
        var command = (GameDataGSCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        var response = (GameDataGSResponse) command.response;
        if (response.result == 0)
        {
            ParseGameData(response.GameData);
            ParseCharacterData();
            // The version is stored only after parsing succeeds, so the next login compares
            // against it when it chooses between the cache and the server.
            PlayerPrefs.SetString("GameMetaData", Config.instance.GameEnvSetting.MetaDataVersion.ToString());
            PlayerPrefs.Save();
            DoAfterGameServerLogin();
        }
        else
        {
            _view.ReTry(response.errorMessage);
            Debug.Log("GameDataGSCommand_Finished : " + response.result + " :: " + response.errorMessage);
        }
    }

    private void ParseCharacterData()
    {
        // The list is rebuilt from scratch on each call, so repeated logins do not add duplicate
        // characters.
        Config.instance.CharacterList = new List<Character>();
        var accountHeros = LitJsonUtil.GetArrayProperty(m_jLoingData, "accountHeros");
        foreach (var item in accountHeros.Cast<JsonData>())
        {
            var character = new Character(
                LitJsonUtil.GetIntProperty(item, "accountHeroId"),
                LitJsonUtil.GetIntProperty(item, "heroId"),
                LitJsonUtil.GetIntProperty(item, "faceId"),
                LitJsonUtil.GetStringProperty(item, "name"),
                LitJsonUtil.GetIntProperty(item, "tradition"),
                LitJsonUtil.GetIntProperty(item, "level"))
            {
                CostumeId = LitJsonUtil.GetIntProperty(item, "costumeId"),
                CostumeVisible = LitJsonUtil.GetBooleanProperty(item, "costumeVisible"),
                MountTierId = LitJsonUtil.GetIntProperty(item, "mountTier")
            };

            Config.instance.CharacterList.Add(character);
        }

        var accountHeroEquipedGears = LitJsonUtil.GetArrayProperty(m_jLoingData, "accountHeroEquipedGears");
        foreach (var accountHeroEquipedGear in accountHeroEquipedGears.Cast<JsonData>())
        {
            // Each equipped gear entry is attached to the character whose account id matches the
            // entry's accountHeroId.
            var hero = Config.instance.CharacterList.Find(a =>
                a.CharacterAccountId == LitJsonUtil.GetIntProperty(accountHeroEquipedGear, "accountHeroId"));
            hero.EquippedHeroGearList.Add(new EquippedHeroGear {
                SlotId = LitJsonUtil.GetIntProperty(accountHeroEquipedGear, "slotId"), HeroGear = new HeroGear {
                    AccountHeroGearId =
                        LitJsonUtil.GetStringProperty(accountHeroEquipedGear, "accountHeroGearId"),
                    GearId = LitJsonUtil.GetIntProperty(accountHeroEquipedGear, "gearId"),
                    EnchantLevel = LitJsonUtil.GetIntProperty(accountHeroEquipedGear, "enchantLevel"),
                    ElementalId = LitJsonUtil.GetIntProperty(accountHeroEquipedGear, "elemental"),
                    ElementalLevel = LitJsonUtil.GetIntProperty(accountHeroEquipedGear, "elementalLevel")
                }
            });
        }

        // The block list is also rebuilt on each call, with one entry for each element of
        // accountHeroBlocks.
        Config.instance.AccountHeroBlockList = new List<AccountHeroBlock>();
        var accountHeroBlocks = LitJsonUtil.GetArrayProperty(m_jLoingData, "accountHeroBlocks");
        foreach (var accountHeroBlock in accountHeroBlocks.Cast<JsonData>())
        {
            Config.instance.AccountHeroBlockList.Add(new AccountHeroBlock(
                LitJsonUtil.GetIntProperty(accountHeroBlock, "accountHeroId"),
                LitJsonUtil.GetStringProperty(accountHeroBlock, "reason"),
                LitJsonUtil.GetIntProperty(accountHeroBlock, "type"),
                LitJsonUtil.GetStringProperty(accountHeroBlock, "blockTime"),
                LitJsonUtil.GetStringProperty(accountHeroBlock, "regTime")));
        }

        // The server time string must match the format, including an offset such as +09:00, or
        // ParseExact throws. .DateTime keeps the clock time as written and drops the offset.
        Config.instance.GameConfig.ServerTime = DateTimeOffset.ParseExact(m_sServerTime, "yyyy-MM-dd HH:mm:ss zzz",
                System.Globalization.CultureInfo.InvariantCulture)
            .DateTime;

        // Called only after ServerTime has been assigned from the login response.
        Config.instance.GameConfig.UpdatePreviousServerTime();
    }

    #endregion


    public void EventLoginDuplicatedEvent()
    {
        // Shows the duplicate login alert, whose button restarts loading through StartLoadScene.
        _view.Alert(Config.instance.Dic["A02_TXT_141"], Config.instance.Dic["A04_BTN_016"], _view.StartLoadScene);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ClientCommon;
using LitJson;
using UnityEngine;
using WebCommon;

/// <summary>
/// The intro controller's state and its start: the native info, the version gate, tracking
/// locations, system settings, languages, client texts and the IP check, then the sign-in with
/// the stored account or the one the player picks, and the server list.
/// </summary>
public partial class IntroController : ViewController
{
    public Intro _view { get; private set; }

    private UserCredential m_userCredential;

    private User m_currentUser;

    private int m_nLastAccountId;

    private JsonData m_jLoingData;

    private string m_sServerTime;

    public IntroController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        _view = (Intro)controlledView;

        AddOperationHandler(ClientCommandName.LOGIN, new LoginHandler(this));
        AddOperationHandler(ClientCommandName.CHANGE_HERO, new ChangeHeroHandler(this));
        AddOperationHandler(ClientCommandName.MY_ACCOUNT_HERO_INFO, new MyAccountHeroInfoHandler(this));
        AddEventSubCodeHandler(ClientEventName.UserLoginDuplicated, new LoginDuplicatedEventHandler(this));

        LoadUserCredential();
    }

    public List<Server> ServerList { get; private set; }

    public Server SelectedServer { get; private set; }

    public List<string> NoticeList { get; private set; }

    /// <summary>
    /// No account has signed in on this device yet, so the player must pick a sign-in method.
    /// </summary>
    public bool IsFirstVisit
    {
        get { return m_userCredential == null; }
    }

    /// <summary>
    /// The account has no last game server, so the lobby offers the recommended one until the
    /// player picks a server.
    /// </summary>
    public bool IsNoSelectServer { get; private set; }

    #region Start

    public void InitStart()
    {
        GetNativeInfo();
    }

    private void GetTrackingLocations()
    {
        TrackingLocationsASCommand command = new TrackingLocationsASCommand();
        command.Finished += TrackingLocationsASCommand_Finished;
        command.Run();
    }

    private void TrackingLocationsASCommand_Finished(object sender, EventArgs e)
    {
        TrackingLocationsASCommand command = (TrackingLocationsASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        GetSystemSettings();
    }

    public void GetSystemSettings()
    {
        SystemSettingsASCommand command = new SystemSettingsASCommand();
        command.Finished += SystemSettingsASCommand_Finished;
        command.Run();
    }

    private void SystemSettingsASCommand_Finished(object sender, EventArgs e)
    {
        SystemSettingsASCommand command = (SystemSettingsASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        GetSupportedLanguage();
    }

    private void GetSupportedLanguage()
    {
        SupportedLanguageASCommand command = new SupportedLanguageASCommand();
        command.Finished += SupportedLanguageASCommand_Finished;
        command.Run();
    }

    private void SupportedLanguageASCommand_Finished(object sender, EventArgs e)
    {
        SupportedLanguageASCommand command = (SupportedLanguageASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        GetClientTexts();
    }

    /// <summary>
    /// The texts saved by the last successful fetch are used while their version is the server's
    /// and their file is there; otherwise they are fetched again.
    /// </summary>
    private void GetClientTexts()
    {
        if (PlayerPrefs.GetString("ClientText") == Config.instance.SystemSettingList["clientTextVersion"] &&
            File.Exists(Config.instance.FN_CLIENT_TEXTS))
        {
            string base64;
            using (FileStream fs = File.OpenRead(Config.instance.FN_CLIENT_TEXTS))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new NoTypeBinder();
                base64 = bf.Deserialize(fs) as string;
            }

            WPDClientTexts clientTexts = new WPDClientTexts();
            clientTexts.DeserializeFromBase64String(base64);
            Config.instance.Dic.Clear();
            for (int i = 0; i < clientTexts.clientTexts.Length; i++)
            {
                Config.instance.Dic.Add(clientTexts.clientTexts[i].name.Trim(), clientTexts.clientTexts[i].value.Trim());
            }

            if (CheckVersion() && CheckMaintenance()) IpCheck();
            return;
        }

        ClientTextsASCommand command = new ClientTextsASCommand();
        command.languageId = Config.instance.LanguageId;
        command.Finished += ClientTextsASCommand_Finished;
        command.Run();
    }

    private void IpCheck()
    {
        IpCheckASCommand command = new IpCheckASCommand();
        command.Finished += IpCheckASCommand_Finished;
        command.Run();
    }

    /// <summary>
    /// An enabled check means this address is blocked, and the app closes.
    /// </summary>
    private void IpCheckASCommand_Finished(object sender, EventArgs e)
    {
        IpCheckASCommand command = (IpCheckASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        IpCheckASResponse response = (IpCheckASResponse) command.response;
        if (response.Enabled)
        {
            _view.Alert("IpCheck Error", "Close", Application.Quit);
            return;
        }

        _view.Init(IsFirstVisit);
    }

    #endregion

    #region Sign in

    /// <summary>
    /// The stored account signs in again. Without one, the Calraro mode signs in through its
    /// platform and the others open the sign-in choice.
    /// </summary>
    public void AuthenticateUser()
    {
        if (m_userCredential != null)
        {
            Login(m_userCredential.userId, m_userCredential.userSecret);
        }
        else if (Config.instance.CurrentMode == (int)Mode.Calraro)
        {
            CalraroLoginButton_OnClicked();
        }
        else
        {
            _view.Login_Open();
        }
    }

    public void GuestLoginButton_OnClicked()
    {
        CreateGuestUserASCommand command = new CreateGuestUserASCommand();
        command.Finished += CreateUserASCommand_Finished;
        command.Run();
    }

    public void GoogleLoginButton_OnClicked()
    {
        LoginWithGoogleNACommand command = new LoginWithGoogleNACommand();
        command.Finished += LoginWithGoogleNACommand_Finished;
        command.Run();
    }

    public void FacebookLoginButton_OnClicked()
    {
        LoginWithFacebookNACommand command = new LoginWithFacebookNACommand();
        command.Finished += LoginWithFacebookNACommand_Finished;
        command.Run();
    }

    /// <summary>
    /// The first commit has no command that links accounts, so linking signs in with the Google
    /// account, which becomes the account of this device.
    /// </summary>
    public void AccountLinkWithGoogle()
    {
        GoogleLoginButton_OnClicked();
    }

    /// <summary>
    /// As AccountLinkWithGoogle, with the Facebook account.
    /// </summary>
    public void AccountLinkWithFacebook()
    {
        FacebookLoginButton_OnClicked();
    }

    private void LoginWithGoogleNACommand_Finished(object sender, EventArgs e)
    {
        LoginWithGoogleNACommand command = (LoginWithGoogleNACommand) sender;
        if (!command.isOK)
        {
            Util.LogError(command.Trace());
            return;
        }

        // A cancelled sign-in leaves the choice open.
        LoginWithGoogleNAResponse response = (LoginWithGoogleNAResponse) command.response;
        if (!response.isOK)
        {
            if (response.result != LoginWithGoogleNAResponse.kResult_Canceled)
                _view.ReTry(response.errorMessage);
            return;
        }

        CreateGoogleUserASCommand asCommand = new CreateGoogleUserASCommand();
        asCommand.googleUserId = response.googleUserId;
        asCommand.Finished += CreateUserASCommand_Finished;
        asCommand.Run();
    }

    private void LoginWithFacebookNACommand_Finished(object sender, EventArgs e)
    {
        LoginWithFacebookNACommand command = (LoginWithFacebookNACommand) sender;
        if (!command.isOK)
        {
            Util.LogError(command.Trace());
            return;
        }

        LoginWithFacebookNAResponse response = (LoginWithFacebookNAResponse) command.response;
        if (!response.isOK)
        {
            if (response.result != LoginWithFacebookNAResponse.kResult_Canceled)
                _view.ReTry(response.errorMessage);
            return;
        }

        CreateFacebookUserASCommand asCommand = new CreateFacebookUserASCommand();
        asCommand.facebookAppId = response.facebookAppId;
        asCommand.facebookUserId = response.facebookUserId;
        asCommand.Finished += CreateUserASCommand_Finished;
        asCommand.Run();
    }

    private void CreateUserASCommand_Finished(object sender, EventArgs e)
    {
        CreateUserASCommand command = (CreateUserASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            Config.instance.SendTrackEvent("login_fail");
            return;
        }

        CreateUserASResponse response = (CreateUserASResponse) command.response;
        Login(response.userId, response.userSecret);
    }

    private void Login(string sUserId, string sUserSecret)
    {
        LoginASCommand command = new LoginASCommand();
        command.userId = sUserId;
        command.userSecret = sUserSecret;
        command.languageId = Config.instance.LanguageId;
        command.Finished += LoginASCommand_Finished;
        command.Run();
    }

    /// <summary>
    /// The account that signed in is kept, on this device too, and the server list and the asset
    /// bundles come next.
    /// </summary>
    private void LoginASCommand_Finished(object sender, EventArgs e)
    {
        LoginASCommand command = (LoginASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            Config.instance.SendTrackEvent("login_fail");
            return;
        }

        LoginASResponse response = (LoginASResponse) command.response;

        User user = new User();
        user.userType = response.userType;
        user.userId = command.userId;
        user.accessToken = response.accessToken;
        user.lastGameServer = response.lastGameServer;
        m_currentUser = user;
        Config.instance.CurrentUser = user;

        SetUserCredential(command.userId, command.userSecret);

        _view.CloseLoginPanel();
        _view.UpdateAccountLinkButton();

        GetServerList(2);
    }

    private void LoadUserCredential()
    {
        string sUserId = PlayerPrefs.GetString("UserCredentialId");
        string sUserSecret = PlayerPrefs.GetString("UserCredentialSecret");
        m_userCredential = null;
        if (!string.IsNullOrEmpty(sUserId) && !string.IsNullOrEmpty(sUserSecret))
        {
            m_userCredential = new UserCredential(sUserId, sUserSecret);
        }
    }

    private void SetUserCredential(string sUserId, string sUserSecret)
    {
        m_userCredential = new UserCredential(sUserId, sUserSecret);
        PlayerPrefs.SetString("UserCredentialId", sUserId);
        PlayerPrefs.SetString("UserCredentialSecret", sUserSecret);
        PlayerPrefs.Save();
    }

    #endregion

    #region Servers

    /// <summary>
    /// The lobby opens on the account's last server, else the recommended one, else the last in
    /// the list.
    /// </summary>
    public void OpenGameStart()
    {
        GetServerList(0);
    }

    /// <summary>
    /// nState 0 opens the lobby with the chosen server; 1 opens the server list; 2, after the
    /// sign-in, goes on to the asset bundles, as the loading screen lists the servers.
    /// </summary>
    public void GetServerList(int nState)
    {
        GameServersASCommand command = new GameServersASCommand();
        command.stateData = nState;
        command.Finished += GameServersASCommand_Finished;
        command.Run();
    }

    private void GameServersASCommand_Finished(object sender, EventArgs e)
    {
        GameServersASCommand command = (GameServersASCommand) sender;
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            return;
        }

        GameServersASResponse response = (GameServersASResponse) command.response;
        ServerList = response.ServerList;

        if ((int)command.stateData == 0)
        {
            Server server = ServerList.Find(a => a.ServerId == m_currentUser.lastGameServer);
            IsNoSelectServer = server == null;
            if (server == null)
                server = ServerList.Find(a => a.IsRecommend);
            if (server == null)
                server = ServerList[ServerList.Count - 1];

            SelectedServer = server;
            Config.instance.SelectedServerId = server.ServerId;
            Config.instance.SelectedServerName = server.ServerName;

            _view.MainLobby_Open(SelectedServer);
        }
        else if ((int)command.stateData == 2)
        {
            GetGameAssetBundleList();
        }
        else
        {
            _view.SimpleLoading_Close();
            _view.Server_OpenPopup();
        }
    }

    #endregion
}

/*
 * Starts the intro screen's native and account-service requests and reacts to their results. Each
 * request builds a command, usually subscribes a Finished handler, and runs it. The handler casts
 * sender back to the command and checks the command's own status (isOK or isAllOK), then the
 * response's isOK. On failure it logs, tracks or offers a retry. Sign-in is a chain: the Calraro
 * sign-in creates an account-service user whose id and secret go to Login, and a Linking result of
 * 101 restarts that chain. The game-server info request selects a server and calls
 * GameServerLogin, while the server-list and logging requests run without handlers.
 */
using UnityEngine;
using System;
using System.IO.Compression;


public partial class IntroController : ViewController
{
    /// <summary>
    /// Starts the account-service sign-in; the result arrives in
    /// OnLoginWithCalraroNACommand_Finished, which chains into account creation and then Login.
    /// </summary>
    public void CalraroLoginButton_OnClicked()
    {
        Debug.Log("CalraroLogin");
        LoginWithCalraroNACommand command = new LoginWithCalraroNACommand();
        command.Finished += OnLoginWithCalraroNACommand_Finished;
        command.Run();
    }
    /// <summary>
    /// Checks the transport outcome first, then the service response, before continuing to user
    /// creation.
    /// </summary>
    private void OnLoginWithCalraroNACommand_Finished(object sender, System.EventArgs e)
    {
        Debug.Log("CalraroLoginNA");
        LoginWithCalraroNACommand command = (LoginWithCalraroNACommand)sender;
        // A failed command only logs and tracks login_fail; a failed response also offers a retry.
        if (!command.isOK)
        {
            Util.LogError(command.Trace());
            Config.instance.SendTrackEvent("login_fail");
            return;
        }

        LoginWithCalraroNAResponse response = (LoginWithCalraroNAResponse)command.response;
        if (!response.isOK)
        {
            _view.ReTry(response.errorMessage);
            Config.instance.SendTrackEvent("login_fail");
            return;
        }

        // Once sign-in succeeds, the account-service user is created from the returned id and key.
        // Its Finished handler continues the chain.
        CreateCalraroUserASCommand asCommand = new CreateCalraroUserASCommand();
        asCommand.Finished += OnCreateCalraroUserASCommand_Finished;
        asCommand.calraroUserId = response.calraroUserId;
        asCommand.calraroPrivateKey = response.calraroPrivateKey;
        asCommand.Run();
    }
    public void OnCreateCalraroUserASCommand_Finished(object sender,System.EventArgs e)
    {
        Debug.Log("OnCreateCalraroUserASCommand_Finished");
        Util.Log("OnCreateCalraroUserASCommand_Finished");
        CreateCalraroUserASCommand command = (CreateCalraroUserASCommand)sender;

        // The retry prompt here shows command.error's message, not a response message.
        if (!command.isAllOK)
        {
            Util.LogError(command.Trace());
            _view.ReTry(command.error.Message);
            Config.instance.SendTrackEvent("login_fail");
            return;
        }

        CreateCalraroUserASResponse response = (CreateCalraroUserASResponse)command.response;
        
        // The created user's id and secret feed the game login.
        Login(response.userId, response.userSecret);
    }
    public void OpenIntro()
    {
        Debug.Log("OpenIntro");
        OpenIntroNACommand command = new OpenIntroNACommand();
        command.Finished += OnOpenIntroNACommand_Finished;
        command.Run();
    }
    private void OnOpenIntroNACommand_Finished(object sender, System.EventArgs e)
    {
        Debug.Log("OpenIntroNA");
        OpenIntroNACommand command = (OpenIntroNACommand)sender;
        if (!command.isOK)
        {
            Util.LogError(command.Trace());
            return;
        }

        // Nothing follows success here; only a failed response shows a retry.
        OpenIntroNAResponse response = (OpenIntroNAResponse)command.response;
        if (!response.isOK)
        {
            _view.ReTry(response.errorMessage);
            return;
        }
    }
    public void Linking()
    {
        Debug.Log("Linking");
        LinkingNACommand command = new LinkingNACommand();
        command.Finished += OnLinkingNACommand_Finished;
        command.Run();
    }
    private void OnLinkingNACommand_Finished(object sender, System.EventArgs e)
    {
        Debug.Log("LinkingNA");
        LinkingNACommand command = (LinkingNACommand)sender;
        if (!command.isOK)
        {
            return;
        }
        LinkingNAResponse response = (LinkingNAResponse)command.response;
        if(!response.isOK)
        {
            // Result 101 restarts the Calraro sign-in instead of offering a retry. A failed
            // command ends silently.
            if(response.result == 101)
            {
                CalraroLoginButton_OnClicked();
                return;
            }
            _view.ReTry(response.errorMessage);
        }


    }

    public void ExitPopup()
    {
        Debug.Log("ExitPopupSample");
        ExitPopupNACommand command = new ExitPopupNACommand();
        command.Finished += OnExitPopupNACommand_Finished;
        command.Run();
    }
    private void OnExitPopupNACommand_Finished(object sender, System.EventArgs e)
    {
        Debug.Log("ExitPopup");
        ExitPopupNACommand command = (ExitPopupNACommand)sender;
        if (!command.isOK)
        {
            return;
        }

        ExitPopupNAResponse response = (ExitPopupNAResponse)command.response;
        if (!response.isOK)
        {
            return;
        }

        // The app quits only when both the command and its response succeed.
        Application.Quit();
    }

    public void UpdateCalraroServerList()
    {
        Debug.Log("[Native] GetServerList");
       
        ServerListNACommand command = new ServerListNACommand();
        // Runs with no Finished handler, so nothing here reads the server list.
        command.Run();
    }

    public void SendLogging(string sMessage)
    {
        LoggingNACommand command = new LoggingNACommand();
        // The message is sent as content, and no result is read.
        command.content = sMessage;
        command.Run();
    }

    public void HealthCheckServer()
    {
        Debug.Log("HealthCheckServer");
        HealthCheckServerNACommand command = new HealthCheckServerNACommand();
        // Reads SelectedServer, so a server must be chosen before this runs.
        command.serverId = SelectedServer.ServerId;
        command.Run();
    }

    private void OnHealthCheckServerNACommand_Finished(object sender, EventArgs e)
    {
        Debug.Log("HealthCheckServerNA");
        HealthCheckServerNACommand command = (HealthCheckServerNACommand)sender;
        if (!command.isOK)
        {
            return;
        }

        HealthCheckServerNAResponse response = (HealthCheckServerNAResponse)command.response;
        if (!response.isOK)
        {
            // The loading indicator is closed before the retry prompt.
            _view.SimpleLoading_Close();
            _view.ReTry(response.errorMessage);
            return;
        }
    }

    private void GetGameServerInfo()
    {
        GameServerInfoASCommand command = new GameServerInfoASCommand();
        command.Finished += OnGameServerInfoASCommand_Finished;
        command.stateData = 0;
        command.Run();
    }
    private void OnGameServerInfoASCommand_Finished(object sender, EventArgs e)
    {
        GameServerInfoASCommand command = (GameServerInfoASCommand)sender;
        if (!command.isAllOK)
        {
            return;
        }

        GameServerInfoASResponse response = (GameServerInfoASResponse)command.response;
        // Only result 0 stores the server info and moves on to GameServerLogin; any other result
        // stops here.
        if (command.result == 0)
        {
            SelectedServer = response.ServerInfo;
            Debug.Log("OnGameServerInfoASCommand_Finished");

            GameServerLogin();
        }

    }
    public void IsVisibleFriend()
    {
        Debug.Log("IsVisibleFriend");
        IsVisibleFriendNACommand command = new IsVisibleFriendNACommand();
        command.Finished += OnIsVisibleFriendNACommand_Finished;

        command.Run();
    }
    private void OnIsVisibleFriendNACommand_Finished(object sender, EventArgs e)
    {
        Debug.Log("IsVisibleFriendNA");
        IsVisibleFriendNACommand command = (IsVisibleFriendNACommand)sender;
        if (!command.isOK)
        {
            return;
        }

        IsVisibleFriendNAResponse response = (IsVisibleFriendNAResponse)command.response;
        if (!response.isOK)
        {
            return;
        }

        // The flag is saved to Config only after both checks pass.
        Config.instance.IsVisibleFriend = response.isVisibleFriend;
    }
}

/*
 * Handles the server's reply to a logout operation. It logs the return code and debug message and,
 * only when the return code is 0, tells the in-game controller that the hero has logged out.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;

public class LogOutHandler : PhotonOperationHandler
{
    /// <summary>
    /// Keeps the controller typed as InGameController so ReceiveHeroLogout can be called without a
    /// cast.
    /// </summary>
    private InGameController _controller;

    public LogOutHandler(InGameController controller)
        : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("LoginHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)			// OK
        {
            _controller.ReceiveHeroLogout();
        }
        else
        {

        }
    }
}

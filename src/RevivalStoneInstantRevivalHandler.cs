/*
 * Handles the server's reply to an instant revival by revival stone. The reply is always logged;
 * return code 0 deserializes the body at key 2 and passes it to the controller, and return code
 * 103 shows a centered toast.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;

public class RevivalStoneInstantRevivalHandler : PhotonOperationHandler
{
    private InGameController _controller;

    public RevivalStoneInstantRevivalHandler(InGameController controller)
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
        Debug.Log("RevivalStoneInstantRevivalHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Return codes other than 0 and 103 are only logged. Code 103 makes the game UI show the
        // text stored under its key in Config.instance.Dic.
        if (response.ReturnCode == 0)
        {
            RevivalStoneInstantRevivalResponseBody resultingBody = Body.DeserializeRaw<RevivalStoneInstantRevivalResponseBody>((byte[])response.Parameters[(byte)2]);
            _controller.ReceiveRevivalStoneInstantRevival(resultingBody);
        }
        else if (response.ReturnCode == 103)
        {
            (_controller.ControlledView as InGame).gameUI.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}

/*
 * Handles the reply to a teleport-same request. Unlike the other handlers here, it passes its
 * InGameController to the base constructor and writes no log line. On Success it starts the game
 * UI's loading display before deserializing the body and calling ReceiveTeleportSame.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TeleportSameHandler : PhotonOperationHandler
{
    InGameController _controller;

    public TeleportSameHandler(InGameController controller)
		: base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TeleportSame;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        // On Success the controller's ControlledView is cast to InGame to reach gameUI; a view of
        // another type makes that cast throw InvalidCastException.
        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            ((InGame)_controller.ControlledView).gameUI.StartLoadingDisplay();

            TeleportSameResponseBody body = Body.DeserializeRaw<TeleportSameResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ReceiveTeleportSame(body);
        }
        else
        {
        }
    }
}

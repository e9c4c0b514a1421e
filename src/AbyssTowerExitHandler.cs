/*
 * Receives the server's reply to a tower exit request. Every reply is logged. On success, the
 * DETAIL_DATA bytes are deserialized into an AbyssTowerExitResponseBody and handed to the
 * AbyssTowerController given at construction.
 */
using ClientCommon;
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

/// <summary>
/// Handles the tower exit response; the scene changes only when the server answers OK.
/// </summary>
public class AbyssTowerExitHandler : PhotonOperationHandler
{
    public AbyssTowerExitHandler(AbyssTowerController controller) : base(controller)
    {
    }

    public override byte Code
    {
        // Reports 0 as the operation code this handler answers.
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("AbyssTowerExit::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == ErrorCode.OK)
        {
            AbyssTowerController controller = (AbyssTowerController)this._controller;
            // The payload must be a byte array under Parameter.DETAIL_DATA; the cast throws if the
            // parameter holds another type.
            AbyssTowerExitResponseBody body = Body.DeserializeRaw<AbyssTowerExitResponseBody> ((byte[])response.Parameters [Parameter.DETAIL_DATA]);
            controller.ReceiveAbyssTowerExit(body);
        }
    }
}

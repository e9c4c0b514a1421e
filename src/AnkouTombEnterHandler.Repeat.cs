/*
 * Handles the enter reply. On an OK code it deserializes DETAIL_DATA as AnkouTombEnterResponseBody
 * and passes it to ReceiveAnkouTombEnter, which enters the players and sets up the HUD. Any other
 * return code is only logged, so that setup is skipped.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombEnterHandler : PhotonOperationHandler
{
    public AnkouTombEnterHandler(AnkouTombController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        UnityEngine.Debug.Log("AnkouTombEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == ErrorCode.OK)
        {
            AnkouTombController controller = (AnkouTombController)this._controller;
            AnkouTombEnterResponseBody body = Body.DeserializeRaw<AnkouTombEnterResponseBody>((byte[])response.Parameters[Parameter.DETAIL_DATA]);
            controller.ReceiveAnkouTombEnter(body);
        }
    }
}

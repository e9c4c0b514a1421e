/*
 * Handles the server's response to a monster teleport operation. The return code and message are
 * logged, and on return code 0 the response body at parameter key 2 is deserialized and passed to
 * the controller.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;

public class MonsterTeleportHandler : PhotonOperationHandler
{
    private InGameController _controller;
    
    public MonsterTeleportHandler(InGameController controller)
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
        Debug.Log("MonsterTeleportHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        
        if (response.ReturnCode == 0)			// OK
        {
            // Key 2 is read as a byte[] only on success, so a response with a non-zero return code
            // is logged and never deserialized.
            MonsterTeleportResponseBody resultingBody = Body.DeserializeRaw<MonsterTeleportResponseBody>((byte[])response.Parameters[(byte)2]);

            _controller.ReceiveMonsterTeleport(resultingBody);
        }
        else
        {

        }
    }
}

/*
 * Handles the response to a ride pet operation and logs the reply. When both the operation code
 * and the return code are 0, it deserializes the body at key 2 and passes it to the controller;
 * every other reply goes to ReceiveRidePetError with the return code.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;

public class RidePetHandler : PhotonOperationHandler
{
    private InGameController _controller;

    public RidePetHandler(InGameController controller)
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
        Debug.Log("RidePetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Both codes must be 0. A response with return code 0 but another operation code takes the
        // error path, so ReceiveRidePetError can receive 0.
        if (response.OperationCode == 0 && response.ReturnCode == 0)			// OK
        {
            RidePetResponseBody resultingBody = Body.DeserializeRaw<RidePetResponseBody>((byte[])response.Parameters[(byte)2]);

            _controller.ReceiveRidePet(resultingBody);
        }
        else
        {
            _controller.ReceiveRidePetError(response.ReturnCode);
        }
    }
}

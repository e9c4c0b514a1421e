/*
 * Handles the reply to a teleport-other request, working with an InGameController rather than the
 * GameUIController that most of these handlers hold. The response is forwarded only when the code
 * is Success and the Body parameter is present. A Success reply without a body, or any failure,
 * leaves the controller untouched.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TeleportOtherHandler : PhotonOperationHandler
{
    private InGameController _controller;

    // 생성자
    public TeleportOtherHandler(InGameController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TeleportOther;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("TeleportOtherHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            // The Body entry is cast to byte[] and tested against null before deserializing; a
            // stored null casts to a null array and skips the call.
            if ((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body] != null)
            {
                TeleportOtherResponseBody body = Body.DeserializeRaw<TeleportOtherResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);

                _controller.ResponseTeleportOther(body);
            }
        }
        else
        {
            
        }
    }
}

/*
 * Handles server responses to operation code 0. It logs each response's return code and debug
 * message, and on a zero return code it deserializes parameter 2 into an
 * InstantRevivalResponseBody.
 */
using UnityEngine;
using ClientCommon;

public class CommandHandlerScript : PhotonOperationHandler
{
    private InGameController _controller;

    public CommandHandlerScript(InGameController controller) : base(controller)
    {
        _controller = controller;
    }


    public override byte Code
    {

        get { return 0; }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("CommandHandlerScript::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            // The explicit byte[] cast throws InvalidCastException if parameter 2 holds another
            // type.
            CommandBody.InstantRevivalResponseBody body =
                    Body.DeserializeRaw<CommandBody.InstantRevivalResponseBody>(
                        (byte[])response.Parameters[(byte)2]);

        }
    }
}

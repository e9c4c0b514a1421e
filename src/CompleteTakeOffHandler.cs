/*
 * Processes the server's response to a complete-takeoff operation. It logs the return code and
 * message, and when the code is zero it deserializes the body from parameter 2 and passes it to
 * the stored controller.
 */
using ExitGames.Client.Photon;

public class CompleteTakeOffHandler : PhotonOperationHandler
{
    /// <summary>
    /// The controller given to the constructor, kept with its concrete type so the response path
    /// needs no cast.
    /// </summary>
    private InGameController _controller;

    public CompleteTakeOffHandler(InGameController controller) : base(controller)
    {
        this._controller = controller;
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        UnityEngine.Debug.Log(string.Concat(new object[] { "CompleteTakeOffHandler::OnHandleResponse : ", response.ReturnCode, ":", response.DebugMessage }));
        // Nonzero return codes stop here after the log line, and no body is read.
        if (response.ReturnCode == 0)
        {
            ClientCommon.CommandBody.CompleteTakeOffResponseBody completeTakeOffResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CompleteTakeOffResponseBody>((byte[])response.Parameters[2]);
            this._controller.ReceiveCompleteTakeOff(completeTakeOffResponseBody);
        }
    }
}

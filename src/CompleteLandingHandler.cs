/*
 * Processes the server's response to a complete-landing operation. It logs the return code and
 * debug message, and on success deserializes the body under response parameter 2 and passes it to
 * the stored controller.
 */
using ExitGames.Client.Photon;

public class CompleteLandingHandler : PhotonOperationHandler
{
    /// <summary>
    /// A typed copy of the constructor's controller. OnHandleResponse calls it directly instead of
    /// casting base.Listener.
    /// </summary>
    private InGameController _controller;

    public CompleteLandingHandler(InGameController controller) : base(controller)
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
        UnityEngine.Debug.Log(string.Concat(new object[] { "CompleteLandingHandler::OnHandleResponse : ", response.ReturnCode, ":", response.DebugMessage }));
        // A nonzero return code is only logged; the controller is not told of the failure.
        if (response.ReturnCode == 0)
        {
            ClientCommon.CommandBody.CompleteLandingResponseBody completeLandingResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CompleteLandingResponseBody>((byte[])response.Parameters[2]);
            this._controller.ReceiveCompleteLanding(completeLandingResponseBody);
        }
    }
}

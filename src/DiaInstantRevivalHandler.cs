/*
 * Processes the server's response to a diamond instant-revival operation. It logs the return code
 * and message, then on success deserializes the body under parameter 2 and passes it to the stored
 * controller.
 */
using ExitGames.Client.Photon;

public class DiaInstantRevivalHandler : PhotonOperationHandler
{
    /// <summary>
    /// The constructor's controller, held with its concrete type; OnHandleResponse uses it in place
    /// of base.Listener.
    /// </summary>
    private InGameController _controller;

    public DiaInstantRevivalHandler(InGameController controller) : base(controller)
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
        UnityEngine.Debug.Log(string.Concat(new object[] { "DiaInstantRevivalHandler::OnHandleResponse : ", response.ReturnCode, ":", response.DebugMessage }));

        // Only return code zero leads on to deserialization. Other codes end after the log.
        if (response.ReturnCode == 0)
        {
            ClientCommon.CommandBody.DiaInstantRevivalResponseBody diaInstantRevivalResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DiaInstantRevivalResponseBody>((byte[])response.Parameters[2]);
            this._controller.ReceiveDiaInstantRevival(diaInstantRevivalResponseBody);
        }
    }
}

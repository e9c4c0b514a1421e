/*
 * Processes the server's response to an instant-revival operation. It logs the return code and
 * message, and on success passes the body deserialized from parameter 2 to the in-game controller.
 */
using ExitGames.Client.Photon;

public class HeroInstantRevivalHandler : PhotonOperationHandler
{
    public HeroInstantRevivalHandler(InGameController controller) : base(controller)
    {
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
        UnityEngine.Debug.Log("InstantRevivalResponseBody :: " + response.ReturnCode + " :: " + response.DebugMessage);
        // No typed field is kept here; the controller is recovered from base.Listener through an
        // as-cast.
        InGameController controller = base.Listener as InGameController;
        // Both conditions must hold: a nonzero code or a listener of another type leaves only the
        // log line.
        if (response.ReturnCode == 0 && controller != null)
        {
            ClientCommon.CommandBody.InstantRevivalResponseBody instantRevivalResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.InstantRevivalResponseBody>((byte[])response.Parameters[2]);
            controller.ReceiveHeroInstantRevival(instantRevivalResponseBody);
        }
    }
}

/*
 * Handles the server's Field of Honor victory event. The raw bytes under event parameter key 1 are
 * deserialized into a victory body and passed to the Field of Honor controller; nothing happens
 * when the controller is of another type.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class FieldOfHonorVictoryEventHandler : PhotonEventHandler
{
    public FieldOfHonorVictoryEventHandler(FieldOfHonorController controller) : base(controller) {}

    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        FieldOfHonorController controller = Controller as FieldOfHonorController;
        if(controller != null)
        {
            ServerEventBody.SEBFieldOfHonorVictoryEventBody eventBody = Body.DeserializeRaw<ServerEventBody.SEBFieldOfHonorVictoryEventBody>((byte[])eventData.Parameters[(byte)1]);
            // The controller updates experience, fame and, on a level change, stats before showing
            // the clear panel.
            controller.ReceiveFieldOfHonorVictoryEvent(eventBody);
        }
    }
}

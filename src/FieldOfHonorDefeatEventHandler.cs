/*
 * Handles the server's Field of Honor defeat event. The raw bytes under event parameter key 1 are
 * deserialized into a defeat body and passed to the Field of Honor controller; nothing happens
 * when the controller is of another type.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class FieldOfHonorDefeatEventHandler : PhotonEventHandler
{
    public FieldOfHonorDefeatEventHandler(FieldOfHonorController controller) : base(controller) {}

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
            ServerEventBody.SEBFieldOfHonorDefeatEventBody eventBody = Body.DeserializeRaw<ServerEventBody.SEBFieldOfHonorDefeatEventBody>((byte[])eventData.Parameters[(byte)1]);
            // The controller updates experience, fame and, on a level change, stats before showing
            // the defeat panel.
            controller.ReceiveFieldOfHonorDefeatEvent(eventBody);
        }
    }
}

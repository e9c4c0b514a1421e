/*
 * Handles the event that starts play in the sky dungeon by deserializing the event body and
 * handing it to the SkyDungeonController.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class SkyDungeonPlayStartEventHandler : PhotonEventHandler
{
    public SkyDungeonPlayStartEventHandler(SkyDungeonController controller) :
        base(controller)
    {
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        // If the stored controller is not a SkyDungeonController, the event does nothing.
        var sc = _controller as SkyDungeonController;

        if (sc != null)
        {
            var body = Body.DeserializeRaw<ServerEventBody.SEBSkyDungeonPlayStartEventBody>((byte[])eventData.Parameters[(byte)BodyKeys.EventData]);
            sc.ReceiveSkyDungeonPlayStart(body);
        }
    }
}

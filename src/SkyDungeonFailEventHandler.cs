/*
 * Handles the sky dungeon fail event by deserializing its body and passing it to the
 * SkyDungeonController.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class SkyDungeonFailEventHandler : PhotonEventHandler
{
    public SkyDungeonFailEventHandler(SkyDungeonController controller) :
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
        // A stored controller that is not a SkyDungeonController causes the event to be ignored.
        var sc = _controller as SkyDungeonController;

        if (sc != null)
        {
            // The event payload is a byte array under the EventData key.
            var sebBody = Body.DeserializeRaw<ServerEventBody.SEBSkyDungeonFailEventBody>((byte[])eventData.Parameters[(byte)BodyKeys.EventData]);
            sc.ReceiveSkyDungeonFailEvent(sebBody);
        }
    }
}

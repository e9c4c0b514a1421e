/*
 * Handles the server event that starts a sky dungeon boss battle by deserializing the event body
 * and passing its monsters to the controller's monster-add path.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class SkyDungeonBossBattleStartEventHandler : PhotonEventHandler
{
    public SkyDungeonBossBattleStartEventHandler(SkyDungeonController controller) :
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
        // The stored base controller is cast back, and if it is not a SkyDungeonController the
        // event is dropped.
        var sc = _controller as SkyDungeonController;

        if (sc != null)
        {
            var sebBody = Body.DeserializeRaw<ServerEventBody.SEBSkyDungeonBossBattleStartEventBody>((byte[])eventData.Parameters[(byte)BodyKeys.EventData]);
            sc.ReceiveMonstersAddEvent(sebBody.monsters);
        }
    }
}

/*
 * Handles the sky dungeon start event for the GameUIController. It stores the event's fp on the
 * selected character, passes the body to the UI controller, and then flags the character as
 * teleporting.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonStartEventHandler : PhotonEventHandler
{
    private GameUIController _controller;

    public SkyDungeonStartEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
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
        // Events are skipped when no GameUIController was given at construction.
        if (_controller != null)
        {
            var body = Body.DeserializeRaw<ServerEventBody.SEBSkyDungeonStartEventBody>((byte[])eventData.Parameters[(byte)BodyKeys.EventData]);
            // Fp is written before the UI update runs, and IsTeleport only after it.
            Config.instance.SelectedPlayCharacter.Fp = body.fp;

            _controller.UpdateSkyDungeonStart(body);

            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }
}

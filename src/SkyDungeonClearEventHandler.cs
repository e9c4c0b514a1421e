/*
 * Handles the sky dungeon clear event. After a log line, the event body is deserialized and handed
 * whole to the SkyDungeonController.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonClearEventHandler : PhotonEventHandler
{
    public SkyDungeonClearEventHandler(SkyDungeonController controller) :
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
        Debug.Log("ClearEvent");
        // Events are ignored unless the stored controller is a SkyDungeonController.
        var sc = _controller as SkyDungeonController;

        if (sc != null)
        {
            // The payload is a byte array under the EventData key.
            var sebBody = Body.DeserializeRaw<ServerEventBody.SEBSkyDungeonClearEventBody>((byte[])eventData.Parameters[(byte)BodyKeys.EventData]);
            sc.ReceiveSkyDungeonClearEvent(sebBody);
        }
    }
}

/*
 * Receives the server-pushed clear-count-changed event for the dungeon king event and forwards its
 * deserialized body to the controller. Nothing is deserialized while the stored controller
 * reference is null.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;
using UnityEngine;

public class DungeonKingEventClearCountChangedEventHandler : PhotonEventHandler
{
    private GameUIController _controller;
    public DungeonKingEventClearCountChangedEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)EventCode.DUNGEONKING_EVENT_CLEARCOUNT_CHANGED; }
    }
    /// <summary>
    /// Returns the base class value unchanged.
    /// </summary>
    public override int? SubCode
    {
        get { return base.SubCode; }
    }
    public override void OnHandleEvent(EventData eventData)
    {
        var controller = _controller;
        if (controller != null){
            // The event body is read from parameter key 1, not from ParameterCode.BODY as the
            // operation handlers do.
            var body = Body.DeserializeRaw<SEBDungeonKingEventClearCountChangedEventBody>((byte[])eventData.Parameters[(byte)1]);
            _controller.ReceiveDungeonKingEventClearCountChanged(body);
        }
    }
}

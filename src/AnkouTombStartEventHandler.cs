/*
 * Reacts to the Ankou tomb start event by telling the controller the tomb has started, then
 * raising the daily-activity counter whose ObjectType is 8. The handler keeps its own typed
 * AnkouTombController reference, set in the constructor, and uses it instead of casting the base
 * controller.
 */
using ClientCommon;
using UnityEngine;

public class AnkouTombStartEventHandler : PhotonEventHandler
{
    private AnkouTombController _controller;

    public AnkouTombStartEventHandler(AnkouTombController controller)
        : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        AnkouTombController controller = _controller;
        if (controller != null)
        {
            var body =
                Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBAnkouTombStartEventBody>(
                    (byte[])eventData.Parameters[(byte)GenericParameterCode.Data]);
      
            _controller.ReceiveAnkouTombStartEvent();

            Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == 8).CurrentObjectCount++;
        }
    }
}

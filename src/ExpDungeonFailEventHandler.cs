/*
 * On the dungeon-fail event, reads parameter 1 and passes it to ReceiveFailDungeonEvent, which
 * revives dead heroes, shows the fail result and stops the local player's auto play.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ExpDungeonFailEventHandler : PhotonEventHandler
{
    public ExpDungeonFailEventHandler(ExpDungeonController controller)
        : base(controller)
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
        Debug.Log("StoryDungeonFailEventHandler :: " + eventData.Code);
        // A controller of any other type makes the cast null, and the event is dropped.
        ExpDungeonController expDungeonController = _controller as ExpDungeonController;

        if (expDungeonController != null)
        {
            SEBExpDungeonFailEventBody body = ClientCommon.Body.DeserializeRaw<SEBExpDungeonFailEventBody>((byte[])eventData.Parameters[1]);
            expDungeonController.ReceiveFailDungeonEvent(body);
        }
    }
}

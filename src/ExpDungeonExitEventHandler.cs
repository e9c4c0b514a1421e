/*
 * On the dungeon-exit event, reads parameter 1 and passes the body to ReceiveExitDungeonEvent,
 * which picks the destination scene from its continentId and loads it.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ExpDungeonExitEventHandler : PhotonEventHandler
{
	public ExpDungeonExitEventHandler(ExpDungeonController controller) : base(controller)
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
        Debug.Log("StoryDungeonExitEventHandler :: " + eventData.Code);
        // No scene change happens when the handler's controller is not an ExpDungeonController.
        ExpDungeonController expDungeonController = _controller as ExpDungeonController;

        if (expDungeonController != null)
        {
            SEBExpDungeonExitEventBody body = ClientCommon.Body.DeserializeRaw<SEBExpDungeonExitEventBody>((byte[])eventData.Parameters[1]);
            expDungeonController.ReceiveExitDungeonEvent(body);
        }
    }
}

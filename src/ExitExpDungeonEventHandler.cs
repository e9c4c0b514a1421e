/*
 * Handles the server event for a hero leaving the dungeon: parameter 1 is read as a hero-exit body
 * and its accountHeroId is passed to the controller's ReceiveExitUser.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ExitExpDungeonEventHandler : PhotonEventHandler
{
	public ExitExpDungeonEventHandler(ExpDungeonController controller) : base(controller)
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
        Debug.Log("EnterDungeonEventHandler :: " + eventData.Code);
        // Nothing happens when the handler's controller is not an ExpDungeonController.
        ExpDungeonController expDungeonController = _controller as ExpDungeonController;

        if (expDungeonController != null)
        {
            SEBHeroExitEventBody body = ClientCommon.Body.DeserializeRaw<SEBHeroExitEventBody>((byte[])eventData.Parameters[1]);
            expDungeonController.ReceiveExitUser(body.accountHeroId);
        }
    }
}

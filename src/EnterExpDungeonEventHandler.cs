/*
 * Handles the server event for a hero entering the dungeon: parameter 1 is read as a hero-enter
 * body and its account hero is passed to the controller's ReceiveEnterUser.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class EnterExpDungeonEventHandler : PhotonEventHandler
{
    public EnterExpDungeonEventHandler(ExpDungeonController controller)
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
        Debug.Log("EnterExpDungeonEventHandler :: " + eventData.Code);
        // The as-cast gives null under any other controller type, and the event is then ignored.
        ExpDungeonController expDungeonController = _controller as ExpDungeonController;

        if (expDungeonController != null)
        {
            SEBHeroEnterEventBody body = ClientCommon.Body.DeserializeRaw<SEBHeroEnterEventBody>((byte[])eventData.Parameters[1]);
            expDungeonController.ReceiveEnterUser(body.accountHero);
        }
    }
}

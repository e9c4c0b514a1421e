/*
 * Handles a server event for a hero leaving. It deserializes the body from event parameter 1 and
 * routes the hero id by the selected character's location: a party dungeon triggers a member check
 * in the game UI, and any other location removes the hero through the controller.
 */
using ExitGames.Client.Photon;

public class HeroExitEventHandler : PhotonEventHandler
{
    public HeroExitEventHandler(InGameController controller) : base(controller)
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
        // The log runs before the listener check, so it is written even when the listener is of
        // another type.
        UnityEngine.Debug.Log("HeroExitEventHandler :: " + eventData.Code);
        InGameController inGameController = base.Listener as InGameController;
        if (inGameController != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBHeroExitEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroExitEventBody>(data);
            // In a party dungeon the id is sent only to the party UI check, and ReceiveExitUser is
            // not called.
            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.PartyDungeon)
            {
                (inGameController.ControlledView as InGame).gameUI.UpdatePartyDungeonCheckExistingMember(serverEvent.accountHeroId);
            }
            else
            {
                // Outside party dungeons this is the same removal path the interest-area exit
                // handler uses.
                inGameController.ReceiveExitUser(serverEvent.accountHeroId);
            }
        }
    }
}

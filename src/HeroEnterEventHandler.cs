/*
 * Handles a server event for a hero entering. It deserializes the body from event parameter 1 and
 * then routes the entering hero by the selected character's current location: a party dungeon
 * updates the party member list in the game UI, and any other location adds the hero through the
 * controller.
 */
using ExitGames.Client.Photon;

public class HeroEnterEventHandler : PhotonEventHandler
{
    public HeroEnterEventHandler(InGameController controller) : base(controller)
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
        // The log runs before the listener check, so it fires even for events that are then
        // ignored.
        UnityEngine.Debug.Log("HeroEnterEventHandler :: " + eventData.Code);
        InGameController inGameController = base.Listener as InGameController;
        if (inGameController != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBHeroEnterEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroEnterEventBody>(data);
            UnityEngine.Debug.Log(Config.instance.SelectedPlayCharacter.InDungeonInfo.Location);
            // The location is read from the selected character's config at the moment the event
            // arrives. In a party dungeon the hero goes only to the party UI, and ReceiveEnterUser
            // is not called.
            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.PartyDungeon)
            {
                (inGameController.ControlledView as InGame).gameUI.UpdatePartyDungeonAddMember(serverEvent.accountHero);
            }
            else
            {
                // Outside party dungeons this is the same entry point the interest-area enter
                // handler uses.
                inGameController.ReceiveEnterUser(serverEvent.accountHero);
            }
        }
    }
}

/*
 * Handles the server event announcing a new party dungeon master: when the base controller is a
 * PartyDungeonController, the body stored under event parameter 1 is decoded.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class PartyDungeonMasterChangedEventHandler : PhotonEventHandler
{

    public PartyDungeonMasterChangedEventHandler(PartyDungeonController controller)
        : base(controller)
    {

    }

    public override byte Code
    {
        get
        {
            return (byte)EventCode.ServerEvent;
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
        // For any other controller type the cast gives null, and the event is skipped.
        PartyDungeonController controller = _controller as PartyDungeonController;

        if (controller != null)
        {
            ClientCommon.ServerEventBody.SEBPartyDungeonMasterChangedEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBPartyDungeonMasterChangedEventBody>((byte[])eventData.Parameters[(byte)1]);
        }
    }
}

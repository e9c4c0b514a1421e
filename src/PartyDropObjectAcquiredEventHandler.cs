/*
 * Forwards a party drop object acquired event to the game UI controller instead of the in-game
 * controller, deserializing the body and passing it whole.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PartyDropObjectAcquiredEventHandler : PhotonEventHandler
{
    private GameUIController _controller;
    /// <summary>
    /// The base receives null, so this handler reaches its target only through _controller; a null
    /// argument leaves the field null and every event is skipped.
    /// </summary>
    public PartyDropObjectAcquiredEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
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

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        if (_controller != null)
        {
            SEBPartyDropObjectAcquiredEventBody eventBody = Body.DeserializeRaw<SEBPartyDropObjectAcquiredEventBody>((byte[])eventData.Parameters[FieldCode.Body]);
            _controller.ReceivePartyDropObjectAcquiredEvent(eventBody);
        }
    }
}

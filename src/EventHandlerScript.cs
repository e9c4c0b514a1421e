/*
 * Handles event code 0 for an InGameController by deserializing parameter 1 of each event into an
 * SEBHeroRevivalEventBody.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class EventHandlerScript : PhotonEventHandler
{
    public EventHandlerScript(InGameController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get
        {
            // Returns the base class value unchanged.
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        // 'as' yields null for any other controller type, and in that case the event is ignored.
        InGameController inGameController = _controller as InGameController;
        if(inGameController != null)
        {
            ServerEventBody.SEBHeroRevivalEventBody body =
                        Body.DeserializeRaw<ServerEventBody.SEBHeroRevivalEventBody>(
                        (byte[])eventData.Parameters[(byte)1]);

        }
    }
}

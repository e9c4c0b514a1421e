/*
 * Forwards a PK point change to the in-game controller. The event bytes are deserialized into
 * SEBPKPointChangeEventBody and the full body goes to ReceivePKPointChange.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class PKPointChangeEventHandler : PhotonEventHandler
{
    public PKPointChangeEventHandler(InGameController controller)
        : base(controller) 
    {
    }

    public override byte Code
    {
        get
        {
            return (byte)0;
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
        InGameController playController = controller as InGameController;

        if (playController != null)
        {
            // The body parameter must be a byte[]; any other type throws InvalidCastException
            // before the change is forwarded.
            SEBPKPointChangeEventBody eventBody = Body.DeserializeRaw<SEBPKPointChangeEventBody>((byte[])eventData.Parameters[ClientCommon.FieldCode.Body]);

            playController.ReceivePKPointChange(eventBody);
        }
    }
}

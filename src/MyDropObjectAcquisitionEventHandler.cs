/*
 * Receives a drop object acquired event and deserializes its body into
 * SEBDropObjectAcquiredEventBody when the controller is an InGameController.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.ServerEventBody;

public class MyDropObjectAcquisitionEventHandler : PhotonEventHandler
{
    public MyDropObjectAcquisitionEventHandler(InGameController controller)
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

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        InGameController playController = controller as InGameController;
        if (playController != null)
        {
            // The cast requires the body parameter to be a byte[]; any other type throws
            // InvalidCastException at this point.
            SEBDropObjectAcquiredEventBody eventBody = Body.DeserializeRaw<SEBDropObjectAcquiredEventBody>((byte[])eventData.Parameters[FieldCode.Body]);

        }
    }
}

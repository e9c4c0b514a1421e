/*
 * Reacts to the server's trade lock event. A non-null DATA payload is deserialized into an
 * SEBTradeLockEventBody. EventTradeLock is then called with no arguments on every event, whether a
 * payload was present or not.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeLockEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeLockEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeLock;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeLockEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        if ((byte[])eventData.Parameters[(byte)ParameterKey.DATA] != null)
        {
            ClientCommon.ServerEventBody.SEBTradeLockEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeLockEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
        }

        // Sits outside the null test, so the lock notice does not depend on the payload.
        _controller.EventTradeLock();
    }
}

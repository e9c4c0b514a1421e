/*
 * Receives the server's system message event. The DATA parameter is deserialized into an
 * SEBSystemMessageEventBody and the whole body is forwarded to EventSystemMessage on the
 * controller.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class SystemMessageEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public SystemMessageEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.SystemMessage;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("SystemMessageEventHandler::OnHandleEvent : " + eventData.Code);

        ClientCommon.ServerEventBody.SEBSystemMessageEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSystemMessageEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
        // The body is passed on whole, so the controller reads the message fields itself.
        _controller.EventSystemMessage(serverEventBody);
    }
}

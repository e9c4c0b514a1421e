/// <summary>
/// Turns a drop-object-acquired server event into a call on AnkouTombController. The byte array
/// under the Data parameter is deserialized into the matching event body and passed to
/// ReceiveAnkouTombDropObjectAcquiredEvent. If the controller passed to the base constructor is not
/// an AnkouTombController, the event is ignored.
/// </summary>
public class AnkouTombDropObjectAcquiredEventHandler : PhotonEventHandler
{
    public AnkouTombDropObjectAcquiredEventHandler(AnkouTombController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        AnkouTombController controller = _controller as AnkouTombController;
        if (controller != null)
        {
            var body =
                ClientCommon.Body
                    .DeserializeRaw<ClientCommon.ServerEventBody.SEBAnkouTombDropObjectAcquiredEventBody>(
                        (byte[])eventData.Parameters[(byte)ClientCommon.GenericParameterCode.Data]);

            controller.ReceiveAnkouTombDropObjectAcquiredEvent(body);
        }
    }
}

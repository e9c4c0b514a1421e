/// <summary>
/// Delivers point-acquisition events from the Ankou tomb to the controller. The bytes of the Data
/// parameter are deserialized into the point-acquisition body and passed whole to
/// ReceiveAnkouTombPointAcquisitionEvent. The handler does no logging and does nothing when the
/// base controller is not an AnkouTombController.
/// </summary>
public class AnkouTombPointAcquisitionEventHandler : PhotonEventHandler
{
    public AnkouTombPointAcquisitionEventHandler(AnkouTombController controller)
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
                    .DeserializeRaw<ClientCommon.ServerEventBody.SEBAnkouTombPointAcquisitionEventBody>(
                        (byte[])eventData.Parameters[(byte)ClientCommon.GenericParameterCode.Data]);

            controller.ReceiveAnkouTombPointAcquisitionEvent(body);
        }
    }
}

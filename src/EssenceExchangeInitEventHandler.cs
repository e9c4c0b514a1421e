/*
 * Receives the server-pushed ESSENCEEXCHANGE_INIT event and hands its deserialized body to the
 * controller's UpdateEssenceExchangeInit. Nothing happens while the controller reference is null.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.ServerEventBody;
using UnityEngine;

public class EssenceExchangeInitEventHandler : PhotonEventHandler
{
    private GameUIController _controller;
    public EssenceExchangeInitEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)EventCode.ESSENCEEXCHANGE_INIT; }
    }
    public override int? SubCode
    {
        get { return base.SubCode; }
    }
    public override void OnHandleEvent(EventData eventData)
    {
        var controller = _controller;
        if (controller != null){
            // The event payload is taken from parameter key 1 and must be a byte array.
            var body = Body.DeserializeRaw<SEBEssenceExchangeInitEventBody>((byte[])eventData.Parameters[(byte)1]);
            _controller.UpdateEssenceExchangeInit(body);
        }
    }
}

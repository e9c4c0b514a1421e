/*
 * Handles the essence exchange submit reply. Success forwards the deserialized body to the
 * controller. Each failure shows a toast, using the same text keys as the other essence exchange
 * handlers: 101 and 102 have their own, and every other code shares one.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EssenceExchangeSubmitHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EssenceExchangeSubmitHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.ESSENCEEXCHANGE_SUBMIT; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EssenceExchangeSubmitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.EssenceExchangeSubmitResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEssenceExchangeSubmit(body);
        }
        else if (response.ReturnCode == 101)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A19_TXT_060"], 0, ToastPosition.Center);
        }
        else if (response.ReturnCode == 102)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A19_TXT_059"], 0, ToastPosition.Center);
        }
        else
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A19_TXT_061"], 0, ToastPosition.Center);
        }
    }
}

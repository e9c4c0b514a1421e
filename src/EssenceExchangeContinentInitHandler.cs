/*
 * Handles the essence exchange continent init reply. Success passes the body to the controller.
 * Every other return code shows a toast: 101 and 102 each map to their own text, and all remaining
 * failure codes share a third.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EssenceExchangeContinentInitHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EssenceExchangeContinentInitHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.ESSENCEEXCHANGE_CONTINENT_INIT; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EssenceExchangeContinentInitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.EssenceExchangeContinentInitResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEssenceExchangeContinentInit(body);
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

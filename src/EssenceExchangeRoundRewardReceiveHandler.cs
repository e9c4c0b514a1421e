/*
 * Handles the essence exchange round reward claim reply. Success passes the body to the
 * controller. Failures map to the same three toast texts as the continent init handler: one for
 * 101, one for 102, and a shared one for any other code.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EssenceExchangeRoundRewardReceiveHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EssenceExchangeRoundRewardReceiveHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.ESSENCEEXCHANGE_ROUND_REWARD_RECEIVE; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EssenceExchangeRoundRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.EssenceExchangeRoundRewardReceiveResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEssenceExchangeRoundRewardReceive(body);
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

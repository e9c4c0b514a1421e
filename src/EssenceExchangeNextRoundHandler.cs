/*
 * Handles the reply to the next-round request of essence exchange. The deserialized body goes to
 * the controller on success; a failure reply shows nothing and is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EssenceExchangeNextRoundHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EssenceExchangeNextRoundHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.ESSENCEEXCHANGE_NEXT_ROUND; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EssenceExchangeNextRoundHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // BODY is indexed and cast without a check, so a success reply must include it as a byte
        // array.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.EssenceExchangeNextRoundResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEssenceExchangeNextRound(body);
        }
        else
        {

        }
    }
}

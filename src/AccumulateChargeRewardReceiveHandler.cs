/*
 * Handles the reply to claiming an accumulated charge reward. Return code 0 deserializes the
 * reward body and passes it to the UI controller. Any failure code reports null to the same
 * callback, after first showing a centered localized toast for the two codes it recognises.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Body = ClientCommon.Body;

public class AccumulateChargeRewardReceiveHandler: PhotonOperationHandler
{
    private GameUIController _controller;

    public AccumulateChargeRewardReceiveHandler( GameUIController controller ) : base( null )
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse( OperationResponse response )
    {
        Debug.Log("AccumulateChargeRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {   
            AccumulateChargeRewardReceiveResponseBody body = Body.DeserializeRaw<AccumulateChargeRewardReceiveResponseBody>( (byte[])response.Parameters[ (byte)ParameterKey.CommandBodyData ] );
            _controller.ReceiveAccumulateChargeRewardReceive( body );
        }
        else
        {
            // Codes 101 and 102 each map to their own localized text key; other non-zero codes
            // show no toast.
            if (response.ReturnCode == 101)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
            }
            else if (response.ReturnCode == 102)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_023"], 0, ToastPosition.Center);
            }
            // This runs for every non-zero code, so the callback must accept a null body.
            _controller.ReceiveAccumulateChargeRewardReceive(null);
        }
    }
}

/*
 * Handles the reply to collecting an accumulated login reward. Unlike the other reply handlers
 * here, it always calls the controller and passes the return code alongside the body. Code 0 gives
 * the deserialized reward body, while any other code gives null, leaving the controller to react
 * to the code itself.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Body = ClientCommon.Body;

public class AccumulateLoginGetRewardHandler: PhotonOperationHandler
{
    private GameUIController _controller;

    public AccumulateLoginGetRewardHandler( GameUIController controller ) : base( null )
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse( OperationResponse response )
    {
        Debug.Log("accumulateLoginGetReward::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {   
            AccumulateLoginGetRewardResponseBody body = Body.DeserializeRaw<AccumulateLoginGetRewardResponseBody>( (byte[])response.Parameters[ (byte)ParameterKey.CommandBodyData ] );
            _controller.ResponseAccumulateLoginGetReward( body , response.ReturnCode);
        }
        else
        {
            _controller.ResponseAccumulateLoginGetReward( null , response.ReturnCode );
        }
    }
}

/*
 * Passes the server's reply to a daily-activity reward request on to
 * GameUIController.ResponseDailyActiveGetReward. It deserializes parameter 2 into a
 * DailyActiveGetRewardResponseBody only on return code zero, and otherwise sends null with the
 * failing code.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class DailyActiveGetRewardHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public DailyActiveGetRewardHandler(GameUIController controller)
        : base(null)
    {
        this._controller = controller;
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("heroLevelGetReward::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Parameter 2 is deserialized only when the return code is zero.
        CommandBody.DailyActiveGetRewardResponseBody responseBody = null;
        if (response.ReturnCode == 0)
            responseBody = ClientCommon.Body.DeserializeRaw<CommandBody.DailyActiveGetRewardResponseBody>((byte[])response.Parameters[2]);

		if(response.ReturnCode == 0)
		{
			// The controller receives the return code in both branches and must check it before
			// using the body.
			this._controller.ResponseDailyActiveGetReward(responseBody, response.ReturnCode);
		}
		else
		{
			this._controller.ResponseDailyActiveGetReward(null, response.ReturnCode);
		}
    }
}

/*
 * Turns the server's reply to a continuation-login reward request into a call on GameUIController.
 * On return code zero it deserializes parameter 2 into a ContinuationLoginGetRewardResponseBody
 * and passes it on; otherwise it passes null with the code.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class ContinuationLoginGetRewardHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public ContinuationLoginGetRewardHandler(GameUIController controller)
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
        Debug.Log("continuationLoginGetReward::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if(response.ReturnCode == 0)
		{
			CommandBody.ContinuationLoginGetRewardResponseBody responseBody =
			    ClientCommon.Body.DeserializeRaw<CommandBody.ContinuationLoginGetRewardResponseBody>((byte[])response.Parameters[2]);
			this._controller.ResponseContinuationLoginGetReward(responseBody, response.ReturnCode);
		}
		else
		{
			// On failure the controller receives a null body, so it has to branch on the return
			// code before using it.
			this._controller.ResponseContinuationLoginGetReward(null, response.ReturnCode);
		}
    }
}

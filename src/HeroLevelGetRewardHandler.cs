/*
 * Passes the server's reply to a hero-level reward request on to GameUIController, after logging
 * the return code and debug message. Only a zero return code reads the payload, from parameter key
 * 2.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class HeroLevelGetRewardHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public HeroLevelGetRewardHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("heroLevelGetReward::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		if (response.ReturnCode == 0)
		{
			HeroLevelGetRewardResponseBody heroLevelGetRewardResponseBody = Body.DeserializeRaw<HeroLevelGetRewardResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseHeroLevelGetReward(heroLevelGetRewardResponseBody, response.ReturnCode);
		}
		else
		{
			// Every nonzero code still calls the controller, but with a null body and the code, so
			// ResponseHeroLevelGetReward has to test for null before it reads the body.
			_controller.ResponseHeroLevelGetReward(null, response.ReturnCode);
		}
	}
}

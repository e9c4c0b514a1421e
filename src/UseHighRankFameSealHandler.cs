/*
 * Handles the server's reply to a high-rank fame seal use. Only return code 0 reaches the
 * controller, with the payload from parameter key 2.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UseHighRankFameSealHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UseHighRankFameSealHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UseHighRankFameSealHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// This switch has no failure branch at all. Any nonzero code is logged and then dropped,
		// so the controller never learns that the request failed.
		switch (response.ReturnCode)
		{
		case 0:
			UseHighRankFameSealResponseBody responseBody = Body.DeserializeRaw<UseHighRankFameSealResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseUseHighRankFameSeal(responseBody);
			break;
		}
	}
}

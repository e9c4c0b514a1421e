/*
 * Handles the reply to using an HP potion. Every outcome reaches the controller's
 * ResponseUseHPPotion together with the raw return code. On success the deserialized body is
 * passed with it; on any other code null takes its place. The controller must therefore accept a
 * null body and decide from the code what to show.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseHPPotionHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseHPPotionHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseHpPotion;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("UseHPPotionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if((Result)response.ReturnCode == Result.Success)
		{
		    CommandBody.UseHPPotionResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseHPPotionResponseBody>((byte[])response.Parameters[ 2 ]);
			_controller.ResponseUseHPPotion(response.ReturnCode, body_deserialized_data);
		}
		else
		{
            // The failure code itself is forwarded, leaving the controller to choose its response
            // per code.
            _controller.ResponseUseHPPotion(response.ReturnCode, null);
		}
	}
}

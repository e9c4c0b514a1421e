/*
 * Handles the reply to a request for a pet market product's details. An OK reply's body is decoded
 * and passed to ResponsePetDetailMarketProduct, while failures are only logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PetDetailMarketProductHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PetDetailMarketProductHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PetDetailMarketProduct; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PetDetailMarketProductHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// No failure path calls the controller, so a failed lookup leaves it without a response
		// from this handler.
		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			PetDetailMarketProductResponseBody petDetailMarketProductBody = Body.DeserializeRaw<PetDetailMarketProductResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePetDetailMarketProduct(petDetailMarketProductBody);
		}
	}
}

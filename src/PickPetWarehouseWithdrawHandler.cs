/*
 * Handles the reply to withdrawing a picked pet from the warehouse and always calls
 * ResponsePickPetWarehouseWithdraw once. It passes the decoded body on OK and null otherwise, with
 * the return code in both cases.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PickPetWarehouseWithdrawHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PickPetWarehouseWithdrawHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PickPetWarehouseWithdraw; }
	}

	/// <summary>
	/// Unlike the other handlers here, nothing is logged before dispatch.
	/// </summary>
	public override void OnHandleResponse(OperationResponse response)
	{
		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			PickPetWarehouseWithdrawResponseBody pickPetWarehouseWithdrawResponseBody = Body.DeserializeRaw<PickPetWarehouseWithdrawResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePickPetWarehouseWithdraw(pickPetWarehouseWithdrawResponseBody, response.ReturnCode);
		}
		else
		{
			_controller.ResponsePickPetWarehouseWithdraw(null, response.ReturnCode);
		}
	}
}

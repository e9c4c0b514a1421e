/*
 * Answers the unequip mount operation code with an empty response method, so replies to that
 * operation are received but neither logged nor forwarded to the controller.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UnEquipMountHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public UnEquipMountHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UnequipMount;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	}
}

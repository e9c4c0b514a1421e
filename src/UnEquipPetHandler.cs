/*
 * Handles the reply to unequipping a pet. On success, the body under parameter key 2 is
 * deserialized and handed to the UI controller. Any other return code falls into an empty branch
 * after the log line.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UnEquipPetHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UnEquipPetHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UnequipPet;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UnEquipPetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if( response.ReturnCode == (int)Result.Success)
        {
            // The body is read only after the success check, so failed replies are never
            // deserialized.
            CommandBody.UnequipPetResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UnequipPetResponseBody>( (byte[])response.Parameters[ 2 ] );
            _controller.ResponseUnEquipPet( body_deserialized_data );
        }
        else
        {
        }
	}
}

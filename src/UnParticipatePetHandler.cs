/*
 * Handles the reply to an unparticipate pet request. On success, the body under parameter key 2 is
 * deserialized, and the controller is then notified without any arguments. Other return codes
 * reach an empty branch after the log line.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UnParticipatePetHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UnParticipatePetHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UnparticipatePet;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UnParticipatePetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Only success is acted on; the else branch does nothing.
        if( response.ReturnCode == (int)Result.Success)
        {
            CommandBody.UnparticipatePetResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UnparticipatePetResponseBody>( (byte[])response.Parameters[ 2 ] );

            _controller.ResponseUnParticipatePet();
        }
        else
        {
        }
	}
}

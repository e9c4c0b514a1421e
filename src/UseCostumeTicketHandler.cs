/*
 * Handles the reply to the use costume ticket operation. The response body is deserialized for
 * every reply, but it is passed to the UI controller only on success. Every failure code is only
 * logged, with no message to the player.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseCostumeTicketHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseCostumeTicketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseCostumeTicket;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseCostumeTicketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // This is deserialized before the check below, even though only the success path uses it.
        CommandBody.UseCostumeTicketResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseCostumeTicketResponseBody>((byte[])response.Parameters[ 2 ]);

        if( response.ReturnCode == (int)Result.Success)
        {
			_controller.ResponseUseCostumeTicket(body_deserialized_data);
        }

	}
}

/*
 * Handles the reply to the use exp ticket operation. The body under parameter key 2 is
 * deserialized before the return code is checked. Success hands it to the UI controller, and
 * HaveNotUsableExpTicket shows a localized toast through the controller's view. Any other code
 * falls into an empty branch.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseExpTicketHandler : PhotonOperationHandler
{
	GameUIController _controller;

	public UseExpTicketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseExpTicket;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseExpTicketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // This runs for every reply, so deserialization precedes and is independent of the success
        // check.
        CommandBody.UseExpTicketResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseExpTicketResponseBody>((byte[])response.Parameters[ 2 ]);

        if ( response.ReturnCode ==  (int)Result.Success)
        {
            this._controller.ResponseUseExpTicket( body_deserialized_data );
        }
        else if (response.ReturnCode == (int)Result.HaveNotUsableExpTicket)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
		else{
			
		}
	}
}

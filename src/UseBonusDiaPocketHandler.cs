/*
 * Handles the reply to the use bonus dia pocket operation. The response body is deserialized
 * first, whatever the return code. Success hands it to the UI controller. HaveNotDragonDiaSlot
 * shows a localized toast through the controller's view. Other codes reach an empty branch after
 * the log line.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseBonusDiaPocketHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseBonusDiaPocketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseBonusDiaPocket;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseBonusDiaPocketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

	    // This precedes the return code test, so the body is read even for failed replies.
	    CommandBody.UseBonusDiaPocketResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseBonusDiaPocketResponseBody>((byte[])response.Parameters[2]);

        if (response.ReturnCode == (int)Result.Success)
		{
			_controller.ResponseUseBonusDiaPocket(body_deserialized_data);
		}
        else if (response.ReturnCode == (int)Result.HaveNotDragonDiaSlot)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
		else
		{
			
		}
	}
}

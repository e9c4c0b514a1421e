/*
 * Handles the reply to the use fame seal operation. The response body is deserialized before the
 * result is examined. Success gives the whole body to the UI controller, and HaveNotSealSlot shows
 * a localized toast through the controller's view. Remaining codes hit an empty else after the
 * log.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseFameSealHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public UseFameSealHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseFameSeal;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
        Debug.Log("UseFameSealHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // The body is deserialized even when the return code turns out to be a failure.
        CommandBody.UseFameSealResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseFameSealResponseBody>((byte[])response.Parameters[2]);

        if (response.ReturnCode == (int)Result.Success)
		{
            _controller.ResponseUseFameSeal(body_deserialized_data);
		}
        else if (response.ReturnCode == (int)Result.HaveNotSealSlot)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
        else{
			
		}
	}
}

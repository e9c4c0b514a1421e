/*
 * Handles the reply to the use gold pocket operation. The response body is deserialized first,
 * whatever the outcome. Success passes it to the UI controller. HaveNotGoldSlot shows a localized
 * toast through the controller's view. Any other return code reaches an empty else after logging.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseGoldPocketHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseGoldPocketHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseGoldPocket;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseGoldPocketHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // This happens for every reply, ahead of the success test below.
        CommandBody.UseGoldPocketResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseGoldPocketResponseBody>((byte[])response.Parameters[ 2 ]);

        if( response.ReturnCode == (int)Result.Success)
        {
			_controller.ResponseUseGoldPocket(body_deserialized_data);
		}
        else if (response.ReturnCode == (int)Result.HaveNotGoldSlot)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
		else{
			
		}
	}
}

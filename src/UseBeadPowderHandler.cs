/*
 * Handles the reply to the use bead powder operation. The body under parameter key 2 is
 * deserialized before the result is examined. Success gives the body to the UI controller, and
 * HaveNotBeadPowderSlot shows a localized toast via the controller's view. Any other code falls
 * into an empty else.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseBeadPowderHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseBeadPowderHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseBeadPowder;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseBeadPowderHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Deserialization is not gated on success; it runs before the code is tested.
        CommandBody.UseBeadPowderResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseBeadPowderResponseBody>((byte[])response.Parameters[ 2 ]);

        if( response.ReturnCode == (int)Result.Success)
        {
			_controller.ResponseUseBeadPowder(body_deserialized_data);
        }
        else if( response.ReturnCode == (int)Result.HaveNotBeadPowderSlot)
        {
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
		else
		{
			
		}
	}
}

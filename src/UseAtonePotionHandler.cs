/*
 * Handles the reply to the use atone potion operation. The body under parameter key 2 is
 * deserialized first, whatever the result. A success code hands that body to the UI controller,
 * while HaveNotAtoneSlot shows a localized toast through the controller's view. Other codes end
 * after the log.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseAtonePotionHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseAtonePotionHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseAtonePotion;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("UseAtonePotionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// This happens before the return code check, so every reply goes through deserialization.
		CommandBody.UseAtonePotionResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseAtonePotionResponseBody>((byte[])response.Parameters[ 2 ]);

        if( response.ReturnCode == (int)Result.Success)
        {
			_controller.ResponseUseAtonePotion(body_deserialized_data);
        }
        else if( response.ReturnCode == (int)Result.HaveNotAtoneSlot)
        {
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
	}
}

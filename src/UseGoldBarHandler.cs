/*
 * Handles the reply to the use gold bar operation. The body under parameter key 2 is deserialized
 * for any return code. Success hands it to the UI controller's ResponseUseGoldBar, and
 * HaveNotGoldBarSlot shows a localized toast through the controller's view. Other codes fall into
 * an empty branch.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseGoldBarHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public UseGoldBarHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseGoldBar;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
        Debug.Log("UseGoldBarHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Deserialization runs before, and regardless of, the return code check.
        CommandBody.UseGoldBarResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseGoldBarResponseBody>((byte[])response.Parameters[2]);

        if (response.ReturnCode == (int)Result.Success)
		{
            _controller.ResponseUseGoldBar(body_deserialized_data);
		}
        else if (response.ReturnCode == (int)Result.HaveNotGoldBarSlot)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
        else{
			
		}
	}
}

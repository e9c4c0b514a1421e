/*
 * Handles the reply to the use guild point operation. The body under parameter key 2 is
 * deserialized before the return code is examined. A success hands it to the UI controller, and
 * HaveNotGuildMemberSlot shows a localized toast through the controller's view. Other codes end in
 * an empty branch.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseGuildPointHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseGuildPointHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseGuildPoint;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseGuildPointHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Deserialization is not limited to success; it runs before the code is checked.
        CommandBody.UseGuildPointResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseGuildPointResponseBody>((byte[])response.Parameters[ 2 ]);

        if( response.ReturnCode == (int)Result.Success)
        {
			_controller.ResponseUseGuildPoint(body_deserialized_data);
        }
        else if( response.ReturnCode == (int)Result.HaveNotGuildMemberSlot)
        {
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
        else{
			
		}
	}
}

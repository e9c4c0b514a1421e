/*
 * Handles the reply to the use elixir operation, whose operation code is OperationCode.UseElixir.
 * The body is deserialized before branching. Success gives it to the UI controller, and
 * HaveNotElixirSlot shows a localized toast through the controller's view. Other codes end after
 * the log.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class UseElixrHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public UseElixrHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.OperationCode.UseElixir;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
	    Debug.Log("UseElixrHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Deserialization happens for every return code, not just successes.
        CommandBody.UseElixirResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.UseElixirResponseBody>((byte[])response.Parameters[ 2 ]);

        if( response.ReturnCode == (int)Result.Success)
        {
            _controller.ResponseUseElixir(body_deserialized_data);
        }
        else if (response.ReturnCode == (int)Result.HaveNotElixirSlot)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	//장비 해체 실패   인벤토리 공간 부족
        }
		else{
			
		}
	}
}

/*
 * Relays the reply to entering a guild battlefield. On code 0 the decoded body from response
 * parameter key 2 goes to the controller, after which the selected character may be flagged for
 * teleport. Any nonzero code sends the controller back to the previous scene.
 */
using UnityEngine;

using ClientCommon;

public class GuildBattlefieldEnterHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public GuildBattlefieldEnterHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GuildBattlefieldEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildBattlefieldEnterResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildBattlefieldEnterResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildBattlefieldEnter(body);
			
			
			
			// Checked only after the controller has handled the enter response, so the flag is set
			// last; with the setting off, IsTeleport is left as it was.
			if (Config.instance.GameConfig.AutoBattleBaseSetting)
			{
				// 자동 사냥 구현상 백 스텝을 시전해서 이동해야는 문제로 인한 처리.
				
				Config.instance.SelectedPlayCharacter.IsTeleport = true;
			}
		}
		else
		{
			// 실패 했을 때 돌아가는 구조.
			
			_controller.MovePrevScene();
			
			// MovePrevScene has already run for every nonzero code; these cases only break and add
			// nothing.
			switch(response.ReturnCode)
			{
				case (byte)101:
					break;
				case (byte)102:
					break;
				case (byte)103:
					break;
				case (byte)104:
					break;
					
			}
		}
	}
}

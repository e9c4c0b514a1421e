/*
 * Receives the AutomaticUseHpPotion reply and only logs its return code and debug message; no body
 * is read and nothing is forwarded, whatever the code.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AutomaticUseHpPotionHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AutomaticUseHpPotionHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AutomaticUseHpPotion;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AutomaticUseHpPotionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
	}
}

/*
 * Processes the AcquireVipLevelReward reply. A Success code leads to deserializing the raw body
 * and calling ResponseAcquireVipLevelReward on the UI controller; CannotProceedRequest instead
 * raises the same localized toast used by the tradition handler; remaining codes are logged only.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AcquireVipLevelRewardHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AcquireVipLevelRewardHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AcquireVipLevelReward;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("acquireVipLevelReward::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			AcquireVipLevelRewardResponseBody body = Body.DeserializeRaw<AcquireVipLevelRewardResponseBody>(rawBody);
			// The controller receives the whole deserialized body rather than single fields of it.
			_controller.ResponseAcquireVipLevelReward(body);
		}
		else if(response.ReturnCode == (short)ReturnCodes.CannotProceedRequest)	// Toast: 현재 수행이 불가능한 액션입니다.
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	
		}
	}
}

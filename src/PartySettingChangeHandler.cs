using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

/// <summary>
/// Handles the reply to changing party settings.
/// </summary>
public class PartySettingChangeHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartySettingChangeHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartySettingChange; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartySettingChangeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// The two known failures are reported to the controller; any other failure returns before
		// decoding.
		if (response.ReturnCode == (short)OperationReturnCode.PartyBeingNotInMyParty)	//파티에 가입 되어있지 않습니다.
		{
			_controller.PartyException(2);
			return;
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyMasterChangePermissionDenied)	//파티장 권한이 없습니다.
		{
			_controller.PartyException(6);
			return;
		}
		else if (response.ReturnCode != 0)
		{
			return;
		}

		// A successful reply carries a body parameter that is decoded here.
		PartySettingsChangeResponseBody body = Body.DeserializeRaw<PartySettingsChangeResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
		_controller.ResponsePartySettingsChange(body);
	}
}

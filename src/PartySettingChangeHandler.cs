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

		// The two known failures return early; every other code, including unknown ones, falls
		// through to decoding as if successful.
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

		// Any code that reaches this line must come with a body parameter, or the cast and decode
		// fail.
		PartySettingsChangeResponseBody body = Body.DeserializeRaw<PartySettingsChangeResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
		_controller.ResponsePartySettingsChange(body);
	}
}

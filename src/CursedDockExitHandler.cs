/// <summary>
/// Handles the reply to leaving the cursed dock. When a body is present, it clears the stored party
/// instance id for every return code. It then either passes the body to the controller on success,
/// or passes the controller's party dungeon leave update a location name built from the reply's
/// continent id.
/// </summary>
public class CursedDockExitHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CursedDockExitHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("PartyDungeonLeaveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Without parameter 2 nothing happens, not even the instance id reset.
		if (response.Parameters[(byte)2] != null)
		{
			ClientCommon.CommandBody.CursedDockExitResponseBody cursedDockExitResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CursedDockExitResponseBody>((byte[])response.Parameters[(byte)2]);
			Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = 0L;
			if (response.ReturnCode == 0)
			{
				_controller.ResponseCursedDockExit(cursedDockExitResponseBody);
				return;
			}
			// Example: continentId 5 gives "Region_05", 12 gives "Region_12", and 0 gives "Town".
			string location = ((cursedDockExitResponseBody.continentId != 0) ? ("Region_" + cursedDockExitResponseBody.continentId.ToString("0#")) : "Town");
			_controller.UpdatePartyDungeonLeave(location);
		}
	}
}

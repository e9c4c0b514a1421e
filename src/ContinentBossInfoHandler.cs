using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;
using GameData;

/// <summary>
/// Forwards field boss info on success; failures are dropped silently and nothing is logged.
/// </summary>
public class ContinentBossInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public ContinentBossInfoHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CONTINENT_BOSS_INFO;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		if (response.ReturnCode == (short)ReturnValue.OK) {
						ContinentBossInfoResponseBody body = ClientCommon.Body.DeserializeRaw<ContinentBossInfoResponseBody> ((byte[])response.Parameters [(byte)Parameter.Data]);
						_controller.ResponseContinentBossInfo (body);
		} else {
		}
	}
}

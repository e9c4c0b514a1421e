/*
 * Reacts to the hero change reply. On OK it updates Tapjoy with the selected character's level,
 * account id and cohort values when Config.instance.UseTapjoy() allows it. It then asks the
 * controller to send the account hero info request. Error replies do nothing beyond the log.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;
using TapjoyUnity;

public class ChangeHeroUIHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public ChangeHeroUIHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CHANGE_HERO;
		}
	}
	
	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("ChangeHeroUIHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);

		// The payload is deserialized whenever it is present, before the return code is checked.
		if ((byte[])response.Parameters[(byte)Parameter.Data] != null) {
			ChangeHeroResponseBody body = ClientCommon.Body.DeserializeRaw<ChangeHeroResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
		}

		if (response.ReturnCode == (short)ReturnValue.OK) {

			// Every value below comes from Config.instance.SelectedPlayCharacter, so that
			// character must already be set when this reply arrives.
			if(Config.instance.UseTapjoy()) {
				Tapjoy.SetUserLevel(Config.instance.SelectedPlayCharacter.TotalLevel);
				Tapjoy.SetUserID (Config.instance.SelectedPlayCharacter.CharacterAccountId.ToString()); //Set user id
				Tapjoy.SetUserCohortVariable(1, Config.instance.SelectedPlayCharacter.VIPLevel.ToString()); //VIP level
				Tapjoy.SetUserCohortVariable(2, Config.instance.SelectedPlayCharacter.CharacterId.ToString()); //Character ID
				Tapjoy.SetUserCohortVariable(3, Config.instance.SelectedPlayCharacter.BattlePower.ToString()); //Combat Power
			}

			// Runs after the Tapjoy block, whether or not Tapjoy is in use.
			_controller.SendMyAccountHeroInfo ();
		} else {
		}
	}
	
}

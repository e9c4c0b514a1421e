/*
 * Announces the death of a continent field boss. For the matching event code, the continent id
 * from the payload is looked up in Config.instance.ContinentList to find that continent's boss
 * monster. The monster's name is combined with the killer's name into a localized message. That
 * message is posted as a whole-world chat line and shown as a system message. The controller then
 * marks the continent's field boss as gone.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class ContinentBossMonsterDeadEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	
	public ContinentBossMonsterDeadEventHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CONTINENT_BOSS_MONSTER_DEAD_EVENT;
		}
	}
	
	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}

	public override void OnHandleEvent (ExitGames.Client.Photon.EventData eventData) {
		if(eventData.Code == (byte)ClientCommon.Event.CONTINENT_BOSS_MONSTER_DEAD_EVENT) {
			Chat chat = new Chat ();

			ClientCommon.ServerEventBody.SEBContinentBossMonsterDeadEventBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBContinentBossMonsterDeadEventBody> ((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			// Both lookups need a match, since List.Find returns null when none is found.
			Continent spawnContinent = Config.instance.ContinentList.Find (match => match.ContinentId == body.continentId);
			string continentName = spawnContinent.Name;
			string monsterName = Config.instance.MonsterList.Find (match => match.MonsterId == spawnContinent.BossMonsterId).Name;
			string message = string.Format (Config.instance.Dic["SYSTEM_NAME_0029"], body.killerName, monsterName);

			// 월드채팅울 출력한다.
			chat.ChatType =(byte)ChatType.Whole;
			chat.Message = message;
			// An empty array gives this system chat line no attached items.
			chat.ChatItemList = new ClientCommon.PacketData.PDChatItem[0];
			_controller.EventChat( chat);
			
			_controller._view.EventSystemMessage(message);

			// false here and true in the spawn handler switch the same field boss status for the
			// continent.
			_controller.ChangeFieldBossStatus (false, body.continentId);
		} 
	}

}

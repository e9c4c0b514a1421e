/*
 * Asks the auth server for one game server by id. The gameServerid property holds the id, which
 * MakeRequestContent sends as gameServerId, and GameServerInfoASResponse parses the reply.
 */
using LitJson;


/// <summary>
/// 게임 서버 정보 AS 명령.
/// </summary>
class GameServerInfoASCommand : AuthServerCommand {
	private int m_nGameServerId;

	/// <summary>
	/// 생성자.
	/// </summary>
	public GameServerInfoASCommand()
		: base("GameServerInfo") {
	}

	public int gameServerid {
		set {
			m_nGameServerId = value;
		}

		get {
			return m_nGameServerId;
		}
	}

	protected override AuthServerResponse CreateResponse() {
		return new GameServerInfoASResponse();
	}

	protected override JsonData MakeRequestContent() {
		JsonData requestContent = base.MakeRequestContent();
		requestContent["gameServerId"] = m_nGameServerId;
		return requestContent;
	}
}

/*
 * Reads one gameServer object into a Server when the result is 0; otherwise ServerInfo stays
 * unset.
 */
using LitJson;
using UnityEngine;


public class GameServerInfoASResponse : AuthServerResponse {

	public GameServerInfoASResponse() {
	}

	public Server ServerInfo {get; private set; }

	protected override void HandleBody() {
		
		base.HandleBody();
		int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		
		if (r == 0) {
			JsonData serverData = LitJsonUtil.GetObjectProperty(m_joContent, "gameServer");
			// The nine values are passed by position in the same order GameServersASResponse uses,
			// so both must change together with the Server constructor.
			ServerInfo = new Server(
				LitJsonUtil.GetIntProperty(serverData, "id"),
				LitJsonUtil.GetStringProperty(serverData, "name"),
				LitJsonUtil.GetStringProperty(serverData, "apiUrl"),
				LitJsonUtil.GetStringProperty(serverData, "proxyGameServerIp"),
				LitJsonUtil.GetIntProperty(serverData, "proxyGameServerPort") ,
				LitJsonUtil.GetBooleanProperty(serverData, "isMaintenance"),
				LitJsonUtil.GetIntProperty(serverData, "stateCode"),
				LitJsonUtil.GetIntProperty(serverData, "displayNo"),
				LitJsonUtil.GetBooleanProperty(serverData, "isRecommend"));
		}
	}
}

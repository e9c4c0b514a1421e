/*
 * Builds the game server list from the gameServers array. Each element becomes a Server with the
 * same nine fields GameServerInfoASResponse reads, appended in array order.
 */
using System.Linq;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


/// <summary>
/// 게임서버 목록 AS 응답.
/// </summary>
public class GameServersASResponse : AuthServerResponse {
	
	/// <summary>
	/// 생성자.
	/// </summary>
	public GameServersASResponse() {
		// Created in the constructor so callers get an empty list, not null, when the result is
		// not 0.
		ServerList = new List<Server>();
	}

	/// <summary>
	/// 서버 목록. (명령결과가 0일 때에만 설정됩니다.)
	/// </summary>
	public List<Server> ServerList { get; private set; }

	/// <summary>
	/// 응답 본문을 해석 (오버라이드 필수)
	/// </summary>
	protected override void HandleBody ()
	{
		base.HandleBody ();
		
		int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		if(r==0)
		{
			JsonData serverList = LitJsonUtil.GetArrayProperty(m_joContent, "gameServers");
			// Cast<JsonData> lets LINQ enumerate the JSON array; an empty array leaves ServerList
			// empty.
			foreach(JsonData one in serverList.Cast<JsonData>()) {
				Server server = new Server (
					                LitJsonUtil.GetIntProperty (one, "id"),
					                LitJsonUtil.GetStringProperty (one, "name"),
					                LitJsonUtil.GetStringProperty (one, "apiUrl"),
					                LitJsonUtil.GetStringProperty (one, "proxyGameServerIp"),
					                LitJsonUtil.GetIntProperty (one, "proxyGameServerPort"),
					                LitJsonUtil.GetBooleanProperty (one, "isMaintenance"),
					                LitJsonUtil.GetIntProperty (one, "stateCode"),
					                LitJsonUtil.GetIntProperty (one, "displayNo"),
					                LitJsonUtil.GetBooleanProperty (one, "isRecommend"));
				// The list keeps the server's array order; nothing here sorts it by displayNo.
				ServerList.Add (server);
			}
		}
	}
}

// Stand-in for the game server's account store: the one account's heroes, the ones created and not deleted in this run, held in memory, and the other players' heroes of the data.
using System.Collections.Generic;
using LitJson;

namespace Servers
{
	/// <summary>
	/// Each hero is a JSON object with the game server's hero keys (accountHeroId, heroId, faceId,
	/// name, level…), built from the data file's "newHero"; the other players' heroes are the data file's "otherHeroes". The web
	/// and Photon stand-ins share it.
	/// </summary>
	internal class GameAccount
	{
		readonly string m_sAccountId;
		readonly JsonData m_newHero;
		readonly JsonData m_otherHeroes;
		readonly List<JsonData> m_heroes = new List<JsonData>();
		int m_nLastAccountHeroId;
		JsonData m_currentHero;

		public GameAccount(JsonData account)
		{
			m_sAccountId = (string)account["accountId"];
			m_newHero = account["newHero"];
			m_otherHeroes = account["otherHeroes"];
		}

		/// <summary>The hero the Photon client changed to last; null before any.</summary>
		public JsonData CurrentHero
		{
			get { lock (m_heroes) return m_currentHero; }
		}

		public void ChangeHero(int nAccountHeroId)
		{
			lock (m_heroes)
			{
				JsonData hero = Find(nAccountHeroId);
				if (hero != null)
					m_currentHero = hero;
			}
		}

		/// <summary>The hero of that id: one of the account's, or another player's from the data; null when none is.</summary>
		public JsonData Hero(int nAccountHeroId)
		{
			lock (m_heroes)
			{
				JsonData hero = Find(nAccountHeroId);
				for (int i = 0; hero == null && i < m_otherHeroes.Count; i++)
				{
					if ((int)m_otherHeroes[i]["accountHeroId"] == nAccountHeroId)
						hero = m_otherHeroes[i];
				}
				return hero;
			}
		}

		/// <summary>Adds the account's heroes to the game server's web replies that carry them.</summary>
		internal void Answer(string sName, JsonData request, JsonData reply)
		{
			lock (m_heroes)
			{
				switch (sName)
				{
				case "GameLogin":
					JsonData heroes = new JsonData();
					heroes.SetJsonType(JsonType.Array);
					foreach (JsonData one in m_heroes)
						heroes.Add(one);
					reply["accountId"] = m_sAccountId;
					reply["accountHeros"] = heroes;
					reply["lastAccountHeroId"] = m_currentHero == null ? 0 : (int)m_currentHero["accountHeroId"];
					break;

				case "CreateAccountHero":
					JsonData created = WebStandIn.Copy(m_newHero);
					created["accountHeroId"] = ++m_nLastAccountHeroId;
					created["accountId"] = m_sAccountId;
					created["heroId"] = request["heroId"];
					created["faceId"] = request["faceId"];
					created["name"] = request["name"];
					m_heroes.Add(created);
					reply["accountHero"] = created;
					break;

				case "DeleteAccountHero":
					JsonData deleted = Find((int)request["accountHeroId"]);
					if (deleted == null)
					{
						NoSuchHero(reply);
						break;
					}
					m_heroes.Remove(deleted);
					if (m_currentHero == deleted)
						m_currentHero = null;
					reply["deletedAccountHeroId"] = deleted["accountHeroId"];
					break;

				case "AccountHeroPacketInfo":
					JsonData hero = Find((int)request["accountHeroId"]);
					if (hero == null)
						NoSuchHero(reply);
					else
						reply["accountHeroInfo"]["accountHero"] = hero;
					break;
				}
			}
		}

		JsonData Find(int nAccountHeroId)
		{
			return m_heroes.Find(a => (int)a["accountHeroId"] == nAccountHeroId);
		}

		static void NoSuchHero(JsonData reply)
		{
			reply["result"] = 1;
			reply["errMsg"] = "No such hero in the account.";
		}
	}
}

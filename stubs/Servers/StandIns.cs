// Stand-in for the game's servers and the phone's native layer and store: starts and stops the web stand-ins and the Photon game server stand-in on free loopback ports.
using System;
using System.IO;
using ClientCommon;
using LitJson;

namespace Servers
{
	/// <summary>
	/// The server stand-ins of one run, answering from StandInData.json. After Start() the client's
	/// address settings are set to AuthUrl/GateUrl/GameUrl/NativeUrl and PhotonAddress.
	/// </summary>
	public class StandIns
	{
		readonly WebStandIn m_web;
		readonly PhotonStandIn m_photon;

		public StandIns()
		{
			JsonData data = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StandInData.json")));
			GameAccount account = new GameAccount(data);
			Store = new Store();
			m_photon = new PhotonStandIn(account, data["photon"]);
			m_web = new WebStandIn(data, account, Store);
		}

		/// <summary>The app store: unpaid unless a test marks a purchase paid.</summary>
		public Store Store { get; private set; }

		/// <summary>The version gate server's address, whose reply points at AuthUrl.</summary>
		public string GateUrl { get { return m_web.Url + "gate"; } }

		public string AuthUrl { get { return m_web.Url + "auth"; } }

		/// <summary>The game server's web address; the server list's apiUrl.</summary>
		public string GameUrl { get { return m_web.Url + "game"; } }

		/// <summary>Where the phone's native layer answers.</summary>
		public string NativeUrl { get { return m_web.Url + "native"; } }

		/// <summary>The reply a web stand-in answers a command from (the gate's: name null), for a test to change.</summary>
		public JsonData WebReply(string sServer, string sName)
		{
			return m_web.Reply(sServer, sName);
		}

		/// <summary>The Photon game server, "host:port"; the server list's proxy address.</summary>
		public string PhotonAddress { get { return PhotonStandIn.Host + ":" + m_photon.Port; } }

		public void Start()
		{
			m_photon.Start();
			m_web.Start(m_photon.Port);
		}

		/// <summary>Sends a server event to the connected clients.</summary>
		public void Push(ServerEventName name, Body body)
		{
			m_photon.Push(name, body);
		}

		public void Stop()
		{
			m_web.Stop();
			m_photon.Stop();
		}
	}
}

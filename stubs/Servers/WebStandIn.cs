// Stand-in for the auth server, the version gate, the game server's web side and the phone's native layer: JSON commands over HTTP on 127.0.0.1, answered from StandInData.json.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace Servers
{
	/// <summary>
	/// One HTTP listener; the path names the server (auth, gate, game, native) and the request's
	/// "cmd" the reply in that server's part of the data file. The gate takes no command name.
	/// </summary>
	internal class WebStandIn
	{
		/// <summary>Reply keys that carry a data package as base64 of its JSON text.</summary>
		static readonly string[] s_packets = { "clientTexts", "trackingLocations", "gameDatas", "accountHeroInfo" };

		readonly JsonData m_data;
		readonly GameAccount m_account;
		readonly Store m_store;
		HttpListener m_listener;
		int m_nPhotonPort;

		public WebStandIn(JsonData data, GameAccount account, Store store)
		{
			m_data = data;
			m_account = account;
			m_store = store;
		}

		/// <summary>"http://127.0.0.1:port/".</summary>
		public string Url { get; private set; }

		public void Start(int nPhotonPort)
		{
			m_nPhotonPort = nPhotonPort;

			// HttpListener takes no port 0: a port the system hands out is read back and used.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			Url = "http://" + PhotonStandIn.Host + ":" + nPort + "/";
			m_listener = new HttpListener();
			m_listener.Prefixes.Add(Url);
			m_listener.Start();
			new Thread(Listen) { IsBackground = true, Name = "Web stand-in" }.Start();
		}

		public void Stop()
		{
			m_listener.Close();
		}

		void Listen()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
				{
					return;
				}
				try
				{
					Serve(context);
				}
				catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
				{
					// The client went away before its reply, or the stand-in stopped under it.
				}
			}
		}

		void Serve(HttpListenerContext context)
		{
			string sRequest;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				sRequest = reader.ReadToEnd();

			string sReply;
			try
			{
				// 에셋 번들: 그림은 여기 없다, 빈 번들 (the asset bundles: the art is not here, each is empty)
				string sPath = context.Request.Url.AbsolutePath.Trim('/');
				sReply = sPath.StartsWith("bundles/") ? "" : Answer(sPath, JsonMapper.ToObject(sRequest));
			}
			catch (Exception e)
			{
				context.Response.StatusCode = 500;
				sReply = e.Message;
			}

			byte[] reply = Encoding.UTF8.GetBytes(sReply);
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = reply.Length;
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}

		string Answer(string sServer, JsonData request)
		{
			JsonData reply;
			if (sServer == "gate")
			{
				reply = Copy(m_data["gate"]);
			}
			else
			{
				JsonData replies = m_data[sServer];
				string sName = Text(request, "cmd");
				if (sName == null || !replies.ContainsKey(sName))
				{
					reply = new JsonData();
					reply["result"] = 1;
					reply["errMsg"] = "Unknown command: " + sName;
					return reply.ToJson();
				}

				reply = Copy(replies[sName]);
				if (sServer == "game")
					m_account.Answer(sName, request, reply);
				else if (sServer == "native" && sName == "Charge")
					m_store.Charge(request, reply);
			}

			if (!reply.ContainsKey("result"))
				reply["result"] = 0;
			foreach (string sKey in s_packets)
			{
				if (reply.ContainsKey(sKey) && reply[sKey].IsObject)
					reply[sKey] = Convert.ToBase64String(Encoding.UTF8.GetBytes(Fill(reply[sKey].ToJson())));
			}
			return Fill(reply.ToJson());
		}

		/// <summary>The data this server answers a command from (the gate's: no name); a test may change it before the client asks.</summary>
		internal JsonData Reply(string sServer, string sName)
		{
			return sName == null ? m_data[sServer] : m_data[sServer][sName];
		}

		/// <summary>The data file's addresses and clock, known once the stand-ins listen.</summary>
		string Fill(string sJson)
		{
			return sJson
				.Replace("{authUrl}", Url + "auth")
				.Replace("{gameUrl}", Url + "game")
				.Replace("{bundleUrl}", Url + "bundles/")
				.Replace("{photonHost}", PhotonStandIn.Host)
				.Replace("{photonPort}", m_nPhotonPort.ToString(CultureInfo.InvariantCulture))
				.Replace("{now}", DateTimeOffset.Now.ToString("yyyy-MM-dd HH:mm:ss zzz", CultureInfo.InvariantCulture));
		}

		/// <summary>The request's string under the key; null when it is absent or no string.</summary>
		internal static string Text(JsonData request, string sKey)
		{
			JsonData value = request.ContainsKey(sKey) ? request[sKey] : null;
			return value != null && value.IsString ? (string)value : null;
		}

		internal static JsonData Copy(JsonData data)
		{
			return JsonMapper.ToObject(data.ToJson());
		}
	}
}

// Stand-in for the Photon client library (ExitGames.Client.Photon): the peer, over a TCP socket.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol : byte
	{
		Tcp = 1,
	}

	public enum DebugLevel : byte
	{
		ERROR = 1,
	}

	public enum PeerStateValue : byte
	{
		Disconnected = 0,
		Connecting = 1,
		Connected = 3,
	}

	public enum StatusCode
	{
		ExceptionOnConnect = 1023,
		Connect = 1024,
		Disconnect = 1025,
		DisconnectByServer = 1041,
	}

	public interface IPhotonPeerListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	/// <summary>
	/// A connection to the game server over TCP. A reader thread queues
	/// what arrives; Service() sends what is queued and hands what arrived to the listener on the caller's thread.
	/// A refused connection reports ExceptionOnConnect, a lost one DisconnectByServer, each followed by Disconnect.
	/// </summary>
	public class PhotonPeer
	{
		IPhotonPeerListener m_listener;
		TcpClient m_client;
		readonly Queue<object> m_incoming = new Queue<object>();
		readonly Queue<byte[]> m_outgoing = new Queue<byte[]>();
		readonly Stopwatch m_clock = Stopwatch.StartNew();
		long m_lPingTime;

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
		{
			m_listener = listener;
		}

		public PeerStateValue PeerState { get; private set; }

		/// <summary>Milliseconds for the last ping to come back (the connect itself, until then).</summary>
		public int RoundTripTime { get; private set; }

		public int QueuedIncomingCommands
		{
			get { lock (m_incoming) return m_incoming.Count; }
		}

		public int QueuedOutgoingCommands
		{
			get { return m_outgoing.Count; }
		}

		/// <summary>Starts connecting to "host:port"; the game server stand-in needs no application name.</summary>
		public bool Connect(string serverAddress, string applicationName)
		{
			int nColon = serverAddress.LastIndexOf(':');
			int nPort;
			if (m_client != null || nColon < 0 || !int.TryParse(serverAddress.Substring(nColon + 1), out nPort))
			{
				m_listener.DebugReturn(DebugLevel.ERROR, "Connect(" + serverAddress + ") refused: already connected or not host:port");
				return false;
			}

			TcpClient client = new TcpClient();
			m_client = client;
			m_outgoing.Clear();
			PeerState = PeerStateValue.Connecting;
			string sHost = serverAddress.Substring(0, nColon);
			new Thread(() => Receive(client, sHost, nPort)) { IsBackground = true, Name = "PhotonPeer" }.Start();
			return true;
		}

		/// <summary>Closes the connection; Service() reports Disconnect. What had arrived and was not yet handed on is dropped.</summary>
		public void Disconnect()
		{
			TcpClient client = m_client;
			if (client == null)
				return;

			lock (m_incoming)
			{
				m_client = null;
				m_incoming.Clear();
				m_incoming.Enqueue(StatusCode.Disconnect);
			}
			client.Dispose();
			PeerState = PeerStateValue.Disconnected;
		}

		/// <summary>Queues the request for the next Service(). TCP is reliable and ordered, and nothing is encrypted, so the last three change nothing.</summary>
		public bool OpCustom(OperationRequest operationRequest, bool sendReliable, byte channelId, bool encrypt)
		{
			if (PeerState != PeerStateValue.Connected)
				return false;

			m_outgoing.Enqueue(MessageCodec.Encode(operationRequest));
			return true;
		}

		/// <summary>Sends what is queued (and a ping each second), then hands everything that arrived to the listener.</summary>
		public void Service()
		{
			TcpClient client = m_client;
			if (client != null && PeerState == PeerStateValue.Connected)
			{
				if (m_clock.ElapsedMilliseconds - m_lPingTime >= 1000)
				{
					m_lPingTime = m_clock.ElapsedMilliseconds;
					m_outgoing.Enqueue(MessageCodec.Frame(MessageCodec.Ping, w => w.Write(m_lPingTime)));
				}

				try
				{
					while (m_outgoing.Count > 0)
					{
						MessageCodec.Send(client.GetStream(), m_outgoing.Peek());
						m_outgoing.Dequeue();
					}
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException)
				{
					// The reader thread reports the lost connection.
				}
			}

			while (true)
			{
				object item;
				lock (m_incoming)
				{
					if (m_incoming.Count == 0)
						break;
					item = m_incoming.Dequeue();
				}

				if (item is OperationResponse)
				{
					m_listener.OnOperationResponse((OperationResponse)item);
				}
				else if (item is EventData)
				{
					m_listener.OnEvent((EventData)item);
				}
				else
				{
					StatusCode statusCode = (StatusCode)item;
					if (statusCode == StatusCode.Connect)
						PeerState = PeerStateValue.Connected;
					else if (m_client == null)
						PeerState = PeerStateValue.Disconnected;
					m_listener.OnStatusChanged(statusCode);
				}
			}
		}

		// The reader thread of one connection: what it queues counts only while that connection is the peer's own.
		void Receive(TcpClient client, string sHost, int nPort)
		{
			try
			{
				long lStart = m_clock.ElapsedMilliseconds;
				client.Connect(sHost, nPort);
				RoundTripTime = (int)(m_clock.ElapsedMilliseconds - lStart);
			}
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
			{
				End(client, StatusCode.ExceptionOnConnect);
				return;
			}

			Enqueue(client, StatusCode.Connect);
			try
			{
				NetworkStream stream = client.GetStream();
				byte[] frame;
				while ((frame = MessageCodec.ReadFrame(stream)) != null)
				{
					if (frame[0] == MessageCodec.Ping)
						RoundTripTime = (int)(m_clock.ElapsedMilliseconds - BinaryPrimitives.ReadInt64LittleEndian(frame.AsSpan(1)));
					else
						Enqueue(client, MessageCodec.Decode(frame));
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
			{
			}
			End(client, StatusCode.DisconnectByServer);
		}

		void Enqueue(TcpClient client, object item)
		{
			lock (m_incoming)
			{
				if (client == m_client)
					m_incoming.Enqueue(item);
			}
		}

		void End(TcpClient client, StatusCode statusCode)
		{
			lock (m_incoming)
			{
				if (client != m_client)
					return;
				m_client = null;
				m_incoming.Enqueue(statusCode);
				m_incoming.Enqueue(StatusCode.Disconnect);
			}
			client.Dispose();
		}
	}
}

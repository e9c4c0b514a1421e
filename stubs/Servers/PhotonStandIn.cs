// Stand-in for the game server's Photon side: answers every command with OK (but a friend's name no hero has: not found; a draw the draws' warehouse can't hold: too few slots; a command the data refuses: its code, no body) and a response body of the type its handler reads, sends the hero's chat back out as a chat server does, and pushes server events when asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using ClientCommon;
using ClientCommon.ClientEventBody;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using LitJson;

namespace Servers
{
	/// <summary>
	/// A command is {0: name, 1: 0L, 2: body}; its reply {0: name, 1: the request's key 1, 2: body}. A reply body is the command's
	/// "…ResponseBody" with empty strings, arrays and packet data in place of nulls, a date ("date") of the server's day and other
	/// times now; over these the current hero's values, in its own fields (gold, dia, hp…; its gold and dia also as the unOwnGold and unOwnDia beside an ownGold and ownDia) and in its own hero packet data
	/// (myAccountHero, accountHero), and in another hero packet data (accountHeroInfo, targetAccountHero) the hero the command
	/// names by id, from the account or the data's other heroes; the command body's values where the field names match; and the
	/// data file's reply values: "photon": {"replies": {KEY: {field: value, …}, …}}, KEY a command's name (any of its names in
	/// ClientCommandName) or its reply body's name, "ResponseBody" optional ("HeroLogin"). A value sets the reply's field of that
	/// name (case aside): a number, string or bool a plain field (dates and Guids as strings, enums as numbers), an object nested
	/// packet data (fields not given keep their defaults; "$type" names a derived packet data class), an array an array of them,
	/// null a null. Over these what the pushed events told: a reward pick answers the clear's next entry not yet picked, with its item,
	/// a secret chamber's portal exit has the heroes that entered since the hero made it, and a portal leads to the floor its
	/// explored event named; and what the run keeps (GameAccount): the bag's slots (a slot the reply fills is a free one) and the
	/// warehouse's, the guild the hero founds or joins, its party, mail, listings and friends added by name, the guild invitations
	/// pushed, the draws' warehouse, the hero's entries of each dungeon (its info's play count) and its best clear time of each
	/// story dungeon's difficulty, the lowest play time of the clears pushed (its info's own best records). The current hero's
	/// values a reply or an event gives are kept for the replies after. A friend's name no hero has is answered 101, the client's
	/// not found, and a draw the draws' warehouse can't hold 101, its too few slots; a teleport to the town, with no monsters
	/// (the data's are the regions'). A command whose reply values hold a "returnCode" is answered that code alone, with no body.
	/// </summary>
	internal class PhotonStandIn
	{
		public const string Host = "127.0.0.1";

		/// <summary>How deep nested packet data is filled in.</summary>
		const int kMaxDepth = 4;

		static readonly Dictionary<string, Type> s_bodies = new Dictionary<string, Type>();

		readonly GameAccount m_account;
		readonly JsonData m_bodyNames;
		readonly JsonData m_replies;
		readonly List<TcpClient> m_clients = new List<TcpClient>();
		/// <summary>The floor each secret chamber portal leads to, as its explored event told the client.</summary>
		readonly Dictionary<int, int> m_portalFloors = new Dictionary<int, int>();
		/// <summary>The heroes pushed as entering since the hero made its secret chamber: the chamber's party.</summary>
		readonly List<PDAccountHero> m_chamberMembers = new List<PDAccountHero>();
		/// <summary>The reward entries the last pushed clear offered, and how many of them were picked since.</summary>
		PDPickEntry[] m_pickEntries = new PDPickEntry[0];
		int m_nPicked;
		TcpListener m_listener;

		static PhotonStandIn()
		{
			foreach (Type type in typeof(Body).Assembly.GetTypes())
			{
				if (type.IsSubclassOf(typeof(Body)))
					s_bodies[Key(type.Name)] = type;
			}
		}

		/// <param name="photon">The data file's "photon" part: "bodyNames" names the body of each command whose names don't match its body's; "replies" the reply values.</param>
		public PhotonStandIn(GameAccount account, JsonData photon)
		{
			m_account = account;
			m_bodyNames = photon["bodyNames"];
			m_replies = photon["replies"];
		}

		public int Port { get; private set; }

		public void Start()
		{
			m_listener = new TcpListener(IPAddress.Loopback, 0);
			m_listener.Start();
			Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
			new Thread(Listen) { IsBackground = true, Name = "Photon stand-in" }.Start();
		}

		public void Stop()
		{
			m_listener.Stop();
			lock (m_clients)
			{
				foreach (TcpClient client in m_clients)
					client.Close();
			}
		}

		public void Push(ServerEventName name, Body body)
		{
			SEBSecretChamberPortalExploredEventBody explored = body as SEBSecretChamberPortalExploredEventBody;
			SEBHeroEnterEventBody entered = body as SEBHeroEnterEventBody;
			FieldInfo offered = body.GetType().GetField("pickEntries");
			lock (m_portalFloors)
			{
				if (explored != null)
					m_portalFloors[explored.portalId] = explored.linkedFloor;
				if (entered != null)
					m_chamberMembers.Add(entered.accountHero);
				if (offered != null && offered.GetValue(body) != null)
				{
					m_pickEntries = (PDPickEntry[])offered.GetValue(body);
					m_nPicked = 0;
				}
			}
			m_account.Pushed(body);
			byte[] raw = Body.SerializeRaw(body);
			// SEB…EventBody: the command of its name, that the event passes on from another hero
			Type passedOn;
			s_bodies.TryGetValue(Key(body.GetType().Name.Substring(3).Replace("EventBody", "CommandBody")), out passedOn);
			KeepValues(raw, passedOn);
			EventData eventData = new EventData
			{
				Code = 0,
				Parameters = new Dictionary<byte, object> { { 0, (short)name }, { 1, raw } }
			};
			lock (m_clients)
			{
				foreach (TcpClient client in m_clients)
					MessageCodec.WriteEvent(client.GetStream(), eventData);
			}
		}

		void Listen()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = m_listener.AcceptTcpClient();
				}
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
				{
					return;
				}
				lock (m_clients)
					m_clients.Add(client);
				new Thread(() => Serve(client)) { IsBackground = true, Name = "Photon stand-in client" }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			try
			{
				Stream stream = client.GetStream();
				object message;
				while ((message = MessageCodec.Read(stream)) != null)
				{
					// Client events (operation code 1) get no reply.
					OperationRequest request = message as OperationRequest;
					if (request != null && request.OperationCode == 0)
						MessageCodec.WriteResponse(stream, Answer(request));
					if (request != null)
						Chat(request);
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
			}
			finally
			{
				lock (m_clients)
					m_clients.Remove(client);
				client.Close();
			}
		}

		OperationResponse Answer(OperationRequest request)
		{
			short nName = Convert.ToInt16(request.Parameters[0]);
			object command = null;
			Type commandType = BodyType(nName, "CommandBody");
			byte[] rawCommand = request.Parameters.ContainsKey(2) ? request.Parameters[2] as byte[] : null;
			try
			{
				if (commandType != null && rawCommand != null)
					command = JsonMapper.ToObject(Encoding.UTF8.GetString(rawCommand), commandType);
			}
			catch (JsonException)
			{
				// A body of another shape under one of the command's names: nothing is copied.
			}

			// 데이터가 거절하는 명령은 그 코드로, 본문 없이 답한다 (a command the data refuses is answered its code, with no body)
			foreach (string sKey in m_replies.Keys)
			{
				if (m_replies[sKey].ContainsKey("returnCode") && Enum.TryParse(sKey, out ClientCommandName refused) && (short)refused == nName)
					return new OperationResponse { OperationCode = 0, ReturnCode = (short)(int)m_replies[sKey]["returnCode"], DebugMessage = string.Empty, Parameters = new Dictionary<byte, object> { { 0, nName }, { 1, request.Parameters[1] } } };
			}

			ChangeHeroCommandBody changeHero = command as ChangeHeroCommandBody;
			if (changeHero != null)
				m_account.ChangeHero(changeHero.targetAccountHeroId);

			byte[] response = Encoding.UTF8.GetBytes("{}");
			short nReturnCode = ResultCode.OK;
			Type responseType = BodyType(nName, "ResponseBody");
			if (responseType != null)
			{
				Body body = (Body)New(responseType, 0);
				JsonData hero = m_account.CurrentHero;
				// the hero's values are read while no reply or event keeps new ones (KeepValues)
				lock (m_account)
				{
					if (hero != null)
						SetFields(body, hero);
					// 영웅의 ownGold, ownDia 곁의 unOwnGold, unOwnDia 는 영웅의 gold, dia (a reply's unOwnGold beside its ownGold is the hero's gold, its unOwnDia beside its ownDia the hero's dia: the essence exchange's next round, the 30-day dia card's claim)
					foreach (string sMoney in new[] { "Gold", "Dia" })
					{
						if (hero != null && responseType.GetField("own" + sMoney) != null && responseType.GetField("unOwn" + sMoney) != null)
							SetFields(body, new JsonData { ["unOwn" + sMoney] = hero[sMoney.ToLower()] });
					}
					foreach (FieldInfo field in responseType.GetFields())
					{
						if (field.FieldType != typeof(PDAccountHero))
							continue;
						// The reply's own hero is the current one; another is the hero the command asks for by id.
						JsonData values = field.Name == "accountHero" || field.Name == "myAccountHero" ? hero : m_account.Hero(AskedHeroId(command));
						if (values != null)
							SetFields(field.GetValue(body), values);
					}
				}
				if (command != null)
					CopyFields(command, body);

				foreach (string sKey in m_replies.Keys)
				{
					if (Key(sKey + "ResponseBody") == Key(responseType.Name) || Key(sKey) == Key(responseType.Name) || Enum.TryParse(sKey, out ClientCommandName name) && (short)name == nName)
						SetFields(body, m_replies[sKey]);
				}
				AnswerAsPushed(body);

				// 뽑기 창고가 담지 못하는 뽑기는 거절된다 (a draw the draws' warehouse can't hold is refused: 101, the client's too few slots)
				if (!m_account.KeepDraws(body))
					nReturnCode = 101;
				JsonData kept = m_account.Keep(command, body);
				if (kept != null)
					SetFields(body, kept);
				SecretChamberPortalEnterCommandBody portal = command as SecretChamberPortalEnterCommandBody;
				SecretChamberPortalEnterResponseBody floor = body as SecretChamberPortalEnterResponseBody;
				lock (m_portalFloors)
				{
					if (portal != null && floor != null && m_portalFloors.ContainsKey(portal.portalId))
						floor.floor = m_portalFloors[portal.portalId];
				}
				// 마을에는 몬스터가 없다 (the town holds no monsters: a teleport there answers none of the data's region monsters)
				TeleportOtherResponseBody teleport = body as TeleportOtherResponseBody;
				if (teleport != null && command is TeleportOtherCommandBody && ((TeleportOtherCommandBody)command).continentId == 0)
					teleport.monsters = new PDMonsterInstance[0];
				FriendAddToNameCommandBody friend = command as FriendAddToNameCommandBody;
				if (friend != null && m_account.HeroNamed(friend.name) == null)
					nReturnCode = 101;

				response = Body.SerializeRaw(body);
				if (nReturnCode == ResultCode.OK)
					KeepValues(response);
			}
			else
				m_account.Keep(command, null);

			return new OperationResponse
			{
				OperationCode = 0,
				ReturnCode = nReturnCode,
				DebugMessage = string.Empty,
				Parameters = new Dictionary<byte, object> { { 0, nName }, { 1, request.Parameters[1] }, { 2, response } }
			};
		}

		/// <summary>
		/// The hero's values the reply or event (its raw body) gives, kept while no reply reads them; the values of a command that an
		/// event passes on from another hero are his.
		/// </summary>
		void KeepValues(byte[] raw, Type passedOn = null)
		{
			lock (m_account)
				m_account.KeepValues(JsonMapper.ToObject(Encoding.UTF8.GetString(raw)), passedOn);
		}

		/// <summary>
		/// What the pushed events told, over the reply: a reward pick answers the clear's next entry not yet picked (entries count
		/// from 1), its slot holding the item offered there, and a pick of all a slot for each entry not yet picked; a secret
		/// chamber's portal exit its party, the heroes that entered since the hero made it.
		/// </summary>
		void AnswerAsPushed(Body body)
		{
			FieldInfo picked = body.GetType().GetField("pickedPickEntryId");
			lock (m_portalFloors)
			{
				if (body is SecretChamberCreateResponseBody)
					m_chamberMembers.Clear();
				SecretChamberPortalExitResponseBody exit = body as SecretChamberPortalExitResponseBody;
				if (exit != null)
					exit.members = m_chamberMembers.ToArray();
				if (body.GetType().Name.Contains("RewardPickAll"))
				{
					// 모두 고르기: 아직 고르지 않은 카드마다 그 아이템 한 칸 (pick all: a slot of its item for each entry not yet picked)
					List<PDInventorySlot> slots = new List<PDInventorySlot>();
					for (; m_nPicked < m_pickEntries.Length; m_nPicked++)
						slots.Add(new PDInventorySlot { inventoryItemType = 2, cm_itemId = m_pickEntries[m_nPicked].itemId, cm_count = 1 });
					body.GetType().GetField("changedInventorySlots").SetValue(body, slots.ToArray());
				}
				int nEntry = picked == null ? 0 : m_nPicked + 1;
				if (nEntry < 1 || nEntry > m_pickEntries.Length)
					return;
				picked.SetValue(body, nEntry);
				m_nPicked++;
				foreach (FieldInfo field in body.GetType().GetFields())
				{
					object slots = field.GetValue(body);
					foreach (PDInventorySlot slot in slots as PDInventorySlot[] ?? new[] { slots as PDInventorySlot })
					{
						if (slot != null)
							slot.cm_itemId = m_pickEntries[nEntry - 1].itemId;
					}
				}
			}
		}

		/// <summary>As a chat server does: the hero's chat (a client event) or whisper (a command) goes out to the connected clients as the chat event, the hero its sender.</summary>
		void Chat(OperationRequest request)
		{
			short nName = Convert.ToInt16(request.Parameters[0]);
			JsonData hero = m_account.CurrentHero;
			SEBChatEventBody chat;
			if (hero == null)
				return;
			if (request.OperationCode == 1 && nName == (short)ClientEventName.Chat)
			{
				CEBChatEventBody sent = Body.DeserializeRaw<CEBChatEventBody>((byte[])request.Parameters[1]);
				chat = new SEBChatEventBody { chatType = sent.chatType, message = sent.message, chatItemList = sent.chatItemList, targetNicName = string.Empty };
			}
			else if (request.OperationCode == 0 && nName == (short)ClientCommandName.WhisperChat)
			{
				WhisperChatCommandBody sent = Body.DeserializeRaw<WhisperChatCommandBody>((byte[])request.Parameters[2]);
				chat = new SEBChatEventBody { chatType = (byte)ProtocolEnum.ChatType.CHAT_TYPE_WHISPER, message = sent.message, chatItemList = sent.chatItemList,
					targetAccountHeroId = sent.targetAccountHeroId, targetNicName = sent.targetNicName };
			}
			else
				return;

			chat.senderAccountHeroId = (int)hero["accountHeroId"];
			chat.senderNicName = (string)hero["name"];
			Push((ServerEventName)ClientEventName.Chat, chat);
		}

		/// <summary>The hero id the command names (accountHeroId, targetAccountHeroId…); 0 when none.</summary>
		static int AskedHeroId(object command)
		{
			foreach (FieldInfo field in command == null ? new FieldInfo[0] : command.GetType().GetFields())
			{
				if (field.FieldType == typeof(int) && field.Name.EndsWith("ccountHeroId"))
					return (int)field.GetValue(command);
			}
			return 0;
		}

		/// <summary>The body class named like one of the command's names, or as the data file's bodyNames says.</summary>
		Type BodyType(short nName, string sSuffix)
		{
			foreach (FieldInfo field in typeof(ClientCommandName).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if ((short)field.GetRawConstantValue() != nName)
					continue;

				string sBody = m_bodyNames.ContainsKey(field.Name) ? (string)m_bodyNames[field.Name] : field.Name;
				Type type;
				if (s_bodies.TryGetValue(Key(sBody + sSuffix), out type))
					return type;
			}
			return null;
		}

		/// <summary>A name compared without case or underscores.</summary>
		static string Key(string sName)
		{
			return sName.Replace("_", string.Empty).ToLowerInvariant();
		}

		/// <summary>A value of the type with no nulls: empty strings and arrays, nested objects filled in.</summary>
		static object New(Type type, int nDepth)
		{
			if (type == typeof(string))
				return string.Empty;
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type == typeof(DateTime))
				return DateTime.Now;
			if (type == typeof(DateTimeOffset))
				return DateTimeOffset.Now;
			if (type.IsValueType || type.IsAbstract || nDepth > kMaxDepth || type.GetConstructor(Type.EmptyTypes) == null)
				return null;

			object value = Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				// 서버의 날짜: 핸들러가 오늘 날짜와 비교한다 (the server's day, which the handlers compare with today's)
				object fieldValue = field.Name == "date" && field.FieldType == typeof(DateTime) ? DateTime.Today : New(field.FieldType, nDepth + 1);
				if (fieldValue != null)
					field.SetValue(value, fieldValue);
			}
			return value;
		}

		static void CopyFields(object source, object target)
		{
			foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				FieldInfo sourceField = source.GetType().GetField(field.Name);
				object value = sourceField == null ? null : sourceField.GetValue(source);
				if (value != null && field.FieldType.IsAssignableFrom(sourceField.FieldType))
					field.SetValue(target, value);
			}
		}

		/// <summary>Sets the target's fields from the JSON object's values whose keys match, case aside; a value of another kind than its field is passed over.</summary>
		static void SetFields(object target, JsonData values)
		{
			foreach (string sKey in values.Keys)
			{
				FieldInfo field = target.GetType().GetField(sKey, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				object value;
				if (field != null && TryValue(field.FieldType, values[sKey], field.GetValue(target), out value))
					field.SetValue(target, value);
			}
		}

		/// <summary>The JSON value as the type: nested packet data filled in over the current value, or a new one.</summary>
		static bool TryValue(Type type, JsonData json, object current, out object value)
		{
			Type plain = Nullable.GetUnderlyingType(type) ?? type;
			value = null;
			if (json == null)
				return !type.IsValueType || plain != type;
			if (json.IsArray)
			{
				if (!type.IsArray)
					return false;
				Array array = Array.CreateInstance(type.GetElementType(), json.Count);
				for (int i = 0; i < json.Count; i++)
				{
					object element;
					if (TryValue(type.GetElementType(), json[i], null, out element))
						array.SetValue(element, i);
				}
				value = array;
				return true;
			}
			if (json.IsObject)
			{
				if (json.ContainsKey("$type"))
				{
					plain = typeof(Body).Assembly.GetType("ClientCommon.PacketData." + (string)json["$type"]);
					current = null;
				}
				value = current ?? New(plain, 0);
				if (value == null || plain.IsPrimitive || plain == typeof(string))
					return false;
				SetFields(value, json);
				return true;
			}

			object jsonValue = json.IsString ? (string)json : json.IsBoolean ? (bool)json : json.IsInt ? (int)json : json.IsLong ? (long)json : (object)(double)json;
			if (plain == typeof(DateTime) || plain == typeof(DateTimeOffset) || plain == typeof(Guid))
			{
				if (!json.IsString)
					return false;
				value = plain == typeof(Guid) ? Guid.Parse((string)json) : plain == typeof(DateTime) ? DateTime.Parse((string)json, CultureInfo.InvariantCulture) : (object)DateTimeOffset.Parse((string)json, CultureInfo.InvariantCulture);
				return true;
			}
			Type number = plain.IsEnum ? Enum.GetUnderlyingType(plain) : plain;
			if (!(number.IsPrimitive || number == typeof(string)) || json.IsString != (number == typeof(string)))
				return false;
			value = Convert.ChangeType(jsonValue, number, CultureInfo.InvariantCulture);
			if (plain.IsEnum)
				value = Enum.ToObject(plain, value);
			return true;
		}
	}
}

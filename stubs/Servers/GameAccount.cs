// Stand-in for the game server's account store: the one account's heroes, the ones created and not deleted in this run, held in
// memory with the bag, the warehouse, the draws' warehouse, the guild, the party, the lists (mail, market listings, friends)
// and the dungeons' entries and story dungeon best clear times each has in the run, and the other players' heroes of the
// data.
using System;
using System.Collections.Generic;
using System.Reflection;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using LitJson;

namespace Servers
{
	/// <summary>
	/// Each hero is a JSON object with the game server's hero keys (accountHeroId, heroId, faceId,
	/// name, level…), built from the data file's "newHero"; the other players' heroes are the data file's "otherHeroes". A hero's
	/// bag and warehouse start as the data's hero info holds them, and a guild it founds or joins as the data's guild info and
	/// other members; its mail, listings and friends as the data's replies hold them, changed by its commands, and its party by
	/// these and the events pushed; its draws' warehouse, its entries of each dungeon and its best clear times are the run's. The
	/// web and Photon stand-ins share it.
	/// </summary>
	internal class GameAccount
	{
		readonly string m_sAccountId;
		readonly JsonData m_newHero;
		readonly JsonData m_otherHeroes;
		readonly JsonData m_heroInfo;
		readonly JsonData m_replies;
		readonly List<JsonData> m_heroes = new List<JsonData>();
		readonly Dictionary<JsonData, Bag> m_bags = new Dictionary<JsonData, Bag>();
		readonly Dictionary<JsonData, Bag> m_warehouses = new Dictionary<JsonData, Bag>();
		readonly Dictionary<JsonData, JsonData> m_guilds = new Dictionary<JsonData, JsonData>();
		readonly Dictionary<Guid, string> m_invitations = new Dictionary<Guid, string>();
		/// <summary>Each hero's kept replies: "MailList", "MarketProducts", "FriendList" and its party ("PartyMyParty", null when none).</summary>
		readonly Dictionary<JsonData, JsonData> m_lists = new Dictionary<JsonData, JsonData>();
		/// <summary>The heroes' entries of each dungeon in the run: "accountHeroId info reply's name storyDungeonId" (0 for the others).</summary>
		readonly Dictionary<string, int> m_entries = new Dictionary<string, int>();
		/// <summary>The heroes' best clear time of each story dungeon's difficulties in the run: "accountHeroId storyDungeonId".</summary>
		readonly Dictionary<string, List<PDDungeonBestRecord>> m_bestRecords = new Dictionary<string, List<PDDungeonBestRecord>>();
		/// <summary>Each hero's last story dungeon play: the dungeon and difficulty a clear pushed is of.</summary>
		readonly Dictionary<JsonData, StoryDungeonPlayCommandBody> m_storyPlays = new Dictionary<JsonData, StoryDungeonPlayCommandBody>();
		/// <summary>Each hero's main quest as the web hero info gives it (mainQuestComplete, mainQuest, mainQuestDialogues), from its completions' replies.</summary>
		readonly Dictionary<JsonData, JsonData> m_mainQuests = new Dictionary<JsonData, JsonData>();
		/// <summary>The slots of the draws' warehouse (the data's pickWarehouseSlotCount).</summary>
		readonly int m_nDrawSlotCount;
		int m_nLastAccountHeroId;
		JsonData m_currentHero;

		/// <param name="data">The data file: its "account", the web hero info (the bag) and the Photon reply values (the guild's).</param>
		public GameAccount(JsonData data)
		{
			JsonData account = data["account"];
			m_sAccountId = (string)account["accountId"];
			m_newHero = account["newHero"];
			m_otherHeroes = account["otherHeroes"];
			m_heroInfo = data["game"]["AccountHeroPacketInfo"]["accountHeroInfo"];
			m_replies = data["photon"]["replies"];
			m_nDrawSlotCount = (int)data["game"]["GamePacketDatas"]["gameDatas"]["gameConfig"]["pickWarehouseSlotCount"];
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

		/// <summary>The hero of that name, the account's or another player's; null when none is.</summary>
		public JsonData HeroNamed(string sName)
		{
			lock (m_heroes)
			{
				JsonData hero = m_heroes.Find(a => (string)a["name"] == sName);
				for (int i = 0; hero == null && i < m_otherHeroes.Count; i++)
				{
					if ((string)m_otherHeroes[i]["name"] == sName)
						hero = m_otherHeroes[i];
				}
				return hero;
			}
		}

		/// <summary>
		/// Keeps the current hero's latest values, as a reply or a pushed event (JSON) gives them, for the replies after: the plain
		/// values of its own hero packet data (accountHero, myAccountHero of its id), and the body's own of the hero's names (its
		/// packet data's or its keys, or one of these after "total") but the names other things carry too, unless the body names
		/// another hero. An event that passes on another hero's command (its body named as the command's: SEBTradeRegisterGold
		/// the trade's TradeRegisterGold) gives that command's values as his (the gold he put up), not kept.
		/// </summary>
		/// <param name="passedOn">The command body of the event's name; null for a reply or an event no command names.</param>
		public void KeepValues(JsonData body, Type passedOn)
		{
			lock (m_heroes)
			{
				int nId = m_currentHero == null ? 0 : (int)m_currentHero["accountHeroId"];
				if (m_currentHero == null || body.ContainsKey("accountHeroId") && (int)body["accountHeroId"] != nId)
					return;
				foreach (string sKey in body.Keys)
				{
					JsonData value = body[sKey];
					if (passedOn != null && passedOn.GetField(sKey, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null)
						// 다른 영웅의 명령 값 (the other hero's command's value: the gold he put up is his)
						continue;
					if ((sKey == "accountHero" || sKey == "myAccountHero") && value != null && value.IsObject && (int)value["accountHeroId"] == nId)
					{
						foreach (string sHeroKey in value.Keys)
							KeepValue(sHeroKey, value[sHeroKey]);
					}
					else if (Array.IndexOf(s_notHeroValues, sKey) < 0 && (typeof(PDAccountHero).GetField(sKey, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null || HeroKey(sKey) != null))
						KeepValue(sKey, value);
					else if (sKey.StartsWith("total") && HeroKey(sKey.Substring(5)) != null)
						// 합계: totalOwnGold 는 영웅의 ownGold (a total the body gives is the hero's value: totalOwnGold its ownGold)
						KeepValue(HeroKey(sKey.Substring(5)), value);
				}
			}
		}

		/// <summary>The names of the hero's values that bodies also give other things (a monster's hp, a pet's level, a guild's name…).</summary>
		static readonly string[] s_notHeroValues = { "accountHeroId", "heroId", "name", "level", "hp", "maxHP", "position", "rotationY", "moveSpeed", "guildId", "guildName" };

		/// <summary>
		/// The value under the current hero's key of that name, case aside, and the own gold under both its names (the bodies'
		/// ownGold, the hero packet data's owndGold); a null, an object or an array is passed over.
		/// </summary>
		void KeepValue(string sKey, JsonData value)
		{
			if (value != null && !value.IsObject && !value.IsArray)
			{
				foreach (string sName in sKey == "ownGold" || sKey == "owndGold" ? new[] { "ownGold", "owndGold" } : new[] { sKey })
					m_currentHero[HeroKey(sName) ?? sName] = value;
			}
		}

		/// <summary>The current hero's key of that name, case aside; null when it has none.</summary>
		string HeroKey(string sName)
		{
			foreach (string sKey in m_currentHero.Keys)
			{
				if (string.Equals(sKey, sName, StringComparison.OrdinalIgnoreCase))
					return sKey;
			}
			return null;
		}

		/// <summary>
		/// Keeps what the current hero's command changes of its bag, warehouse and guild, and answers the reply from them: a slot
		/// the reply fills goes to a free one unless it holds that item already; the slots a command takes from, divides, sorts or
		/// moves a gear to are the bag's; what is put in the warehouse or taken out goes onto the slot of that item, else a free
		/// one, and the warehouse's arrange answers its kept slots; a bead made or taken off goes to a free bead slot, a bead made
		/// with an id of its own; the draws' warehouse gives out to the bag and arranges its draws; a dungeon's info answers the hero's
		/// entries of it, a story dungeon's its best clear times. Returns the values to set over the reply (the kept guild, for its
		/// info and members; a kept list or party), or null. A command with no reply body comes with a null reply.
		/// </summary>
		public JsonData Keep(object command, object reply)
		{
			lock (m_heroes)
			{
				JsonData listed = m_currentHero == null ? null : KeepLists(command, reply);
				if (m_currentHero == null || reply == null)
					return listed;

				KeepEntries(command, reply);
				KeepBestRecords(command, reply);
				Bag bag = BagOf(m_currentHero);
				switch (command)
				{
				case UseHPPotionCommandBody use:
					bag.Take(use.useItemInventorySlotNo, 1);
					break;
				case SellInventoryItemCommandBody sell:
					bag.Take(sell.targetItemSlotNo, sell.sellCount);
					break;
				case WarehouseDepositItemCommandBody deposit:
					PDInventorySlot stored = bag.Slots.ContainsKey(deposit.depositInventorySlotNo) ? Copy(bag.Slots[deposit.depositInventorySlotNo]) : null;
					bag.Take(deposit.depositInventorySlotNo, deposit.depositCount);
					if (stored != null)
						((WarehouseDepositItemResponseBody)reply).changedWarehouseSlots = new[] { WarehouseSlot(WarehouseOf(m_currentHero).Stack(stored, deposit.depositCount)) };
					break;
				case WarehouseWithdrawItemCommandBody withdraw:
					Bag warehouse = WarehouseOf(m_currentHero);
					PDInventorySlot withdrawn = warehouse.Slots.ContainsKey(withdraw.withdrawWarehouseSlotNo) ? Copy(warehouse.Slots[withdraw.withdrawWarehouseSlotNo]) : null;
					warehouse.Take(withdraw.withdrawWarehouseSlotNo, withdraw.withdrawCount);
					((WarehouseWithdrawItemResponseBody)reply).changedInventorySlots = withdrawn == null ? new PDInventorySlot[0] : new[] { bag.Stack(withdrawn, withdraw.withdrawCount) };
					break;
				case ArrangeWarehouseCommandBody _:
					((ArrangeWarehouseResponseBody)reply).warehouseSlots = WarehouseOf(m_currentHero).Arrange().ConvertAll(WarehouseSlot).ToArray();
					return null;
				case AddMarketProductCommandBody sale when sale.type != 3:
					// 3 is a pet, not in the bag
					((AddMarketProductResponseBody)reply).changedInventorySlots = new[] { bag.Take(sale.InventorySlotNo, sale.cm_Count) };
					break;
				case DivideInventoryItemCommandBody divide:
					PDInventorySlot part = bag.Slots.ContainsKey(divide.inventorySlotNo) ? Copy(bag.Slots[divide.inventorySlotNo]) : null;
					bag.Take(divide.inventorySlotNo, divide.divideCount);
					((DivideInventoryItemResponseBody)reply).newInventorySlotNo = part == null ? bag.Free(-1) : bag.Put(part, divide.divideCount);
					break;
				case DisassembleGearCommandBody disassemble:
					foreach (Guid gear in disassemble.accountHeroGears ?? new Guid[0])
						bag.TakeGear(gear);
					break;
				case EquipGearCommandBody equip:
					// The gear worn before goes where the new one was.
					int nFrom = bag.TakeGear(equip.accountHeroGearId);
					Guid worn;
					if (bag.Worn.TryGetValue(equip.gearSlotId, out worn))
						nFrom = bag.Put(Gear(worn, nFrom), 1);
					bag.Worn[equip.gearSlotId] = equip.accountHeroGearId;
					nFrom = nFrom < 0 ? bag.Free(-1) : nFrom;
					((EquipGearResponseBody)reply).placedInventorySlots = new[] { nFrom, bag.Free(nFrom) };
					break;
				case UnequipGearCommandBody unequip:
					Guid taken;
					int nTo = bag.Free(-1);
					if (bag.Worn.TryGetValue(unequip.gearSlotId, out taken) && bag.Worn.Remove(unequip.gearSlotId))
						nTo = bag.Put(Gear(taken, nTo), 1);
					((UnequipGearResponseBody)reply).inventorySlotNo = nTo;
					break;
				case BeadMakeOneCommandBody _:
				case BeadMakeDozenCommandBody _:
					// 만든 구슬마다 새 id 와 빈 구슬 칸 (each bead made gets an id of its own and a free bead slot)
					foreach (PDAccountHeroBead bead in (reply as BeadMakeDozenResponseBody)?.accountHeroBeads ?? new[] { ((BeadMakeOneResponseBody)reply).accountHeroBead })
					{
						bead.accountHeroBeadId = Guid.NewGuid();
						bead.slotNo = bag.FreeBead();
						bag.Beads[bead.slotNo] = bead.accountHeroBeadId;
					}
					break;
				case BeadEquipCommandBody beadEquip:
					bag.Beads.Remove(beadEquip.slotNo);
					break;
				case BeadUnEquipCommandBody _:
					bag.Beads[((BeadUnEquipResponseBody)reply).slotNo = bag.FreeBead()] = Guid.Empty;
					break;
				case BeadEnchantCommandBody enchant:
					foreach (KeyValuePair<int, Guid> bead in new List<KeyValuePair<int, Guid>>(bag.Beads))
					{
						if (Array.IndexOf(enchant.materialBeadIds ?? new Guid[0], bead.Value) >= 0)
							bag.Beads.Remove(bead.Key);
					}
					break;
				case CompleteMainQuestCommandBody _:
					KeepMainQuest(((CompleteMainQuestResponseBody)reply).nextMainQuest);
					break;
				case PickWarehouseWithdrawItemCommandBody withdraw:
					PDPickWarehouseSlot draw;
					if (bag.Draws.TryGetValue(withdraw.withdrawPickWarehouseSlotNo, out draw))
					{
						((PickWarehouseWithdrawItemResponseBody)reply).changedInventorySlots = new[] { bag.Stack(new PDInventorySlot { inventoryItemType = draw.pickWarehouseItemType, cm_itemId = draw.cm_itemId,
							cm_owned = draw.cm_owned, eq_accountHeroGearId = draw.eq_accountHeroGearId }, withdraw.withdrawCount) };
						if (draw.pickWarehouseItemType != 2 || (draw.cm_count -= withdraw.withdrawCount) <= 0)
							bag.Draws.Remove(draw.slotNo);
					}
					break;
				case ArrangePickWarehouseCommandBody _:
					List<PDPickWarehouseSlot> draws = new List<PDPickWarehouseSlot>(bag.Draws.Values);
					bag.Draws.Clear();
					for (int i = 0; i < draws.Count; i++)
						bag.Draws[draws[i].slotNo = i] = draws[i];
					((ArrangePickWarehouseResponseBody)reply).pickWarehouseSlots = draws.ToArray();
					break;
				case ArrangeInventoryCommandBody _:
					((ArrangeInventoryResponseBody)reply).inventorySlots = bag.Arrange().ConvertAll(Copy).ToArray();
					return null;
				}

				foreach (FieldInfo field in reply.GetType().GetFields())
				{
					// 빈 한 칸은 응답이 주지 않은 칸: 아무것도 바꾸지 않는다 (a single blank slot is one the reply left unfilled: it changes nothing)
					if (field.FieldType == typeof(PDInventorySlot) && field.GetValue(reply) != null && ((PDInventorySlot)field.GetValue(reply)).inventoryItemType != 0)
						bag.Place((PDInventorySlot)field.GetValue(reply));
					if (field.FieldType == typeof(PDInventorySlot[]))
						Array.ForEach((PDInventorySlot[])field.GetValue(reply) ?? new PDInventorySlot[0], bag.Place);
				}

				return KeepGuild(command, reply) ?? listed;
			}
		}

		/// <summary>The info reply each dungeon's enter command counts an entry of (a story dungeon's sweep uses one too).</summary>
		static readonly Dictionary<Type, Type> s_entered = new Dictionary<Type, Type>
		{
			{ typeof(StoryDungeonPlayCommandBody), typeof(StoryDungeonInfoResponseBody) },
			{ typeof(StoryDungeonSweepCommandBody), typeof(StoryDungeonInfoResponseBody) },
			{ typeof(ExpDungeonPlayCommandBody), typeof(ExpDungeonInfoResponseBody) },
			{ typeof(GoldDungeonPlayCommandBody), typeof(GoldDungeonInfoResponseBody) },
			{ typeof(AnkouTombEnterCommandBody), typeof(AnkouTombInfoResponseBody) },
			{ typeof(TradeShipEnterCommandBody), typeof(TradeShipInfoResponseBody) }
		};

		/// <summary>Counts the current hero's entry of a dungeon (a story dungeon's by its id), and answers its info reply's play count with its entries.</summary>
		void KeepEntries(object command, object reply)
		{
			Type entered = null;
			if (command != null)
				s_entered.TryGetValue(command.GetType(), out entered);
			Type info = entered ?? reply.GetType();
			FieldInfo dungeon = command?.GetType().GetField("storyDungeonId");
			string sKey = m_currentHero["accountHeroId"] + " " + info.Name + " " + (dungeon == null ? 0 : dungeon.GetValue(command));
			int nEntries;
			m_entries.TryGetValue(sKey, out nEntries);
			if (entered != null)
				m_entries[sKey] = nEntries + 1;
			else if (s_entered.ContainsValue(info))
				info.GetField("playCount").SetValue(reply, nEntries);
		}

		/// <summary>
		/// Keeps the current hero's story dungeon play and, from its clear pushed, the play time as its best of that dungeon and
		/// difficulty when lower, and answers the dungeon's info reply's own best records with them.
		/// </summary>
		void KeepBestRecords(object message, object reply)
		{
			StoryDungeonPlayCommandBody play = message as StoryDungeonPlayCommandBody;
			StoryDungeonInfoCommandBody info = message as StoryDungeonInfoCommandBody;
			SEBStoryDungeonClearEventBody clear = message as SEBStoryDungeonClearEventBody;
			if (play != null)
				m_storyPlays[m_currentHero] = play;
			if (clear == null && info == null || clear != null && !m_storyPlays.TryGetValue(m_currentHero, out play))
				return;
			string sKey = m_currentHero["accountHeroId"] + " " + (info == null ? play.storyDungeonId : info.storyDungeonId);
			List<PDDungeonBestRecord> records;
			if (!m_bestRecords.TryGetValue(sKey, out records))
				m_bestRecords[sKey] = records = new List<PDDungeonBestRecord>();
			PDDungeonBestRecord best = clear == null ? null : records.Find(a => a.difficulty == play.difficulty);
			if (info != null)
				((StoryDungeonInfoResponseBody)reply).myBestRecords = records.ToArray();
			else if (best == null)
				records.Add(new PDDungeonBestRecord { name = (string)m_currentHero["name"], difficulty = play.difficulty, bestPlayTime = clear.playTime });
			else
				best.bestPlayTime = Math.Min(best.bestPlayTime, clear.playTime);
		}

		/// <summary>
		/// Keeps the current hero's main quest, the completed one's next (none after the last), as the web hero info gives it, a
		/// key's text its key as the client takes it (GameUIController.MailAndMainQuest.cs), and its chapter's completed count: one more in the
		/// same chapter, none yet in the next.
		/// </summary>
		void KeepMainQuest(PDMainQuest next)
		{
			JsonData kept;
			if (!m_mainQuests.TryGetValue(m_currentHero, out kept))
				m_mainQuests[m_currentHero] = kept = Answer("mainQuestComplete", WebStandIn.Copy(m_heroInfo["mainQuestComplete"]));
			JsonData complete = kept["mainQuestComplete"];
			bool bNextChapter = next != null && next.mainChapterId != (int)complete["chapterId"];
			complete["mainQuestCompletedCount"] = bNextChapter ? 0 : (int)complete["mainQuestCompletedCount"] + 1;
			complete["chapterId"] = bNextChapter ? next.mainChapterId : (int)complete["chapterId"];
			kept["mainQuest"] = next == null ? null : new JsonData
			{
				["mainQuestId"] = next.id, ["chapterId"] = next.mainChapterId, ["type"] = next.type, ["npcId"] = next.npcId, ["completeNpcId"] = next.completeNpcId,
				["name"] = next.nameKey, ["nameKey"] = next.nameKey, ["targetGuide"] = next.targetGuideKey, ["targetGuideKey"] = next.targetGuideKey,
				["completeGuide"] = next.completeGuideKey, ["completeGuideKey"] = next.completeGuideKey,
				["completeDialogue"] = next.completeDialogueKey, ["completeDialogueKey"] = next.completeDialogueKey,
				["itemId"] = next.itemId, ["itemCount"] = next.itemCount, ["monsterId"] = next.monsterId, ["monsterCount"] = next.monsterCount, ["exp"] = next.exp, ["gold"] = next.gold,
				["targetContinentId"] = next.targetContinentId, ["targetXPosition"] = next.targetPosition.x, ["targetYPosition"] = next.targetPosition.y,
				["targetZPosition"] = next.targetPosition.z, ["radius"] = next.radius, ["nextMainQuestId"] = next.nextMainQuestId,
				["requiredHeroLevel"] = next.requiredHeroLevel, ["moveType"] = next.moveType
			};
			kept["mainQuestDialogues"] = Empty();
			foreach (PDMainQuestDialogue dialogue in next == null ? new PDMainQuestDialogue[0] : next.dialogues)
				kept["mainQuestDialogues"].Add(new JsonData { ["mainQuestId"] = dialogue.mainQuestId, ["dialogueId"] = dialogue.id, ["npcId"] = dialogue.npcId, ["dialogue"] = dialogue.dialogueKey, ["dialogueKey"] = dialogue.dialogueKey });
		}

		/// <summary>
		/// Keeps the draw's slots (a reply's added draws' warehouse slots) in the current hero's draws' warehouse, each in a free
		/// slot; false, keeping none, when the warehouse can't hold them all. The data's hero has no draws.
		/// </summary>
		public bool KeepDraws(object reply)
		{
			List<PDPickWarehouseSlot> drawn = new List<PDPickWarehouseSlot>();
			foreach (FieldInfo field in reply.GetType().GetFields())
			{
				// 빈 한 칸은 응답이 주지 않은 칸 (a blank slot is one the reply left unfilled)
				if (field.Name.StartsWith("added") && (field.FieldType == typeof(PDPickWarehouseSlot) || field.FieldType == typeof(PDPickWarehouseSlot[])))
					drawn.AddRange(Array.FindAll(field.GetValue(reply) as PDPickWarehouseSlot[] ?? new[] { (PDPickWarehouseSlot)field.GetValue(reply) }, a => a != null && a.pickWarehouseItemType != 0));
			}
			lock (m_heroes)
			{
				Bag bag = m_currentHero == null ? null : BagOf(m_currentHero);
				if (bag == null || drawn.Count == 0)
					return true;
				if (bag.Draws.Count + drawn.Count > m_nDrawSlotCount)
					return false;
				foreach (PDPickWarehouseSlot slot in drawn)
				{
					slot.slotNo = 0;
					while (bag.Draws.ContainsKey(slot.slotNo))
						slot.slotNo++;
					bag.Draws[slot.slotNo] = slot;
				}
				return true;
			}
		}

		/// <summary>
		/// A guild's invitation or a join, a change of the hero's party, or its story dungeon's clear, the server tells the client
		/// of, as the Photon stand-in pushes it.
		/// </summary>
		public void Pushed(object body)
		{
			SEBGuildApplicationAcceptedEventBody accepted = body as SEBGuildApplicationAcceptedEventBody;
			SEBGuildInvitedEventBody invited = body as SEBGuildInvitedEventBody;
			lock (m_heroes)
			{
				if (invited != null)
					m_invitations[invited.guildId] = invited.guildName;
				if (m_currentHero != null && accepted != null)
					m_guilds[m_currentHero] = JoinedGuild(accepted.guildId, accepted.guildName, 3);
				if (m_currentHero != null && invited != null && invited.isMember)
					m_guilds[m_currentHero] = JoinedGuild(invited.guildId, invited.guildName, 3);
				if (m_currentHero != null)
				{
					KeepLists(body, null);
					KeepBestRecords(body, null);
				}
			}
		}

		/// <summary>The guild the current hero founds, joins, manages or leaves; returns it for its info and member list.</summary>
		JsonData KeepGuild(object command, object reply)
		{
			JsonData guild;
			m_guilds.TryGetValue(m_currentHero, out guild);
			GuildApplyResponseBody applied = reply as GuildApplyResponseBody;
			switch (command)
			{
			case GuildCreateCommandBody create:
				guild = NewGuild((string)m_replies["GuildCreate"]["guildId"], create.guildName, m_currentHero, 1);
				break;
			case GuildInviteAcceptCommandBody accept:
				string sInvited;
				m_invitations.TryGetValue(accept.guildId, out sInvited);
				m_invitations.Remove(accept.guildId);
				guild = JoinedGuild(accept.guildId, sInvited, 3);
				break;
			case GuildApplyCommandBody _ when applied != null && applied.isMember:
				guild = JoinedGuild(applied.guildId, applied.guildName, applied.guildMemberGrade);
				break;
			case GuildChangeMemberGradeCommandBody grade when guild != null:
				Member(guild, grade.accountHeroId)["guildMemberGrade"] = grade.guildMemberGrade;
				break;
			case GuildMandateCommandBody mandate when guild != null:
				// As the client does: the new master's grade 1, the old one's 3.
				JsonData master = Member(guild, mandate.accountHeroId);
				master["guildMemberGrade"] = 1;
				Member(guild, (int)m_currentHero["accountHeroId"])["guildMemberGrade"] = 3;
				guild["masterId"] = master["accountHeroId"];
				guild["masterName"] = master["name"];
				break;
			case GuildBanishCommandBody banish when guild != null:
				guild["guildMembers"] = Members(guild["guildMembers"], m => (int)m["accountHeroId"] != banish.accountHeroId);
				guild["memberCount"] = guild["guildMembers"].Count;
				break;
			case GuildExitCommandBody _:
				guild = null;
				break;
			}

			if (guild == null)
				m_guilds.Remove(m_currentHero);
			else
				m_guilds[m_currentHero] = guild;
			return command is GuildInfoCommandBody || command is GuildRequestGuildMemberListCommandBody || command is GuildDonationInfoCommandBody ? guild : null;
		}

		/// <summary>The data's guild info with its id, name and master; its members the current hero at its grade, the master and the data's others.</summary>
		JsonData NewGuild(string sId, string sName, JsonData master, int nGrade)
		{
			JsonData guild = WebStandIn.Copy(m_replies["GuildInfo"]);
			int nMasterId = master == null ? 0 : (int)master["accountHeroId"];
			guild["id"] = sId;
			guild["name"] = sName ?? string.Empty;
			guild["masterId"] = nMasterId;
			guild["masterName"] = master == null ? string.Empty : (string)master["name"];
			JsonData members = new JsonData();
			members.SetJsonType(JsonType.Array);
			members.Add(MemberOf(m_currentHero, nGrade));
			if (master != null && master != m_currentHero)
				members.Add(MemberOf(master, 1));
			JsonData others = m_replies["GuildRequestGuildMemberList"]["guildMembers"];
			for (int i = 0; i < others.Count; i++)
			{
				int nId = (int)others[i]["accountHeroId"];
				if (nId != (int)m_currentHero["accountHeroId"] && nId != nMasterId)
					members.Add(WebStandIn.Copy(others[i]));
			}
			guild["guildMembers"] = members;
			guild["memberCount"] = members.Count;
			return guild;
		}

		/// <summary>A guild the hero joins at the grade: as the data's guild list holds it (name, level, master), or of that name.</summary>
		JsonData JoinedGuild(Guid guildId, string sName, int nGrade)
		{
			JsonData guilds = m_replies["GuildRequestGuildList"]["guilds"];
			for (int i = 0; i < guilds.Count; i++)
			{
				if ((string)guilds[i]["id"] != guildId.ToString())
					continue;
				JsonData master = Hero((int)guilds[i]["masterId"]);
				JsonData guild = NewGuild(guildId.ToString(), (string)guilds[i]["name"], master, nGrade);
				guild["level"] = guilds[i]["level"];
				return guild;
			}
			return NewGuild(guildId.ToString(), sName, null, nGrade);
		}

		static JsonData MemberOf(JsonData hero, int nGrade)
		{
			JsonData member = new JsonData();
			foreach (string sKey in new[] { "accountHeroId", "name", "heroId", "level", "battlePower" })
			{
				if (hero.ContainsKey(sKey))
					member[sKey] = hero[sKey];
			}
			member["guildMemberGrade"] = nGrade;
			return member;
		}

		/// <summary>The guild's member of that id; a blank one (not in the guild) when none is.</summary>
		static JsonData Member(JsonData guild, int nAccountHeroId)
		{
			JsonData members = guild["guildMembers"];
			for (int i = 0; i < members.Count; i++)
			{
				if ((int)members[i]["accountHeroId"] == nAccountHeroId)
					return members[i];
			}
			return new JsonData();
		}

		/// <summary>A new array of the members that match.</summary>
		static JsonData Members(JsonData members, Predicate<JsonData> match)
		{
			JsonData kept = new JsonData();
			kept.SetJsonType(JsonType.Array);
			for (int i = 0; i < members.Count; i++)
			{
				if (match(members[i]))
					kept.Add(WebStandIn.Copy(members[i]));
			}
			return kept;
		}

		/// <summary>
		/// Keeps what the current hero's command or a pushed event changes of its mail (read, taken, deleted), its listings (put up,
		/// cancelled, taken), its friends (added, moved, deleted), and the party it makes, joins or accepts (members, master;
		/// leaving ends it); returns the values to answer a list, a listing's detail, the party or the guild invitations pushed
		/// with, or null. A sale holds the command's values and the item of its bag slot, or the gear or pet of the data's hero
		/// info; cancelled, its item comes back.
		/// </summary>
		JsonData KeepLists(object message, object reply)
		{
			JsonData lists;
			if (!m_lists.TryGetValue(m_currentHero, out lists))
			{
				lists = new JsonData();
				foreach (string sKey in new[] { "MailList", "MarketProducts", "FriendList" })
					lists[sKey] = WebStandIn.Copy(m_replies[sKey]);
				lists["PartyMyParty"] = null;
				m_lists[m_currentHero] = lists;
			}
			JsonData mails = lists["MailList"]["mails"];
			JsonData products = lists["MarketProducts"]["marketProductItems"];
			JsonData friends = lists["FriendList"]["friends"];
			JsonData party = lists["PartyMyParty"];
			switch (message)
			{
			case MailListCommandBody _:
				return lists["MailList"];
			case MailInfoCommandBody info:
				JsonData read = Members(mails, m => (string)m["id"] == info.mailId.ToString());
				Mark(mails, "opened", info.mailId);
				return read.Count == 0 ? null : Answer("mail", read[0]);
			case MailReceiveCommandBody receive:
				Mark(mails, "received", receive.mailIds ?? new Guid[0]);
				// 받은 우편은 명령이 보낸 우편들 (the mails taken are the ones the command sent)
				if (reply is MailReceiveResponseBody taken)
					taken.receiveMailIds = receive.mailIds ?? new Guid[0];
				break;
			case MailDeleteCommandBody delete:
				lists["MailList"]["mails"] = Members(mails, m => Array.IndexOf(delete.mailIds ?? new Guid[0], Guid.Parse((string)m["id"])) < 0);
				break;
			case MarketProductsCommandBody _:
				return lists["MarketProducts"];
			case MarketProductCommandBody detail:
				JsonData shown = Members(products, p => (string)p["productId"] == detail.productId.ToString());
				return shown.Count == 0 ? null : Answer("marketProductItem", shown[0]);
			case CancelMarketProductCommandBody _:
			case ReceivedMarketProductCommandBody _:
				string sProductId = (string)Json(message)["productId"];
				JsonData ended = Members(products, p => (string)p["productId"] == sProductId);
				PDInventorySlot[] back = (reply as CancelMarketProductResponseBody)?.changedInventorySlots;
				if (ended.Count > 0 && (int)ended[0]["cm_ItemId"] != 0 && back != null && back.Length > 0)
				{
					// 취소된 판매의 아이템이 돌아온다 (a cancelled sale's own item comes back)
					back[0].cm_itemId = (int)ended[0]["cm_ItemId"];
					back[0].cm_count = (int)ended[0]["cm_Count"];
				}
				lists["MarketProducts"]["marketProductItems"] = Members(products, p => (string)p["productId"] != sProductId);
				break;
			case AddMarketProductCommandBody sale:
				PDInventorySlot sold = null;
				if (sale.accountHeroPetId == Guid.Empty)
					BagOf(m_currentHero).Slots.TryGetValue(sale.InventorySlotNo, out sold);
				JsonData listing = Json(sale);
				JsonData held = Held(sold == null ? sale.accountHeroPetId : sold.eq_accountHeroGearId);
				listing["productId"] = Guid.NewGuid().ToString();
				listing["status"] = 1;
				listing["cm_ItemId"] = sold == null ? 0 : sold.cm_itemId;
				listing["eq_GearId"] = held.ContainsKey("gearId") ? held["gearId"] : 0;
				listing["petId"] = held.ContainsKey("petId") ? held["petId"] : 0;
				products.Add(listing);
				break;
			case FriendListCommandBody _:
				return lists["FriendList"];
			case FriendAddRecommendCommandBody _ when reply != null:
				foreach (PDFriend added in ((FriendAddRecommendResponseBody)reply).addedFriends ?? new PDFriend[0])
					Befriend(lists, Hero(added.accountHeroId) ?? Json(added), added.type);
				break;
			case FriendAddToNameCommandBody add when HeroNamed(add.name) != null:
				return Befriend(lists, HeroNamed(add.name), add.type);
			case FriendAddCommandBody add when Hero(add.accountHeroId) != null:
				return Befriend(lists, Hero(add.accountHeroId), add.type);
			case FriendDeleteCommandBody delete:
				lists["FriendList"]["friends"] = Members(friends, f => (int)f["accountHeroId"] != delete.accountHeroId);
				break;
			case GuildRequestGuildInviteListCommandBody _:
				// 데이터의 길드 목록에 있으면 그 길드 (as the data's guild list holds it, if it does)
				JsonData guilds = Empty();
				foreach (KeyValuePair<Guid, string> invitation in m_invitations)
				{
					JsonData listed = Members(m_replies["GuildRequestGuildList"]["guilds"], g => (string)g["id"] == invitation.Key.ToString());
					JsonData guild = listed.Count > 0 ? listed[0] : Answer("id", invitation.Key.ToString());
					guild["name"] = invitation.Value;
					guilds.Add(guild);
				}
				return Answer("guilds", guilds);
			case GuildInviteRefuseCommandBody refuse:
				m_invitations.Remove(refuse.guildId);
				break;
			case GuildInviteRefuseAllCommandBody _:
				m_invitations.Clear();
				break;
			case PartyCreateCommandBody _:
			case PartyInviteCommandBody _ when party == null:
				// 만든 파티: 영웅이 파티장이자 유일한 파티원 (the party made: the hero its leader and only member)
				party = Json(reply);
				party["masterId"] = m_currentHero["accountHeroId"];
				party["members"] = Empty();
				party["members"].Add(Simple(m_currentHero, "id"));
				break;
			case PartyInvitationAcceptCommandBody _:
			case PartyApplyCommandBody _ when ((PartyApplyResponseBody)reply).accepted:
			case SEBPartyApplicationAcceptedEventBody _:
				party = Json(reply ?? message);
				break;
			case PartyExitCommandBody _:
				party = null;
				break;
			case PartySettingsChangeCommandBody _ when party != null:
			case SEBPartySettingsChangeEventBody _ when party != null:
			case SEBPartyMasterChangedEventBody _ when party != null:
				JsonData changed = Json(message);
				foreach (string sKey in changed.Keys)
					party[sKey] = changed[sKey];
				break;
			case PartyChangeMasterCommandBody master when party != null:
				party["masterId"] = master.targetMemberId;
				break;
			case PartyBanishCommandBody banish when party != null:
				party["members"] = Members(party["members"], m => (int)m["id"] != banish.targetMemberId);
				break;
			case SEBPartyMemberExitEventBody exit when party != null:
				party["members"] = Members(party["members"], m => (int)m["id"] != exit.memberId);
				break;
			case SEBPartyMemberEnterEventBody enter when party != null:
				party["members"].Add(Json(enter.member));
				break;
			case PartyMyPartyCommandBody _:
				return party;
			}
			lists["PartyMyParty"] = party;
			return null;
		}

		/// <summary>Sets the flag on the mails of those ids.</summary>
		static void Mark(JsonData mails, string sFlag, params Guid[] ids)
		{
			for (int i = 0; i < mails.Count; i++)
			{
				if (Array.IndexOf(ids, Guid.Parse((string)mails[i]["id"])) >= 0)
					mails[i][sFlag] = true;
			}
		}

		/// <summary>The data hero info's gear or pet of that id (its gearId or petId); an empty object when none is.</summary>
		JsonData Held(Guid id)
		{
			foreach (string sArray in new[] { "accountHeroGears", "equipedGears", "petInventorySlots" })
			{
				JsonData held = Members(m_heroInfo[sArray], e => (string)e[e.ContainsKey("accountHeroPetId") ? "accountHeroPetId" : "accountHeroGearId"] == id.ToString());
				if (held.Count > 0)
					return held[0];
			}
			return new JsonData();
		}

		/// <summary>The hero among the kept friends under that type (moved there from another type, or added); answers the friends of that type.</summary>
		JsonData Befriend(JsonData lists, JsonData hero, int nType)
		{
			int nId = (int)hero["accountHeroId"];
			JsonData friends = Members(lists["FriendList"]["friends"], f => (int)f["accountHeroId"] != nId || (int)f["type"] == nType);
			if (Members(friends, f => (int)f["accountHeroId"] == nId).Count == 0)
			{
				JsonData friend = Simple(hero, "accountHeroId");
				friend["type"] = nType;
				friend["regTime"] = DateTime.Now.ToString("s");
				friends.Add(friend);
			}
			lists["FriendList"]["friends"] = friends;
			return Answer("friends", Members(friends, f => (int)f["type"] == nType));
		}

		/// <summary>The hero's values a friend or a party member shows, its id under the key given.</summary>
		static JsonData Simple(JsonData hero, string sIdKey)
		{
			JsonData simple = new JsonData();
			foreach (string sKey in new[] { "name", "heroId", "faceId", "level", "battlePower" })
			{
				if (hero.ContainsKey(sKey))
					simple[sKey] = hero[sKey];
			}
			simple[sIdKey] = hero["accountHeroId"];
			return simple;
		}

		static JsonData Empty()
		{
			JsonData array = new JsonData();
			array.SetJsonType(JsonType.Array);
			return array;
		}

		static JsonData Answer(string sKey, JsonData value)
		{
			JsonData answer = new JsonData();
			answer[sKey] = value;
			return answer;
		}

		/// <summary>A body or packet data's fields as JSON.</summary>
		static JsonData Json(object value)
		{
			return JsonMapper.ToObject(JsonMapper.ToJson(value));
		}

		/// <summary>The hero's bag, as the data's hero info holds it until the hero's first command.</summary>
		Bag BagOf(JsonData hero)
		{
			Bag bag;
			if (m_bags.TryGetValue(hero, out bag))
				return bag;

			bag = new Bag { Size = (int)hero["inventorySlotCount"] };
			JsonData slots = m_heroInfo["inventories"];
			for (int i = 0; i < slots.Count; i++)
			{
				JsonData slot = slots[i];
				bag.Slots[(int)slot["slotNo"]] = new PDInventorySlot { slotNo = (int)slot["slotNo"], inventoryItemType = (int)slot["inventoryType"],
					cm_itemId = (int)slot["cm_ItemId"], cm_count = (int)slot["cm_Count"], cm_owned = (bool)slot["cm_Owned"] };
			}
			JsonData gears = m_heroInfo["accountHeroGears"];
			for (int i = 0; i < gears.Count; i++)
			{
				if ((int)gears[i]["slotNo"] >= 0)
					bag.Slots[(int)gears[i]["slotNo"]] = Gear(Guid.Parse((string)gears[i]["accountHeroGearId"]), (int)gears[i]["slotNo"]);
			}
			JsonData worn = m_heroInfo["equipedGears"];
			for (int i = 0; i < worn.Count; i++)
				bag.Worn[(int)worn[i]["slotId"]] = Guid.Parse((string)worn[i]["accountHeroGearId"]);
			m_bags[hero] = bag;
			return bag;
		}

		/// <summary>The hero's warehouse, a bag of its own, as the data's hero info holds it until the hero's first command.</summary>
		Bag WarehouseOf(JsonData hero)
		{
			Bag warehouse;
			if (m_warehouses.TryGetValue(hero, out warehouse))
				return warehouse;

			warehouse = new Bag { Size = (int)hero["warehouseSlotCount"] };
			JsonData slots = m_heroInfo["warehouseSlotItems"];
			for (int i = 0; i < slots.Count; i++)
			{
				JsonData slot = slots[i];
				warehouse.Slots[(int)slot["slotNo"]] = new PDInventorySlot { slotNo = (int)slot["slotNo"], inventoryItemType = (int)slot["slotType"],
					cm_itemId = (int)slot["cm_ItemId"], cm_count = (int)slot["cm_Count"], cm_owned = (bool)slot["cm_Owned"] };
			}
			m_warehouses[hero] = warehouse;
			return warehouse;
		}

		static PDWarehouseSlot WarehouseSlot(PDInventorySlot slot)
		{
			return new PDWarehouseSlot { slotNo = slot.slotNo, warehouseItemType = slot.inventoryItemType, cm_itemId = slot.cm_itemId, cm_count = slot.cm_count,
				cm_owned = slot.cm_owned, eq_accountHeroGearId = slot.eq_accountHeroGearId };
		}

		static PDInventorySlot Gear(Guid gear, int nSlotNo)
		{
			return new PDInventorySlot { slotNo = nSlotNo, inventoryItemType = 1, eq_accountHeroGearId = gear, cm_count = 1 };
		}

		static PDInventorySlot Copy(PDInventorySlot slot)
		{
			return new PDInventorySlot { slotNo = slot.slotNo, inventoryItemType = slot.inventoryItemType, cm_itemId = slot.cm_itemId, cm_count = slot.cm_count,
				cm_owned = slot.cm_owned, eq_accountHeroGearId = slot.eq_accountHeroGearId };
		}

		/// <summary>A hero's bag: its slots by number (item type 1 a gear, 2 a stack of items), and the gears it wears by gear slot.</summary>
		class Bag
		{
			public readonly SortedDictionary<int, PDInventorySlot> Slots = new SortedDictionary<int, PDInventorySlot>();
			public readonly Dictionary<int, Guid> Worn = new Dictionary<int, Guid>();
			/// <summary>The bead slots the run filled, each with its bead's id (empty for one taken off a socket).</summary>
			public readonly Dictionary<int, Guid> Beads = new Dictionary<int, Guid>();
			/// <summary>The draws' warehouse: the draws kept there, by slot.</summary>
			public readonly SortedDictionary<int, PDPickWarehouseSlot> Draws = new SortedDictionary<int, PDPickWarehouseSlot>();
			public int Size;

			/// <summary>The first bead slot no bead fills.</summary>
			public int FreeBead()
			{
				int nSlotNo = 0;
				while (Beads.ContainsKey(nSlotNo))
					nSlotNo++;
				return nSlotNo;
			}

			/// <summary>The first free slot but the one given; -1 when none is.</summary>
			public int Free(int nBut)
			{
				for (int i = 0; i < Size; i++)
				{
					if (i != nBut && !Slots.ContainsKey(i))
						return i;
				}
				return -1;
			}

			/// <summary>Takes the count from the slot (a gear whole); returns the slot as it is now, empty (item type 0) or not.</summary>
			public PDInventorySlot Take(int nSlotNo, int nCount)
			{
				PDInventorySlot slot;
				if (Slots.TryGetValue(nSlotNo, out slot) && (slot.inventoryItemType != 2 || (slot.cm_count -= nCount) <= 0))
					Slots.Remove(nSlotNo);
				return Slots.TryGetValue(nSlotNo, out slot) ? Copy(slot) : new PDInventorySlot { slotNo = nSlotNo };
			}

			/// <summary>Takes the gear out; returns the slot it was in, -1 when it was not.</summary>
			public int TakeGear(Guid gear)
			{
				foreach (PDInventorySlot slot in Slots.Values)
				{
					if (slot.inventoryItemType == 1 && slot.eq_accountHeroGearId == gear)
					{
						Slots.Remove(slot.slotNo);
						return slot.slotNo;
					}
				}
				return -1;
			}

			/// <summary>Puts the count of the slot's content in its slot if free, else in the first free one; returns the slot.</summary>
			public int Put(PDInventorySlot slot, int nCount)
			{
				PDInventorySlot put = Copy(slot);
				put.cm_count = nCount;
				put.slotNo = slot.slotNo >= 0 && !Slots.ContainsKey(slot.slotNo) ? slot.slotNo : Free(-1);
				Slots[put.slotNo] = put;
				return put.slotNo;
			}

			/// <summary>
			/// Puts the count of the slot's item onto the slot that holds that item (owned alike), a gear or another item in the first
			/// free slot; returns the slot as it is now.
			/// </summary>
			public PDInventorySlot Stack(PDInventorySlot slot, int nCount)
			{
				foreach (PDInventorySlot held in Slots.Values)
				{
					if (slot.inventoryItemType == 2 && held.inventoryItemType == 2 && held.cm_itemId == slot.cm_itemId && held.cm_owned == slot.cm_owned)
					{
						held.cm_count += nCount;
						return Copy(held);
					}
				}
				PDInventorySlot free = Copy(slot);
				free.slotNo = -1;
				return Copy(Slots[Put(free, nCount)]);
			}

			/// <summary>Moves what the slots hold, in their order, to the first slots; returns them.</summary>
			public List<PDInventorySlot> Arrange()
			{
				List<PDInventorySlot> held = new List<PDInventorySlot>(Slots.Values);
				Slots.Clear();
				for (int i = 0; i < held.Count; i++)
				{
					held[i].slotNo = i;
					Slots[i] = held[i];
				}
				return held;
			}

			/// <summary>
			/// A reply's slot: one that holds something else moves to a free slot (as the reply says); one that holds that item
			/// already, or is free, takes it; an empty one (item type 0) empties it.
			/// </summary>
			public void Place(PDInventorySlot slot)
			{
				PDInventorySlot held;
				if (slot.inventoryItemType == 0)
				{
					Slots.Remove(slot.slotNo);
					return;
				}
				if (Slots.TryGetValue(slot.slotNo, out held) && (held.inventoryItemType != slot.inventoryItemType || held.cm_itemId != slot.cm_itemId || held.eq_accountHeroGearId != slot.eq_accountHeroGearId) && Free(-1) >= 0)
					slot.slotNo = Free(-1);
				Slots[slot.slotNo] = Copy(slot);
			}
		}

		/// <summary>Adds the account's heroes to the game server's web replies that carry them, and to a hero's info its kept main quest.</summary>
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
					m_bags.Remove(deleted);
					m_warehouses.Remove(deleted);
					m_guilds.Remove(deleted);
					m_lists.Remove(deleted);
					if (m_currentHero == deleted)
						m_currentHero = null;
					reply["deletedAccountHeroId"] = deleted["accountHeroId"];
					break;

				case "AccountHeroPacketInfo":
					JsonData hero = Find((int)request["accountHeroId"]);
					JsonData mainQuest;
					if (hero == null)
						NoSuchHero(reply);
					else
						reply["accountHeroInfo"]["accountHero"] = hero;
					// 완료로 넘어간 메인 퀘스트 (the main quest its completions moved the hero on to)
					if (hero != null && m_mainQuests.TryGetValue(hero, out mainQuest))
					{
						foreach (string sKey in mainQuest.Keys)
							reply["accountHeroInfo"][sKey] = mainQuest[sKey];
					}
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

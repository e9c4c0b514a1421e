/*
 * Client-side handlers for guild donations, guild buffs and the guild shop, game notices, world
 * buffs, hero stat refreshes, inventory slot changes and party dungeons. Each Send method fills a
 * command body and hands it to SendGenericCommand, which wraps it in a Photon operation request.
 * Each Response or Event method takes the server's reply, writes the new values into
 * Config.instance (mostly SelectedPlayCharacter and its Guild) and then tells _view to redraw.
 * Several handlers work out a gain as the server value minus the stored value, so they must read
 * before they overwrite. The buff receive pair shares m_nBuffId between request and response, and
 * the party dungeon handlers share InDungeonInfo.PartyInstanceId and each dungeon's
 * DungeonPartyList.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;

using Debug = UnityEngine.Debug;
using ExitGames.Client.Photon;

using WebCommon;

using UniqueValue = System.Int64;
using AccountId = System.Int64;
using PacketType = System.Int16;
using Result = System.Int32;

using UnityEngine;
using System.Text.RegularExpressions;

public partial class GameUIController
{
	/// <summary>
	/// Handles the water-of-life donation reply, which is donation entry 1 in
	/// GuildDonationEntryList. It shows the gained donations and guild points, then stores the new
	/// totals.
	/// </summary>
	public void ResponseGuildDonationWaterOfLife(ClientCommon.CommandBody.GuildDonationWaterOfLifeResponseBody guildDonationWaterOfLifeResponseBody)
	{
		// Both differences are taken against the values still held locally, so they must be
		// computed before the assignments below. For example, a stored count of 2 and a reply
		// count of 3 give 1, and stored points of 500 with a reply of 520 give 20.
		int water = guildDonationWaterOfLifeResponseBody.dailyGuildDonationCount - Config.instance.GuildDonationEntryList.Find(gd => gd.EntryId == 1).DonationCount;
		int point = guildDonationWaterOfLifeResponseBody.guildPoint - Config.instance.SelectedPlayCharacter.Guild.GuildPoint;

		// 생명의 물 기부를 완료되었습니다. \n\n 오늘 기부한 획수 : {0}\n 획득한 길드포인트 : {1}획득.
		UpdateInventorySlots(guildDonationWaterOfLifeResponseBody.changedInventorySlots);

		// The stored values are overwritten only after the differences above have been taken.
		// Reordering these lines would make both shown amounts zero.
		Config.instance.GuildDonationEntryList.Find(gd => gd.EntryId == 1).DonationCount = guildDonationWaterOfLifeResponseBody.dailyGuildDonationCount;
		Config.instance.SelectedPlayCharacter.Guild.GuildPoint = guildDonationWaterOfLifeResponseBody.guildPoint;
		Config.instance.SelectedPlayCharacter.Guild.Water = guildDonationWaterOfLifeResponseBody.guildWaterOfLife;
		// The toast shows the two differences, not the new totals.
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A27_TXT_217"], water, point));
		_view.UpdateGuildDonationWaterOfLife();
	}


	/// <summary>
	/// Requests a gold donation of nCount; the reply arrives in ResponseGuildDonationUnOwnGold.
	/// </summary>
	public void SendGuildDonationUnOwnGold(int nCount)
	{
		ClientCommon.CommandBody.GuildDonationUnOwnGoldCommandBody body = new GuildDonationUnOwnGoldCommandBody();
		body.count = nCount;
		SendGenericCommand(body, ClientCommandName.GuildDonationUnOwnGold, true, false);
	}


	/// <summary>
	/// Mirrors the water-of-life handler, but for donation entry 2, the character's gold and the
	/// guild's gold.
	/// </summary>
	public void ResponseGuildDonationUnOwnGold(ClientCommon.CommandBody.GuildDonationUnOwnGoldResponseBody guildDonationUnOwnGoldResponseBody)
	{
        int gold = guildDonationUnOwnGoldResponseBody.dailyGuildDonationCount - Config.instance.GuildDonationEntryList.Find(gd => gd.EntryId == 2).DonationCount;
		int point = guildDonationUnOwnGoldResponseBody.guildPoint - Config.instance.SelectedPlayCharacter.Guild.GuildPoint;

		// The character's gold is replaced by the reply's UnOwnGold value and is not adjusted by a
		// local difference.
		Config.instance.SelectedPlayCharacter.Gold = guildDonationUnOwnGoldResponseBody.UnOwnGold;

        Config.instance.GuildDonationEntryList.Find(gd => gd.EntryId == 2).DonationCount = guildDonationUnOwnGoldResponseBody.dailyGuildDonationCount;
		Config.instance.SelectedPlayCharacter.Guild.GuildPoint = guildDonationUnOwnGoldResponseBody.guildPoint;
		Config.instance.SelectedPlayCharacter.Guild.Gold = guildDonationUnOwnGoldResponseBody.guildUnOwnGold;
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A27_TXT_217"], gold, point));
		_view.UpdateGuildDonationUnOwnGold();
	}


	/// <summary>
	/// Asks the server for the guild's own buffs; the reply is applied by ResponseGuildOwnBuffInfo.
	/// </summary>
	public void SendGuildOwnBuffInfo()
	{
		ClientCommon.CommandBody.GuildOwnBuffInfoCommandBody body = new GuildOwnBuffInfoCommandBody();
		SendGenericCommand(body, ClientCommon.ClientCommandName.GuildOwnBuffInfo, true, false);
	}


	/// <summary>
	/// Stores the guild's gold and water, then copies each reported buff level into the matching
	/// GuildBuffList entry before redrawing.
	/// </summary>
	public void ResponseGuildOwnBuffInfo(ClientCommon.CommandBody.GuildOwnBuffInfoResponseBody guildOwnBuffInfoResponseBody)
	{
		ClientCommon.PacketData.PDGuildOwnBuff[] buff = guildOwnBuffInfoResponseBody.guildOwnBuffs;
		Config.instance.SelectedPlayCharacter.Guild.Gold = guildOwnBuffInfoResponseBody.guildUnOwnGold;
		Config.instance.SelectedPlayCharacter.Guild.Water = guildOwnBuffInfoResponseBody.guildWaterOfLife;

		for(int i = 0; i < buff.Length; ++i)
		{
			// Each buffId in the reply is expected to exist in GuildBuffList; Find returns null
			// for an unknown id, and setting Level on it would throw.
			Config.instance.GuildBuffList.Find(gb => gb.BuffId == buff[i].buffId).Level = buff[i].level;
		}

		_view.UpdateGuildOwnBuffInfo();
	}


	/// <summary>
	/// Sends a buff receive request and remembers the buff id, because the reply body does not
	/// carry it.
	/// </summary>
	public void SendGuildOwnBuffReceive(int nBuffId, int nLevel)
	{
		ClientCommon.CommandBody.GuildOwnBuffReceiveCommandBody body = new GuildOwnBuffReceiveCommandBody();
		// ResponseGuildOwnBuffReceive reads m_nBuffId, so it must be set before the send. If a
		// second request is sent before the first reply, the field holds the later id.
		m_nBuffId = nBuffId;
		body.buffId = nBuffId;
		body.level = nLevel;
		SendGenericCommand(body, ClientCommon.ClientCommandName.GuildOwnBuffReceive, true, false);
	}


	/// <summary>
	/// Applies a received guild buff using the id saved by SendGuildOwnBuffReceive. The level and
	/// remaining time come from the reply.
	/// </summary>
	public void ResponseGuildOwnBuffReceive(ClientCommon.CommandBody.GuildOwnBuffReceiveResponseBody guildOwnBuffReceiveResponseBody)
	{
		// Guild points are lowered locally by the buff's ConsumeGuildPoint instead of being taken
		// from the server. With 300 points and a cost of 50, the stored value becomes 250.
		Config.instance.SelectedPlayCharacter.Guild.GuildPoint -= Config.instance.GuildBuffList.Find(gb => gb.BuffId == m_nBuffId).ConsumeGuildPoint;
		Config.instance.SelectedPlayCharacter.SetGuildBuff(m_nBuffId, guildOwnBuffReceiveResponseBody.level, guildOwnBuffReceiveResponseBody.remainingTime);
		_view.UpdateGuildOwnBuffReceive();
	}


	/// <summary>
	/// Requests a level-up of one guild buff; only the buff id is sent.
	/// </summary>
	public void SendGuildOwnBuffLevelUp(int nBuffId)
	{
		ClientCommon.CommandBody.GuildOwnBuffLevelUpCommandBody body = new GuildOwnBuffLevelUpCommandBody();
		body.buffId = nBuffId;
		SendGenericCommand(body, ClientCommon.ClientCommandName.GuildOwnBuffLevelUp, true, false);
	}


	/// <summary>
	/// Stores the guild's remaining gold and water after the level-up and passes the new level
	/// straight to the view.
	/// </summary>
	public void ResponseGuildOwnBuffLevelUp(ClientCommon.CommandBody.GuildOwnBuffLevelUpResponseBody guildOwnBuffLevelUpResponseBody)
	{
		Config.instance.SelectedPlayCharacter.Guild.Gold = guildOwnBuffLevelUpResponseBody.guildUnOwnGold;
		Config.instance.SelectedPlayCharacter.Guild.Water = guildOwnBuffLevelUpResponseBody.guildWaterOfLife;
		
		_view.UpdateGuildOwnBuffLevelUp(guildOwnBuffLevelUpResponseBody.level);
	}


	/// <summary>
	/// Requests the guild shop list; the reply is handled by ResponseGuildProductList.
	/// </summary>
	public void SendGuildProductList()
	{
		ClientCommon.CommandBody.GuildProductListCommandBody body = new GuildProductListCommandBody();
		SendGenericCommand(body, ClientCommon.ClientCommandName.GuildProductList, true, false);
	}


	/// <summary>
	/// Stores the guild level, gold and water from the reply and hands the per-product counts to
	/// the view unchanged.
	/// </summary>
	public void ResponseGuildProductList(ClientCommon.CommandBody.GuildProductListResponseBody guildProductListResponseBody)
	{
		// 길드 레벨
		Config.instance.SelectedPlayCharacter.Guild.Level = guildProductListResponseBody.level;
		Config.instance.SelectedPlayCharacter.Guild.Gold = guildProductListResponseBody.guildUnOwnGold;
		Config.instance.SelectedPlayCharacter.Guild.Water = guildProductListResponseBody.guildWaterOfLife;

		_view.UpdateGuildProductList(guildProductListResponseBody.guildProductCounts);
	}


	/// <summary>
	/// Requests the purchase of one guild product by id.
	/// </summary>
	public void SendGuildProductBuy(int nProductId)
	{
		ClientCommon.CommandBody.GuildProductBuyCommandBody body = new GuildProductBuyCommandBody();
		body.productId = nProductId;
		SendGenericCommand(body, ClientCommon.ClientCommandName.GuildProductBuy, true, false);
	}


	/// <summary>
	/// Applies the purchased items to the inventory first, then sets guild points to the server
	/// total and passes the daily buy count to the view.
	/// </summary>
	public void ResponseGuildProductBuy(ClientCommon.CommandBody.GuildProductBuyResponseBody guildProductBuyResponseBody)
	{
		UpdateInventorySlots(guildProductBuyResponseBody.changedInventorySlots);

		Config.instance.SelectedPlayCharacter.Guild.GuildPoint = guildProductBuyResponseBody.guildPoint;

		_view.UpdateGuildProductBuy(guildProductBuyResponseBody.dailyBuyProductCount);
	} 


	/// <summary>
	/// Maps a failed purchase's return code to feedback. Any code other than 101 and 102 does
	/// nothing.
	/// </summary>
	public void GuildProductBuyFail(int nReturnCode)
	{
		switch(nReturnCode)
		{
		case 101:
			// 길드포인트가 부족합니다.
			GuildException();
			break;
		case 102:
			// 구입할 수 있는 최대 개수를 초과하였습니다.
			_view.DisplayToastMessage(Config.instance.Dic["A24_TXT_028"]);
			break;
		}
	}


	/// <summary>
	/// Each game notice goes to two places: a color-stripped copy is posted as a system chat
	/// message, and the original text, tags included, goes to the view's system message display.
	/// </summary>
	public void EventGameNotice(ClientCommon.ServerEventBody.SEBGameNoticeEventBody eventBody)
	{
		for(int i = 0; i < eventBody.gameNotices.Length; ++i)
		{
			string _gameNotice = eventBody.gameNotices[i];
			string _gameNoticeChat = eventBody.gameNotices[i];

			// Matches an opening Unity rich-text color tag such as <color=#ff0000>; the lazy \w+?
			// stops at the first closing bracket.
			string _replaceStr = "\\<color=#\\w+?\\>";
			MatchCollection mc = Regex.Matches(_gameNotice, _replaceStr);
			// Regex.Replace removes every match at once, so after the first pass the text holds no
			// more opening tags. The result is the same as a single replace, and with no matches
			// the loop body never runs.
			foreach(Match m in mc)
			{
				_gameNoticeChat = Regex.Replace(_gameNoticeChat, _replaceStr, string.Empty);
			}
			// Closing </color> tags are removed separately, even when no opening tag was found.
			_replaceStr = "\\<\\/color\\>";
			_gameNoticeChat = Regex.Replace(_gameNoticeChat, _replaceStr, string.Empty);

			// The chat entry gets an empty item array so that code reading ChatItemList never sees
			// null.
			Chat _chat = new Chat();
			_chat.ChatType = ChatType.SystemMessage;
			_chat.Message = _gameNoticeChat;
			_chat.ChatItemList = new PDChatItem[0];
			EventChat(_chat);

			// The view gets the unstripped text, so colors still show there.
			_view.EventSystemMessage(_gameNotice);
		}
	}


	/// <summary>
	/// Applies the world buff rate only for the entry whose heroId matches the selected character.
	/// Later entries are skipped after the first match, and with no match nothing changes.
	/// </summary>
	public void EventWorldBuffUpdated(ClientCommon.ServerEventBody.SEBWorldBuffUpdatedEventBody eventBody)
	{
		for(int i = 0; i < eventBody.worldBuffs.Length; ++i)
		{
			if(Config.instance.SelectedPlayCharacter.CharacterId == eventBody.worldBuffs[i].heroId)
			{
				// Passes the entry's rate with 100f as the second argument to SetValue.
				Config.instance.SelectedPlayCharacter.WorldBuff.SetValue(eventBody.worldBuffs[i].rate, 100f);
				break;
			}
		}
	}


	/// <summary>
	/// Refreshes the selected character from a full hero packet and then runs UpdateMyInfo, which
	/// needs the level from before the update.
	/// </summary>
	public void UpdateAccountHero(ClientCommon.PacketData.PDAccountHero accountHero)
	{
		// Captured before either Update call so that UpdateMyInfo can compare the old and new
		// TotalLevel.
		int lastTotalLevel = Config.instance.SelectedPlayCharacter.TotalLevel;

		Config.instance.SelectedPlayCharacter.MyAccountHero.Update(accountHero);

		// Most values come from the packet, but the inventory slot count, warehouse slot count and
		// the HP/MP update times are passed back from the character itself. The times are
		// formatted as yyyy-MM-dd HH:mm:ss strings, so those fields keep their local values.
		Config.instance.SelectedPlayCharacter.Update(accountHero.accountHeroId,
            													 accountHero.heroId,
                                                                 accountHero.faceId,
                                                                 accountHero.name,
                                                                 accountHero.level,
                                                                 accountHero.exp,
                                                                 accountHero.achievePoint,
                                                                 accountHero.famePoint,
                                                                 accountHero.tradition,
                                                                 accountHero.gold,
                                                                 accountHero.owndGold,
                                                                 Config.instance.SelectedPlayCharacter.InventorySlotCount,
																 accountHero.hp,
                                                                 accountHero.mp,
                                                                 Config.instance.SelectedPlayCharacter.HpUpdateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                                                 Config.instance.SelectedPlayCharacter.MpUpdateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                                                 accountHero.strength,
                                                                 accountHero.stamina,
                                                                 accountHero.agility,
                                                                 accountHero.intelligence,
                                                                 accountHero.maxHP,
                                                                 accountHero.maxMP,
                                                                 accountHero.hpRecovery,
                                                                 accountHero.mpRecovery,
                                                                 accountHero.physicalOffense,
                                                                 accountHero.magicalOffense,
                                                                 accountHero.physicalDefense,
                                                                 accountHero.magicalDefense,
                                                                 accountHero.accuracy,
                                                                 accountHero.dodge,
                                                                 accountHero.critical,
                                                                 accountHero.block,
                                                                 accountHero.attackSpeed,
                                                                 accountHero.moveSpeed,
                                                                 accountHero.statStrength,
                                                                 accountHero.statStamina,
                                                                 accountHero.statAgility,
                                                                 accountHero.statIntelligence,
                                                                 accountHero.statPoint,
                                                                 accountHero.statAutoDistribution,
                                                                 accountHero.magicPowder,
                                                                 accountHero.fameId,
                                                                 accountHero.fameTitleKey,
                                                                 accountHero.achieveId,
                                                                 accountHero.achieveTitleKey,
                                                                 Config.instance.SelectedPlayCharacter.WarehouseSlotCount,
                                                                 accountHero.starEssense,
                                                                 accountHero.ownDia,
                                                                 accountHero.beadPowder,
                                                                 accountHero.pkPoint,
                                                                 accountHero.heart
				                                                );

		// Runs after both updates, so TotalLevel already holds the new value.
		UpdateMyInfo(lastTotalLevel);
	}


	/// <summary>
	/// Redraws the hero's UI after a stat refresh, and runs level-up side effects only when the
	/// level actually rose.
	/// </summary>
	protected void UpdateMyInfo(int nLastTotalLevel)
	{
		// The level-up block needs a live InGameController and a strictly higher TotalLevel. For
		// example, going from 10 to 11 enters it, while an update that keeps 10 skips it.
		if (InGameController.Inst != null && nLastTotalLevel < Config.instance.SelectedPlayCharacter.TotalLevel)
		{
			if (Config.instance.UseTapjoy())
			{
				TapjoyUnity.Tapjoy.SetUserLevel (Config.instance.SelectedPlayCharacter.TotalLevel);				
			}
			InGameController.Inst.PlayLevelupEffect(InGameController.Inst.PlayerId);
			_view.UpdateMenuActivationByLevel();
			_view.UpdateCharacterButton();

			if(Config.instance.CurrentMode == GameMode.World)
			{
				PlayerInfo();
			}

			_view.StartHelpMessage(HelpGroup.HeroLevelUp);
		}

		_view.SetLevel();
		_view.SetExperience();
		// Battle power is redrawn only while m_bChapterComplete is false; every other refresh
		// below runs on every call.
		if(!m_bChapterComplete)
		{
			_view.DisplayBattlePower();
			_view.SetBattlePower();
		}
		_view.SetHP();
		_view.SetFP();
		_view.UpdateHeroSkills();

		_view.UpdatePlayerHUD();

		_view.UpdateSkillPopup();
		_view.OnUpdateMainQuest();
	}

	/// <summary>
	/// Builds a client HeroGear from a gear packet by copying its fields one to one, then fills the
	/// socket and rune lists.
	/// </summary>
	private HeroGear MakeHeroGear(PDAccountHeroGearEx heroGearEx)
	{
		HeroGear heroGear = new HeroGear()
		{
			AccountHeroGearId 		= heroGearEx.id.ToString(),
			GearId 					= heroGearEx.gearId,
			Grade 					= heroGearEx.grade,
			Owned 					= heroGearEx.owned,
			Identified 				= heroGearEx.identified,
			EnchantLevel 			= heroGearEx.enchantLevel,
			ElementalId 			= heroGearEx.elemental,
			ElementalLevel 			= heroGearEx.elementalLevel,
			SocketCount 			= heroGearEx.sockets.Length,
			Strength 				= heroGearEx.strength,
			Agility 				= heroGearEx.agility,
			Stamina 				= heroGearEx.stamina,
			Intelligence 			= heroGearEx.intelligence,
			MaxHp 					= heroGearEx.maxHP,
			MaxMp 					= heroGearEx.maxMP,
			PhysicalOffense 		= heroGearEx.physicalOffense,
			MagicalOffense 			= heroGearEx.magicalOffense,
			PhysicalDefense 		= heroGearEx.physicalDefense,
			MagicalDefense 			= heroGearEx.magicalDefense,
			Accuracy 				= heroGearEx.accuracy,
			Dodge 					= heroGearEx.dodge,
			Critical 				= heroGearEx.critical,
			Block 					= heroGearEx.block,
			AttackSpeed 			= heroGearEx.attackSpeed,
			MoveSpeed 				= heroGearEx.moveSpeed,
			EquipRequirementIgnored = heroGearEx.equipRequirementIgnored,
			PhysicalOffenseAmp      = heroGearEx.physicalOffenseAmp,
			MagicalOffenseAmp       = heroGearEx.magicalOffenseAmp,
			PhysicalDefenseAmp      = heroGearEx.physicalDefenseAmp,
			MagicalDefenseAmp       = heroGearEx.magicalDefenseAmp,
			HpAmp                   = heroGearEx.hpAmp,
			OptStrength             = heroGearEx.optStrength,
			OptAgility              = heroGearEx.optAgility,
			OptIntelligence         = heroGearEx.optIntelligence,
			OptStamina              = heroGearEx.optStamina,
			OptMaxHp                = heroGearEx.optMaxHP,
			OptMaxMp                = heroGearEx.optMaxMP,
			OptPhysicalOffense      = heroGearEx.optPhysicalOffense,
			OptMagicalOffense       = heroGearEx.optMagicalOffense,
			OptPhysicalDefense      = heroGearEx.optPhysicalDefense,
			OptMagicalDefense       = heroGearEx.optMagicalDefense,
			OptAccuracy             = heroGearEx.optAccuracy,
			OptDodge                = heroGearEx.optDodge,
			OptCritical             = heroGearEx.optCritical,
			OptBlock                = heroGearEx.optBlock,
			OptAttackSpeed          = heroGearEx.optAttackSpeed,
			OptMoveSpeed            = heroGearEx.optMoveSpeed,
			OptPhysicalOffenseAmp   = heroGearEx.optPhysicalOffenseAmp,
			OptMagicalOffenseAmp    = heroGearEx.optMagicalOffenseAmp,
			OptHpAmp                = heroGearEx.optHPAmp,
			OptMpAmp                = heroGearEx.optMPAmp,
			OptHpPerSecond          = heroGearEx.optHPPerSecond,
			OptMpPerSecond          = heroGearEx.optMPPerSecond,
			OptHpPerHit             = heroGearEx.optHPPerHit,
			OptMpPerHit             = heroGearEx.optMPPerHit,
			OptAddDamage            = heroGearEx.optAdditionalDamage,
			OptDamageReduction      = heroGearEx.optDamageReduction,
			OptDamageReflex         = heroGearEx.optDamageReflection,
			OptAllStat              = heroGearEx.optAllStat,
			OptPhysicalDefenseAmp   = heroGearEx.optPhysicalDefenseAmp,
			OptMagicalDefenseAmp    = heroGearEx.optMagicalDefenseAmp,
			BlessStrength           = heroGearEx.blessingStrength,
			BlessAgility            = heroGearEx.blessingAgility,
			BlessIntelligence       = heroGearEx.blessingIntelligence,
			BlessStamina            = heroGearEx.blessingStamina,
			BlessCritical           = heroGearEx.blessingCritical,
			SkillDegree             = heroGearEx.skillDegree,
			AttrEnchantLevel        = heroGearEx.attrEnchantLevel
		};

		// Only sockets holding an item (itemId above 0) become HeroGearSocket entries, while
		// SocketCount above counts all sockets. A gear with 3 sockets and 1 filled gets
		// SocketCount 3 and one list entry.
		for (int i = 0; i < heroGearEx.sockets.Length; ++i)
		{
			PDSocket socket = heroGearEx.sockets[i];
			if (socket.itemId > 0)
			{
				heroGear.HeroGearSocketList.Add
				(
					new HeroGearSocket
					(
						socket.no,
						socket.itemId
					)
				);
			}
		}

		// Every rune is added, each tagged with the gear's id as a string, the same form used for
		// AccountHeroGearId.
		for (int i = 0; i < heroGearEx.runes.Length; ++i)
		{
            heroGear.HeroGearRuneList.Add(new HeroGearRune(heroGearEx.id.ToString(), heroGearEx.runes[i].id, heroGearEx.runes[i].value));
		}

		return heroGear;
	}


	/// <summary>
	/// Merges server slot changes into the character's inventory by slot type: 0 empties the slot,
	/// 1 holds gear, and 2 holds counted items. It shows gain toasts and collects items for the use
	/// popup. Other type values only trigger the slot redraw.
	/// </summary>
	public void UpdateInventorySlots(ClientCommon.PacketData.PDInventorySlot[] changedInventorySlots, List<HeroGear> gearList = null, bool bUsePopup = true)
	{
		HeroGear heroGear = null;

		// A null array returns before MarbleInventorySlotList is cleared, so that list keeps the
		// previous call's contents.
		if (changedInventorySlots == null)
		{
			return;
		}

		// The popup list is rebuilt on every call, while GearInventorySlotList is only appended to
		// here.
		MarbleInventorySlotList.Clear();

		for (int i = 0; i < changedInventorySlots.Length; ++i)
		{
			ClientCommon.PacketData.PDInventorySlot inventorySlot = changedInventorySlots[i];
			// RemoveAll drops every slot with that number, so duplicates are cleared too.
			if (inventorySlot.inventoryItemType == 0)
			{
				Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(a => a.SlotNo == inventorySlot.slotNo);
			}
			else if (inventorySlot.inventoryItemType == 1)
			{
					// The old slot at this number is removed before the gear is looked up, so the
					// search below no longer sees whatever was there.
					InventorySlot deleteSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == inventorySlot.slotNo);
					
					if(deleteSlot != null)
					{
						Config.instance.SelectedPlayCharacter.InventoryList.Remove(deleteSlot);
					}
				// Reset on each gear entry so that a gear from an earlier iteration is never
				// reused.
				heroGear = null;
				if(gearList != null)
				{
					heroGear = gearList.Find(gl => gl.AccountHeroGearId == inventorySlot.eq_accountHeroGearId.ToString());
				}

				// Gear not found in gearList is looked up in the existing inventory, which means
				// it is being moved rather than gained. The toast is shown only for gear found in
				// gearList. The inventory lookup skips slots whose SlotItem is not HeroGear.
				if(heroGear == null)
				{
                   	// Relies on the gear being in gearList or in some other inventory slot. If it
                   	// is in neither, Find returns null and reading SlotItem throws.
                   	heroGear = (HeroGear)Config.instance.SelectedPlayCharacter.InventoryList.Find(il => il.SlotItem is HeroGear && ((HeroGear)il.SlotItem).AccountHeroGearId == inventorySlot.eq_accountHeroGearId.ToString()).SlotItem;
				}
				else
				{
					_view.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_121"], heroGear.ItemName.ToString(), 1));
				}
					
						InventorySlot slot = new InventorySlot()
						{
							SlotNo = inventorySlot.slotNo,
							SlotItemType = inventorySlot.inventoryItemType,
							SlotItem = heroGear,
							Count = 1,
						};
						
						Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);

                // Only gear the character's TotalLevel can meet is added to GearInventorySlotList;
                // higher-level gear still enters the inventory.
                if (heroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
				{
						GearInventorySlotList.Add(slot);
				}
            }
			else if (inventorySlot.inventoryItemType == 2)
			{
				// The gained amount is worked out against the old slot before that slot is
				// replaced.
				InventorySlot findSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == inventorySlot.slotNo);
				int nCount = -1;
				if(findSlot != null)
				{
					int itemId = findSlot.SlotItemId;

					Config.instance.SelectedPlayCharacter.InventoryList.Remove(findSlot);
					// The same item means only the increase counts; a different item or an empty
					// slot counts the full new amount. For example, 5 becoming 8 gives 3, and a
					// new item with count 4 gives 4.
					if(itemId == inventorySlot.cm_itemId)
					{
						nCount = inventorySlot.cm_count - findSlot.Count;
					}
					else
					{
						nCount = inventorySlot.cm_count;
					}
				}
				else
				{
					nCount = inventorySlot.cm_count;
				}

				// The slot is always rebuilt from the packet with the server's full count, not the
				// difference.
				findSlot = new InventorySlot()
				{
					SlotNo = inventorySlot.slotNo,
					SlotItemType = inventorySlot.inventoryItemType,
					SlotItem = new HeroItem()
					{
						ItemId = inventorySlot.cm_itemId,
						Owned = inventorySlot.cm_owned,
					},
					Count = inventorySlot.cm_count,
				};

				Config.instance.SelectedPlayCharacter.InventoryList.Add(findSlot);
				// Only a positive gain produces a log line and a toast, so using up items or a
				// count that stays the same shows nothing.
				if(nCount > 0)
				{
					UnityEngine.Debug.Log(string.Format(Config.instance.Dic["A07_TXT_121"], Config.instance.ItemList.Find(a => a.ItemId == inventorySlot.cm_itemId).Name.ToString(), nCount));
					_view.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_121"], Config.instance.ItemList.Find(a => a.ItemId == inventorySlot.cm_itemId).Name.ToString(), nCount));
				}

				// The slot item was just created as a HeroItem, so this cast always succeeds here.
				HeroItem item = findSlot.SlotItem as HeroItem;
				if(bUsePopup && IsItemUsePopup(item.Item.ItemType))
				{
					MarbleInventorySlotList.Add(findSlot);
				}

				// These two item ids also refresh the character button.
				if(item.ItemId == 27001 || item.ItemId == 27002)
				{
					_view.UpdateCharacterButton();
				}
			}

			// Every changed slot is redrawn, whatever its type.
			_view.UpdateInventorySlot(inventorySlot.slotNo);
		}
	}

	/// <summary>
	/// Only type 1 acts, creating a cursed dock dungeon with the character's battle power; types 2
	/// and 3, and any other value, do nothing.
	/// </summary>
	public void AutoEnterPartyDungeon(int nType)
	{
		switch(nType)
		{
		case 1:
			SendCursedDockCreate(true,Config.instance.SelectedPlayCharacter.BattlePower);
			break;
		case 2:
			break;
		case 3:
			break;
		}
	}

	/// <summary>
	/// Shows a toast with 0 and ToastPosition.Center as the fixed extra arguments.
	/// </summary>
	public void DisplayToastMessage(string sMessage)
	{
		_view.DisplayToastMessage(sMessage, 0, ToastPosition.Center);
	}


	/// <summary>
	/// Wraps a command body in a Photon CommandRequest operation and sends it on Channel.Base, with
	/// the reliability and encryption flags passed straight through.
	/// </summary>
	public void SendGenericCommand(ClientCommon.Body body, ClientCommon.ClientCommandName Name, bool bReliable = true, bool bEncrypt = false)
	{
		// The command layout puts the name as a short under key 0, a long 0 under key 1 and the
		// serialized body under key 2. The server side reads these keys, so they must stay as they
		// are.
		Dictionary<byte, object> data = new Dictionary<byte, object>
		{
			{ (byte)1, (long)0					},
			{ (byte)0, (short)Name				},
			{ (byte)2, Body.SerializeRaw(body)	}
		};

		OperationRequest op = new OperationRequest()
		{
			OperationCode = (byte)OperationCode.CommandRequest,
			Parameters = data,
		};

		// Sending goes through the PhotonEngine singleton, so it must exist when any Send method
		// runs.
		PhotonEngine.Instance.SendOp(op, bReliable, Channel.Base, bEncrypt);
	}


	/// <summary>
	/// Like SendGenericCommand but for one-way notifications, using the NotificationRequest
	/// operation code.
	/// </summary>
	public void SendGenericEvent(ClientCommon.Body body, ClientCommon.ClientEventName Name, bool bReliable = true, bool bEncrypt = false)
	{
		// Events carry the body under key 1 and have no key 2, unlike commands.
		Dictionary<byte, object> data = new Dictionary<byte, object>
		{
			{ (byte)0, (short)Name				},
			{ (byte)1, Body.SerializeRaw(body)	}
		};

		OperationRequest op = new OperationRequest
		{
			OperationCode = (byte)OperationCode.NotificationRequest,
			Parameters = data,
		};

		PhotonEngine.Instance.SendOp(op, bReliable, Channel.Base, bEncrypt);
	}


	/// <summary>
	/// Requests the guild dungeon list; the reply goes straight to the view.
	/// </summary>
	public void SendGuildDungeonList()
	{
		ClientCommon.CommandBody.GuildDungeonListCommandBody body = new GuildDungeonListCommandBody();
		SendGenericCommand(body, ClientCommon.ClientCommandName.GuildDungeonList, true, false);
	}


	/// <summary>
	/// Passes the body and return code to the view without changing any local state.
	/// </summary>
	public void ResponseGuildDungeonList(ClientCommon.CommandBody.GuildDungeonListResponseBody body, int returnCode)
	{
		_view.UpdateGuildDungeonList(body, returnCode);
	}


	public void SendGuildDungeonInfo(int dungeonId)
	{
		ClientCommon.CommandBody.GuildDungeonInfoCommandBody body = new GuildDungeonInfoCommandBody();
		body.dungeonId = dungeonId;
		SendGenericCommand(body, ClientCommon.ClientCommandName.GuildDungeonInfo, true, false);
	}


	/// <summary>
	/// Like the list reply, this only forwards the dungeon info to the view.
	/// </summary>
	public void ResponseGuildDungeonInfo(ClientCommon.CommandBody.GuildDungeonInfoResponseBody body, int returnCode)
	{
		_view.UpdateGuildDungeonInfo(body, returnCode);
	}


	/// <summary>
	/// No server command is sent here. The dungeon's scene is looked up locally and loaded through
	/// the view's LoadScene coroutine, started by name.
	/// </summary>
	public void SendGuildDungeonEnter(int dungeonId)
	{
		// An id missing from GuildDungeonList makes Find return null, and reading SceneName would
		// then throw.
		string sceneName = Config.instance.GuildDungeonList.Find(match => match.DungeonId == dungeonId).SceneName;
		_view.StartCoroutine("LoadScene", sceneName);
	}

	//+++++++++++ Create Party Dungeon +++++++++++
	public void ResponseFallenCityCreate(ClientCommon.CommandBody.FallenCityCreateResponseBody body, int returnCode)
	{
		// Any result other than success leaves all local state untouched.
		if(returnCode != ResultCode.SUCCESS)
			return;

		//파티 던전 목록 시간의 시작 값을 가와야 하는이유 30초 지났다고해서 무작정 보낼수없따
		Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.lastAdvertisementTime;
		
		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location	= PlayerLocation.PartyDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId	= 1; // 폴른시티 1, 안유던전 2, 비밀의방 3
		Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId	= body.instanceId;

		// The new party uses the creator's id and name as master, the _requiredBattlePower field
		// as its requirement and a member count of 1. The creator is then added as its only
		// member.
		Config.instance.FallenCity.DungeonPartyList.Add(new DungeonParty(body.instanceId, body.myAccountHero.accountHeroId, body.myAccountHero.name, _requiredBattlePower, 1));
		// Find returns the first party with this instance id, which is the one just added unless
		// an older entry has the same id.
		Config.instance.FallenCity.DungeonPartyList.Find(match => match.InstanceId == body.instanceId).MemberList.Add(body.myAccountHero);

		_view.UpdateFallenCityCreate(body, returnCode); // 2015.01.28
	}


	/// <summary>
	/// Return codes 1, 101, 102 and 103 do nothing. Any other code with a body updates the dungeon
	/// state and party members and then notifies the view.
	/// </summary>
	public void ResponseFallenCityEnter(ClientCommon.CommandBody.FallenCityEnterResponseBody body, int returnCode)
	{
		switch(returnCode)
		{
		case 1:
			break;

		case 101:
			break;

		case 102:
			break;

		case 103:
			break;

		default:
			// A null body on those other codes returns without touching state or notifying the
			// view.
			if(body == null)
			{
				return;
			}

			//파티 던전 목록 시간의 시작 값을 가와야 하는이유 30초 지났다고해서 무작정 보낼수없따
			Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.lastAdvertisementTime;

			Config.instance.SelectedPlayCharacter.InDungeonInfo.Location				= PlayerLocation.PartyDungeon;
            Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId				= 1; // 폴른시티 1, 안유던전 2, 비밀의방 3
            Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel  = body.masterId;
			Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);		// Ready 체크 초기화			



			// The party is found by the PartyInstanceId already stored, which this method does not
			// set, so it must match an entry in DungeonPartyList or party will be null.
			DungeonParty party = Config.instance.FallenCity.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
			party.MemberList.Clear();
			for(int i = 0; i < body.members.Length; ++i)
			{
				party.MemberList.Add(body.members[i]);
			}
			// The member list is rebuilt from the server's members with the character's own hero
			// added last.
			party.MemberList.Add(body.myAccountHero);

			
			_view.UpdateFallenCityEnter(body, returnCode); 
			break;
		}
	}


	/// <summary>
	/// Codes 1 and 101 return at once. Any other code clears the stored party instance and ready
	/// flag before the view is told.
	/// </summary>
	public void ResponseFallenCityExit(ClientCommon.CommandBody.FallenCityExitResponseBody body, int returnCode)
	{
		switch(returnCode)
		{
		case 1:
		case 101:
			return;
	
		default:
			// Zero is written as the party instance id when the character leaves.
			Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = 0;			
			Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);		// Ready 체크 초기화			
			_view.UpdateFallenCityExit(body, returnCode);
			break;
		}
	}
	//----------- Create Party Dungeon -----------

	//+++++++++++ Find Party Dungeon +++++++++++
	public void ResponseFallenCityList(ClientCommon.CommandBody.FallenCityListResponseBody body, int returnCode)
	{
		// The list is only replaced on success, and the whole local list is rebuilt from the
		// reply.
		if(returnCode != ResultCode.SUCCESS)
			return;

		UnityEngine.Debug.Log("Create Party Dungeon Menber");
		// Clearing drops every party added earlier, including ones added by
		// ResponseFallenCityCreate.
		Config.instance.FallenCity.DungeonPartyList.Clear();
		for(int i = 0; i < body.items.Length; ++i)
		{
			PDPartyDungeonListItem item = body.items[i];
			Config.instance.FallenCity.DungeonPartyList.Add(new DungeonParty(item.instanceId, item.masterId, item.masterName, item.requiredBattlePower, item.memberCount));
		}

		_view.UpdateFallenCityList(body, returnCode); // 2015.01.28
		// Runs after the list update, on every successful reply.
		_view.SetForcedJoinPartyDungeon(true);
	}

	//----------- Find Party Dungeon -----------


	//+++++++++++ Create Secret Chamber +++++++++++
	public void ResponseSecretChamberCreate(ClientCommon.CommandBody.SecretChamberCreateResponseBody body, int returnCode)
	{
		// Same pattern as ResponseFallenCityCreate, but the party goes into the SecretChamber
		// list.
		if(returnCode != ResultCode.SUCCESS)
		{
			return;
		}
		Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.lastAdvertisementTime;
		

		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location		= PlayerLocation.PartyDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId		= 1; // 폴른시티 1, 안유던전 2, 비밀의방 3
		Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId	= body.instanceId;

		// The creator becomes master and sole member, with _requiredBattlePower as the
		// requirement.
		Config.instance.SecretChamber.DungeonPartyList.Add(new DungeonParty(body.instanceId, body.myAccountHero.accountHeroId, body.myAccountHero.name, _requiredBattlePower, 1));
		Config.instance.SecretChamber.DungeonPartyList.Find(match => match.InstanceId == body.instanceId).MemberList.Add(body.myAccountHero);

		_view.UpdateSecretChamberCreate(body, returnCode);
	}


	/// <summary>
	/// Mirrors ResponseFallenCityEnter for the secret chamber: codes 1 and 101 to 103 do nothing,
	/// and other codes with a body rebuild the party members.
	/// </summary>
	public void ResponseSecretChamberEnter(ClientCommon.CommandBody.SecretChamberEnterResponseBody body, int returnCode)
	{
		switch(returnCode)
		{
		case 1:
			break;

		case 101:
			break;

		case 102:
			break;

		case 103:
			break;

		default:

			if(body == null)
			{
				return;
			}

			//파티 던전 목록 시간의 시작 값을 가와야 하는이유 30초 지났다고해서 무작정 보낼수없따
			Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.lastAdvertisementTime;
			
			// The party is looked up by the already stored PartyInstanceId before the location
			// fields below are written; a missing entry leaves party null.
			DungeonParty party = Config.instance.SecretChamber.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
			Config.instance.SelectedPlayCharacter.InDungeonInfo.Location				= PlayerLocation.PartyDungeon;
            Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId				= 1; // 폴른시티 1, 안유던전 2, 비밀의방 3
            Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel  = body.masterId;
			Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);		// Ready 체크 초기화			



			// The server's members are listed first and the character's own hero is appended last.
			party.MemberList.Clear();
			for(int i = 0; i < body.members.Length; ++i)
			{
				party.MemberList.Add(body.members[i]);
			}
			party.MemberList.Add(body.myAccountHero);

			_view.UpdateSecretChamberEnter(body, returnCode); 
			break;
		}
	}


	/// <summary>
	/// Codes 1 and 101 return at once; any other code clears the party instance and ready flag and
	/// notifies the view.
	/// </summary>
	public void ResponseSecretChamberExit(ClientCommon.CommandBody.SecretChamberExitResponseBody body, int returnCode)
	{
		switch(returnCode)
		{
        case 1:
        case 101:
			return;
	
		default:
			// Zero marks that the character is no longer in a party instance.
			Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = 0;
			Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);		// Ready 체크 초기화			
			_view.UpdateSecretChamberExit(body, returnCode);
			break;
		}
	}

	//----------- Create Secret Chamber -----------
}

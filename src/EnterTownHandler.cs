/*
 * Applies the server's reply to entering the town by decoding a hero login body from the response
 * and copying its values into the shared Config.instance state. Most values go onto the selected
 * play character and onto the various dungeon, event and reward catalogs. Remaining-time values
 * from the server become absolute end times by adding Time.realtimeSinceStartup, so later code can
 * compare them with Unity's local clock. Several reward catalogs are reset first and then flagged
 * from id lists in the body. The controller receives the players, monsters and drop objects
 * partway through, and UI refreshes and tracking events follow once the state is filled in.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ExitGames.Client.Photon;


/// <summary>
/// Handler for the enter-town reply. It keeps no state of its own beyond the controller whose view
/// and town scene it updates.
/// </summary>
public class EnterTownHandler : PhotonOperationHandler
{
	/// <summary>
	/// Controller passed in at construction. When it is null, the response body is never decoded
	/// and nothing is applied.
	/// </summary>
	private InGameController _controller;

	/// <summary>
	/// Passes null to the base constructor and keeps the controller for OnHandleResponse.
	/// </summary>
	public EnterTownHandler(InGameController controller) : base(null)
	{
		_controller = controller;
	}
	
	/// <summary>
	/// Fixed operation code of 0 reported by this handler.
	/// </summary>
	public override byte	Code
	{
		get { return 0; }
	}
	
	/// <summary>
	/// Does the whole state update in one pass. Steps are ordered so a value is stored before the
	/// UI call that shows it, for example PvpModeId before UpdatePvpModeButton and Fp before SetFP.
	/// </summary>
	public override void	OnHandleResponse(OperationResponse response)
	{
		// Logs the return code and debug message for every response, including ones that carry no
		// body.
		Debug.Log ("EnterTownHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
			
		// Parameter key 2 carries the serialized body bytes. When it is null, the handler stops
		// after logging.
		if (response.Parameters[(byte)2] != null)
		{
			// Both the body and a controller are needed. The controller's view is cast to InGame
			// for each gameUI call below.
			if (_controller != null)
			{
				// Deserializes the raw byte array into HeroLoginResponseBody, and every later step
				// reads from this single body instance.
				HeroLoginResponseBody body = (HeroLoginResponseBody)Body.DeserializeRaw<HeroLoginResponseBody>((byte[])response.Parameters[(byte)2]);
				
				(_controller.ControlledView as InGame).gameUI.ClearToastQueue(ToastPosition.Center);
				
				Config.instance.SelectedPlayCharacter.VIPLevel = body.vipLevel;
				Config.instance.SelectedPlayCharacter.Dia = body.dia;
				Config.instance.SelectedPlayCharacter.TotalPurchasedDia = body.totalPurchasedDia;
				Config.instance.SelectedPlayCharacter.VIPPoint = body.vipPoint;
				Config.instance.SelectedPlayCharacter.PvpModeId = body.pvpModeId;
				
				// Also writes the PvP mode id to PlayerPrefs under "FieldPvpModeId", so the value
				// outlives the current session on this device.
				PlayerPrefs.SetInt("FieldPvpModeId", body.pvpModeId);
				
				Config.instance.SelectedPlayCharacter.PkPoint = body.pkPoint;
				(_controller.ControlledView as InGame).gameUI.UpdatePvpModeButton();
				Config.instance.SelectedPlayCharacter.SmallPotionPrefered = body.smallPotionPrefered;
				
				// Only continents with at least one story dungeon get the play-count array, and
				// each such continent receives the same full array from the body.
				for (int i = 0; i < Config.instance.ContinentList.Count; ++i)
				{
					if (Config.instance.ContinentList[i].StoryDungeonList.Count > 0)
					{
						Config.instance.ContinentList[i].SetStoryDungeonCount(body.storyDungeonPlayCounts);
					}
				}
				
				// Replaces the field-of-honor object with a fresh instance on every entry,
				// dropping whatever the previous one held.
				Config.instance.FieldOfHonor = new EXFieldOFHonor();
				
				// Only the first entry of the exp and gold dungeon lists receives play counts, so
				// each list must hold at least one element for these lines to run.
				Config.instance.ExpDungeonList[0].SetExpDungeonCount(body.expDungeonPlayCount);
				Debug.Log ("expDungeonPlayCountOfLastDate : " + body.expDungeonPlayCountOfLastDate);
				Config.instance.ExpDungeonList[0].PlayCountOfLastDate = body.expDungeonPlayCountOfLastDate;
				
				Config.instance.GoldDungeonList[0].SetGoldDungeonPlayCount(body.goldDungeonPlayCount);
				Debug.Log ("goldDungeonPlayCountOfLastDate : " + body.goldDungeonPlayCountOfLastDate);
				Config.instance.GoldDungeonList[0].PlayCountOfLastDate = body.goldDungeonPlayCountOfLastDate;
				
				// TrainingTime comes from the server, while StartTrainingTime stamps the local
				// realtime clock at the moment of receipt, giving a reference point for time spent
				// since this reply.
				Config.instance.SelectedPlayCharacter.TrainingTime = body.trainingTime;
				Config.instance.SelectedPlayCharacter.StartTrainingTime = Time.realtimeSinceStartup;
				
				Config.instance.CursedDock.SetCursedDockPlayCount(body.cursedDockPlayCount);
				Debug.Log ("cursedDockPlayCountOfLastDate : " + body.cursedDockPlayCountOfLastDate);
				Config.instance.CursedDock.PlayCountOfLastDate = body.cursedDockPlayCountOfLastDate;
				
				Config.instance.AnkouTomb.SetAnkouTombPlayCount(body.ankouTombPlayCount);
				Config.instance.AnkouTomb.PlayCountOfLastDate = body.ankouTombPlayCountOfLastDate;
				
				Config.instance.TradeShip.SetTradeShipPlayCount(body.tradeShipPlayCount);
				Config.instance.TradeShip.PlayCountOfLastDate = body.tradeShipPlayCountOfLastDate;
				
				Config.instance.FallenCity.SetPlayCount(body.fallenCityPlayCount);
				Config.instance.FallenCity.PlayCountOfLastDate = body.fallenCityPlayCountOfLastDate;
				
				// The boss annihilation play count is assigned directly, unlike most other modes
				// here, which go through setter methods.
				Config.instance.BossAnnihilation.PlayCount = body.bossAnnihilationPlayCount;
				Config.instance.BossAnnihilation.PlayCountOfLastDate = body.bossAnnihilationPlayCountOfLastDate;
				
				// When the mode is enterable it is marked not finished. Otherwise the current
				// server time decides whether it counts as finished.
				Config.instance.BossAnnihilation.SetOpened(body.isBossAnnihilationEnterable);
				
				if (body.isBossAnnihilationEnterable) 
					Config.instance.BossAnnihilation.SetFinished(false);
				else
				{
					DateTime currentTime = Config.instance.GameConfig.GetCurrentServerTime();
					
					TimeSpan ts = currentTime.TimeOfDay;
					
					// Converts the server time of day to whole seconds since midnight, floored to
					// an int. For 12:30:15 this gives 45015.
					int currentSecond = Mathf.FloorToInt(( float )ts.TotalSeconds);
				
					List<OpenSchedule> openScheduleList = Config.instance.BossAnnihilation.OpenScheduleList;
				
					for (int i = 0; i <openScheduleList.Count; i++)
					{
						// A schedule matches when the current second lies strictly between
						// OpenTime and OpenTime + StartDelayTime + LimitTime - 1. With OpenTime
						// 43200, StartDelayTime 60 and LimitTime 600 that is 43201 through 43858.
						// The first match marks the mode finished and ends the loop; with no match
						// the finished flag is left as it was.
						if (currentSecond > openScheduleList[i].OpenTime 
							&& currentSecond < openScheduleList[i].OpenTime + Config.instance.BossAnnihilation.StartDelayTime + Config.instance.BossAnnihilation.LimitTime - 1)
						{
							Config.instance.BossAnnihilation.SetFinished(true);
							break;
						}
					}
				}

				Config.instance.Arena.PlayCount = body.arenaPlayCount;
				Config.instance.Arena.PlayCountOfLastDate = body.arenaPlayCountOfLastDate;
				Config.instance.SecretChamber.SetPlayCount (body.secretChamberPlayCount);
				Config.instance.SecretChamber.PlayCountOfLastDate = body.secretChamberPlayCountOfLastDate;
				Config.instance.FOH.SetFreePlayCount (body.fieldOfHonorFreePlayCount);
				Config.instance.FOH.FreePlayCountOfLastDate = body.fieldOfHonorFreePlayCountOfLastDate;
				Config.instance.FOH.SetVipPlayCount (body.fieldOfHonorVipPlayCount);
				Config.instance.SelectedPlayCharacter.BestFieldOfHonorSuccessiveVictories = body.fieldOfHonorBestSuccessiveVictories;
				// A field-of-honor ranking of 0 from the server is stored as 1001, and any other
				// value is kept as is.
				Config.instance.SelectedPlayCharacter.FieldOfHonorRanking = body.fieldOfHonorRanking == 0 ? 1001 : body.fieldOfHonorRanking;
				Config.instance.SelectedPlayCharacter.SetFieldOfHonorRewardRemainTime (body.fieldOfHonorRankingRewardRemainingTime);
				Config.instance.SelectedPlayCharacter.SetFieldOfHonorWaitingTime (body.fieldOfHonorWaitingRemainingTime);
				
				Config.instance.SelectedPlayCharacter.AbyssTowerFloor = body.abyssTowerFloor;
                Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount = body.abyssTowerSweepCount;
				
				// Keeps only the date part of the server's date, dropping the time of day.
				Config.instance.ActualTraining.Date = body.date.Date;
				Config.instance.ActualTraining.SetRemainTime(body.actualTrainingRemainingTime);
				Config.instance.ActualTraining.RemainingTimeOfLastDate = body.actualTrainingRemainingTimeOfLastDate;
				Config.instance.ActualTraining.ActualTrainingTurn = body.actualTrainingTurn;
				Config.instance.ActualTraining.ActualTrainingTurnOfLastDate = body.actualTrainingTurnOfLastDate;

                // LoginTime is filled from the server's daily accumulated play time rather than
                // from a local timestamp.
                Config.instance.SelectedPlayCharacter.LoginTime = body.dailyAccumulatePlayTime;
				
				// Stores the difference between the catalog's MiningCount and the server's count.
				// With MiningCount 5 and a server count of 2 it stores 3. The result goes into
				// GameConfig, not into GouthanMine.
				Config.instance.GameConfig.GouthanMineMiningCount = Config.instance.GouthanMine.MiningCount - body.gouthanMineMiningCount;
				Config.instance.GouthanMine.MiningCountOfLastDate = body.gouthanMineMiningCountOfLastDate;
				
				// The revival count is stored together with the server date it belongs to.
				Config.instance.SelectedPlayCharacter.SetRevivalCount(body.date, body.revivalCount);
				
				Config.instance.SelectedPlayCharacter.SetFreeItemPickDuration(body.freeItemPickElapsedTime);
				
				Config.instance.SelectedPlayCharacter.SetFreePetPickDuration();
				
				Config.instance.SelectedPlayCharacter.Fp = body.fp;
				
				(_controller.ControlledView as InGame).gameUI.SetFP();
				
				Config.instance.SelectedPlayCharacter.Date = body.date;
				
				Config.instance.SelectedPlayCharacter.PatternId = body.patternId;
				// Pattern and FP recovery remaining times become absolute times on the local
				// realtime clock. For example, 30 seconds remaining received at realtime 100 gives
				// 130.
				Config.instance.SelectedPlayCharacter.PatternEndTime = body.patternRemainingTime + Time.realtimeSinceStartup;
				Config.instance.SelectedPlayCharacter.FpAutoRecoveryRemainintTime = body.fpAutoRecoveryRemainingTime + Time.realtimeSinceStartup;
				
				// 고정 슬롯(속성 비전, 아르제)용
				(_controller.ControlledView as InGame).gameUI.SetHpPotionSlot(body.automaticHpPotionId, body.manualHpPotionId);
				
				// Costumes are cleared first, so the list ends up holding exactly the costumes in
				// the body, in body order.
				Config.instance.SelectedPlayCharacter.HeroCostumeList.Clear();
				
				for (int i = 0; i < body.costumes.Length; ++i)
				{
					Config.instance.SelectedPlayCharacter.HeroCostumeList.Add(new HeroCostume(body.costumes[i].id, body.costumes[i].level));
				}
				
				Config.instance.SelectedPlayCharacter.CostumeId = body.costumeId;
				Config.instance.SelectedPlayCharacter.CostumeVisible = body.costumeVisible;
				
				// Daily quests for today and for the last date are rebuilt from the body. A null
				// quest clears the character's field, and a quest without a current round gets a
				// null CurrentRound, so nothing from the previous quest object carries over.
				if (body.dailyQuest == null)
				{
					Config.instance.SelectedPlayCharacter.DailyQuest = null;
				}
				else
				{
					Config.instance.SelectedPlayCharacter.DailyQuest = 
						new DailyQuest(body.dailyQuest.chapterId, body.dailyQuest.completed, body.dailyQuest.rewardId, body.dailyQuest.rewardItemGroupId);
					
					if (body.dailyQuest.currentRound == null)
					{
						Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = null;
					}
					else
					{
						Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = 
							new DailyQuestRound(body.dailyQuest.currentRound.no, body.dailyQuest.currentRound.monsterId, body.dailyQuest.currentRound.monsterCount, body.dailyQuest.currentRound.monsterKillCount,
								body.dailyQuest.currentRound.rewardId, body.dailyQuest.currentRound.rewardItemGroupId, body.dailyQuest.currentRound.starGrade, body.dailyQuest.currentRound.isStarGradeUp);
					}
				}
				
				if (body.dailyQuestOfLastDate == null)
				{
					Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate = null;
				}
				else
				{
					Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate = 
						new DailyQuest(body.dailyQuestOfLastDate.chapterId, body.dailyQuestOfLastDate.completed, body.dailyQuestOfLastDate.rewardId, body.dailyQuestOfLastDate.rewardItemGroupId);
					
					if (body.dailyQuestOfLastDate.currentRound == null)
					{
						Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound = null;
					}
					else
					{
						Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound = 
							new DailyQuestRound(body.dailyQuestOfLastDate.currentRound.no, body.dailyQuestOfLastDate.currentRound.monsterId, body.dailyQuestOfLastDate.currentRound.monsterCount, body.dailyQuestOfLastDate.currentRound.monsterKillCount,
								body.dailyQuestOfLastDate.currentRound.rewardId, body.dailyQuestOfLastDate.currentRound.rewardItemGroupId, body.dailyQuestOfLastDate.currentRound.starGrade, body.dailyQuestOfLastDate.currentRound.isStarGradeUp);
					}
				}
				
				// Suppression quests follow the same null handling as daily quests. Their rounds
				// are built from five fields, with no reward item group, star grade or star-grade
				// flag.
				if (body.suppressionQuest == null)
				{
					Config.instance.SelectedPlayCharacter.SuppressionQuest = null;
				}
				else
				{
					Config.instance.SelectedPlayCharacter.SuppressionQuest = 
						new SuppressionQuest(body.suppressionQuest.chapterId, body.suppressionQuest.completed);
					
					if (body.suppressionQuest.currentRound == null)
					{
						Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = null;
					}
					else
					{
						Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = 
							new SuppressionQuestRound(body.suppressionQuest.currentRound.no, body.suppressionQuest.currentRound.monsterId, 
							body.suppressionQuest.currentRound.monsterCount, body.suppressionQuest.currentRound.monsterKillCount, body.suppressionQuest.currentRound.rewardId);
					}
				}
				
				if (body.suppressionQuestOfLastDate == null)
				{
					Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate = null;
				}
				else
				{
					Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate = 
						new SuppressionQuest(body.suppressionQuestOfLastDate.chapterId, body.suppressionQuestOfLastDate.completed);
					
					if (body.suppressionQuestOfLastDate.currentRound == null)
					{
						Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound = null;
					}
					else
					{
						Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound = 
							new SuppressionQuestRound(body.suppressionQuestOfLastDate.currentRound.no, body.suppressionQuestOfLastDate.currentRound.monsterId,
							body.suppressionQuestOfLastDate.currentRound.monsterCount, body.suppressionQuestOfLastDate.currentRound.monsterKillCount, body.suppressionQuestOfLastDate.currentRound.rewardId);
					}
				}

				Config.instance.SelectedPlayCharacter.ConLoginCount = body.continuationLoginCount;
				Config.instance.SelectedPlayCharacter.AccLoginCount = body.accumulateLoginCount;
				
				// Cheer heroes are added only when the array is present, and they are appended to
				// whatever CheerAccountHeroList already holds.
				if (body.cheerAccountHeroes != null)
				{
					for (int i = 0; i < body.cheerAccountHeroes.Length; i++)
					{
						Config.instance.SelectedPlayCharacter.CheerAccountHeroList.Add(body.cheerAccountHeroes[i]);
					}
				}
				
				// For each elixir buff, the item catalog is searched by item id and the item's
				// Value1 picks the elixir slot, one-based, so Value1 1 maps to ElixirList[0]. The
				// slot's end time is the current realtime plus the buff's remaining time.
				for (int i = 0; body.elixirBuffs.Length > i; ++i)
				{
					Item item = Config.instance.ItemList.Find(a => a.ItemId == body.elixirBuffs[i].itemId);
					Config.instance.SelectedPlayCharacter.ElixirList[item.Value1 - 1].SetEndTime(Time.realtimeSinceStartup + body.elixirBuffs[i].remainingTime);
				}
				
				// 온라인 방치 수정
				Config.instance.SelectedPlayCharacter.StartCharacterLoginTime = Config.instance.GameConfig.GetCurrentServerTime();
				
				Config.instance.SelectedPlayCharacter.IsGM = body.isGM;
				
				// 투기장 챔피언 처리 추가
				Config.instance.SelectedPlayCharacter.ArenaWinnerId = body.arenaWinnerId;
				
				// 내계정유저 추가
				Config.instance.SelectedPlayCharacter.MyAccountHero = new AccountHero(body.myAccountHero);
				
				// The hero object is stored on the character before ReceiveEnterPlayer hands the
				// same hero, the other account heroes, monsters and drop objects to the
				// controller.
				_controller.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes, body.monsters, body.dropObjects);
					
				// Arena winner buffs get an end time only when the remaining time is positive, and
				// every buff in the list gets the same end time. With zero or less, they keep
				// whatever end time they had.
				if (body.arenaWinnerBuffRemainingTime > 0)
				{
					for (int i = 0; i < Config.instance.Arena.ArenaWinnerBuffList.Count; ++i)
					{
						Config.instance.Arena.ArenaWinnerBuffList[i].SetEndTime(body.arenaWinnerBuffRemainingTime + Time.realtimeSinceStartup);
					}
				}

				// Only the first world buff whose heroId equals the selected character's id is
				// applied. Its rate is passed as a float together with 100.
				for (int i = 0; i < body.worldBuffs.Length; ++i)
				{
					if (body.worldBuffs[i].heroId == Config.instance.SelectedPlayCharacter.CharacterId)
					{
						Config.instance.SelectedPlayCharacter.WorldBuff.SetValue(( float )body.worldBuffs[i].rate, 100);
						break;
					}
				}
				
				// Each reported item type use count is copied to the item type with the matching
				// id.
				if (body.itemTypeUseCounts != null)
				{
					Debug.Log(body.itemTypeUseCounts.Length);
					
					for (int i = 0; i < body.itemTypeUseCounts.Length; ++i)
					{
						PDAccountHeroItemTypeUseCount itemTypeUseCount = body.itemTypeUseCounts[i];
						
						ItemType itemType = 
							Config.instance.ItemTypeList.Find(a => a.ItemTypeId == itemTypeUseCount.itemType);
						
						DateTime dtCs = Config.instance.GameConfig.GetCurrentServerTime();
						// CurDate is rebuilt from year, month and day alone, so a server time of
						// 14:20 on a given day stores that day at 00:00.
						itemType.CurDate = new DateTime(dtCs.Year, dtCs.Month, dtCs.Day);
						itemType.UseCount = itemTypeUseCount.count;
					}
				}
				
				// The arena statue is built only when the body has one, through the controller
				// treated as a TownController.
				if (body.arenaStatue != null)
					(_controller as TownController).CreateArenaStatue(body.arenaStatue);
				
				Config.instance.SelectedPlayCharacter.PossiblePraise = body.possiblePraise;
				
				// Enemy ids are appended to EnemyIdList in the order received.
				for (int i = 0; i < body.enemyIds.Length; ++i)
					Config.instance.SelectedPlayCharacter.EnemyIdList.Add(body.enemyIds[i]);
				
				Config.instance.SelectedPlayCharacter.Heart = body.heart;
				Config.instance.SelectedPlayCharacter.BeadMakeStepId = body.beadMakeStepId;
				
				// Guild buffs are applied one at a time with their id, level and remaining time.
				for (int i = 0; i < body.guildBuffs.Length; ++i)
				{
					Config.instance.SelectedPlayCharacter.SetGuildBuff(body.guildBuffs[i].buffId, body.guildBuffs[i].level, body.guildBuffs[i].remainingTime);
				}
				
				Config.instance.SelectedPlayCharacter.GuildAutoJoinRefused = body.guildAutoJoinRefused;
				// A guild is created only when guildId is non-null, after which the player's HUD
				// is refreshed. With a null guildId, the character's existing Guild value is left
				// untouched.
				if (body.guildId != null)
				{
					Config.instance.SelectedPlayCharacter.Guild = new Guild(body.guildId.ToString());
					Config.instance.SelectedPlayCharacter.Guild.Name = body.guildName;
					Config.instance.SelectedPlayCharacter.Guild.GuildPoint = body.guildPoint;
					Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade = body.guildMemberGrade;
					// HUD Guild 패치
					InGameController.Inst.FindPlayer().UpdateHud();
				}
				
				Config.instance.SelectedPlayCharacter.MountTierId = body.mountTier;
				Config.instance.SelectedPlayCharacter.MountTierExp = body.mountTierExp;
				Config.instance.SelectedPlayCharacter.MountLevel = body.mountLevel;
				Config.instance.SelectedPlayCharacter.MountLevelExp = body.mountLevelExp;
				
				// Each ranking or reward event present in Config is reset and then filled in.
				// Events absent from Config are skipped, and the body's values for them go unused.
				if (Config.instance.LevelUpMasterEvent != null)
				{
					Config.instance.LevelUpMasterEvent.Reset();
					
					for (int i = 0; i < body.levelUpMasterEventEntryRewardLogs.Length; ++i)
					{
						LevelUpMasterEventEntry levelUpMasterEventEntry = Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList.Find(a => a.EntryId == body.levelUpMasterEventEntryRewardLogs[i]);
						if (levelUpMasterEventEntry != null)
						{
							levelUpMasterEventEntry.IsRewarded = true;
						}
					}
				}

				if (Config.instance.BossSlayerEvent != null)
				{
					Config.instance.BossSlayerEvent.Reset();
					Config.instance.BossSlayerEvent.MyRanking = body.bossSlayerEventRanking;

					// A ranking of 0 or less sets MyRanking but flags no ranking entry. A positive
					// ranking gives the entry with that exact ranking, if the list has one, the
					// body's reward-received value.
					if (body.bossSlayerEventRanking > 0)
					{
						BossSlayerEventRanking bossSlayerEventRanking = Config.instance.BossSlayerEvent.BossSlayerEventRankingList.Find(a => a.Ranking == body.bossSlayerEventRanking);
						if (bossSlayerEventRanking != null)
						{
							bossSlayerEventRanking.IsRewarded = body.bossSlayerEventRewardReceived;
						}
					}
				}
				
				if (Config.instance.ChargeMasterEvent != null)
				{
					Config.instance.ChargeMasterEvent.Reset();
					Config.instance.ChargeMasterEvent.MyRanking = body.chargeMasterEventRanking;

					if (body.chargeMasterEventRanking > 0)
					{
						ChargeMasterEventRanking chargeMasterEventRanking = Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList.Find(a => a.Ranking == body.chargeMasterEventRanking);
						if (chargeMasterEventRanking != null)
						{
							chargeMasterEventRanking.IsRewarded = body.chargeMasterEventRewardReceived;
						}
					}
				}
				
				if (Config.instance.ConsumeMasterEvent != null)
				{
					Config.instance.ConsumeMasterEvent.Reset();
					Config.instance.ConsumeMasterEvent.MyRanking = body.consumeMasterEventRanking;

					if (body.consumeMasterEventRanking > 0)
					{
						ConsumeMasterEventRanking consumeMasterEventRanking = Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList.Find(a => a.Ranking == body.consumeMasterEventRanking);
						if (consumeMasterEventRanking != null)
						{
							consumeMasterEventRanking.IsRewarded = body.consumeMasterEventRewardReceived;
						}
					}
				}
				
				// Super cashback data goes onto the single entry whose id matches the body's entry
				// id. When none matches, only the Reset takes effect.
				if (Config.instance.SuperCashbackEvent != null)
				{
					Config.instance.SuperCashbackEvent.Reset();
					
					SuperCashbackEventEntry superCashbackEventEntry = Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(a => a.EntryId == body.superCashbackEventEntryId);
					if (superCashbackEventEntry != null)
					{
						superCashbackEventEntry.MyRanking = body.superCashbackEventRanking;
						superCashbackEventEntry.CashbackBonusUnOwnDia = body.superCashbackEventCashbackBonusUnOwnDia;
						superCashbackEventEntry.IsRewarded = body.superCashbackEventRewardReceived;
					}
				}

				Config.instance.SelectedPlayCharacter.TotalConsumedDia = body.totalConsumedDia;
				Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount = body.continuationChargeDayCount;
				// A null last charge time clears the stored value; otherwise only its date part is
				// kept.
				if (body.lastChargeTime == null)
				{
					Config.instance.SelectedPlayCharacter.LastChargeTime = null;
				}
				else
				{
					Config.instance.SelectedPlayCharacter.LastChargeTime = 
						body.lastChargeTime.Value.Date;
				}
				
				Config.instance.SelectedPlayCharacter.DailyAccumulateChargeDia = body.dailyAccumulateChargeDia;
				
				// Each charge and consume reward list is handled in two steps. First every entry
				// is set to not rewarded, then entries whose ids appear in the body are flagged
				// rewarded. Ids with no matching entry are ignored, and an entry absent from the
				// body ends up unflagged even if it was flagged before.
				for (int i = 0; i < Config.instance.AccumulateChargeEntryList.Count; ++i)
				{
					Config.instance.AccumulateChargeEntryList[i].IsRewarded = false;
				}
				
				for (int i = 0; i < body.accumulateChargeRewardReceiveEntryIds.Length; ++i)
				{
					AccumulateChargeEntry accumulateChargeEntry = 
						Config.instance.AccumulateChargeEntryList.Find(a => a.EntryId == body.accumulateChargeRewardReceiveEntryIds[i]);
					if (accumulateChargeEntry != null)
					{
						accumulateChargeEntry.IsRewarded = true;
					}
				}
				
				for (int i = 0; i < Config.instance.AccumulateConsumeEntryList.Count; ++i)
				{
					Config.instance.AccumulateConsumeEntryList[i].IsRewarded = false;
				}
				for (int i = 0; i < body.accumulateConsumeRewardReceiveEntryIds.Length; ++i)
				{
					AccumulateConsumeEntry accumulateConsumeEntry = 
						Config.instance.AccumulateConsumeEntryList.Find(a => a.EntryId == body.accumulateConsumeRewardReceiveEntryIds[i]);
					if (accumulateConsumeEntry != null)
					{
						accumulateConsumeEntry.IsRewarded = true;
					}
				}
				for (int i = 0; i < Config.instance.DailyChargeEntryList.Count; ++i)
				{
					Config.instance.DailyChargeEntryList[i].IsRewarded = false;
				}
				for (int i = 0; i < body.dailyChargeRewardReceiveEntryIds.Length; ++i)
				{
					DailyChargeEntry dailyChargeEntry = 
						Config.instance.DailyChargeEntryList.Find(a => a.EntryId == body.dailyChargeRewardReceiveEntryIds[i]);
					if (dailyChargeEntry != null)
					{
						dailyChargeEntry.IsRewarded = true;
					}
				}
				for (int i = 0; i < Config.instance.ContinuationChargeEntryList.Count; ++i)
				{
					Config.instance.ContinuationChargeEntryList[i].IsRewarded = false;
				}
				for (int i = 0; i < body.continuationChargeRewardReceiveList.Length; ++i)
				{
					ContinuationChargeEntry continuationChargeEntry = 
						Config.instance.ContinuationChargeEntryList.Find(a => a.EntryId == body.continuationChargeRewardReceiveList[i]);
					if (continuationChargeEntry != null)
					{
						continuationChargeEntry.IsRewarded = true;
					}
				}
				
				// The full-moon buff is set only for a positive buff id; otherwise the character's
				// buff is left unchanged.
				if (body.fullMoonBuffId > 0)
				{
					Config.instance.SelectedPlayCharacter.SetFullMonBuff(body.fullMoonBuffId, body.fullMoonBuffRemainingTime);
				}
				
				// Dungeon king and level-up package events are not reset here. They only gain
				// rewarded flags for the logged entry ids.
				if (Config.instance.DungeonKingEvent != null)
				{
					Config.instance.DungeonKingEvent.DungeonKingEventClearCount = body.dungeonKingEventClearCount;
					
					for (int i = 0; i < body.dungeonKingEventEntryLogs.Length; ++i)
					{
						DungeonKingEventEntry dungeonKingEventEntry = Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Find(a => a.EntryId == body.dungeonKingEventEntryLogs[i]);
						
						if (dungeonKingEventEntry != null)
						{
							dungeonKingEventEntry.IsRewarded = true;
						}
					}
				}
				
				// Each level-up package event's remaining time is stored as an absolute local
				// realtime before its logged entries are flagged.
				if (Config.instance.LevelUpPackageEvent != null)
				{
					Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime = body.levelUpPackageRemainingTime + Time.realtimeSinceStartup;

					for (int i = 0; i < body.levelUpPackageEventEntryLogs.Length; ++i)
					{
						LevelUpPackageEventEntry levelUpPackageEventEntry = Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Find(a => a.EntryId == body.levelUpPackageEventEntryLogs[i]);
						if (levelUpPackageEventEntry != null)
						{
							levelUpPackageEventEntry.IsRewarded = true;
						}
					}
				}

				if (Config.instance.LevelUpPackageEvent2 != null)
				{
					Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime = body.levelUpPackage2RemainingTime + Time.realtimeSinceStartup;

					for (int i = 0; i < body.levelUpPackageEvent2EntryLogs.Length; ++i)
					{
						LevelUpPackageEvent2Entry levelUpPackageEvent2Entry = Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Find(a => a.EntryId == body.levelUpPackageEvent2EntryLogs[i]);
						
						if (levelUpPackageEvent2Entry != null)
						{
							levelUpPackageEvent2Entry.IsRewarded = true;
						}
					}
				}

				if (Config.instance.LevelUpPackageEvent3 != null)
				{
					Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime = body.levelUpPackage3RemainingTime + Time.realtimeSinceStartup;
					
					for (int i = 0; i < body.levelUpPackageEvent3EntryLogs.Length; ++i)
					{
						LevelUpPackageEvent3Entry levelUpPackageEvent3Entry = Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Find(a => a.EntryId == body.levelUpPackageEvent3EntryLogs[i]);
						if (levelUpPackageEvent3Entry != null)
						{
							levelUpPackageEvent3Entry.IsRewarded = true;
						}
					}
				}
				
				// The Day30 event is reset when present, before the start-date block below writes
				// into it.
				if (Config.instance.Day30RewardEvent != null)
				{
					Config.instance.Day30RewardEvent.Reset();
				}
				
				// Runs only when the body has a start date, copying the start and end dates onto
				// the Day30 event.
				if (body.day30StartDate != null)
				{
					Config.instance.Day30RewardEvent.StartDate = body.day30StartDate;
					Config.instance.Day30RewardEvent.EndDate = body.day30EndDate;
					
					DateTime currentTimeCs = Config.instance.GameConfig.GetCurrentServerTime();
					// The day index counts from 1 on the start date. A start date ten days before
					// today gives day 11 and a turn of (11 - 1) / 30 = 0.
					int day = (int)(( currentTimeCs.Date - Config.instance.Day30RewardEvent.StartDate.Value.Date ).TotalDays + 1);
					int startDelayTurn = ( day - 1 ) / 30;
					
					for (int i = 0; i < body.day30RewardReceiveDays.Length; ++i)
					{
						// Only received days in the same 30-day turn count, and each maps back
						// into 1..30. Received day 35 is in turn 1 and is skipped here, while
						// received day 5 is in turn 0 and flags the reward for day (5 - 1) % 30 +
						// 1 = 5.
						if ((body.day30RewardReceiveDays[i] - 1) / 30 == startDelayTurn)
						{
							int nMod = ( body.day30RewardReceiveDays[i] - 1 ) % 30;
							nMod += 1;
							
							Day30Reward day30Reward = Config.instance.Day30RewardEvent.Day30RewardList.Find(a => a.Day == nMod);
							if (day30Reward != null)
							{
								day30Reward.IsRewarded = true;
							}
						}
					}
				}
			
				// The diamond variant repeats the same turn and day arithmetic against
				// Day30DiaRewardEvent and its own received days.
				if (body.day30DiaStartDate != null)
				{
					Config.instance.Day30DiaRewardEvent.StartDate = body.day30DiaStartDate;
					Config.instance.Day30DiaRewardEvent.EndDate = body.day30DiaEndDate;
					
					DateTime currentTimeCs = Config.instance.GameConfig.GetCurrentServerTime();
					int day = (int)((currentTimeCs.Date - Config.instance.Day30DiaRewardEvent.StartDate.Value.Date).TotalDays + 1);
					int startDelayTurn = (day - 1) / 30;
					
					for (int i = 0; i < body.day30DiaRewardReceiveDays.Length; ++i)
					{
						if ((body.day30DiaRewardReceiveDays[i] - 1) / 30 == startDelayTurn)
						{
							int nMod = (body.day30DiaRewardReceiveDays[i] - 1) % 30;
							nMod += 1;
							
							Day30DiaReward day30DiaReward = Config.instance.Day30DiaRewardEvent.Day30DiaRewardList.Find(a => a.Day == nMod);
							if (day30DiaReward != null)
							{
								day30DiaReward.IsRewarded = true;
							}
						}
					}
				}
				
				Config.instance.FirstChargeEvent.FirstChargeEventAccomplished = body.firstChargeEventAccomplished;
				Config.instance.FirstChargeEvent.FirstChargeEventRewardReceived = body.firstChargeEventRewardReceived;
				
				// EssenceInfo 초기화.
				for (int i = 0; i < Config.instance.ContinentList.Count; ++i)
				{
					Config.instance.ContinentList[i].ClearEssenceExchangeRoundList();
				}
				
				for (int i = 0; i < body.essenceExchangeContinents.Length; ++i)
				{
					Continent continent = Config.instance.ContinentList.Find(id => id.ContinentId == body.essenceExchangeContinents[i].continentId);
					
					// The turn's remaining time is turned into an absolute time on the local
					// realtime clock.
					continent.EssenceExchangeTurnRemainingTime = body.essenceExchangeContinents[i].turnRemainingTime + Time.realtimeSinceStartup;// 대륙 별 턴 시간 저장.
					continent.EssenceExchangeTurn = body.essenceExchangeContinents[i].turn;// 대륙 별 턴 번호 저장.
					
					// The round matching the body's round number is marked current and given its
					// received flag. Each of its entries is then matched by monster character id
					// and given its received flag and used essence count.
					EssenceExchangeRound round = continent.EssenceExchangeRoundList.Find(a => a.Round == body.essenceExchangeContinents[i].round.no);
			
					round.IsCurrent = true;
					round.Received = body.essenceExchangeContinents[i].round.received;		
					
					for (int j = 0; j < body.essenceExchangeContinents[i].round.entries.Length; ++j)
					{
						EssenceExchangeRoundEntry entry = round.EssenceExchangeRoundEntryList.Find(id => id.MonsterCharacterId == body.essenceExchangeContinents[i].round.entries[j].monsterCharacterId);
						
						entry.Received = body.essenceExchangeContinents[i].round.entries[j].received;	
						entry.UseEssenceCount = body.essenceExchangeContinents[i].round.entries[j].useEssenceCount;		
					}
				}
				
				// Continents whose ids appear in the spawned boss list are flagged spawned.
				// Unknown ids are ignored, and other continents are not set back to false here.
				for (int i = 0; i < body.spawnedContinentBossMonsters.Length; ++i)
				{
					Continent continent = Config.instance.ContinentList.Find(a => a.ContinentId == body.spawnedContinentBossMonsters[i]);
					if (continent != null)
					{
						continent.IsSpawned = true;
					}
				}
					
				(_controller.ControlledView as InGame).gameUI.UpdateTrainingNotice();
				
				
				// 단계 팀 결투장 추가				
				Config.instance.TeamBattlefield.PlayCount = body.teamBattlefieldPlayCount;
				Config.instance.TeamBattlefield.PlayCountOfLastDate = body.teamBattlefieldPlayCountOfLastDate;
				
				// 단계 길드 결투장 추가				
				Config.instance.GuildBattlefield.PlayCount = body.guildBattlefieldPlayCount;
				Config.instance.GuildBattlefield.PlayCountOfLastDate = body.guildBattlefieldPlayCountOfLastDate;

				
				// A positive winner buff time sets the buff to end that many seconds past the
				// current realtime; zero or less clears it.
				if (body.guildBattlefieldWinnerBuffRemainingTime > 0)
				{
					Config.instance.GuildBattlefield.SetBuff(body.guildBattlefieldWinnerBuffRemainingTime + Time.realtimeSinceStartup);
				}
				else
				{
					Config.instance.GuildBattlefield.ClearBuff();
				}


				// The guild battlefield statue is built only when the body has one, again through
				// the controller treated as a TownController.
				if (body.guildBattlefieldStatue != null)
					(_controller as TownController).CreateGuildBattlefieldStatue(body.guildBattlefieldStatue);
				
				Config.instance.SelectedPlayCharacter.PossibleGuildBattlefieldStatuePraise = body.possibleGuildBattlefieldPraise;
				
				// Creates three placements named "Enter World1", "Enter World2" and "Enter
				// World3".
				for (int i = 1; i <= 3; i++)
				{
					Config.instance.CreatePlacement("Enter World" + i);
				}
				
				(_controller.ControlledView as InGame).gameUI.UpdateRidePetButton(false);
				
				// return 되면 계속 올라가도록 Count 0으로 셋팅
				(_controller.ControlledView as InGame).gameUI.ReConnAutoTryCount = 0;
				// returnTown
				(_controller.ControlledView as InGame).gameUI.ReConnTryCount = 0;
				
				// 파티 맴버 강제 종료
				Config.instance.SelectedPlayCharacter.MyParty = null;
				(_controller.ControlledView as InGame).gameUI.SetPartyMemberCount();
				
				(_controller.ControlledView as InGame).gameUI.UpdateBuffs();
				
				// Teutorial이 완료 후에 Popup을 1회 처리
				if(Config.instance.SelectedPlayCharacter.MainQuestId > 1)
				{
					(_controller.ControlledView as InGame).gameUI.OpenContinuationPopup();//<--연속충전
					(_controller.ControlledView as InGame).gameUI.OpenPackagePopup();//<--레벨업 패키지
				}
				
				// 처리되지 않은 유로결제 재시도
				Config.instance.PurchaseProductBuyCountList = new List<PurchaseProductBuyCount>();
				// The purchase count list was replaced with an empty one just above. It is filled
				// from the body before RetryPurchase runs.
				for (int i = 0; i < body.purchaseProductBuyCounts.Length; ++i)
				{
					Config.instance.PurchaseProductBuyCountList.Add( new PurchaseProductBuyCount( body.purchaseProductBuyCounts[i].productId, body.purchaseProductBuyCounts[i].eventCount, body.purchaseProductBuyCounts[i].count ) );
				}
				(_controller.ControlledView as InGame).gameUI.RetryPurchase();
				
				// SendLastTaskInfo is sent only when menu 9 is activated.
				if( (_controller.ControlledView as InGame).gameUI.IsMenuActivated(9) )
					(_controller.ControlledView as InGame).gameUI.SendLastTaskInfo();

				(_controller.ControlledView as InGame).gameUI.SendGetTime(); // 접속할 때 한번씩만 호출하자

				// LeapSpell 정보 업뎃
				(_controller.ControlledView as InGame).gameUI.UpdateCharacterButton();

				// A first-purchase tracking event is sent only when the body flags it, while
				// "Enter_World1" is sent on every handled entry.
				if(body.isFirstPurchase)
					Config.instance.SendTrackEvent("first_InAppPurchase", null);
				
				Config.instance.SendTrackEvent("Enter_World1", null);
				
				// The login placement is used only for the Japan country type when a placement
				// exists. Ready content is shown and then requested again, and content that is not
				// ready is only requested.
				if( Config.CountryType == EnCountryType.Japan && Config.instance.PlacementGameLogin != null )
				{
					if(Config.instance.PlacementGameLogin.IsContentReady())
					{
						Config.instance.PlacementGameLogin.ShowContent();
						Config.instance.PlacementGameLogin.RequestContent();
					}
					else
					{
						Config.instance.PlacementGameLogin.RequestContent();
					}
				}
			}
		}
	}
}

/*
 * Applies the server's answers for essence exchange, last-play counts, gear attribute and rune
 * enchanting, costumes, HP potions, purchase products and a few events to the shared game state,
 * then asks the view to refresh. Each Send method stores the context it needs in controller fields
 * such as m_nContinentId, m_sTempAccountHeroGearId, m_nTempRuneId, m_nCostumeId, m_bVisible and
 * m_nManualHpPotionId, then sends a command through SendGenericCommand. The matching Response
 * method reads those fields back instead of getting ids from the body, so a Send must run before
 * its Response and must not be followed by another Send of the same kind first. All state lives in
 * the Config.instance singleton and in the controller's MarbleInventorySlotList and
 * GearInventorySlotList. Event handlers update the same state without a prior request.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

/**
* @file GameUIController.cs 
* @brief 게임UI 컨트롤러
*/
public partial class GameUIController
{
	/**
	* @brief 에센스 교환품목 제출(응답)
	*/
	public void ResponseEssenceExchangeSubmit(EssenceExchangeSubmitResponseBody body)
	{
		// 인벤토리 슬롯 업데이트
		for (int i = 0; i < body.changedInventorySlots.Length; i++)
		{
			// Only EMPTY and Consum slot types are handled by this loop; any other changed slot
			// type is skipped without touching the local inventory.
			PDInventorySlot pdInventorySlot = body.changedInventorySlots[i];
			// For an EMPTY slot the local InventorySlot still holds the old item and count, so the
			// loss message is built from them before the slot is dropped.
			if (pdInventorySlot.inventoryItemType == (int)InventoryItemType.EMPTY)
			{
				InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) {
				return a.SlotNo == pdInventorySlot.slotNo; });
				// The loss toast formats key A19_TXT_037 with the removed item's name and its
				// whole previous count; for example, a slot that held 5 gives a message with 5.
				_view.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_037"], Config.instance.ItemList.Find(delegate (Item a) { return a.ItemId == invenSlot.SlotItemId; }).Name, invenSlot.Count), 0, ToastPosition.Center);

				// Takes the first two characters of the decimal item id text and compares them
				// with "13"; for example, id 130201 gives "13". On a match, the view's
				// UpdateIllustButton method is invoked by name after a 5 second delay through
				// MonoBehaviour.Invoke.
				if ((invenSlot.SlotItemId).ToString().Substring(0, 2) == "13") {
					_view.Invoke("UpdateIllustButton", 5);
				}
				// Removal comes last because the toast and the id check above both read invenSlot.
				Config.instance.SelectedPlayCharacter.InventoryList.Remove(invenSlot);
			}
			else if (pdInventorySlot.inventoryItemType == (int)InventoryItemType.Consum)
			{
				// count ends up as the signed change in quantity for this slot, and that change
				// picks which toast is shown.
				int count = 0;
				InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) {
					return a.SlotNo == pdInventorySlot.slotNo;
				});
				if (invenSlot != null)
				{
					// For an existing slot the change is new minus old; with old count 3 and
					// server count 1, count becomes -2 and the slot is overwritten with 1.
					count += pdInventorySlot.cm_count - invenSlot.Count;
					invenSlot.Count = pdInventorySlot.cm_count;
				}
				else
				{
					// A slot the client did not know yet is created from the packet, and its whole
					// count counts as a gain.
					invenSlot = new InventorySlot
					{
						SlotNo = pdInventorySlot.slotNo,
						SlotItemType = pdInventorySlot.inventoryItemType,
						SlotItem = new HeroItem
						{
							ItemId = pdInventorySlot.cm_itemId,
							Owned = pdInventorySlot.cm_owned
						},
						Count = pdInventorySlot.cm_count
					};
					Config.instance.SelectedPlayCharacter.InventoryList.Add(invenSlot);
					count += pdInventorySlot.cm_count;
				}
				// The item definition is looked up by the server's item id; it supplies the toast
				// name and the ItemType used for the popup check below.
				Item item = Config.instance.ItemList.Find(delegate (Item a)
				{
					return a.ItemId == pdInventorySlot.cm_itemId;
				});
				// A negative change shows the loss text A19_TXT_037 with the absolute value, so -2
				// is shown as 2; zero or a gain shows A19_TXT_054 with the count as is.
				if (count < 0)
					_view.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_037"], item.Name, count * -1), 0, ToastPosition.Center);
				else
					_view.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_054"], item.Name, count), 0, ToastPosition.Center);
				if ((pdInventorySlot.cm_itemId).ToString().Substring(0, 2) == "13")
				{
					_view.Invoke("UpdateIllustButton", 5);
				}
				if (pdInventorySlot.cm_itemId == 27001 || pdInventorySlot.cm_itemId == 27002)
					_view.UpdateCharacterButton(); //캐릭터 해금 연출

				// The slot object added here is the same one held in InventoryList, so later count
				// changes on it are seen through MarbleInventorySlotList as well.
				if (IsItemUsePopup(item.ItemType))
					MarbleInventorySlotList.Add(invenSlot);
			}
		}

		// 에센스 교환 라운드 항목 업데이트
		Continent continent = Config.instance.ContinentList.Find(delegate (Continent a) {
			// The continent comes from m_nContinentId as last stored by a Send method, not from
			// the response body.
			return a.ContinentId == m_nContinentId; });
		// Changed entries are applied only to the continent's current round, and each is matched
		// by monster character id.
		EssenceExchangeRound round = continent.GetCurrentEssenceExchangeRound();
		for (int i = 0; i < body.changedEntries.Length; i++)
		{
			EssenceExchangeRoundEntry entry = round.EssenceExchangeRoundEntryList.Find(delegate (EssenceExchangeRoundEntry a) {
				return a.MonsterCharacterId == body.changedEntries[i].monsterCharacterId;});
			// The server values replace the local ones; nothing is added to the old essence count.
			entry.UseEssenceCount = body.changedEntries[i].useEssenceCount;
			entry.Received = body.changedEntries[i].received;
		}

		_view.UpdateEssenceExchangeSubmit();
	}

	/**
	* @brief 에센스 교환 대륙별 초기화(요청)
	*/
	public void SendEssenceExchangeContinentInit(int nContinentId)
	{
		// Stored so that ResponseEssenceExchangeContinentInit can find the same continent when the
		// answer arrives.
		m_nContinentId = nContinentId;

		EssenceExchangeContinentInitCommandBody body = new EssenceExchangeContinentInitCommandBody();
		body.continentId = nContinentId;
		SendGenericCommand(body, ClientCommandName.PC_EXCHANGE_ESSENCE_CONTINENT_INIT);
	}

	/**
	* @brief 에센스 교환 대륙별 초기화(응답)
	*/
	public void ResponseEssenceExchangeContinentInit(EssenceExchangeContinentInitResponseBody response)
	{
		// 다이아 개수 업데이트
		Config.instance.SelectedPlayCharacter.Dia = response.dia;

		// 대륙 교환 정보 업데이트
		Continent continent = Config.instance.ContinentList.Find(delegate (Continent id) {
			return id.ContinentId == m_nContinentId;
		});
		// The turn number is kept so that SendEssenceExchangeRoundRewardReceive can send it back
		// with a reward request.
		continent.EssenceExchangeTurn = response.turn;
		// The server sends seconds remaining, and this turns it into a deadline on the
		// realtimeSinceStartup clock; 120 s left at clock 300 gives 420. That clock keeps running
		// when Time.timeScale changes.
		continent.EssenceExchangeTurnRemainingTime = response.turnRemainingTime + Time.realtimeSinceStartup;

		// After the reset call, round 1 is marked current. If Find returns null for round 1, the
		// flag is skipped and no round is marked current.
		continent.ClearEssenceExchangeRoundList();

		EssenceExchangeRound round = continent.EssenceExchangeRoundList.Find(delegate (EssenceExchangeRound a) {
			return a.Round == 1;
		});
		if (round != null)
			round.IsCurrent = true;

		_view.UpdateEssenceExchangeContinentInit();
	}

	/**
	* @brief 에센스 교환 대륙별 초기화 갱신(이벤트)
	*/
	public void UpdateEssenceExchangeInit(SEBEssenceExchangeInitEventBody response)
	{
		// 대륙 배율 정보 업데이트
		for (int i = 0; i < response.essenceExchangeContinents.Length; i++)
		{
			// 대륙 교환 정보 업데이트
			Continent continent = Config.instance.ContinentList.Find(delegate (Continent a) {
				// The event can carry several continents. Each is matched by its own id, so
				// m_nContinentId is neither read nor changed here.
				return a.ContinentId == response.essenceExchangeContinents[i].continentId;});
			continent.EssenceExchangeTurn = response.essenceExchangeContinents[i].turn;
			continent.EssenceExchangeTurnRemainingTime = response.essenceExchangeContinents[i].turnRemainingTime + Time.realtimeSinceStartup;

			continent.ClearEssenceExchangeRoundList();

			EssenceExchangeRound round = continent.EssenceExchangeRoundList.Find(delegate (EssenceExchangeRound a) {
				// Unlike the init response, the current round is taken from the round number in
				// the event rather than fixed at 1.
				return a.Round == response.essenceExchangeContinents[i].round.no;
			});
			// The round's Received flag is restored from the event, and the round is marked
			// current.
			round.Received = response.essenceExchangeContinents[i].round.received;
			round.IsCurrent = true;

			// 대륙 초기화 정보 업데이트
			PDAccountHeroEssenceExchangeRoundEntry[] entries = response.essenceExchangeContinents[i].round.entries;
			// Entry state is copied per monster character id; entries absent from the event keep
			// whatever the reset call left.
			for (int j = 0; j < entries.Length; j++)
			{
				EssenceExchangeRoundEntry roundEntry = round.EssenceExchangeRoundEntryList.Find(delegate (EssenceExchangeRoundEntry id) {
					return id.MonsterCharacterId == entries[j].monsterCharacterId; });
				roundEntry.Received = entries[j].received;
				roundEntry.UseEssenceCount = entries[j].useEssenceCount;
			}
		}

		// The event reuses the init response's view refresh, since both rebuild the same round
		// state.
		_view.UpdateEssenceExchangeContinentInit();
	}

	/**
	* @brief 에센스 교환 다음 라운드(요청)
	*/
	public void SendEssenceExchangeNextRound(int nContinentId)
	{
		// Stored so ResponseEssenceExchangeNextRound can locate this continent.
		m_nContinentId = nContinentId;

		EssenceExchangeNextRoundCommandBody body = new EssenceExchangeNextRoundCommandBody();
		body.continentId = nContinentId;
		SendGenericCommand(body, ClientCommandName.PC_EXCHANGE_ESSENCE_NEXT_ROUND);
	}

	/**
	* @brief 에센스 교환 다음 라운드(응답)
	*/
	public void ResponseEssenceExchangeNextRound(EssenceExchangeNextRoundResponseBody response)
	{
		// 골드 업데이트
		Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;
		// Both gold fields are overwritten with server totals: ownGold goes to OwnGold and
		// unOwnGold goes to Gold.
		Config.instance.SelectedPlayCharacter.Gold = response.unOwnGold;

		// 대륙 라운드 정보 업데이트
		Continent continent = Config.instance.ContinentList.Find(delegate (Continent a) {
			return a.ContinentId == m_nContinentId;
		});

		// The round before nextRound loses its current flag and nextRound gains it; for nextRound
		// 3, round 2 is cleared and round 3 is set.
		continent.GetEssenceExchangeRound(response.nextRound - 1).IsCurrent = false;
		continent.GetEssenceExchangeRound(response.nextRound).IsCurrent = true;

		_view.UpdateEssenceExchangeNextRound();
	}

	/**
	* @brief 에센스 교환 라운드 보상 획득(요청)
	*/
	public void SendEssenceExchangeRoundRewardReceive(int nContinentId, int nRound)
	{
		// Stored so ResponseEssenceExchangeRoundRewardReceive marks the reward on this continent.
		m_nContinentId = nContinentId;

		EssenceExchangeRoundRewardReceiveCommandBody body = new EssenceExchangeRoundRewardReceiveCommandBody();
		body.continentId = nContinentId;
		body.round = nRound;
		// The turn is read from local continent state, as last set by
		// ResponseEssenceExchangeContinentInit or UpdateEssenceExchangeInit.
		body.turn = Config.instance.ContinentList.Find(delegate (Continent id) {
			return id.ContinentId == nContinentId;
		}).EssenceExchangeTurn;
		SendGenericCommand(body, ClientCommandName.PC_EXCHANGE_ESSENCE_ROUND_REWARD_RECEIVE);
	}

	/**
	* @brief 에센스 교환 라운드 보상 획득(응답)
	*/
	public void ResponseEssenceExchangeRoundRewardReceive(EssenceExchangeRoundRewardReceiveResponseBody response)
	{
		// 인벤토리 슬롯 업데이트
		for (int i = 0; i < response.changedInventorySlots.Length; i++)
		{
			// Same EMPTY and Consum slot handling as in ResponseEssenceExchangeSubmit.
			PDInventorySlot pdInventorySlot = response.changedInventorySlots[i];
			if (pdInventorySlot.inventoryItemType == (int)InventoryItemType.EMPTY)
			{
				InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) {
				return a.SlotNo == pdInventorySlot.slotNo; });
				// The removed item's name and old count are read before the slot is removed below.
				_view.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_037"], Config.instance.ItemList.Find(delegate (Item a) { return a.ItemId == invenSlot.SlotItemId; }).Name, invenSlot.Count), 0, ToastPosition.Center);

				// Same two-character "13" id prefix check and delayed UpdateIllustButton call as
				// for submit.
				if ((invenSlot.SlotItemId).ToString().Substring(0, 2) == "13")
				{
					_view.Invoke("UpdateIllustButton", 5);
				}
				Config.instance.SelectedPlayCharacter.InventoryList.Remove(invenSlot);
			}
			else if (pdInventorySlot.inventoryItemType == (int)InventoryItemType.Consum)
			{
				int count = 0;
				InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) {
				return a.SlotNo == pdInventorySlot.slotNo; });
				if (invenSlot != null)
				{
					// A signed change again, here only used for the gain toast below.
					count += pdInventorySlot.cm_count - invenSlot.Count;
					invenSlot.Count = pdInventorySlot.cm_count;
				}
				else
				{
					// A slot the client did not know yet is created from the packet, and its full
					// count is taken as the gain.
					invenSlot = new InventorySlot
					{
						SlotNo = pdInventorySlot.slotNo,
						SlotItemType = pdInventorySlot.inventoryItemType,
						SlotItem = new HeroItem
						{
							ItemId = pdInventorySlot.cm_itemId,
							Owned = pdInventorySlot.cm_owned
						},
						Count = pdInventorySlot.cm_count
					};
					Config.instance.SelectedPlayCharacter.InventoryList.Add(invenSlot);
					count += pdInventorySlot.cm_count;
				}
				Item item = Config.instance.ItemList.Find(delegate (Item a) {return a.ItemId == pdInventorySlot.cm_itemId;});
				// Unlike submit, this always uses the gain text A19_TXT_054 with 1 as the second
				// argument and ToastPosition.Top, whatever the sign of count.
				_view.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_054"], item.Name, count), 1, ToastPosition.Top);

				if ((pdInventorySlot.cm_itemId).ToString().Substring(0, 2) == "13")
					_view.Invoke("UpdateIllustButton", 5);

				if (pdInventorySlot.cm_itemId == 27001 || pdInventorySlot.cm_itemId == 27002)
					_view.UpdateCharacterButton(); //캐릭터 해금 연출

				// Slots with a popup item type are queued in MarbleInventorySlotList, as in
				// submit.
				if (IsItemUsePopup(item.ItemType))
					MarbleInventorySlotList.Add(invenSlot);
			}
		}

		// 게임 내 정보 업데이트
		int prevTotalLevel = Config.instance.SelectedPlayCharacter.TotalLevel;
		Config.instance.SelectedPlayCharacter.Experience = response.exp;
		// The chained assignment writes the new level to both the hero and the play character.
		Config.instance.SelectedPlayCharacter.MyAccountHero.Level = Config.instance.SelectedPlayCharacter.Level = response.level;
		Config.instance.SelectedPlayCharacter.StatAgility = response.statAgility;
		Config.instance.SelectedPlayCharacter.StatIntelligence = response.statIntelligence;
		Config.instance.SelectedPlayCharacter.StatPoint = response.statPoint;
		Config.instance.SelectedPlayCharacter.StatStamina = response.statStamina;
		Config.instance.SelectedPlayCharacter.StatStrength = response.statStrength;
		UpdateMyInfo(prevTotalLevel);

		// 에센스 교환 라운드 보상 획득 정보 업데이트
		Continent continent = Config.instance.ContinentList.Find(delegate (Continent a) {
			return a.ContinentId == m_nContinentId; });
		// The reward is marked on the continent's current round, found through m_nContinentId from
		// the request.
		EssenceExchangeRound round = continent.GetCurrentEssenceExchangeRound();
		round.Received = true;

		_view.UpdateEssenceExchangeRoundRewardReceive();
	}

	/**
	* @brief 마지막 컨텐츠 플레이 정보(요청)
	*/
	public void SendLastTaskInfo()
	{
		LastTaskInfoCommandBody body = new LastTaskInfoCommandBody();
		SendGenericCommand(body, ClientCommandName.PC_LAST_TASK_INFO);
	}

	/**
	* @brief 마지막 컨텐츠 플레이 정보(응답)
	*/
	public void ResponseLastTaskInfo(LastTaskInfoResponseBody response)
	{
		// Each entry is matched to a TaskEntry by entry id, and the rewarded flag is stored as 1
		// or 0 in ReceivedEntryId.
		for (int i = 0; i < response.lastTaskEntries.Length; i++)
		{
			TaskEntry taskEntry;
			taskEntry = Config.instance.TaskEntryList.Find(delegate (TaskEntry a) {
			return a.EntryId == response.lastTaskEntries[i].entryId; });
			if (response.lastTaskEntries[i].rewarded)
				taskEntry.ReceivedEntryId = 1;
			else
				taskEntry.ReceivedEntryId = 0;

			// Entry ids without a case, such as 8 to 12, only get the ReceivedEntryId update
			// above.
			switch (response.lastTaskEntries[i].entryId)
			{
				case 1: // 비전의 신전
					// Only the first element of ExpDungeonList receives the count.
					Config.instance.ExpDungeonList[0].PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;
				case 2: // 일일 퀘스트
					// A count equal to the configured round count means every daily round was
					// finished, so the current round is set to null. A missing
					// DailyQuestOfLastDate is created first.
					if (Config.instance.GameConfig.DailyQuestRoundCount == response.lastTaskEntries[i].count)
					{
						if (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate == null)
							Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate = new DailyQuest(0, false, 0, 0);
						Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound = null; // 일일 퀘스트 완료
					}
					else
					{
						if (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate == null)
							Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate = new DailyQuest(0, false, 0, 0);
						// The next round is count plus one; with 2 rounds done the current round
						// becomes round 3, and the other constructor values start at zero or
						// false.
						Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound = new DailyQuestRound(response.lastTaskEntries[i].count + 1, 0, 0, 0, 0, 0, 0, false);
					}
					break;
				case 3: // 안코우 무덤
					// Count of plays for the last date.
					Config.instance.AnkouTomb.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;
				case 4: // 해상 무역로
					Config.instance.TradeShip.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;
				case 5: // 레이드
					// Same completion rule as the daily quest, using SuppressionQuestRoundCount.
					// A missing SuppressionQuestOfLastDate is created first when the counts are equal.
					if (Config.instance.GameConfig.SuppressionQuestRoundCount == response.lastTaskEntries[i].count)
					{
						if (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate == null)
							Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate = new SuppressionQuest(0, false);
						Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound = null; // 레이드 완료
					}
					else
					{
						if (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate == null)
							Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate = new SuppressionQuest(0, false);
						// Same next-round rule as the daily quest: count plus one, other values
						// zero.
						Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound = new SuppressionQuestRound(response.lastTaskEntries[i].count + 1, 0, 0, 0, 0);
					}
					break;
				case 6: // 바람 동굴
					// Only the first element of GoldDungeonList receives the count.
					Config.instance.GoldDungeonList[0].PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;
				case 7: // 저주받은 선착장
					Config.instance.CursedDock.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;

					// 8 : N/A
					// 9 : N/A
					// 10 : N/A
					// 11 : N/A
					// 12 : N/A
				case 13: // 개체 토벌경
					// Count of plays for the last date.
					Config.instance.BossAnnihilation.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;

				case 14: // 실전훈련
					// Count zero resets the turn and restores the full AvailableTime; any other
					// count leaves the turn as is and sets the remaining time to 0.
					if (response.lastTaskEntries[i].count == 0)
					{
						Config.instance.ActualTraining.ActualTrainingTurnOfLastDate = 0;
						Config.instance.ActualTraining.RemainingTimeOfLastDate = Config.instance.ActualTraining.AvailableTime;
					}
					else
						Config.instance.ActualTraining.RemainingTimeOfLastDate = 0f;
					break;

				case 15: // 아레나
					// Count of plays for the last date.
					Config.instance.Arena.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;

				case 16: // 비밀의 방
					Config.instance.SecretChamber.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;

				case 17: // 추락한 도시
					Config.instance.FallenCity.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;

				case 18: // The edge of the Happening (차원회랑)
					// This count goes to the free play counter, not to a general play count.
					Config.instance.FOH.FreePlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;

				case 19: // 구트한 광산
					// The count is stored as a mining count.
					Config.instance.GouthanMine.MiningCountOfLastDate = response.lastTaskEntries[i].count;
					break;

				case 20: // 팀전장
					// Count of plays for the last date.
					Config.instance.TeamBattlefield.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;

				case 21: // 서버 길드 결전장
					Config.instance.GuildBattlefield.PlayCountOfLastDate = response.lastTaskEntries[i].count;
					break;
			}
		}

		// The view is refreshed once, after every entry has been applied.
		_view.UpdateLastTaskInfo();
	}

	/**
	* @brief 로얄젬 랜덤 갯수 획득(요청)
	*/
	public void SendGearAttributeEnchant(string sAccountHeroGearId, bool bOwnFirstUse)
	{// 장비의 피격시 효과
		// The battle power is saved before the command goes out; the response then calls
		// DisplayBattlePower and SetBattlePower.
		_view.SaveCurrentBattlePower();

		// Stored so the response can find the enchanted gear in the inventory or among the
		// equipped items.
		m_sTempAccountHeroGearId = sAccountHeroGearId;

		GearAttributeEnchantCommandBody body = new GearAttributeEnchantCommandBody();
		// new Guid throws FormatException when the string is not in a GUID format, so the command
		// is then not sent.
		body.accountHeroGearId = new Guid(sAccountHeroGearId);
		body.ownFirstUse = bOwnFirstUse;
		SendGenericCommand(body, ClientCommandName.PC_GEAR_ATTR_ENCHANT);
	}

	/**
	* @brief 로얄젬 랜덤 갯수 획득(응답)
	*/
	public void ResponseGearAttributeEnchant(GearAttributeEnchantResponseBody response)
	{
		// 골드 업데이트
		Config.instance.SelectedPlayCharacter.Gold = response.gold;
		// Both gold fields are overwritten with server totals.
		Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;

		// 인벤토리 슬롯 업데이트
		UpdateInventorySlots(response.changedInventorySlots, null, false);

		HeroGear heroGear = null;
		// The gear is searched among inventory slots first; only if it is not there is the
		// equipped gear list checked.
		InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) {
			return a.SlotItemType == (int)InventoryItemType.HeroGear && ((HeroGear)a.SlotItem).AccountHeroGearId == m_sTempAccountHeroGearId; });
		if (invenSlot != null)
			heroGear = invenSlot.SlotItem as HeroGear;
		else
		{
			EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate (EquippedHeroGear a) {
				return a.HeroGear.AccountHeroGearId == m_sTempAccountHeroGearId; });
			heroGear = equippedHeroGear.HeroGear;
		}

		if (heroGear != null)
		{
			// The attribute enchant level and owned flag are replaced with the server values.
			heroGear.AttrEnchantLevel = response.attrEnchantLevel;
			heroGear.Owned = response.gearOwned;
		}

		// Battle power is shown and set after the gear has changed, then the enchant view is
		// refreshed.
		_view.DisplayBattlePower();
		_view.SetBattlePower();
		_view.UpdateGearAttributeEnchant();

		// Only gear found in the inventory opens the gear popup; equipped gear stops after the
		// view updates above.
		if (invenSlot != null)
		{
			heroGear = (HeroGear)invenSlot.SlotItem;
			// GearInventorySlotList is reset to this one slot only if the character's total level
			// meets the gear's required level; the popup opens either way.
			if (heroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
			{
				GearInventorySlotList.Clear();
				GearInventorySlotList.Add(invenSlot);
			}
			_view.OpenGearPopup();
		}
	}

	/**
	* @brief 장비 룬 강화(요청)
	*/
	public void SendGearRuneEnchant(string sAccountHeroGearId, int nRuneId, bool bOwnFirstUse)
	{
		// The battle power is saved before sending, as in SendGearAttributeEnchant.
		_view.SaveCurrentBattlePower();

		m_sTempAccountHeroGearId = sAccountHeroGearId;
		// Kept with the gear id so the response knows which rune on which gear to update.
		m_nTempRuneId = nRuneId;

		GearRuneEnchantCommandBody body = new GearRuneEnchantCommandBody();
		body.accountHeroGearId = new Guid(sAccountHeroGearId);
		body.runeId = nRuneId;
		body.ownFirstUse = bOwnFirstUse;
		SendGenericCommand(body, ClientCommandName.PC_GEAR_RUNE_ENCHANT);
	}

	/**
	* @brief 장비 룬 강화(응답)
	*/
	public void ResponseGearRuneEnchant(GearRuneEnchantResponseBody response)
	{
		// Set to true below only when the rune's value went up; passed to UpdateGearRuneEnchant.
		bool bIsRuneUp = false;
		// 골드 업데이트
		Config.instance.SelectedPlayCharacter.Gold = response.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;

		// 인벤토리 슬롯 업데이트
		UpdateInventorySlots(response.changedInventorySlots, null, false);

		HeroGear heroGear = null;
		InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) {
			return a.SlotItemType == (int)InventoryItemType.HeroGear && ((HeroGear)a.SlotItem).AccountHeroGearId == m_sTempAccountHeroGearId; });
		if (invenSlot != null)
			heroGear = invenSlot.SlotItem as HeroGear;
		else
		{
			EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate (EquippedHeroGear a) {
				return a.HeroGear.AccountHeroGearId == m_sTempAccountHeroGearId; });
			heroGear = equippedHeroGear.HeroGear;
		}

		if (heroGear != null)
		{
			heroGear.Owned = response.gearOwned;

			HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find(delegate (HeroGearRune a) {
				return a.RuneId == m_nTempRuneId; });
			if (heroGearRune != null)
			{
				// An existing rune counts as raised only if the new value is higher; old 10 and
				// new 12.5 give true, and an equal or lower value gives false.
				bIsRuneUp = response.value - heroGearRune.Value > 0f;
				heroGearRune.Value = response.value;
			}
			else
			{
				// A rune the gear did not have yet counts as raised when its first value is above
				// zero.
				bIsRuneUp = response.value > 0f;
				// The new rune is appended and the list is then sorted by RuneId in ascending
				// order, so runes stay in id order.
				heroGear.HeroGearRuneList.Add(new HeroGearRune(heroGear.AccountHeroGearId, m_nTempRuneId, response.value));
				heroGear.HeroGearRuneList.Sort(delegate (HeroGearRune id1, HeroGearRune id2) {
					return id1.RuneId.CompareTo(id2.RuneId); });
			}
		}

		_view.DisplayBattlePower();
		_view.SetBattlePower();
		_view.UpdateGearRuneEnchant(bIsRuneUp);

		// Same popup rule as for attribute enchanting: only inventory gear reopens the gear popup.
		if (invenSlot != null)
		{
			heroGear = (HeroGear)invenSlot.SlotItem;
			if (heroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
			{
				GearInventorySlotList.Clear();
				GearInventorySlotList.Add(invenSlot);
			}
			_view.OpenGearPopup();
		}
	}

	/**
	* @brief 코스튬 강화(요청)
	*/
	public void SendCostumeEnchant(int nCostumeId)
	{
		// The battle power is saved before the costume command goes out.
		_view.SaveCurrentBattlePower();

		CostumeEnchantCommandBody body = new CostumeEnchantCommandBody();
		// The chained assignment both fills the body and stores the id in m_nCostumeId.
		body.id = m_nCostumeId = nCostumeId;
		SendGenericCommand(body, ClientCommandName.PC_COSTUME_ENCHANT);
	}

	/**
	* @brief 코스튬 강화(응답)
	*/
	public void ResponseCostumeEnchant(CostumeEnchantResponseBody response)
	{
		// 인벤토리 슬롯 업데이트
		UpdateInventorySlots(response.changedInventorySlots, null, false);

		// 코스튬 정보 업데이트
		Config.instance.SelectedPlayCharacter.HeroCostume.Level = response.level;

		// Battle power is shown and set after the costume level change.
		_view.DisplayBattlePower();
		_view.SetBattlePower();
		_view.UpdateCostumeEnchant();
	}

	/**
	* @brief 코스튬 장착(요청)
	*/
	public void SendCostumeEquip(int nCostumeId)
	{
		// The battle power is saved before the equip command goes out.
		_view.SaveCurrentBattlePower();

		CostumeEquipCommandBody body = new CostumeEquipCommandBody();
		// The id is kept because ResponseCostumeEquip reads it from m_nCostumeId rather than from
		// the body.
		body.id = m_nCostumeId = nCostumeId;
		SendGenericCommand(body, ClientCommandName.PC_COSTUME_EQUIP);
	}

	/**
	* @brief 코스튬 장착(응답)
	*/
	public void ResponseCostumeEquip(CostumeEquipResponseBody response)
	{
		// 코스튬 정보 업데이트
		Config.instance.SelectedPlayCharacter.CostumeVisible = response.visible;
		// The costume id comes from the stored request value; visibility comes from the response.
		Config.instance.SelectedPlayCharacter.CostumeId = m_nCostumeId;

		_view.DisplayBattlePower();
		_view.SetBattlePower();
		_view.UpdateCostumeEquip();
	}

	/**
	* @brief 코스튬 해제(요청)
	*/
	public void CostumeUnequip()
	{
		// The battle power is saved before the unequip command goes out.
		_view.SaveCurrentBattlePower();

		CostumeUnequipCommandBody body = new CostumeUnequipCommandBody();
		SendGenericCommand(body, ClientCommandName.PC_COSTUME_UNEQUIP);
	}

	/**
	* @brief 코스튬 해제(응답)
	*/
	public void ResponseCostumeUnequip(CostumeUnequipResponseBody response)
	{
		// 코스튬 정보 업데이트
		Config.instance.SelectedPlayCharacter.CostumeId = 0;

		// Battle power is shown and set after the costume id has been reset to 0.
		_view.DisplayBattlePower();
		_view.SetBattlePower();
		_view.UpdateCostumeUnequip();
	}

	/**
	* @brief 코스튬 보이기 안보이기 설정 (요청)
	*/
	public void SendCostumeVisibilityChange(bool bVisible)
	{
		CostumeVisibilityChangeCommandBody body = new CostumeVisibilityChangeCommandBody();
		// The flag is kept because the response handler applies m_bVisible, not a value from the
		// body.
		body.visible = m_bVisible = bVisible;
		SendGenericCommand(body, ClientCommandName.PC_COSTUME_VISIBILITY_CHANGE);
	}

	/**
	* @brief 코스튬 보이기 안보이기 설정 (응답)
	*/
	public void ResponseCostumeVisibilityChange(CostumeVisibilityChangeResponseBody response)
	{
		// The requested visibility is applied only once the server has answered.
		Config.instance.SelectedPlayCharacter.CostumeVisible = m_bVisible;
		_view.UpdateCostumeVisibilityChange();
	}

	/**
	* @brief 코스튬 판매, 분해 (요청)
	*/
	public void SendCostumeTicketDisassemble(int nSlotNo, int nCnt)
	{
		// The slot number and count are kept in controller fields alongside the command.
		m_nTmpSlotNo = nSlotNo;
		m_nTmpCnt = nCnt;
		CostumeTicketDisassembleCommandBody body = new CostumeTicketDisassembleCommandBody();
		body.slotNo = nSlotNo;
		body.count = nCnt;
		SendGenericCommand(body, ClientCommandName.PC_COSTUME_TICKET_DISASSEMBLE);
	}

	/**
	* @brief 코스튬 판매, 분해 (응답)
	*/
	public void ResponseCostumeTicketDisassemble(CostumeTicketDisassembleResponseBody response)
	{
		// 인벤토리 슬롯 업데이트
		UpdateInventorySlots(response.changedInventorySlots, null, false);
		// Inventory changes come only from the response's changed slots.
		_view.UpdateCostumeTicketDisassemble();
	}

	/**
	* @brief 코스튬 분해 (요청)
	*/
	public void SendCostumeDisassemble(int nCostumeId)
	{
		// Kept so ResponseCostumeDisassemble knows which costume to remove.
		m_nCostumeId = nCostumeId;
		CostumeDisassembleCommandBody body = new CostumeDisassembleCommandBody();
		body.id = nCostumeId;
		SendGenericCommand(body, ClientCommandName.PC_COSTUME_DISASSEMBLE);
	}

	/**
	* @brief 코스튬 분해 (응답)
	*/
	public void ResponseCostumeDisassemble(CostumeDisassembleResponseBody response)
	{
		// 코스튬 정보 업데이트
		Config.instance.SelectedPlayCharacter.HeroCostumeList.RemoveAll(delegate (HeroCostume a) {
			// RemoveAll drops every HeroCostume with this id, so duplicates would go too.
			return a.CostumeId == m_nCostumeId; });

		// 인벤토리 슬롯 업데이트
		UpdateInventorySlots(response.changedInventorySlots, null, false);
		_view.UpdateCostumeDisassemble();
	}

	/**
	* @brief 탈것 FP자동지급 이벤트
	*/
	public void EventMountFPAutoRecovery(SEBMountFPAutoRecoveryEventBody response)
	{
		// 캐릭터 대륙정보 업데이트
		if (response.fp > 0)
			Config.instance.SelectedPlayCharacter.Fp = response.fp;
		// 일정시간마다 지급됨.
		Config.instance.SelectedPlayCharacter.FpAutoRecoveryRemainintTime = response.fpAutoRecovryRemainingTime + Time.realtimeSinceStartup;

		// Fp is replaced only when the event value is positive, while the next recovery deadline
		// is always reset from the remaining seconds plus realtimeSinceStartup.
		_view.SetFP();
	}

	/**
	 * @brief 지역 이동
	 */
	public void MovePrevScene()
	{
		string strSceneName;
		// Continent id 0 selects the "Town" scene; any other id maps to a "Region_" scene name.
		if (Config.instance.SelectedPlayCharacter.ContinentId == 0)
		{
			strSceneName = "Town";
		}
		else
		{
			// The "0#" format pads to at least two digits: 3 gives "Region_03", 12 gives
			// "Region_12" and 123 gives "Region_123".
			strSceneName = "Region_" + Config.instance.SelectedPlayCharacter.ContinentId.ToString("0#");
		}
		// The coroutine is started on the view by method name, so the scene load runs on the
		// view's MonoBehaviour.
		_view.StartCoroutine("LoadScene", strSceneName);
	}

	/**
	* @brief 포션 설정(요청)
	*/
	public void SendPotionSetting(int nManualHpPotionId)
	{
		// Stored so that ResponsePotionSetting can apply the manual potion the user asked for.
		m_nManualHpPotionId = nManualHpPotionId;
		HpPotionSettingCommandBody body = new HpPotionSettingCommandBody();
		body.manualHpPotionId = nManualHpPotionId;
		SendGenericCommand(body, ClientCommandName.PC_HP_POTION_SETTING);
	}

	/**
	* @brief 포션 설정(응답)
	*/
	public void ResponsePotionSetting()
	{
		// 포션 슬롯 설정
		_view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, m_nManualHpPotionId);
	}

	/**
	* @brief 포션 변경 이벤트
	*/
	public void UpdateAutoHpPotion(SEBAutoHpPotionChangeEventBody eventBody)
	{
		// 포션 슬롯 설정
		_view.SetHpPotionSlot(eventBody.hpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
	}

	/**
	* @brief 자동 포션 사용 설정 (요청)
	* // 전투중 캐릭터 이외 약물 자동사용 여부
	* // *.	On(true)가 되면 자동포션이 자동으로 사용된다.
	* // *.	Off(false)가 되면 직접포션으로 사용하지 않으면 10초간 사용이 불가능하고 사용된다.
	*/
	public void SendAutomaticUseHpPotion(bool bAutomaticUseHpPotion)
	{
		// Only the command is sent; no response handler in this class stores the setting locally.
		AutomaticUseHpPotionCommandBody body = new AutomaticUseHpPotionCommandBody();
		body.isAutomaticUseHpPotion = bAutomaticUseHpPotion;
		SendGenericCommand(body, ClientCommandName.PC_AUTOMATIC_USE_HP_POTION);
	}

	/**
	* @brief 럭키백 선물 정보(요청)
	*/
	public void SendLuckybagEventInfo()
	{
		// The request carries no parameters; ResponseLuckybagEventInfo hands the whole response to
		// the view.
		LuckyBagEventInfoCommandBody body = new LuckyBagEventInfoCommandBody();
		SendGenericCommand(body, ClientCommandName.PC_LUCKBAG_EVENT_INFO);
	}

	/**
	* @brief 럭키백 선물 정보(응답)
	*/
	public void ResponseLuckybagEventInfo(LuckyBagEventInfoResponseBody response)
	{
		// The response is passed on unchanged; no state is kept here.
		_view.UpdateLuckybagEventInfo(response);
	}
	/**
	* @brief 구매처리중인 상태 요청
	*/
	public void SendPurchaseProductList()
	{
		// The request carries no parameters.
		PurchaseProductListCommandBody body = new PurchaseProductListCommandBody();
		SendGenericCommand(body, ClientCommandName.PC_PURCHASE_PRODUCT_LIST);
	}
	/**
	* @brief 구매처리중인 상태 응답
	*/
	public void ResponsePurchaseProductList(PurchaseProductListResponseBody response)
	{
		// The list is created on first use and cleared each time, so it holds only the products
		// from this response.
		if(Config.instance.PurchaseProductList == null){
			Config.instance.PurchaseProductList = new List<PurchaseProduct>();
		}
		Config.instance.PurchaseProductList.Clear();

		for(int i = 0; i < response.purchaseProducts.Length; i++){
			PDPurchaseProduct pdPurchaseProduct = response.purchaseProducts[i];

			// Each packet product is copied field by field into a new PurchaseProduct.
			Config.instance.PurchaseProductList.Add(new PurchaseProduct(pdPurchaseProduct.productId, pdPurchaseProduct.inAppProductId, pdPurchaseProduct.name, pdPurchaseProduct.nameKey, 
				pdPurchaseProduct.addOwnDia, pdPurchaseProduct.addUnOwnDia, pdPurchaseProduct.discountRate, pdPurchaseProduct.eventLimitCount, pdPurchaseProduct.tagType, pdPurchaseProduct.sortNo,
				pdPurchaseProduct.startTime, pdPurchaseProduct.endTime, pdPurchaseProduct.type, pdPurchaseProduct.imgFileName));
		}
		// Products are ordered by SortNo ascending. List.Sort is not stable, so products with the
		// same SortNo may come out in any order.
		Config.instance.PurchaseProductList.Sort(delegate(PurchaseProduct a, PurchaseProduct b) {
			if(a.SortNo > b.SortNo)
				return 1;
			else if(a.SortNo < b.SortNo)
				return -1;
			return 0;
		});

		// The view is refreshed after the list has been sorted.
		_view.UpdatePurchaseProductList();
	}

	/**
	 * @brief       약한 포션 사용시 피격 0.5초후 체력 20% 포션 사용
	 */
	public void SendSmallPotionPreferenceBattleSetting()
	{ // 전투중 약한 포전 우선사용 설정 패킷 전송
		SmallPotionPreferenceBattleSettingCommandBody body = new SmallPotionPreferenceBattleSettingCommandBody();

		// Sends the value already stored on the character, so callers must set SmallPotionPrefered
		// before calling this.
		body.smallPotionPrefered = Config.instance.SelectedPlayCharacter.SmallPotionPrefered;
		
		SendGenericCommand(body, ClientCommandName.PC_SMALL_POTION_PREFERENCE_BATTLE_SETTING);
	}
}

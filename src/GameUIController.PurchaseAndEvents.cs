/*
 * Drives the client side of in-app purchase results and of event reward, ranking and battlefield
 * messages, keeping Config.instance and the view in step with server replies. WaitPurchaseProduct
 * polls Config.instance.LastestReturnValue and reports the store outcome to the server through the
 * matching Send method. Each server reply then lands in a Receive handler that clears loading and
 * shows an alert. Reward requests come in Send/Receive pairs: the Send method stores the requested
 * entry or id in a field, and the Receive method reads that field to mark the entry rewarded, so a
 * Receive must follow its own Send.
 */
using ClientCommon;
using ClientCommon.ClientEventBody;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameUIController
{
	/// <summary>
	/// Handles the server's reply to a completed purchase. The loading state is cleared and the
	/// success alert shown before the null check, so a null body still gets the alert and the
	/// display refresh at the end, but no state changes. With a body, it sends tracking events,
	/// copies event dates, balances and timers into Config.instance, and may apply a VIP level
	/// change. m_nInAppProductId must match an entry in both InAppProductList and
	/// PurchaseProductList, because the results of Find are dereferenced without a null check.
	/// </summary>
	public void ReceivePurchaseProductComplete(PurchaseProductCompleteResponseBody body)
	{
		_view.SetLoading(false, true);
		ModalPanel.Instance().SetButton1(true);
		_view.Alert(Config.instance.Dic["A21_TXT_073"], Config.instance.Dic["A04_BTN_016"], null);
		if (body != null)
		{
			if (body.isFirstPurchase)
			{
				Config.instance.SendTrackEvent("first_InAppPurchase", null);
			}
			Config.instance.SendTrackEvent("InAppPurchase-PurchaseSuccess", null);
			Config.instance.SendTrackEvent("purchase_count", m_nBuyCount.ToString());
			PurchaseProduct purchaseProduct = Config.instance.PurchaseProductList.Find((PurchaseProduct id) => id.InAppProductId == m_nInAppProductId);
			if (Config.instance.CurrentMode != 100)
			{
				// priceAmountMicros holds the price in millionths of a currency unit, so
				// multiplying by 1E-06 gives the amount; for example 1990000 becomes 1.99. No
				// revenue event is sent when CurrentMode is 100.
				Config.instance.SendTrackEvent("revenue", (LitJsonUtil.GetLongProperty(Config.instance.InAppProductList.Find((InAppProduct key) => key.InAppProductId == m_nInAppProductId).SkuDetails, "priceAmountMicros") * 1E-06).ToString());
			}
			// Passes the newly bought diamonds as a difference: the server total minus the total
			// still cached locally, e.g. 800 - 500 = 300. This must run before TotalPurchasedDia
			// is overwritten below, or the difference would always be 0.
			Config.instance.SelectedPlayCharacter.UpdateChargeDia(body.purchaseTime.Date, body.totalPurchasedDia - Config.instance.SelectedPlayCharacter.TotalPurchasedDia);
			Config.instance.Day30RewardEvent.StartDate = body.day30StartDate;
			Config.instance.Day30RewardEvent.EndDate = body.day30EndDate;
			Config.instance.Day30DiaRewardEvent.StartDate = body.day30DiaStartDate;
			Config.instance.Day30DiaRewardEvent.EndDate = body.day30DiaEndDate;
			Config.instance.FirstChargeEvent.FirstChargeEventAccomplished = body.firstChargeEventAccomplished;
			// The server sends time left, and adding Time.realtimeSinceStartup turns it into a
			// deadline on Unity's realtime clock. For example, 3600 left at 120 seconds since
			// startup is stored as 3720. The same applies to the two lines after it.
			Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime = body.levelUpPackageRemainingTime + Time.realtimeSinceStartup;
			Config.instance.LevelUpPackageEvent2.LevelUpPackage2RemainingTime = body.levelUpPackage2RemainingTime + Time.realtimeSinceStartup;
			Config.instance.LevelUpPackageEvent3.LevelUpPackage3RemainingTime = body.levelUpPackage3RemainingTime + Time.realtimeSinceStartup;
			Config.instance.SelectedPlayCharacter.Dia = body.dia;
			Config.instance.SelectedPlayCharacter.OwnDia = body.ownDia;
			Config.instance.SelectedPlayCharacter.TotalPurchasedDia = body.totalPurchasedDia;
			// Battle power is saved before VIPLevel changes so the view can compare old and new
			// power after SetVIPLevel and UpdateBuffs apply the new level's effects.
			if (Config.instance.SelectedPlayCharacter.VIPLevel != body.vipLevel)
			{
				_view.ShowVipLevelUpEffect(body.vipLevel);
				_view.SaveCurrentBattlePower();
				Config.instance.SelectedPlayCharacter.VIPLevel = body.vipLevel;
				_view.SetVIPLevel();
				_view.UpdateBuffs();
			}
			// A product of Type 7 sets the inventory slot count straight to the configured maximum
			// and zeroes InventoryExtendLoginDuration.
			if (Config.instance.PurchaseProductList.Find((PurchaseProduct id) => id.InAppProductId == m_nInAppProductId).Type == 7)
			{
				Config.instance.SelectedPlayCharacter.InventorySlotCount = Config.instance.GameConfig.InventorySlotMaxCount;
				Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration = 0;
			}
		}
		// Runs whether or not the body was null, so the charge display and special-event purchase
		// view are always refreshed after the reply.
		_view.InitChargeDisplay();
		_view.UpdateSpecialEventPurchase();
	}

	/// <summary>
	/// Tells the server that the store purchase identified by logId was cancelled. The finally
	/// block sends the command even when new Guid throws on a null or badly formatted logId; logId
	/// then keeps its default, and the exception still reaches the caller after the send.
	/// </summary>
	public void SendPurchaseProductCancel(string logId)
	{
		PurchaseProductCancelCommandBody purchaseProductCancelCommandBody = new PurchaseProductCancelCommandBody();
		try
		{
			purchaseProductCancelCommandBody.logId = new Guid(logId);
		}
		finally
		{
			SendGenericCommand(purchaseProductCancelCommandBody, ClientCommandName.PurchaseProductCancel, true, false);
		}
	}

	/// <summary>
	/// Cancel and fail replies change no game state: they clear loading, re-enable the modal's
	/// first button and show a fixed message, each with its own text key.
	/// </summary>
	public void ReceivePurchaseProductCancel(PurchaseProductCancelResponseBody body)
	{
		_view.SetLoading(false, true);
		ModalPanel.Instance().SetButton1(true);
		_view.Alert(Config.instance.Dic["A21_TXT_075"], Config.instance.Dic["A04_BTN_016"], null);
	}

	/// <summary>
	/// failReason is assigned before logId is parsed, so it is part of the command that the finally
	/// block sends, even if the Guid parse throws.
	/// </summary>
	public void SendPurchaseProductFail(string failReason, string logId)
	{
		PurchaseProductFailCommandBody purchaseProductFailCommandBody = new PurchaseProductFailCommandBody();
		try
		{
			purchaseProductFailCommandBody.failReason = failReason;
			purchaseProductFailCommandBody.logId = new Guid(logId);
		}
		finally
		{
			SendGenericCommand(purchaseProductFailCommandBody, ClientCommandName.PurchaseProductFail, true, false);
		}
	}

	public void ReceivePurchaseProductFail(PurchaseProductFailResponseBody body)
	{
		_view.SetLoading(false, true);
		ModalPanel.Instance().SetButton1(true);
		_view.Alert(Config.instance.Dic["A21_TXT_074"], Config.instance.Dic["A04_BTN_016"], null);
	}

	/// <summary>
	/// Coroutine started after a store purchase. It waits until the store result has been written
	/// to Config.instance.LastestReturnValue, then reports that result to the server.
	/// </summary>
	public IEnumerator WaitPurchaseProduct(string logId)
	{
		// Both None and Error_InventoryIsFull keep the coroutine waiting, so a full-inventory
		// result does not end the purchase flow here.
		yield return new WaitUntil(() => Config.instance.LastestReturnValue != ReturnValue.None && Config.instance.LastestReturnValue != ReturnValue.Error_InventoryIsFull);
		if (InGameController.Inst.IsConnected)
		{
			// Only Complete, Cancel and Fail send a command. Any other return value falls through
			// and is simply reset below.
			switch (Config.instance.LastestReturnValue)
			{
			case ReturnValue.Purchase_Complete:
				SendPurchaseProductComplete(logId);
				break;
			case ReturnValue.Purchase_Cancel:
				SendPurchaseProductCancel(logId);
				Config.instance.SendTrackEvent("Abandon IAP", null);
				break;
			case ReturnValue.Purchase_Fail:
				SendPurchaseProductFail(Config.instance.LastestErrorMessage, logId);
				Config.instance.SendTrackEvent("InAppPurchase-ErrorPuchasing", null);
				break;
			}
			// Resetting to None and _productID to -1 makes the next purchase wait for a fresh
			// result instead of reusing this one.
			Config.instance.LastestReturnValue = ReturnValue.None;
			_productID = -1;
		}
		else
		{
			// With no connection, logId is kept in Config.instance and the view reconnects.
			// LastestReturnValue is not reset on this path, so the store result stays available.
			Config.instance.LogId = logId;
			_view.ReconnectForPurchase();
		}
	}

	/// <summary>
	/// The four ranking events store the player's ranking and set toggle mark 1, 2, 3 or 4
	/// respectively. Super Cashback uses mark 4 and also needs a matching entry.
	/// </summary>
	public void EventBossSlayerEventRankingDetermined(int nRanking)
	{
		Config.instance.BossSlayerEvent.MyRanking = nRanking;
		_view.SetToggleMark(1);
	}

	public void EventChargeMasterEventRankingDetermined(int nRanking)
	{
		Config.instance.ChargeMasterEvent.MyRanking = nRanking;
		_view.SetToggleMark(2);
	}

	public void EventConsumeMasterEventRankingDetermined(int nRanking)
	{
		Config.instance.ConsumeMasterEvent.MyRanking = nRanking;
		_view.SetToggleMark(3);
	}

	/// <summary>
	/// If nEntryId matches no Super Cashback entry, the event is ignored entirely: no ranking is
	/// stored and no toggle mark is set.
	/// </summary>
	public void EventSuperCashbackEventRankingDetermined(int nEntryId, int nRanking, int nCashbackBonusUnOwnDia)
	{
		SuperCashbackEventEntry superCashbackEventEntry = Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find((SuperCashbackEventEntry a) => a.EntryId == nEntryId);
		if (superCashbackEventEntry != null)
		{
			superCashbackEventEntry.MyRanking = nRanking;
			superCashbackEventEntry.CashbackBonusUnOwnDia = nCashbackBonusUnOwnDia;
			_view.SetToggleMark(4);
		}
	}

	/// <summary>
	/// _continuationChargeEntry works as a pending-request guard. While it is non-null, further
	/// calls send nothing; the matching Receive clears it. If entryID matches no entry, Find
	/// returns null and the guard is not set.
	/// </summary>
	public void SendContinuationChargeRewardReceive(int entryID)
	{
		if (_continuationChargeEntry == null)
		{
			ContinuationChargeRewardReceiveCommandBody continuationChargeRewardReceiveCommandBody = new ContinuationChargeRewardReceiveCommandBody();
			_continuationChargeEntry = Config.instance.ContinuationChargeEntryList.Find((ContinuationChargeEntry match) => match.EntryId == entryID);
			continuationChargeRewardReceiveCommandBody.entryId = entryID;
			SendGenericCommand(continuationChargeRewardReceiveCommandBody, ClientCommandName.ContinuationChargeRewardReceive, true, false);
		}
	}

	public void ReceiveContinuationChargeRewardReceive(ContinuationChargeRewardReceiveResponseBody body)
	{
		// A null body means the request failed, so IsRewarded becomes false. The field is cleared
		// in both cases, which allows the next request to be sent.
		_continuationChargeEntry.IsRewarded = (body != null);
		_continuationChargeEntry = null;
		if (body != null)
		{
			UpdateInventorySlots(body.changedInventorySlots, null, true);
			// The reward popup opens only when at least one inventory slot changed. The view's own
			// Receive callback runs either way.
			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}
			_view.ReceiveContinuationChargeRewardReceive();
		}
	}

	/// <summary>
	/// Uses the same single-pending guard as the continuation reward, through _dailyChargeEntry.
	/// </summary>
	public void SendDailyChargeRewardReceive(int entryID)
	{
		if (_dailyChargeEntry == null)
		{
			DailyChargeRewardReceiveCommandBody dailyChargeRewardReceiveCommandBody = new DailyChargeRewardReceiveCommandBody();
			_dailyChargeEntry = Config.instance.DailyChargeEntryList.Find((DailyChargeEntry match) => match.EntryId == entryID);
			dailyChargeRewardReceiveCommandBody.entryId = entryID;
			SendGenericCommand(dailyChargeRewardReceiveCommandBody, ClientCommandName.DailyChargeRewardReceive, true, false);
		}
	}

	public void ReceiveDailyChargeRewardReceive(DailyChargeRewardReceiveResponseBody body)
	{
		_dailyChargeEntry.IsRewarded = (body != null);
		_dailyChargeEntry = null;
		if (body != null)
		{
			// Only the day-of-month is compared. For example, a reply dated the 31st read when
			// server time is on the 1st resets DailyAccumulateChargeDia to 0.
			if (body.date.Day != Config.instance.GameConfig.GetCurrentServerTime().Day)
			{
				Config.instance.SelectedPlayCharacter.DailyAccumulateChargeDia = 0;
			}
			UpdateInventorySlots(body.changedInventorySlots, null, true);
			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}
			_view.ReceiveDailyChargeRewardReceive();
		}
	}

	/// <summary>
	/// Uses the same single-pending guard as the continuation reward, through
	/// _accumlateChargeEntry.
	/// </summary>
	public void SendAccumulateChargeRewardReceive(int entryID)
	{
		if (_accumlateChargeEntry == null)
		{
			AccumulateChargeRewardReceiveCommandBody accumulateChargeRewardReceiveCommandBody = new AccumulateChargeRewardReceiveCommandBody();
			_accumlateChargeEntry = Config.instance.AccumulateChargeEntryList.Find((AccumulateChargeEntry match) => match.EntryId == entryID);
			accumulateChargeRewardReceiveCommandBody.entryId = entryID;
			SendGenericCommand(accumulateChargeRewardReceiveCommandBody, ClientCommandName.AccumulateChargeRewardReceive, true, false);
		}
	}

	public void ReceiveAccumulateChargeRewardReceive(AccumulateChargeRewardReceiveResponseBody body)
	{
		_accumlateChargeEntry.IsRewarded = (body != null);
		_accumlateChargeEntry = null;
		if (body != null)
		{
			UpdateInventorySlots(body.changedInventorySlots, null, true);
			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}
			_view.ReceiveAccumulateChargeRewardReceive();
		}
	}

	/// <summary>
	/// Unlike the three charge rewards, there is no pending guard here. A second call replaces
	/// _accumulateConsumeEntry, so the next reply marks the most recently requested entry.
	/// </summary>
	public void SendAccumulateConsumeRewardReceive(int entryID)
	{
		AccumulateConsumeRewardReceiveCommandBody accumulateConsumeRewardReceiveCommandBody = new AccumulateConsumeRewardReceiveCommandBody();
		_accumulateConsumeEntry = Config.instance.AccumulateConsumeEntryList.Find((AccumulateConsumeEntry match) => match.EntryId == entryID);
		accumulateConsumeRewardReceiveCommandBody.entryId = entryID;
		SendGenericCommand(accumulateConsumeRewardReceiveCommandBody, ClientCommandName.AccumulateConsumeRewardReceive, true, false);
	}

	public void ReceiveAccumulateConsumeRewardReceive(AccumulateConsumeRewardReceiveResponseBody body)
	{
		_accumulateConsumeEntry.IsRewarded = (body != null);
		_accumulateConsumeEntry = null;
		if (body != null)
		{
			UpdateInventorySlots(body.changedInventorySlots, null, true);
			if (body.changedInventorySlots.Length > 0)
			{
				_view.OpenMarblePopup();
			}
			_view.ReceiveAccumulateConsumeRewardReceive();
		}
	}

	/// <summary>
	/// The gear is looked up by comparing the event's gearId, as a string, with AccountHeroGearId.
	/// Gear that is not equipped is ignored. Battle power is saved before SkillDegree changes so
	/// the view can show the difference afterwards.
	/// </summary>
	public void EventGearSkillDegreeChangedEvent(SEBGearSkillDegreeChangedEventBody eventBody)
	{
		EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear a) => a.HeroGear.AccountHeroGearId == eventBody.gearId.ToString());
		if (equippedHeroGear != null)
		{
			_view.SaveCurrentBattlePower();
			int skillDegreeStep = equippedHeroGear.HeroGear.GetSkillDegreeStep();
			equippedHeroGear.HeroGear.SkillDegree = eventBody.skillDegree;
			int skillDegreeStep2 = equippedHeroGear.HeroGear.GetSkillDegreeStep();
			bool updateBuffs = false;
			// A toast and a buff update happen only when the new degree crosses into another step;
			// for example, step 2 becoming 3 shows the toast with 3. A degree change within the
			// same step only refreshes the view.
			if (skillDegreeStep != skillDegreeStep2)
			{
				_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_149"], skillDegreeStep2), 0, ToastPosition.Center);
				updateBuffs = true;
			}
			_view.UpdateGearSkillDegreeChangedEvent(updateBuffs);
		}
	}

	public void SendFirstChargeEventRewardReceive()
	{
		FirstChargeEventRewardReceiveCommandBody body = new FirstChargeEventRewardReceiveCommandBody();
		SendGenericCommand(body, ClientCommandName.FirstChargeEventRewardReceive, true, false);
	}

	/// <summary>
	/// On success, each pet from the reply is wrapped in a HeroPet owned by the selected character
	/// and added to the pet inventory in its server slot, before the item slots are updated and the
	/// popup opens.
	/// </summary>
	public void ReceiveFirstChargeEventRewardReceive(FirstChargeEventRewardReceiveResponseBody body)
	{
		if (body == null)
		{
			_view.ReceiveFirstChargeEventRewardReceive(false);
			return;
		}
		for (int i = 0; i < body.pets.Length; i++)
		{
			PDAccountHeroPetEx pDAccountHeroPetEx = body.pets[i];
			HeroPet heroPet = new HeroPet(pDAccountHeroPetEx);
			heroPet.SetAccountHeroId(Config.instance.SelectedPlayCharacter.CharacterAccountId);
			PetInventorySlot item = new PetInventorySlot(pDAccountHeroPetEx.inventorySlotNo, heroPet);
			Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add(item);
		}
		Config.instance.FirstChargeEvent.FirstChargeEventRewardReceived = true;
		UpdateInventorySlots(body.changedInventorySlots, null, true);
		_view.OpenMarblePopup();
		_view.ReceiveFirstChargeEventRewardReceive(true);
	}

	/// <summary>
	/// m_nEntryId is kept so that the reply can find the entry whose RewardCount it increments.
	/// </summary>
	public void SendLuckyBagEventRewardReceive(int entryID)
	{
		LuckyBagEventRewardReceiveCommandBody luckyBagEventRewardReceiveCommandBody = new LuckyBagEventRewardReceiveCommandBody();
		luckyBagEventRewardReceiveCommandBody.entryId = entryID;
		m_nEntryId = entryID;
		SendGenericCommand(luckyBagEventRewardReceiveCommandBody, ClientCommandName.LuckyBagEventRewardReceive, true, false);
	}

	public void ReceiveLuckyBagEventRewardReceive(LuckyBagEventRewardReceiveResponseBody body)
	{
		if (body == null)
		{
			_view.ReceiveLuckyBagEventRewardReceive(false);
			return;
		}
		// A positive buff id replaces the full-moon buff. A different id first clears the current
		// buff and refreshes buffs; the same id only gets its remaining time renewed.
		if (body.fullMoonBuffId > 0)
		{
			if (Config.instance.SelectedPlayCharacter.FullMoonBuffId != body.fullMoonBuffId)
			{
				Config.instance.SelectedPlayCharacter.SetFullMonBuff(0, 0f);
				_view.UpdateBuffs();
			}
			Config.instance.SelectedPlayCharacter.SetFullMonBuff(body.fullMoonBuffId, body.fullMonnBuffRemainingTime);
		}
		UpdateInventorySlots(body.changedInventorySlots, null, true);
		// Counts one more receipt on the entry saved by the Send method. The entry is dereferenced
		// without a null check, so m_nEntryId must exist in the list.
		Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Find((LuckyBagEventRewardEntry entry) => entry.EntryId == m_nEntryId).RewardCount++;
		_view.OpenMarblePopup();
		_view.ReceiveLuckyBagEventRewardReceive(true);
	}

	public void SendDungeonKingEventRewardReceive(int entryID)
	{
		DungeonKingEventRewardReceiveCommandBody dungeonKingEventRewardReceiveCommandBody = new DungeonKingEventRewardReceiveCommandBody();
		dungeonKingEventRewardReceiveCommandBody.entryId = entryID;
		SendGenericCommand(dungeonKingEventRewardReceiveCommandBody, ClientCommandName.DungeonKingEventRewardReceive, true, false);
	}

	public void ReceiveDungeonKingEventRewardReceive(DungeonKingEventRewardReceiveResponseBody body)
	{
		if (body == null)
		{
			_view.ReceiveDungeonKingEventRewardReceive(false);
			return;
		}
		// The reply carries a single changed slot, which is wrapped in a one-element array because
		// UpdateInventorySlots takes an array.
		PDInventorySlot[] array = new PDInventorySlot[1];
		array[0] = body.changedInventorySlot;
		UpdateInventorySlots(array, null, true);
		_view.OpenMarblePopup();
		_view.ReceiveDungeonKingEventRewardReceive(true);
	}

	/// <summary>
	/// All three level-up package Send methods write the same _entryID, so only the most recent
	/// request's id is remembered for the reply.
	/// </summary>
	public void SendLevelUpPackageEventRewardReceive(int entryID)
	{
		LevelUpPackageEventRewardReceiveCommandBody levelUpPackageEventRewardReceiveCommandBody = new LevelUpPackageEventRewardReceiveCommandBody();
		levelUpPackageEventRewardReceiveCommandBody.entryId = entryID;
		_entryID = entryID;
		SendGenericCommand(levelUpPackageEventRewardReceiveCommandBody, ClientCommandName.LevelUpPackageEventRewardReceive, true, false);
	}

	public void SendLevelUpPackageEvent2RewardReceive(int entryID)
	{
		LevelUpPackageEvent2RewardReceiveCommandBody levelUpPackageEvent2RewardReceiveCommandBody = new LevelUpPackageEvent2RewardReceiveCommandBody();
		levelUpPackageEvent2RewardReceiveCommandBody.entryId = entryID;
		_entryID = entryID;
		SendGenericCommand(levelUpPackageEvent2RewardReceiveCommandBody, ClientCommandName.LevelUpPackageEvent2RewardReceive, true, false);
	}

	public void SendLevelUpPackageEvent3RewardReceive(int entryID)
	{
		LevelUpPackageEvent3RewardReceiveCommandBody levelUpPackageEvent3RewardReceiveCommandBody = new LevelUpPackageEvent3RewardReceiveCommandBody();
		levelUpPackageEvent3RewardReceiveCommandBody.entryId = entryID;
		_entryID = entryID;
		SendGenericCommand(levelUpPackageEvent3RewardReceiveCommandBody, ClientCommandName.LevelUpPackageEvent3RewardReceive, true, false);
	}

	/// <summary>
	/// On success, the reply's diamond balances replace the cached ones and the entry saved in
	/// _entryID is marked rewarded. All three variants report to the same view method, and only
	/// Event2 also updates inventory slots.
	/// </summary>
	public void ReceiveLevelUpPackageEventRewardReceive(LevelUpPackageEventRewardReceiveResponseBody body)
	{
		if (body == null)
		{
			_view.ReceiveLevelUpPackageEventRewardReceive(false);
			return;
		}
		Config.instance.SelectedPlayCharacter.Dia = body.dia;
		Config.instance.SelectedPlayCharacter.OwnDia = body.ownDia;
		Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Find((LevelUpPackageEventEntry match) => match.EntryId == _entryID).IsRewarded = true;
		_view.ReceiveLevelUpPackageEventRewardReceive(true);
	}

	public void ReceiveLevelUpPackageEvent2RewardReceive(LevelUpPackageEvent2RewardReceiveResponseBody body)
	{
		if (body == null)
		{
			_view.ReceiveLevelUpPackageEventRewardReceive(false);
			return;
		}
		Config.instance.SelectedPlayCharacter.Dia = body.dia;
		Config.instance.SelectedPlayCharacter.OwnDia = body.ownDia;
		Config.instance.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Find((LevelUpPackageEvent2Entry match) => match.EntryId == _entryID).IsRewarded = true;
		UpdateInventorySlots(body.changedInventorySlots, null, true);
		_view.ReceiveLevelUpPackageEventRewardReceive(true);
	}

	public void ReceiveLevelUpPackageEvent3RewardReceive(LevelUpPackageEvent3RewardReceiveResponseBody body)
	{
		if (body == null)
		{
			_view.ReceiveLevelUpPackageEventRewardReceive(false);
			return;
		}
		Config.instance.SelectedPlayCharacter.Dia = body.dia;
		Config.instance.SelectedPlayCharacter.OwnDia = body.ownDia;
		Config.instance.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Find((LevelUpPackageEvent3Entry match) => match.EntryId == _entryID).IsRewarded = true;
		_view.ReceiveLevelUpPackageEventRewardReceive(true);
	}

	/// <summary>
	/// When the bag arrived by mail a toast is shown first; the inventory slots are updated in
	/// either case.
	/// </summary>
	public void ReceiveLuckyBagAcquired(SEBLuckyBagAcquiredEventBody body)
	{
		if (body.isMail)
		{
			_view.DisplayToastMessage(Config.instance.Dic["A07_TXT_122"], 0, ToastPosition.Center);
		}
		UpdateInventorySlots(body.changedInventorySlots, null, true);
		_view.ReceiveLuckyBagAcquired();
	}

	public void ReceiveDungeonKingEventClearCountChanged(SEBDungeonKingEventClearCountChangedEventBody body)
	{
		Config.instance.DungeonKingEvent.DungeonKingEventClearCount = body.clearCount;
		_view.ReceiveDungeonKingEventClearCountChanged();
	}

	/// <summary>
	/// The alert's button callback is _view.GotoLogin, so closing it takes the player back to the
	/// login screen.
	/// </summary>
	public void EventLoginDuplicatedEvent()
	{
		_view.Alert(Config.instance.Dic["A02_TXT_141"], Config.instance.Dic["A04_BTN_016"], _view.GotoLogin);
	}

	/// <summary>
	/// _receiveDays is shared with SendDay30DiaRewardReceive, and each reply looks up its reward by
	/// that day number.
	/// </summary>
	public void SendDay30RewardReceive(int receiveDays)
	{
		Day30RewardReceiveCommandBody day30RewardReceiveCommandBody = new Day30RewardReceiveCommandBody();
		day30RewardReceiveCommandBody.receiveDays = receiveDays;
		_receiveDays = receiveDays;
		SendGenericCommand(day30RewardReceiveCommandBody, ClientCommandName.Day30RewardReceive, true, false);
	}

	public void ReceiveDay30RewardReceive(Day30RewardReceiveResponseBody body)
	{
		if (body == null)
		{
			_view.ReceiveDay30RewardReceive(false);
			return;
		}
		Config.instance.Day30RewardEvent.Day30RewardList.Find((Day30Reward match) => match.Day == _receiveDays).IsRewarded = true;
		UpdateInventorySlots(body.changedInventorySlots, null, true);
		_view.OpenMarblePopup();
		_view.ReceiveDay30RewardReceive(true);
	}

	public void SendDay30DiaRewardReceive(int receiveDays)
	{
		Day30DiaRewardReceiveCommandBody day30DiaRewardReceiveCommandBody = new Day30DiaRewardReceiveCommandBody();
		day30DiaRewardReceiveCommandBody.receiveDays = receiveDays;
		_receiveDays = receiveDays;
		SendGenericCommand(day30DiaRewardReceiveCommandBody, ClientCommandName.Day30DiaRewardReceive, true, false);
	}

	public void ReceiveDay30DiaRewardReceive(Day30DiaRewardReceiveResponseBody body)
	{
		// The reply's unOwnDia goes into Dia, the same field that body.dia fills in the other
		// handlers, and ownDia goes into OwnDia.
		Config.instance.Day30DiaRewardEvent.Day30DiaRewardList.Find((Day30DiaReward match) => match.Day == _receiveDays).IsRewarded = true;
		Config.instance.SelectedPlayCharacter.Dia = body.unOwnDia;
		Config.instance.SelectedPlayCharacter.OwnDia = body.ownDia;
		_view.ReceiveDay30DiaRewardReceive();
	}

	/// <summary>
	/// The heartbeat goes out as a client event through SendGenericEvent, not as a command.
	/// </summary>
	public void EventHeartBeat()
	{
		CEBHeartBeatEventBody body = new CEBHeartBeatEventBody();
		SendGenericEvent(body, ClientEventName.HeartBeat, true, false);
	}

	public void SendTeamBattlefieldInfo()
	{
		TeamBattlefieldInfoCommandBody body = new TeamBattlefieldInfoCommandBody();
		SendGenericCommand(body, ClientCommandName.TeamBattlefieldInfo, true, false);
	}

	public void SendTeamBattlefieldEnter()
	{
		TeamBattlefieldEnterCommandBody body = new TeamBattlefieldEnterCommandBody();
		SendGenericCommand(body, ClientCommandName.TeamBattlefieldEnter, true, false);
	}

	public void SendGuildBattlefieldInfo()
	{
		GuildBattlefieldInfoCommandBody body = new GuildBattlefieldInfoCommandBody();
		SendGenericCommand(body, ClientCommandName.GuildBattlefieldInfo, true, false);
	}

	public void SendGuildBattlefieldEnter()
	{
		GuildBattlefieldEnterCommandBody body = new GuildBattlefieldEnterCommandBody();
		SendGenericCommand(body, ClientCommandName.GuildBattlefieldEnter, true, false);
	}

	/// <summary>
	/// Info replies go to the view for display, while enter, exit and abandon replies are passed
	/// unchanged to the team or guild battlefield controller singleton.
	/// </summary>
	public void ResponseTeamBattlefieldInfo(TeamBattlefieldInfoResponseBody body)
	{
		_view.UpdateTeamBattlefieldInfo(body);
	}

	public void ResponseTeamBattlefieldEnter(TeamBattlefieldEnterResponseBody body)
	{
		TeamBattlefieldController.Inst.ReceiveTeamBattlefieldEnter(body);
	}

	public void ResponseTeamBattlefieldExit(TeamBattlefieldExitResponseBody body)
	{
		TeamBattlefieldController.Inst.ReceiveTeamBattlefieldExit(body);
	}

	public void ResponseTeamBattlefieldAbandon(TeamBattlefieldAbandonResponseBody body)
	{
		TeamBattlefieldController.Inst.ReceiveTeamBattlefieldAbandon(body);
	}

	public void ResponseGuildBattlefieldInfo(GuildBattlefieldInfoResponseBody body)
	{
		_view.UpdateGuildBattlefieldInfo(body);
	}

	public void ResponseGuildBattlefieldEnter(GuildBattlefieldEnterResponseBody body)
	{
		GuildBattlefieldController.Inst.ReceiveGuildBattlefieldEnter(body);
	}

	public void ResponseGuildBattlefieldExit(GuildBattlefieldExitResponseBody body)
	{
		GuildBattlefieldController.Inst.ReceiveGuildBattlefieldExit(body);
	}

	public void ResponseGuildBattlefieldAbandon(GuildBattlefieldAbandonResponseBody body)
	{
		GuildBattlefieldController.Inst.ReceiveGuildBattlefieldAbandon(body);
	}

	/// <summary>
	/// nDv is kept in m_nTempCnt and handed back to the view along with the product list when the
	/// reply arrives.
	/// </summary>
	public void SendPackageProductList(int nDv = 1)
	{
		m_nTempCnt = nDv;
		PackageProductListCommandBody packageProductListCommandBody = new PackageProductListCommandBody();
		packageProductListCommandBody.storeType = GetStoreType();
		SendGenericCommand(packageProductListCommandBody, ClientCommandName.PackageProductList, true, false);
	}

	public void ResponsePackageProductList(PackageProductListResponseBody response)
	{
		// Builds a fresh product list from the reply, replacing any earlier one.
		m_PackageProductList = new List<PackageProduct>();
		m_PackageProductList.Clear();
		for (int i = 0; i < response.packageProducts.Length; i++)
		{
			m_PackageProductList.Add(new PackageProduct(response.packageProducts[i].productId, response.packageProducts[i].buyCount, response.packageProducts[i].buyLimitCount, response.packageProducts[i].imageName, response.packageProducts[i].inAppProductId, response.packageProducts[i].inAppProductKey, response.packageProducts[i].priceString));
		}
		// Items are attached to their product by id, which is why the products are built first.
		// Items whose id matches no product are dropped.
		for (int j = 0; j < response.packageProductItems.Length; j++)
		{
			int nProductId = response.packageProductItems[j].id;
			PackageProduct packageProduct = m_PackageProductList.Find((PackageProduct a) => a.ProductId == nProductId);
			if (packageProduct != null)
			{
				packageProduct.PackageProductItemList.Add(new PackageProductItem(nProductId, response.packageProductItems[j].itemId, response.packageProductItems[j].count, response.packageProductItems[j].owned));
			}
		}
		// Config.instance and the controller now refer to the same list instance.
		Config.instance.PackageProductList = m_PackageProductList;
		_view.UpdatePackageProductList(m_PackageProductList, m_nTempCnt);
	}

	public void SendPartyDungeonAdvertise()
	{
		PartyDungeonAdvertiseCommandBody body = new PartyDungeonAdvertiseCommandBody();
		SendGenericCommand(body, ClientCommandName.PartyDungeonAdvertise, true, false);
	}

	/// <summary>
	/// The advertise time is updated only on success, but the view refreshes either way.
	/// </summary>
	public void ResponsePartyDungeonAdvertise(PartyDungeonAdvertiseResponseBody body)
	{
		if (body != null)
		{
			Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.time;
		}
		_view.UpdatePartyDungeonAdvertise();
	}

	/// <summary>
	/// Turns a party dungeon advertisement into a chat message of type 1. Dungeon types 1, 2 and 3
	/// use a fixed invitation name, and type 101 uses the name of the sky dungeon with id
	/// body.dungoenId. Any other type leaves Message unset before the chat is posted.
	/// </summary>
	public void ResponsePartyDungeonAdvertisementEvent(SEBPartyDungeonAdvertisementEventBody body)
	{
		Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.time;
		Chat chat = new Chat();
		chat.ChatType = 1;
		chat.SenderNicName = body.masterName;
		chat.DungeonType = body.dungeonType;
		chat.DungeonInstanceId = body.instanceId;
		chat.PartyAdvertisement = false;
		switch (body.dungeonType)
		{
		case 1:
			chat.Message = string.Format(Config.instance.Dic["INVITATION_DESC_0001"], body.masterName, Config.instance.Dic["INVITATION_NAME_0001"]);
			break;
		case 2:
			chat.Message = string.Format(Config.instance.Dic["INVITATION_DESC_0001"], body.masterName, Config.instance.Dic["INVITATION_NAME_0002"]);
			break;
		case 3:
			chat.Message = string.Format(Config.instance.Dic["INVITATION_DESC_0001"], body.masterName, Config.instance.Dic["INVITATION_NAME_0003"]);
			break;
		case 101:
			chat.Message = string.Format(Config.instance.Dic["INVITATION_DESC_0002"], body.masterName, Config.instance.SkyDungeonList.Find((SkyDungeon a) => a.DungeonId == body.dungoenId).Name);
			break;
		}
		EventChat(chat);
	}

	/// <summary>
	/// The continent id is kept in m_nContinentId. The turn sent is the locally cached
	/// EssenceExchangeTurn of that continent, so the continent must be in ContinentList.
	/// </summary>
	public void SendEssenceExchangeSubmit(EssenceExchangeRound essenceExchangeRound)
	{
		m_nContinentId = essenceExchangeRound.ContinentId;
		EssenceExchangeSubmitCommandBody essenceExchangeSubmitCommandBody = new EssenceExchangeSubmitCommandBody();
		essenceExchangeSubmitCommandBody.continentId = essenceExchangeRound.ContinentId;
		essenceExchangeSubmitCommandBody.round = essenceExchangeRound.Round;
		essenceExchangeSubmitCommandBody.turn = Config.instance.ContinentList.Find((Continent a) => a.ContinentId == essenceExchangeRound.ContinentId).EssenceExchangeTurn;
		SendGenericCommand(essenceExchangeSubmitCommandBody, ClientCommandName.EssenceExchangeSubmit, true, false);
	}
}

/*
 * Applies the results of item, skill, inventory, shop and exchange commands to the selected
 * character held in Config.instance.SelectedPlayCharacter. A Send method builds a command body and
 * passes it to SendGenericCommand, and several Send methods also store their arguments in shared
 * fields such as m_nTempSlotNo, m_nTempCnt, m_nSkillId, m_nStoreId, m_nMasterId, m_nProductId and
 * m_nExcProductId. The matching Response method reads those fields back to find the slot, skill or
 * product it changes, so it uses whatever the most recent Send of that kind stored. Responses copy
 * server totals into the character's gold, dia and inventory, then call a _view update. Item slots
 * accepted by IsItemUsePopup are collected in MarbleInventorySlotList, and the Event methods apply
 * changes the server pushes without a prior Send.
 */
using System;
using System.Collections.Generic;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;

public partial class GameUIController
{
	/// <summary>
	/// 구슬 만들기
	/// </summary>
	public void ResponseCreateMarble(CreateMarbleResponseBody createMarbleResponseBody)
	{
		PDInventorySlot pdInvenSlot;
		// The popup list is cleared at the start, so it ends up holding only the slots whose count
		// grew in this response.
		MarbleInventorySlotList.Clear();
		for(int i = 0; i < createMarbleResponseBody.changedInventorySlots.Length; i++) {
			pdInvenSlot = createMarbleResponseBody.changedInventorySlots[i];
			// Type 0 means the server reports the slot as empty, so every local slot with that
			// number is dropped. Type 2 slots are rebuilt, and any other type is ignored here.
			if(pdInvenSlot.inventoryItemType == 0) { //빈슬롯
				Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(delegate(InventorySlot slot) {
					return slot.SlotNo == pdInvenSlot.slotNo;
				});
			}
			else if(pdInvenSlot.inventoryItemType == 2) {
				// oldCount keeps the previous count so the gain can be shown. If no slot with that
				// number existed, it stays 0 and the whole new count counts as gained. For
				// example, an old count of 3 and a new count of 5 gives a toast with 2.
				int oldCount = 0;
				InventorySlot findSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot slot) {
					return slot.SlotNo == pdInvenSlot.slotNo;
				});
				if(findSlot != null) {
					oldCount = findSlot.Count;
					Config.instance.SelectedPlayCharacter.InventoryList.Remove(findSlot);
				}
				// The slot is replaced rather than updated in place, so the entry gets a new
				// HeroItem and moves to the end of InventoryList.
				var heroItem = new HeroItem {
	                ItemId = pdInvenSlot.cm_itemId,
	                Owned = pdInvenSlot.cm_owned
	            };
            	//인벤 슬롯 추가
            	var invenSlot = new InventorySlot {
					SlotItem = heroItem,
            		SlotNo = pdInvenSlot.slotNo,
            		SlotItemType = pdInvenSlot.inventoryItemType,
            		Count = pdInvenSlot.cm_count
            	};
            	Config.instance.SelectedPlayCharacter.InventoryList.Add(invenSlot);

				//전부 팝업 처리
				if(oldCount < invenSlot.Count) {
                	// The toast and the popup list only react to a count that grew. An equal or
                	// smaller count still replaces the slot but shows nothing.
                	_view.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_144"], heroItem.Item.Name, invenSlot.Count - oldCount), 0, ToastPosition.Center);
					Debug.Log(heroItem.Item.ItemType + ":" + heroItem.Item.Name);
					if(IsItemUsePopup(heroItem.Item.ItemType)) {
						MarbleInventorySlotList.Add(invenSlot);
					}
				}

				//원석을 만들었다면 캐릭터 상단 유로장군 클리어 표시해 주기
				if(heroItem.ItemId == 27001 || heroItem.ItemId == 27002) {
					// This view refresh runs whenever either of these two item ids appears in a
					// type 2 slot, whether or not its count grew.
					_view.UpdateCharacterButton();
				}
			}
		}

		// Gold totals are overwritten with the server's values after all slots are applied.
		Config.instance.SelectedPlayCharacter.Gold = createMarbleResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = createMarbleResponseBody.ownGold;

		// The inventory changes above are applied before this call, whatever value success has.
		_view.UpdateCreateMarble(createMarbleResponseBody.success);
	}

	/// <summary>
	/// 전설 등급 획득
	/// </summary>
	public void SendAcquireFame()
	{
        var body = new AcquireFameCommandBody();

        // The body carries no fields, so the server alone decides the fame that is granted.
        SendGenericCommand(body, ClientCommandName.C_AQFAM_ACQUIRE_FAME);
	}
	public void ResponseAcquireFame(AcquireFameResponseBody acquireFameResponseBody)
	{
		// The fame id and title key come straight from the response; no local state is checked
		// first.
		Config.instance.SelectedPlayCharacter.UpdateFame(acquireFameResponseBody.fameId, acquireFameResponseBody.fameTitleKey);
		_view.UpdateAcquireFame();
	}

	/// <summary>
	/// 스킬 레벨업 (조각사용)
	/// </summary>
	public void SendLevelUpSkill(int nSkillId)
	{
		// The response does not name the skill. ResponseLevelUpSkill finds it in
		// AccountHeroSkillList through this stored id.
		m_nSkillId = nSkillId;
        var body = new LevelUpSkillCommandBody();

        body.targetSkillId = nSkillId;

        SendGenericCommand(body, ClientCommandName.C_LVUP_SKILL);
	}

	public void ResponseLevelUpSkill(LevelUpSkillResponseBody levelUpSkillResponseBody)
	{
		// Currency totals are replaced with the server's values, not reduced by the level-up cost
		// on the client.
		Config.instance.SelectedPlayCharacter.Gold = levelUpSkillResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = levelUpSkillResponseBody.ownGold;
		Config.instance.SelectedPlayCharacter.MagicPowder = levelUpSkillResponseBody.magicPowder;


		// The skill has to be in AccountHeroSkillList already, under the id stored by
		// SendLevelUpSkill.
		var accountHeroSkill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList.Find(delegate(AccountHeroSkill a)
																								{
																									return a.HeroSkillId == m_nSkillId;
																								});
		// Level, degree and all requirements for the next level up are replaced from the response
		// in a single Update call.
		accountHeroSkill.Update(levelUpSkillResponseBody.skillLevel, levelUpSkillResponseBody.skillDegree, levelUpSkillResponseBody.requiredHeroLevel, levelUpSkillResponseBody.requiredGold, levelUpSkillResponseBody.requiredMagicPowder, levelUpSkillResponseBody.requiredSkillDegree);

		_view.UpdateLevelUpSkill();
	}

	/// <summary>
	/// 스킬 장비 변경
	/// </summary>
	/// <param name="nSlotId"></param>
	/// <param name="nSkillId"></param>
	public void SendEquipSkill(int nSlotId, int nSkillId)
	{
        var body = new EquipSkillCommandBody();

        body.skillSlotId = nSlotId;
        body.skillId = nSkillId;

        SendGenericCommand(body, ClientCommandName.C_EQIP_SKILL);
	}

	/// <summary>
	/// 스킬 장비 변경
	/// </summary>
	public void ResponseEquipSkill(EquipSkillResponseBody equipSkillResponseBody)
	{
		// The response body is not read; only the view is told to refresh.
		_view.UpdateEquipSkill();
	}

	#region 인벤토리 아이템

	/// <summary>
	/// 인벤토리 아이템 나누기
	/// </summary>
	/// <param name="nInvenSlotNo"></param>
	/// <param name="nCnt"></param>
	public void SendDivideInventoryItem(int nInvenSlotNo, int nCnt)
	{
		// The slot number and count are stored because ResponseDivideInventoryItem gets only the
		// new slot number back.
		m_nTempSlotNo = nInvenSlotNo;
		m_nTempCnt = nCnt;

        var body = new DivideInventoryItemCommandBody();

        body.inventorySlotNo = nInvenSlotNo;
        body.divideCount = nCnt;

        SendGenericCommand(body, ClientCommandName.C_DVD_INVEN_ITEM);
	}

	/// <summary>
	/// 인벤토리 아이템 나누기
	/// </summary>
	/// <param name="response"></param>
	public void ResponseDivideInventoryItem(DivideInventoryItemResponseBody response)
	{
		// The source slot is found through the stored number and loses the divided amount. For
		// example, a stack of 10 divided by 4 keeps 6 in the source slot and puts 4 in the new
		// slot.
		InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot a)
																							{
																								return a.SlotNo == m_nTempSlotNo;
																							});
		invenSlot.Count -= m_nTempCnt;
	    // The item is read before the source slot may be removed, because the new slot copies its
	    // ItemId and Owned.
	    HeroItem heroItem = invenSlot.SlotItem as HeroItem;
		// When the whole stack was moved, the emptied source slot is taken out of the list.
		if(invenSlot.Count <= 0) {
			Config.instance.SelectedPlayCharacter.InventoryList.Remove(invenSlot);
		}

		// The new slot gets its own HeroItem copy, so the two slots share no item object.
		var newinvenSlot = new InventorySlot {
			SlotNo = response.newInventorySlotNo,
			SlotItemType = invenSlot.SlotItemType,
			SlotItem = new HeroItem {
				ItemId = heroItem.ItemId,
				Owned = heroItem.Owned
			},
			Count = m_nTempCnt
		};

		Config.instance.SelectedPlayCharacter.InventoryList.Add(newinvenSlot);

		// Only item slots (type 2) that IsItemUsePopup accepts are added. This list is not cleared
		// here, so earlier entries stay in it.
		if(invenSlot.SlotItemType == 2 && IsItemUsePopup(heroItem.Item.ItemType)) {
			MarbleInventorySlotList.Add(newinvenSlot);
		}

		// Both the source and new slot numbers go to the view so it can redraw both.
		_view.UpdateDivideInventoryItem(m_nTempSlotNo, response.newInventorySlotNo);
	}

	/// <summary>
	/// 인벤토리 아이템 판매
	/// </summary>
	/// <param name="nCnt"></param>
	public void SendSellInventoryItem(int nInvenSlotNo, int nCnt)
	{
		// The slot number and count are stored for ResponseSellInventoryItem, which finds the slot
		// through them.
		m_nTempSlotNo = nInvenSlotNo;
		m_nTempCnt = nCnt;

        var body = new SellInventoryItemCommandBody();

        body.targetItemSlotNo = nInvenSlotNo;
        body.sellCount = nCnt;

        SendGenericCommand(body, ClientCommandName.C_SELL_INVEN_ITEM);
	}

	/// <summary>
	/// 인벤토리 아이템 판매
	/// </summary>
	/// <param name="response"></param>
	public void ResponseSellInventoryItem(SellInventoryItemResponseBody response)
	{
		InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot a)
																							{
																								return a.SlotNo == m_nTempSlotNo;
																							});
        // itemId stays -1 for non-item slots; only type 2 slots hold a HeroItem whose id is read.
        int itemId = -1;

        if (invenSlot.SlotItemType == 2)
        {
            itemId = ((HeroItem)invenSlot.SlotItem).ItemId;
        }

        // Selling the whole stack or more removes the slot; otherwise only the count drops. For
        // example, a stack of 5 with 2 sold keeps 3.
        if(invenSlot.Count <= m_nTempCnt) {
			Config.instance.SelectedPlayCharacter.InventoryList.Remove(invenSlot);
		}
		else {
			invenSlot.Count -= m_nTempCnt;
		}

		// The gain is worked out before OwnGold is overwritten. For example, 1000 before and 1250
		// in the response gives a toast showing 250.
		long gabGold = response.ownGold - Config.instance.SelectedPlayCharacter.OwnGold;
		Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;
		// invenSlot is still held after it is removed from the list, so its SlotNo can still be
		// passed.
		_view.UpdateSellInventoryItem(invenSlot.SlotNo);

		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_070"], gabGold)
	                                , 0, ToastPosition.Center
	                            );



        // Item ids whose decimal text starts with "13", such as 13005, trigger the illustration
        // button refresh.
        if (itemId > -1 && itemId.ToString().Substring(0, 2) == "13")
        {
            _view.UpdateIllustButton();
        }

		// When the sold item is the manual or automatic HP potion, the potion slots are refreshed
		// from the character's current potion ids.
		if(invenSlot.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId || invenSlot.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId) {
			_view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
		}
	}

	#endregion
	#region 전통

	/// <summary>
	/// 전통 획득
	/// </summary>
	public void SendAcquireTradition()
	{
		// Battle power is saved before the request, ahead of the account hero update that
		// ResponseAcquireTradition applies.
		_view.SaveCurrentBattlePower();
        var body = new AcquireTraditionCommandBody();

        SendGenericCommand(body, ClientCommandName.C_AQINN_ACQUIRE_TRADITION);
	}

	public void ResponseAcquireTradition(AcquireTraditionResponseBody response)
	{
		// The VIP effect is compared against the old level, so it has to run before VIPLevel is
		// overwritten on the next line.
		if(Config.instance.SelectedPlayCharacter.VIPLevel != response.vipLevel) {
			_view.ShowVipLevelUpEffect(response.vipLevel);
		}
		Config.instance.SelectedPlayCharacter.VIPLevel = response.vipLevel;
		UpdateAccountHero(response.accountHero);

        // The placement name is the tradition number followed by " Rebirth"; for example, 2 gives
        // "2 Rebirth".
        Config.instance.CreatePlacement(Config.instance.SelectedPlayCharacter.Tradition + " Rebirth");
		// Track events are sent only for traditions 1 to 4; any other value sends nothing.
		switch(Config.instance.SelectedPlayCharacter.Tradition) {
		case 1:
			Config.instance.SendTrackEvent("1 Rebirth", null);
			break;
		case 2:
			Config.instance.SendTrackEvent("2 Rebirth", null);
			break;
		case 3:
			Config.instance.SendTrackEvent("3 Rebirth", null);
			break;
		case 4:
			Config.instance.SendTrackEvent("4 Rebirth", null);
			break;
		}

		_view.UpdateAcquireTradition();
	}
	#endregion

	#region 인벤토리 슬롯 확장

	public void SendExtendInventorySlot(int nSlotNo)
	{
		Debug.Log("SendExtendInventorySlot : " + nSlotNo);
		// The slot number is kept so ResponseExtendInventorySlot can set InventorySlotCount to
		// that number plus one.
		m_nTempSlotNo = nSlotNo;

        var body = new ExtendInventorySlotCommandBody();

        body.extendInventorySlotNo = nSlotNo;

        SendGenericCommand(body, ClientCommandName.C_EXTND_INVEN_SLOT);
	}

	public void ResponseExtendInventorySlot(ExtendInventorySlotResponseBody response)
	{
		Config.instance.SelectedPlayCharacter.Dia = response.dia;
		// The count is the extended slot number plus one. For example, extending slot 29 gives a
		// count of 30.
		Config.instance.SelectedPlayCharacter.InventorySlotCount = m_nTempSlotNo + 1;

		Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration = 0; // 인벤토리 확장 로그인 경과일 초기화

		_view.UpdateExtendInventorySlot();
	}

	public void SendExtendWarehouseSlot(int nSlotNo)
	{
		Debug.Log("SendExtetndWarehouseSlot : " + nSlotNo);
		// Kept so ResponseExtendWarehouseSlot can set WarehouseSlotCount to this number plus one.
		m_nTempSlotNo = nSlotNo;

        var body = new ExtendWarehouseSlotCommandBody();

        body.extendWarehouseSlotNo = nSlotNo;

        SendGenericCommand(body, ClientCommandName.C_EXTND_WRHS_SLOT);
	}

	public void ResponseExtendWarehouseSlot(ExtendWarehouseSlotResponseBody response)
	{
		Config.instance.SelectedPlayCharacter.Dia = response.dia;
		// As with the inventory, the slot count becomes the extended slot number plus one.
		Config.instance.SelectedPlayCharacter.WarehouseSlotCount = m_nTempSlotNo + 1;

		Config.instance.SelectedPlayCharacter.WarehouseExtendLoginDuration = 0; // 창고 확장 로그인 경과일 초기화

		_view.UpdateExtendWarehouseSlot();
	}

	#endregion

	#region 친구목록 계정 영웅 보기

	public void SendAccountHeroInfo(int nAccountHeroId)
	{
        var body = new AccountHeroInfoCommandBody();

        body.accountHeroId = nAccountHeroId;

        SendGenericCommand(body, ClientCommandName.C_REQST_ACCOUNT_HERO_INFO);
	}

	public void ResponseAccountHeroInfo(AccountHeroInfoResponseBody accountHeroInfoResponseBody)
	{
		// The detail popup is built only from the response. The selected character's state is not
		// touched.
		AccountHero accountHero = new AccountHero(accountHeroInfoResponseBody.accountHeroInfo);

		// The gear array has one entry per equipped gear in the response, and MakeHeroGear
		// converts each one in order.
		HeroGear[] heroGear = new HeroGear[accountHeroInfoResponseBody.accountHeroInfo.equippedGearExs.Length];
		PDAccountHeroGearEx pdAccountHeroGearEx = new PDAccountHeroGearEx();
		for(int i = 0; i < heroGear.Length; i++) {
			pdAccountHeroGearEx = accountHeroInfoResponseBody.accountHeroInfo.equippedGearExs[i];

			heroGear[i] = MakeHeroGear( pdAccountHeroGearEx );
		}

		_view.OpenDetailPopup(accountHero, accountHeroInfoResponseBody.vipLevel, accountHeroInfoResponseBody.accountHeroInfo.battlePower, heroGear, accountHeroInfoResponseBody.friendType, accountHeroInfoResponseBody.friendCount, accountHeroInfoResponseBody.blockCount, accountHeroInfoResponseBody.enemyCount);
	}

	#endregion

	#region HP Potion

	public void SendUseHPPotion(int nSlotNo)
	{
		// The slot number is kept because ResponseUseHPPotion decrements that slot without getting
		// it back.
		m_nTempSlotNo = nSlotNo;
		UseHPPotionCommandBody body = new UseHPPotionCommandBody();
		body.useItemInventorySlotNo = nSlotNo;
		SendGenericCommand(body, ClientCommandName.C_USE_HP_PTN);
	}

	public void ResponseUseHPPotion(int nRetCd, UseHPPotionResponseBody response)
	{
		// A return code of 0 is success and updates local state. Any other code only shows a
		// message.
		if(nRetCd == 0) {
			InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot a)
																								{
																									return a.SlotNo == m_nTempSlotNo;
																								});
			// One potion is used per call, and the slot is removed once its count reaches exactly
			// zero.
			invenSlot.Count--;
			if(invenSlot.Count == 0) {
				Config.instance.SelectedPlayCharacter.InventoryList.Remove(invenSlot);
			}
			// Hp is set to the server's value, while HpBar is raised by the restored amount rather
			// than replaced.
			Config.instance.SelectedPlayCharacter.Hp = response.hp;
			Config.instance.SelectedPlayCharacter.HpBar += response.restoredHP;

			// Only the manual potion cooldown restarts here; the automatic one restarts in
			// EventHPPotionUsed.
			HpPotionTimer = Config.instance.GameConfig.ManualHpPotionCoolTime;

			_view.UpdateUseHPPotion(m_nTempSlotNo);
		}
		else
		{
			// Codes 1, 101, 102 and 103 map to dictionary messages, and any other code is shown
			// raw after "ERROR : ".
			if(nRetCd == 1) {
				_view.DisplayToastMessage(Config.instance.Dic["A02_TXT_183"], 0, ToastPosition.Center);
			}	
			else if(nRetCd == 101)
			{
				_view.DisplayToastMessage(Config.instance.Dic["A03_TXT_270"], 0, ToastPosition.Center);
			}	
			else if(nRetCd == 102)
			{
				_view.DisplayToastMessage(Config.instance.Dic["A03_TXT_271"], 0, ToastPosition.Center);
			}	
			else if(nRetCd == 103)
			{
				_view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
			}	
			else
			{
				_view.DisplayToastMessage("ERROR : " + nRetCd, 0, ToastPosition.Center);		
			}
		}
	}

	/// <summary>
	/// The server pushes this change, so the slot count is taken from the event instead of being
	/// decremented locally.
	/// </summary>
	public void EventHPPotionUsed(SEBHPPotionUsedEventBody eventData)
	{
		Config.instance.SelectedPlayCharacter.Hp = eventData.hp;
		Config.instance.SelectedPlayCharacter.HpBar += eventData.restoredHP;

		InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot a)
																							{
																								return a.SlotNo == eventData.changedInventorySlot.slotNo;
																							});
		// Type 0 in the changed slot means it is now empty and is removed; any other type gets the
		// server's count.
		if(eventData.changedInventorySlot.inventoryItemType == 0) {
			Config.instance.SelectedPlayCharacter.InventoryList.Remove(invenSlot);
		}
		else {
			invenSlot.Count = eventData.changedInventorySlot.cm_count;
		}
		// The automatic potion cooldown restarts; the manual cooldown is left as it is.
		AutomaticHpPotionTimer = Config.instance.GameConfig.AutomaticHpPotionCoolTime;
		
		_view.UpdateUseHPPotion(eventData.changedInventorySlot.slotNo);
	}

	#endregion

	#region 훈련

	public void EventTrainingStart()
	{
		// Training state changes on the character in every location, but the result popup opens
		// only in a region or town.
		Config.instance.SelectedPlayCharacter.StartTraining();


		if( InGameController.Inst.Location == PlayerLocation.Region || InGameController.Inst.Location == PlayerLocation.Town )
		{
			_view.OpenTrainingResPopup();
		}
	}

	public void EventTrainingEnd()
	{
		Config.instance.SelectedPlayCharacter.EndTraining();

		// The popup is closed whether or not it was opened at the start.
		_view.CloseTrainingResPopup();
	}

	#endregion	

	#region 파티던전

	public void EventPartydungeonMemberBanished(int id)
	{
		Debug.Log("Event Banished");
		// The id goes to the view unchanged.
		_view.UpdatePartyDungeonBanishMember(id);
	}

	public void EventPartyDungeonMasterChanged()
	{
		// This overload without a parameter lets the view work out the new master itself.
		_view.UpdatePartyDungeonChangeMaster();
	}

	public void EventPartyDungeonMasterChanged(int masterid)
	{
		// This overload passes the new master's id to the view.
		_view.UpdatePartyDungeonChangeMaster(masterid);
	}

	#endregion

	#region 상점

	public void SendBuyProduct(int productId, int count)
	{
        var body = new BuyProductCommandBody();

        body.productId = productId;
        body.count = count;

		// No request state is stored, because ResponseBuyProduct relies only on the slots in the
		// response.
		SendGenericCommand(body, ClientCommandName.C_BUY_PRODUCT);
	}

	public void ResponseBuyProduct(BuyProductResponseBody buyProduct, int returnCode = -1)
	{
		// A null body means the purchase failed. Currencies and inventory stay unchanged, but the
		// view still gets returnCode.
		if( buyProduct != null )
		{
			Config.instance.SelectedPlayCharacter.Dia = buyProduct.dia;
			Config.instance.SelectedPlayCharacter.OwnDia = buyProduct.ownDia;
			Config.instance.SelectedPlayCharacter.Gold = buyProduct.gold;
			Config.instance.SelectedPlayCharacter.OwnGold = buyProduct.ownGold;
			Config.instance.SelectedPlayCharacter.MagicPowder = buyProduct.magicPowder;

			// The snapshot of slots with SlotNo above -1 is taken before any slots are added, so
			// slots added in this loop are not searched.
			List<InventorySlot> equipments = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(delegate (InventorySlot a)
			                                                                      	{
			                                                                      		return a.SlotNo > -1;
			                                                                      	});
			// The popup list is cleared so it holds only slots from this purchase.
			MarbleInventorySlotList.Clear();
			for( int i = 0; i < buyProduct.changedInventorySlots.Length; i++ )
			{
                if( buyProduct.changedInventorySlots[i].inventoryItemType == 1 )
				{
					// Gear slots (type 1) look up gear already in the inventory by
					// AccountHeroGearId, compared as a string. The new slot then holds the same
					// HeroGear object as the old one.
					HeroGear heroGear = equipments.Find(delegate (InventorySlot a)
					                 	{
                                             return a.SlotItemType == 1 && ((HeroGear)a.SlotItem).AccountHeroGearId == buyProduct.changedInventorySlots[i].eq_accountHeroGearId.ToString();
					                 	}).SlotItem as HeroGear;
					Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot{
						SlotNo = buyProduct.changedInventorySlots[i].slotNo,
						SlotItemType = 1,
						SlotItem = heroGear,
						Count = 1
					}
					);
				}
				else
				{
					InventorySlot invenSlot = null;
					invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot a)
						{
						    return a.SlotNo == buyProduct.changedInventorySlots[i].slotNo;
						});
					// A slot number that is not in the list gets a new slot. An existing slot with
					// the same type and item id gets the server's count. An existing slot holding
					// a different item is left unchanged.
					if(invenSlot == null) {
						invenSlot = new InventorySlot{
							SlotNo = buyProduct.changedInventorySlots[i].slotNo,
							SlotItemType = buyProduct.changedInventorySlots[i].inventoryItemType,
							SlotItem = new HeroItem{
								ItemId = buyProduct.changedInventorySlots[i].cm_itemId,
								Owned = buyProduct.changedInventorySlots[i].cm_owned
							},
							Count = buyProduct.changedInventorySlots[i].cm_count
						};
						Config.instance.SelectedPlayCharacter.InventoryList.Add(invenSlot);
					}
					else if( invenSlot.SlotItemType == buyProduct.changedInventorySlots[i].inventoryItemType
						&& ((HeroItem)invenSlot.SlotItem).ItemId == buyProduct.changedInventorySlots[i].cm_itemId) {
						invenSlot.Count = buyProduct.changedInventorySlots[i].cm_count;
					}
					HeroItem heroItem = invenSlot.SlotItem as HeroItem;
					// The slot is added to the popup list whenever its item type qualifies, even
					// if its count did not grow.
					if(IsItemUsePopup(heroItem.Item.ItemType)) {
						MarbleInventorySlotList.Add(invenSlot);
					}

					// Buying the manual or automatic potion refreshes the potion slots in the
					// view.
					if(invenSlot.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId || invenSlot.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId) {
						_view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
					}
				}
			}
		}

		// This runs on both success and failure, so the view always sees returnCode.
		_view.UpdateBuyProduct(returnCode);
	}

	#endregion

	#region 한정 상점

	public void SendLimitedProductMasterInfo(int storeId, int masterId)
	{
		Debug.Log("SendLimitedProductMasterInfo : " + masterId);
		// Only masterId is sent, but both ids are kept so the two limited product responses can
		// find the store and its master.
		m_nMasterId = masterId;
		m_nStoreId = storeId;

        var body = new LimitedProductMasterInfoCommandBody();

        body.masterId = masterId;

		SendGenericCommand(body, ClientCommandName.C_LMTD_PRODUCT_MASTER_INFO);
	}

	public void ResponseLimitedProductMasterInfo(LimitedProductMasterInfoResponseBody limitedMaster)
	{
		Store curStore = Config.instance.StoreList.Find(delegate (Store a)
			{
				return a.StoreId == m_nStoreId;
			});
		LimitedProductMaster productMaster = curStore.LimitedProductMasterList.Find(delegate (LimitedProductMaster a)
			{
				return a.MasterId == m_nMasterId;
			});

		// The server's buy counts go to SetCount and its remaining stock goes to SetRemainCount,
		// each matched by product id. Every listed product must exist in the master's list.
		for(int i = 0; i < limitedMaster.limitedProductBuyCounts.Length; i++) {
			LimitedProduct limitedProduct = productMaster.LimitedProductList.Find(delegate (LimitedProduct a)
			                                                                      	{
			                                                                      		return a.ProductId == limitedMaster.limitedProductBuyCounts[i].productId;
			                                                                      	});
			limitedProduct.SetCount(limitedMaster.limitedProductBuyCounts[i].count);
		}

		for(int i = 0; i < limitedMaster.limitedProductSellCounts.Length; i++) {
			LimitedProduct limitedProduct = productMaster.LimitedProductList.Find(delegate (LimitedProduct a)
			                                                                      	{
			                                                                      		return a.ProductId == limitedMaster.limitedProductSellCounts[i].productId;
			                                                                      	});
			limitedProduct.SetRemainCount(limitedMaster.limitedProductSellCounts[i].count);
		}

		_view.UpdateLimitedProductMasterInfo(limitedMaster);
	}

	public void SendBuyLimitedProduct(int productId)
	{
        var body = new BuyLimitedProductCommandBody();

		// The product id is stored in m_nProductId in the same statement, for
		// ResponseBuyLimitedProduct.
		body.productId = m_nProductId = productId;

		SendGenericCommand(body, ClientCommandName.C_BUY_LMTD_PRODUCT);
	}

	public void ResponseBuyLimitedProduct(BuyLimitedProductResponseBody _limitedProduct, int returnCode = -1)
	{
		if( _limitedProduct != null )
		{
			Config.instance.SelectedPlayCharacter.Dia = _limitedProduct.dia;
			Config.instance.SelectedPlayCharacter.OwnDia = _limitedProduct.ownDia;
			Config.instance.SelectedPlayCharacter.Gold = _limitedProduct.gold;
			Config.instance.SelectedPlayCharacter.OwnGold = _limitedProduct.ownGold;
			Config.instance.SelectedPlayCharacter.MagicPowder = _limitedProduct.magicPowder;

			// Store and master are found through the ids stored by the last
			// SendLimitedProductMasterInfo, so that request has to come before a purchase.
			Store curStore = Config.instance.StoreList.Find(delegate (Store a)
				{
					return a.StoreId == m_nStoreId;
				});
			LimitedProductMaster productMaster = curStore.LimitedProductMasterList.Find(delegate (LimitedProductMaster a)
				{
					return a.MasterId == m_nMasterId;
				});
			LimitedProduct limitedProduct = productMaster.LimitedProductList.Find(delegate (LimitedProduct a)
				{
					return a.ProductId == m_nProductId;
				});
			// The local buy count goes up once per successful purchase, while remaining stock is
			// taken from the server's sellCount.
			limitedProduct.UpdateCount(); //++
			limitedProduct.SetRemainCount(_limitedProduct.sellCount);

			//인벤에 추가
			for(int i = 0; i < _limitedProduct.changedInventorySlots.Length; i++) {
				// Only item slots (type 2) are merged into the inventory here; gear and other
				// types in the response are skipped.
				if(_limitedProduct.changedInventorySlots[i].inventoryItemType == 2) {
					InventorySlot invenSlot = null;
					invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot a)
						{
							return a.SlotNo == _limitedProduct.changedInventorySlots[i].slotNo;
						});
					if (invenSlot == null) 
					{
						invenSlot = new InventorySlot{
							SlotNo = _limitedProduct.changedInventorySlots[i].slotNo,
							SlotItemType = _limitedProduct.changedInventorySlots[i].inventoryItemType,
							SlotItem = new HeroItem{
								ItemId = _limitedProduct.changedInventorySlots[i].cm_itemId,
								Owned = _limitedProduct.changedInventorySlots[i].cm_owned
							},
							Count = _limitedProduct.changedInventorySlots[i].cm_count
						};
						Config.instance.SelectedPlayCharacter.InventoryList.Add(invenSlot);
					}
					else if (invenSlot.SlotItemType == _limitedProduct.changedInventorySlots[i].inventoryItemType
					         && ((HeroItem)invenSlot.SlotItem).ItemId == _limitedProduct.changedInventorySlots[i].cm_itemId)
					{
						invenSlot.Count = _limitedProduct.changedInventorySlots[i].cm_count;
					}
					HeroItem heroItem = invenSlot.SlotItem as HeroItem;
					if(IsItemUsePopup(heroItem.Item.ItemType)) {
						MarbleInventorySlotList.Add(invenSlot);
					}
				}
			}
			// Both branches make the same view call; a failure differs only through the returnCode
			// passed.
			_view.UpdateBuyLimitedProduct(m_nProductId, returnCode);
		}
		else
		{
			_view.UpdateBuyLimitedProduct(m_nProductId, returnCode);
		}
	}

	#endregion

	#region 일일교환 상점

	public void SendDailyExchangeProductBuyCountList()
	{
        var body = new DailyExchangeProductBuyCountListCommandBody();

		SendGenericCommand(body, ClientCommandName.C_DALY_EXCG_PRODUCT_BUY_COUNT_LIST);
	}

	public void ResponseDailyExchangeProductBuyCountList(DailyExchangeProductBuyCountListResponseBody productList)
	{

		// Every exchanged count is reset to zero first, so a product missing from the response
		// reads as zero.
		for(int i = 0; i < Config.instance.DailyExchangeProductList.Count; i++) {
			Config.instance.DailyExchangeProductList[i].SetExchangedCount(0);
		}
	
		DailyExchangeProduct dayExchangeProduct = null;
		for(int i = 0; i < productList.dailyExchangeProductBuyCounts.Length; i++) {
			dayExchangeProduct = Config.instance.DailyExchangeProductList.Find(delegate (DailyExchangeProduct a)
				{
					return a.ProductId == productList.dailyExchangeProductBuyCounts[i].productId;
				});
			// Each product id in the response has to exist in DailyExchangeProductList.
			dayExchangeProduct.SetExchangedCount(productList.dailyExchangeProductBuyCounts[i].count);
		}

		_view.UpdateDailyExchangeProductBuyCountList(productList);
	}

	public void SendDailyExchangeProductBuy(int productId)
	{
		// The product id is stored because ResponseDailyExchangeProductBuy finds the product
		// through it.
		m_nExcProductId = productId;

        var body = new DailyExchangeProductBuyCommandBody();

		body.productId = productId;

		SendGenericCommand(body, ClientCommandName.C_DALY_EXCG_PRODUCT_BUY);
	}

	/// <summary>
	/// 일일교환상점 구매
	/// </summary>
	/// <param name="_product"></param>
	/// <param name="responseCode"></param>
	public void ResponseDailyExchangeProductBuy(DailyExchangeProductBuyResponseBody _product, int responseCode=-1)
	{
		if(_product != null) {
			
			// 경험치, 신령력, 소유골드, 하트
			DailyExchangeProduct dayExchangeProduct = Config.instance.DailyExchangeProductList.Find(delegate (DailyExchangeProduct a)
				{
					return a.ProductId == m_nExcProductId;
				});
			// The reward target is chosen by the character's current tradition.
			DailyExchangeProductTarget target = dayExchangeProduct.DailyExchangeProductTargetList.Find(delegate(DailyExchangeProductTarget t)
				{
					return t.Tradition == Config.instance.SelectedPlayCharacter.Tradition;
				});
			// The experience shown is the target's configured Exp, not a before-and-after
			// difference. The other three gains are differences between the response and local
			// values. For example, a heart of 10 locally and 15 in the response gives 5.
			long gabBeforeTotalExp = target.Exp;
			long gabEssence = _product.accountHero.starEssense - Config.instance.SelectedPlayCharacter.StarEssense;
			long gabOwnGold = _product.accountHero.owndGold - Config.instance.SelectedPlayCharacter.OwnGold;
			long gabHeart = _product.accountHero.heart - Config.instance.SelectedPlayCharacter.Heart;
			Config.instance.SelectedPlayCharacter.Dia = _product.dia;
			// The local exchanged count goes up once per successful purchase, without a server
			// count.
			dayExchangeProduct.UpdateExchangedCount();

			// Battle power is saved before UpdateAccountHero so the view has the value from before
			// the change.
			_view.SaveCurrentBattlePower();
			UpdateAccountHero(_product.accountHero);
			_view.UpdateDailyExchangeProductBuy(m_nExcProductId, _product.date.ToString(), responseCode);
		
			// Each toast appears only for a positive amount, and "#,##0" formats 12345 as
			// "12,345".
			if(gabBeforeTotalExp > 0L) {
				_view.DisplayToastMessage(
					string.Format(Config.instance.Dic["A21_TXT_030"]
				              , Config.instance.Dic["A21_TXT_067"] //누적경험치
							  , gabBeforeTotalExp.ToString("#,##0")
							)
			      , 0, ToastPosition.Center
				  );
			}
			if(gabOwnGold > 0L)
			{
				_view.DisplayToastMessage(
					string.Format(Config.instance.Dic["A21_TXT_030"]
				              , Config.instance.Dic["A21_TXT_068"] //소유주화
				              , gabOwnGold.ToString("#,##0")
							)
				  , 0, ToastPosition.Center
		  		);
			}
			if(gabEssence > 0L)
			{
				_view.DisplayToastMessage(
					string.Format(Config.instance.Dic["A21_TXT_030"]
					, Config.instance.Dic["A21_TXT_069"] //신령력
					, gabEssence.ToString("#,##0")
				 	)
				, 0, ToastPosition.Center
				);
			}
			if(gabHeart > 0L)
			{
				_view.DisplayToastMessage(
					string.Format(Config.instance.Dic["A21_TXT_030"]
					, Config.instance.Dic["A21_TXT_076"] //우정
					, gabHeart.ToString("#,##0")
				 	)
				, 0, ToastPosition.Center
				);
			}
		}
		else
		{
				// On failure the view gets an empty date string together with the response code.
				_view.UpdateDailyExchangeProductBuy(m_nExcProductId, string.Empty, responseCode);
		}
	}

	#endregion

	#region 강철가루 상점

	public void SendMagicPowderExchangeProductBuyCountList()
	{
        var body = new MagicPowderExchangeProductBuyCountListCommandBody();

		// The body carries no fields; a single request asks for the whole buy count list.
		SendGenericCommand(body, ClientCommandName.C_MGCPWDR_EXCG_PRODUCT_BUY_COUNT_LIST);
	}

	#endregion
}

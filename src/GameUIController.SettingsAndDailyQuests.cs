/*
 * Handles the client side of the currency market, achievements, battle and preference settings,
 * money buffs, same-map teleport, daily and suppression quests, rankings and cheers. Each Send
 * method builds a command body and passes it to SendGenericCommand with a ClientCommandName. The
 * matching Response or Event method writes the returned values into
 * Config.instance.SelectedPlayCharacter and then calls _view to refresh the UI. Several exchanges
 * keep the request in a field (m_lootList, m_acntList, gmPrefSettingType and gmPrefSettingValue,
 * m_nBuffId, teleportSameCommandBody), and the response applies that stored value. A Send must
 * therefore come before its Response, and a second Send before the first Response replaces what
 * that response will apply.
 */
using System;
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;

/// <summary>
/// GameSceneÏùò UIÎ•º Ï†úÏñ¥Ìï¥Ï£ºÎäî Ïª®Ìä∏Î°§Îü¨
/// </summary>
public partial class GameUIController
{
	/** 
	 * Ïû¨Ìôî ÏÉÅÏ†ê Î¶¨Ïä§Ìä∏ ÏùëÎãµ.
	 */
	public void ResponseMarketProducts( MarketProductsResponseBody marketProductsResponseBody  )
	{
        // Passes the received product list straight to the view; no character state is changed
        // here.
        _view.UpdateMarketProducts(marketProductsResponseBody.marketProductItems);
	}

	/** 
	 * Ïû¨Ìôî ÏÉÅÏ†ê Íµ¨Îß§ ÏöîÏ≤≠.
	 */
	public void SendMarketProduct( string productId ){
		MarketProductCommandBody marketProductCommandBody = new MarketProductCommandBody();
		// The id arrives as text and is parsed into a Guid; a null string throws
		// ArgumentNullException and a badly formed one throws FormatException before anything is
		// sent.
		marketProductCommandBody.productId = new System.Guid(productId);
		SendGenericCommand( marketProductCommandBody, ClientCommandName.PURCHASE_MARKET_PRODUCT, true, false );
	}

	/** 
	 * Ïû¨Ìôî ÏÉÅÏ†ê Íµ¨Îß§ ÏùëÎãµ.
	 */
	public void ResponseMarketProduct( MarketProductResponseBody marketProductResponseBody  )
	{
        // Only the view is updated with the single product item from the response.
        _view.UpdateMarketProduct(marketProductResponseBody.marketProductItem);
	}
	
	/**
	 * ÌåêÎß§ Ï§ëÏù∏ ÏÉÅÌíà ÌåêÎß§ Ï∑®ÏÜå ÏöîÏ≤≠.
	 */
	public void SendCancelMarketProduct( string productId ){
		CancelMarketProductCommandBody cancelMarketProductCommandBody = new CancelMarketProductCommandBody();
		// Same parsing rule as the purchase request: productId must be a valid Guid string.
		cancelMarketProductCommandBody.productId = new System.Guid(productId);
		SendGenericCommand( cancelMarketProductCommandBody, ClientCommandName.CANCEL_MARKET_PRODUCT, true, false);
	}
	
	/**
	 * ÌåêÎß§ Ï§ëÏù∏ ÏÉÅÌíà ÌåêÎß§ Ï∑®ÏÜå ÏùëÎãµ.
	 */
	public void ResponseCancelMarketProduct( CancelMarketProductResponseBody cancelMarketProductResponseBody  )
	{
        // Each changed slot is dispatched on its inventoryItemType; a type other than 0, 1 or 2
        // matches no case and is ignored.
        foreach(PDInventorySlot changedSlot in cancelMarketProductResponseBody.changedInventorySlots) {
			switch(changedSlot.inventoryItemType) {
				case 0:
					// RemoveAll drops every inventory entry with this slot number, so a type 0
					// change empties the slot locally; if no entry matches, the list is unchanged.
					Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll( delegate(InventorySlot slot){
						return (slot.SlotNo == changedSlot.slotNo);
					});
					break;
				case 1: // Gear
					// A gear slot is only rebuilt when the response carries accountHeroGear;
					// otherwise the existing slot for this number is left as it was.
					if (cancelMarketProductResponseBody.accountHeroGear != null) {
						InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot slot){
							return slot.SlotNo == changedSlot.slotNo;
						});
						
						PDAccountHeroGearEx pdAccountHeroGearEx = cancelMarketProductResponseBody.accountHeroGear;
						// The old entry is removed before the rebuilt one is added, so the slot
						// number is not listed twice.
						if(inventorySlot != null) 
							Config.instance.SelectedPlayCharacter.InventoryList.Remove(inventorySlot);
						
						HeroGear newGear = MakeHeroGear(pdAccountHeroGearEx);
						// The rebuilt slot takes its count, number and type from the changed slot,
						// while the gear object comes from MakeHeroGear applied to the response's
						// gear data.
						inventorySlot = new InventorySlot() {
							Count = changedSlot.cm_count,
							SlotNo = changedSlot.slotNo,
							SlotItemType = changedSlot.inventoryItemType,
							SlotItem = newGear
						};
						
						Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);
					}
					break;
				// This case removes any entry already found for the slot number before adding the
				// new one, so the slot number appears only once in the list.
				case 2:	// Item (Neck Lace, Ring)
					InventorySlot item = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot slot){
						return slot.SlotNo == changedSlot.slotNo;
					});
					if(item != null)
						Config.instance.SelectedPlayCharacter.InventoryList.Remove(item);
					
					// The new HeroItem carries only the item id and owned flag from the slot data;
					// the count is kept on the InventorySlot itself.
					HeroItem newHeroItem = new HeroItem();
					newHeroItem.ItemId = changedSlot.cm_itemId;
					newHeroItem.Owned = changedSlot.cm_owned;
					
					item = new InventorySlot();
					item.SlotItem = newHeroItem;
					item.SlotNo = changedSlot.slotNo;
					item.SlotItemType = changedSlot.inventoryItemType;
					item.Count = changedSlot.cm_count;
					
					Config.instance.SelectedPlayCharacter.InventoryList.Add(item);
					
					// The item id is turned into its decimal text and its first two characters are
					// compared; for example an id of 13050 gives "13050", whose prefix "13"
					// matches, so the illustration button is refreshed.
					if(changedSlot.cm_itemId.ToString().Substring(0,2) == "13")
                    {
                        _view.UpdateIllustButton();
					}
					// Only these two exact item ids trigger a refresh of the character button.
					if(newHeroItem.ItemId == 27001 || newHeroItem.ItemId == 27002)
                    {
                        _view.UpdateCharacterButton();
					}
					
					// Î¨ºÏïΩ ÎòêÎäî ÏûêÎèôÎ¨ºÏïΩÏùºÍ≤ΩÏö∞ ÏùòÎ¢∞ÌïòÏßÄ ÎßêÍ≥† Îã§Ïãú ÎÑ£Ïñ¥Ï§ç.
					if(item.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId || item.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                    {
                        _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
					}
					break;
			}
		};
			
		// The returned pet is handled once, after the slot loop, and does not depend on any
		// inventory slot type.
		if(cancelMarketProductResponseBody.accountHeroPet != null){
			
			HeroPet heroPet = new HeroPet(cancelMarketProductResponseBody.accountHeroPet);
			int slotNo = cancelMarketProductResponseBody.accountHeroPet.inventorySlotNo;
			PetInventorySlot petInventorySlot = new PetInventorySlot(slotNo, heroPet);
				
			// Any pet slot entries with the same number are removed first, so after the Add the
			// number appears exactly once in PetInventorySlotList.
			Config.instance.SelectedPlayCharacter.PetInventorySlotList.RemoveAll( delegate(PetInventorySlot match){
				return (match.SlotNo == slotNo);
			});
			
			Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add( petInventorySlot );
		};
			
		// Gold is replaced by the absolute amount in the response, not adjusted by a difference.
		Config.instance.SelectedPlayCharacter.Gold = cancelMarketProductResponseBody.gold;
		
        // The view is notified only after the inventory, pet list and gold have all been updated.
        _view.UpdateCancelMarketProduct();
	}
	
	/**
	 * ÌåêÎß§ Ï¢ÖÎ£åÎêú ÏÉÅÌíà ÏàòÎ†π ÏöîÏ≤≠.
	 */
	public void SendReceivedMarketProduct( string productId ){
		ReceivedMarketProductCommandBody receivedMarketProductCommandBody = new ReceivedMarketProductCommandBody();
		receivedMarketProductCommandBody.productId = new System.Guid( productId );
		SendGenericCommand( receivedMarketProductCommandBody, ClientCommandName.RECEIVED_MARKET_PRODUCT, true, false );
	}
	
	/**
	 * ÌåêÎß§ Ï¢ÖÎ£åÎêú ÏÉÅÌíà ÏàòÎ†π ÏùëÎãµ.
	 */
	public void ResponseReceivedMarketProduct( ReceivedMarketProductResponseBody receivedMarketProductResponseBody  )
	{
		// Both currencies are overwritten with the totals from the response.
		Config.instance.SelectedPlayCharacter.Dia = receivedMarketProductResponseBody.dia;
		Config.instance.SelectedPlayCharacter.Gold = receivedMarketProductResponseBody.gold;
        _view.UpdateReceivedMarketProduct();
	}
	
	/**
	 * Ïû¨ÌôîÏÉÅÏ†ê Í±∞Îûò Î°úÍ∑∏ ÏöîÏ≤≠.
	 */
	public void SendMarketProductLogs(){
		MarketProductLogsCommandBody marketProductLogsCommandBody = new MarketProductLogsCommandBody();
		// The logs request carries no fields; the command name alone selects the data.
		SendGenericCommand( marketProductLogsCommandBody, ClientCommandName.GET_MARKET_PRODUCT_LOGS, true, false );
	}
	
	/**
	 * Ïû¨ÌôîÏÉÅÏ†ê Í±∞Îûò Î°úÍ∑∏ ÏùëÎãµ.
	 */
	public void ResponseMarketProductLogs( MarketProductLogsResponseBody marketProductLogsResponseBody  )
	{
        // The log items from the response go to the view unchanged.
        _view.UpdateMarketProductLogs(marketProductLogsResponseBody.marketProductLogItems);
	}
	
	/**
	 * ÌåêÎß§ Ï¢ÖÎ£åÎêú ÏÉÅÌíà ÏàòÎ†π ÏïåÎ¶º.
	 */
	public void EventSoldMarketProduct()
	{
        // The view is told a product was sold; no local state changes in this handler.
        _view.NoticeProductSold(true);
	}

	/** 
	 * ÏóÖÏ†Å
	 * 
	 * Ïù¥ÌïòÎäî Í≥µÌÜµÏÇ¨Ìï≠Ïù¥Îã§.
     * 
	 * Î™®Îëê onResponse Îòê Îäî ÌîÑÎ¶¨ÌïòÍ≤å Ï≤òÎ¶¨.
     *
     * ÏùëÎãµÏ≤òÎ¶¨ÏóêÏÑú ÌïòÎäî ÏùºÏùÄ UI Î∞òÏòÅÎøêÏù¥Îã§.
      */
	public void EventAchieveAccomplishedEventHandler( SEBAchieveAccomplishedEventBody achieveAccomplishedEventBody )
	{
		// Diamond and achievement point totals are overwritten from the event before the UI is
		// told about the acquisition.
		Config.instance.SelectedPlayCharacter.OwnDia = achieveAccomplishedEventBody.ownDia;
		Config.instance.SelectedPlayCharacter.AchievePoint	= achieveAccomplishedEventBody.achievePoint;
		
        _view.UpdateAcquireAchieve();
		
		// For each accomplished entry, the master list is searched in order and the first master
		// that returns an AccountHeroAchieveEntry for it has that entry marked Completed; the
		// inner break stops the search there, and an entry that no master recognises is skipped.
		for (int i = 0; i < achieveAccomplishedEventBody.entries.Length; i++) { 
			AccountHeroAchieveEntry accountHeroAchieveEntry = null; 
			for ( int j = 0; j < Config.instance.AchieveMasterList.Count; j++) { 
				accountHeroAchieveEntry = Config.instance.AchieveMasterList[j].GetAccountHeroAchieveEntry( achieveAccomplishedEventBody.entries[i] ); 
				if ( accountHeroAchieveEntry != null ) { 
					accountHeroAchieveEntry.Completed = true; 
					break; 
				}
			}
		}
		
        // The display call runs after all matching entries are marked completed, and receives the
        // full entries array from the event.
        _view.DisplayAchieveAccomplishedEvent(achieveAccomplishedEventBody.entries);
	}
    
    public void SendPotionAutoRateBattleSetting(int nPer)
    {
        PotionAutoRateBattleSettingCommandBody potionAutoRateBattleSettingCommandBody = new PotionAutoRateBattleSettingCommandBody();
        // Unlike the loot and preference settings, the auto rate is written to the character right
        // away, before any response arrives.
        potionAutoRateBattleSettingCommandBody.hpPotionAutoRate = nPer;
		Config.instance.SelectedPlayCharacter.HpPotionAutoRate = nPer;
        SendGenericCommand(potionAutoRateBattleSettingCommandBody, ClientCommandName.POTION_AUTO_RATE_BATTLE_SETTING, true, false);
    }
    
	/// <summary>
	/// Nothing is left to apply on response because SendPotionAutoRateBattleSetting has already
	/// stored the rate locally.
	/// </summary>
	public void ResponsePotionAutoRateBattleSetting() {}
	
    public void SendLootingBattleSetting(List<bool> list)
    {
        // The list is kept so ResponseLootingBattleSetting can copy it onto the character; being a
        // List reference, any later change to the caller's list is also seen there.
        m_lootList = list;
        LootingBattleSettingCommandBody lootingBattleSettingCommandBody = new LootingBattleSettingCommandBody();
        // Index order is fixed: 0 to 4 are gear grades 1 to 5, then jewel, potion, gold, monster
        // essence and etc; a list with fewer than ten entries throws ArgumentOutOfRangeException.
        lootingBattleSettingCommandBody.isLootGearGrade1 = list[0];
        lootingBattleSettingCommandBody.isLootGearGrade2 = list[1];
        lootingBattleSettingCommandBody.isLootGearGrade3 = list[2];
        lootingBattleSettingCommandBody.isLootGearGrade4 = list[3];
        lootingBattleSettingCommandBody.isLootGearGrade5 = list[4];
        lootingBattleSettingCommandBody.isLootJewel = list[5];
        lootingBattleSettingCommandBody.isLootPotion = list[6];
        lootingBattleSettingCommandBody.isLootGold = list[7];
        lootingBattleSettingCommandBody.isLootMonsterEssense = list[8];
        lootingBattleSettingCommandBody.isLootEtc = list[9];
        SendGenericCommand(lootingBattleSettingCommandBody, ClientCommandName.LOOTING_BATTLE_SETTING , true, false);
    }
	
    public void ResponseLootingBattleSetting() {
	    // The response carries no data, so the flags come from the list stored in
	    // SendLootingBattleSetting, using the same index order as the request.
	    Config.instance.SelectedPlayCharacter.IsLootGearGrade1						= m_lootList[0];
        Config.instance.SelectedPlayCharacter.IsLootGearGrade2						= m_lootList[1];
        Config.instance.SelectedPlayCharacter.IsLootGearGrade3						= m_lootList[2];
        Config.instance.SelectedPlayCharacter.IsLootGearGrade4						= m_lootList[3];
        Config.instance.SelectedPlayCharacter.IsLootGearGrade5						= m_lootList[4];
	    Config.instance.SelectedPlayCharacter.IsLootJewel							= m_lootList[5];
	    Config.instance.SelectedPlayCharacter.IsLootPotion						    = m_lootList[6];
	    Config.instance.SelectedPlayCharacter.IsLootGold							= m_lootList[7];
	    Config.instance.SelectedPlayCharacter.IsLootMonsterEssense				    = m_lootList[8];
	    Config.instance.SelectedPlayCharacter.IsLootEtc							    = m_lootList[9];
	}

    public void SendGamePreferencesSetting(int nType, bool bValue)
    {
        GamePreferencesSettingCommandBody gamePrefSettingCommandBody = new GamePreferencesSettingCommandBody();
        // All four current refusal flags are copied first, so only the one selected by nType
        // changes and the other three are resent with their stored values.
        gamePrefSettingCommandBody.partyInviteRefused = Config.instance.SelectedPlayCharacter.PartyInviteRefused;
        gamePrefSettingCommandBody.whisperRefused = Config.instance.SelectedPlayCharacter.WhisperRefused;
        gamePrefSettingCommandBody.tradeRequestRefused = Config.instance.SelectedPlayCharacter.TradeRequestRefused;
        gamePrefSettingCommandBody.dualRequestRefused = Config.instance.SelectedPlayCharacter.DualRequestRefused;

        switch (nType)
        {
            // For example, nType GPSL_Whisper with bValue true sends whisperRefused true and the
            // other three flags unchanged; an nType matching no case sends all four as currently
            // stored.
            case (int)GameUI.GamePreferenceType.GPSL_PartyInvite: gamePrefSettingCommandBody.partyInviteRefused = bValue; break;
            case (int)GameUI.GamePreferenceType.GPSL_Whisper: gamePrefSettingCommandBody.whisperRefused = bValue; break;
            case (int)GameUI.GamePreferenceType.GPSL_Trade: gamePrefSettingCommandBody.tradeRequestRefused = bValue;break;
            case (int)GameUI.GamePreferenceType.GPSL_Duel: gamePrefSettingCommandBody.dualRequestRefused = bValue;break;
        }

        // Type and value are kept for ResponseGamePreferencesSetting, which applies them to the
        // character only after the response.
        gmPrefSettingType = nType;
        gmPrefSettingValue = bValue;

        SendGenericCommand(gamePrefSettingCommandBody, ClientCommandName.GAME_PREFERENCES_SETTING, true, false);
    }

    public void ResponseGamePreferencesSetting()
    {
        // Only the one flag chosen in the last request is written; if the stored type matches no
        // case, no character flag changes.
        switch (gmPrefSettingType)
        {
            case (int)GameUI.GamePreferenceType.GPSL_PartyInvite: Config.instance.SelectedPlayCharacter.PartyInviteRefused = gmPrefSettingValue;break;
            case (int)GameUI.GamePreferenceType.GPSL_Whisper: Config.instance.SelectedPlayCharacter.WhisperRefused = gmPrefSettingValue;break;
            case (int)GameUI.GamePreferenceType.GPSL_Trade: Config.instance.SelectedPlayCharacter.TradeRequestRefused = gmPrefSettingValue;break;
            case (int)GameUI.GamePreferenceType.GPSL_Duel: Config.instance.SelectedPlayCharacter.DualRequestRefused = gmPrefSettingValue;break;
        }
    }

    public void SendAccountPreferencesSetting(List<bool> list)
    {
        m_acntList = list;
        AccountPreferencesSettingCommandBody acntPrefSettingCommandBody = new AccountPreferencesSettingCommandBody();
        // The list must hold at least four entries, read as push, training time push, arena
        // ranking change push and mail push.
        acntPrefSettingCommandBody.pushEnabled = list[0];
        acntPrefSettingCommandBody.trainingTimePushEnabled = list[1];
        acntPrefSettingCommandBody.arenaRankingChangePushEnabled = list[2];
        acntPrefSettingCommandBody.receiveMailPushEnabled = list[3];
        SendGenericCommand(acntPrefSettingCommandBody, ClientCommandName.ACCOUNT_PREFERENCES_SETTING, true, false);
    }

    public void ResponseAccountPreferencesSetting()
    {
        // Values come from the list stored at send time; index 2, sent as
        // arenaRankingChangePushEnabled, is stored in FieldOfHonorRankingChangePushEnabled.
        Config.instance.SelectedPlayCharacter.PushEnabled = m_acntList[0];
        Config.instance.SelectedPlayCharacter.TrainingTimePushEnabled = m_acntList[1];
        Config.instance.SelectedPlayCharacter.FieldOfHonorRankingChangePushEnabled = m_acntList[2];
        Config.instance.SelectedPlayCharacter.ReceiveMailPushEnabled = m_acntList[3];
    }

    public void SendMoneyBuffUse(int nBuffId)
    {
        // The buff id is kept because ResponseMoneyBuffUse reads it to decide which buff to add.
        m_nBuffId = nBuffId;
        MoneyBuffUseCommandBody moneyBuffUseCommandBody = new MoneyBuffUseCommandBody();
        moneyBuffUseCommandBody.buffId = nBuffId;
        SendGenericCommand(moneyBuffUseCommandBody, ClientCommandName.MONEYBUFF_USE, true, false);
    }

    public void ResponseMoneyBuffUse(MoneyBuffUseResponseBody response)
    {
        // These three amounts are subtracted as spent values, unlike most handlers here that
        // overwrite with totals; for example Dia 500 and usedDia 100 leave 400.
        Config.instance.SelectedPlayCharacter.Dia -= response.usedDia;
        Config.instance.SelectedPlayCharacter.Gold -= response.usedGold;
        Config.instance.SelectedPlayCharacter.OwnGold -= response.usedOwnGold;

        // Called before the buff is added, so whatever it records comes from before this buff
        // applies.
        _view.SaveCurrentBattlePower();

        // Only the id CHR_BUFF_MONEY1 adds a gold buff; any other stored id adds a diamond buff.
        if (m_nBuffId == (int)GameUI.MoneyBuffId.CHR_BUFF_MONEY1)
            Config.instance.SelectedPlayCharacter.AddGoldBuff();
        else
            Config.instance.SelectedPlayCharacter.AddDiaBuff();

        _view.UpdateMoneyBuffUse();
    }

    public void SendTeleportSame(Vector3 position,float fRotationY)
    {
        // The body is kept in a field so the response handler can reuse its position and rotation.
        teleportSameCommandBody = new TeleportSameCommandBody();
        // The Unity Vector3 is copied component by component into the packet's PDVector3.
        teleportSameCommandBody.position = new PDVector3(position.x, position.y, position.z);
        teleportSameCommandBody.rotationY = fRotationY;
        Debug.Log("Send Teleport :: " + position);
        SendGenericCommand(teleportSameCommandBody, ClientCommandName.TELEPORT_SAME, true, false);
    }
        
    public void ResponseTeleportSame(TeleportSameResponseBody response)
    {
        // The response body is not read; the teleport uses the stored request, and a response
        // arriving with no stored request does nothing.
        if (teleportSameCommandBody != null)
        {
            // The player is moved to the position and rotation that were sent, then the stored
            // request is cleared so a repeated response cannot apply it twice.
            InGameController.Inst.HandleTeleportSameEvent(InGameController.Inst.PlayerId, teleportSameCommandBody.position, teleportSameCommandBody.rotationY);
            ClearTeleportSameCommand();
        }
    }
    
    public void ClearTeleportSameCommand()
    {
        // After this, ResponseTeleportSame ignores responses until another SendTeleportSame stores
        // a new body.
        teleportSameCommandBody = null;
    }
    
    public void ResponseTeleportOther(TeleportOtherResponseBody response)
    {
        // This handler only clears the stored teleport-other body and applies nothing from the
        // response.
        if (teleportOtherCommandBody != null)
        {
			ClearTeleportOtherCommand();
        }
    }
    
    public void ClearTeleportOtherCommand()
    {
        teleportOtherCommandBody = null;
    }

	/** 
	 * ÍµêÏùò ÏùºÏùº ÌÄòÏä§Ìä∏ Î∞è ÌÜ†ÌÉà ÏßÑÌñâÏÉÅÌô© Ï†ïÎ≥¥ Ï∂îÍ∞Ä Ï†ÑÏÜ°ÎêòÏñ¥ ÏÑúÎ≤ÑÏôÄÏùò ÎÇ†ÏßúÍ∞Ä Îã§Î•Ç Í≤ΩÏö∞ ÏùºÏùº ÏΩòÌÖêÏ∏† ÏÉàÎ°ù Í≥†Ïπ®.
	 */
	public void EventDailyContentAdd( DateTime dateTime, PDAccountHeroDailyQuest newDailyQuest, PDAccountHeroSuppressionQuest newSuppressionQuest )
	{
		// Dates are compared by their short date text, so two times on the same day match and
		// nothing is reset; only a different day replaces the stored date and rebuilds the daily
		// data below.
		if(Config.instance.SelectedPlayCharacter.Date.ToShortDateString().CompareTo(dateTime.ToShortDateString()) != 0){
			Config.instance.SelectedPlayCharacter.Date = dateTime;
			
			// The first DailyActiveEntry counting daily quest completions has its count reset to 0
			// for the new day; if no such entry exists, the reset is skipped.
			DailyActiveEntry dailyActiveEntry = Config.instance.DailyActiveEntryList.Find( delegate(DailyActiveEntry a) {
			    return a.ObjectType == (int)DailyActiveObjectType.DAO_DailyQuestCompleteCount;
			});
			
	        if (dailyActiveEntry != null)
	        {
	            dailyActiveEntry.CurrentObjectCount = 0;
	        }
        
	        // ÏùºÏùº ÌÄòÏä§Ìä∏ Í∞±Ïã†.
			if( newDailyQuest  == null ){ 
				// A null quest from the server clears the character's daily quest rather than
				// keeping the previous day's one.
				Config.instance.SelectedPlayCharacter.DailyQuest = null; 
			} else { 
				// The daily quest is rebuilt from the packet, and its current round is built
				// separately because the packet's round can be null.
				Config.instance.SelectedPlayCharacter.DailyQuest = new DailyQuest( newDailyQuest.chapterId, newDailyQuest.completed, newDailyQuest.rewardId, newDailyQuest.rewardItemGroupId ); 
				if( newDailyQuest.currentRound  == null ){ 
					Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = null; 
				} else { 
					Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = new DailyQuestRound( newDailyQuest.currentRound.no, newDailyQuest.currentRound.monsterId, newDailyQuest.currentRound.monsterCount, newDailyQuest.currentRound.monsterKillCount, newDailyQuest.currentRound.rewardId, newDailyQuest.currentRound.rewardItemGroupId, newDailyQuest.currentRound.starGrade, newDailyQuest.currentRound.isStarGradeUp ); 
				}
			}
	        
	        // ÌÜ†ÌÉàÌÜ†Î≤åÏßÑÌñâ Ï†ïÎ≥¥ Í∞±Ïã†.
			if( newSuppressionQuest  == null ){ 
				// The suppression quest follows the same null-or-rebuild rule as the daily quest.
				Config.instance.SelectedPlayCharacter.SuppressionQuest = null; 
			} else { 
				Config.instance.SelectedPlayCharacter.SuppressionQuest = new SuppressionQuest( newSuppressionQuest.chapterId, newSuppressionQuest.completed ); 
				if( newSuppressionQuest.currentRound  == null ){ 
					Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = null; 
				} else { 
					// The suppression round is built from five values: number, monster id, monster
					// count, kill count and reward id.
					Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = new SuppressionQuestRound( newSuppressionQuest.currentRound.no, newSuppressionQuest.currentRound.monsterId, newSuppressionQuest.currentRound.monsterCount, newSuppressionQuest.currentRound.monsterKillCount, newSuppressionQuest.currentRound.rewardId ); 
				} 
			}
		}
        
        // Both quest views are refreshed on every event, even when the date matched and no data
        // changed.
        _view.UpdateDailyQuest();
        _view.UpdateSupressionQuest();
	}

	/**
	* ÎßàÏùÑÎ°ú ÎèåÏïÑÍ∞ÄÍ∏∞ ÌÅ¥Î¶≠ Ïãú ;
	Ïù¥ÎèôÌïòÍ∏∞ Ï†ÑÏóê Ïù¥ Ïª§Îß®ÎìúÎ•º Î≥¥ÎÇ¥Ï§òÏïº Ìï®
	ÎßàÏùÑÎ°ú Í∞ÄÏÑ† ÏïàÎê®...
	*/
	public void SendEnterTown()
    { 
        // An empty HeroLoginCommandBody is sent with GAME_LOGIN.
        HeroLoginCommandBody heroLoginCommandBody = new HeroLoginCommandBody();
        SendGenericCommand(heroLoginCommandBody, ClientCommandName.GAME_LOGIN, true, false); 
	}
	
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ ÎùºÏö¥Îìú Î≥ÑÏùÑ Ïú†Î£åÎ°ú Îçî ÎÉàÏúºÎ°ú ÌïòÍ∏∞ Î™ÖÎ†π ÏÜ°Ïã†.
	 */
	public void SendDailyQuestRoundStarGradeUpgrade(){
		DailyQuestRoundStarGradeUpgradeCommandBody dailyQuestRoundStarGradeUpgradeCommandBody = new DailyQuestRoundStarGradeUpgradeCommandBody();
		// The request names the character's stored date and current round number, so DailyQuest
		// and its CurrentRound must be non-null here or a NullReferenceException is thrown.
		dailyQuestRoundStarGradeUpgradeCommandBody.date = Config.instance.SelectedPlayCharacter.Date;
		dailyQuestRoundStarGradeUpgradeCommandBody.roundNo = Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No;
		SendGenericCommand( dailyQuestRoundStarGradeUpgradeCommandBody, ClientCommandName.DAILY_QUEST_ROUND_STAR_GRADE_UPGRADE, true, false );
	}
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ ÎùºÏö¥Îìú Î≥ÑÏùÑ Ïú†Î£åÎ°ú Îçî ÎÉàÏúºÎ°ú ÌïòÍ∏∞ Î™ÖÎ†π ÏÑ±Í≥µ Ïãú(ÏùëÎãµ) :	UI ÏóÖÎç∞Ïù¥Ìä∏
	 */
	public void ResponseDailyQuestRoundStarGradeUpgrade( DailyQuestRoundStarGradeUpgradeResponseBody response ){
		// Gold is overwritten from the response and the round is marked upgraded locally; this
		// also needs a non-null CurrentRound.
		Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;
		Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.IsStarGradeUp = true;
		
		_view.UpdateDailyQuestRoundStarGradeUpgrade();
	}
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ ÎùºÏö¥Îìú ÏôÑÎ£å Î™ÖÎ†π ÏÜ°Ïã†.
	 */
	public void SendDailyQuestRoundComplete(){
		DailyQuestRoundCompleteCommandBody dailyQuestRoundCompleteCommandBody = new DailyQuestRoundCompleteCommandBody();
		dailyQuestRoundCompleteCommandBody.date = Config.instance.SelectedPlayCharacter.Date;
		dailyQuestRoundCompleteCommandBody.roundNo = Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No;
		SendGenericCommand( dailyQuestRoundCompleteCommandBody, ClientCommandName.DAILY_QUEST_ROUND_COMPLETE, true, false );
	}
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ ÎùºÏö¥Îìú ÏôÑÎ£å Î™ÖÎ†π ÏÑ±Í≥µ Ïãú(ÏùëÎãµ) :	UI ÏóÖÎç∞Ïù¥Ìä∏
	 */
	public void ResponseDailyQuestRoundComplete( DailyQuestRoundCompleteResponseBody response ){
		
		// A null nextRound means no round follows, so the quest is marked completed and the
		// current round cleared; otherwise the next round replaces the current one.
		if(response.nextRound == null){
			Config.instance.SelectedPlayCharacter.DailyQuest.Completed = true;
			Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = null;
		} else {
            Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = new DailyQuestRound(response.nextRound.no, response.nextRound.monsterId, response.nextRound.monsterCount, response.nextRound.monsterKillCount, response.nextRound.rewardId, response.nextRound.rewardItemGroupId, response.nextRound.starGrade, response.nextRound.isStarGradeUp);
		}
			
		// Each changed slot is merged into the inventory and reported with a toast showing how
		// many items were gained.
		for(int i = 0; i< response.changedInventorySlots.Length; i++) {
			PDInventorySlot slot = response.changedInventorySlots[i];
			
			int iCount = 0;
			InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find( delegate(InventorySlot a) {
			    return a.SlotNo == slot.slotNo;
			});
	        
	        if( inventorySlot != null ){
				// For an existing slot, the gain is the difference between the new and old counts,
				// and the count is then overwritten; for example old 3 and new 5 give a toast of
				// 2.
				iCount += slot.cm_count - inventorySlot.Count;
				inventorySlot.Count = slot.cm_count;
			} else {
				// A slot not yet in the list counts all of its items as gained and is added as a
				// new HeroItem slot.
				iCount += slot.cm_count;
				Config.instance.SelectedPlayCharacter.InventoryList.Add( new InventorySlot(){ SlotNo = slot.slotNo, SlotItemType = slot.inventoryItemType, SlotItem = new HeroItem(){ItemId = slot.cm_itemId, Owned = slot.cm_owned}, Count = slot.cm_count});				
			}
			
			// The item definition is looked up by id to get the name shown in the toast.
			Item item = Config.instance.ItemList.Find( delegate(Item a) {
			    return a.ItemId == slot.cm_itemId;
			});
			
            string msg = string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, iCount);
            _view.DisplayToastMessage(msg, (int)ToastType.TT_COMMON, ToastPosition.Center);

			// Only the two experience potion item types refresh the character button.
			if (item.ItemId == (int)ItemType.IT_ExpPotion1 || item.ItemId == (int)ItemType.IT_ExpPotion2)
            {
                _view.UpdateCharacterButton();
			}
		}

        // Called before UpdateAccountHero applies response.accountHero, so whatever it records
        // predates that update.
        _view.SaveCurrentBattlePower();
        
        UpdateAccountHero(response.accountHero);
        
        // The round completion view update comes last, after quest, inventory and hero data are
        // all applied.
        _view.UpdateDailyQuestRoundComplete();
	}
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ ÎùºÏö¥Îìú ÌéòÏù¥ ÏôÑÎ£å Î™ÖÎ†π ÏÜ°Ïã†.
	 */
	public void SendDailyQuestRoundPayComplete(){
		DailyQuestRoundPayCompleteCommandBody dailyQuestRoundPayCompleteCommandBody = new DailyQuestRoundPayCompleteCommandBody();
		dailyQuestRoundPayCompleteCommandBody.date = Config.instance.SelectedPlayCharacter.Date;
		// Like the other round requests, this needs a non-null DailyQuest and CurrentRound.
		dailyQuestRoundPayCompleteCommandBody.roundNo = Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No;
		SendGenericCommand( dailyQuestRoundPayCompleteCommandBody, ClientCommandName.DAILY_QUEST_ROUND_PAY_COMPLETE, true, false );
	}
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ ÏùºÏùº ÌéòÏù¥ ÏôÑÎ£å Î™ÖÎ†π ÏÑ±Í≥µ Ïãú(ÏùëÎãµ) :	UI ÏóÖÎç∞Ïù¥Ìä∏
	 */
	public void ResponseDailyQuestRoundPayComplete( DailyQuestRoundPayCompleteResponseBody response ){
		// Diamonds are overwritten with the total from the response before the round and inventory
		// are processed.
		Config.instance.SelectedPlayCharacter.Dia = response.dia;
		
		if(response.nextRound == null){
			Config.instance.SelectedPlayCharacter.DailyQuest.Completed = true;
			Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = null;
		} else {
            Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = new DailyQuestRound(response.nextRound.no, response.nextRound.monsterId, response.nextRound.monsterCount, response.nextRound.monsterKillCount, response.nextRound.rewardId, response.nextRound.rewardItemGroupId, response.nextRound.starGrade, response.nextRound.isStarGradeUp);
		}

		for(int i = 0; i< response.changedInventorySlots.Length; i++) {
			PDInventorySlot slot = response.changedInventorySlots[i];
			
			int iCount = 0;
			InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find( delegate(InventorySlot a) {
			    return a.SlotNo == slot.slotNo;
			});
	        
	        if( inventorySlot != null ){
				// Same counting as the free round completion: the toast shows the increase over
				// the old count, or the full count for a new slot.
				iCount += slot.cm_count - inventorySlot.Count;
				inventorySlot.Count = slot.cm_count;
			} else {
				Config.instance.SelectedPlayCharacter.InventoryList.Add( new InventorySlot(){ SlotNo = slot.slotNo, SlotItemType = slot.inventoryItemType, SlotItem = new HeroItem(){ItemId = slot.cm_itemId, Owned = slot.cm_owned}, Count = slot.cm_count});
				iCount += slot.cm_count;
			}
			
			Item item = Config.instance.ItemList.Find( delegate(Item a) {
			    return a.ItemId == slot.cm_itemId;
			});

            string msg = string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, iCount);
            _view.DisplayToastMessage(msg, (int)ToastType.TT_COMMON, ToastPosition.Center);
			
			if (item.ItemId == (int)ItemType.IT_ExpPotion1 || item.ItemId == (int)ItemType.IT_ExpPotion2)
            {
                _view.UpdateCharacterButton();
			}
		}
		
        _view.SaveCurrentBattlePower();
        
        UpdateAccountHero(response.accountHero);
        
		_view.UpdateDailyQuestRoundPayComplete();
	}
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ Ï†ÑÏ≤¥ ÏôÑÎ£å Î™ÖÎ†π ÏÜ°Ïã†.
	 */
	public void SendDailyQuestTotalComplete(){
		DailyQuestTotalCompleteCommandBody dailyQuestTotalCompleteCommandBody = new DailyQuestTotalCompleteCommandBody();
		// Only the date is sent; no round number is needed for completing the whole quest.
		dailyQuestTotalCompleteCommandBody.date = Config.instance.SelectedPlayCharacter.Date;
		SendGenericCommand( dailyQuestTotalCompleteCommandBody, ClientCommandName.DAILY_QUEST_TOTAL_COMPLETE, true, false );
	}
	
	/**
	 * ÏùºÏùº ÌÄòÏä§Ìä∏ Ï†ÑÏ≤¥ ÏôÑÎ£å Î™ÖÎ†π ÏÑ±Í≥µ Ïãú(ÏùëÎãµ) :	UI ÏóÖÎç∞Ïù¥Ìä∏
	 */
	public void ResponseDailyQuestTotalComplete( DailyQuestTotalCompleteResponseBody response ){
		Config.instance.SelectedPlayCharacter.Dia = response.dia;
		// The quest is marked completed and its round cleared unconditionally, without checking
		// the response for a next round.
		Config.instance.SelectedPlayCharacter.DailyQuest.Completed = true;
		Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound = null;
		
		for(int i = 0; i< response.changedInventorySlots.Length; i++) {
			PDInventorySlot slot = response.changedInventorySlots[i];
			
			int iCount = 0;
			InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find( delegate(InventorySlot a) {
			    return a.SlotNo == slot.slotNo;
			});
	        
	        if( inventorySlot != null ){
				// Inventory merging and toast counting follow the same rule as the round
				// completion handlers.
				iCount += slot.cm_count - inventorySlot.Count;
				inventorySlot.Count = slot.cm_count;
			} else {
				Config.instance.SelectedPlayCharacter.InventoryList.Add( new InventorySlot(){ SlotNo = slot.slotNo, SlotItemType = slot.inventoryItemType, SlotItem = new HeroItem(){ItemId = slot.cm_itemId, Owned = slot.cm_owned}, Count = slot.cm_count});
				iCount += slot.cm_count;
			}
			
			Item item = Config.instance.ItemList.Find( delegate(Item a) {
			    return a.ItemId == slot.cm_itemId;
			});

            string msg = string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, iCount);
            _view.DisplayToastMessage(msg, (int)ToastType.TT_COMMON, ToastPosition.Center);

			if (item.ItemId == (int)ItemType.IT_ExpPotion1 || item.ItemId == (int)ItemType.IT_ExpPotion2)
            {
                _view.UpdateCharacterButton();
			}
		}
		
        _view.SaveCurrentBattlePower();
        
        UpdateAccountHero(response.accountHero);
        
		// The total completion view update runs after the hero data is applied.
		_view.UpdateDailyQuestTotalComplete();
	}
	
	/**
	 * ÌÜ†ÌÉàÌÜ†Î≤å ÎùºÏö¥Îìú ÏôÑÎ£å Î™ÖÎ†π ÏÜ°Ïã†.
	 */
	public void SendSuppressionQuestRoundComplete(){
		SuppressionQuestRoundCompleteCommandBody suppressionQuestRoundCompleteCommandBody = new SuppressionQuestRoundCompleteCommandBody();
		suppressionQuestRoundCompleteCommandBody.date = Config.instance.SelectedPlayCharacter.Date;
		// Requires a non-null SuppressionQuest and CurrentRound, since the current round number is
		// sent.
		suppressionQuestRoundCompleteCommandBody.roundNo = Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.No;
		SendGenericCommand( suppressionQuestRoundCompleteCommandBody, ClientCommandName.SUPPRESSION_QUEST_ROUND_COMPLETE, true, false );
	}
	
	/**
	 * ÌÜ†ÌÉàÌÜ†Î≤å ÎùºÏö¥Îìú ÏôÑÎ£å Î™ÖÎ†π ÏÑ±Í≥µ Ïãú(ÏùëÎãµ) :	UI ÏóÖÎç∞Ïù¥Ìä∏
	 */
	public void ResponseSuppressionQuestRoundComplete( SuppressionQuestRoundCompleteResponseBody response ){
		// A null nextRound completes the suppression quest; otherwise the next round replaces the
		// current one.
		if(response.nextRound == null){
			Config.instance.SelectedPlayCharacter.SuppressionQuest.Completed = true;
			Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = null;
		} else {
			Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound = new SuppressionQuestRound(response.nextRound.no, response.nextRound.monsterId, response.nextRound.monsterCount, response.nextRound.monsterKillCount, response.nextRound.rewardId);
		}
		
		// The gain must be taken before the next line overwrites OwnDia; for example an old value
		// of 100 and a response of 150 give 50.
		int iCount = response.ownDia - Config.instance.SelectedPlayCharacter.OwnDia;
		Config.instance.SelectedPlayCharacter.OwnDia = response.ownDia;

		_view.UpdateSuppressionQuestRoundComplete();
		
		// The toast text fills a format string with a dictionary label and the diamond gain
		// computed above.
		string msg = string.Format(Config.instance.Dic["A08_TXT_033"], Config.instance.Dic["A11_TXT_018"], iCount);
        _view.DisplayToastMessage(msg, (int)ToastType.TT_COMMON, ToastPosition.Center);
	}

    public void SendBattlePowerRankings()
    {
        BattlePowerRankingsCommandBody battlePowerRankingsCommandBody = new BattlePowerRankingsCommandBody();
        // The ranking request bodies carry no fields; the command name selects which ranking is
        // returned.
        SendGenericCommand(battlePowerRankingsCommandBody, ClientCommandName.GET_BATTLE_POWER_RANKINGS, true, false);
    }
    
	public void ResponseBattlePowerRankings(BattlePowerRankingsResponseBody response)
    {
        // The whole response body goes to the view with no local state changes; the other ranking
        // handlers below follow the same pattern.
        _view.UpdateBattlePowerRankings(response);
	}
	
    public void SendLevelRankings()
    {
        LevelRankingsCommandBody levelRankingsCommandBody = new LevelRankingsCommandBody();
        SendGenericCommand(levelRankingsCommandBody, ClientCommandName.GET_LEVEL_RANKINGS, true, false);
    }
    
	public void ResponseLevelRankings(LevelRankingsResponseBody response)
    { 
        _view.UpdateLevelRankings(response);
	}
	
	 public void SendGoldRankings()
    {
        GoldRankingsCommandBody goldRankingsCommandBody = new GoldRankingsCommandBody();
        SendGenericCommand(goldRankingsCommandBody, ClientCommandName.GET_GOLD_RANKINGS, true, false);
    }
    
	public void ResponseGoldRankings(GoldRankingsResponseBody response)
    {
        _view.UpdateGoldRankings(response);
    }
	
 	public void SendFieldOfHonorRankings()
    {
        FieldOfHonorRankingsCommandBody fieldOfHonorRankingsCommandBody = new FieldOfHonorRankingsCommandBody();
        SendGenericCommand(fieldOfHonorRankingsCommandBody, ClientCommandName.GET_FOH_RANKINGS, true, false);
    }
    
	public void ResponseFieldOfHonorRankings(FieldOfHonorRankingsResponseBody response)
    {
        _view.UpdateFieldOfHonorRankings(response);
	}
	
	 public void SendAbyssTowerRankings()
    {
        AbyssTowerRankingsCommandBody abyssTowerRankingsCommandBody = new AbyssTowerRankingsCommandBody();
        SendGenericCommand(abyssTowerRankingsCommandBody, ClientCommandName.GET_ABYSSTOWER_RANKINGS, true, false);
    }
    
	public void ResponseAbyssTowerRankings(AbyssTowerRankingsResponseBody response)
    { 
	    _view.UpdateAbyssTowerRankings(response);
	}
	
	/**
	 * ÏùëÏõêÌïòÍ∏∞ ÌöüÏàò Ï¢ÖÎ£å.
	 */
	public void SendCheer(int nAccountHeroId)
    {
		SendCheerCommandBody sendCheerCommandBody = new SendCheerCommandBody();
		// The target is named by account hero id.
		sendCheerCommandBody.accountHeroId = nAccountHeroId;
		SendGenericCommand( sendCheerCommandBody, ClientCommandName.SEND_CHEER, true, false );
	}
	
	public void ResponseCheer( SendCheerResponseBody sendCheerResponseBody  )
	{
		PDAccountHero accountHero = sendCheerResponseBody.accountHero;

		// Called before UpdateAccountHero applies the returned hero, so whatever it records
		// predates that update.
		_view.SaveCurrentBattlePower();

        UpdateAccountHero(accountHero);
        
        // The view gets the response date, the hero's exp from the response and the target's
        // received cheer count.
        _view.UpdateCheer(sendCheerResponseBody.date, accountHero.exp, sendCheerResponseBody.tagetAccountHeroReceivedCheerCount);
	}
	
	/**
	 * Î™ÖÏòàÏùò Ï†ÑÎãπ ÏùëÏõê.
	 */
	public void SendFieldOfHonorRankingCheer( int nTargetRanking )
    {
		SendFieldOfHonorRankingCheerCommandBody sendFieldOfHonorRankingCheerCommandBody = new SendFieldOfHonorRankingCheerCommandBody();
		// Unlike SendCheer, this cheer is addressed by ranking position rather than by hero id.
		sendFieldOfHonorRankingCheerCommandBody.targetRanking = nTargetRanking;
		SendGenericCommand( sendFieldOfHonorRankingCheerCommandBody, ClientCommandName.SEND_FIELDOFHONOR_RANKING_CHEER, true, false );
	}
}

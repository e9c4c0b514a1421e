using UnityEngine;
using System;
using ClientCommon.CommandBody;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

public partial class GameUIController
{
    #region 친구 추가

    /// <summary>
    /// 친구 추천 목록 요청
    /// </summary>
    public void SendFriendAddRecommend(int[] nAccountHeroIdArr)
    {
        // Sends the chosen account hero ids as one request and keeps no local state, so
        // ResponseFriendAddRecommend works only from the server's addedFriends array.
        FriendAddRecommendCommandBody body = new FriendAddRecommendCommandBody();
        body.friendAccountHeroIds = nAccountHeroIdArr;

        SendGenericCommand(body, ClientCommandName.FRIEND_ADD_RECOMMEND, true, false);
    }

    /// <summary>
    /// 친구 추천 목록 응답
    /// </summary>
    public void ResponseFriendAddRecommend(FriendAddRecommendResponseBody friendAddRecommendResponseBody)
    {
        // Wraps each server record in a Friend and keeps the server's order; an empty addedFriends
        // array gives the view an empty array.
        Friend[] friends = new Friend[friendAddRecommendResponseBody.addedFriends.Length];
        for (int i = 0; i < friends.Length; i++)
        {
            friends[i] = new Friend(friendAddRecommendResponseBody.addedFriends[i]);
        }
        _view.UpdateFriendAddRecommend(friends);
    }

    /// <summary>
    /// 이름으로 친구 조회 요청
    /// </summary>
    public void SendFriendAddToName(string sName, int nType)
    {
        // The name and type are passed through unchanged and nothing is checked locally, so an
        // empty name is still sent.
        FriendAddToNameCommandBody body = new FriendAddToNameCommandBody();
        body.name = sName;
        body.type = nType;

        SendGenericCommand(body, ClientCommandName.FRIEND_ADD_TO_NAME, true, false);
    }

    /// <summary>
    /// 이름으로 친구 조회 응답
    /// </summary>
    public void ResponseFriendAddToName(FriendAddToNameResponseBody friendAddToNameResponseBody)
    {
        // Builds the same one-to-one Friend array as the recommend response and hands it to
        // UpdateFriendAddToName.
        Friend[] friends = new Friend[friendAddToNameResponseBody.friends.Length];
        for (int i = 0; i < friends.Length; i++)
        {
            friends[i] = new Friend(friendAddToNameResponseBody.friends[i]);
        }
        _view.UpdateFriendAddToName(friends);
    }

    /// <summary>
    /// 친구 삭제 요청
    /// </summary>
    public void SendFriendDelete(int nAccountHeroId)
    {
        FriendDeleteCommandBody body =
            new FriendDeleteCommandBody();
        // Only the target id is sent; the local friend list is not edited here but replaced by the
        // array the server returns to ResponseFriendDelete.
        body.accountHeroId = nAccountHeroId;

        SendGenericCommand(body, ClientCommandName.FRIEND_DELETE, true, false);
    }

    /// <summary>
    /// 친구 삭제 응답
    /// </summary>
    public void ResponseFriendDelete(FriendDeleteResponseBody friendDeleteResponseBody)
    {
        // The server returns the remaining friend list, and the whole array is rebuilt into Friend
        // objects for the view.
        Friend[] friends = new Friend[friendDeleteResponseBody.friends.Length];
        for (int i = 0; i < friends.Length; i++)
        {
            friends[i] = new Friend(friendDeleteResponseBody.friends[i]);
        }
        _view.UpdateFriendDelete(friends);
    }

    /// <summary>
    /// 이름으로 친구찾기 실패
    /// </summary>
    public void NotFoundFriendName()
    {
        // Called when a name lookup finds nobody; it only forwards to the view and changes no
        // state.
        _view.NotFoundFriendName();
    }

    #endregion

    #region 교환

    /// <summary>
    /// 교환시작 요청
    /// </summary>
    public void SendTradeBegin(int nHeroId)
    {
        TradeBeginCommandBody body = new TradeBeginCommandBody();
        // The partner is given by account hero id; the view reacts only later, in
        // ResponseTradeBegin for this side and EventTradeBegin for the other side.
        body.accountHeroId = nHeroId;

        SendGenericCommand(body, ClientCommandName.TRADE_BEGIN, true, false);
    }

    /// <summary>
    /// 교환시작 응답
    /// </summary>
    public void ResponseTradeBegin()
    {
        _view.UpdateTradeBegin();
    }

    /// <summary>
    /// Trade Accept 를 서버로 보냄
    /// </summary>
    public void SendTradeAccept()
    {
        // Accept, reject, lock, confirm and confirm-cancel all send empty command bodies, and
        // their Response methods only notify the view.
        TradeAcceptCommandBody body = new TradeAcceptCommandBody();

        SendGenericCommand(body, ClientCommandName.TRADE_ACCEPT, true, false);
    }

    public void ResponseTradeAccept()
    {
        _view.UpdateTradeAccept();
    }

    public void SendTradeReject()
    {
        TradeRejectCommandBody body = new TradeRejectCommandBody();

        SendGenericCommand(body, ClientCommandName.TRADE_REJECT, true, false);
    }

    public void ResponseTradeReject()
    {
        _view.UpdateTradeReject();
    }

    public void SendTradeRegisterInventory(int nCount, int nSlotNo)
    {
        // Saves the source slot number and its current stack count in fields because the response
        // carries only the new trade slot number. The slot must exist in InventoryList; otherwise
        // Find returns null and reading Count throws.
        m_nTmpSlotNo = nSlotNo;
        m_nTmpCnt = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot match) { return match.SlotNo == nSlotNo; }).Count;
        // nCount is not placed in the body; only the slot number is sent, and m_nTmpCnt holds the
        // whole stack count read at send time.
        TradeRegisterInventoryCommandBody body = new TradeRegisterInventoryCommandBody();
        body.slotNo = nSlotNo;

        SendGenericCommand(body, ClientCommandName.TRADE_REGISTER_INVENTORY, true, false);
    }

    public void ResponseTradeRegisterInventory(TradeRegisterInventoryResponseBody response)
    {
        // Finds the source slot again by the number saved in SendTradeRegisterInventory, so this
        // must answer the most recent register request.
        InventorySlot TempInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == m_nTmpSlotNo);
        bool bCount = false;

        // Type 1 slots are removed outright, and type 2 slots are handled by count below. bCount
        // is set to true only for type 2, and the view receives it.
        if (TempInventorySlot.SlotItemType == 1)
        {
            Config.instance.SelectedPlayCharacter.InventoryList.Remove(TempInventorySlot);
        }
        else if (TempInventorySlot.SlotItemType == 2)
        {
            if (TempInventorySlot.Count > 1) 
            {
                // Example: slot 7 held 5 when sent, so m_nTmpCnt is 5. If the slot still shows 5
                // it is removed; m_nTmpCnt is subtracted from it only if its count changed between
                // send and response.
                if(Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == m_nTmpSlotNo).Count != m_nTmpCnt)//장터에서 5개가있다고하고 5개보다큰수 보낼때 예외처리
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == m_nTmpSlotNo).Count -= m_nTmpCnt;
                }
                else
                    Config.instance.SelectedPlayCharacter.InventoryList.Remove(TempInventorySlot);
            }
            else
            {
                Config.instance.SelectedPlayCharacter.InventoryList.Remove(TempInventorySlot);
            }
            
            bCount = true;
        }

        // The trade-side slot takes the server's tradeSlotNo and the count captured at send time,
        // and it reuses the same SlotItem object as the source slot.
        InventorySlot tempInventorySlot = new InventorySlot() { 
            SlotNo = response.tradeSlotNo, 
            SlotItem = TempInventorySlot.SlotItem, 
            SlotItemType = TempInventorySlot.SlotItemType, 
            Count = m_nTmpCnt 
        };

        // m_DealSlot and m_DealSlotNoDic must stay paired, because the cancel handlers look up
        // each deal slot's number in the dictionary. Dictionary.Add throws if the same tradeSlotNo
        // is registered twice before a clear.
        m_DealSlot.Add(tempInventorySlot);
        //원래있던슬롯넘버와 현재 딜슬롯 넘버에 대한 정보를 담아둔다.
        m_DealSlotNoDic.Add(response.tradeSlotNo, m_nTmpSlotNo);

        _view.UpdateTradeRegisterInventory(tempInventorySlot, response.tradeSlotNo, bCount);
        // Removes the source slot once more after the view update; when it was already removed
        // above, List.Remove just returns false.
        Config.instance.SelectedPlayCharacter.InventoryList.Remove(TempInventorySlot);
    }

    public void SendTradeRegisterGold(long lGold)
    {
        TradeRegisterGoldCommandBody body = new TradeRegisterGoldCommandBody();
        // The amount is sent as given. The character's Gold is not changed here, only by
        // ResponseTradeCancel, EventTradeCancel and EventTradeComplete.
        body.gold = lGold;

        SendGenericCommand(body, ClientCommandName.TRADE_REGISTER_GOLD, true, false);
    }

    public void ResponseTradeRegisterGold()
    {
        _view.UpdateTradeRegisterGold();
    }

    public void SendTradeDeleteInventory(int nSlotNo)
    {
        TradeDeleteInventoryCommandBody body = new TradeDeleteInventoryCommandBody();
        body.tradeSlotNo = nSlotNo;
        // Remembers which trade slot is being withdrawn so that ResponseTradeDeleteInventory can
        // find it in m_DealSlot.
        m_nDealSlotNo = nSlotNo;

        SendGenericCommand(body, ClientCommandName.TRADE_DELETE_INVENTORY, true, false);
    }

    public void ResponseTradeDeleteInventory(TradeDeleteInventoryResponseBody response)
    {
        // If no deal slot matches the remembered number, the inventory and deal collections are
        // left alone, but the view is still told about the slot.
        InventorySlot TempInventorySlot = m_DealSlot.Find(a => a.SlotNo == m_nDealSlotNo);
        if (TempInventorySlot != null)
        {
            // A copy goes back into InventoryList under the server's inventorySlotNo rather than
            // the number kept in m_DealSlotNoDic. The pair is then dropped so that a later cancel
            // does not restore it a second time.
            InventorySlot InvenSlot = new InventorySlot()
            {
                SlotNo = TempInventorySlot.SlotNo,
                SlotItem = TempInventorySlot.SlotItem,
                SlotItemType = TempInventorySlot.SlotItemType,
                Count = TempInventorySlot.Count
            };

            InvenSlot.SlotNo = response.inventorySlotNo;
            Config.instance.SelectedPlayCharacter.InventoryList.Add(InvenSlot);
            m_DealSlot.Remove(TempInventorySlot);

            m_DealSlotNoDic.Remove(m_nDealSlotNo);
        }
        
        _view.UpdateTradeDeleteInventory(response.inventorySlotNo);
    }

    public void SendTradeCancel()
    {
        TradeCancelCommandBody body = new TradeCancelCommandBody();

        SendGenericCommand(body, ClientCommandName.TRADE_CANCEL, true, false);
    }

    public void ResponseTradeCancel(TradeCancelResponseBody response)
    {
        // A null response skips the gold refresh but still returns the registered items.
        if (response != null)
        {
            Config.instance.SelectedPlayCharacter.Gold = response.gold;
        }
       
        // Example: a deal slot numbered 2 that is mapped to 7 goes back into InventoryList as slot
        // 7. The same slot object is reused, and a number missing from the dictionary would throw
        // KeyNotFoundException.
        for (int i = 0; i < m_DealSlot.Count; i++)
        {
            InventorySlot tempInvenSlot = m_DealSlot[i];
            tempInvenSlot.SlotNo = m_DealSlotNoDic[tempInvenSlot.SlotNo];
            Config.instance.SelectedPlayCharacter.InventoryList.Add(tempInvenSlot);
        }

        // Both collections are cleared together so that the next trade starts with no pairs.
        m_DealSlot.Clear();
        m_DealSlotNoDic.Clear();
        _view.UpdateTradeCancel();
    }

    public void SendTradeLock()
    {
        TradeLockCommandBody body = new TradeLockCommandBody();

        SendGenericCommand(body, ClientCommandName.TRADE_LOCK, true, false);
    }

    public void ResponseTradeLock()
    {
        _view.UpdateTradeLock();//lock버튼 비활성화 
    }

    public void SendTradeConfirm()
    {
        TradeConfirmCommandBody body = new TradeConfirmCommandBody();

        SendGenericCommand(body, ClientCommandName.TRADE_CONFIRM, true, false);
    }

    public void ResponseTradeConfirm()
    {
        _view.UpdateTradeConfirm();
    }

    public void SendTradeConfirmCancel()
    {
        TradeConfirmCancelCommandBody body = new TradeConfirmCancelCommandBody();

        SendGenericCommand(body, ClientCommandName.TRADE_CONFIRM_CANCEL, true, false);
    }

    public void ResponseTradeConfirmCancel()
    {
        _view.UpdateTradeConfirmCancel();
    }


    public void TradeExceptionMessage(int nMessageIndex)
    {
        // Maps an error index to a toast text looked up in Config.instance.Dic. Indexes 1 and 3
        // share a key, as do 6 and 7, and any index not listed here shows nothing.
        switch (nMessageIndex)
        {
            case 0:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_033"], 0, ToastPosition.Center);
                break;
            case 1:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_036"], 0, ToastPosition.Center);
                break;
            case 2:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_037"], 0, ToastPosition.Center);
                break;
            case 3:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_036"], 0, ToastPosition.Center);
                break;
            case 4:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_041"], 0, ToastPosition.Center);
                break;
            case 5:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_040"], 0, ToastPosition.Center);
                break;
            case 6:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_042"], 0, ToastPosition.Center);
                break;
            case 7:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_042"], 0, ToastPosition.Center);
                break;
            case 8:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_043"], 0, ToastPosition.Center);
                break;
            case 9:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_044"], 0, ToastPosition.Center);
                break;
            case 99:
                _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
                break;
        }
    }


    public void EventTradeBegin(SEBTradeBeginEventBody eventBody)
    {
        // Only the name carried by the event is passed to the view.
        _view.EventTradeBegin(eventBody.name);
    }

    public void EventTradeAccept()
    {
        _view.UpdateEventTradeAccept();
    }

    public void EventTradeReject()
    {
        _view.UpdateEventTradeReject();
    }

    public void EventTradeRegisterInventory(SEBTradeRegisterInventoryEventBody eventBody)
    {
        InventorySlot tempInventorySlot = null;

        // Builds a display-only slot for an item the other trader registered; it is added to
        // neither InventoryList nor m_DealSlot. Type 1 becomes gear with count 1, type 2 an item
        // marked not owned with the sent count, and any other type passes a null slot to the view.
        if (eventBody.type == 1)
        {
            PDAccountHeroGearEx tempPDAccountHeroGearEx = eventBody.accountHeroGear;
            HeroGear tradeHeroGear = MakeHeroGear(tempPDAccountHeroGearEx);

            tempInventorySlot = new InventorySlot()
            {
                SlotNo = eventBody.tradeSlotNo,
                SlotItem = tradeHeroGear,
                SlotItemType = eventBody.type,
                Count = 1
            };
        }
        else if (eventBody.type == 2)
        {
            HeroItem heroItem = new HeroItem() { ItemId = eventBody.itemId, Owned = false};

            tempInventorySlot = new InventorySlot()
            {
                SlotNo = eventBody.tradeSlotNo,
                SlotItem = heroItem,
                SlotItemType = eventBody.type,
                Count = eventBody.count
            };
        }

        _view.UpdateEventTradeRegisterInventory(tempInventorySlot, eventBody.tradeSlotNo);
    }

    public void EventTradeRegisterGold(SEBTradeRegisterGoldEventBody eventBody)
    {
        // The other side's gold amount is shown as sent, and the local Gold value is not touched.
        _view.UpdateEventTradeRegisterGold(eventBody.gold);
    }

    public void EventDeleteInventory(SEBTradeDeleteInventoryEventBody eventBody)
    {
        // Only the trade slot number is forwarded. m_DealSlot holds this player's own
        // registrations, so it does not change here.
        _view.UpdateEventDeleteInventory(eventBody.tradeSlotNo);
    }

    public void EventTradeCancel(SEBTradeCancelEventBody eventBody)
    {
        // Mirrors ResponseTradeCancel for a cancel started by the other side: gold is refreshed
        // when a body is given, and every registered item returns to its original slot number.
        if (eventBody != null)
        {
            Config.instance.SelectedPlayCharacter.Gold = eventBody.gold;
        }

        
        for (int i = 0; i < m_DealSlot.Count; i++)
        {
            InventorySlot tempInvenSlot = m_DealSlot[i];
            tempInvenSlot.SlotNo = m_DealSlotNoDic[tempInvenSlot.SlotNo];
            Config.instance.SelectedPlayCharacter.InventoryList.Add(tempInvenSlot);
        }

        m_DealSlot.Clear();
        m_DealSlotNoDic.Clear();

        _view.UpdateEventTradeCancel();
    }

    public void EventTradeLock()
    {
        _view.UpdateEventTradeLock();
    }

    public void EventTradeComplete(SEBTradeCompleteEventBody eventBody)
    {
        if (eventBody != null)
        {
            // Gold is replaced with the event's total, not added to.
            Config.instance.SelectedPlayCharacter.Gold = eventBody.gold;

            // Gear received in the trade is built first so that the slot loop can attach the
            // matching HeroGear, comparing AccountHeroGearId as strings.
            List<HeroGear> tempHg = new List<HeroGear>();

            for (int i = 0; i < eventBody.gears.Length; i++)
            {
                HeroGear tempHeroGear = MakeHeroGear(eventBody.gears[i]);
                tempHg.Add(tempHeroGear);
            }

            for (int i = 0; i < eventBody.changeInventorySlots.Length; i++)
            {
                InventorySlot tempInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == eventBody.changeInventorySlots[i].slotNo);
                // A type 1 change is added only when that slot number is empty locally; an
                // occupied slot is left unchanged.
                if (eventBody.changeInventorySlots[i].inventoryItemType == 1)
                {
                    if (tempInventorySlot == null)
                    {
                        HeroGear lastHeroGear = tempHg.Find(a => a.AccountHeroGearId == eventBody.changeInventorySlots[i].eq_accountHeroGearId.ToString());
                        InventorySlot newInventorySlot = new InventorySlot() { 
                            SlotNo = eventBody.changeInventorySlots[i].slotNo, 
                            SlotItem = lastHeroGear, 
                            SlotItemType = 1, 
                            Count = 1
                        };

                        Config.instance.SelectedPlayCharacter.InventoryList.Add(newInventorySlot);
                    }
                }
                else if (eventBody.changeInventorySlots[i].inventoryItemType == 2)
                {
                    // For type 2, an empty slot gets a new item stack. An occupied slot has its
                    // count overwritten only when it holds the same item type and item id.
                    if (tempInventorySlot == null)
                    {
                        HeroItem cm = new HeroItem()
                        {
                            ItemId = eventBody.changeInventorySlots[i].cm_itemId,
                            Owned = eventBody.changeInventorySlots[i].cm_owned
                        };
                        tempInventorySlot = new InventorySlot()
                        {
                            SlotNo = eventBody.changeInventorySlots[i].slotNo,
                            SlotItem = cm,
                            SlotItemType = eventBody.changeInventorySlots[i].inventoryItemType,
                            Count = eventBody.changeInventorySlots[i].cm_count
                        };

                        Config.instance.SelectedPlayCharacter.InventoryList.Add(tempInventorySlot);
                    }
                    else
                    {
                        if (tempInventorySlot.SlotItemType == eventBody.changeInventorySlots[i].inventoryItemType
                            && ((HeroItem)tempInventorySlot.SlotItem).ItemId == eventBody.changeInventorySlots[i].cm_itemId)
                        {
                            tempInventorySlot.Count = eventBody.changeInventorySlots[i].cm_count;
                        }
                    }

                    // Applies to every type 2 change, whether the slot was just created or already
                    // present, and reads the item's type through the HeroItem.
                    HeroItem hi = tempInventorySlot.SlotItem as HeroItem;
                    if (IsItemUsePopup(hi.Item.ItemType))
                    {
                        MarbleInventorySlotList.Add(tempInventorySlot);
                    }
                }
            }

            // Registered items already left the inventory when they were registered, so on
            // completion the deal records are dropped rather than restored.
            m_DealSlot.Clear();
            m_DealSlotNoDic.Clear();
        }

        _view.UpdateIllustButton();//새로추가된 인벤토리 슬롯을 이미지를 띄우기위해 예외처리 추가
        // Both view updates run even when the event body is null and no inventory change was
        // applied.
        _view.UpdateEventTradeComplete();

    }

    public void EventDailyActiveEntry(SEBDailyActiveEntryEventBody eventBody)
    {
        // The entry id must exist in DailyActiveEntryList; otherwise Find returns null and the
        // next line throws.
        DailyActiveEntry dailyActiveEntry = Config.instance.DailyActiveEntryList.Find(a => a.EntryId == eventBody.entryId);
        if (dailyActiveEntry.ObjectType == 1)//플레이시간
        {
            // Object type 1 shows ObjectValue divided by 60, so 180 becomes 3; every other type
            // shows ObjectCount directly.
            dailyActiveEntry.CurrentObjectCount = dailyActiveEntry.ObjectValue / 60;
        }
        else
        {
            dailyActiveEntry.CurrentObjectCount = dailyActiveEntry.ObjectCount;
        }
        _view.OpenDailyActiveResPopup(dailyActiveEntry);
        _view.NoticeActiveReward();
    }
    #endregion

    #region VIP

    public void SendAcquireVipLevelReward(int nSelectedVip)
    {

        AcquireVipLevelRewardCommandBody body = new AcquireVipLevelRewardCommandBody();
        // The level is kept in m_nSelectedVip because ResponseAcquireVipLevelReward looks up the
        // VIPLevel by this stored value and not by anything in the response.
        m_nSelectedVip = nSelectedVip;
        body.vipLevel = nSelectedVip;

        SendGenericCommand(body, ClientCommandName.ACQUIRE_VIP_LEVEL_REWARD, true, false);
    }

    public void ResponseAcquireVipLevelReward(AcquireVipLevelRewardResponseBody response)
    {
        VIPLevel tempVIPLevel = Config.instance.VIPLevelList.Find(a => a.VipLevel == m_nSelectedVip);
        // Marks the level as no longer rewardable before the rewards are applied; the level must
        // exist in VIPLevelList, or Find returns null and this call throws.
        tempVIPLevel.SetRewardable(false);

        // Star essence and magic powder are replaced with the server's totals.
        Config.instance.SelectedPlayCharacter.StarEssense = response.starEssence;
        Config.instance.SelectedPlayCharacter.MagicPowder = response.magicPowder;

        /**
         * 캐릭터에 아이템 추가 저장
         */
        for (int i = 0; i < response.changedInventorySlots.Length; i++)
        {
            InventorySlot tempInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == response.changedInventorySlots[i].slotNo);

            // A missing slot is always created holding a HeroItem, whatever its inventoryItemType.
            // Only slots of type 2 are then checked for MarbleInventorySlotList.
            if (tempInventorySlot == null)
            {
                tempInventorySlot = new InventorySlot()
                    {
                        SlotNo = response.changedInventorySlots[i].slotNo,
                        SlotItemType = response.changedInventorySlots[i].inventoryItemType,
                        SlotItem = new HeroItem()
                        {
                            ItemId = response.changedInventorySlots[i].cm_itemId,
                            Owned = response.changedInventorySlots[i].cm_owned
                        },
                        Count = response.changedInventorySlots[i].cm_count
                    };
                Config.instance.SelectedPlayCharacter.InventoryList.Add(tempInventorySlot);

                if (tempInventorySlot.SlotItemType == 2)
                {
                    HeroItem hi = tempInventorySlot.SlotItem as HeroItem;
                    if (IsItemUsePopup(hi.Item.ItemType))
                    {
                        MarbleInventorySlotList.Add(tempInventorySlot);
                    }
                }
            }
            else
            {
                // An occupied slot is updated only when both type and item id match; otherwise the
                // server's change for it is ignored. The cast requires the occupied slot to hold a
                // HeroItem.
                if (tempInventorySlot.SlotItemType == response.changedInventorySlots[i].inventoryItemType
                    && ((HeroItem)tempInventorySlot.SlotItem).ItemId == response.changedInventorySlots[i].cm_itemId)
                {
                    tempInventorySlot.Count = response.changedInventorySlots[i].cm_count;

                    if (tempInventorySlot.SlotItemType == 2)
                    {
                        HeroItem hi = tempInventorySlot.SlotItem as HeroItem;
                        if (IsItemUsePopup(hi.Item.ItemType))
                        {
                            MarbleInventorySlotList.Add(tempInventorySlot);
                        }
                    }
                }
            }
        }

        /**
         * 캐릭터에 펫 추가 저장
         */
        for (int i = 0; i < response.changedPetInventorySlots.Length; i++)
        {
            // Each returned pet is appended as a new PetInventorySlot owned by the selected
            // character's account. Entries with the same slot number are not removed first.
            PDAccountHeroPetEx tempHPet = response.changedPetInventorySlots[i];
            PetInventorySlot newPetInventorySlot = new PetInventorySlot(response.changedPetInventorySlots[i].inventorySlotNo
                , new HeroPet(Config.instance.SelectedPlayCharacter.CharacterAccountId, tempHPet.accountHeroPetId.ToString(), tempHPet.petId
                , tempHPet.level, tempHPet.owned
                , tempHPet.optDodge, tempHPet.optDamageReflection, tempHPet.optHPAmp
                , tempHPet.optHpPerHit, tempHPet.optAddDamage, tempHPet.optDamageReduction
                , tempHPet.optMaxHP, tempHPet.optAccuracy, tempHPet.optPhysicalOffenseAmp
                , tempHPet.optMagicalOffenseAmp, tempHPet.optPhysicalDefenseAmp, tempHPet.optMagicalDefenseAmp));

            Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add(newPetInventorySlot);
        }

        _view.UpdateAcquireVipLevelReward();
    }
    #endregion

    #region 장터

    /// <summary>
    /// 장터 검색 요청
    /// </summary>
    public void SendSearchMarketProducts(bool bNameAsc, bool bPriceAsc, bool bTierAsc, bool bPerPriceAsc, int nCategoryId1, int nCategoryId2, int nCategoryId3, int nPage, int nPaymentMoneyType, int nRowsPerPage, int nSearchGrade, string sSearchWord)
    {

        // Every sort flag, the three category ids, page, payment type, page size, grade and search
        // word are copied into the body unchanged; no sorting or filtering happens here.
        SearchMarketProductsCommandBody body = new SearchMarketProductsCommandBody();
        body.bSortNameAsc = bNameAsc;
        body.bSortPriceAsc = bPriceAsc;
        body.bSortTierAsc = bTierAsc;
        body.bSortUnitPriceAsc = bPerPriceAsc;
        body.nCategoryId1 = nCategoryId1;
        body.nCategoryId2 = nCategoryId2;
        body.nCategoryId3 = nCategoryId3;
        body.nPage = nPage;
        body.nPaymentMoneyType = nPaymentMoneyType;
        body.nRowsPerPage = nRowsPerPage;
        body.nSearchGrade = nSearchGrade;
        body.sSearch = sSearchWord;

        SendGenericCommand(body, ClientCommandName.SEARCH_MARKET_PRODUCTS, true, false);
    }
    /// <summary>
    /// 장터 검색 응답
    /// </summary>
    public void ResponseSearchMarketProducts(SearchMarketProductsResponseBody searchMarketProductsResponseBody)
    {
        // The total count and page number from the server are passed to the view together with the
        // items.
        _view.UpdateSearchMarketProducts(searchMarketProductsResponseBody.searchMarketProductItems, searchMarketProductsResponseBody.totalCount, searchMarketProductsResponseBody.page);
   
    }
    /// <summary>
    /// 장비 상세 요청
    /// </summary>
    public void SendGearDetailMarketProduct(string productId)
    {
        GearDetailMarketProductCommandBody body = new GearDetailMarketProductCommandBody();
        // productId must be a GUID string, because new Guid throws FormatException otherwise; the
        // pet-detail and purchase requests below follow the same rule.
        body.productId = new Guid(productId);

        SendGenericCommand(body, ClientCommandName.GEAR_DETAIL_MARKET_PRODUCT, true, false);
    }
    /// <summary>
    /// 장비 상세 응답
    /// </summary>
    public void ResponseGearDetailMarketProduct(GearDetailMarketProductResponseBody gearDetailMarketProductResponseBody)
    {
        PDAccountHeroGearEx tempPDAccountHeroGearEx = gearDetailMarketProductResponseBody.accountHeroGearEx;
        // The server's gear record goes through the same MakeHeroGear conversion that trade and
        // purchase gear use.
        HeroGear marketSelectGear = MakeHeroGear(tempPDAccountHeroGearEx);

        _view.UpdateGearDetailMarketProduct(marketSelectGear);
    }
    /// <summary>
    /// 펫 정보 요청
    /// </summary>
    public void SendPetDetailMarketProduct(string productId)
    {
        PetDetailMarketProductCommandBody body = new PetDetailMarketProductCommandBody();
        body.productId = new Guid(productId);
        SendGenericCommand(body, ClientCommandName.PET_DETAIL_MARKET_PRODUCT, true, false);
    }
    /// <summary>
    /// 펫 정보 응답
    /// </summary>
    public void ResponsePetDetailMarketProduct(PetDetailMarketProductResponseBody petDetailMarketProductResponseBody)
    {
         HeroPet marketSelectPet = new HeroPet(petDetailMarketProductResponseBody.accountHeroPetEx);
         _view.UpdatePetDetailMarketProduct(marketSelectPet);
    }
    /// <summary>
    /// 구매 요청
    /// </summary>
    public void SendBuyMarketProduct(string productId)
    {
        BuyMarketProductCommandBody body = new BuyMarketProductCommandBody();
        body.productId = new Guid(productId);

        SendGenericCommand(body, ClientCommandName.BUY_MARKET_PRODUCT, true, false);
    }
    /// <summary>
    /// 구매 응답
    /// </summary>
    public void ResponseBuyMarketProduct(BuyMarketProductResponseBody buyMarketProductResponseBody)
    {
        // Each changed slot is applied according to its inventoryItemType: 0 clears the slot, 1
        // replaces it with the purchased gear, and 2 replaces it with a rebuilt item stack.
        PDInventorySlot[] changedSlots = buyMarketProductResponseBody.changedInventorySlots;

        for (int i = 0; i < changedSlots.Length; i++)
        {
            if (changedSlots[i].inventoryItemType == 0)
            {
                Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(delegate (InventorySlot item) { return item.SlotNo == changedSlots[i].slotNo; });
            }
            else if (changedSlots[i].inventoryItemType == 1)
            {
                // A type 1 change that arrives without accountHeroGear leaves the inventory
                // untouched.
                if (buyMarketProductResponseBody.accountHeroGear != null)
                {
                    PDAccountHeroGearEx tempPDAccountHeroGearEx = buyMarketProductResponseBody.accountHeroGear;
                    HeroGear buyMarketHeroGear = MakeHeroGear(tempPDAccountHeroGearEx);

                    InventorySlot buyMarketInventorySlot = new InventorySlot()
                    {
                        Count = changedSlots[i].cm_count,
                        SlotNo = changedSlots[i].slotNo,
                        SlotItemType = changedSlots[i].inventoryItemType,
                        SlotItem = buyMarketHeroGear
                    };

                    // RemoveAll before Add keeps at most one entry for this slot number.
                    Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(delegate (InventorySlot slot) { return slot.SlotNo == changedSlots[i].slotNo; });
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(buyMarketInventorySlot);
                }
            }
            else if (changedSlots[i].inventoryItemType == 2)
            {
                // 중복처리 예외처리
                InventorySlot tempInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(slot => slot.SlotNo == changedSlots[i].slotNo);
                if (tempInventorySlot != null)
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Remove(tempInventorySlot);
                }

                // The stack is rebuilt from the server's values instead of adjusting the old
                // object, so cm_count is taken as the full new count.
                HeroItem buyMarketHeroItem = new HeroItem();
                buyMarketHeroItem.ItemId = changedSlots[i].cm_itemId;
                buyMarketHeroItem.Owned = changedSlots[i].cm_owned;

                tempInventorySlot = new InventorySlot();
                tempInventorySlot.SlotItem = buyMarketHeroItem;
                tempInventorySlot.SlotNo = changedSlots[i].slotNo;
                tempInventorySlot.SlotItemType = changedSlots[i].inventoryItemType;
                tempInventorySlot.Count = changedSlots[i].cm_count;

                Config.instance.SelectedPlayCharacter.InventoryList.Add(tempInventorySlot);

                //콤마 호출(일러스트)
                if (changedSlots[i].cm_itemId.ToString().Substring(0,2) == "13")
                {
                    // Runs when the decimal form of the item id starts with 13.
                    _view.UpdateIllustButton();
                }
                // IsItemUsePopup decides from the item type whether the new stack is also queued
                // in MarbleInventorySlotList.
                if (IsItemUsePopup(buyMarketHeroItem.Item.ItemType))
                {
                    MarbleInventorySlotList.Add(tempInventorySlot);
                }

                /**
                 * 캐릭터
                 */
                if (buyMarketHeroItem.ItemId == 27001 || buyMarketHeroItem.ItemId == 27002)
                {
                    _view.UpdateCharacterButton();
                }

                // If the stack is the selected manual or automatic HP potion, the view's potion
                // slots are refreshed with both ids.
                if (tempInventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId ||
                    tempInventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                {
                    _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
                }
            }
        }

        /**
         * Pet
         */
        if (buyMarketProductResponseBody.accountHeroPet != null)
        {
            // A purchased pet replaces any pet slot that has the same slot number.
            HeroPet updateHeroPet = new HeroPet(buyMarketProductResponseBody.accountHeroPet);

            int inventorySlotNo = buyMarketProductResponseBody.accountHeroPet.inventorySlotNo;
            PetInventorySlot newPetInventorySlot = new PetInventorySlot(inventorySlotNo, updateHeroPet);
            Config.instance.SelectedPlayCharacter.PetInventorySlotList.RemoveAll(delegate (PetInventorySlot match) { return match.SlotNo == inventorySlotNo; });
            Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add(newPetInventorySlot);
        }

        // Dia and gold are set from the server's totals after all slot changes.
        Config.instance.SelectedPlayCharacter.Dia = buyMarketProductResponseBody.dia;
        Config.instance.SelectedPlayCharacter.Gold = buyMarketProductResponseBody.gold;
    
        _view.UpdateBuyMarketProduct();

    }


    public void NotFoundProduct()
    {
        // Only notifies the view and changes no state.
        _view.NotFoundProduct();
    }

    /// <summary>
    /// 판매등록 요청
    /// </summary>
    public void SendAddMarketProduct(int nCount, int nInvenSlotNo, int nPaymentType, long lPrice, int nType, int nUnownGold)
    {

        AddMarketProductCommandBody body = new AddMarketProductCommandBody();
        body.cm_Count = nCount;
        body.InventorySlotNo = nInvenSlotNo;
        body.paymentMoneyType = nPaymentType;
        body.price = lPrice;
        body.type = nType;
        body.unOwnGold = nUnownGold;
        // Type 3 listings also send the pet's account id, found from the pet slot numbered
        // nInvenSlotNo. That slot must exist, and its AccountHeroPetId must parse as a GUID.
        if (nType == 3)
        {
            body.accountHeroPetId = new Guid(Config.instance.SelectedPlayCharacter.PetInventorySlotList.
                                                            Find(delegate(PetInventorySlot match) { return match.SlotNo == nInvenSlotNo; }).HeroPet.AccountHeroPetId);
        }
        SendGenericCommand(body, ClientCommandName.ADD_MARKET_PRODUCT, true, false);
    }
    /// <summary>
    /// 판매등록 응답
    /// </summary>
    public void ResponseAddMarketProduct(AddMarketProductResponseBody addMarketProductResponseBody)
    {
        for (int i = 0; i < addMarketProductResponseBody.changedInventorySlots.Length; i++)
        {
            PDInventorySlot updatepdis = addMarketProductResponseBody.changedInventorySlots[i];

            if (updatepdis.inventoryItemType == 0)
            {
                // 친구부활약물 또는 부활주문서 인벤에 있을 때를 예외처리
                int tempSlotITemId = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == updatepdis.slotNo).SlotItemId;

                // The item id is read before removal so the HP potion slots can be refreshed if
                // the sold stack was a selected potion. The slot must exist; otherwise Find
                // returns null and that read throws.
                Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(a => a.SlotNo == updatepdis.slotNo);

                if (tempSlotITemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId
                    || tempSlotITemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                {
                    _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
                }
            }
            else if (updatepdis.inventoryItemType == 1)
            {

            }
            else if (updatepdis.inventoryItemType == 2)
            {
                /**
                * 6. 인벤토리(Inventory on top of screen) 에서 변경.
                */
                // 중복처리 예외처리
                InventorySlot tempInven = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot slot) { return slot.SlotNo == updatepdis.slotNo; });
                if (tempInven != null)
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Remove(tempInven);
                }

                // Same rebuild as in ResponseBuyMarketProduct, with the old stack replaced by the
                // server's values; unlike there, no MarbleInventorySlotList check is made.
                HeroItem buyMarketHeroItem = new HeroItem();
                buyMarketHeroItem.ItemId = updatepdis.cm_itemId;
                buyMarketHeroItem.Owned = updatepdis.cm_owned;

                tempInven = new InventorySlot();
                tempInven.SlotItem = buyMarketHeroItem;
                tempInven.SlotNo = updatepdis.slotNo;
                tempInven.SlotItemType = updatepdis.inventoryItemType;
                tempInven.Count = updatepdis.cm_count;

                Config.instance.SelectedPlayCharacter.InventoryList.Add(tempInven);
                //콤마 호출(일러스트)
                if (updatepdis.cm_itemId.ToString().Substring(0, 2) == "13")
                {
                    _view.UpdateIllustButton();
                }
                /**
                 * 캐릭터 상자
                 */
                if (buyMarketHeroItem.ItemId == 27001 || buyMarketHeroItem.ItemId == 27002)
                {
                    _view.UpdateCharacterButton();
                }
                if (tempInven.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId ||
                    tempInven.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                {
                    _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
                }
            }
        }

        // Gold is replaced with the server's total; Dia is not updated by this response.
        Config.instance.SelectedPlayCharacter.Gold = addMarketProductResponseBody.gold;
        _view.UpdateAddMarketProduct();
    }
    

    /// <summary>
    /// 등록해둔 장터 요청
    /// </summary>
    public void SendMarketProducts()
    {
        // The request body is empty, so the server decides which listings to return.
        MarketProductsCommandBody body = new MarketProductsCommandBody();

        SendGenericCommand(body, ClientCommandName.MARKET_PRODUCTS, true, false);
    }
    #endregion

}

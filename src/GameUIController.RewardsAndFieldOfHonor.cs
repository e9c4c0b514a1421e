/*
 * Sends reward, constellation, Field of Honor and abyss tower commands through SendGenericCommand,
 * and applies each server reply to the cached character state in Config.instance before telling
 * _view to redraw. Several sends store their parameters in fields (m_nLoginCount, m_nRewardNum,
 * m_nConstellationId, m_nStep, m_nCycleId) because the matching response handler reads them back
 * rather than getting them from the reply. Each send must therefore come before its response, and
 * a second send of a kind that shares a field overwrites it. The reward handlers share one
 * inventory merge: find the slot by SlotNo, create it or overwrite its count, and queue item-use
 * items in MarbleInventorySlotList for _view.OpenMarblePopup. A return code of 0 means success,
 * and the listed non-zero codes each show a single error toast.
 */
using System;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

public partial class GameUIController
{
    /// <summary>
    /// Applies a daily-access claim. It marks each returned reward number as received, merges the
    /// changed Item slots into the character's inventory, and redraws the daily-access view with
    /// the same reward numbers. This handler shows no per-item toast and never calls
    /// OpenMarblePopup, so any item-use slots it queues stay in MarbleInventorySlotList until
    /// another handler opens the popup. Codes 101, 102 and 103 each show one toast, and any other
    /// non-zero code changes nothing.
    /// </summary>
    public void ResponseDailyAccessGetReward(DailyAccessGetRewardResponseBody response, int returnCode)
    {
        if (returnCode == 0)
        {
            // Runs once per claimed reward number. An empty rewardNos marks nothing, but the view
            // update at the end still runs.
            for (int i = 0; i < response.rewardNos.Length; i++)
            {
                // Each returned rewardNo must exist in DailyAccessRewardList; a missing one makes
                // Find return null and this line throws.
                Config.instance.DailyAccessRewardList.Find(a => a.RewardNo == response.rewardNos[i]).ReceivedRewardNo = response.rewardNos[i];
            }

            for (int i = 0; i < response.changedInventorySlots.Length; i++)
            {
                int nGetNum = 0;

                // Only Item slots are applied here. Equipment and other slot types in the response
                // leave the local inventory unchanged.
                if (response.changedInventorySlots[i].inventoryItemType == (byte)ClientCommon.InventoryItemType.Item)
                {
                    // Slots are matched by SlotNo only. The item type and id are compared only in
                    // the else branch below.
                    InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == response.changedInventorySlots[i].slotNo);
                    if (inventorySlot == null)
                    {
                        // A slot number the client does not know yet becomes a new Item slot built
                        // entirely from the response's cm_ fields. Its Count is the full cm_count.
                        inventorySlot = new InventorySlot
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
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);
                        nGetNum = response.changedInventorySlots[i].cm_count;
                    }
                    else
                    {
                        // The count is only overwritten when the slot still holds the same item
                        // type and id. A slot now holding a different item keeps its old data.
                        if (inventorySlot.SlotItemType == response.changedInventorySlots[i].inventoryItemType &&
                            ((HeroItem)inventorySlot.SlotItem).ItemId == response.changedInventorySlots[i].cm_itemId)
                        {
                            inventorySlot.Count = response.changedInventorySlots[i].cm_count;
                        }
                        // Count was already set to cm_count just above when the item matches, so
                        // this difference is then 0. Here the delta is taken after the update,
                        // while the other reward handlers take it before.
                        nGetNum = response.changedInventorySlots[i].cm_count - inventorySlot.Count;
                    }
                    
                    // For a newly created slot this is the new item. For an existing slot whose id
                    // did not match, it is the item the slot already held, so the popup check
                    // below uses that item's type.
                    HeroItem heroItem = inventorySlot.SlotItem as HeroItem;
                    // Item-use popup items are queued in MarbleInventorySlotList; the queue is
                    // shown later by OpenMarblePopup.
                    if (IsItemUsePopup(heroItem.Item.ItemType))
                    {
                        MarbleInventorySlotList.Add(inventorySlot);
                    }
                    
                    // The potion slot UI is refreshed only when the changed item is one of the two
                    // potions assigned to the character.
                    if (inventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId ||
                        inventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                    {
                        // Both assigned potion ids are passed, automatic first and manual second,
                        // whichever of the two actually changed.
                        _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId,
                            Config.instance.SelectedPlayCharacter.ManualHpPotionId);
                    }
                }
            }

            // Runs after every inventory change is applied, so the view redraws from the updated
            // reward list and inventory.
            _view.UpdateDailyAccessGetReward(response.rewardNos);
        }
        else if (returnCode == 101) //파라미터 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (returnCode == 102) //보상목록 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A20_TXT_069"], 0, ToastPosition.Center);
        }
        else if (returnCode == 103) //인벤토리 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Requests the accumulated-login reward for one login-count milestone.
    /// </summary>
    public void SendAccumulateLoginGetReward(int nLoginCount)
    {
        AccumulateLoginGetRewardCommandBody commandBody = new AccumulateLoginGetRewardCommandBody();
        // The login count is kept in m_nLoginCount because the response does not carry it;
        // ResponseAccumulateLoginGetReward uses it to find the reward entry to mark as received. A
        // second send before the reply overwrites it.
        commandBody.loginCount = m_nLoginCount = nLoginCount;

        SendGenericCommand(commandBody, ClientCommandName.AccumulateLoginGetReward, true);
    }

    /// <summary>
    /// Applies an accumulated-login claim. It replaces the magic powder total and marks the
    /// milestone received, adds Equipment and Item slots with a toast for each, opens the item-use
    /// popup queue, and finally shows the magic-powder toast and redraws. Codes 101 and 102 show an
    /// error toast.
    /// </summary>
    public void ResponseAccumulateLoginGetReward(AccumulateLoginGetRewardResponseBody response, int returnCode)
    {
        if (returnCode == 0)
        {
            long gold = 0;
            // The server sends the new total, not the amount gained. For example, 1200 held and a
            // total of 1500 gives 300 for the toast. The subtraction must come before the
            // assignment on the next line, or the result is 0.
            gold = response.totalMagicPowder - Config.instance.SelectedPlayCharacter.MagicPowder;
            Config.instance.SelectedPlayCharacter.MagicPowder = response.totalMagicPowder;

            // Reads m_nLoginCount as set by SendAccumulateLoginGetReward, so this handler must
            // follow that send. A login count missing from AccumulateLoginRewardList makes Find
            // return null, and the assignment throws.
            Config.instance.AccumulateLoginRewardList.Find(a => a.LoginCount == m_nLoginCount).ReceivedLoginCount = m_nLoginCount;

            for (int i = 0; i < response.changedInventorySlots.Length; i++)
            {
                // The lookup runs for every changed slot, but only the Item branch reads its
                // result. The Equipment branch adds a new entry without consulting it.
                InventorySlot slot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == response.changedInventorySlots[i].slotNo);
                int nGetNum = 0;

                if (response.changedInventorySlots[i].inventoryItemType == (byte)ClientCommon.InventoryItemType.Equipment)
                {
                    // Each equipment slot takes the gear in accountHeroGears with the slot's account
                    // gear id, and that gear takes this slot's SlotNo. One equipment slot adds
                    // exactly one inventory entry.
                    PDAccountHeroGearEx accountHeroGear = Array.Find(response.accountHeroGears, a => a.id == response.changedInventorySlots[i].eq_accountHeroGearId);
                    // When no gear in accountHeroGears carries the slot's eq_accountHeroGearId,
                    // the equipment slot is passed over with no inventory entry and no toast.
                    if (accountHeroGear != null)
                    {
                        // The returned gear is stored as the slot item, and its ItemName fills the
                        // toast below.
                        HeroGear newGear = MakeHeroGear(accountHeroGear);
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot
                        {
                            SlotNo = response.changedInventorySlots[i].slotNo,
                            SlotItemType = (byte)ClientCommon.InventoryItemType.Equipment,
                            SlotItem = newGear,
                            Count = 1
                        });

                        // The equipment toast always shows a quantity of 1, which matches the
                        // Count of the entry just added.
                        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], newGear.ItemName, 1), 0, ToastPosition.Center);
                    }
                }
                else if (response.changedInventorySlots[i].inventoryItemType == (byte)ClientCommon.InventoryItemType.Item)
                {
                    // For a slot the client did not know, the gain is the whole cm_count. For
                    // example, a new slot with cm_count 4 shows 4 in the toast.
                    if (slot == null)
                    {
                        slot = new InventorySlot()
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
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);
                        nGetNum = response.changedInventorySlots[i].cm_count;
                    }
                    else
                    {
                        // The delta is taken before Count is overwritten. For example, 3 held and
                        // cm_count 8 gives 5 gained, which is shown in the toast below.
                        nGetNum += response.changedInventorySlots[i].cm_count - slot.Count;
                        if (slot.SlotItemType == response.changedInventorySlots[i].inventoryItemType &&
                            ((HeroItem)slot.SlotItem).ItemId == response.changedInventorySlots[i].cm_itemId)
                        {
                            slot.Count = response.changedInventorySlots[i].cm_count;
                        }
                    }
                    
                    // The name comes from ItemList by the response's cm_itemId, not from the
                    // slot's item. If that id is not in ItemList, item is null and the next line
                    // throws.
                    Item item = Config.instance.ItemList.Find(a => a.ItemId == response.changedInventorySlots[i].cm_itemId);
                    _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, nGetNum), 0, ToastPosition.Center);

                    HeroItem heroItem = slot.SlotItem as HeroItem;

                    if (IsItemUsePopup(heroItem.Item.ItemType))
                    {
                        MarbleInventorySlotList.Add(slot);
                    }
                }
            }

            // Called once, after every slot is processed, so the popup sees every item-use item
            // this claim queued.
            _view.OpenMarblePopup();
            
            // The local named gold holds the magic powder difference computed at the top. This
            // toast comes after the item toasts and the popup.
            _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], Config.instance.Dic["A26_NAME_007"], gold), 0, ToastPosition.Center);  

            _view.UpdateAccumulateLoginGetReward();
        }
        else if (returnCode == 101) //파라미터 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (returnCode == 102) //인벤토리 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Sends an empty command body. The server decides which consecutive-login rewards are due, and
    /// the response reports them as rewardNos.
    /// </summary>
    public void SendContinuationLoginGetReward()
    {
        ContinuationLoginGetRewardCommandBody commandBody = new ContinuationLoginGetRewardCommandBody();

        SendGenericCommand(commandBody, ClientCommandName.ContinuationLoginGetReward, true);
    }

    /// <summary>
    /// Applies a consecutive-login claim. It marks the returned rewards against consecutive
    /// LoginCount values, merges changed Item slots into the inventory, and redraws the view with
    /// the reward numbers. No toast is shown and OpenMarblePopup is not called here, so queued
    /// item-use slots wait for another handler.
    /// </summary>
    public void ResponseContinuationLoginGetReward(ContinuationLoginGetRewardResponseBody response, int returnCode)
    {
        if (returnCode == 0)
        {
            // Rewards are matched by LoginCount, starting at the first entry already marked
            // received and counting up once per returned rewardNo. If nothing has been received
            // yet, counting starts at day 1.
            int nStartCnt = 1;
            if (Config.instance.ContinuationLoginRewardItemList.Find(a => a.ReceivedRewardNo > 0) != null)
            {
                // The first entry in list order with ReceivedRewardNo above 0 sets the start. For
                // example, if that entry has LoginCount 3 and two rewardNos come back, the entries
                // for LoginCount 3 and 4 are updated.
                nStartCnt = Config.instance.ContinuationLoginRewardItemList.Find(a => a.ReceivedRewardNo > 0).LoginCount;
            }

            for (int i = 0; i < response.rewardNos.Length; i++)
            {
                // Find returns null when no entry has this LoginCount and RewardNo, and the call
                // on the result then throws.
                Config.instance.ContinuationLoginRewardItemList.Find(a => a.LoginCount == nStartCnt && a.RewardNo == response.rewardNos[i]).UpdateReceivedRewardNo(response.rewardNos[i]);
                
                // nStartCnt goes up once per rewardNo, so rewardNos must arrive in consecutive
                // login-day order.
                nStartCnt++;
            }

            // Uses the same create-or-overwrite merge as the other reward handlers. Non-Item slot
            // types are ignored.
            for (int i = 0; i < response.changedInventorySlots.Length; i++)
            {
                if (response.changedInventorySlots[i].inventoryItemType == (byte)ClientCommon.InventoryItemType.Item)
                {
                    InventorySlot slot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == response.changedInventorySlots[i].slotNo);
                    int nGetNum = 0;
                    
                    if (slot == null)
                    {
                        nGetNum = response.changedInventorySlots[i].cm_count;
                        slot = new InventorySlot()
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
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);
                    }
                    else
                    {
                        // The existing count is read before Count is overwritten, so the
                        // difference reflects the amount gained.
                        nGetNum += response.changedInventorySlots[i].cm_count - slot.Count;
                        if (slot.SlotItemType == response.changedInventorySlots[i].inventoryItemType &&
                            ((HeroItem) slot.SlotItem).ItemId == response.changedInventorySlots[i].cm_itemId)
                        {
                            slot.Count = response.changedInventorySlots[i].cm_count;
                        }
                    }
                    
                    Item item = Config.instance.ItemList.Find(a => a.ItemId == response.changedInventorySlots[i].cm_itemId);

                    HeroItem heroItem = slot.SlotItem as HeroItem;

                    if (IsItemUsePopup(heroItem.Item.ItemType))
                    {
                        MarbleInventorySlotList.Add(slot);
                    }
                }
            }
            
            // Receives the same rewardNos array that was just marked, after the inventory is
            // updated.
            _view.UpdateContinuationLoginGetReward(response.rewardNos);
        }
        else if (returnCode == 101) //파라미터 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (returnCode == 102) //인벤토리 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Requests the reward for one hero-level milestone.
    /// </summary>
    public void SendHeroLevelGetReward(int rewardNum)
    {
        // The reward number is kept in m_nRewardNum for the response, which has no reward number
        // of its own. The daily-active send shares this same field.
        m_nRewardNum = rewardNum;
        HeroLevelGetRewardCommandBody commandBody = new HeroLevelGetRewardCommandBody();
        commandBody.rewardNo = rewardNum;

        SendGenericCommand(commandBody, ClientCommandName.HeroLevelGetReward, true);
    }

    /// <summary>
    /// Applies a hero-level claim. It marks the milestone through m_nRewardNum and replaces the
    /// gold and magic powder totals. It then merges Item slots with a toast for each, opens the
    /// item-use popup, shows one toast for gold and one for magic powder, and redraws. Codes 101
    /// and 102 show an error toast.
    /// </summary>
    public void ResponseHeroLevelGetReward(HeroLevelGetRewardResponseBody response, int returnCode)
    {
        if (returnCode == 0)
        {
            // If m_nRewardNum is not in HeroLevelRewardList, Find returns null and the assignment
            // throws.
            Config.instance.HeroLevelRewardList.Find(a => a.RewardNo == m_nRewardNum).ReceivedRewardNo = m_nRewardNum;
            long gold = 0, magicPowder = 0;
            // Both deltas are taken from the old totals before the assignments below, so the
            // toasts show the amounts gained.
            gold = response.totalOwnGold - Config.instance.SelectedPlayCharacter.OwnGold;
            magicPowder = response.totalMagicPowder - Config.instance.SelectedPlayCharacter.MagicPowder;

            Config.instance.SelectedPlayCharacter.OwnGold = response.totalOwnGold;
            Config.instance.SelectedPlayCharacter.MagicPowder = response.totalMagicPowder;

            // Only Item slots are merged, and each one gets its own toast with the amount gained.
            for (int i = 0; i < response.changedInventorySlots.Length; i++)
            {
                if (response.changedInventorySlots[i].inventoryItemType == (byte)ClientCommon.InventoryItemType.Item)
                {
                    InventorySlot slot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == response.changedInventorySlots[i].slotNo);
                    int nGetNum = 0;
                    
                    if (slot == null)
                    {
                        // For a new slot the gain is the full count, because nothing was held
                        // before.
                        nGetNum = response.changedInventorySlots[i].cm_count;
                        slot = new InventorySlot()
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
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);
                    }
                    else
                    {
                        // Uses the same rule as the accumulated-login handler: the difference is
                        // taken before Count is replaced. For example, 2 held and cm_count 7 gives
                        // 5.
                        nGetNum += response.changedInventorySlots[i].cm_count - slot.Count;
                        if (slot.SlotItemType == response.changedInventorySlots[i].inventoryItemType &&
                            ((HeroItem)slot.SlotItem).ItemId == response.changedInventorySlots[i].cm_itemId)
                        {
                            slot.Count = response.changedInventorySlots[i].cm_count;
                        }
                    }
                    
                    Item item = Config.instance.ItemList.Find(a => a.ItemId == response.changedInventorySlots[i].cm_itemId);
                    // If cm_itemId is not in ItemList, item is null and this line throws.
                    _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, nGetNum), 0, ToastPosition.Center);

                    HeroItem heroItem = slot.SlotItem as HeroItem;

                    if (IsItemUsePopup(heroItem.Item.ItemType))
                    {
                        MarbleInventorySlotList.Add(slot);
                    }
                }
            }
            // Called before the currency toasts, and only after every item slot has been queued.
            _view.OpenMarblePopup();
            
            // These currency toasts are shown even when the delta is 0.
            _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], Config.instance.Dic["A26_NAME_002"], gold), 0, ToastPosition.Center);
            _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], Config.instance.Dic["A26_NAME_007"], magicPowder), 0, ToastPosition.Center);

            _view.UpdateHeroLevelGetReward();
        }
        else if (returnCode == 101) //파라미터 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (returnCode == 102) //인벤토리 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Requests the reward for one daily-active milestone.
    /// </summary>
    public void SendDailyActiveGetReward(int rewardNo)
    {
        DailyActiveGetRewardCommandBody commandBody = new DailyActiveGetRewardCommandBody();
        // This stores into the same m_nRewardNum used by the hero level reward, so those two
        // requests must not overlap.
        commandBody.rewardNo = m_nRewardNum = rewardNo;

        SendGenericCommand(commandBody, ClientCommandName.DailyActiveGetReward, true);
    }

    /// <summary>
    /// Applies a daily-active claim. It marks the milestone, updates VIP level and points (playing
    /// the effect when the level changed), and replaces gold and magic powder. It then merges Item
    /// slots with a toast for each, shows both currency toasts, and redraws the reward list, VIP
    /// display and buffs. Unlike the hero-level handler, this one does not call OpenMarblePopup.
    /// </summary>
    public void ResponseDailyActiveGetReward(DailyActiveGetRewardResponseBody response, int returnCode)
    {
        if (returnCode == 0)
        {
            // If m_nRewardNum is not in DailyActiveRewardList, Find returns null and the
            // assignment throws.
            Config.instance.DailyActiveRewardList.Find(a => a.RewardNo == m_nRewardNum).ReceivedRewardNo = m_nRewardNum;
            
            // The level-up effect plays only when the server's VIP level differs from the cached
            // one. The compare must run before the cache is overwritten.
            if (Config.instance.SelectedPlayCharacter.VIPLevel != response.vipLevel)
            {
                _view.ShowVipLevelUpEffect(response.vipLevel);
            }
            Config.instance.SelectedPlayCharacter.VIPLevel = response.vipLevel;
            // VIPPoint is copied on every successful reply, whether or not the level changed.
            Config.instance.SelectedPlayCharacter.VIPPoint = response.vipPoint;
            long gold = 0, magicPowder = 0;
            // The deltas are computed before the totals below replace the cached values.
            gold = response.totalOwnGold - Config.instance.SelectedPlayCharacter.OwnGold;
            magicPowder = response.totalMagicPowder - Config.instance.SelectedPlayCharacter.MagicPowder;

            // Magic powder and gold are assigned in the opposite order to the hero-level handler.
            // Both assignments still come after the two differences are taken.
            Config.instance.SelectedPlayCharacter.MagicPowder = response.totalMagicPowder;
            Config.instance.SelectedPlayCharacter.OwnGold = response.totalOwnGold;

            for (int i = 0; i < response.changedInventorySlots.Length; i++)
            {
                if (response.changedInventorySlots[i].inventoryItemType == (byte)ClientCommon.InventoryItemType.Item)
                {
                    InventorySlot slot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == response.changedInventorySlots[i].slotNo);
                    int nGetNum = 0;
                    
                    if (slot == null)
                    {
                        // The full count is used for a slot that did not exist locally.
                        nGetNum = response.changedInventorySlots[i].cm_count;
                        slot = new InventorySlot()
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
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);
                    }
                    else
                    {
                        // The difference is taken from the old count before the overwrite just
                        // below.
                        nGetNum += response.changedInventorySlots[i].cm_count - slot.Count;
                        if (slot.SlotItemType == response.changedInventorySlots[i].inventoryItemType &&
                            ((HeroItem)slot.SlotItem).ItemId == response.changedInventorySlots[i].cm_itemId)
                        {
                            slot.Count = response.changedInventorySlots[i].cm_count;
                        }
                    }
                    
                    Item item = Config.instance.ItemList.Find(a => a.ItemId == response.changedInventorySlots[i].cm_itemId);
                    // The item name comes from ItemList by cm_itemId. An unknown id leaves item
                    // null, and this line throws.
                    _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], item.Name, nGetNum), 0, ToastPosition.Center);

                    HeroItem heroItem = slot.SlotItem as HeroItem;

                    if (IsItemUsePopup(heroItem.Item.ItemType))
                    {
                        MarbleInventorySlotList.Add(slot);
                    }
                }
            }
            // As in the hero-level handler, both currency toasts appear even when the difference
            // is 0.
            _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], Config.instance.Dic["A26_NAME_002"], gold), 0, ToastPosition.Center);
            _view.DisplayToastMessage(string.Format(Config.instance.Dic["A08_TXT_034"], Config.instance.Dic["A26_NAME_007"], magicPowder), 0, ToastPosition.Center);
            _view.UpdateDailyActiveGetReward();

            // The VIP display and buffs refresh after VIPLevel and VIPPoint are stored.
            _view.SetVIPLevel();
            _view.UpdateBuffs();
        }
        else if (returnCode == 101) //파라미터 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A21_TXT_031"], 0, ToastPosition.Center);
        }
        else if (returnCode == 102) //인벤토리 에러
        {
            _view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Sends an empty command body. The reply is handled by ResponseGetTime.
    /// </summary>
    public void SendGetTime()
    {
        GetTimeCommandBody commandBody = new GetTimeCommandBody();

        SendGenericCommand(commandBody, ClientCommandName.GetTime, true);
    }

    /// <summary>
    /// Stores the server time before the view update, so UpdateGetTime reads the new value. No
    /// return code is passed to this handler.
    /// </summary>
    public void ResponseGetTime(GetTimeResponseBody respons)
    {
        Config.instance.GameConfig.ServerTime = respons.time;
        _view.UpdateGetTime();
    }
    
    /// <summary>
    /// Starts the view's LoadScene coroutine by name with the scene name as its only argument.
    /// Unity's string form of StartCoroutine finds the method by name on that MonoBehaviour and
    /// allows at most one argument.
    /// </summary>
    public void UpdatePartyDungeonLeave(string sSceneName)
    {
        _view.StartCoroutine("LoadScene", sSceneName);
    }

    /// <summary>
    /// Requests progress on one constellation entry at a given step and cycle.
    /// </summary>
    public void SendAcquireConstellation(int nConstelId, int nStep, int nCycle, int nEntryId)
    {
        // The ids are cached because ResponseAcquireConstellation looks up the step and cycle by
        // them, not by the response.
        m_nConstellationId = nConstelId;
        m_nStep = nStep;
        m_nCycleId = nCycle;
        // The entry id is sent but not cached. The response handler takes the entry id from the
        // reply instead.
        AcquireConstellationCommandBody commandBody = new AcquireConstellationCommandBody();
        commandBody.constellationId = nConstelId;
        commandBody.step = nStep;
        commandBody.cycle = nCycle;
        commandBody.entryId = nEntryId;
        SendGenericCommand(commandBody, ClientCommandName.AcquireConstellation, true);
    }

    /// <summary>
    /// Applies the result of a constellation entry attempt. It updates the currencies, finds the
    /// constellation, step and cycle through the cached ids, activates the entry on success or
    /// records its fail point on failure, and then tells the view whether the attempt succeeded.
    /// </summary>
    public void ResponseAcquireConstellation(AcquireConstellationResponseBody response)
    {
        // The currencies are updated before the success check, so they change on both success and
        // failure.
        Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;
        Config.instance.SelectedPlayCharacter.Gold = response.unOwnGold;
        Config.instance.SelectedPlayCharacter.StarEssense = response.starEssense;
        // Each lookup uses ids cached by SendAcquireConstellation. A missing id makes Find return
        // null, and the next lookup throws.
        Constellation constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == m_nConstellationId);
        ConstellationStep step = constellation.ConstellationStepList.Find(a => a.Step == m_nStep);
        ConstellationCycle cyc = step.ConstellationCycleList.Find(a => a.Cycle == m_nCycleId);
        if (response.isSuccess)
        {
            // On success, progress moves to the cycle and entry the server returns, and that entry
            // becomes activated. The entry is looked up within the cycle sent in the request.
            step.MaxCycle = response.cycle;
            step.MaxEntryId = response.entryId;
            ConstellationStepEntry entry = cyc.ConstellationStepEntryList.Find(a=>a.EntryId==response.entryId);
            entry.Activated = true;
        }
        else
        {
            // On failure, only the entry's fail point is updated from the server.
            ConstellationStepEntry entry = cyc.ConstellationStepEntryList.Find(a=>a.EntryId==response.entryId);
            entry.CurrentFailPoint = response.failPoint;
        }

        _view.UpdateAcquireConstellation(response.isSuccess);
    }

    /// <summary>
    /// Requests unlocking one step of a constellation.
    /// </summary>
    public void SendAcquireConstellationStep(int nConstelId, int nStep)
    {
        // The battle power is saved before the request so the change can be shown after
        // ResponseAcquireConstellationStep.
        _view.SaveCurrentBattlePower();
        AcquireConstellationStepCommandBody commandBody = new AcquireConstellationStepCommandBody();
        // These store into the same m_nConstellationId and m_nStep that SendAcquireConstellation
        // uses, so a pending entry request would read the overwritten values.
        commandBody.constellationId = m_nConstellationId = nConstelId;
        commandBody.step = m_nStep = nStep;
        SendGenericCommand(commandBody, ClientCommandName.AcquireConstellationStep, true);
    }

    /// <summary>
    /// Applies a step unlock. It updates diamonds, resets the step's progress and marks the step
    /// activated, then redraws battle power, HP and the step view.
    /// </summary>
    public void ResponseAcquireConstellationStep(AcquireConstellationStepResponseBody response)
    {
        Config.instance.SelectedPlayCharacter.Dia = response.dia;
        Config.instance.SelectedPlayCharacter.OwnDia = response.ownDia;
        // The constellation and step are found through the cached ids. A missing one makes Find
        // return null, and the following access throws.
        Constellation constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == m_nConstellationId);
        ConstellationStep step = constellation.ConstellationStepList.Find(a => a.Step == m_nStep);
        // Unlocking a step resets progress to cycle 1 with no entry yet activated.
        step.MaxCycle = 1; //init đến phần slot đầu tiên 
        step.MaxEntryId = 0;//init đến phần entry đầu tiên
        step.IsActivated = true;
        // Runs after the step is activated, so the battle power shown reflects the unlock. It is
        // compared against the value SendAcquireConstellationStep saved.
        _view.DisplayBattlePower();
        _view.SetBattlePower();
        _view.SetHP();
        _view.UpdateAcquireConstellationStep(m_nStep);
    }
    
    /// <summary>
    /// Sends an empty command body to request the list of rankers the player can be matched
    /// against.
    /// </summary>
    public void SendFieldOfHonorMatchingRankerList()
    {
        FieldOfHonorMatchingRankerListCommandBody commandBody = new FieldOfHonorMatchingRankerListCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.FieldOfHonorMatchingRankerList, true);
    }
    
    
    /// <summary>
    /// Stores the player's ranking and hands the ranker list and the abnormal-play reward flag to
    /// the view, in that order.
    /// </summary>
    public void ResponseFieldOfHonorMatchingRankerList(FieldOfHonorMatchingRankerListResponseBody fieldOfHonorMatchingRankerListResponseBody)
    {
        // A ranking of 0 from the server is stored as 1001.
        if (fieldOfHonorMatchingRankerListResponseBody.myRanking == 0)
        {
            Config.instance.SelectedPlayCharacter.FieldOfHonorRanking = 1001;
        }
        else
        {
            Config.instance.SelectedPlayCharacter.FieldOfHonorRanking = fieldOfHonorMatchingRankerListResponseBody.myRanking;
        }
        _view.UpdateFieldOfHonorMatchingRankerList(fieldOfHonorMatchingRankerListResponseBody.rankers);
        _view.UpdateAbnormalPlayLogRewarded(fieldOfHonorMatchingRankerListResponseBody.abnormalPlayLogRewarded);
    }

    public void SendFieldOfHonorTopRankerList()
    {
        FieldOfHonorTopRankerListCommandBody commandBody = new FieldOfHonorTopRankerListCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.FieldOfHonorTopRankerList, true);
    }
    
    /// <summary>
    /// Stores myRanking exactly as received. Unlike the matching-list handler, there is no special
    /// case for 0 here.
    /// </summary>
    public void ResponseFieldOfHonorTopRankerList(FieldOfHonorTopRankerListResponseBody fieldOfHonorTopRankerListResponseBody)
    {
        Config.instance.SelectedPlayCharacter.FieldOfHonorRanking = fieldOfHonorTopRankerListResponseBody.myRanking;
        _view.UpdateFieldOfHonorTopRankerList(fieldOfHonorTopRankerListResponseBody.rankers);
    }
    
    /// <summary>
    /// Sends the target hero's account id, the target's ranking and whether the challenge is free.
    /// </summary>
    public void SendFieldOfHonorChallenge(int nAccountHeroId, int nRanking, bool isFree)
    {
        FieldOfHonorChallengeCommandBody commandBody = new FieldOfHonorChallengeCommandBody();
        commandBody.targetAccountHeroId = nAccountHeroId;
        commandBody.targetRanking = nRanking;
        commandBody.isFree = isFree;
        SendGenericCommand(commandBody, ClientCommandName.FieldOfHonorChallenge, true);
    }

    /// <summary>
    /// Applies a challenge reply. It updates the local play count, diamonds and HP, then lets the
    /// view start or redraw the challenge.
    /// </summary>
    public void ResponseFieldOfHonorChallenge(FieldOfHonorChallengeResponseBody fieldOfHonorChallengeResponseBody)
    {
        // The play count is updated locally on every challenge response.
        Config.instance.FOH.UpdatePlayCount();
        Config.instance.SelectedPlayCharacter.Dia = fieldOfHonorChallengeResponseBody.dia;
        Config.instance.SelectedPlayCharacter.Hp = fieldOfHonorChallengeResponseBody.hp;
        // HpBar is set to the same hp value as Hp.
        Config.instance.SelectedPlayCharacter.HpBar = fieldOfHonorChallengeResponseBody.hp;
        
        _view.UpdateFieldOfHonorChallenge();
    }

    /// <summary>
    /// Passes the failure to the view without changing any cached state.
    /// </summary>
    public void ExceptionFieldOfHonorChallenge()
    {
        _view.ExceptionFieldOfHonorChallenge();
    }
    
    /// <summary>
    /// Sends an empty command body to request the player's Field of Honor battle records.
    /// </summary>
    public void SendFieldOfHonorBattleRecordList()
    {
        FieldOfHonorBattleRecordListCommandBody commandBody = new FieldOfHonorBattleRecordListCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.FieldOfHonorBattleRecordList, true);
    }
    
    /// <summary>
    /// The records array is passed to the view unchanged.
    /// </summary>
    public void ResponseFieldOfHonorBattleRecordList(FieldOfHonorBattleRecordListResponseBody fieldOfHonorBattleRecordListResponseBody)
    {
        _view.UpdateFieldOfHonorBattleRecordList(fieldOfHonorBattleRecordListResponseBody.records);
    }
    
    public void SendFieldOfHonorWaitingTimeRemove()
    {
        FieldOfHonorWaitingTimeRemoveCommandBody commandBody = new FieldOfHonorWaitingTimeRemoveCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.FieldOfHonorWaitingTimeRemove, true);
    }
    
    /// <summary>
    /// Only diamonds change here. The view then redraws the waiting-time state.
    /// </summary>
    public void ResponseFieldOfHonorWaitingTimeRemove(FieldOfHonorWaitingTimeRemoveResponseBody fieldOfHonorWaitingTimeRemoveResponseBody)
    {
        Config.instance.SelectedPlayCharacter.Dia = fieldOfHonorWaitingTimeRemoveResponseBody.dia;
        _view.UpdateFieldOfHonorWaitingTimeRemove();
    }
    
    /// <summary>
    /// Sends an empty command body to claim the current ranking reward.
    /// </summary>
    public void SendFieldOfHonorRankingRewardReceive()
    {
        FieldOfHonorRankingRewardReceiveCommandBody commandBody = new FieldOfHonorRankingRewardReceiveCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.FieldOfHonorRankingRewardReceive, true);
    }
    
    /// <summary>
    /// Applies a ranking reward claim. It restarts the reward timer, copies experience (and level
    /// and stats when the level changed), and applies the changed inventory slots. It then opens
    /// the item-use popup and redraws the reward view.
    /// </summary>
    public void ResponseFieldOfHonorRankingRewardReceive(FieldOfHonorRankingRewardReceiveResponseBody fieldOfHonorRankingRewardReceiveResponseBody)
    {
        // The reward timer restarts from the full interval when the reward is claimed.
        Config.instance.SelectedPlayCharacter.SetFieldOfHonorRewardRemainTime(Config.instance.FOH.RankingRewardInterval);
        
        Config.instance.SelectedPlayCharacter.Experience = fieldOfHonorRankingRewardReceiveResponseBody.exp;
        // Level and stats are copied only when the level changed; experience is always copied.
        if (fieldOfHonorRankingRewardReceiveResponseBody.level != Config.instance.SelectedPlayCharacter.Level)
        {
            Config.instance.SelectedPlayCharacter.Level = fieldOfHonorRankingRewardReceiveResponseBody.level;
            Config.instance.SelectedPlayCharacter.StatPoint = fieldOfHonorRankingRewardReceiveResponseBody.statPoint;
            Config.instance.SelectedPlayCharacter.StatStamina = fieldOfHonorRankingRewardReceiveResponseBody.statStamina;
            Config.instance.SelectedPlayCharacter.StatStrength = fieldOfHonorRankingRewardReceiveResponseBody.statStrength;
            Config.instance.SelectedPlayCharacter.StatAgility = fieldOfHonorRankingRewardReceiveResponseBody.statAgility;
            Config.instance.SelectedPlayCharacter.StatIntelligence = fieldOfHonorRankingRewardReceiveResponseBody.statIntelligence;
            // The level-up effect plays for the selected character's account id before the level
            // display is redrawn.
            InGameController.Inst.PlayLevelupEffect(Config.instance.SelectedPlayCharacter.CharacterAccountId);
            _view.SetLevel();
        }
        // Unlike the other reward handlers, this loop handles three slot types: None removes,
        // Equipment is skipped, and Item is replaced.
        PDInventorySlot[] changedSlots = fieldOfHonorRankingRewardReceiveResponseBody.changedInventorySlots;
        for (int i = 0; i < changedSlots.Length; i++)
        {
            if (changedSlots[i].inventoryItemType == (byte)InventoryItemType.None)
            {
                // A None type marks an emptied slot, so every local entry with that SlotNo is
                // removed.
                Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(item => item.SlotNo == changedSlots[i].slotNo);
            }
            else if (changedSlots[i].inventoryItemType == (byte)InventoryItemType.Equipment)
            {
                // Equipment slots in this response are skipped and not applied locally.
                continue;
            }
            else if (changedSlots[i].inventoryItemType == (byte)InventoryItemType.Item)
            {
                // Any old entry with this SlotNo is found so it can be removed before the new one
                // is added. This keeps one entry per Item slot.
                InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find
                    (slot => slot.SlotNo == changedSlots[i].slotNo);
                
                // Item slots are replaced outright instead of having their count adjusted, so the
                // toast shows the new total in the slot, not the amount gained.
                if (inventorySlot != null)
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Remove(inventorySlot);
                }

                HeroItem heroItem = new HeroItem
                {
                    ItemId = changedSlots[i].cm_itemId,
                    Owned = changedSlots[i].cm_owned
                };
                // Removing the old entry and adding this one moves the slot to the end of
                // InventoryList.
                inventorySlot = new InventorySlot
                {
                    SlotItem = heroItem,
                    SlotNo = changedSlots[i].slotNo,
                    SlotItemType = changedSlots[i].inventoryItemType,
                    Count = changedSlots[i].cm_count
                };
                Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);

                HeroItem checkHeroItem = inventorySlot.SlotItem as HeroItem;

                // Checked on the newly built HeroItem, so the popup queue always holds the new
                // item.
                if (IsItemUsePopup(checkHeroItem.Item.ItemType))
                {
                    MarbleInventorySlotList.Add(inventorySlot);
                }
                
                // The character button is redrawn only for items with id 27001 or 27002.
                if (heroItem.ItemId == 27001 || heroItem.ItemId == 27002)
                {
                    _view.UpdateCharacterButton();
                }

                // Uses key A07_TXT_121 rather than the A08_TXT_034 key the other reward handlers
                // use. It is filled with the item name and the slot's new total.
                _view.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_121"],
                    heroItem.Item.Name, inventorySlot.Count), 0, ToastPosition.Center);
            }
        }
        // Called once after all changed slots are applied, so every queued item-use slot is shown
        // together.
        _view.OpenMarblePopup();
        _view.UpdateFieldOfHonorRankingRewardReceive();
        
    }
    
    /// <summary>
    /// Sends an empty command body to request abyss tower info.
    /// </summary>
    public void SendAbyssTowerInfo()
    {
        AbyssTowerInfoCommandBody commandBody = new AbyssTowerInfoCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.AbyssTowerInfo, true);
    }
    
    /// <summary>
    /// Only topRankingFloor from the reply reaches the view. No cached state is changed.
    /// </summary>
    public void ResponseAbyssTowerInfo(AbyssTowerInfoResponseBody abyssTowerInfoResponseBody)
    {
        _view.UpdateAbyssTowerInfo(abyssTowerInfoResponseBody.topRankingFloor);
    }
    
    /// <summary>
    /// Sends an empty sweep command body for the abyss tower.
    /// </summary>
    public void SendAbyssTowerSweep()
    {
        AbyssTowerSweepCommandBody commandBody = new AbyssTowerSweepCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.AbyssTowerSweep, true);
    }
}

/*
 * Applies server events and responses for drops, gear changes, HP, levels, revivals, interest-area
 * changes and hits to the client's state. Most handlers update two parallel keyed stores: a data
 * record (HeroDataManager, MonsterDataManager) and a scene object (HeroManager, MonsterManager,
 * ItemManager). Each store is checked on its own, so an entity may have data but no spawned
 * object. Changes to the local character go to Config.instance.SelectedPlayCharacter and are then
 * pushed to _view.gameUI. Hits whose attacker has a spawned object are held on that attacker
 * instead of being resolved at once: one slot for plain attacks, a list for skill hits. Hits with
 * no spawned attacker go straight to the Handle*HitResult methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;
using LitJson;
using System;
using UnityEngine.SceneManagement;

using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

public partial class InGameController : ViewController {

    #region ReceiveEvents
    /// <summary>
    /// Applies a pickup to the local character's inventory, then overwrites gold and owned gold
    /// from the event whatever the slot change was. The slot's inventoryItemType selects the
    /// branch: 0 drops the slot number, 1 adds a new gear slot, 2 updates or creates a stackable
    /// item slot. Other values change no inventory.
    /// </summary>
    public void ReceiveDropObjectAcquiredEvent(SEBDropObjectAcquiredEventBody eventBody)
    {

        HeroGear newGear = null;
        PDInventorySlot changedInventorySlot = null;
        // Nothing in this method adds to this list, so RefreshInventory always receives it empty
        // here.
        List<int> changedRecoveries = new List<int>();

        if (eventBody.gear != null)
        {
            PDAccountHeroGearEx pdir = eventBody.gear;
            // Built before the slot switch so the type 1 branch can put it in the new slot. A type
            // 1 change with no gear in the event would leave it null.
            newGear = new HeroGear(pdir);
        }


        if (eventBody.changedInventorySlot != null)
        {
            changedInventorySlot = eventBody.changedInventorySlot;

            if (changedInventorySlot.inventoryItemType == 0)
            {
                // Remove null inventory data
                Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(delegate(InventorySlot a) {
                    // Removes every entry with this slot number, so duplicates left by earlier
                    // events are cleared as well.
                    return a.SlotNo == changedInventorySlot.slotNo;
                });
            }
            else if (changedInventorySlot.inventoryItemType == 1)
            {
                // A gear slot always holds one piece, so Count is fixed at 1 and no existing slot
                // with this number is looked up first.
                InventorySlot slot = new InventorySlot();
                slot.SlotNo = changedInventorySlot.slotNo;
                slot.SlotItemType = changedInventorySlot.inventoryItemType;
                slot.SlotItem = newGear;
                slot.Count = 1;
                Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);

                // A CharacterId of 0 means any character may use the gear. It is added to the gear
                // UI only if it also meets the level rule below. Example: RequiredHeroLevel 30
                // with TotalLevel 25 is stored in the inventory but not shown by AddInventoryGear.
                if (newGear.CharacterId == 0 || Config.instance.SelectedPlayCharacter.CharacterId == newGear.CharacterId)
                {
                    if (newGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel  )
                        _view.gameUI.AddInventoryGear(slot);
                }
                // The gear popup opens for every type 1 pickup, even when the gear was not added
                // to the gear UI above.
                _view.gameUI.OpenGearPopup();
            }
            else if (changedInventorySlot.inventoryItemType == 2)
            {
                {
                    // Stackable items reuse an existing slot when one has this number. In that
                    // case only Count changes and the existing HeroItem is kept.
                    InventorySlot slot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot a)
                    {
                        return a.SlotNo == changedInventorySlot.slotNo;
                    });

                    if (slot != null)
                        slot.Count = changedInventorySlot.cm_count;
                    else
                    {
                        // A new item is built only from the id and owned flag the event carries.
                        // Any other HeroItem data has to come from HeroItem itself.
                        HeroItem newItem = new HeroItem();
                        newItem.ItemId = changedInventorySlot.cm_itemId;
                        newItem.Owned = changedInventorySlot.cm_owned;
                        slot = new InventorySlot();
                        slot.SlotNo = changedInventorySlot.slotNo;
                        slot.SlotItemType = changedInventorySlot.inventoryItemType;
                        slot.SlotItem = newItem;
                        slot.Count = changedInventorySlot.cm_count;

                        Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);
                    }

                    // Compares the first two characters of the item id's decimal text with "13".
                    // An id of 130045 gives "13" and refreshes the illustration button. An id with
                    // fewer than two digits would make Substring throw.
                    if (changedInventorySlot.cm_itemId.ToString().Substring(0, 2) == "13")
                    {
                        _view.gameUI.UpdateIllustButton();
                    }

                    // No item-use popup is queued in the gold dungeon. Elsewhere the slot is
                    // queued in MarbleInventorySlotList only when gameUI says its item type needs
                    // the popup.
                    if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.GoldDungeon)
                    {
                        var addedItem = slot.SlotItem as HeroItem;
                        if (_view.gameUI.IsItemUsePopup(addedItem.Item.ItemType))
                        {
                            _view.gameUI.MarbleInventorySlotList.Add(slot);
                            _view.gameUI.OpenMarblePopup();
                        }
                    }
                }
            }
        }

        Config.instance.SelectedPlayCharacter.Gold = eventBody.gold;
        Config.instance.SelectedPlayCharacter.OwnGold = eventBody.ownGold;

        _view.gameUI.RefreshInventory(changedRecoveries);
    }

    /// <summary>
    /// Handles a drop being picked up by any hero. If the looter has a spawned object and the drop
    /// exists, the drop is given the looter's GameObject through Init and leaves ItemManager.
    /// </summary>
    public void ReceiveDropObjectLootedEvent(SEBDropObjectLootedEventBody eventBody)
    {
        int AccountHeroId = eventBody.accountHeroId;
        long nDropObjectId = eventBody.dropObjectId;

        if (HeroManager.ContainsKey(AccountHeroId))
        {
            if (ItemManager.ContainsKey(nDropObjectId))
            {
                ItemManager[nDropObjectId].Init(HeroManager[AccountHeroId].gameObject);
                ItemManager.Remove(nDropObjectId);
            }
            else
            {
                // The drop has not been spawned yet, so only its id is recorded. The
                // interest-change handler removes the id again when the drop leaves the area.
                AcquiredItemManager.Add(nDropObjectId);
            }
        }
        else
        {
            // If the looter has data but no spawned object, the drop object is killed instead of
            // being passed a target. If the looter is unknown in both stores, nothing happens.
            if(HeroDataManager.ContainsKey(AccountHeroId))
            {
                if (ItemManager.ContainsKey(nDropObjectId))
                {
                    ItemManager[nDropObjectId].Kill();
                    ItemManager.Remove(nDropObjectId);
                }
            }
        }
    }

    /// <summary>
    /// Removes a drop object by id. Unknown ids are ignored.
    /// </summary>
    public void ReceiveItemRemoveEvent(long lnItemId)
    {
        if (ItemManager.ContainsKey(lnItemId))
        {
            ItemManager[lnItemId].Kill();
            ItemManager.Remove(lnItemId);
        }
    }
    
    /// <summary>
    /// Records a gear change for any hero in both the data record and the spawned object. The move
    /// speed from the server replaces the stored value.
    /// </summary>
    public virtual void ReceiveEquipGearEvent(int nHeroAccountId, int nSlotNo, int nGearId, int nEnchantLevel, float fMoveSpeed)
    {
        if (HeroDataManager.ContainsKey(nHeroAccountId))
        {
            bool isChanger = false;
            HeroDataManager[nHeroAccountId].MoveSpeed = fMoveSpeed;
            // Every entry with this slot id gets the new gear id, so duplicate entries for a slot
            // stay in step.
            for (int i = 0; i < HeroDataManager[nHeroAccountId].EquippedGears.Length; ++i)
            {
                if (HeroDataManager[nHeroAccountId].EquippedGears[i].equippedGearSlotId == nSlotNo)
                {
                    isChanger = true;
                    HeroDataManager[nHeroAccountId].EquippedGears[i].gearId = nGearId;
                }
            }

            if (!isChanger)
            {
                // No entry exists for this slot, so the array grows by one and the new entry goes
                // last. Example: 3 equipped entries and slot 5 missing gives a 4-element array
                // with index 3 set to slot 5.
                PDAccountHeroGear[] gear = new PDAccountHeroGear[HeroDataManager[nHeroAccountId].EquippedGears.Length +1];
                for (int i = 0; i < HeroDataManager[nHeroAccountId].EquippedGears.Length; ++i)
                {
                    gear[i] = HeroDataManager[nHeroAccountId].EquippedGears[i];
                }
                
                gear[gear.Length - 1] = new PDAccountHeroGear();
                gear[gear.Length - 1].equippedGearSlotId = nSlotNo;
                gear[gear.Length - 1].gearId = nGearId;
                HeroDataManager[nHeroAccountId].EquippedGears = gear;
            }
        }
        
        if (HeroManager.ContainsKey(nHeroAccountId))
        {
            // The spawned object's speed is copied only when the PlayerPrefs int is 0, which is
            // also the result when the key is missing. RefreshMoveSpeed below runs either way.
            if (PlayerPrefs.GetInt("NotLoadingUserId", 0) == 0)
                HeroManager[nHeroAccountId].AccountHeroData.MoveSpeed = fMoveSpeed;
            HeroManager[nHeroAccountId].GetComponent<SwitchEquipment>().ChangeEquipment(nSlotNo, nGearId, nEnchantLevel);
            HeroManager[nHeroAccountId].RefreshMoveSpeed();
        }

        // In this location the weapon and shield are hidden after every equip, overriding what
        // ChangeEquipment just showed. HeroManager is indexed here without a key check.
        if (Location == PlayerLocation.GouthanMine)
        {
            HeroManager[nHeroAccountId].GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
            HeroManager[nHeroAccountId].GetComponent<SwitchEquipment>().SetVisibleShield(false);
        }
    }

    /// <summary>
    /// Unequipping keeps the slot entry and sets its gearId to 0 rather than shrinking the array. A
    /// later equip to the same slot therefore finds and reuses it.
    /// </summary>
    public virtual void ReceiveUnEquipGearEvent(int nHeroAccountId, int nSlotNo, float fMoveSpeed)
    {
        if (HeroDataManager.ContainsKey(nHeroAccountId))
        {
            HeroDataManager[nHeroAccountId].MoveSpeed = fMoveSpeed;
            for (int i = 0; i < HeroDataManager[nHeroAccountId].EquippedGears.Length; ++i)
            {
                if (HeroDataManager[nHeroAccountId].EquippedGears[i].equippedGearSlotId == nSlotNo)
                {
                    HeroDataManager[nHeroAccountId].EquippedGears[i].gearId = 0;
                }
            }
        }

        if (HeroManager.ContainsKey(nHeroAccountId))
        {
            // Here the PlayerPrefs check guards the visual equipment change, while the move speed
            // is always copied. The equip handler does the reverse.
            if (PlayerPrefs.GetInt("NotLoadingUserId", 0) == 0)
                HeroManager[nHeroAccountId].GetComponent<SwitchEquipment>().ChangeEquipment(nSlotNo, 0, 0);
            
            HeroManager[nHeroAccountId].AccountHeroData.MoveSpeed = fMoveSpeed;
            HeroManager[nHeroAccountId].RefreshMoveSpeed();

            // The spawned object's own AccountHeroData is cleared separately from the
            // HeroDataManager record above.
            for (int i = 0; i < HeroManager[nHeroAccountId].AccountHeroData.EquippedGears.Length; ++i)
            {
                if (HeroManager[nHeroAccountId].AccountHeroData.EquippedGears[i].equippedGearSlotId == nSlotNo)
                {
                    HeroManager[nHeroAccountId].AccountHeroData.EquippedGears[i].gearId = 0;
                }
            }
        }

        if (Location == PlayerLocation.GouthanMine)
        {
            HeroManager[nHeroAccountId].GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
            HeroManager[nHeroAccountId].GetComponent<SwitchEquipment>().SetVisibleShield(false);
        }
    }

    /// <summary>
    /// The object and the data record are updated separately. Current HP and the HP bar are set to
    /// the new maximum, so a level change refills health.
    /// </summary>
    public void ReceiveHeroLevelChange(int nAccountHeroID, int nLevel, int nMaxHp)
    {
        if (HeroManager.ContainsKey(nAccountHeroID))
        {
            HeroManager[nAccountHeroID].LevelChange(nLevel, nMaxHp);
        }

        if (HeroDataManager.ContainsKey(nAccountHeroID))
        {
            HeroDataManager[nAccountHeroID].UpdateLevel(nLevel);
            HeroDataManager[nAccountHeroID].UpdateHeroHP(nMaxHp);
            HeroDataManager[nAccountHeroID].UpdateHeroMaxHP(nMaxHp);
            HeroDataManager[nAccountHeroID].HpBar = nMaxHp;
        }
    }

    /// <summary>
    /// Adds the achievement to a spawned hero's data and refreshes its HUD. Heroes with only a data
    /// record are skipped.
    /// </summary>
    public void ReceiveAchieveAcquisition(SEBAchieveAcquisitionEventBody body)
    {
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].AccountHeroData.UpdateAchieve(body.achieveId);
            HeroManager[body.accountHeroId].UpdateHud();
        }
    }

    /// <summary>
    /// Same pattern as the achievement handler, for fame ids.
    /// </summary>
    public void ReceiveFameAcquisition(SEBFameAcquisitionEventBody body)
    {
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].AccountHeroData.UpdateFame(body.fameId);
            HeroManager[body.accountHeroId].UpdateHud();
        }
    }

    /// <summary>
    /// Same pattern, storing the tradition with its level.
    /// </summary>
    public void ReceiveTraditionAcquisitionEvent(SEBTraditionAcquisitionEventBody body)
    {
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].AccountHeroData.UpdateTradition(body.tradition, body.level);
            HeroManager[body.accountHeroId].UpdateHud();
        }
    }


    /// <summary>
    /// Hp is the absolute value from the server, while HpBar grows by restoredHP. For the local
    /// player with HpBar 40, hp 60 and restoredHP 20, HpBar becomes 60.
    /// </summary>
    public void ReceiveHeroHPChangedEvent(SEBHeroHPRestorationEventBody body)
    {
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].m_nLastHP = body.hp;
        }
        if (body.accountHeroId == PlayerId)
        {
            Config.instance.SelectedPlayCharacter.Hp = body.hp;
            Config.instance.SelectedPlayCharacter.HpBar += body.restoredHP;
            _view.gameUI.SetHP();
        }

        // In this location the spawned hero's own data drives the target HP UI. Elsewhere the
        // HeroDataManager record does, and the local player is left out of the target UI.
        if (_location == PlayerLocation.FieldOfHonor)
        {
            if (HeroManager.ContainsKey(body.accountHeroId))
            {
                CPlayerObject hero = HeroManager[body.accountHeroId];
                hero.AccountHeroData.UpdateHeroHP(body.hp);
                hero.AccountHeroData.HpBar += body.restoredHP;
                _view.gameUI.UpdateTargetHp(body.accountHeroId, 0, hero.AccountHeroData.TotalLevel, hero.AccountHeroData.HpBar, hero.AccountHeroData.MaxHp);
            }
        }
        else
        {
            if (HeroDataManager.ContainsKey(body.accountHeroId))
            {
                HeroDataManager[body.accountHeroId].UpdateHeroHP(body.hp);
                HeroDataManager[body.accountHeroId].HpBar += body.restoredHP;

                if (body.accountHeroId != PlayerId)
                {
                    _view.gameUI.UpdateTargetHp(body.accountHeroId, 0, HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, HeroDataManager[body.accountHeroId].MaxHp);
                    _view.gameUI.UpdateTargetPlayerHp(HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, HeroDataManager[body.accountHeroId].MaxHp);
                }
            }
        }
    }

    /// <summary>
    /// Revives the local player at the position and facing sent by the server, and moves the pet
    /// there. The local player's object is expected in HeroManager.
    /// </summary>
    public void ReceiveHeroInstantRevival(InstantRevivalResponseBody body)
    {      
        HeroManager[ PlayerId].ReviveHero(body.hp);

        VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
        // A remaining time of 0 means no invincibility period. When there is one,
        // SetAutoBeforeDead is called on PlayerControl before invincibility starts.
        if( body.revivalInvincibilityRemainingTime != 0.0f ){
            HeroManager[ PlayerId].GetComponent<PlayerControl>().SetAutoBeforeDead();
            HeroManager [ PlayerId ].StartRevivalInvincibilityState( body.revivalInvincibilityRemainingTime);
        }
        
        Vector3 revivalPos = new Vector3(body.position.x, body.position.y, body.position.z);
		HeroManager [ PlayerId ].SetPositionByForce ( revivalPos, body.rotationY);
        HeroManager [ PlayerId ].UpdatePetPosition ();
        // Resets the daily revival count when the server's current date differs from the response
        // date. The increment below then counts this revival.
        if( Config.instance.GameConfig.GetCurrentServerTime().Date != body.date ){
            Config.instance.SelectedPlayCharacter.SetRevivalCount( Config.instance.GameConfig.GetCurrentServerTime(), 0);
        }
        // The count rises only while it is below the VIP limit. Example: limit 3 with count 2
        // becomes 3, and with count 3 it stays at 3. With no VIP level the count does not change.
        if( vipLevel != null && Config.instance.SelectedPlayCharacter.GetRevivalCount() < vipLevel.ResurrectionCount ){
            Config.instance.SelectedPlayCharacter.AddRevivalCount();   
        }
    }

    /// <summary>
    /// Same revival steps as above, and the used diamonds are subtracted from the local balance.
    /// This path changes no revival count or invincibility.
    /// </summary>
    public void ReceiveDiaInstantRevival(DiaInstantRevivalResponseBody body)
    {
        HeroManager[PlayerId].ReviveHero(body.hp);
        
        Vector3 revivalPos = new Vector3(body.position.x, body.position.y, body.position.z);
        HeroManager[PlayerId].SetPositionByForce(revivalPos, body.rotationY);
        HeroManager[PlayerId].UpdatePetPosition();
        Config.instance.SelectedPlayCharacter.Dia -= body.usedDia;
    }
    /// <summary>
    /// Uses the inventory slot changed by the stone revival. A positive remaining count updates it,
    /// and a count of 0 or less removes the slot from the list.
    /// </summary>
    public void ReceiveRevivalStoneInstantRevival(RevivalStoneInstantRevivalResponseBody body)
    {
        InventorySlot tempSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate(InventorySlot match)
                                                                                            {
                                                                                                return match.SlotNo == body.changedInventorySlot.slotNo;
                                                                                            });
        if(body.changedInventorySlot.cm_count > 0)
        {
            tempSlot.Count = body.changedInventorySlot.cm_count;
        }
        else
        {
            // remove empty item slot
            Config.instance.SelectedPlayCharacter.InventoryList.Remove(tempSlot);
        }
        HeroManager[PlayerId].ReviveHero(body.hp);
        
        Vector3 revivalPos = new Vector3(body.position.x, body.position.y, body.position.z);
        HeroManager[PlayerId].SetPositionByForce(revivalPos, body.rotationY);
        HeroManager[PlayerId].UpdatePetPosition();
    }

    /// <summary>
    /// Revives any hero seen on this client. The spawned object's transform is set directly and
    /// UpdatePosition is also called.
    /// </summary>
    public void ReceiveHeroInstantRevivalEvent(SEBHeroRevivalEventBody body)
    {
        Vector3 revivalPos = new Vector3(body.position.x, body.position.y, body.position.z);
        
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].ReviveHero(body.hp);
            HeroManager[ body.accountHeroId].transform.position = revivalPos;
            HeroManager [ body.accountHeroId].UpdatePosition ( revivalPos );
            HeroManager[ body.accountHeroId].UpdatePetPosition ( );
            if( body.revivalInvincibilityRemainingTime != 0.0f ){
                HeroManager[ body.accountHeroId].StartRevivalInvincibilityState( body.revivalInvincibilityRemainingTime);
            }
        }
        
        if (HeroDataManager.ContainsKey(body.accountHeroId))
        {
            HeroDataManager[body.accountHeroId].UpdateHeroHP(body.hp);
            // The HP bar is set to the revived HP instead of growing by an amount as in the
            // HP-change handler.
            HeroDataManager[body.accountHeroId].HpBar = body.hp;
        }
    }

    public void ReceiveHeroLogout()
    {
        SceneManager.LoadScene("Intro");
    }

    /// <summary>
    /// Puts the local player back at the previous place and rebuilds the scene around the server's
    /// position, heroes, monsters and drops.
    /// </summary>
    public void ReceiveEnterPrevPlace(EnterPrevPlaceResponseBody body)
    {
        // A flying hero is placed 5 units from the sent point along the yaw angle: x plus cos
        // times 5, z plus sin times 5. With rotationY 0, x grows by 5. With 90, z grows by 5.
        // Riding is also turned off.
        if( body.isFlying ){
            PDVector3 pdVector;
            pdVector = new PDVector3();
            pdVector.x = body.position.x + Mathf.Cos ( body.rotationY * Mathf.Deg2Rad ) * 5f;
            pdVector.y = body.position.y;
            pdVector.z = body.position.z + Mathf.Sin ( body.rotationY * Mathf.Deg2Rad ) * 5f;
            body.position = pdVector;
            
            Config.instance.SelectedPlayCharacter.IsRiding = false;
            Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateRiding ( false );
            _view.gameUI.UpdateRidePetButton( false );    
        }
        // Position, HP and flying state are written before ReceiveEnterPlayer below reads
        // MyAccountHero through ToPDAccountHero.
        Config.instance.SelectedPlayCharacter.MyAccountHero.UpdatePosition ( body.position );
        Config.instance.SelectedPlayCharacter.Hp = body.hp;
        Config.instance.SelectedPlayCharacter.HpBar = body.hp;        
        Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateHeroHP ( body.hp );

        Config.instance.SelectedPlayCharacter.IsFlying = body.isFlying;
        Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateFlying ( body.isFlying );

        Config.instance.SelectedPlayCharacter.SetFieldOfHonorWaitingTime(Config.instance.FOH.WaitingTime);                  
        
        // Clears the current objects before the new ones are created, so old entities are not kept
        // next to the ones the server sent.
        if (Inst != null)
        {
            Inst.ResetObjects();
        }

        Debug.Log("Here Creating Point@@@");

        ReceiveEnterPlayer(Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero(), body.accountHeroes, body.monsters, body.dropObjects);

        // Statues are built through TownController, so these calls need this controller to be a
        // TownController at run time.
        if( body.arenaStatue != null ){
            ((TownController)this).CreateArenaStatue ( body.arenaStatue );
        }
        
        if( body.guildBattlefieldStatue != null ){
            ((TownController)this).CreateGuildBattlefieldStatue ( body.guildBattlefieldStatue );
        }        
        
    }

    /// <summary>
    /// Builds the scene sent after a teleport, with the same statue handling as the previous
    /// handler.
    /// </summary>
    public void ResponseTeleportOther(TeleportOtherResponseBody response)
    {
        ReceiveEnterPlayer ( response.myAccountHero, response.accountHeroes, response.monsters, response.dropObjects );
        if( response.arenaStatue != null ){
            ((TownController)this).CreateArenaStatue ( response.arenaStatue );
        }
        if( response.guildBattlefieldStatue != null ){
            ((TownController)this).CreateGuildBattlefieldStatue ( response.guildBattlefieldStatue );
        }

        // IsTeleport is set only when the auto-battle base setting is on.
        if (Config.instance.GameConfig.AutoBattleBaseSetting)
        {
            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }

    #endregion

    #region ServerEvents
    /// <summary>
    /// Removes a monster that left the interest area from the object store, the map, the data store
    /// and CreateMonsterList. Any of these may already be missing.
    /// </summary>
    public void ReceiveMonsterInterestTargetExit(long lnMonsterInstanceId)
    {
        if (MonsterManager.ContainsKey(lnMonsterInstanceId))
        {
            Destroy(MonsterManager[lnMonsterInstanceId].gameObject);
            MonsterManager.Remove(lnMonsterInstanceId);
            _view.gameUI.RemoveMonsterOnMap(lnMonsterInstanceId);
        }

        if (MonsterDataManager.ContainsKey(lnMonsterInstanceId))
        {
            MonsterDataManager.Remove(lnMonsterInstanceId);
        }

        if (CreateMonsterList.Contains(lnMonsterInstanceId))
        {
            CreateMonsterList.Remove(lnMonsterInstanceId);
        }
    }

    /// <summary>
    /// Removals run before additions, so an id that is both removed and added in one event ends up
    /// present. The first log line reads Length from four of the arrays, so they must not be null.
    /// </summary>
    public void ReceiveInterestTargetChagneEvent(PDAccountHero[] addedAccountHeroes, PDDropObject[] addedDropObjects, PDMonsterInstance[] addedMonsters, int[] removedAccountHeroes, long[] removedDropObjects, long[] removedMonsters)
    {
        Debug.Log("====================================================================================");
        Debug.Log("Change Interest Target :: addedAccountHeroes :: " + addedAccountHeroes.Length + " addedMonsters :: " + addedMonsters.Length + " removedAccountHeroes :: " + removedAccountHeroes.Length + " removedMonsters :: " + removedMonsters.Length);
        //Remove Objects  
        for (int i = 0; i < removedAccountHeroes.Length; i++)
        {
            if (HeroManager.ContainsKey(removedAccountHeroes[i]))
            {
                // The hero is told to remove itself before its entry is dropped from HeroManager.
                HeroManager[removedAccountHeroes[i]].RemoveObject();
                HeroManager.Remove(removedAccountHeroes[i]);
            }

            if (HeroDataManager.ContainsKey(removedAccountHeroes[i]))
            {
                HeroDataManager.Remove(removedAccountHeroes[i]);
            }
        }

        for (int i = 0; i < removedMonsters.Length; i++)
        {
            if (MonsterManager.ContainsKey(removedMonsters[i]))
            {
                Destroy(MonsterManager[removedMonsters[i]].gameObject);
                MonsterManager.Remove(removedMonsters[i]);
                _view.gameUI.RemoveMonsterOnMap(removedMonsters[i]);
            }

            if (MonsterDataManager.ContainsKey(removedMonsters[i]))
            {
                MonsterDataManager.Remove(removedMonsters[i]);
            }

            if (CreateMonsterList.Contains(removedMonsters[i]))
            {
                CreateMonsterList.Remove(removedMonsters[i]);
            }
        }

        for (int i = 0; i < removedDropObjects.Length; i++)
        {
            if (ItemManager.ContainsKey(removedDropObjects[i]))
            {
                ItemManager[removedDropObjects[i]].Kill();
                ItemManager.Remove(removedDropObjects[i]);
            }

            // Clears a looted id that was recorded before its drop object existed.
            if (AcquiredItemManager.Contains(removedDropObjects[i]))
            {
                AcquiredItemManager.Remove(removedDropObjects[i]);
            }
        }

        // Add Object
        for (int i = 0; i < addedAccountHeroes.Length; i++)
        {
            // Data records are stored first, then the coroutine spawns objects over later frames.
            // Lookups made before spawning finishes can find the data record but no object.
            AddHeroData(addedAccountHeroes[i]);
        }
        for (int i = 0; i < addedMonsters.Length; i++)
        {
            AddMonsterData(addedMonsters[i]);
        }
        _view.StartCoroutine(_view.CreateObjectsCoroutine(null, addedAccountHeroes, addedMonsters, addedDropObjects, null, false));       
    }

    /// <summary>
    /// Creates one drop per frame, yielding after each, so a large batch is spread over several
    /// frames.
    /// </summary>
    IEnumerator CreateDropItemCoroutine(PDDropObject[] addedDropObjects)
    {
        for (int i = 0; i < addedDropObjects.Length; ++i)
        {
            CreateDropItem(addedDropObjects[i]);
            yield return null;
        }
    }

    /// <summary>
    /// Handles a hit on any hero. HP of 0 or less goes to PlayerDeadProcess and returns, so
    /// abnormal-state changes and hit routing are skipped for a killing hit.
    /// </summary>
    public virtual void ReceiveHeroHitEvent(SEBHeroHitEventBody body)
    {
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].m_nLastHP = body.hp;
        }

        if (body.hp <= 0)
        {
            PlayerDeadProcess(body);
            return;
        }

        // The abnormal state comes from the hero skill list by skill id. Removed effects are
        // cleared before the new state is added, and only on a spawned victim.
        if (body.hitResult.skillId != 0 && body.hitResult.abnormalStateId != 0)
        {
            AbnormalState abnormalState = Config.instance.HeroSkillList.Find(delegate(HeroSkill a)
                {
                    return a.HeroSkillId == body.hitResult.skillId;
                }).AbnormalState;
            if (HeroManager.ContainsKey(body.accountHeroId))
            {
                for (int i = 0; i < body.hitResult.removedAbnormalStateEffects.Length; ++i)
                {
                    HeroManager[body.accountHeroId].RemoveAbnormalState(body.hitResult.removedAbnormalStateEffects[i]);
                }
                HeroManager[body.accountHeroId].AddAbnormalState(abnormalState, body.hitResult.abnormalStateInstanceId, body.hitResult.skillLevel, body.hitResult.skillId);
            }
        }



        if (body.hitResult.skillId == 0)
        {
           
            // For a plain attack, a spawned attacker holds at most one body. When a body is
            // already held, it goes to HandlePlayerHitResult at once and the new body takes its
            // place, so the older hit is resolved before being overwritten.
            if (body.hitResult.attacker is PDHeroAttacker)
            {
                PDHeroAttacker attacker = body.hitResult.attacker as PDHeroAttacker;

                if (HeroDataManager.ContainsKey(attacker.accountHeroId))//이 캐릭턴 존재?
                {
                    if (HeroManager.ContainsKey(attacker.accountHeroId))
                    {
                        if (HeroManager[attacker.accountHeroId].AttackReceiveHeroHitBody == null)
                        {
                            HeroManager[attacker.accountHeroId].AttackReceiveHeroHitBody = body;
                        }
                        else
                        {
                            HandlePlayerHitResult(HeroManager[attacker.accountHeroId].AttackReceiveHeroHitBody);
                            HeroManager[attacker.accountHeroId].AttackReceiveHeroHitBody = body;
                        }

                    }
                    else
                    {
                        HandlePlayerHitResult(body);
                    }
                }
                else
                {
                    HandlePlayerHitResult(body);
                }
            }
            else
            {
                // Any attacker that is not PDHeroAttacker is taken to be PDMonsterAttacker. The
                // same one-slot holding is used with the monster's AttackReceiveBody.
                PDMonsterAttacker monsterAttacker = body.hitResult.attacker as PDMonsterAttacker;

                if (MonsterDataManager.ContainsKey(monsterAttacker.monsterInstanceId))
                {
                    if (MonsterManager.ContainsKey(monsterAttacker.monsterInstanceId))
                    {
                        if (MonsterManager[monsterAttacker.monsterInstanceId].AttackReceiveBody == null)
                        {
                            MonsterManager[monsterAttacker.monsterInstanceId].AttackReceiveBody = body;
                        }
                        else
                        {
                            HandlePlayerHitResult(MonsterManager[monsterAttacker.monsterInstanceId].AttackReceiveBody);
                            MonsterManager[monsterAttacker.monsterInstanceId].AttackReceiveBody = body;
                        }
                    }
                    else
                    {
                        HandlePlayerHitResult(body);
                    }
                }
                else
                {
                    HandlePlayerHitResult(body);
                }
            }
        }
        else
        {
            // Skill hits are routed only when the victim is spawned. Otherwise the body is neither
            // handled nor queued.
            if (body.hitResult.attacker is PDHeroAttacker)
            {
                if (HeroManager.ContainsKey(body.accountHeroId))
                {
                    PDHeroAttacker attacker = body.hitResult.attacker as PDHeroAttacker;

                    HeroSkill tempSkill = Config.instance.HeroSkillList.Find(delegate (HeroSkill a)
                                                                             {
                                                                                return a.HeroSkillId == body.hitResult.skillId;
                                                                             });
                    // A SkillType 1 hero skill is handled at once, but only when it did damage.
                    // Zero-damage self-skill hits are dropped here.
                    if (tempSkill != null && tempSkill.SkillType == 1) //Self Skill
                    {
                        if( body.hitResult.damage != 0 ){
                            HandlePlayerHitResult( body);
                        }
                    }
                    else if (HeroManager.ContainsKey(attacker.accountHeroId))
                    {
                        // This indexes HeroManager by the attacker's id, so it runs only when the
                        // attacker is present in HeroManager.
                        HeroManager[attacker.accountHeroId].SkillReceivedPlayerBodyList.Add(body);
                    }
                    else
                    {
                        HandlePlayerHitResult(body);
                    }
                }
            }
            else
            {
                    // For monster skills the monster's type decides the route: type 1 is handled
                    // at once and type 2 is queued on the monster. Other types, or a monster that
                    // is not spawned, are neither handled nor queued.
                    PDMonsterAttacker monsterAttacker = body.hitResult.attacker as PDMonsterAttacker;

                    if (MonsterManager.ContainsKey(monsterAttacker.monsterInstanceId))
                    {
                        Monster tempMonster = Config.instance.MonsterList.Find(delegate(Monster ml)
                                                                               {
                                                                                    return ml.MonsterId == MonsterManager[monsterAttacker.monsterInstanceId].MobData.MonsterId;
                                                                               });
                        if (tempMonster.MonsterSkill.SkillType == 1)
                        {
                            HandlePlayerHitResult(body);
                        }
                        else if (tempMonster.MonsterSkill.SkillType == 2)
                        {
                            MonsterManager[monsterAttacker.monsterInstanceId].SkillReceivedPlayerBodyList.Add(body);
                        }
                    }
                }
        }
    }

    /// <summary>
    /// Removes a monster's data, object and map marker. Unlike the interest-exit handler,
    /// CreateMonsterList is not touched.
    /// </summary>
    public void ReceiveMonsterExitEvent(long lnMonsterInstanceID)
    {
        if (MonsterDataManager.ContainsKey(lnMonsterInstanceID))
        {
            MonsterDataManager.Remove(lnMonsterInstanceID);
        }

        if (MonsterManager.ContainsKey(lnMonsterInstanceID))
        {
            Destroy(MonsterManager[lnMonsterInstanceID].gameObject);
            MonsterManager.Remove(lnMonsterInstanceID);
            _view.gameUI.RemoveMonsterOnMap(lnMonsterInstanceID);
        }
    }

    /// <summary>
    /// The null checks only log. Execution continues afterwards, so a null body or hitResult still
    /// fails on the next access.
    /// </summary>
    public virtual void ReceiveMonsterHitEvent(SEBMonsterHitEventBody body)
    {
        if(_view == null){ 
            Debug.LogError("ReceiveMonsterHitEvent _view NULL ");
        }
        if (body == null)
        {
            Debug.LogError("ReceiveMonsterHitEvent body NULL");
        }
        if (body.hitResult == null)
        {
            Debug.LogError("ReceiveMonsterHitEvent body.hitResult NULL");
        }

        if (body.hitResult.attacker == null)
        { 
            Debug.LogError("ReceiveMonsterHitEvent body.hitResult.attacker NULL");
        }
        if (MonsterManager.ContainsKey(body.monsterInstanceId))
        {
            MonsterManager[body.monsterInstanceId].m_nLastHP = body.hp;
        }

        // A killing hit starts removal on the view. Unlike the hero handler it does not return, so
        // the abnormal state and hit routing below still run.
        if (body.hp <= 0)
        {
            _view.StartCoroutine(_view.RemoveObject(((PDHeroAttacker)body.hitResult.attacker).accountHeroId, body.monsterInstanceId));
        }

        if (body.hitResult.skillId != 0 && MonsterManager.ContainsKey(body.monsterInstanceId))
        {
            CMonsterObject monsterObject = MonsterManager[body.monsterInstanceId];
            if (body.hitResult.abnormalStateId != 0)
            {
                AbnormalState abnormalState = Config.instance.HeroSkillList.Find(delegate(HeroSkill a)
                    {
                        return a.HeroSkillId == body.hitResult.skillId;
                    }).AbnormalState;
                if (MonsterManager.ContainsKey(body.monsterInstanceId))
                {
                    for (int i = 0; i < body.hitResult.removedAbnormalStateEffects.Length; ++i)
                    {
                        MonsterManager[body.monsterInstanceId].RemoveAbnormalState(body.hitResult.removedAbnormalStateEffects[i]);
                    }
                    MonsterManager[body.monsterInstanceId].AddAbnormalState(abnormalState, body.hitResult.abnormalStateInstanceId, body.hitResult.skillLevel, body.hitResult.skillId);
                }
            }
        }


        // The attacker is always read as a hero. Plain attacks use one slot per attacker: a new
        // body flushes the held one through HandleMonsterHitResult before taking its place.
        if (body.hitResult.skillId == 0)
        {
            PDHeroAttacker attacker = body.hitResult.attacker as PDHeroAttacker;

            if (HeroDataManager.ContainsKey(attacker.accountHeroId))
            {
                if (HeroManager.ContainsKey(attacker.accountHeroId))
                {
                    if (HeroManager[attacker.accountHeroId].AttackReceiveBody == null)
                    {
                        HeroManager[attacker.accountHeroId].AttackReceiveBody = body;
                    }
                    else
                    {
                        HandleMonsterHitResult(HeroManager[attacker.accountHeroId].AttackReceiveBody);
                        HeroManager[attacker.accountHeroId].AttackReceiveBody = body;
                    }

                }
                else
                {
                    HandleMonsterHitResult(body);
                }
            }
            else
            {
                HandleMonsterHitResult(body);
            }
        }
        else
        {
            // A skill hit is queued on the attacker's list only when the attacker is spawned and
            // the skill's SkillType is not 1. Every other case goes straight to
            // HandleMonsterSkillHitResult.
            PDHeroAttacker attacker = body.hitResult.attacker as PDHeroAttacker;
            if (HeroDataManager.ContainsKey(attacker.accountHeroId))
            {
                if (HeroManager.ContainsKey(attacker.accountHeroId))
                {
                    HeroSkill tempSkill = Config.instance.HeroSkillList.Find(delegate(HeroSkill a)
                        {
                            return a.HeroSkillId == body.hitResult.skillId;
                        });

                    if (tempSkill.SkillType == 1) //Self Skill
                    {
                        HandleMonsterSkillHitResult(body);
                    }
                    else
                    {
                        HeroManager[attacker.accountHeroId].SkillReceivedBodyList.Add(body);
                    }
                }
                else
                {
                    HandleMonsterSkillHitResult(body);
                }
            }
            else
            {
                HandleMonsterSkillHitResult(body);
            }
        }
    }

    /// <summary>
    /// Sets experience to the server total and shows the gained amount. Level-up runs only when the
    /// server level differs from the stored one, so the stat values are passed only then.
    /// </summary>
    public void ReceivePlayerExpAcquisitionEvent(SEBExpAcquisitionEventBody body)
    {
        Config.instance.SelectedPlayCharacter.Experience = body.exp;
        _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_021"], body.acquiredExp), 4, ToastPosition.Center);//경험치획득
        _view.gameUI.SetExperience();
        if (body.level != Config.instance.SelectedPlayCharacter.Level)
        {
            CharacterLevelUp(body.level, body.statPoint, body.statStamina, body.statStrength, body.statAgility, body.statIntelligence);
        }
    }
    #endregion

}

/*
 * Server event handlers and spawn routines for the in-game scene, kept in sync through shared
 * lookup tables keyed by id. HeroManager and MonsterManager map ids to live scene objects, while
 * HeroDataManager and MonsterDataManager hold the data those objects are built from. Creation
 * methods look up the data first, then instantiate a prefab (cached, pooled or loaded from a
 * bundle), register the object and add a marker on the map UI. Remote heroes and monsters are
 * created only near the local player in some locations, so the local player object must exist
 * before they can be spawned there. Drop objects are reconciled against AcquiredItemManager so
 * that drops already picked up are resolved as soon as they appear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ClientCommon;
using ClientCommon.PacketData;

public partial class InGameController : ViewController
{
    // 이벤트 리시버
    
    public void ReceiveEnemyAdd(ServerEventBody.SEBEnemyAddEventBody body)
    {
        // The check keeps EnemyIdList free of duplicates when the same enemy is added again.
        if(!Config.instance.SelectedPlayCharacter.EnemyIdList.Contains(body.addedEnemyId))
        {
            Config.instance.SelectedPlayCharacter.EnemyIdList.Add(body.addedEnemyId);
        }
        // Zero or a negative value means nothing is removed, so one event can add an enemy and
        // drop another at once.
        if(body.removedEnemyId > 0)
        {
            Config.instance.SelectedPlayCharacter.EnemyIdList.Remove(body.removedEnemyId);
        }
    }
    
    // 파티원 이벤트
    public void ReceivePartyMemberPlaceEnterEvent(ServerEventBody.SEBPartyMemberPlaceEnterEventBody body)
    {
        // Find is matched on AccountHeroId, so the event's memberId must already be in the party
        // list before the position and flag are set.
        PartyMember partyMember = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(pm => pm.AccountHeroId == body.memberId);
        // IsSamePlace marks the member as in the local player's place; the exit handler clears it
        // again.
        partyMember.IsSamePlace = true;
        partyMember.SetPosition(body.position);

        Debug.Log("Party Member Enter");
        // The marker is placed from the stored position set just above, not read straight from the
        // event body.
        _view.gameUI.CreatePartyMemberOnMap(partyMember.AccountHeroId, partyMember.position);
    }
    
    public void ReceivePartyMemberPlaceExitEvent(ServerEventBody.SEBPartyMemberPlaceExitEventBody body)
    {
        // Only the flag and the map marker change here; the member's last position is left as it
        // was.
        PartyMember partyMember = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(pm => pm.AccountHeroId == body.memberId);
        partyMember.IsSamePlace = false;
        
        Debug.Log("Party Member Exit");
        _view.gameUI.RemovePartyMemberOnMap(partyMember.AccountHeroId);
    }
    
    public void ReceivePartyMemberPositionChangedEvent(ServerEventBody.SEBPartyMemberPositionChangedEventBody body)
    {
        // The stored position is updated first, then the marker is moved to it, so the map always
        // shows the member's latest position.
        PartyMember partyMember = Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(pm => pm.AccountHeroId == body.memberId);
        partyMember.SetPosition(body.position);
        _view.gameUI.UpdatePartyMemberOnMap(partyMember.AccountHeroId, partyMember.position);
    }
    
    // 결투장 관련
    public void ReceiveArenaWinnerChangeEvent(ServerEventBody.SEBArenaWinnerChangeEventBody body)
    {
        // The old winner id is read before it is overwritten, so that hero's HUD can be redrawn
        // without the winner mark.
        int prevOwnerId = Config.instance.SelectedPlayCharacter.ArenaWinnerId;
        
        Config.instance.SelectedPlayCharacter.ArenaWinnerId = body.winnerId;

        // The previous winner may have left the scene; ContainsKey keeps the indexer from throwing
        // a KeyNotFoundException.
        if (HeroManager.ContainsKey(prevOwnerId))
        {
            HeroManager[prevOwnerId].UpdateHud();
        }

        // Every entry is scanned for the new winner, skipping null entries, so the new winner's
        // HUD is refreshed wherever it appears.
        foreach (var manager in heroManager)
        {
            if (manager.Value != null && manager.Value.AccountHeroData.AccountHeroId == body.winnerId)
            {
                manager.Value.UpdateHud();
            }
        }

        // Arena buff timing is cleared whenever the local player is not the winner, and the buff
        // list in the UI is redrawn from it.
        if (body.winnerId != PlayerId)
        {
            Config.instance.Arena.ClearBuffEndTime();
            _view.gameUI.UpdateBuffs();
        }
    }

    public void DisplayWinner(string sDescription, string sArgs)
    {
        // The description and its arguments go straight to the UI; no lookup happens here.
        _view.gameUI.DisplayEventSystemMessage(sDescription, sArgs);
    }

    public void ReceiveGuildBattlefieldWinnerChangeEvent(ServerEventBody.SEBGuildBattlefieldWinnerChangeEventBody body)
    {
    }

    public void DisplayBattlefieldWinner(string sGuildName)
    {
        // The localized template from the dictionary takes the guild name as its single format
        // argument.
        _view.gameUI.EventSystemMessage(string.Format(Config.instance.Dic["SYSTEM_NAME_0031"], sGuildName));
    }
    
    // 보스 레이드
    public void ReceiveBossAnnihilationFinishedEvent(ServerEventBody.SEBBossAnnihilationFinishedEventBody body)
    {
        // Only the finished flag is set; the event body carries nothing else this handler uses.
        Config.instance.BossAnnihilation.SetFinished(true);
    }
    
    public void ReceiveHeroGearEnchantLevelChangedEvent(ServerEventBody.SEBHeroGearEnchantLevelChangedEventBody body)
    {
        // The cached gear data is updated first, so a later rebuild of the equipment from
        // HeroDataManager uses the new enchant level.
        if (HeroDataManager.ContainsKey(body.accountHeroId))
        {
            PDAccountHeroGear[] equippedItemDatas = HeroDataManager[body.accountHeroId].EquippedGears;
            // Only the first entry whose equipped slot matches is changed, because the loop breaks
            // after it.
            for (int iTmp = 0; iTmp < equippedItemDatas.Length; iTmp++)
            {
                if (equippedItemDatas[iTmp].equippedGearSlotId == body.gearSlotId)
                {
                    equippedItemDatas[iTmp].enchantLevel = body.enchantLevel;
                    break;
                }
            }
        }

        // The visible model changes only if the hero is spawned; its data can still be updated
        // when it is not.
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].GetComponent<SwitchEquipment>().SetEquipmentMaterial(body.gearSlotId, body.enchantLevel);
        }
    }
    
    public void ReceiveMonsterTeleportEvent(ServerEventBody.SEBMonsterTeleportEventBody body)
    {
        // A teleport for a monster that is not spawned is ignored.
        if (MonsterManager.ContainsKey(body.monsterInstanceId))
        {
            CMonsterObject monster = MonsterManager[body.monsterInstanceId];

            // The server position is copied into a Unity Vector3 and applied together with the Y
            // rotation, skipping any normal movement.
            Vector3 position = new Vector3(body.position.x, body.position.y, body.position.z);

            monster.SetPositionByForce(position, body.rotationY);
        }
    }
    
    public void ReceiveCostumeChangedEvent(ServerEventBody.SEBCostumeChangedEventBody body)
    {
        // Both the spawned object and its data are needed, because the model is rebuilt from the
        // cached equipped gear.
        if(HeroManager.ContainsKey(body.accountHeroId) && HeroDataManager.ContainsKey(body.accountHeroId))
        {
            SwitchEquipment switchEquipment = HeroManager[body.accountHeroId].GetComponent<SwitchEquipment>();
            // The costume is shown only when its id is positive and it is visible; an id of 0 or a
            // hidden costume falls through to the plain-gear branch.
            if(body.costumeId > 0 && body.costumeVisible)
            {
                // The character index is set before the weapon and costume are applied, so they
                // resolve against the right character model.
                switchEquipment.SetCharacterIdx(HeroManager[body.accountHeroId].CharacterId);
                ChangeWeapon(switchEquipment, HeroDataManager[body.accountHeroId].EquippedGears);
                switchEquipment.SetCostume(body.costumeId, null);
            }
            else
            {
                // Init resets the model to its base gear, then the costume is removed and the
                // equipped gear is put back on.
                switchEquipment.Init(HeroManager[body.accountHeroId].CharacterId, HeroDataManager[body.accountHeroId].EquippedGears);
                switchEquipment.RemoveCostume();
                StartChangeEquipment(switchEquipment, HeroDataManager[body.accountHeroId].EquippedGears);
            }
        }
    }
    
    // 객체 생성관련
    public virtual void CreatePlayerObject(PDAccountHero myAccountHero)
	{
        // Any existing object named "Player" is destroyed first, so a repeat spawn replaces the
        // old avatar instead of adding a second one.
        Debug.Log("Create Player :: " + myAccountHero.accountHeroId);
        if (GameObject.Find("Player") != null)
        {
            Debug.Log("Remove");
            Destroy(GameObject.Find("Player"));
        }

        // The raw hero data is stored on FieldOfHonor before the model is built.
        Config.instance.FieldOfHonor.MyAccountHero = myAccountHero;

        // The prefab path is built from the character id, for example CharacterId 2 gives
        // "Avatar/Player02".
        GameObject player = Resources.Load<GameObject>("Avatar/Player0" + Config.instance.SelectedPlayCharacter.CharacterId);
        Debug.Log("Create Position :: " + new Vector3(myAccountHero.position.x, myAccountHero.position.y, myAccountHero.position.z));
        // The spawn point is corrected by AdjustDestinationPoint, which also takes the flying
        // state, and only Y rotation from the server is used.
        player = Instantiate(player, AdjustDestinationPoint(new Vector3(myAccountHero.position.x, myAccountHero.position.y, myAccountHero.position.z), Config.instance.SelectedPlayCharacter.IsFlying), Quaternion.Euler(0, myAccountHero.rotationY, 0)) as GameObject;
        player.name = "Player";
        // The tag stays "Untagged" until setup is done and is set to "Player" near the end, so tag
        // lookups made during setup do not match this object.
        player.tag = "Untagged";

        Character character = Config.instance.SelectedPlayCharacter;
        // Goods buffs are cleared and battle power is saved before the buff UI is redrawn, so the
        // UI starts from the reset state.
        character.ClearGoodsBuffs();
        _view.gameUI.SaveCurrentBattlePower();
        _view.gameUI.UpdateBuffs();
        
        character.Hp = myAccountHero.hp;
        // HpBar is set to the same value as Hp, so the bar starts without a leftover gap.
        character.HpBar = myAccountHero.hp;
        character.Fp = myAccountHero.fp;

        if (character.InDungeonInfo.Location == PlayerLocation.Region)
        {
            // In a Region the difficulty is the number after the first underscore in the scene
            // name, for example "X_3" gives 3; a name with no underscore throws on the index.
            character.InDungeonInfo.DungeonDifficultyLevel = int.Parse(_view.gameObject.scene.name.Split('_')[1]);
        }

        _view.gameUI.SetFP();
        
        PlayerId = Config.instance.SelectedPlayCharacter.CharacterAccountId;

        if (_view != null && _view.gameObject != null)
        {
            // The scene name decides the continent: a single word gives 0, and two parts give the
            // number after the underscore, for example "X_4" gives 4; names with three or more
            // parts leave ContinentId unchanged.
            string[] words = _view.gameObject.scene.name.Split('_');
            if (words.Length == 1) // 마을
            {
                character.ContinentId = 0;
            }
            else if (words.Length == 2) // 필드
            {
                character.ContinentId = int.Parse(words[1]); // 필드일때 숫자가 붙음
            }
        }

        // The opened continent only ever moves up, for example from 2 to 4 when entering continent
        // 4; entering a lower one changes nothing.
        if (character.OpenedContinentId < character.ContinentId)
        {
            // 개방 업데이트
            character.UpdateOpenContinent(character.ContinentId);
        }

        CPlayerObject playerObj = player.GetComponent<CPlayerObject>();
        playerObj.Id = character.CharacterAccountId;
        // The component gets its own AccountHero built from the same packet, separate from the one
        // stored in HeroDataManager below.
        playerObj.SetPlayer(new AccountHero(myAccountHero));
        // Old effects are removed before the server's abnormal states are applied again, so they
        // are not stacked.
        playerObj.RemoveEffect();

        // 이펙트
        if (myAccountHero.abnormalStateEffects != null && myAccountHero.abnormalStateEffects.Length != 0)
        {
            for (int i = 0; i < myAccountHero.abnormalStateEffects.Length; i++)
            {
                // The state definition is taken from the first hero skill whose AbnormalState id
                // matches the server's id.
                AbnormalState abnormalState = Config.instance.HeroSkillList.Find(
                        a => a.AbnormalState != null && a.AbnormalState.AbnormalStateId == myAccountHero.abnormalStateEffects[i].abnormalStateId)
                    .AbnormalState;
                Debug.Log("Abnormal State :: " + abnormalState.AbnormalStateId);
                
                // Ids 8, 9 and 10 are replayed as buff skills on the player control, with
                // arguments 2, 9 and 10; every other id is added as an abnormal state with its
                // instance id, skill level and skill id.
                if (myAccountHero.abnormalStateEffects[i].abnormalStateId == 8)
                {
                    playerObj.playerControl.UseBuffSkill(true, 2);
                }
                else if (myAccountHero.abnormalStateEffects[i].abnormalStateId == 9)
                {
                    playerObj.playerControl.UseBuffSkill(true, 9);
                }
                else if (myAccountHero.abnormalStateEffects[i].abnormalStateId == 10)
                {
                    playerObj.playerControl.UseBuffSkill(true, 10);
                }
                else
                {
                    playerObj.AddAbnormalState(abnormalState, myAccountHero.abnormalStateEffects[i].instanceId, myAccountHero.abnormalStateEffects[i].skillLevel, myAccountHero.abnormalStateEffects[i].skillId, 0);
                }
            }
        }

        SwitchEquipment switchEquipment = player.GetComponent<SwitchEquipment>();
        // The broom is set up hidden with the server's mount tier before the costume or gear is
        // applied.
        switchEquipment.SetBroom(false, myAccountHero.mountTier);
        // The same rule as the costume event: a positive, visible costume replaces the gear look;
        // otherwise each equipped piece is applied by slot with its gear id and enchant level.
        if (Config.instance.SelectedPlayCharacter.CostumeId > 0 && Config.instance.SelectedPlayCharacter.CostumeVisible)
        {
            switchEquipment.SetCharacterIdx(character.CharacterId);
            switchEquipment.SetCostume(Config.instance.SelectedPlayCharacter.CostumeId,
                Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
        }
        else
        {
            switchEquipment.Init(character.CharacterId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
            switchEquipment.RemoveCostume();
            for (int iTmp = 0; iTmp < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; iTmp++)
            {
                EquippedHeroGear equippedItemData = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[iTmp];
                switchEquipment.ChangeEquipment(equippedItemData.SlotId, equippedItemData.HeroGear.GearId, equippedItemData.HeroGear.EnchantLevel);
            }
        }

        // Add throws if the id is already registered, while the data table below is added to or
        // overwritten, so old data never blocks a respawn.
        HeroManager.Add(myAccountHero.accountHeroId, playerObj);
        if (!HeroDataManager.ContainsKey(myAccountHero.accountHeroId))
        {
            HeroDataManager.Add(myAccountHero.accountHeroId, new AccountHero(myAccountHero));
        }
        else
        {
            HeroDataManager[myAccountHero.accountHeroId] = new AccountHero(myAccountHero);
        }

        // The portal adjustment runs after registration and before the map marker, so the marker
        // uses the final, adjusted position.
        AdjustHeroPositionToPortal(playerObj);
        player.tag = "Player";

        // A player without a guild gets an empty guild name on the HUD instead of null.
        var guildName = character.Guild != null ? character.Guild.Name : string.Empty;
        playerObj.SetHUD(character.ColoredName, character.FameId, character.FameTitle, character.Tradition, guildName, character.AchieveId, character.AchieveTitle, character.FullMoonBuffId);

        _view.gameUI.SetHP();
        _view.gameUI.SetFP();
        // The map marker gets the final position and Y angle, read back from the transform after
        // all adjustments.
        _view.gameUI.CreatePlayerOnMap(playerObj.transform.position, playerObj.transform.eulerAngles.y);
	}
	
	/// <summary>
	/// Returns true only when an async creation is started; a missing packet, unknown data, a
	/// pending duplicate or a hero out of range gives false.
	/// </summary>
	public virtual bool CreateUserObject(PDAccountHero hero)
	{
		if (hero == null) {
			return false;
		}

		// The hero must already be in HeroDataManager; the packet only supplies the id to look up.
		if (!HeroDataManager.ContainsKey(hero.accountHeroId)) {
			return false;
		}

		AccountHero createHero = HeroDataManager[hero.accountHeroId];

		// Outside Region and Town, heroes are created with no range check.
		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region &&
			Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Town) {
            // DicAccountAsyn is filled before the coroutine starts, so a second request for the
            // same hero returns false while one is already recorded.
            if (DicAccountAsyn.ContainsKey(createHero.AccountHeroId)) {
                return false;
            } else {
                DicAccountAsyn.Add(createHero.AccountHeroId, 0);
                _view.StartCoroutine(CreateUserAsync(createHero));
                return true;
            }
		} else {
			// In Region and Town the hero must pass its own CanCreateUser check against the
			// player's position and also lie within the culling distance.
			if (FindPlayer() != null && createHero.CanCreateUser(FindPlayer().transform.position)) {
				Vector3 pos = new Vector3 (createHero.Position.x, createHero.Position.y, createHero.Position.z);

				// Squared distances are compared to skip a square root, for example a cull
				// distance of 30 gives a limit of 900, so a hero 25 units away (625) passes.
				if (FindPlayer() != null && (FindPlayer().transform.position - pos).sqrMagnitude < Mathf.Pow (_view.GetCullDistance (2), 2.0f)) {
	                if (DicAccountAsyn.ContainsKey(createHero.AccountHeroId)) {
	                    return false;
	                }
	                else {
	                    DicAccountAsyn.Add(createHero.AccountHeroId, 0);
	                    _view.StartCoroutine(CreateUserAsync(createHero));
	                    return true;
	                }
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns true when a monster object is created; a missing packet, unknown data, no local
	/// player or a Region monster out of range gives false.
	/// </summary>
	public virtual bool CreateMonster(PDMonsterInstance monster)
	{
		if (monster == null) {
			return false;
		}

		if (!MonsterDataManager.ContainsKey(monster.instanceId)) {
			return false;
		}

		Mob createMob = MonsterDataManager[monster.instanceId];

        if (FindPlayer() == null)
        {
            return false;
        }
        
		// CanCreateUser only rules out monsters in a Region; in other locations a failed range
		// check is ignored.
		if (!createMob.CanCreateUser(FindPlayer().transform.position) &&
			Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region) {
			return false;
		}

        GameObject monsterResource = null;
        // Prefabs are cached by character id and cached only when the load succeeds, so a failed
        // load is tried again next time.
        if (MonsterResManager.ContainsKey(createMob.MonsterCharacterId))
        {
            monsterResource = MonsterResManager[createMob.MonsterCharacterId];
        }
        else
        {
            // The "000#" format pads the id to four digits, for example 12 gives "mon_0012" and
            // 1234 gives "mon_1234".
            monsterResource = Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + createMob.MonsterCharacterId.ToString("000#"));
            if (monsterResource != null)
            {
                MonsterResManager.Add(createMob.MonsterCharacterId, monsterResource);
            }
        }

		// Outside a Region the monster is built here right away, at its current position, with no
		// distance check.
		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region) {
            GameObject mocObj = Instantiate(monsterResource, new Vector3(createMob.Position.x, createMob.Position.y, createMob.Position.z), Quaternion.Euler (0, monster.rotationY, 0)) as GameObject;
			mocObj.name = createMob.InstanceId.ToString ();
			CMonsterObject monsterObj = mocObj.GetComponent<CMonsterObject> ();

			Monster monsterDataInfo = Config.instance.MonsterList.Find(a => a.MonsterId == createMob.MonsterId);
			// Monsters marked knockback-immune get no obstacle avoidance on their NavMeshAgent, so
			// other agents do not push them aside.
			if (monsterDataInfo != null && monsterDataInfo.KnockBackImmune == true)
				mocObj.GetComponent<NavMeshAgent>().obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;

			// The object is registered before Init, and Init gets the spawn position and rotation
			// apart from the current position used to place it.
			MonsterManager.Add (createMob.InstanceId, monsterObj);

			monsterObj.Init (createMob, monster.spawnedPosition.x, monster.spawnedPosition.y, monster.spawnedPosition.z, monster.spawnedRotationY);
            _view.gameUI.CreateMonsterOnMap(monster.instanceId, monsterObj.transform.position);
            UpdateMonsterCount();
			return true;
		} else {
			// In a Region the monster is built only within the culling distance and only if it is
			// neither queued in CreateMonsterList nor already spawned.
			Vector3 pos = new Vector3 (createMob.Position.x, createMob.Position.y, createMob.Position.z);
			if (FindPlayer() != null) {
				if ((FindPlayer().transform.position - pos).sqrMagnitude < Mathf.Pow(_view.GetCullDistance (2), 2.0f) &&
					!CreateMonsterList.Contains(createMob.InstanceId) && !MonsterManager.ContainsKey (createMob.InstanceId)) {
					CreateMonsterByData (createMob, monster.spawnedPosition.x, monster.spawnedPosition.y, monster.spawnedPosition.z, monster.spawnedRotationY);
                    UpdateMonsterCount();
					return true;
				} else {
					// If creation does not happen, any queue entry for this monster is dropped, so
					// a later call starts from a clean state.
					if (CreateMonsterList.Contains(createMob.InstanceId))
						CreateMonsterList.Remove(createMob.InstanceId);
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Builds a monster from cached data; the spawn coordinates default to zero when left out.
	/// </summary>
	public virtual void CreateMonsterByData(Mob monster, float fSpawnedPositionX = 0f, float fSpawnedPositionY = 0f, float fSpawnedPositionZ = 0f, float fSpawnedRotationY = 0f)
	{
		if (monster == null) {
			return;
		}

		// An already spawned instance is skipped, so repeat calls do not add a second object under
		// the same id.
		if (MonsterManager.ContainsKey (monster.InstanceId)) {
			return;
		}

        GameObject monsterResource = null;
        if (MonsterResManager.ContainsKey(monster.MonsterCharacterId))
        {
            monsterResource = MonsterResManager[monster.MonsterCharacterId];
        }
        else
        {
            monsterResource = Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + monster.MonsterCharacterId.ToString("000#"));
            // Unlike CreateMonster, the loaded prefab goes through FixEditorShader before it is
            // cached, so cached copies are already corrected.
            EditorShaderFixer.FixEditorShader(monsterResource);
            if (monsterResource != null)
            {
                MonsterResManager.Add(monster.MonsterCharacterId, monsterResource);
            }
        }

        // The object is placed at the current position and rotation; the spawn values are passed
        // to Init on their own.
        GameObject mocObj = Instantiate(monsterResource,
            new Vector3(monster.Position.x, monster.Position.y, monster.Position.z),
            Quaternion.Euler(0, monster.RotationY, 0)) as GameObject;
        mocObj.name = monster.InstanceId.ToString();
        
        CMonsterObject monsterObj = mocObj.GetComponent<CMonsterObject>();
        Monster monsterDataInfo = Config.instance.MonsterList.Find(a => a.MonsterId == monster.MonsterId);
        if (monsterDataInfo != null && monsterDataInfo.KnockBackImmune == true)
            mocObj.GetComponent<NavMeshAgent>().obstacleAvoidanceType =
                ObstacleAvoidanceType.NoObstacleAvoidance;
        MonsterManager.Add(monster.InstanceId, monsterObj);

        monsterObj.Init(monster, fSpawnedPositionX, fSpawnedPositionY, fSpawnedPositionZ, fSpawnedRotationY);
        _view.gameUI.CreateMonsterOnMap(monster.InstanceId, monsterObj.transform.position);

		UpdateMonsterCount();
	}

    public virtual void RemoveMonsterInScene(long lnInstanceId)
    {
        // The id must be in MonsterManager, because the indexer throws a KeyNotFoundException
        // otherwise; the object, its entry and its map marker are removed together.
        Destroy(MonsterManager[lnInstanceId].gameObject);
        
        MonsterManager.Remove(lnInstanceId);
        
        _view.gameUI.RemoveMonsterOnMap(lnInstanceId);
    }
    
    // 드랍
    public void DisplayAcquiredToast(DropObject dropObject)
    {
        // The drop type decides the message: gear and items use one template with the name, and
        // gold uses another with the amount.
        switch (dropObject.type)
        {
            case (int)DropObjectType.HeroGear: // 장비
                // A temporary HeroGear is built from the gear id and grade only to get its display
                // name, which is given a leading space.
                HeroGear wGear = new HeroGear() { GearId = dropObject.eq_gearId, Grade = dropObject.eq_grade };
                _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_012"], " " + wGear.ItemName), (int)UIEffectColor.Normal, ToastPosition.Top);
                break;
            case (int)DropObjectType.Item: // 아템
                _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_012"], Config.instance.ItemList.Find(a => a.ItemId == dropObject.itemId).Name), (int)UIEffectColor.Normal, ToastPosition.Top);
                break;
            case (int)DropObjectType.Gold: // 골드
                // A gold drop of 0 gives neither a sound nor a toast.
                if (dropObject.gold != 0)
                {
                    FindPlayer().PlayGetItemSound();
                    _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_051"], dropObject.gold.ToString()), (int)UIEffectColor.Normal, ToastPosition.Top);
                }
                break;
            default:
                break;
        }
    }
    
    public void CreateDropItem(PDDropObject dropObject)
    {
        // The item table's grade overrides the packet's gear grade when the item id is found; the
        // grade then picks the glow effect prefab.
        Item itemInfo = Config.instance.ItemList.Find(a => a.ItemId == dropObject.itemId);
        int nGrade = dropObject.eq_grade;
        if (itemInfo != null)
        {
            nGrade = itemInfo.Grade;
        }

        //아이템 타입에 따라 오브젝트를 분리해서 생성 하자...
        switch (dropObject.type)
        {
            case (int)DropObjectType.HeroGear: // 장비
                {
                    // The model is taken from the pool by gear id divided by 1000, for example
                    // gear 5003 gives "DropItem/Item_1_05".
                    Transform gearTransform =
                        _view.PopObjectInPoolResources("DropItem/Item_1_" + (dropObject.eq_gearId / 1000).ToString("0#"),
                            new Vector3(dropObject.position.x, dropObject.position.y, dropObject.position.z),
                            Quaternion.identity);
                    //방패는 뒤집어야 된다.
                    if ((dropObject.eq_gearId / 1000) == (int)EquipmentType.Shield)
                    {
                        // Gears whose type number equals Shield are turned 180 degrees around Z.
                        gearTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    }
                    DropObject wGear = new DropObject(dropObject);
                    // The effect is parented to the item, so the two move together and are tied to
                    // the same drop; grade 3, for example, gives "mflyff_dropEffect_03".
                    Transform effectTransform = _view.PopObjectInPoolResources("DropItem/mflyff_dropEffect_" + nGrade.ToString("0#"), new Vector3(dropObject.position.x, dropObject.position.y, dropObject.position.z), Quaternion.identity);
                    effectTransform.SetParent(gearTransform);
                    ItemObject gearObj = gearTransform.GetComponent<ItemObject>();
                    gearObj.SetDropObject(wGear, effectTransform);
                    
                    // A sound plays for gear of grade 4 or above, using the packet's grade instead
                    // of the item-table grade used for the effect.
                    if((new HeroGear(){GearId = dropObject.eq_gearId, Grade = dropObject.eq_grade}).Grade >= 4)
                        FindPlayer().PlayDropUniqueItemSound();

                    // An id already in AcquiredItemManager is consumed here instead of being
                    // registered: the owner's object runs Init with the local player's object, and
                    // anyone else's is killed.
                    if (AcquiredItemManager.Contains(dropObject.id))
                    {
                        AcquiredItemManager.Remove(dropObject.id);
                        if (dropObject.ownerId == PlayerId)
                        {
                            gearObj.Init(HeroManager[PlayerId].gameObject);
                        }
                        else
                        {
                            gearObj.Kill();
                        }
                    }
                    else
                    {
                        ItemManager.Add(dropObject.id, gearObj);
                    }
                }
                break;
            case (int)DropObjectType.Item: // 아템
                {
                    const int CDInvenTabSizeItem = 1000;
                    // The item id splits into a category (id / 1000) and a local number (id %
                    // 1000), for example 4013 gives category 4 and number 13.
                    int type = dropObject.itemId / CDInvenTabSizeItem;
                    int nTmp = dropObject.itemId % CDInvenTabSizeItem;
                    switch (type)
                    {
                        case (int)ItemCategory.Recipe:
                            // Recipes cycle through six models numbered 1 to 6, for example 13
                            // gives 1 and 12 gives 6; every other category uses model 01.
                            if (nTmp % 6 == 0)
                                nTmp = 6;
                            else
                                nTmp %= 6;
                            break;
                        default:
                            nTmp = 1;
                            break;
                    }
                    string g = "DropItem/Item_2_" + type + "_" + nTmp.ToString("0#");
                    Transform itemTransform = _view.PopObjectInPoolResources(g, new Vector3(dropObject.position.x, dropObject.position.y, dropObject.position.z), Quaternion.identity);
                    // If the pool has no object at the built path, the model at
                    // "DropItem/Item_1_14" is used.
                    if (itemTransform == null)
                    {
                        g = "DropItem/Item_1_14";
                        itemTransform = _view.PopObjectInPoolResources(g, new Vector3(dropObject.position.x, dropObject.position.y, dropObject.position.z), Quaternion.identity);
                    }
                    DropObject wItem = new DropObject(dropObject);
                    Transform effectTransform = _view.PopObjectInPoolResources("DropItem/mflyff_dropEffect_" + nGrade.ToString("0#"), new Vector3(dropObject.position.x, dropObject.position.y, dropObject.position.z), Quaternion.identity);
                    effectTransform.SetParent(itemTransform);
                    ItemObject itemObj = itemTransform.GetComponent<ItemObject>();
                    itemObj.SetDropObject(wItem, effectTransform);

                    if (AcquiredItemManager.Contains(dropObject.id))
                    {
                        AcquiredItemManager.Remove(dropObject.id);
                        if (dropObject.ownerId == PlayerId)
                        {
                            itemObj.Init(HeroManager[PlayerId].gameObject);
                        }
                        else
                        {
                            itemObj.Kill();
                        }
                    }
                    else
                    {
                        ItemManager.Add(dropObject.id, itemObj);
                    }
                }
                break;
            case (int)DropObjectType.Gold: // 골드
                {
                    // Gold always uses one model and gets no grade effect, so a null effect is
                    // passed.
                    Transform gearTransform =
                        _view.PopObjectInPoolResources("DropItem/Item_3_00",
                            new Vector3(dropObject.position.x, dropObject.position.y, dropObject.position.z),
                            Quaternion.identity);
                    DropObject wGold = new DropObject(dropObject);
                    ItemObject goldObj = gearTransform.GetComponent<ItemObject>();
                    goldObj.SetDropObject(wGold, null);

                    // The same rule as gear and items: a drop already acquired is finished now,
                    // and any other drop waits in ItemManager.
                    if (AcquiredItemManager.Contains(dropObject.id))
                    {
                        AcquiredItemManager.Remove(dropObject.id);
                        if (dropObject.ownerId == PlayerId)
                        {
                            goldObj.Init(HeroManager[PlayerId].gameObject);
                        }
                        else
                        {
                            goldObj.Kill();
                        }
                    }
                    else
                    {
                        ItemManager.Add(dropObject.id, goldObj);
                    }
                }
                break;
        }
    }
    
    // NPC
    public IEnumerator CreateNpcAsync(Npc npc)
    {
        // The coroutine ends with a warning on a null NPC instead of throwing.
        if (npc == null)
        {
            Debug.LogWarning("Npc is null.");
            yield break;
        }

        // The NPC prefab is loaded async by id padded to four digits, with "npc_0002" used if the
        // first load gives no asset.
        AssetBundleRequest req = Config.instance.GetAssetBundleFromDic("npc").LoadAssetAsync<GameObject>("npc_" + npc.NpcId.ToString("000#"));
        yield return req;
        if (req.asset == null)
        {
            req = Config.instance.GetAssetBundleFromDic("npc").LoadAssetAsync<GameObject>("npc_0002");
            yield return req;
        }
        // The agent is turned off on the loaded asset, so the new copy starts with it off; it is
        // turned on only after the transform reaches the NPC's position and rotation.
        if(req.asset != null)
        {
            (req.asset as GameObject).GetComponent<NavMeshAgent>().enabled = false;
        
            GameObject npcObj = Instantiate((GameObject)req.asset);
            NavMeshAgent npcNav = npcObj.GetComponent<NavMeshAgent>();
            Transform trnfNpc = npcObj.transform;
            trnfNpc.position = new Vector3(npc.XPosition, npc.YPosition, npc.ZPosition);
            trnfNpc.eulerAngles = new Vector3(0, npc.YRotation, 0);
            trnfNpc.name = "npc_" + npc.NpcId.ToString("000#");
            npcNav.enabled = true;
            
            // The map marker uses the final position; the third argument is always false here.
            _view.gameUI.CreateNpcOnMap(npc.NpcId, trnfNpc.position, false);
        }
    }
    
    /// <summary>
    /// A synchronous version of CreateNpcAsync, using the same fallback prefab and the same naming.
    /// </summary>
    public void CreateNpc(Npc npc)
    {
        if (npc == null)
        {
            Debug.LogWarning("Npc is null.");
            return;
        }
        
        GameObject source = Config.instance.LoadBundleAsset<GameObject>("npc", "npc_" + npc.NpcId.ToString("000#"));
        if (source == null)
        {
            source = Config.instance.LoadBundleAsset<GameObject>("npc", "npc_0002");
        }
        if (source != null)
        {
            // The shader fix is applied to the loaded source before instantiating, so the copy
            // gets the corrected materials.
            EditorShaderFixer.FixEditorShader(source);
            GameObject npcObj = Instantiate(source);
            NavMeshAgent npcNav = npcObj.GetComponent<NavMeshAgent>();
            // Here the agent is turned off on the copy rather than the source, so the source asset
            // is left unchanged.
            npcNav.enabled = false;
        
            Transform trnfNpc = npcObj.transform;
            trnfNpc.position = new Vector3(npc.XPosition, npc.YPosition, npc.ZPosition);
            trnfNpc.eulerAngles = new Vector3(0, npc.YRotation, 0);
            trnfNpc.name = "npc_" + npc.NpcId.ToString("000#");
            // The agent is turned back on only once position and rotation are set, so it starts
            // from the NPC's own spot.
            npcNav.enabled = true;
            
            _view.gameUI.CreateNpcOnMap(npc.NpcId, trnfNpc.position, false);
        }
    }
}

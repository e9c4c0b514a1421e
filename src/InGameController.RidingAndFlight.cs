/*
 * Applies server responses and broadcast events to the client: monster kills and quest counts,
 * reflected damage on heroes and monsters, monster HP restoration, same-map teleport, drops, pet
 * riding and pet participation, the flight phases, flight FP drain, mount tier, monster casts and
 * PK points. Each handler writes to two separate layers. One is the data records
 * (heroDataManager/HeroDataManager, MonsterDataManager, and Config.instance.SelectedPlayCharacter
 * for the local player). The other is the scene objects (HeroManager, MonsterManager,
 * ItemManager), after which _view.gameUI is refreshed. Responses drive the local player, and the
 * matching ...Event methods apply the same change to any hero by id.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class InGameController : ViewController
{
    /// <summary>
    /// Counts a kill by the local player toward the main quest, the daily quest round and the
    /// suppression quest display. It then bumps the battle statistics: either the boss counter or
    /// the normal counter, never both, and in every case the daily kill counter.
    /// </summary>
    public virtual void ReceivePlayerMonsterKillEvent (SEBMonsterKillEventBody body)
    {
        // Skipped when MainQuest is null, so a missing main quest does not stop the daily quest
        // and statistics updates below.
        if (Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            Config.instance.SelectedPlayCharacter.MainQuest.UpdateQuestMonster (body.monsterId);
        }
        
        // The kill date is passed along with the monster id here, while the party-member handler
        // below passes only the id.
        Config.instance.SelectedPlayCharacter.UpdateDailyQuestRound(body.date, body.monsterId);
        _view.gameUI.UpdateDailyQuest();
        _view.gameUI.UpdateSupressionQuest();

        // AccountBattleStatistics 
        if (body.isBoss)
        {
            Config.instance.SelectedPlayCharacter.AddBossMonsterKillCount();   //몬스터 처치 수
        }
        else {
            Config.instance.SelectedPlayCharacter.AddMonsterkillCount();   //몬스터 처치 수
        }      
        Config.instance.SelectedPlayCharacter.AddDailyMonsterKillCount();
    }

    //파티원들의 킬은 Quest 카운팅만 시켜주자.
    public virtual void ReceivePartyMemberMonsterKillEvent(SEBPartyMemberMonsterKillEventBody body)
    {
        if (Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            Config.instance.SelectedPlayCharacter.MainQuest.UpdateQuestMonster(body.monsterid);
        }
        
        // Uses the overload without a date, so the round is updated from the monster id alone.
        Config.instance.SelectedPlayCharacter.UpdateDailyQuestRound(body.monsterid);
        _view.gameUI.UpdateDailyQuest();
        _view.gameUI.UpdateSupressionQuest();
    }

    /// <summary>
    /// Applies a reflected-damage hit to a hero. The cached last HP is stored first for any known
    /// hero. The local player and other heroes then take separate branches, and each chooses
    /// between a death path (hp &lt;= 0) and a damage path. For other heroes the data-side HP and
    /// target HP bars are refreshed after the scene work, except in FieldOfHonor, which uses its
    /// own update and returns early.
    /// </summary>
    public void ReceiveHeroReflectionHitEvent(SEBHeroReflectionDamageHitEventBody body)
    {
        // m_nLastHP is set before any branching so the scene object holds the server HP even when
        // a later step returns early.
        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            HeroManager[body.accountHeroId].m_nLastHP = body.hp;
        }

        // Local player branch: both the Config character and the scene object are updated, and the
        // damage is shown as ATTACKED text at the player's position.
        if (body.accountHeroId == PlayerId)
        {
            CPlayerObject player = HeroManager[body.accountHeroId];
            _view.gameUI.PlayerDisplayHUDText(player.transform.position, "ATTACKED", body.damage.ToString());

            ((InGame)Inst.ControlledView).PlayCommonEffect("mflyff_PlayerHitDefault", player.transform.position + Vector3.up, Quaternion.identity, 3f);

            // Death path: Hp and HpBar are forced to 0 here, rather than reduced by hpDamage as in
            // the non-lethal branch.
            if (body.hp <= 0)
            {
                Config.instance.SelectedPlayCharacter.Hp = 0;
                Config.instance.SelectedPlayCharacter.HpBar = 0;

                // ### 아이템 세트 효과 라이딩 버프 관련 처리 (180824)
                {
                    // Dying ends riding in three places: the Config flag, MyAccountHero, and the
                    // scene player's data. The pet is then dismounted and the ride button reset,
                    // so no riding state carries into the dead state.
                    Config.instance.SelectedPlayCharacter.IsRiding = false;

                    Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateRiding(false);

                    {
                        FindPlayer().AccountHeroData.UpdateRiding(false);
                        FindPlayer().EndRidePet();
                        _view.gameUI.UpdateRidePetButton(false);
                    }
                }

                _view.gameUI.SetHP();

                // Dead is set on both the PlayerControl component and the player object, and the
                // tag change further down marks the same object a third way.
                player.GetComponent<PlayerControl>().Dead = true;
                player.PlayDeadSound();
                player.Dead = true;

                // 죽었을 때 스킬 이펙트 제거
                player.RemoveEffect();

                // sDeadBy stays empty when the killer is a monster no longer in MonsterManager,
                // and the dead popup then opens with an empty name.
                string sDeadBy = string.Empty;
                // The killer type field decides which packet subclass body.killer is cast to; a
                // hero killer supplies its name directly.
                if (body.killer.type == (int)KillerType.Hero)
                {
                    PDHeroKiller killer = body.killer as PDHeroKiller;
                    sDeadBy = killer.name;

                    //Field Of Honor  Team Battle는 메시지 관리
                    if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena ||
                       Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField ||
                       Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField )
                    {
                        CPlayerObject player1 = HeroManager[killer.accountHeroId];
                        player1.ContinuousKillCount++;

                        // The killer's streak is counted on its scene object and announced at
                        // every multiple of 10 (the 10th, 20th, 30th consecutive kill). The text
                        // comes from a localized format string filled with the killer's name and
                        // count, and the victim's own streak is reset to 0.
                        if (player1.ContinuousKillCount % 10 == 0)
                        {
                            // # n 연속 킬 보상
                            _view.gameUI.EventSystemMessage (string.Format(Config.instance.Dic["SYSTEM_NAME_0039"],
                                    killer.name, player1.ContinuousKillCount));
                        }

                        player.ContinuousKillCount = 0;
                    }
                }
                else
                {
                    // The as-cast yields null when the killer is not a PDMonsterKiller, which the
                    // null check on the next line covers.
                    PDMonsterKiller killer = body.killer as PDMonsterKiller;
                    if(killer!=null && MonsterManager.ContainsKey(killer.instanceId))
                    {
                        sDeadBy = MonsterManager[killer.instanceId].MobData.Name;
                    }                    
                }

                player.tag = "Dead";

                _view.gameUI.OpenDeadPopup(sDeadBy);
            }
            else
            {
                // Non-lethal hit: Hp takes the server value, but HpBar is reduced by hpDamage. For
                // example, HpBar 500 with hpDamage 120 leaves 380.
                Config.instance.SelectedPlayCharacter.Hp = body.hp;
                Config.instance.SelectedPlayCharacter.HpBar -= body.hpDamage;
                _view.gameUI.SetHP();
                player.AddDamage(0, 0, 0);
            }
        }
        else
        {
            // Other heroes: nothing in the scene changes unless the hero is in HeroManager, but
            // the data-side HP update further down runs either way.
            if (HeroManager.ContainsKey(body.accountHeroId))
            {
                CPlayerObject player = HeroManager[body.accountHeroId];
                ((InGame)Inst.ControlledView).PlayCommonEffect("mflyff_PlayerHitDefault", player.transform.position + Vector3.up, Quaternion.identity, 3f);
                // The ATTACK number appears only when the attacker is a character whose account
                // hero id is the local player's, so only hits the player caused are labelled.
                if (body.attacker.type == (int)HeroType.Character && ((PDHeroAttacker)body.attacker).accountHeroId == PlayerId)
                {
                    _view.gameUI.DisplayHUDText(player.transform.position, "ATTACK", body.damage.ToString());
                }
                // Another hero's death: the pet is dismounted, the animator's dead flag set and
                // the object tagged Dead. This mirrors the local-player death path without the
                // popup or the Config updates.
                if (body.hp <= 0)
                {
                    player.EndRidePet();

                    player.PlayDeadSound();
                    player.Dead = true;
                    player.GetComponent<Animator>().SetBool("dead", true);
                    player.tag = "Dead";

                    player.RemoveEffect();

                    // 캐릭터가 죽었을 때 잠들어있으면 잠을 깨도록
                    if(Location == PlayerLocation.GouthanMine)
                    {
                        player.SleepCollect();
                    }

                    if (body.killer.type == (int)KillerType.Hero)
                    {
                        PDHeroKiller killer = body.killer as PDHeroKiller;
                        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena ||
                                Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField ||
                                Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField)
                            {
                                CPlayerObject player1 = HeroManager[killer.accountHeroId];
                                player1.ContinuousKillCount++;

                                if (player1.ContinuousKillCount % 10 == 0)
                                {
                                    // # n 연속 킬 보상
                                    _view.gameUI.EventSystemMessage(string.Format(Config.instance.Dic["SYSTEM_NAME_0039"],
                                            killer.name, player1.ContinuousKillCount));
                                }

                                player.ContinuousKillCount = 0;
                            }

                        // 플레이어 기여도
                        int returnCode = ((PDHeroKiller)body.killer).accountHeroId;
                        // returnCode holds the hero killer's account id here. OnPlayerKillUser
                        // fires only when that id is the local player's and a handler is attached,
                        // since invoking an unset delegate would throw.
                        if (returnCode == PlayerId && OnPlayerKillUser != null )
                        {
                            Debug.Log("플레이어 킬");
                            OnPlayerKillUser();
                        }

                    }
                }
                else
                {
                    player.AddDamage(0, 0, 0);
                }
            }


            // Q_Field Of armor 진행중에 입장 인벤토리를 열면 튕긴다. 이유는 대상체정보ui 어레이 오류인데, 일단 분기로 처리.
            if (_location == PlayerLocation.FieldOfHonor)
            {
                // In FieldOfHonor the HP is applied through the scene object's AccountHeroData and
                // the method returns, so the HeroDataManager update below is skipped for that
                // location.
                if (HeroManager.ContainsKey(body.accountHeroId))
                {
                    CPlayerObject player = HeroManager[body.accountHeroId];
                    player.AccountHeroData.UpdateHeroHP(body.hp);
                    // HpBar is reduced by hpDamage while the HP itself takes the absolute server
                    // value, the same split as for the local player.
                    player.AccountHeroData.HpBar -= body.hpDamage;
                   
                    _view.gameUI.UpdateTargetHp(body.accountHeroId, 0, player.AccountHeroData.TotalLevel, player.AccountHeroData.HpBar, player.AccountHeroData.MaxHp);
                }

                return;
            }

            if (HeroDataManager.ContainsKey(body.accountHeroId))
            {
                HeroDataManager[body.accountHeroId].UpdateHeroHP(body.hp);
                HeroDataManager[body.accountHeroId].HpBar -= body.hpDamage;
                if (body.accountHeroId != PlayerId)
                {
                    // The first two arguments are a hero id and a monster id with the other set to
                    // 0, so this refreshes a hero target; the monster handlers pass 0 first
                    // instead.
                    _view.gameUI.UpdateTargetHp(body.accountHeroId, 0, HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, HeroDataManager[body.accountHeroId].MaxHp);
                    _view.gameUI.UpdateTargetPlayerHp(HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, HeroDataManager[body.accountHeroId].MaxHp);
                }
            }
        }
    }

    /// <summary>
    /// Applies a reflected-damage hit to a monster. The local player's own hits show ATTACK text
    /// and update the player's target bar only when that monster is the current target. Hits by
    /// anyone else refresh the generic target HP display. A hit that brings hp to 0 or below
    /// removes the monster from the scene, both managers and the map.
    /// </summary>
    public virtual void ReceiveMonsterReflectionHitEvent(SEBMonsterReflectionDamageHitEventBody body)
    {
        if (MonsterManager.ContainsKey(body.monsterInstanceId))
        {
            MonsterManager[body.monsterInstanceId].m_nLastHP = body.hp;
            PDHeroAttacker attacker = body.attacker as PDHeroAttacker;
            // An attacker that is not a PDHeroAttacker casts to null and goes to the else branch,
            // the same as a hit by another hero.
            if (attacker != null && attacker.accountHeroId == PlayerId)
            {
                _view.gameUI.DisplayHUDText(MonsterManager[body.monsterInstanceId].transform.position, "ATTACK", body.damage.ToString());

                // 플레이어 TargetHpUI 갱신 추가
                if (FindPlayer().playerControl.Target != null && FindPlayer().playerControl.TargetInstanceId == body.monsterInstanceId)
                {
                    // The data record is updated only while this monster is the player's target;
                    // otherwise a hit by the player leaves MonsterDataManager's HP and bar
                    // unchanged.
                    MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
                    MonsterDataManager[body.monsterInstanceId].HpBar -= body.hpDamage;

                    // Passes whether hp has reached 0, together with the reduced bar and the
                    // monster's id.
                    FindPlayer().playerControl.UpdateTargetHpBar(body.hp <= 0, MonsterDataManager[body.monsterInstanceId].HpBar, body.monsterInstanceId);
                }
            }
            else
            {
                // For other attackers the HP is applied and the bar reduced by hpDamage before the
                // generic target display is refreshed. For example, a bar of 800 with hpDamage 150
                // gives 650.
                MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
                MonsterDataManager[body.monsterInstanceId].HpBar -= body.hpDamage;
                _view.gameUI.UpdateTargetHp(0, body.monsterInstanceId, MonsterDataManager[body.monsterInstanceId].Level, 
                    MonsterDataManager[body.monsterInstanceId].HpBar, MonsterDataManager[body.monsterInstanceId].MaxHP);
            }
        }

        // The lethal-hit steps sit outside the first block, so the map marker and monster count
        // are updated even when the monster was not in MonsterManager.
        if (body.hp <= 0)
        {
            // 타격에 의한 몬스터 사망은 별도의 처리 없이 바로 객체 제거
            if (MonsterManager.ContainsKey(body.monsterInstanceId))
            {
                MonsterManager[body.monsterInstanceId].PlayDeadSound();
                MonsterManager[body.monsterInstanceId].RemoveObject();
                // Passes the attacker's account hero id when the attacker is a hero, otherwise 0.
                RemoveMonsterManger(body.attacker is PDHeroAttacker ? ((PDHeroAttacker)body.attacker).accountHeroId : 0, body.monsterInstanceId);
            }

            if (MonsterDataManager.ContainsKey(body.monsterInstanceId))
            {
                MonsterDataManager.Remove(body.monsterInstanceId);
            }

            _view.gameUI.RemoveMonsterOnMap(body.monsterInstanceId);
            UpdateMonsterCount();
        }
    }

    /// <summary>
    /// Restores monster HP. The scene object's last HP takes the absolute value nHp, while the data
    /// bar grows by nRestoredHP; for example, a bar of 300 with nRestoredHP 50 becomes 350.
    /// </summary>
    public void ReceiveMonsterHPRestorationEvent(long lnMonsterInstanceId, int nHp, int nRestoredHP)
    {
        if (MonsterManager.ContainsKey(lnMonsterInstanceId))
        {
            MonsterManager[lnMonsterInstanceId].m_nLastHP = nHp;
        }

        if (MonsterDataManager.ContainsKey(lnMonsterInstanceId))
        {
            MonsterDataManager[lnMonsterInstanceId].UpdateHp(nHp);
            MonsterDataManager[lnMonsterInstanceId].HpBar += nRestoredHP;
            _view.gameUI.UpdateTargetHp(0, lnMonsterInstanceId, MonsterDataManager[lnMonsterInstanceId].Level,
                MonsterDataManager[lnMonsterInstanceId].HpBar, MonsterDataManager[lnMonsterInstanceId].MaxHP);
        }
    }

    /// <summary>
    /// Completes a same-map teleport. The player object and its data record are moved to the
    /// character's stored TeleportPosition and the pet follows. The interest-area lists in the
    /// response then add and remove nearby heroes, drops and monsters.
    /// </summary>
    public void ReceiveTeleportSame(TeleportSameResponseBody body)
    {
        CPlayerObject player = FindPlayer();
        NavMeshAgent agent = player.GetComponent<NavMeshAgent>();
        player.SetPositionByForce(Config.instance.SelectedPlayCharacter.TeleportPosition);
        HeroDataManager[PlayerId].UpdatePosition(Config.instance.SelectedPlayCharacter.TeleportPosition);
        player.UpdatePetPosition();
        ReceiveInterestTargetChagneEvent(body.addedAccountHeroes, body.addedDropObjects, body.addedMonsters, body.removedAccountHeroes, body.removedDropObjects, body.removedMonsters);

        //자동 전투 중일 때, 잠기에 제한되지 않도록 잠시 처리 TimeLock
        if(Config.instance.GameConfig.AutoBattleBaseSetting)
        {
            // IsTeleport is raised only when auto battle is on, while Teleport is cleared in every
            // case, and the loading display is closed last.
            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
        Config.instance.SelectedPlayCharacter.Teleport = false;

        _view.gameUI.EndLoadingDisplay();
    }

    public void ReceiveMonsterDrop(SEBMonsterDropEventBody body)
    {
        // Drop creation is handed to the view as a delayed drop, tied to the instance id of the
        // monster that dropped it.
        _view.CreateDelayedDrop(body.dropObject, body.monsterInstanceId);
    }

    /// <summary>
    /// Local player mounts: the ride button, the Config flag and both data records are switched to
    /// riding before the pet object is handled.
    /// </summary>
    public void ReceiveRidePet(RidePetResponseBody body)
    {
        _view.gameUI.UpdateRidePetButton(true);

        Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateRiding(true);
        Config.instance.SelectedPlayCharacter.IsRiding = true;

        CPlayerObject player = FindPlayer();

        player.AccountHeroData.UpdateRiding(true);

        // When the NotLoadingMyPetId preference is 1, the pet is created asynchronously through a
        // coroutine on the view. Otherwise the existing pet switches to riding at once, the riding
        // sequence flag is cleared and the ride speed applied; the coroutine branch does neither
        // of those last two steps here.
        if (PlayerPrefs.GetInt("NotLoadingMyPetId", 0) == 1)
        {
            _view.StartCoroutine(player.CreatePetAsync(player.AccountHeroData.ParticipatePetId, 1));
        }
        else
        {
            player.UpdateRidePet();
            player.playerControl.IsRidingSequence = false;
            player.NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.RidePetMoveSpeed;
        }
    }

    /// <summary>
    /// Handles a failed ride request: codes 103 and 104 show a localized toast, while 101, 102 and
    /// any other code show nothing. IsRidingSequence is cleared for every code.
    /// </summary>
    public void ReceiveRidePetError(int returnCode)
    {
        switch (returnCode)
        {
            //	찾을 수 없는 계정
            case 101:
                break;
            //	찾을 수 없는 캐릭터
            case 102:
                break;
            //	라이딩 펫을 찾을 수 없음
            case 103:
                _view.gameUI.DisplayToastMessage(Config.instance.Dic["A31_TXT_030"], ToastType.Normal, ToastPosition.Top);
                break;
            //	현재 라이딩 펫을 탑승 할 수 없는 아이템 마을, 던전, 배틀리그, 필드 오브 아머
            case 104:
                _view.gameUI.DisplayToastMessage(Config.instance.Dic["A31_TXT_028"], ToastType.Normal, ToastPosition.Top);
                break;
        }

        FindPlayer().playerControl.IsRidingSequence = false;
    }

    /// <summary>
    /// Local player dismounts: flags and data records are cleared and the pet object updated, and
    /// with NotLoadingMyPetId set to 1 the pet object is removed entirely.
    /// </summary>
    public void ReceiveUnRidePet(UnRidePetResponseBody body)
    {
        _view.gameUI.UpdateRidePetButton(false);

        Config.instance.SelectedPlayCharacter.IsRiding = false;

        Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateRiding(false);

        FindPlayer().AccountHeroData.UpdateRiding(false);

        FindPlayer().UpdateRidePet();

        if (PlayerPrefs.GetInt("NotLoadingMyPetId", 0) == 1)
        {
            FindPlayer().RemovePet();
        }

        // A selected fly dungeon id above 0 sends the player toward it right after dismounting.
        if (Config.instance.SelectedPlayCharacter.SelectedFlyDungeon > 0)
        {
            FindPlayer().playerControl.ForceMoveToFlyDungeon(Config.instance.SelectedPlayCharacter.SelectedFlyDungeon);
        }
    }

    /// <summary>
    /// Another hero mounts: the data record gets riding, pet id and the server move speed. A scene
    /// hero without a SkinCharacter is destroyed, removed from HeroManager and its id added to
    /// CreateHeroList, instead of being updated in place.
    /// </summary>
    public void ReceiveRidePetEvent(SEBRidePetEventBody body)
    {
        Debug.Log("ReceiveRidePetEvent :: " + body.accountHeroId + " : " + body.moveSpeed);

        if (heroDataManager.ContainsKey(body.accountHeroId))
        {
            heroDataManager[body.accountHeroId].UpdateRiding(true);
            heroDataManager[body.accountHeroId].ParticipatePetId = body.petId;
            heroDataManager[body.accountHeroId].MoveSpeed = body.moveSpeed;
        }

        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            if (FindHero(body.accountHeroId).SkinCharacter == null)
            {
                HeroManager[body.accountHeroId].RemoveObject();
                HeroManager.Remove(body.accountHeroId);
                CreateHeroList.Add(body.accountHeroId);
            }
            else
            {
                FindHero(body.accountHeroId).UpdateRidePet();
                FindHero(body.accountHeroId).NavAgentMoveSpeed = body.moveSpeed;
            }
        }
    }

    /// <summary>
    /// Another hero dismounts: the server speed is stored in data, and RefreshMoveSpeed applies it
    /// to the object instead of setting NavAgentMoveSpeed directly as the mount event does.
    /// </summary>
    public void ReceiveUnRidePetEvent(SEBUnRidePetEventBody body)
    {
        if (heroDataManager.ContainsKey(body.accountHeroId))
        {
            heroDataManager[body.accountHeroId].UpdateRiding(false);
            heroDataManager[body.accountHeroId].MoveSpeed = body.moveSpeed;
        }

        if (HeroManager.ContainsKey(body.accountHeroId))
        {
            FindHero(body.accountHeroId).UpdateRidePet();
            FindHero(body.accountHeroId).RefreshMoveSpeed();
        }
    }

    /// <summary>
    /// Sets the local player's participating pet from an account hero pet id string. Null or empty
    /// clears it to 0; otherwise the pet is looked up in EquippedPetList by that id, and a miss
    /// also yields 0.
    /// </summary>
    public void UpdatePlayerParticipatePet(string sActivateAccountHeroPetId = null)
    {
        Config.instance.SelectedPlayCharacter.ActivatedAccountHeroPetId = sActivateAccountHeroPetId;

        if (FindPlayer() != null)
        {
            CPlayerObject player = FindPlayer();

            if (string.IsNullOrEmpty(sActivateAccountHeroPetId))
            {
                player.AccountHeroData.ParticipatePetId = 0;
            }
            else
            {
                EquippedPet activatedPet = Config.instance.SelectedPlayCharacter.EquippedPetList.Find(a => a.HeroPet.AccountHeroPetId == sActivateAccountHeroPetId);
                if (activatedPet != null)
                {
                    player.AccountHeroData.ParticipatePetId = activatedPet.HeroPet.PetId;
                }
                else
                {
                    player.AccountHeroData.ParticipatePetId = 0;
                }

                // Only the non-empty branch copies the resolved pet id into MyAccountHero's packet
                // data; UpdatePlayerUnParticipatePet is the method that sets it to 0.
                Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero().participatePetId = player.AccountHeroData.ParticipatePetId;
            }

            // Runs for both setting and clearing whenever a player object exists, so the scene pet
            // follows the new ParticipatePetId.
            player.UpdateParticipatePet();
        }
    }

    public void UpdatePlayerUnParticipatePet()
    {
        Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero().participatePetId = 0;
    }

    /// <summary>
    /// Sets another hero's participating pet id in data and refreshes its scene object; each step
    /// is skipped on its own when the hero is missing from that dictionary.
    /// </summary>
    public void UpdateUserParticipatePet(int nAccountHeroId, int nPetId)
    {
        if(heroDataManager.ContainsKey(nAccountHeroId))
        {
            heroDataManager[nAccountHeroId].ParticipatePetId = nPetId;
        }

        if(HeroManager.ContainsKey(nAccountHeroId))
        {
            HeroManager[nAccountHeroId].UpdateParticipatePet();
        }
    }

    public void ReceiveFlyCastingStart()
    {
        FindPlayer().playerControl.StartFlyCasting();        
    }

    public void ReceiveFlyCastingComplete()
    {
    }

    /// <summary>
    /// Start of take-off for the local player: IsFlying stays false until ReceiveCompleteTakeOff
    /// sets it. FP from the response is applied before the player null check, so the FP bar updates
    /// even without a player object.
    /// </summary>
    public void ReceiveStartTakeOff(StartTakeOffResponseBody body)
    {
        Debug.Log("ReceiveStartTakeOff");
        
        CPlayerObject player = FindPlayer();

        Config.instance.SelectedPlayCharacter.IsFlying = false;

        Config.instance.SelectedPlayCharacter.Fp = body.fp;
        _view.gameUI.SetFP();

        if (player != null)
        {
            // The pet is removed, flying mode switched on, flight speed applied and the
            // right-bottom menu closed. The casting effect started in ReceiveStartTakeOffMotion is
            // stopped and replaced by the completion effect.
            player.RemovePet();
            player.UpdateFlying(true, true, true);
            player.NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.FlightMoveSpeed;
            _view.gameUI.CloseRightBottomMenu();

            player.PlayFlyCastingEffect(false);
            player.PlayFlyCastingCompleteEffect();
        }
    }

    public void ReceiveStartTakeOffFail()
    {
        CPlayerObject player = FindPlayer();
        player.PlayFlyCastingEffect(false);
    }

    /// <summary>
    /// End of take-off: IsFlying becomes true, the flying button switches, and IsFlyingSequence is
    /// cleared when the player object exists.
    /// </summary>
    public void ReceiveCompleteTakeOff(CompleteTakeOffResponseBody body)
    {
        Debug.Log("ReceiveCompleteTakeOff");
        Config.instance.SelectedPlayCharacter.IsFlying = true;

        if (_view.gameUI != null)
        {
            _view.gameUI.ChangeFlyingButton(true);
        }

        if (HeroManager.ContainsKey(PlayerId))
        {
            CPlayerObject player = HeroManager[PlayerId];

            player.playerControl.IsFlyingSequence = false;
        }
    }

    /// <summary>
    /// Landing start keeps IsFlying true and adds IsLanding, so both stay true until
    /// ReceiveCompleteLanding clears them.
    /// </summary>
    public void ReceiveStartLanding(StartLandingResponseBody body)
    {
        Debug.Log("ReceiveStartLanding");

        CPlayerObject player = FindPlayer();

        Config.instance.SelectedPlayCharacter.IsFlying = true;
        Config.instance.SelectedPlayCharacter.IsLanding = true;

        if (player != null)
        {
            player.UpdateFlying(false, true, true);
        }
    }

    /// <summary>
    /// Landing end: the flags are cleared, speed refreshed, and the town or battle menu reopened
    /// according to Location. The pet is restored and the current position sent with
    /// SendPlayerMovement before IsFlyingSequence is cleared.
    /// </summary>
    public void ReceiveCompleteLanding(CompleteLandingResponseBody body)
    {
        Debug.Log("ReceiveCompleteLanding :: " + body.realMoveSpeed);

        CPlayerObject player = FindPlayer();

        Config.instance.SelectedPlayCharacter.IsFlying = false;
        Config.instance.SelectedPlayCharacter.IsLanding = false;

        if (_view.gameUI != null)
        {
            _view.gameUI.ChangeFlyingButton(false);
        }

        if (player != null)
        {
            player.RefreshMoveSpeed();
            player.AccountHeroData.UpdateFlying(false);

            if (Location == PlayerLocation.Town)
            {
                _view.gameUI.ShowRightBottomTownMenu(true);
            }
            else
            {
                _view.gameUI.ShowRightBottomBattleMenu(true);
            }

            player.UpdateParticipatePet();
            SendPlayerMovement(PlayerId, Config.instance.SelectedPlayCharacter.MyAccountHero.Position, FindPlayer().transform.eulerAngles.y, false);
            player.playerControl.IsFlyingSequence = false;
        }
    }

    /// <summary>
    /// Take-off motion begins: the casting effect is turned on and a progress bar runs for
    /// GameConfig's TakeoffMotionDuration.
    /// </summary>
    public void ReceiveStartTakeOffMotion()
    {
        CPlayerObject player = FindPlayer();
        player.PlayFlyCastingEffect(true);
        _view.gameUI.StartFlyingProgress(Config.instance.GameConfig.TakeoffMotionDuration);
    }

    /// <summary>
    /// Responses are matched to pending instance ids in SetTeleportMonsterInstanceId in arrival
    /// order. An empty queue means the response is ignored, and a dequeued id no longer in
    /// MonsterManager has no effect.
    /// </summary>
    public void ReceiveMonsterTeleport(MonsterTeleportResponseBody body)
    {
        if(SetTeleportMonsterInstanceId.Count == 0)
        {
            return;
        }

        long instanceId = SetTeleportMonsterInstanceId.Dequeue();

        if (MonsterManager.ContainsKey(instanceId))
        {
            CMonsterObject monster = MonsterManager[instanceId];
            monster.SetMonsterTeleport();
        }
    }

    /// <summary>
    /// Ends the local flight on the server's word. The player is grounded and moved to the event
    /// position, then the surrounding heroes, monsters and drops listed in the event are rebuilt,
    /// all behind a loading display.
    /// </summary>
    public void ReceiveMyEndFlyEvent(SEBMyEndFlyEventBody body)
    {
        Debug.Log("[" + Time.realtimeSinceStartup + "] ReceiveMyEndFlyEvent");

        List<Portal> PortalList = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId).PortalList;
        // Nothing at all happens when the current continent's portal list is null; the list is
        // used only for this check.
        if (PortalList == null)
        {
            return;
        }

        Vector3 DreamLandPosition = new Vector3(body.position.x, body.position.y, body.position.z);

        _view.gameUI.StartLoadingDisplay();

        Config.instance.SelectedPlayCharacter.IsFlying = false;

        CPlayerObject player = FindPlayer();
        player.AccountHeroData.UpdateFlying(false);
        player.RefreshMoveSpeed();
        player.UpdateFlying(false, false, true);
        player.SetPositionByForce(DreamLandPosition);

        player.UpdateParticipatePet();

        // Each listed object that already exists is destroyed first, so the create loops below do
        // not make a second copy of a hero, monster or drop with the same id.
        foreach (var item in body.addedAccountHeroes)
        {
            if (HeroManager.ContainsKey(item.accountHeroId))
            {
                HeroManager[item.accountHeroId].RemoveObject();
                HeroManager.Remove(item.accountHeroId);
            }
        }
        foreach (var item in body.addedMonsters)
        {
            if (MonsterManager.ContainsKey(item.instanceId))
            {
                RemoveMonsterInScene(item.instanceId);
            }
        }
        foreach (var item in body.addedDropObjects)
        {
            if (ItemManager.ContainsKey(item.id))
            {
                ItemManager[item.id].Kill();
                ItemManager.Remove(item.id);
                AcquiredItemManager.Remove(item.id);
            }
        }

        foreach (var item in body.addedAccountHeroes)
        {
            CreateUserObject(item);
        }
        foreach (var item in body.addedMonsters)
        {
            CreateMonster(item);
        }
        foreach (var item in body.addedDropObjects)
        {
            CreateDropItem(item);
        }

        _view.gameUI.EndLoadingDisplay();

        if (Location == PlayerLocation.Town)
        {
            _view.gameUI.ShowRightBottomTownMenu(true);
        }
        else
        {
            _view.gameUI.ShowRightBottomBattleMenu(true);
        }

        _view.gameUI.ChangeFlyingButton(false);
    }

    /// <summary>
    /// Another hero's flight ended: data takes the event position, rotation and StanMoveSpeed. The
    /// scene object is grounded, placed by force, rotated about Y and given the refreshed speed.
    /// </summary>
    public void ReceiveEndFlyEvent(SEBEndFlyEventBody body)
    {
        Debug.Log("ReceiveEndFlyEvent");

        int accountHeroId = body.accountHeroId;

        if (heroDataManager.ContainsKey(accountHeroId))
        {
            heroDataManager[accountHeroId].Position = new Vector3(body.position.x, body.position.y, body.position.z);
            heroDataManager[accountHeroId].RotationY = body.rotationY;
            heroDataManager[accountHeroId].MoveSpeed = HeroDataManager[accountHeroId].StanMoveSpeed;
        }

        if (HeroManager.ContainsKey(accountHeroId))
        {
            HeroManager[accountHeroId].UpdateFlying(false, false, true);
            HeroManager[accountHeroId].SetPositionByForce(new Vector3(body.position.x, body.position.y, body.position.z));
            HeroManager[accountHeroId].transform.eulerAngles = new Vector3(0, body.rotationY, 0);
            HeroManager[accountHeroId].RefreshMoveSpeed();
        }
    }

    /// <summary>
    /// Applies FP spent while flying, and FP at 0 or below starts the end-of-flight countdown. The
    /// percentage is floored; for example, fp 95 of MaxFp 1000 is 9.5 and becomes 9, which is
    /// outside the warning values.
    /// </summary>
    public void ReceiveConsumeMountFPEvent(SEBConsumeMountFPEventBody body)
    {
        Config.instance.SelectedPlayCharacter.Fp = body.fp;
        _view.gameUI.SetFP();

        if (body.fp <= 0)
        {
            _view.gameUI.StartCountDownEndFly();
        }

        int fpPercent = Mathf.FloorToInt(((float)body.fp / Config.instance.SelectedPlayCharacter.MaxFp) * 100);

        // A warning toast shows at 10, at 5, and at each value of 3 or below, once per distinct
        // value thanks to m_lastWarnedFPPercent. For example, 3 followed by 2 warns twice, while 3
        // followed by 3 warns once. Any other percentage resets the marker to 0.
        if (fpPercent == 10 || fpPercent == 5 || fpPercent <= 3)
        {
            if (fpPercent != m_lastWarnedFPPercent)
            {
                m_lastWarnedFPPercent = fpPercent;
                _view.gameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_100"], ToastType.Normal, ToastPosition.Top);
            }
        }
        else
        {
            m_lastWarnedFPPercent = 0;
        }
    }

    /// <summary>
    /// Another hero's take-off: data gets the server speed and flying state. The object then
    /// applies the speed, swaps the casting effect for the completion effect and removes its pet,
    /// the same steps as ReceiveStartTakeOff.
    /// </summary>
    public void ReceiveStartTakeOffEvent(SEBStartTakeOffEventBody body)
    {
        Debug.Log("ReceiveStartTakeOffEvent :: " + body.moveSpeed);

        int accountHeroId = body.accountHeroId;

        if (heroDataManager.ContainsKey(accountHeroId))
        {
            heroDataManager[accountHeroId].MoveSpeed = body.moveSpeed;
            heroDataManager[accountHeroId].UpdateFlying(true);
        }

        if (HeroManager.ContainsKey(accountHeroId))
        {
            HeroManager[accountHeroId].RefreshMoveSpeed();
            HeroManager[accountHeroId].UpdateFlying(true, true, true);
            HeroManager[accountHeroId].PlayFlyCastingEffect(false);
            HeroManager[accountHeroId].PlayFlyCastingCompleteEffect();
            HeroManager[accountHeroId].RemovePet();
        }
    }

    public void ReceiveCompleteTakeOffEvent(SEBCompleteTakeOffEventBody body)
    {
        Debug.Log("ReceiveCompleteTakeOffEvent");
    }

    /// <summary>
    /// Another hero starts landing: the speed is stored and the object leaves flying mode, but the
    /// data flying flag is cleared only in ReceiveCompleteLandingEvent.
    /// </summary>
    public void ReceiveStartLandingEvent(SEBStartLandingEventBody body)
    {
        Debug.Log("ReceiveStartLandingEvent");

        int accountHeroId = body.accountHeroId;

        if (heroDataManager.ContainsKey(accountHeroId))
        {
            heroDataManager[accountHeroId].MoveSpeed = body.moveSpeed;
        }

        if (HeroManager.ContainsKey(accountHeroId))
        {
            HeroManager[accountHeroId].RefreshMoveSpeed();
            HeroManager[accountHeroId].UpdateFlying(false, true, true);
        }
    }

    /// <summary>
    /// The pet comes back only at complete landing, matching the local ReceiveCompleteLanding.
    /// </summary>
    public void ReceiveCompleteLandingEvent(SEBCompleteLandingEventBody body)
    {
        Debug.Log("ReceiveCompleteLandingEvent");

        int accountHeroId = body.accountHeroId;

        if (heroDataManager.ContainsKey(accountHeroId))
        {
            heroDataManager[accountHeroId].MoveSpeed = body.moveSpeed;
            heroDataManager[accountHeroId].UpdateFlying(false);
        }

        if (HeroManager.ContainsKey(accountHeroId))
        {
            HeroManager[accountHeroId].RefreshMoveSpeed();
            HeroManager[accountHeroId].UpdateParticipatePet();
        }
    }

    public void ReceiveStartTakeOffMotionEvent(SEBStartTakeOffMotionEventBody body)
    {
        Debug.Log("ReceiveStartTakeOffEvent");

        int accountHeroId = body.accountHeroId;

        if (HeroManager.ContainsKey(accountHeroId))
        {
            HeroManager[accountHeroId].PlayFlyCastingEffect(true);
        }
    }

    /// <summary>
    /// Take-off motion canceled: for the local player the progress bar is cleared and
    /// IsFlyingSequence reset. The casting effect is then stopped for any hero in the scene, the
    /// local player included.
    /// </summary>
    public void ReceiveHeroTakeOffMotionCanceledEvent(SEBHeroTakeOffMotionCanceledEventBody body)
    {
        int accountHeroId = body.accountHeroId;

        if (PlayerId == accountHeroId)
        {
            _view.gameUI.ClearFlyingProgress();

            CPlayerObject player = HeroManager[PlayerId];

            player.playerControl.IsFlyingSequence = false;
        }

        if (HeroManager.ContainsKey(accountHeroId))
        {
            HeroManager[accountHeroId].PlayFlyCastingEffect(false);
        }
    }

    public void ReceiveHeroMountTierChangeEvent(SEBHeroMountTierChangeEventBody body)
    {
        int accountHeroId = body.accountHeroId;

        if (HeroManager.ContainsKey(accountHeroId))
        {
            // The new tier from the event is passed to SwitchEquipment's SetBroom along with
            // false.
            HeroManager[accountHeroId].GetComponent<SwitchEquipment>().SetBroom(false, body.tier);
        }
    }

    /// <summary>
    /// A monster cast is shown only when the monster has both a data record and a scene object; the
    /// target position is converted to a Vector3 and passed with the rotation.
    /// </summary>
    public virtual void ReceiveMonsterBeginCastEvent(SEBMonsterBeginCastEventBody body)
    {
        if (MonsterDataManager.ContainsKey(body.monsterInstanceId))
        {
            Vector3 targetPosition = new Vector3(body.targetPosition.x, body.targetPosition.y, body.targetPosition.z);
            if(MonsterManager.ContainsKey(body.monsterInstanceId))
            {
                MonsterManager[body.monsterInstanceId].UpdateSkill(body.rotationY, 1, targetPosition);
            }
        }
    }

    /// <summary>
    /// Applies a PK point change: the data record and the object's HUD are refreshed for any hero.
    /// When the id matches the local character, SaveCurrentBattlePower runs before PkPoint and
    /// UpdateBattlePower, so it captures the value from before the change.
    /// </summary>
    public void ReceivePKPointChange(SEBPKPointChangeEventBody body)
    {
        #region 전투력 산출 및 UI 반영

        int accountHeroId = body.accountHeroId;

        if (heroDataManager.ContainsKey(accountHeroId))
        {
            heroDataManager[accountHeroId].UpdatePkPoint(body.pkPoint);
        }

        if(HeroManager.ContainsKey(accountHeroId))
        {
            HeroManager[accountHeroId].UpdateHud();
        }

        if (Config.instance.SelectedPlayCharacter.CharacterAccountId == accountHeroId)
        {
            _view.gameUI.SaveCurrentBattlePower();

            Config.instance.SelectedPlayCharacter.PkPoint = body.pkPoint;
            Config.instance.SelectedPlayCharacter.UpdateBattlePower();

            _view.gameUI.DisplayBattlePower();
            _view.gameUI.UpdatePlayerHUD();

            //캐릭터 정보 팝업 보유 전투력 표기 및 갱신(궁극기 구현 반영)
            _view.gameUI.SetBattlePower();
        }

        #endregion
    }
}

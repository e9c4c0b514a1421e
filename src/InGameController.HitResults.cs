/*
 * Applies server hit reports to the local scene and UI. The reports cover heroes striking
 * monsters, with normal, skill and silent variants, and hits landing on heroes; the file also
 * handles same-map teleports, character stat and level refreshes, and a scene reset. The handlers
 * share registries keyed by instance id: MonsterManager and MonsterDataManager hold monster
 * objects and their data, and HeroManager and HeroDataManager hold heroes. Comparing an id with
 * PlayerId decides whether the local player gets HUD text, camera shake and hit effects. Each
 * monster handler runs in the same order: feedback, then copying the server's hp, maxHP and
 * moveSpeed into MobData, then removal from the scene, registries, minimap and count once hp
 * reaches zero or below.
 */
using UnityEngine;
using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;
using TapjoyUnity;

public partial class InGameController : ViewController
{
	#region Monster Attack

	/// <summary>
	/// Handles a normal attack on a monster. Visual feedback runs only when both the monster and
	/// the attacking hero are registered, with the attacker read as a hero attacker. The stat copy
	/// and death handling further down run whenever the monster is registered, except when the
	/// early return below fires.
	/// </summary>
	public virtual void HandleMonsterHitResult(ServerEventBody.SEBMonsterHitEventBody body)
	{

		if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];

			PacketData.PDHeroAttacker attacker = body.hitResult.attacker as PacketData.PDHeroAttacker;
			if (HeroManager.ContainsKey(attacker.accountHeroId)) {
				CPlayerObject player = HeroManager[attacker.accountHeroId];

				if (attacker.accountHeroId == PlayerId) {
					// A dodged or zero-damage hit by the local player shows EVASION and returns
					// here, so this event neither copies stats into MobData nor runs the death
					// path.
					if (body.hitResult.isDodged || body.hitResult.damage == 0) {
						_view.gameUI.DisplayHUDText(monster.transform.position, "EVASION", string.Empty);
						return;
					} else if (body.hitResult.isBlocked) {
						_view.gameUI.DisplayHUDText(monster.transform.position, "BLOCK", string.Empty);
					} else {
						_view.CameraDamageAction();
					}

					_view.gameUI.DisplayHUDText(monster.transform.position, body.hitResult.isCritical ? "CRITICAL" : "ATTACK", body.hitResult.damage.ToString());
					// UpdateHp stores the server's absolute hp, while HpBar is reduced by hpDamage
					// separately and feeds the target bar. For example, an HpBar of 500 hit for
					// 120 leaves 380, which is passed to UpdateTargetHp along with body.maxHP.
					MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
					MonsterDataManager[body.monsterInstanceId].HpBar -= body.hitResult.hpDamage;
					// Passing 0 as the first argument and the monster id as the second marks the
					// target as a monster. Hero targets pass the hero id first and 0 second.
					_view.gameUI.UpdateTargetHp(0, body.monsterInstanceId, MonsterDataManager[body.monsterInstanceId].Level, MonsterDataManager[body.monsterInstanceId].HpBar, body.maxHP);
					monster.PlayHitShining();

					_view.CameraDamageAction();
				} else {
					MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
					MonsterDataManager[body.monsterInstanceId].HpBar -= body.hitResult.hpDamage;
					_view.gameUI.UpdateTargetHp(0, body.monsterInstanceId, MonsterDataManager[body.monsterInstanceId].Level, MonsterDataManager[body.monsterInstanceId].HpBar, body.maxHP);
				}

				// The hit effect always plays for the local player's hits. Other heroes' hits show
				// it only when the "NotLoadingEffectId" preference is 0, and PlayerPrefs.GetInt
				// also returns 0 when that key was never saved.
				if (attacker.accountHeroId == PlayerId || PlayerPrefs.GetInt("NotLoadingEffectId") == 0) {
					Vector3 hitPosition;
					// The "pos_damage" child, when the monster has one, anchors the effect;
					// otherwise the monster's root position is used.
					if (monster.transform.FindChild("pos_damage") == null) {
						hitPosition = monster.transform.position;
					} else {
						hitPosition = monster.transform.FindChild("pos_damage").position;
					}

					player.CreateAttackHitEffect(hitPosition);
				}
			}
		}

		// This block sits outside the attacker check, so MobData follows the server even when the
		// attacking hero is not registered locally.
		if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];	
			monster.MobData.Hp = body.hp;
			monster.MobData.MaxHP = body.maxHP;
			monster.MobData.MoveSpeed = body.moveSpeed;
		}

		// Death path. It plays the sound and removes the object before RemoveMonsterManger, which
		// receives the attacker's hero id. The data removal has its own guard, and the minimap
		// removal and count update run even if the monster was never registered.
		if (body.hp <= 0) {
			if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
				MonsterManager[body.monsterInstanceId].PlayDeadSound();
				MonsterManager[body.monsterInstanceId].RemoveObject();

				RemoveMonsterManger(((PacketData.PDHeroAttacker)body.hitResult.attacker).accountHeroId, body.monsterInstanceId);
			}

			if (MonsterDataManager.ContainsKey(body.monsterInstanceId)) {
				MonsterDataManager.Remove(body.monsterInstanceId);
			}

			_view.gameUI.RemoveMonsterOnMap(body.monsterInstanceId);

			UpdateMonsterCount();
		}
	}

	/// <summary>
	/// Handles a skill hit on a monster. The HUD text, hp-bar and early-return rules match
	/// HandleMonsterHitResult. It differs in which effect is chosen and in the knockback that
	/// follows.
	/// </summary>
	public virtual void HandleMonsterSkillHitResult(ServerEventBody.SEBMonsterHitEventBody body)
	{
		if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];

			PacketData.PDHeroAttacker attacker = body.hitResult.attacker as PacketData.PDHeroAttacker;
			if (HeroManager.ContainsKey(attacker.accountHeroId)) {
				CPlayerObject player = HeroManager[attacker.accountHeroId];

				if (attacker.accountHeroId == PlayerId) {
					if (body.hitResult.isDodged || body.hitResult.damage == 0) {
						_view.gameUI.DisplayHUDText(monster.transform.position, "EVASION", string.Empty);
						return;
					} else if (body.hitResult.isBlocked) {
						_view.gameUI.DisplayHUDText(monster.transform.position, "BLOCK", string.Empty);
					} else {
						_view.CameraDamageAction();
					}
					
					_view.gameUI.DisplayHUDText(monster.transform.position, body.hitResult.isCritical ? "CRITICAL" : "ATTACK", body.hitResult.damage.ToString());
					MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
					MonsterDataManager[body.monsterInstanceId].HpBar -= body.hitResult.hpDamage;
					_view.gameUI.UpdateTargetHp(0, body.monsterInstanceId, MonsterDataManager[body.monsterInstanceId].Level, MonsterDataManager[body.monsterInstanceId].HpBar, body.maxHP);
					monster.PlayHitShining();
					
					_view.CameraDamageAction();
				} else {
					MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
					MonsterDataManager[body.monsterInstanceId].HpBar -= body.hitResult.hpDamage;
					_view.gameUI.UpdateTargetHp(0, body.monsterInstanceId, MonsterDataManager[body.monsterInstanceId].Level, MonsterDataManager[body.monsterInstanceId].HpBar, body.maxHP);
				}
	
				// This uses Find for the "pos_damage" anchor and falls back to the monster's own
				// transform, so hitTransform is never null below.
				Transform hitTransform = monster.transform.Find("pos_damage");
				if (hitTransform == null) {
					hitTransform = monster.transform;
				}

				// The skill's own effect plays only when the attacker's playerControl is currently
				// targeting this monster. A missing playerControl, or a different target, gets the
				// default hit effect.
				if (player.playerControl != null) {
					if (player.playerControl.Target == monster) {
						player.CreateSkillHitEffect(body.hitResult.skillId, hitTransform.position);
					} else {
						player.CreateDefaultHitEffect(hitTransform.position);
					}
				} else {
					player.CreateDefaultHitEffect(hitTransform.position);
				}
			}
			
			// A skill id of 0 skips the lookup. Otherwise the skill is found in the configured
			// hero skill list, and an abnormal state of Type 3 is the case that starts a
			// knockback.
			if (body.hitResult.skillId != 0) {
				AbnormalState abnormalState = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == body.hitResult.skillId).AbnormalState;
				if (abnormalState != null) {
					if (abnormalState.Type == 3) {
						Vector3 destPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
						Monster monsterData = Config.instance.MonsterList.Find(a => a.MonsterId == monster.MobData.MonsterId);
						Vector3 hitPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
						// The monster slides to the server's hitResult.position unless its
						// configured Monster entry is knockback-immune or the hit was dodged.
						// Local-player dodges have already returned above, so this dodge check
						// filters other heroes' hits.
						if (!monsterData.KnockBackImmune && (!body.hitResult.isDodged)) {
							// The coroutine is started on _view, so the movement continues over
							// the following frames after this handler returns.
							_view.StartCoroutine(Knockback(monster, destPosition));
						}
					}
				}
			}
		}

		if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];	
			monster.MobData.Hp = body.hp;
			monster.MobData.MaxHP = body.maxHP;
			monster.MobData.MoveSpeed = body.moveSpeed;
		}

		// The same death path as the normal hit, except that sound and object removal also require
		// the stored monster object to be non-null. RemoveMonsterManger is still called when the
		// key exists.
		if(body.hp <= 0) {
			if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
				if(MonsterManager[body.monsterInstanceId] != null)
				{
					MonsterManager[body.monsterInstanceId].PlayDeadSound();
					MonsterManager[body.monsterInstanceId].RemoveObject();
				}

				RemoveMonsterManger(((PacketData.PDHeroAttacker)body.hitResult.attacker).accountHeroId, body.monsterInstanceId);
			}

			if (MonsterDataManager.ContainsKey(body.monsterInstanceId)) {
				MonsterDataManager.Remove(body.monsterInstanceId);
			}

			_view.gameUI.RemoveMonsterOnMap(body.monsterInstanceId);

			UpdateMonsterCount();
		}
	}

	/// <summary>
	/// A silent variant of the skill-hit handler. It updates the monster's hp data and target bar
	/// without HUD text, camera shake, shine, hit effects or knockback, and both branches of the
	/// PlayerId check do the same update. The stat copy and death removal match the other monster
	/// handlers.
	/// </summary>
	public virtual void HandleHideMonsterSkillHitResult(ServerEventBody.SEBMonsterHitEventBody body)
	{
		if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];
			PacketData.PDHeroAttacker attacker = body.hitResult.attacker as PacketData.PDHeroAttacker;
			if (HeroManager.ContainsKey(attacker.accountHeroId)) {
				CPlayerObject player = HeroManager[attacker.accountHeroId];
				if (attacker.accountHeroId == PlayerId) {
					MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
					MonsterDataManager[body.monsterInstanceId].HpBar -= body.hitResult.hpDamage;
					_view.gameUI.UpdateTargetHp(0, body.monsterInstanceId, MonsterDataManager[body.monsterInstanceId].Level, MonsterDataManager[body.monsterInstanceId].HpBar, body.maxHP);
				} else {
					MonsterDataManager[body.monsterInstanceId].UpdateHp(body.hp);
					MonsterDataManager[body.monsterInstanceId].HpBar -= body.hitResult.hpDamage;
					_view.gameUI.UpdateTargetHp(0, body.monsterInstanceId, MonsterDataManager[body.monsterInstanceId].Level, MonsterDataManager[body.monsterInstanceId].HpBar, body.maxHP);
				}
			}
			if (body.hitResult.skillId != 0) {
				AbnormalState abnormalState = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == body.hitResult.skillId).AbnormalState;
				if (abnormalState != null) {
					if (abnormalState.Type == 3) {
						Vector3 destPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
						Monster monsterData = Config.instance.MonsterList.Find(a => a.MonsterId == monster.MobData.MonsterId);
					}
				}
			}
		}
		if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];	
			monster.MobData.Hp = body.hp;
			monster.MobData.MaxHP = body.maxHP;
			monster.MobData.MoveSpeed = body.moveSpeed;
		}
		if (body.hp <= 0) {
			if (MonsterManager.ContainsKey(body.monsterInstanceId)) {
				MonsterManager[body.monsterInstanceId].PlayDeadSound();
				MonsterManager[body.monsterInstanceId].RemoveObject();
				RemoveMonsterManger(((PacketData.PDHeroAttacker)body.hitResult.attacker).accountHeroId, body.monsterInstanceId);
			}
			if (MonsterDataManager.ContainsKey(body.monsterInstanceId)) {
				MonsterDataManager.Remove(body.monsterInstanceId);
			}
			_view.gameUI.RemoveMonsterOnMap(body.monsterInstanceId);
			UpdateMonsterCount();
		}
	}

	/// <summary>
	/// Moves an object toward dest over several frames. Each frame it lerps a tracked point by
	/// Time.deltaTime * 4 of the remaining gap and forces the object there. At 60 fps that factor
	/// is about 0.067, so a 3-unit gap closes by about 0.2 units on the first frame. The loop ends
	/// when the object is gone or its transform moved no more than 0.025 units during the frame.
	/// </summary>
	public IEnumerator Knockback(CObject obj, Vector3 dest) {
		// The tracked point is kept apart from the transform, so each lerp continues from its own
		// previous value rather than from wherever the transform was placed.
		Vector3 objPosition = obj.transform.position;
		Vector3 oldPosition;
		do {
			// A destroyed Unity object compares equal to null, so a monster or hero removed
			// mid-slide stops the coroutine instead of being moved.
			if (obj == null) {
				break;
			}
			oldPosition = obj.transform.position;
			objPosition = Vector3.Lerp(objPosition, dest, Time.deltaTime * 4);
			obj.SetPositionByForce(objPosition);
			yield return null;
		} while (obj != null && Vector3.Distance(obj.transform.position, oldPosition) > 0.025f);
	}

	#endregion

	#region Player Attacked

	/// <summary>
	/// Handles a hit landing on a hero, with one path for the local player and one for other
	/// heroes. On the local path, a dodge or zero damage shows EVASION and returns before any hp is
	/// written. Otherwise it plays sound and effects according to the attacker's type, applies
	/// knockback, then writes hp into SelectedPlayCharacter.
	/// </summary>
	public virtual void HandlePlayerHitResult(ServerEventBody.SEBHeroHitEventBody body)
	{
		// The local player is handled only while registered and not marked Dead, so a hit on a
		// dead local hero changes nothing here.
		if (body.accountHeroId == PlayerId) {
			if (HeroManager.ContainsKey(body.accountHeroId) &&
				!HeroManager[body.accountHeroId].Dead) {
				CPlayerObject player = HeroManager[body.accountHeroId];
				
				if (body.hitResult.isDodged) {
					_view.gameUI.PlayerDisplayHUDText(player.transform.position, "EVASION", string.Empty);
					return;
				} else if (body.hitResult.damage == 0) {
					_view.gameUI.PlayerDisplayHUDText(player.transform.position, "EVASION", string.Empty);
					return;
				} else if (body.hitResult.isBlocked) {
					_view.gameUI.PlayerDisplayHUDText(player.transform.position, "BLOCK", string.Empty);
				}
				
				_view.gameUI.PlayerDisplayHUDText(player.transform.position, body.hitResult.isCritical ? "CRITICAL" : "ATTACKED", body.hitResult.damage.ToString());
				
				// Attacker type 2 is treated as a monster and cast to PDMonsterAttacker. Type 1
				// only plays the generic skill-hit effect, and any other type plays no effect.
				if (body.hitResult.attacker.type == 2) 
				{
					PacketData.PDMonsterAttacker attacker = (PacketData.PDMonsterAttacker)body.hitResult.attacker;
					if (monsterDataManager.ContainsKey(attacker.monsterInstanceId) && heroDataManager.ContainsKey(body.accountHeroId))
					{
						Mob monsterData = monsterDataManager[attacker.monsterInstanceId];
						// The sound name pads the monster character id to four digits; id 86 gives
						// "sound_mon_0086_attack_hit". It is played with falloff at the hero's
						// stored data position.
						SoundController.Instance.PlayMonsterSoundFalloff(
							"sound_mon_" + monsterData.MonsterCharacterId.ToString("0000") + "_attack_hit",
							heroDataManager[body.accountHeroId].Position,
							0.5f);

						// Characters 86 and 105 have their own player-hit effect, such as
						// "mflyff_PlayerHit_mon0105", and every other monster uses
						// "mflyff_PlayerHitDefault". Either effect spawns one unit above the
						// player.
						if(monsterData.MonsterCharacterId == 86 || monsterData.MonsterCharacterId == 105)
						{
							((InGame)Inst.ControlledView).PlayCommonEffect(
								"mflyff_PlayerHit_mon" + monsterData.MonsterCharacterId.ToString("0000"),
								player.transform.position + Vector3.up,
								Quaternion.identity,
								3.0f);
						}
						else
						{
							((InGame)Inst.ControlledView).PlayCommonEffect(
								"mflyff_PlayerHitDefault",
								player.transform.position + Vector3.up,
								Quaternion.identity,
								3.0f);
						}
					}
				}
				else if (body.hitResult.attacker.type == 1) 
				{
					((InGame)Inst.ControlledView).PlayCommonEffect(
						"mflyff_SkillHitDefault",
						player.transform.position + Vector3.up,
						Quaternion.identity,
						3.0f);
				}
				
				// When a Type 3 skill applies, the player first turns to face the attacker's
				// transform and has its animation triggers reset. Knockback then slides the player
				// toward the server position.
				if (body.hitResult.skillId != 0) {
					HeroSkill heroSkillData = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == body.hitResult.skillId);
					if (heroSkillData != null) {
						AbnormalState abnormalState = heroSkillData.AbnormalState;
						if (abnormalState != null) {
							if (abnormalState.Type == 3) {
								Vector3 destPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
								if (body.hitResult.attacker.type == 2) 
								{
									PacketData.PDMonsterAttacker mobAttacker = (PacketData.PDMonsterAttacker)body.hitResult.attacker;
									player.transform.LookAt(MonsterManager[mobAttacker.monsterInstanceId].transform);
								} 
								else 
								{
									PacketData.PDHeroAttacker heroAttacker = body.hitResult.attacker as PacketData.PDHeroAttacker;
									player.transform.LookAt(HeroManager[heroAttacker.accountHeroId].transform);
								}
								player.AniResetTrigger();
								_view.StartCoroutine(Knockback(player, destPosition));
							}
						}
					}
				}

				// Hp is taken as the server's absolute value, while HpBar is reduced by hpDamage;
				// SetHP then redraws the local HUD from both.
				Config.instance.SelectedPlayCharacter.Hp = body.hp;
				Config.instance.SelectedPlayCharacter.HpBar -= body.hitResult.hpDamage;
				_view.gameUI.SetHP();
				player.AddDamage(0, 0, 0);
			}
		} else {
			// Another hero's hit gets visuals only while that hero is registered and alive. When
			// the attacker is the local player, HUD text shows over the target, and a dodge or
			// zero damage returns here before the hp sync further down.
			if (HeroManager.ContainsKey(body.accountHeroId) &&
				!HeroManager[body.accountHeroId].Dead) {
				CPlayerObject player = HeroManager[body.accountHeroId];
				
				if (body.hitResult.attacker is PacketData.PDHeroAttacker) {
					PacketData.PDHeroAttacker attacker = body.hitResult.attacker as PacketData.PDHeroAttacker;
					if (HeroManager.ContainsKey(attacker.accountHeroId)) {
						CPlayerObject other = HeroManager[attacker.accountHeroId];

						if (attacker.accountHeroId == PlayerId) {
							if (body.hitResult.isDodged || body.hitResult.damage == 0) {
								_view.gameUI.DisplayHUDText(player.transform.position, "EVASION", string.Empty);
								return;
							} else if (body.hitResult.isBlocked) {
								_view.gameUI.DisplayHUDText(player.transform.position, "BLOCK", string.Empty);
							} else {
								_view.CameraDamageAction();
							}

							_view.gameUI.DisplayHUDText(player.transform.position, body.hitResult.isCritical ? "CRITICAL" : "ATTACK", body.hitResult.damage.ToString());
							_view.CameraDamageAction();
						}

						// The effect is created by the attacking hero at the target's "pos_damage"
						// anchor or root. The same preference gate as for monster hits applies to
						// attacks not made by the local player.
						if (attacker.accountHeroId == PlayerId || PlayerPrefs.GetInt("NotLoadingEffectId") == 0) {
							Vector3 hitPosition;
							if (player.transform.FindChild("pos_damage") == null) {
								hitPosition = player.transform.position;
							} else {
								hitPosition = player.transform.FindChild("pos_damage").position;
							}

							other.CreateDefaultHitEffect(hitPosition);
						}
					}

					// An unknown skill id returns here, which also skips the hp sync below. A Type
					// 3 abnormal state knocks the target toward the server position without
					// turning it first.
					if (body.hitResult.skillId != 0) {
						HeroSkill heroSkillData = null;
						heroSkillData = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == body.hitResult.skillId);
						if (heroSkillData == null) {
							return;
						} 

						AbnormalState abnormalState = heroSkillData.AbnormalState;
						
						Vector3 hitPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
						if (abnormalState != null) {
							if (abnormalState.Type == 3) {
								Vector3 destPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);

								_view.StartCoroutine(Knockback(player, destPosition));
							}
						}
					}
				} else if (body.hitResult.attacker is PacketData.PDMonsterAttacker) {
					((InGame)Inst.ControlledView).PlayCommonEffect(
						"mflyff_PlayerHitDefault", 
						player.transform.position + Vector3.up, 
						Quaternion.identity, 
						3.0f);
				}
			}

			// Hp sync for heroes other than the local player runs even when the visuals above were
			// skipped. In the FieldOfHonor location the data comes from the hero object's
			// AccountHeroData; elsewhere it comes from HeroDataManager, and UpdateTargetPlayerHp
			// is refreshed too.
			if (_location == PlayerLocation.FieldOfHonor) {
				// 필드 오브 아너
				if (HeroManager.ContainsKey(body.accountHeroId)) {
					CPlayerObject player = HeroManager[body.accountHeroId];
					
					player.AccountHeroData.UpdateHeroHP(body.hp);
					player.AccountHeroData.UpdateHeroMaxHP(body.maxHP);
					player.AccountHeroData.HpBar -= body.hitResult.hpDamage;
					// The hero id goes first and 0 second, which marks a hero target, the reverse
					// of the monster calls above.
					_view.gameUI.UpdateTargetHp(body.accountHeroId, 0, player.AccountHeroData.TotalLevel, player.AccountHeroData.HpBar, body.maxHP);
				}
			} else {
				if (HeroDataManager.ContainsKey(body.accountHeroId)) {
					HeroDataManager[body.accountHeroId].UpdateHeroHP(body.hp);
					HeroDataManager[body.accountHeroId].UpdateHeroMaxHP(body.maxHP);
					HeroDataManager[body.accountHeroId].HpBar -= body.hitResult.hpDamage;
					if (body.accountHeroId != PlayerId) {
						_view.gameUI.UpdateTargetHp(body.accountHeroId, 0, HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, body.maxHP);
						_view.gameUI.UpdateTargetPlayerHp(HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, body.maxHP);
					}
				}
			}
		}
	}

	/// <summary>
	/// A silent variant of HandlePlayerHitResult. When hp is zero or below it runs
	/// PlayerDeadProcess first, then syncs hp the same way, but without HUD text, effects or
	/// knockback movement.
	/// </summary>
	public virtual void HandleHidePlayerHitResult(ServerEventBody.SEBHeroHitEventBody body)
	{
		if (body.hp <= 0) {
			PlayerDeadProcess(body);
		}
		if (body.accountHeroId == PlayerId) {
			// On the local branch, a Type 3 skill only resets the player's animation triggers, and
			// the hp fields and HUD are then written as in the main handler.
			CPlayerObject player = HeroManager[body.accountHeroId];
			if (body.hitResult.skillId != 0) {
				HeroSkill heroSkillData = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == body.hitResult.skillId);
				if (heroSkillData != null) {
					AbnormalState abnormalState = heroSkillData.AbnormalState;
					if (abnormalState != null) {
						if (abnormalState.Type == 3) {
							Vector3 destPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
							player.AniResetTrigger();
						}
					}
				}
			}
			Config.instance.SelectedPlayCharacter.Hp = body.hp;
			Config.instance.SelectedPlayCharacter.HpBar -= body.hitResult.hpDamage;
			_view.gameUI.SetHP();
			player.AddDamage(0, 0, 0);
		} else {
			if (HeroManager.ContainsKey(body.accountHeroId)) {
				CPlayerObject player = HeroManager[body.accountHeroId];
				if (body.hitResult.skillId != 0) {
					HeroSkill heroSkillData = null;
					heroSkillData = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == body.hitResult.skillId);
					// An unknown skill id returns here, so the FieldOfHonor or HeroDataManager hp
					// sync below does not run for this event.
					if (heroSkillData == null) {
						return;
					}
					AbnormalState abnormalState = heroSkillData.AbnormalState;		
					Vector3 hitPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
					if (abnormalState != null) {
						if (abnormalState.Type == 3) {
							Vector3 destPosition = new Vector3(body.hitResult.position.x, body.hitResult.position.y, body.hitResult.position.z);
						}
					}
				}
			}

			if (_location == PlayerLocation.FieldOfHonor) {
				// 필드 오브 아너
				if (HeroManager.ContainsKey(body.accountHeroId)) {
					CPlayerObject player = HeroManager[body.accountHeroId];
					
					player.AccountHeroData.UpdateHeroHP(body.hp);
					player.AccountHeroData.UpdateHeroMaxHP(body.maxHP);
					player.AccountHeroData.HpBar -= body.hitResult.hpDamage;
					_view.gameUI.UpdateTargetHp(body.accountHeroId, 0, player.AccountHeroData.TotalLevel, player.AccountHeroData.HpBar, body.maxHP);
				}
			} else {
				if (HeroDataManager.ContainsKey(body.accountHeroId)) {
					HeroDataManager[body.accountHeroId].UpdateHeroHP(body.hp);
					HeroDataManager[body.accountHeroId].UpdateHeroMaxHP(body.maxHP);
					HeroDataManager[body.accountHeroId].HpBar -= body.hitResult.hpDamage;
					if (body.accountHeroId != PlayerId) {
						_view.gameUI.UpdateTargetHp(body.accountHeroId, 0, HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, body.maxHP);
						_view.gameUI.UpdateTargetPlayerHp(HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, body.maxHP);
					}
				}
			}
		}
	}

	#endregion

	#region Teleport

	// 같은 맵에서 텔레포트 하는 듯...
	public void HandleTeleportSameEvent(Int32 nAccountHeroId, PacketData.PDVector3 position, Single fRotationY)
	{
		// The loading display ends before the registration check, so it closes even when the
		// teleported hero is unknown locally.
		_view.gameUI.EndLoadingDisplay();

		if (HeroManager.ContainsKey(nAccountHeroId)) {
			Debug.Log("Teleported AccountId : " + nAccountHeroId + " Position : " + string.Format("({0}, {1}, {2})", position.x, position.y, position.z));
			
			// The flying flag comes from SelectedPlayCharacter for the local player and from
			// AccountHeroData for anyone else. AdjustDestinationPoint uses it to place the hero.
			Boolean isFlying;
			if (nAccountHeroId == PlayerId) {
				isFlying = Config.instance.SelectedPlayCharacter.IsFlying;
			} else {
				isFlying = HeroManager[nAccountHeroId].AccountHeroData.IsFlying;
			}
			
			NavMeshAgent navMeshAgent = HeroManager[nAccountHeroId].GetComponent<NavMeshAgent>();
			// The NavMeshAgent is disabled while the transform is moved and re-enabled afterward,
			// so the agent does not hold the hero at its old navmesh position during the jump.
			navMeshAgent.enabled = false;
			HeroManager[nAccountHeroId].transform.position = AdjustDestinationPoint(new Vector3(position.x, position.y, position.z), isFlying);
			// Only the yaw is replaced with fRotationY; the x and z Euler angles keep their
			// current values.
			Vector3 playerRotation = HeroManager[nAccountHeroId].transform.eulerAngles;
			playerRotation.y = fRotationY;
			HeroManager[nAccountHeroId].transform.eulerAngles = playerRotation;
			HeroManager[nAccountHeroId].UpdatePetPosition();
			navMeshAgent.enabled = true;
		}
	}

	#endregion

	#region Monster and Character Somethings

	/// <summary>
	/// The minimap marker moves even for unknown ids. Position and rotation are stored only when
	/// the monster's data is registered.
	/// </summary>
	public void UpdateMonsterPosition(Vector3 position, Single fRotationY, Int64 lnInstanceId)
	{
		_view.gameUI.UpdateMonsterOnMap(lnInstanceId, position);

		if (monsterDataManager.ContainsKey(lnInstanceId)) {
			monsterDataManager[lnInstanceId].Position = position;
			monsterDataManager[lnInstanceId].RotationY = fRotationY;
		}
	}

	public void RemoveMonsterMinimap(Int64 lnInstanceId)
	{
		_view.gameUI.RemoveMonsterOnMap(lnInstanceId);
	}

	/// <summary>
	/// Update character state.
	/// </summary>
	/// <param name="accountHero">Account hero.</param>
	/// <param name="bChangeBattlePower">If set to <c>true</c> b change battle power.</param>
	protected void UpdateCharacter(PacketData.PDAccountHero accountHero, Boolean bChangeBattlePower = true)
	{
		// The level is captured before the packet is applied. Comparing it with TotalLevel
		// afterward calls PlayerLevelUp only on an increase, such as 29 to 30, and never on an
		// equal or lower level.
		Int32 _oldLevel = Config.instance.SelectedPlayCharacter.TotalLevel;


		// MyAccountHero is updated first, and the flattened fields on SelectedPlayCharacter are
		// then overwritten from the same packet.
		Config.instance.SelectedPlayCharacter.MyAccountHero.Update(accountHero);

		// Inventory and warehouse slot counts and the HP/MP update times are kept from the current
		// character, not from the packet. The times go through an "HH" (24-hour) format.
		Config.instance.SelectedPlayCharacter.Update(
			accountHero.accountHeroId,
			accountHero.heroId,
			accountHero.faceId,
			accountHero.name,
			accountHero.level,
			accountHero.exp,
			accountHero.achievePoint,
			accountHero.famePoint,
			accountHero.tradition,
			accountHero.gold,
			accountHero.owndGold,
			Config.instance.SelectedPlayCharacter.InventorySlotCount,
			accountHero.hp,
			accountHero.mp,
			Config.instance.SelectedPlayCharacter.HpUpdateTime.ToString("yyyy-MM-dd HH:mm:ss"),
			Config.instance.SelectedPlayCharacter.MpUpdateTime.ToString("yyyy-MM-dd HH:mm:ss"),
			accountHero.strength,
			accountHero.stamina,
			accountHero.agility,
			accountHero.intelligence,
			accountHero.maxHP,
			accountHero.maxMP,
			accountHero.hpRecovery,
			accountHero.mpRecovery,
			accountHero.physicalOffense,
			accountHero.magicalOffense,
			accountHero.physicalDefense,
			accountHero.magicalDefense,
			accountHero.accuracy,
			accountHero.dodge,
			accountHero.critical,
			accountHero.block,
			accountHero.attackSpeed,
			accountHero.moveSpeed,
			accountHero.statStrength,
			accountHero.statStamina,
			accountHero.statAgility,
			accountHero.statIntelligence,
			accountHero.statPoint,
			accountHero.statAutoDistribution,
			accountHero.magicPowder,
			accountHero.fameId,
			accountHero.fameTitleKey,
			accountHero.achieveId,
			accountHero.achieveTitleKey,
			Config.instance.SelectedPlayCharacter.WarehouseSlotCount,
			accountHero.starEssense,
			accountHero.ownDia,
			accountHero.beadPowder,
			accountHero.pkPoint,
			accountHero.heart
		);

		_view.gameUI.SetLevel();

		if (_oldLevel < Config.instance.SelectedPlayCharacter.TotalLevel) {
			PlayerLevelUp();
		}

		// Passing false skips only the battle-power save and display; level, HP, FP and experience
		// are still redrawn.
		if (bChangeBattlePower) {
			_view.gameUI.SaveCurrentBattlePower();
			_view.gameUI.DisplayBattlePower();
			_view.gameUI.SetBattlePower();
		}

		_view.gameUI.SetHP();
		_view.gameUI.SetFP();
		_view.gameUI.SetExperience();
	}

	public void PlayLevelupEffect(Int32 nHeroId)
	{
		if (!HeroManager.ContainsKey(nHeroId)) {
			return;
		}

		HeroManager[nHeroId].PlayLevelUpEffect();
	}

	/// <summary>
	/// Writes the new level and stat values supplied by the caller, plays the level-up effect on
	/// the local hero, and refreshes level, battle power and the main quest display.
	/// </summary>
	public void CharacterLevelUp(Int32 nLevel, Int32 nStatPoint, Int32 nStatStamina, Int32 nStatStrength, Int32 nStatAgility, Int32 nStatIntelligence)
	{
		Config.instance.SelectedPlayCharacter.Level = nLevel;
		Config.instance.SelectedPlayCharacter.StatPoint = nStatPoint;
		Config.instance.SelectedPlayCharacter.StatStamina = nStatStamina;
		Config.instance.SelectedPlayCharacter.StatStrength = nStatStrength;
		Config.instance.SelectedPlayCharacter.StatAgility = nStatAgility;
		Config.instance.SelectedPlayCharacter.StatIntelligence = nStatIntelligence;

		PlayLevelupEffect(PlayerId);

		_view.gameUI.SetLevel();
		_view.gameUI.SaveCurrentBattlePower();
		_view.gameUI.DisplayBattlePower();
		_view.gameUI.SetBattlePower();
		_view.gameUI.OnUpdateMainQuest();

		// HP is refilled last, reading TotalMaxHp only after the new level and stats are stored,
		// and both Hp and HpBar are set to its value cast to int.
		Config.instance.SelectedPlayCharacter.Hp = (int)Config.instance.SelectedPlayCharacter.TotalMaxHp;
		Config.instance.SelectedPlayCharacter.HpBar = (int)Config.instance.SelectedPlayCharacter.TotalMaxHp;
		_view.gameUI.SetHP();
	}

	/// <summary>
	/// Only a main quest of Type 3 whose ItemId matches is updated. A null main quest or any other
	/// item is ignored.
	/// </summary>
	protected void UpdateCollectQuest(Int32 nItemId, Int32 nCnt)
	{
		if (Config.instance.SelectedPlayCharacter.MainQuest != null &&
			Config.instance.SelectedPlayCharacter.MainQuest.Type == 3 &&
			Config.instance.SelectedPlayCharacter.MainQuest.ItemId == nItemId) {
			Config.instance.SelectedPlayCharacter.MainQuest.UpdateQuestItem(nItemId, nCnt);
		}
	}

	#endregion

	/// <summary>
	/// Clears each registry, then removes every matching object that FindObjectsOfType finds,
	/// including ones that were never registered; inactive objects are not returned by that call.
	/// Monsters are destroyed directly, players go through RemoveObject, and items through Kill.
	/// </summary>
	public void ResetObjects()
	{
		MonsterManager.Clear();
		MonsterDataManager.Clear();
		CMonsterObject[] monsterArr = GameObject.FindObjectsOfType<CMonsterObject>();
		for (int i = 0; i < monsterArr.Length; i++) {
			UnityEngine.Object.Destroy(monsterArr[i].gameObject);
		}

		HeroManager.Clear();
		HeroDataManager.Clear();
		CPlayerObject[] playerArr = GameObject.FindObjectsOfType<CPlayerObject>();
		for (int i = 0; i < playerArr.Length; i++) {
			playerArr[i].RemoveObject();
		}

		ItemManager.Clear();
		ItemObject[] itemArr = GameObject.FindObjectsOfType<ItemObject>();
		for (int i = 0; i < itemArr.Length; i++) {
			itemArr[i].Kill();
		}
	}

	/// <summary>
	/// Sets the static Inst of each listed area controller to null.
	/// </summary>
	protected void ResetInstanceController()
	{
		TownController.Inst = null;
		RegionController.Inst = null;
		DungeonController.Inst = null;
		ExpDungeonController.Inst = null;
		GoldDungeonController.Inst = null;
		CursedDockController.Inst = null;
	}

	/// <summary>
	/// Returns null for an unknown id, so callers can test the result instead of checking the key
	/// first.
	/// </summary>
	public CMonsterObject FindMonster(Int64 lnInstanceId)
	{
		CMonsterObject monster = null;

		if (MonsterManager.ContainsKey(lnInstanceId)) {
			monster = MonsterManager[lnInstanceId];
		}

		return monster;
	}
}

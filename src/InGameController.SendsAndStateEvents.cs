/*
 * Turns local actions into outgoing client events and commands, and applies incoming server
 * notifications to the scene and to cached game data. Each Send method fills a packet body and
 * passes it to SendGenericEvent or SendGenericCommand, always with true as the third argument. The
 * Receive methods keep two sets of dictionaries in step: HeroDataManager and MonsterDataManager
 * hold data records, while HeroManager and MonsterManager hold the spawned scene objects. In
 * Region and Town, hero objects are spawned and removed by distance from the local player, and a
 * spawn can be queued or started as a coroutine. Many handlers also read the current location from
 * Config.instance to decide on dungeon counters, kill streaks and HP UI.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ClientCommon.ClientEventBody;
using ClientCommon.PacketData;

public partial class InGameController : ViewController 
{
	/// <summary>
	/// Positions are copied into a PDVector3 one component at a time, because the packet body uses
	/// its own vector type rather than Unity's Vector3.
	/// </summary>
	public void SendMonsterBeginAttackEvent (long lnMonsterInstanceId, int nAttackNo, Vector3 position, float fRotationY)
	{
		CEBMonsterBeginAttackEventBody body = new CEBMonsterBeginAttackEventBody();
		body.attackMotionNo= nAttackNo;
		body.monsterInstanceId = lnMonsterInstanceId;
		body.position = new PDVector3(position.x, position.y, position.z);
		body.rotationY = fRotationY;
		
		SendGenericEvent (body, ClientEventName._MonsterBeginAttack, true);
	}
	
	public void SendMonsterAttackHitEvent (long lnMonsterId)
	{
		CEBMonsterAttackHitEventBody body = new CEBMonsterAttackHitEventBody();
		body.monsterInstanceId = lnMonsterId;
		
		SendGenericEvent (body, ClientEventName._MonsterAttackHit, true);
	}
	
	/// <summary>
	/// The revival commands each carry an empty body; the command name alone tells the server which
	/// kind of revival is requested.
	/// </summary>
	public void SendHeroInstantRevival()
	{
		InstantRevivalCommandBody body = new InstantRevivalCommandBody();
		
		SendGenericCommand (body, ClientCommandName._InstantRevival, true);
	}
	
	public void SendLogOutCommand ()
	{
		HeroLogoutCommandBody body = new HeroLogoutCommandBody();
		
		SendGenericCommand (body, ClientCommandName._HeroLogout, true);
	}
	
	public void SendDiaInstantRevival()
	{
		DiaInstantRevivalCommandBody body = new DiaInstantRevivalCommandBody();
		
		SendGenericCommand (body, ClientCommandName._DiaInstantRevival, true);
	}
	
	public void SendRevivalStoneInstantRevival()
	{
		RevivalStoneInstantRevivalCommandBody body = new RevivalStoneInstantRevivalCommandBody();
		
		SendGenericCommand (body, ClientCommandName._RevivalStoneInstantRevival, true);
	}
	
	public void SendEnterPrevPlaceCommand()
	{
		EnterPrevPlaceCommandBody body = new EnterPrevPlaceCommandBody();
		
		SendGenericCommand (body, ClientCommandName._EnterPrevPlace, true);
	}

	//텔레포트
	public void SendTeleportOther(int nContinentId, Vector3 position, float fRotationY)
	{
		TeleportOtherCommandBody body = new TeleportOtherCommandBody();
		body.continentId = nContinentId;
		body.position = new PDVector3(position.x,position.y,position.z);
		body.rotationY = fRotationY;
		
		SendGenericCommand (body, ClientCommandName._TeleportOtherContinent, true);
	}

	public void SendTeleportSame(Vector3 position, float fRotationY)
	{
		TeleportSameCommandBody body = new TeleportSameCommandBody();
		body.position = new PDVector3(position.x,position.y,position.z);
		body.rotationY = fRotationY;

		
		SendGenericCommand (body, ClientCommandName._TeleportSameContinent, true);
	}
	//텔레포트끝
	//탈것
	public void SendRidePet()
	{
		RidePetCommandBody body = new RidePetCommandBody();
		
		SendGenericCommand (body, ClientCommandName._RidePet, true);
	}

	public void SendUnRidePet()
	{
		UnRidePetCommandBody body = new UnRidePetCommandBody();

		SendGenericCommand (body, ClientCommandName._UnRidePet, true);
	}
	 
	//이륙

	public void SendStartTakeOffMotion(Vector3 position)
	{
		StartTakeOffMotionCommandBody body = new StartTakeOffMotionCommandBody();
		body.position = new PDVector3(position.x, position.y, position.z);

		SendGenericCommand (body, ClientCommandName._StartTakeOffMotion, true);
	}

	public void SendStartTakeOff ()
	{
		StartTakeOffCommandBody body = new StartTakeOffCommandBody();
		
		SendGenericCommand (body, ClientCommandName._StartTakeOff, true);
	}

	public void SendCompleteTakeOff()
	{
		CompleteTakeOffCommandBody body = new CompleteTakeOffCommandBody();
		
		SendGenericCommand (body, ClientCommandName._CompleteTakeOff, true);
	}
	
	//착륙 

	public void SendStartLanding ( Vector3 landingPosition, float fRotationY)
	{
		Debug.Log ("Landing");
		StartLandingCommandBody body = new StartLandingCommandBody();
		body.position = new PDVector3(landingPosition.x, landingPosition.y, landingPosition.z);
		body.rotationY = fRotationY;

		SendGenericCommand (body, ClientCommandName._StartLanding, true);
	}

	public void SendCompleteLanding ()
	{
		CompleteLandingCommandBody body = new CompleteLandingCommandBody();

		SendGenericCommand (body, ClientCommandName._CompleteLanding, true);
	}
	
	//몬스터 텔레포트 
	public void SendMonsterTeleport(long instanceId, PDVector3 position, float rotationY)
	{
		MonsterTeleportCommandBody body = new MonsterTeleportCommandBody();

		// The id is queued before the command is sent, so the queue holds ids in the order their
		// teleport commands went out.
		SetTeleportMonsterInstanceId.Enqueue(instanceId);

		body.instanceId = instanceId;
		body.position = position;
		body.rotationY = rotationY;

		SendGenericCommand (body, ClientCommandName._MonsterTeleport, true);
	}
	//끝


	public void SendHeroMoveStartEventBody (int nAccountHeroId)
	{
		CEBHeroMoveStartEventBody body = new CEBHeroMoveStartEventBody();
		body.accountHeroId = nAccountHeroId;
		
		SendGenericEvent(body, ClientEventName._HeroMoveStart, true);
	}

	public void SendHeroMoveEndEventBody (int nAccountHeroId)
	{
		CEBHeroMoveEndEventBody body = new CEBHeroMoveEndEventBody();
		body.accountHeroId = nAccountHeroId;
		
		SendGenericEvent(body, ClientEventName._HeroMoveEnd, true);
	}
	
	public void SendMonsterBeginCastEvent (int nMonsterInstanceId, float fRotationY, Vector3 position, Vector3 targetPosition)
	{
		CEBMonsterBeginCastEventBody body = new CEBMonsterBeginCastEventBody();
		body.monsterInstanceId = nMonsterInstanceId;
		body.rotationY= fRotationY;
		body.position = new PDVector3(position.x,position.y,position.z);
		body.targetPosition = new PDVector3(targetPosition.x,targetPosition.y, targetPosition.z);
		
		SendGenericEvent (body, ClientEventName._MonsterBeginCast, true);
	}
	
	public void SendMonsterBeginSkillEvent (int nMonsterInstanceId, int nSkillId)
	{
		CEBMonsterBeginSkillEventBody body  = new CEBMonsterBeginSkillEventBody();
		body.monsterInstanceId = nMonsterInstanceId;
		
		SendGenericEvent (body, ClientEventName._MonsterBeginSkill, true);
	}
	
	/// <summary>
	/// Builds one hit target per id, keeping the order of the input array. An empty array sends an
	/// empty target list, and a null array throws on Length before anything is sent.
	/// </summary>
	public void SendMonsterSkillHitEvent(int[] nAccountIds, long lnMonstersInstanceId)
	{
		CEBMonsterSkillHitEventBody body = new CEBMonsterSkillHitEventBody();
		
		body.targets = new PDHeroHitTarget[nAccountIds.Length];
		for(int i =0; i<nAccountIds.Length; i++) 
		{
			PDHeroHitTarget target = new PDHeroHitTarget();
			target.accountHeroId = nAccountIds [i];
			body.targets [i] = target;
		}
		
		body.monsterInstanceId = lnMonstersInstanceId;
		
		SendGenericEvent(body, ClientEventName._MonsterSkillHit, true);	
	}
	
	/// <summary>
	/// Spawns the whole scene on entry. In Town and Region, the NPC list comes from the continent
	/// whose id is encoded in the scene name.
	/// </summary>
	public virtual void ReceiveEnterPlayer(PDAccountHero myAccountHero, PDAccountHero[] accountHeroes = null, PDMonsterInstance[] monsters = null, PDDropObject[] dropObjects = null) 
	{
		List<Npc> npcList = null;
		if (Location == PlayerLocation.Town || Location == PlayerLocation.Region)
		{
			// The scene name must split on '_' into exactly two parts, and the second part is read
			// as the continent id; for example "Town_3" gives 3. Any other shape, or a part that
			// fails to parse, leaves the id at 0.
			string[] strSplits = _view.gameObject.scene.name.Split(new char[] { '_' });
			int continentId = 0;
			if(strSplits.Length == 2)
			{
				int.TryParse(strSplits[1], out continentId);
			}
			// List.Find returns null when no continent has that id, so the NpcList read below
			// needs a matching entry in ContinentList.
			var isContinent = Config.instance.ContinentList.Find(a => a.ContinentId == continentId);
			npcList = isContinent.NpcList;			
		}

		_view.CreateObjects(myAccountHero, accountHeroes, monsters, dropObjects, npcList);

		// The teleport flag is cleared only after the objects exist, so any arrival by teleport
		// ends here.
		Config.instance.SelectedPlayCharacter.Teleport = false;

		// In Arena and Guild Dungeon, the dungeon UI shows the number of hero objects now in the
		// scene.
		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildDungeon)
		{
			_view.gameUI.UpdateDungeonState(HeroManager.Count);
		}
	}

	/// <summary>
	/// Registers a hero that joins the area and decides whether to spawn its object now, spawn it
	/// asynchronously, or only move an existing one. isLoaded tracks whether a spawn has been
	/// started or succeeded.
	/// </summary>
	public virtual void ReceiveEnterUser(PDAccountHero hero)
	{
		var isLoaded = false; 
		if (!HeroDataManager.ContainsKey (hero.accountHeroId)) 
		{
			
            // A hero that is new to the data cache is ignored entirely, and not even recorded,
            // while the local player object does not exist.
            CPlayerObject myPlayer = FindPlayer();
            if ( myPlayer == null )
                return; 
            
			AddHeroData (hero);

			if( Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town)
			{
                

                AccountHero userHero = HeroDataManager[hero.accountHeroId];
                // SqrMagnitude gives the squared distance. Here it is compared directly with the
                // value returned by GetCullDistance(2).
                float distance = Vector3.SqrMagnitude(myPlayer.transform.position - userHero.Position);

                if (distance < _view.GetCullDistance(2) && !HeroManager.ContainsKey(userHero.AccountHeroId))
                {
                    // The marker in DicAccountAsyn shows that an asynchronous load is in progress.
                    // ReceiveMoveHeroEvent checks it so the same hero is not also queued in
                    // CreateHeroList. Dictionary.Add throws if the id is already present.
                    DicAccountAsyn.Add(userHero.AccountHeroId, 0);

                    _view.StartCoroutine(CreateUserAsync(userHero));
                    isLoaded = true;
                }

			}
			else
			{
				isLoaded = CreateUserObject(hero);
			}
		}

		// This point is reached when the hero was already cached, or when the Region/Town spawn
		// was skipped because the hero was too far away or already spawned. A hero with no object
		// is then created at once; an existing object is snapped to the server position.
		if (!isLoaded) 
		{
			if(!HeroManager.ContainsKey (hero.accountHeroId))
			{
				isLoaded = CreateUserObject(hero);
                
			}
            else if (!isLoaded && HeroManager.ContainsKey(hero.accountHeroId))
            {
               HeroManager[hero.accountHeroId].transform.position = new Vector3(hero.position.x, hero.position.y, hero.position.z);
            }
		}

		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildDungeon)
		{
			// The +1 counts a hero whose spawn has started but whose object is not yet in
			// HeroManager, such as one loading in the coroutine.
			if(isLoaded && !HeroManager.ContainsKey ( hero.accountHeroId ))
			{
				_view.gameUI.UpdateDungeonState(HeroManager.Count + 1);
			}
			else
			{
				_view.gameUI.UpdateDungeonState(HeroManager.Count);
			}
		}
	}
	/// <summary>
	/// The scene object is removed from HeroManager before RemoveObject is called, and the data
	/// record is dropped too. Unknown ids are ignored, but the dungeon counter is still refreshed.
	/// </summary>
	public virtual void ReceiveExitUser(int characterAccountId)
	{
		if( HeroManager.ContainsKey(characterAccountId))
		{
			CObject obj = HeroManager[characterAccountId];
			HeroManager.Remove(characterAccountId);
			obj.RemoveObject();
		}
		
		if(HeroDataManager.ContainsKey(characterAccountId))
		{
			HeroDataManager.Remove(characterAccountId);
		}

		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildDungeon)
		{
			_view.gameUI.UpdateDungeonState(HeroManager.Count);
		}
	}

	/// <summary>
	/// In Region and Town, the move also drives distance culling. Elsewhere it only updates the
	/// positions of whichever records and objects exist.
	/// </summary>
	public virtual void ReceiveMoveHeroEvent ( int characterAccountId, Vector3 position)
	{
		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town)
		{
			CPlayerObject myPlayer = FindPlayer();
			if ( myPlayer == null )
				return; 

			// Height is zeroed on both points, so culling uses only the horizontal distance.
			Vector3 srcPos = new Vector3(myPlayer.transform.position.x, 0, myPlayer.transform.position.z);
			Vector3 targetPos = new Vector3(position.x, 0, position.z);
			
			float distance = Vector3.SqrMagnitude(srcPos - targetPos );			
			// The cull distance is squared so it can be compared with the squared distance without
			// a square root.
			float cullDistance = Mathf.Pow(_view.GetCullDistance (2), 2);

			if (HeroManager.ContainsKey (characterAccountId))
			{
				HeroManager[characterAccountId].UpdatePosition(position);

				// The extra 5 adds a margin between despawn and respawn. With a cull distance of
				// 10, the object is removed only above 105 and queued again only below 100.
				// Between those values nothing changes, so a hero standing near the edge does not
				// flicker in and out.
				if ( distance > cullDistance + 5f )
				{
					HeroManager[characterAccountId].RemoveObject();
					HeroManager.Remove(characterAccountId);
				}
			}

			if( HeroDataManager.ContainsKey(characterAccountId))
			{
				HeroDataManager[characterAccountId].UpdatePosition(position);
				
				// A hero inside range that has no object and is not yet queued goes into
				// CreateHeroList, unless a coroutine load is already marked for it in
				// DicAccountAsyn.
				if( distance < cullDistance  && !HeroManager.ContainsKey(characterAccountId) && !CreateHeroList.Contains(characterAccountId))
				{
					if ( DicAccountAsyn.ContainsKey(characterAccountId) == false ) 
						CreateHeroList.Add(characterAccountId);
				} 
				else if(distance > cullDistance + 5f && CreateHeroList.Contains(characterAccountId) && !HeroManager.ContainsKey(characterAccountId)) 
				{
					CreateHeroList.Remove(characterAccountId);
				}
			}
		}
		else
		{
			if (HeroDataManager.ContainsKey(characterAccountId))
			{
				HeroDataManager[characterAccountId].UpdatePosition(position);
			}
			
			if (HeroManager.ContainsKey(characterAccountId))
			{	
				HeroManager[characterAccountId].UpdatePosition(position);
				
			}
		}

	}

	/// <summary>
	/// The scene object and the data record are moved separately; either one may be missing, such
	/// as data for a monster with no spawned object.
	/// </summary>
	public void ReceiveMoveMonsterEvent(long lnMonsterInstanceId, Vector3 position, float rotationY)
	{
	

		if (MonsterManager.ContainsKey(lnMonsterInstanceId))
		{
			MonsterManager[lnMonsterInstanceId].UpdatePosition(position);
		
		}

		if (MonsterDataManager.ContainsKey(lnMonsterInstanceId))
		{
			MonsterDataManager[lnMonsterInstanceId].UpdatePosition(position);
		}
	}
	
	public virtual void ReceiveHeroBeginAttackEvent(int characterAccountId, int nAttackNo, float fRotationY)
	{
		if (HeroManager.ContainsKey (characterAccountId))
		{
			HeroManager[characterAccountId].UpdateAttack(nAttackNo, fRotationY);
		}
	}

	/// <summary>
	/// For other heroes, the cast is replayed on their object. For the local player, the server's
	/// skill degree is written into the matching entry of the player's skill list, and the skill
	/// buttons are refreshed.
	/// </summary>
	public virtual void ReceiveHeroBeginCastEvent(SEBHeroBeginCastEventBody body)
	{
		if (HeroManager.ContainsKey(body.accountHeroId))
		{

			if (body.accountHeroId != PlayerId )
			{
				Vector3 targetPos = new Vector3(body.targetPosition.x, body.targetPosition.y, body.targetPosition.z);
				HeroManager [body.accountHeroId].UpdateSkill (body.heroRotationY, body.skillId, targetPos);
			}
			else
			{
				Config.instance.SelectedPlayCharacter.AccountHeroSkillList.Find (a => a.HeroSkillId == body.skillId).UpdateSkillDegree (body.skillDegree);
				_view.gameUI.UpdateCharacterButton ();
			}
			
		}
	}

	public void ReceiveHeroAbnormalStateFinishEvent(SEBHeroAbnormalStateFinishedEventBody body)
	{
		if (HeroManager.ContainsKey (body.accountHeroId))
		{
			HeroManager[body.accountHeroId].RemoveAbnormalState(body.abnormalStateInstanceId, null);
		}
	}

	
	/// <summary>
	/// The data record is added only the first time an instance id is seen, while CreateMonster is
	/// still called on every add event.
	/// </summary>
	public virtual void ReceiveMonsterAddEvent(PDMonsterInstance monster)
	{
		Mob monsterData = new Mob(monster);
		if (!MonsterDataManager.ContainsKey(monster.instanceId))
		{
			MonsterDataManager.Add(monster.instanceId, new Mob(monster));
		}

		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.FallenCity)
		{
			for (int i = 0; i < Config.instance.FallenCity.FallenCityHiddenBossMonsterList.Count; i++)
			{
				// In Fallen City, a hidden boss triggers a toast with its name. The boss at index
				// 0 of the list sets dungeon state 2, and any later index sets 4.
				if (Config.instance.FallenCity.FallenCityHiddenBossMonsterList[i].MonsterId == monster.monsterId)
				{
					Monster bottomMonster = Config.instance.MonsterList.Find(match => match.MonsterId == Config.instance.FallenCity.FallenCityHiddenBossMonsterList[i].MonsterId);

					string strMessage = string.Format(Config.instance.Dic["A28_TXT_127"], bottomMonster.Name);
					_view.gameUI.DisplayToastMessage(strMessage, 0, ToastPosition.Center);

					_view.gameUI.UpdateDungeonState((i == 0 ? 2 : 4));
				}
			}
		}

		CreateMonster (monster);
	}

	/// <summary>
	/// Ids are taken from SetOwnerMonsterInstanceId in FIFO order. An id is consumed even if its
	/// monster is no longer in the scene, and an empty queue makes the event a no-op.
	/// </summary>
	public void ReceiveMonsterOwnerShipEvent(bool bIsSet)
	{
		if (SetOwnerMonsterInstanceId.Count == 0)
			return;

		long lnMonsterInstanceId = SetOwnerMonsterInstanceId.Dequeue();
		if (MonsterManager.ContainsKey(lnMonsterInstanceId))
		{
			CMonsterObject monster = MonsterManager[lnMonsterInstanceId];
			monster.SetMonsterOwnership(bIsSet);
		}
	}

	public void ReceiveMonsterOwnershipChangeEvent(SEBMonsterOwnershipChangeEventBody body)
	{
		// When the local player becomes the owner, the player's own entry in HeroManager is read
		// directly, so that object must exist.
		if (PlayerId == body.ownerId && MonsterManager.ContainsKey(body.monsterInstanceId))
		{
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];
			monster.SetMonsterOwnership(body.ownerType, body.ownerId, HeroManager[body.ownerId].transform);
		}
		else if (MonsterManager.ContainsKey(body.monsterInstanceId))
		{
			CMonsterObject monster = MonsterManager[body.monsterInstanceId];
			// For any other owner, the target transform is null when that hero has no scene
			// object, and ownership is still applied.
			Transform target = HeroManager.ContainsKey(body.ownerId) ? HeroManager[body.ownerId].transform : null;
			monster.SetMonsterOwnership(body.ownerType, body.ownerId, target);
		}
	}

	public void ReceiveMonsterBeginAttackEvent(float fRotateY, int nAttackNo, long monsterInstanceId)
	{
		if (MonsterManager.ContainsKey(monsterInstanceId))
		{
			CMonsterObject monster = MonsterManager[monsterInstanceId];
			monster.UpdateAttack(nAttackNo, fRotateY);
		}

	}

	public void ReceiveMonsterABnormalStateFinishEvent(SEBMonsterAbnormalStateFinishedEventBody body)
	{
		if (MonsterManager.ContainsKey(body.monsterInstanceId))
		{
			MonsterManager[body.monsterInstanceId].RemoveAbnormalState(body.abnormalStateInstanceId, body);
		}
	}

	/// <summary>
	/// The monster's last HP is always stored. Only hits by the local player show damage text, and
	/// they update the target HP bar only when this monster is the current target.
	/// </summary>
	public virtual void ReceiveMonsterAbnormalStateHitEvent(SEBMonsterAbnormalStateHitEventBody body)
	{
		if (MonsterManager.ContainsKey (body.monsterInstanceId))
		{
			MonsterManager[body.monsterInstanceId].m_nLastHP = body.hp;
			// A "PDHeroAttacker" cast through "as" gives null for any other attacker type, whose hit
			// shows no damage number.
			PDHeroAttacker attacker = body.attacker as PDHeroAttacker;
			if (attacker != null && attacker.accountHeroId == PlayerId)
			{
                
                _view.gameUI.DisplayHUDText(MonsterManager[body.monsterInstanceId].transform.position, "ATTACK", body.damage.ToString());

				if (FindPlayer().playerControl.Target != null && FindPlayer().playerControl.TargetInstanceId == body.monsterInstanceId)
				{
					// Hp is set to the absolute value from the server, while HpBar is reduced by
					// hpDamage. The bar therefore follows the damage deltas rather than being
					// recomputed from Hp.
					MonsterDataManager[body.monsterInstanceId].Hp = body.hp;
					MonsterDataManager[body.monsterInstanceId].HpBar -= body.hpDamage;

					FindPlayer().playerControl.UpdateTargetHpBar(body.hp <= 0 ? true : false, MonsterDataManager[body.monsterInstanceId].HpBar, body.monsterInstanceId);
				}
			}

		}
		// Death handling runs whoever the attacker was: the sound plays, then the object, the data
		// record and the map marker are removed, and the monster count is refreshed.
		if (body.hp <= 0)
		{
			//몬스터 죽음
			if(MonsterManager.ContainsKey(body.monsterInstanceId))
			{
				MonsterManager[body.monsterInstanceId].PlayDeadSound();
				MonsterManager[body.monsterInstanceId].RemoveObject();
				// The killer id (0 for an attacker that is not a hero) is passed on after the object
				// is removed.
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
	/// Applies a hit to a hero. The local player gets full death or damage handling; other heroes
	/// get hit effects, death state and HP UI updates.
	/// </summary>
	public  void ReceiveHeroAbnormalStateHit(SEBHeroAbnormalStateHitEventBody body)
	{
		if (HeroManager.ContainsKey (body.accountHeroId)) {
			HeroManager [body.accountHeroId].m_nLastHP = body.hp;
		}

		if (body.accountHeroId == PlayerId)
        {
            if (HeroManager.ContainsKey(body.accountHeroId))
            {
                CPlayerObject hero = HeroManager[body.accountHeroId];
                // On death, riding is turned off in three places (the selected character, its
                // account hero, and the player object's data) before the pet is dismounted and the
                // ride button reset.
                if (body.hp <= 0)
                {
                    _view.gameUI.PlayerDisplayHUDText(hero.transform.position, string.Empty, body.damage.ToString());
					((InGame)Inst.ControlledView).PlayCommonEffect("mflyff_PlayerHitDefault", hero.transform.position + Vector3.up, Quaternion.identity, 3f);

                    Config.instance.SelectedPlayCharacter.IsRiding = false;
                    Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateRiding(false);
                    this.FindPlayer().AccountHeroData.UpdateRiding(false);
                    this.FindPlayer().EndRidePet();
                    _view.gameUI.UpdateRidePetButton(false);
                    Config.instance.SelectedPlayCharacter.Hp = 0;
                    Config.instance.SelectedPlayCharacter.HpBar = 0;
                    _view.gameUI.SetHP();
                    hero.GetComponent<PlayerControl>().Dead = true;
                    hero.PlayDeadSound();
                    hero.Dead = true;
                    hero.RemoveEffect();
                    string killerName = string.Empty;
                    // Killer type 1 is treated as a hero killer. Any other type is tried as a
                    // monster killer, and its name is used only if that monster is still in the
                    // scene.
                    if (body.killer.type == 1)
                    {
                        PDHeroKiller heroKiller = body.killer as PDHeroKiller;
                        killerName = heroKiller.name;

                        // In Arena, Team Battle Field and Guild Battle Field, the killer's streak
                        // goes up and the victim's resets. The killer's scene object is read
                        // directly from HeroManager, so it must exist.
                        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena
                        || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField
                        || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField)
                        {
                            CPlayerObject killer = HeroManager[heroKiller.accountHeroId];
                            killer.ContinuousKillCount++;
                            if (killer.ContinuousKillCount / 10 == 0)
                            {
                                _view.gameUI.EventSystemMessage(string.Format(Config.instance.Dic["SYSTEM_NAME_0039"], heroKiller.name, killer.ContinuousKillCount));
                            }
                            hero.ContinuousKillCount = 0;
                        }
                    }
                    else
                    {
                        PDMonsterKiller monsterKiller = body.killer as PDMonsterKiller;
                        if (monsterKiller != null && MonsterManager.ContainsKey(monsterKiller.instanceId))
                        {
                            killerName = MonsterManager[monsterKiller.instanceId].MobData.Name;
                        }
                    }

                    // The "Dead" tag must be defined in the project's tag list, because Unity
                    // rejects assigning an unknown tag.
                    hero.tag = "Dead";
                    _view.gameUI.OpenDeadPopup(killerName);
                }
                else
                {
                    // A hit that does not kill sets Hp to the server value and reduces HpBar by
                    // hpDamage, then refreshes the HP display and shows the damage text and hit
                    // effect.
                    Config.instance.SelectedPlayCharacter.Hp = body.hp;
                    Config.instance.SelectedPlayCharacter.HpBar -= body.hpDamage;
                    _view.gameUI.SetHP();
                    hero.AddDamage(0, 0, 0);
                    _view.gameUI.PlayerDisplayHUDText(hero.transform.position, string.Empty, body.damage.ToString());
					((InGame)Inst.ControlledView).PlayCommonEffect("mflyff_PlayerHitDefault", hero.transform.position + Vector3.up, Quaternion.identity, 3f);
				}
			}
		}
		else
		{

			if(HeroManager.ContainsKey(body.accountHeroId))
			{
				CPlayerObject attacked = HeroManager[body.accountHeroId];
				if (body.attacker is PDHeroAttacker)
				{
					PDHeroAttacker heroAttacker = body.attacker as PDHeroAttacker;
					if (HeroManager.ContainsKey(heroAttacker.accountHeroId))
					{
						CPlayerObject attcker = HeroManager[heroAttacker.accountHeroId];

						// Damage text, the hit effect and the camera shake are shown only when the
						// local player landed the hit.
						if(heroAttacker.accountHeroId == PlayerId)
						{ 
							_view.gameUI.DisplayHUDText(attacked.transform.position, "ATTACKED", body.damage.ToString());
														
							((InGame)Inst.ControlledView).PlayCommonEffect("mflyff_PlayerHitDefault", attacked.transform.position + Vector3.up, Quaternion.identity, 3.0f);
							_view.CameraDamageAction ();
						}

						// The weapon hit effect always plays for the player's own hits. For other
						// attackers it plays only while the "NotLoadingEffectId" preference is 0,
						// which is also what GetInt returns when the key is unset.
						if(heroAttacker.accountHeroId == PlayerId || PlayerPrefs.GetInt("NotLoadingEffectId") == 0)
						{
							Vector3 targetpos;
							// The effect is placed at a child named "pos_damage" when the model
							// has one, and otherwise at the hero's root position.
							if(attacked.transform.FindChild ("pos_damage") == null)
							{
								targetpos = attacked.transform.position;
							}
							else
							{
								targetpos = attacked.transform.FindChild ("pos_damage").position;
							}
							Transform effect = _view.PlayHeroEffect (attcker.CharacterId,  
							                                         "mflyff_" + attcker.WeaponIndex + "_AttackHit",
							                                         targetpos,
							                                         Quaternion.identity, 3f);
						}
						
					}
				}


				// A killed hero is dismounted, played its death sound, flagged dead in both code
				// and the animator, retagged, and has its collection work and effects stopped.
				if(body.hp <= 0)
				{
					attacked.EndRidePet();
					attacked.PlayDeadSound();
					attacked.Dead = true;
					attacked.GetComponent<Animator>().SetBool("dead", true);
					attacked.tag = "Dead";
					attacked.SleepCollect();
					attacked.RemoveEffect();
					{
					
						if (body.killer.type == 1)
						{	

							PDHeroKiller heroKiller = body.killer as PDHeroKiller;
							if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena
							|| Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField
							|| Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField)
							{
								CPlayerObject killer = HeroManager[heroKiller.accountHeroId];
								killer.ContinuousKillCount++;
								if (killer.ContinuousKillCount / 10 == 0)
								{
									_view.gameUI.EventSystemMessage(string.Format(Config.instance.Dic["SYSTEM_NAME_0039"], heroKiller.name, killer.ContinuousKillCount));
								}
								attacked.ContinuousKillCount = 0;
							}

							// OnPlayerKillUser fires only when the local player is the hero killer
							// and a handler is attached.
							if(((PDHeroKiller)body.killer).accountHeroId == PlayerId && OnPlayerKillUser != null)
							{
								Debug.Log("플레이어 킬");
								OnPlayerKillUser();
							}
						}
					}

				}
			}

			// In Field of Honor, HP is written through the scene object's own data and only the
			// target HP widget is refreshed. Elsewhere the cached data record is updated, and both
			// target HP widgets are refreshed for heroes other than the local player.
			if(_location == PlayerLocation.FieldOfHonor)
			{if(HeroManager.ContainsKey(body.accountHeroId))
			{
				var user = HeroManager[body.accountHeroId];

						user.AccountHeroData.UpdateHeroHP(body.hp);
						user.AccountHeroData.HpBar -= body.hpDamage;

						_view.gameUI.UpdateTargetHp(body.accountHeroId, 0, user.AccountHeroData.TotalLevel, user.AccountHeroData.HpBar, user.AccountHeroData.MaxHp);
						
				}
			}
			else
			{

				if(HeroDataManager.ContainsKey(body.accountHeroId))
				{
				HeroDataManager[body.accountHeroId].UpdateHeroHP(body.hp);
				HeroDataManager[body.accountHeroId].HpBar -= body.hpDamage;


				if(body.accountHeroId != PlayerId)
				{
					_view.gameUI.UpdateTargetHp (body.accountHeroId, 0, HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, HeroDataManager[body.accountHeroId].MaxHp);
					_view.gameUI.UpdateTargetPlayerHp (HeroDataManager[body.accountHeroId].TotalLevel, HeroDataManager[body.accountHeroId].HpBar, HeroDataManager[body.accountHeroId].MaxHp);
				}

				}
			}
			}
		
	}

}

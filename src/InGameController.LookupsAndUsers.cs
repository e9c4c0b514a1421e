/*
 * Keeps the scene's registries of monsters and other players' heroes, and builds, tags, places and
 * updates hero objects from account data. Lookups read the id-keyed dictionaries (MonsterManager,
 * MonsterDataManager, HeroManager, HeroDataManager) and return null on a miss. The Add methods
 * fill the data dictionaries, and CreateUser or CreateUserAsync turn an AccountHero into a spawned
 * object registered in HeroManager. Spawning works out the effective PvP mode from the character's
 * settings, location and continent, then picks a "Player"/"User" or "Mob" tag and layer, which
 * SetFieldPvpMode and ChangePvpEnemy later rewrite on existing objects. Positions are snapped
 * through the per-scene height map loaded by InitializeHeightInfo and through NavMesh sampling,
 * and heroes that cannot reach any portal are moved beside the nearest one.
 */
using UnityEngine;
using System.Collections;
using System;
using ClientCommon.PacketData;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using WebCommon;
using TapjoyUnity;
using ClientCommon.ServerEventBody;

public partial class InGameController : ViewController
{
	/// <summary>
	/// 몬스터 인스턴스ID로 몬스터 정보를 리턴.
	/// </summary>
	/// <returns>The monster data.</returns>
	/// <param name="lnInstanceId">Monster instance identifier.</param>
	public Mob FindMonsterData(long lnInstanceId)
	{
		// Keyed by the instance id that AddMonsterData uses, not the monsterCharacterId it records
		// in m_listMonId. A miss returns null instead of throwing, so callers must null-check.
		Mob retval = null;

		// 몬스터 데이터 찾기
		if (MonsterDataManager.ContainsKey(lnInstanceId))
		{
			retval = this.MonsterDataManager[lnInstanceId];
		}

		return retval;
	}

	/// <summary>
	/// 몬스터 매니저에 등록된 몬스터를 제거하고, 몬스터 데이터 매니저에 등록된 몬스터 정보를 제거한다.
	/// </summary>
	/// <param name="nKillerId">Killer identifier.</param>
	/// <param name="lnInstanceId">Ln instance identifier.</param>
	public virtual void RemoveMonsterManger(int nKillerId, long lnInstanceId)
	{
		// Each dictionary is checked and cleared on its own, so an id that has only an object
		// entry or only a data entry is still removed from whichever holds it. An unknown id does
		// nothing.
		if (MonsterManager.ContainsKey(lnInstanceId))
        {
            MonsterManager.Remove(lnInstanceId);
		}

		if (MonsterDataManager.ContainsKey(lnInstanceId))
		{
			MonsterDataManager.Remove(lnInstanceId);
		}
	}

	/// <summary>
	/// 계정 캐릭터 ID로, 캐릭터를 찾아옴
	/// </summary>
	/// <returns>The hero.</returns>
	/// <param name="nUserId">user id.</param>
	public CPlayerObject FindHero(int nUserId)
	{
		// Keyed by account hero id, as CreateUser and CreateUserAsync register entries. Returns
		// null when no object has been spawned for that id yet, including while CreateUserAsync is
		// still waiting for its prefab.
		if (HeroManager.ContainsKey(nUserId))
		{
			return this.HeroManager[nUserId];
		}

		return null;
	}

	/// <summary>
	/// 자신의 계정 캐릭터를 가져오는 함수
	/// </summary>
	/// <returns>The player.</returns>
	public CPlayerObject FindPlayer()
	{
		// Side effect: if the static instance points at another controller, it is repointed to
		// this one before the lookup, so calling this also makes this controller the one Inst
		// returns.
		if (Inst != this)
		{
			InGameController._instance = this;
		}

		// The local hero is stored in HeroManager under PlayerId like every other hero, so null
		// means the player's own object is not registered.
		if (HeroManager.ContainsKey(this.PlayerId))
		{
			return this.HeroManager[this.PlayerId];
		}

		return null;
	}

	/// <summary>
	/// 계정 케릭터 ID를 분별하여, 계정 케릭터에 대한 정보를 조회한다. 
	/// </summary>
	/// <returns>The hero data.</returns>
	/// <param name="nAccountheroId">Account hero identifier.</param>
	public AccountHero FindHeroData(int nAccountheroId)
	{
		// Entries only come from AddHeroData, which keeps the first data added for an id, so this
		// returns that first object or null.
		AccountHero retval = null;

		// 계정 캐릭터 데이터 찾기
		if (this.HeroDataManager.ContainsKey(nAccountheroId))
		{
			retval = this.HeroDataManager[nAccountheroId];
		}

		return retval;
	}

	public  int MonstersCount()
	{
		// Counts spawned monster objects in MonsterManager, not entries in MonsterDataManager.
		return MonsterManager.Count;
	}

	public  void UpdateMonsterCount()
	{
		// The dungeon UI counter is refreshed only in the CursedDock location, while
		// OnUpdateMonsterCount subscribers are notified in every location with the same
		// MonsterManager count.
		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.CursedDock)
		{
			this._view.gameUI.UpdateDungeonMonsterCount(MonsterManager.Count);
		}
		if (OnUpdateMonsterCount != null) OnUpdateMonsterCount(MonsterManager.Count);
	}

    public void Teleport(int nContinentId, Vector3 position, float fRotationY)
    {
        // Runs only in Town or Region; anywhere else the call is ignored and no teleport state is
        // stored.
        if (Location != PlayerLocation.Town && Location != PlayerLocation.Region) return;
        // Called before either branch, so every monster in MonsterManager drops its target even
        // when the teleport leads to a scene load.
        ChangeMonsterTarget();
        // Same continent: the teleport fields are recorded and SendTeleportSame is used, with no
        // scene reload.
        if (Config.instance.SelectedPlayCharacter.ContinentId == nContinentId)
        {
            Config.instance.SelectedPlayCharacter.Teleport = true;
            Config.instance.SelectedPlayCharacter.TeleportContinentID = nContinentId;
            Config.instance.SelectedPlayCharacter.TeleportPosition = position;
            Config.instance.SelectedPlayCharacter.TeleportRotationY = fRotationY;
            SendTeleportSame(position, fRotationY);
        }
        else
        {
            // Continent 0 maps to the Town scene; any other id is padded to two digits, e.g. 7
            // gives "Region_07". The teleport fields are set before the LoadScene coroutine starts
            // on the game UI.
            string sceneName = string.Empty;
            if (nContinentId == 0)
            {
                sceneName = "Town";
            }
            else
            {
                sceneName = "Region_" + nContinentId.ToString("00");
            }
            Config.instance.SelectedPlayCharacter.Teleport = true;
            Config.instance.SelectedPlayCharacter.TeleportContinentID = nContinentId;
            Config.instance.SelectedPlayCharacter.TeleportPosition = position;
            Config.instance.SelectedPlayCharacter.TeleportRotationY = fRotationY;
            _view.gameUI.StartCoroutine("LoadScene", sceneName);
        }
    }

    public void UpdateNotLoadingUsers(bool value)
    {
        // Arena and FieldOfHonor are skipped, leaving other heroes as they are. Elsewhere, value
        // true hides other heroes' Skin child and false shows it again.
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.FieldOfHonor)
        {
            return;
        }
        Dictionary<int, CPlayerObject>.Enumerator enumerator = HeroManager.GetEnumerator();
        // The toggle button is refreshed before the loop, so it updates even when HeroManager
        // holds only the local hero.
        _view.gameUI.UpdateUserLoadingToggleButton();
        while (enumerator.MoveNext())
        {
            CPlayerObject tempHero = enumerator.Current.Value;
            if (tempHero.AccountHeroData.AccountHeroId == this.PlayerId)
            {
                // The local hero is never hidden here; its own pet is handled by
                // UpdateNotLoadingMyPet.
                continue;
            }
            Transform mySkin = tempHero.transform;

            mySkin.Find("Skin").gameObject.SetActive(!value);
            // Pets are ended and removed in both directions. When showing (value false) they are
            // rebuilt below from the account data, so a hidden hero keeps no pet.
            tempHero.EndRidePet();
            tempHero.RemovePet();
            if (!value)
            {
                var hero = tempHero.AccountHeroData;
                var switchE = tempHero.GetComponent<SwitchEquipment>();
                switchE.SetCharacterIdx(hero.HeroId);
                // Each equipped gear is reapplied by slot, gear id and enchant level after
                // SetCharacterIdx is given the hero id.
                for (int i = 0; i < hero.EquippedGears.Length; i++)
                {
                    switchE.ChangeEquipment(hero.EquippedGears[i].equippedGearSlotId, hero.EquippedGears[i].gearId, hero.EquippedGears[i].enchantLevel);
                }
                // A pet is restored only when a pet id is set and the hero is not flying; riding
                // heroes get UpdateRidePet, others UpdateParticipatePet.
                if (hero.ParticipatePetId != 0 && hero.IsFlying == false)
                {
                    if (hero.IsRiding)
                    {
                        tempHero.UpdateRidePet();
                    }
                    else
                    {
                        tempHero.UpdateParticipatePet();
                    }
                }
            }
        }
    }

    public void UpdateNotLoadingMyPet(bool value)
    {
        // Goes through FindPlayer, so this also repoints the static instance. Hiding (true) ends
        // the ride through playerControl when the character's config says riding, otherwise
        // removes the pet; showing (false) only calls UpdateParticipatePet.
        CPlayerObject me = FindPlayer();
        if (value)
        {
            if (Config.instance.SelectedPlayCharacter.IsRiding)
            {
                me.playerControl.EndRidePet();
            }
            else
            {
                me.RemovePet();
            }
        }
        else
        {
            me.UpdateParticipatePet();
        }
    }

    public void AddHeroData(PDAccountHero hero)
	{
        // A null packet is logged and ignored. An id already present keeps its existing
        // AccountHero, so later packets for the same id are dropped here.
        if (hero == null)
        {
            Debug.LogWarning("PDAccountHero is Null");
            return;
        }
        if (false == HeroDataManager.ContainsKey(hero.accountHeroId))
		{
			this.HeroDataManager.Add (hero.accountHeroId, new AccountHero(hero));
        }
	}

	public  void AddMonsterData(PDMonsterInstance monster)
	{
		// Null is logged and ignored. Monster data is keyed by instance id and never replaced once
		// added; m_listMonId gets each distinct monsterCharacterId once, e.g. three instances of
		// the same monster type add one entry.
		if (monster == null)
		{
			Debug.LogWarning("PDMonsterInstance is Null");
			return;
		}
		if (MonsterDataManager.ContainsKey(monster.instanceId) == false)
		{
			MonsterDataManager.Add(monster.instanceId, new Mob(monster));
		}
		if (m_listMonId.Contains(monster.monsterCharacterId) == false)
		{
			m_listMonId.Add(monster.monsterCharacterId);
		}
	}

    /// <summary>
    /// 나의 캐릭터의 위치를 포탈과 상호작용 가능한 범위로 이동시킵니다.
    /// 플레이어가 진입한 방법이 순간이동이 아닌 경우에 강제로 이동시키기 때문에 
    /// 무조건 플레이어캐릭터가 움직인다.
    /// </summary>
    /// <param name="playerObject"></param>
    public void AdjustHeroPositionToPortal(CPlayerObject playerObject)
    {
        // 마을이나 지역 이외의 컨텐츠에서는 Portal이 아닌 다른 요인으로 입장하게 된다
        if (Location != PlayerLocation.Region && Location != PlayerLocation.Town)
        {
            Debug.Log(Location);
            return;
        }

        // 비행중인 경우 무시한다
        if (playerObject.AccountHeroData.IsFlying)
        {
            Debug.Log("Flying");
            // A flying hero is not moved; UpdateFlying is called on it and the portal check is
            // skipped.
            playerObject.UpdateFlying(true, false, true);
            return;
        }

        // Portal 태그가 붙은 오브젝트를 찾습니다
        GameObject[] portals = GameObject.FindGameObjectsWithTag("Portal");
        // portalDistance starts at float.MaxValue so the first portal always becomes the nearest
        // candidate. portalId is an index into the portals array, not a portal data id.
        bool bWalkToPortal = false;
        float portalDistance = float.MaxValue;
        int portalId = 0;
        // With no objects tagged "Portal", the hero stays where it is.
        if (portals != null && portals.Length > 0)
        {
            // 도달가능한 포탈이 있는지 체크합니다.
            for (int i = 0; i < portals.Length; ++i)
            {
                Vector3 tempPosition = portals[i].transform.position;
                // The nearest portal is chosen by straight-line distance, while every portal is
                // tested for a NavMesh path over Walkable or Flightable areas. The loop never
                // stops early.
                float temp = Vector3.Distance(tempPosition, playerObject.transform.position);
                if (temp < portalDistance)
                {
                    portalDistance = temp;
                    portalId = i;
                }
                NavMeshPath tempPath = new NavMeshPath();

                NavMesh.CalculatePath(playerObject.transform.position, tempPosition, 1 << NavMesh.GetAreaFromName("Walkable") | 1 << NavMesh.GetAreaFromName("Flightable"), tempPath);

                // 도달 가능한 포탈이 있으면 움직이지 않습니다.
                if (tempPath.status == NavMeshPathStatus.PathComplete)
                {
                    // One complete path to any portal is enough: the hero is left in place even if
                    // that portal is not the nearest.
                    bWalkToPortal = true;
                }
            }

            // 무시
            if (bWalkToPortal)
            {
                return;
            }
            // 포탈 쪽으로 이동
            var position = portals[portalId].transform.position;
            // No portal is reachable, so the hero is placed 3 units in front of the nearest portal
            // along its forward axis, e.g. a portal at (10,0,5) facing +z gives (10,0,8).
            position += portals[portalId].transform.forward.normalized * 3.0f;
            playerObject.SetPositionByForce(position, -1f);
            // The new position is sent to the server only when the object has a playerControl;
            // other objects are moved locally only.
            if (playerObject.playerControl != null)
            {
                SendPlayerMovement(playerObject.AccountHeroData.AccountHeroId, playerObject.transform.position, playerObject.transform.eulerAngles.y, true);
            }
        }
    }

    /// <summary>
    /// 계정 캐릭터의 속성 정보를 기반으로, 필드에서 놀고 있을 캐릭터 객체를 생성.
    /// </summary>
    /// <param name="accountHero">Account hero.</param>
    public IEnumerator CreateUserAsync(AccountHero accountHero)
    {
        // An already spawned hero ends the coroutine at once. The DicAccountAsyn entry for the id
        // is removed on this exit and on each later one.
        if (HeroManager.ContainsKey(accountHero.AccountHeroId))
        {
            DicAccountAsyn.Remove(accountHero.AccountHeroId);
            yield break;
        }

        // The prefab path is the fixed prefix followed by the hero id, e.g. HeroId 2 loads
        // "Avatar/Player12". CreateUser loads the same path synchronously.
        ResourceRequest loader = Resources.LoadAsync("Avatar/Player1" + accountHero.HeroId);
        // The prefab loads across frames, so the duplicate check is repeated after the wait in
        // case the same hero was added meanwhile.
        yield return loader;
        if (HeroManager.ContainsKey(accountHero.AccountHeroId))
        {
            DicAccountAsyn.Remove(accountHero.AccountHeroId);
            yield break;
        }


        // The spawn point comes from AdjustDestinationPoint, which snaps the server position to
        // the height map and NavMesh. The object is named by account hero id and starts with the
        // "Mob" tag and layer until the PvP check below says otherwise.
        GameObject otherPlayer = Instantiate(loader.asset as GameObject, AdjustDestinationPoint(new Vector3(accountHero.Position.x, accountHero.Position.y, accountHero.Position.z), accountHero.IsFlying), Quaternion.Euler(0, accountHero.RotationY, 0)) as GameObject;
        otherPlayer.name = accountHero.AccountHeroId.ToString();
        otherPlayer.tag = "Mob";
        otherPlayer.layer = LayerMask.NameToLayer("Mob");

        CPlayerObject playerObject = otherPlayer.GetComponent<CPlayerObject>();
        // The Skin child is hidden during setup and turned on below only when the NotLoadingUserId
        // preference is not 1 or the location is Arena.
        playerObject.transform.Find("Skin").gameObject.SetActive(false);

        // Effective mode is PvpModeId in Region and 0 elsewhere. It is restored in ActualTraining,
        // GouthanMine or TradeShip when that content has PK enabled, and forced to 0 in a Region
        // whose continent has PK disabled. E.g. mode 3 in any other dungeon becomes 0.
        int pvpMode = Config.instance.SelectedPlayCharacter.PvpModeId;
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region)
        {
            pvpMode = 0;
        }
        if (((Config.instance.ActualTraining.PkEnabled) && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.ActualTraining) ||
            ((Config.instance.GouthanMine.PkEnabled) && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GouthanMine) ||
            ((Config.instance.TradeShip.PkEnabled) && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TradeShip))
        {
            pvpMode = Config.instance.SelectedPlayCharacter.PvpModeId;
        }
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region)
        {
            Continent myContinent = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);
            if (myContinent != null && !myContinent.PkEnabled)
            {
                pvpMode = 0;
            }
        }
        // Mode 0 makes the hero "Player" on the "User" layer. Mode 2 does so unless the id is in
        // EnemyIdList, where List<int>.Find returns 0 on a miss. Mode 3 does it for party or guild
        // members, and mode 4 when ChaoticStepId is below 3. Any other mode, such as 1, keeps
        // "Mob".
        switch (pvpMode)
        {
            case 0:
                otherPlayer.tag = "Player";
                otherPlayer.layer = LayerMask.NameToLayer("User");
                break;
            case 2:
                if (Config.instance.SelectedPlayCharacter.EnemyIdList.Find(a => a == accountHero.AccountHeroId) == 0)
                {
                    otherPlayer.tag = "Player";
                    otherPlayer.layer = LayerMask.NameToLayer("User");
                }
                break;
            case 3:
                if (Config.instance.SelectedPlayCharacter.MyParty != null)
                {
                    if (Config.instance.SelectedPlayCharacter.MyParty.InstanceId != 0L || Config.instance.SelectedPlayCharacter.MyParty.InstanceId != -1L)
                    {
                        if (Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList != null && Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(a => a.AccountHeroId == accountHero.AccountHeroId) != null)
                        {
                            otherPlayer.tag = "Player";
                            otherPlayer.layer = LayerMask.NameToLayer("User");
                        }
                    }
                }
                if (Config.instance.SelectedPlayCharacter.Guild != null && Config.instance.SelectedPlayCharacter.Guild.GuildMemberList != null && Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Find(a => a.AccountHeroId == accountHero.AccountHeroId) != null)
                {
                    otherPlayer.tag = "Player";
                    otherPlayer.layer = LayerMask.NameToLayer("User");
                }
                break;
            case 4:
                if (accountHero.ChaoticStep.ChaoticStepId < 3)
                {
                    otherPlayer.tag = "Player";
                    otherPlayer.layer = LayerMask.NameToLayer("User");
                }
                break;
        }
        // Registration follows InitUser. The position is then set again to the raw server
        // position, replacing the sampled spawn point; CreateUser has no such second assignment.
        playerObject.Id = accountHero.AccountHeroId;
        playerObject.InitUser(accountHero);
        HeroManager.Add(accountHero.AccountHeroId, playerObject);
        HeroManager[accountHero.AccountHeroId].transform.position = new Vector3(accountHero.Position.x, accountHero.Position.y, accountHero.Position.z);
        DicAccountAsyn.Remove(accountHero.AccountHeroId);

        SwitchEquipment switchEquipment = playerObject.GetComponent<SwitchEquipment>();
        switchEquipment.SetCharacterIdx(accountHero.HeroId);
        switchEquipment.SetBroom(false, accountHero.MountTier);

        // With a visible costume, only slots 6 and 7 are applied through ChangeWeapon before
        // SetCostume. Otherwise the full gear set is initialised, any costume removed and every
        // slot reapplied.
        if (accountHero.CostumeId > 0 && accountHero.CostumeVisible == true)
        {
            ChangeWeapon(switchEquipment, accountHero.EquippedGears);
            switchEquipment.SetCostume(accountHero.CostumeId, null);
        }
        else
        {
            switchEquipment.Init(accountHero.HeroId, accountHero.EquippedGears);
            switchEquipment.RemoveCostume();
            StartChangeEquipment(switchEquipment, accountHero.EquippedGears);
        }

        if (PlayerPrefs.GetInt("NotLoadingUserId", 0) != 1 || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena)
        {
            playerObject.transform.Find("Skin").gameObject.SetActive(true);
        }

        // The "Dead" tag is set after the PvP tagging, so it replaces the Player or Mob choice.
        // The ride is ended and SleepCollect is called.
        if (accountHero.Hp <= 0)
        {
            playerObject.Dead = true;
            playerObject.GetComponent<Animator>().SetBool("dead", true);
            playerObject.tag = "Dead";
            playerObject.EndRidePet();
            playerObject.SleepCollect();
        }
        // Runs last, after registration and positioning, so the reachability check uses the final
        // position.
        AdjustHeroPositionToPortal(playerObject);
    }

    public virtual void CreateUser(AccountHero accountHero)
	{
        // Synchronous counterpart of CreateUserAsync with the same spawn, tagging, skin and death
        // rules. It does not touch DicAccountAsyn, keeps the sampled spawn position, and always
        // applies full gear with no costume branch.
        if (HeroManager.ContainsKey(accountHero.AccountHeroId))
		{
			return;
		}
        // Resources.Load blocks the frame until the prefab is loaded.
        GameObject heroObj = Resources.Load("Avatar/Player1" + accountHero.HeroId) as GameObject;
        GameObject otherPlayer = Instantiate(heroObj, AdjustDestinationPoint(new Vector3(accountHero.Position.x, accountHero.Position.y, accountHero.Position.z), accountHero.IsFlying), Quaternion.Euler(0, accountHero.RotationY, 0)) as GameObject;
        otherPlayer.name = accountHero.AccountHeroId.ToString();
		otherPlayer.tag = "Mob";
		otherPlayer.layer = LayerMask.NameToLayer("Mob");

        CPlayerObject playerObject = otherPlayer.GetComponent<CPlayerObject>();
        playerObject.transform.Find("Skin").gameObject.SetActive(false);

        int pvpMode = Config.instance.SelectedPlayCharacter.PvpModeId;
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region)
        {
            pvpMode = 0;
        }
        if (((Config.instance.ActualTraining.PkEnabled) && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.ActualTraining) ||
            ((Config.instance.GouthanMine.PkEnabled) && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GouthanMine) ||
            ((Config.instance.TradeShip.PkEnabled) && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TradeShip))
        {
            pvpMode = Config.instance.SelectedPlayCharacter.PvpModeId;
        }
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region)
        {
            Continent myContinent = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);
            if (myContinent != null && !myContinent.PkEnabled)
            {
                pvpMode = 0;
            }
        }
        switch (pvpMode)
        {
            case 0:
                otherPlayer.tag = "Player";
                otherPlayer.layer = LayerMask.NameToLayer("User");
                break;
            case 2:
                if (Config.instance.SelectedPlayCharacter.EnemyIdList.Find(a => a == accountHero.AccountHeroId) == 0)
                {
                    otherPlayer.tag = "Player";
                    otherPlayer.layer = LayerMask.NameToLayer("User");
                }
                break;
            case 3:
                if (Config.instance.SelectedPlayCharacter.MyParty != null)
                {
                    if (Config.instance.SelectedPlayCharacter.MyParty.InstanceId != 0L || Config.instance.SelectedPlayCharacter.MyParty.InstanceId != -1L)
                    {
                        if (Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList != null && Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(a => a.AccountHeroId == accountHero.AccountHeroId) != null)
                        {
                            otherPlayer.tag = "Player";
                            otherPlayer.layer = LayerMask.NameToLayer("User");
                        }
                    }
                }
                if (Config.instance.SelectedPlayCharacter.Guild != null && Config.instance.SelectedPlayCharacter.Guild.GuildMemberList != null && Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Find(a => a.AccountHeroId == accountHero.AccountHeroId) != null)
                {
                    otherPlayer.tag = "Player";
                    otherPlayer.layer = LayerMask.NameToLayer("User");
                }
                break;
            case 4:
                if (accountHero.ChaoticStep.ChaoticStepId < 3)
                {
                    otherPlayer.tag = "Player";
                    otherPlayer.layer = LayerMask.NameToLayer("User");
                }
                break;
        }
		playerObject.Id = accountHero.AccountHeroId;

        playerObject.InitUser(accountHero);
		HeroManager.Add(accountHero.AccountHeroId, playerObject);

        SwitchEquipment switchEquipment = playerObject.GetComponent<SwitchEquipment>();
        switchEquipment.SetCharacterIdx(accountHero.HeroId);
        switchEquipment.Init(accountHero.HeroId, accountHero.EquippedGears);
        StartChangeEquipment(switchEquipment, accountHero.EquippedGears);


        if (PlayerPrefs.GetInt("NotLoadingUserId", 0) != 1 || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena)
        {
            playerObject.transform.Find("Skin").gameObject.SetActive(true);
        }

        if (accountHero.Hp <= 0)
		{
			playerObject.Dead = true;
			playerObject.GetComponent<Animator>().SetBool("dead", true);
            playerObject.tag = "Dead";
            playerObject.EndRidePet();
            playerObject.SleepCollect();
        }
        AdjustHeroPositionToPortal(playerObject);
    }

    public void StartChangeEquipment(SwitchEquipment switchEquipment, PDAccountHeroGear[] heroGear)
    {
        // Applies every gear entry in array order; a null switchEquipment makes each iteration
        // skip, and an empty array changes nothing.
        for (int i = 0; i < heroGear.Length; i++)
        {
            if (switchEquipment != null)
            {
                switchEquipment.ChangeEquipment(heroGear[i].equippedGearSlotId, heroGear[i].gearId, heroGear[i].enchantLevel);
            }
        }
    }

    public void ChangeWeapon(SwitchEquipment switchEquipment, PDAccountHeroGear[] heroGear)
    {
        // Only gear in slots 6 and 7 is applied and other slots are left as they are. If no slot-6
        // entry exists, slot 6 is set with gear id 0 and enchant 0.
        PDAccountHeroGear tempGear = null;
        bool existWeapon = false;
        for (int i = 0; i < heroGear.Length; i++)
        {
            tempGear = heroGear[i];
            if (tempGear.equippedGearSlotId == 6)
            {
                switchEquipment.ChangeEquipment(tempGear.equippedGearSlotId, tempGear.gearId, tempGear.enchantLevel);
                existWeapon = true;
            }
            if (tempGear.equippedGearSlotId == 7)
            {
                switchEquipment.ChangeEquipment(tempGear.equippedGearSlotId, tempGear.gearId, tempGear.enchantLevel);
            }
        }
        if (!existWeapon)
        {
            switchEquipment.ChangeEquipment(6, 0, 0);
        }
    }
	
    // 높이맵 정보로부터 높이값을 반환
	public  float GetMapHeight(Vector3 position)
	{
        // Without a loaded height map, every position reads as height 0.
        if (_heightInfo == null)
        {
            return 0.0f;
        }

		// World x and z are offset by the HeightMap_Zero origin and rounded to the nearest texel,
		// e.g. origin x -100 and position x -50.4 give index 50 (49.6 rounded).
		int xIndex = Mathf.RoundToInt(position.x - m_fHeightMapZeroX);
		int zIndex = Mathf.RoundToInt(position.z - m_fHeightMapZeroZ);

		// Positions outside the texture (negative, or at or past width/height) also return 0
		// instead of wrapping.
		if(xIndex<0 || zIndex<0 || xIndex >=m_fHeightMapWidth || zIndex >=m_fHeightMapHeight)
		{
			return 0.0f;
		}
		// Row-major lookup: row zIndex times width plus column, e.g. width 512, x 10, z 3 reads
		// element 1546. The stored 0-255 alpha is then raised by the origin's y.
		return _heightInfo[zIndex*m_fHeightMapWidth+xIndex] + m_fHeightMapZeroY;
	}

	/// <summary>
	/// 각각의 씬에 대한 높이맵이 따로 있는데, 이 씬에 대한 높이맵정보를 로딩한다.
	/// </summary>
	private void InitializeHeightInfo ()
    {
        // The map is loaded from the "gui_map" bundle by scene name, e.g. scene "Town" reads
        // "HeightMap_Town". When it is missing, nothing changes, and GetMapHeight keeps returning
        // 0 if no map was loaded before.
        Texture2D heightMap = Config.instance.LoadBundleAsset<Texture2D>("gui_map", "HeightMap_" + _view.gameObject.scene.name);
        if (null == heightMap)
		{
			return;
		}

		m_fHeightMapWidth = heightMap.width;
		m_fHeightMapHeight = heightMap.height;

		// Without a HeightMap_Zero object, the origin fields keep their previous values. When it
		// exists, each coordinate is floored, e.g. -12.3 becomes -13.
		GameObject _heightMapZeroObj = GameObject.Find("HeightMap_Zero");
		if (_heightMapZeroObj != null)
		{
			m_fHeightMapZeroX = Mathf.FloorToInt(_heightMapZeroObj.transform.position.x);
			m_fHeightMapZeroY = Mathf.FloorToInt(_heightMapZeroObj.transform.position.y);
			m_fHeightMapZeroZ = Mathf.FloorToInt(_heightMapZeroObj.transform.position.z);
		}

		// GetPixels32 returns rows from bottom to top, so row index grows with world z. Only alpha
		// is kept as height, and MaxHeight tracks the largest alpha seen; AdjustDestinationPoint
		// uses it as the flying altitude.
		Color32[] heightData = heightMap.GetPixels32();
		_heightInfo = new int[heightData.Length];
		for(int i=0 ; i<heightData.Length ; i++)
		{
			_heightInfo[i] = heightData[i].a;
			this.MaxHeight = Mathf.Max(_heightInfo[i], MaxHeight);
		}
	}

	/// <summary>
	/// 지역에서 Portal에 대한 NavMesh정보가 있다.
	///지역 씬에서 씬 진입이 무한 루프를 돌게 되는 경우가 존재.
	/// </summary>
	/// <returns><c>true</c>, if connected to any portals was ared, <c>false</c> otherwise.</returns>
	/// <param name="position">Position.</param>
    public bool IsConnectedToAnyPortals (Vector3 position)
    {
        // Only Town and Region are checked; other locations report false.
        if (_location != PlayerLocation.Town && _location != PlayerLocation.Region)
        {
            return false;
        }
        // Uses portal start positions from the continent data, not scene objects, and tests the
        // Walkable area only, unlike AdjustHeroPositionToPortal, which also allows Flightable.
        // Returns true at the first portal with a complete path.
        List<Portal> portals = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId).PortalList;
        if (portals != null)
        {
            for (int i = 0; i < portals.Count; i++)
            {
                Vector3 tempPosition = new Vector3(portals[i].StartXPosition, portals[i].StartYPosition, portals[i].StartZPosition);
                NavMeshPath tempPath = new NavMeshPath();
                NavMesh.CalculatePath(position, tempPosition, 1 << NavMesh.GetAreaFromName("Walkable"), tempPath);
                if (tempPath.status == NavMeshPathStatus.PathComplete)
                {
                    return true;
                }
            }
        }
        return false;
	}

	//이 부분은 flying 여부를 StartPoint 객체의 NavMesh 정보로 체크하던 것을 PDPlayerKey 이벤트의 정보내에서 처리.
	//그에 따라서 info, other 두 곳에서 체크하던 것을 info로 통일. 
    public Vector3 AdjustDestinationPoint(Vector3 destination, bool flying)
	{
        // SamplePosition looks up to 7.5 units from the adjusted point for the nearest NavMesh
        // point in the chosen area.
        float maxDistance = 7.5f;
        NavMeshHit hit;
		// Only in Region does flying use the Flightable area; flying heroes elsewhere are snapped
		// like walkers.
		if (Location == PlayerLocation.Region && flying)
		{
			//플라잉 상태인 경우 y값은 항상 최대 높이.
			destination.y = Inst.MaxHeight;
            NavMesh.SamplePosition(destination, out hit, maxDistance, 1 << NavMesh.GetAreaFromName("Flightable"));
        }
		else
		{
			//플라잉이 아니면 지형지물에 따라서 y값이 변경.
			destination.y = Inst.GetMapHeight(destination);
            NavMesh.SamplePosition(destination, out hit, maxDistance, 1 << NavMesh.GetAreaFromName("Walkable"));
        }

		//hit.position가 infinity값이 나오는 경우가 존재합니다. 이러한 경우가 목적지로 설정되면 캐릭터가 text이 되니 목적지를 그대로 던져줍니다.
		if (float.IsInfinity(hit.position.x) || float.IsInfinity(hit.position.y) || float.IsInfinity(hit.position.z) || float.IsNaN(hit.position.x) ||float.IsNaN(hit.position.y) ||float.IsNaN(hit.position.z))
		{
			return destination;
		}
		return hit.position;
	}

    /// <summary>
    /// 필드 PvP 모드에 따라서 다른 계정 캐릭터들의 태그와 레이어를 변경한다.
    /// </summary>
    /// <param name="nPvpMode">Pvp mode.</param>
    public void SetFieldPvpMode(int nPvpMode)
    {
        // The enumerator is created before the early returns but only consumed inside the switch,
        // so each case walks HeroManager once.
        Dictionary<int, CPlayerObject>.Enumerator enumerator = HeroManager.GetEnumerator();
        int selectedPvpMode = nPvpMode;
        Character myCharacter = Config.instance.SelectedPlayCharacter;
        // Instanced battle locations keep the tags set at spawn, and a Region whose continent has
        // PK disabled also returns without retagging.
        if (myCharacter.InDungeonInfo.Location == PlayerLocation.Arena || myCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField ||
            myCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField || myCharacter.InDungeonInfo.Location == PlayerLocation.FieldOfHonor)
        {
            return;
        }
        if (myCharacter.InDungeonInfo.Location == PlayerLocation.Region)
        {
            Continent myContinent = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);
            if (myContinent != null && !myContinent.PkEnabled)
            {
                return;
            }
        }
        // Same mode rules as spawning: 0 outside Region, except the requested mode is kept in
        // ActualTraining, GouthanMine or TradeShip when PK is enabled there.
        if (myCharacter.InDungeonInfo.Location != PlayerLocation.Region)
        {
            nPvpMode = 0;
        }
        if (((Config.instance.ActualTraining.PkEnabled) && myCharacter.InDungeonInfo.Location == PlayerLocation.ActualTraining) ||
            ((Config.instance.GouthanMine.PkEnabled) && myCharacter.InDungeonInfo.Location == PlayerLocation.GouthanMine) ||
            ((Config.instance.TradeShip.PkEnabled) && myCharacter.InDungeonInfo.Location == PlayerLocation.TradeShip))
        {
            nPvpMode = selectedPvpMode;
        }
        switch (nPvpMode)
        {
            // Mode 0 retags every other hero not already "Player" as "Player" on the "User" layer.
            case 0:
                while (enumerator.MoveNext())
                {
                    CPlayerObject tempHero = enumerator.Current.Value;
                    if (tempHero.AccountHeroData.AccountHeroId == this.PlayerId || tempHero.CompareTag("Player"))
                    {
                        continue;
                    }
                    tempHero.tag = "Player";
                    tempHero.gameObject.layer = LayerMask.NameToLayer("User");
                }
                break;
            // Mode 1 marks every other living hero "Mob"; dead heroes keep their tag.
            case 1:
                while (enumerator.MoveNext())
                {
                    CPlayerObject tempHero = enumerator.Current.Value;
                    if (tempHero.AccountHeroData.AccountHeroId == this.PlayerId || tempHero.CompareTag("Mob") || tempHero.Dead)
                    {
                        continue;
                    }
                    tempHero.tag = "Mob";
                    tempHero.gameObject.layer = LayerMask.NameToLayer("Mob");
                }
                break;
            // Mode 2: heroes whose id is in EnemyIdList become "Mob", and all others "Player".
            case 2:
                while (enumerator.MoveNext())
                {
                    CPlayerObject tempHero = enumerator.Current.Value;
                    int heroId = tempHero.AccountHeroData.AccountHeroId;
                    if (heroId == this.PlayerId)
                    {
                        continue;
                    }
                    if (Config.instance.SelectedPlayCharacter.EnemyIdList.Find(a => a == heroId) != 0)
                    {
                        tempHero.tag = "Mob";
                        tempHero.gameObject.layer = LayerMask.NameToLayer("Mob");
                    }
                    else
                    {
                        tempHero.tag = "Player";
                        tempHero.gameObject.layer = LayerMask.NameToLayer("User");
                    }
                }
                break;
            // Mode 3: party membership counts only with an InstanceId above 0. Party or guild
            // members become "Player", everyone else "Mob", and dead heroes are skipped. The
            // dictionary key is the account hero id compared with member ids.
            case 3:
                while (enumerator.MoveNext())
                {
                    CPlayerObject tempHero = enumerator.Current.Value;
                    int heroKey = enumerator.Current.Key;
                    if (tempHero.AccountHeroData.AccountHeroId == this.PlayerId || tempHero.Dead)
                    {
                        continue;
                    }
                    bool isPartyMember = myCharacter.MyParty != null && myCharacter.MyParty.InstanceId > 0L && myCharacter.MyParty.PartyMemberList != null &&
                        myCharacter.MyParty.PartyMemberList.Find(a => a.AccountHeroId == heroKey) != null;
                    bool isGuildMember = myCharacter.Guild != null && myCharacter.Guild.GuildMemberList != null &&
                        myCharacter.Guild.GuildMemberList.Find(a => a.AccountHeroId == heroKey) != null;
                    if (isPartyMember || isGuildMember)
                    {
                        tempHero.tag = "Player";
                        tempHero.gameObject.layer = LayerMask.NameToLayer("User");
                    }
                    else
                    {
                        tempHero.tag = "Mob";
                        tempHero.gameObject.layer = LayerMask.NameToLayer("Mob");
                    }
                }
                break;
            // Mode 4: ChaoticStepId 3 or above becomes "Mob", e.g. step 2 stays "Player" and step
            // 3 becomes "Mob", the same threshold spawning uses. Any mode outside 0 to 4 changes
            // nothing.
            case 4:
                while (enumerator.MoveNext())
                {
                    CPlayerObject tempHero = enumerator.Current.Value;
                    if (tempHero.AccountHeroData.AccountHeroId == this.PlayerId)
                    {
                        continue;
                    }
                    if (tempHero.AccountHeroData.ChaoticStep.ChaoticStepId >= 3)
                    {
                        tempHero.tag = "Mob";
                        tempHero.gameObject.layer = LayerMask.NameToLayer("Mob");
                    }
                    else
                    {
                        tempHero.tag = "Player";
                        tempHero.gameObject.layer = LayerMask.NameToLayer("User");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 해당 계정 캐릭터를 적 또는 아군으로 변경한다.
    /// </summary>
    /// <param name="nAccountId">Account hero identifier.</param>
    /// <param name="bIsEnemy">Is enemy.</param>
    public void ChangePvpEnemy(int nAccountId, bool bIsEnemy)
    {
        // Unknown ids are ignored. This sets one hero's tag and layer without checking the current
        // PvP mode, and a later SetFieldPvpMode call can overwrite it.
        if (HeroManager.ContainsKey(nAccountId))
        {
            if (bIsEnemy)
            {
                HeroManager[nAccountId].tag = "Mob";
                HeroManager[nAccountId].gameObject.layer = LayerMask.NameToLayer("Mob");
            }
            else
            {
                HeroManager[nAccountId].tag = "Player";
                HeroManager[nAccountId].gameObject.layer = LayerMask.NameToLayer("User");
            }
        }
    }

	/// <summary>
	/// 레벨업 시, GameController에서 호출
	/// </summary>
	public void PlayerLevelUp()
	{
        // The Tapjoy user level is set to the character's TotalLevel only when UseTapjoy returns
        // true; the effect and UI refreshes always run.
        if (Config.instance.UseTapjoy())
        {
            Tapjoy.SetUserLevel(Config.instance.SelectedPlayCharacter.TotalLevel);
        }

        PlayLevelupEffect(PlayerId);
        _view.gameUI.UpdateMenuActivationByLevel();
        _view.gameUI.OnUpdateMainQuest();
        _view.gameUI.UpdateHeroSkills();
        _view.gameUI.UpdateSkillPopup();
        _view.gameUI.UpdateCharacterButton();
    }

    public void ReceiveHeroSkillDegreeChanged(ClientCommon.ServerEventBody.SEBHeroSkillDegreeChangedEventBody body)
    {
        // Finds the skill by HeroSkillId in the selected character's skill list and updates its
        // degree on that stored object.
        Config.instance.SelectedPlayCharacter.AccountHeroSkillList.Find(match => match.HeroSkillId== body.skillId).UpdateSkillDegree(body.skillDegree);
    }

    public  void MovePrevScene()
    {
        // Same naming as Teleport: "0#" pads to two digits, so continent 4 loads "Region_04", and
        // continent 0 loads Town.
        string sceneName = Config.instance.SelectedPlayCharacter.ContinentId == 0 ? "Town" : "Region_" + Config.instance.SelectedPlayCharacter.ContinentId.ToString("0#");
        _view.gameUI.StartCoroutine("LoadScene", sceneName);
    }

	/// <summary>
	/// 갑자기 이동하니까 타겟 대상에서 멀어져서 무빙 몬스터의 타겟 해제
	/// </summary>
	public void ChangeMonsterTarget()
    {
        // Walks every spawned monster in MonsterManager; entries held only in MonsterDataManager
        // are not affected.
        foreach (KeyValuePair<long, CMonsterObject> enemy in MonsterManager)
        {
            enemy.Value.ChangeTarget();
        }
    }
}

/*
 * Client-side controller for the in-game scene that sends the local hero's actions to the game
 * server over Photon and keeps the client's tables of heroes and monsters near the player. The
 * constructor registers itself as the static instance, loads the height-map info, registers
 * handlers keyed by operation code and by event sub-code, then sets up the minimap. Outgoing
 * traffic goes through two wrappers: commands go out as operation code 0 and client events as
 * operation code 1, each carrying a serialized body. Movement updates also queue or remove remote
 * heroes and monsters by squared distance to the player. Skill hits compute knockback landing
 * points with navmesh raycasts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ClientEventBody;

public partial class InGameController : ViewController
{
	
	// Flight Area Height Map Info
	// 지형 높이정보
	private int[] _heightInfo;
	private int m_fHeightMapWidth;                  // 지형의 x길이
	private int m_fHeightMapHeight;                 // 지형의 z길이
	/// <summary>
	/// FlightAreaCenter reads the zero X and zero Z values but not zero Y; its height comes from
	/// MaxHeight instead.
	/// </summary>
	private int m_fHeightMapZeroX;                  // 지형의 시작점 x좌표
	private int m_fHeightMapZeroY;                  // 지형의 시작점 y좌표
	private int m_fHeightMapZeroZ;                  // 지형의 시작점 z좌표

	private int m_lastWarnedFPPercent;
	
	public event UpdateMonsterCountEvent OnUpdateMonsterCount;
	

	public event PlayerKillUser OnPlayerKillUser;


	/// <summary>
	/// Used as the y coordinate of FlightAreaCenter; only this class can set it.
	/// </summary>
	public float MaxHeight { get; private set; }


	public Vector3 FlightAreaCenter {
		get {
			// Centre of the height-map rectangle at MaxHeight. Example: zero X 100, width 400,
			// zero Z -50, height 200 gives x = 100 + 200 = 300 and z = -50 + 100 = 50.
			return new Vector3(m_fHeightMapZeroX + (m_fHeightMapWidth * 0.5f), MaxHeight, m_fHeightMapZeroZ + (m_fHeightMapHeight * 0.5f));
		}
	}

	private InGame _view;
	
	/// <summary>
	/// Overwritten by each new controller in its constructor; the public Inst setter can also
	/// replace it from outside.
	/// </summary>
	private static InGameController _instance;

	/// <summary>
	/// Sets the static instance first, so Inst already returns this controller while the handlers
	/// below are built. PlayerId is read from Config.instance.SelectedPlayCharacter, so a character
	/// must already be selected.
	/// </summary>
	public InGameController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
	{
		_instance = this;
		_view = (InGame)controlledView;

		this.PlayerId = Config.instance.SelectedPlayCharacter.CharacterAccountId;

		InitializeHeightInfo();

		// photon operation handlers
		OperationHandlers.Add((short)GameSO.EnterTown, new EnterTownHandler(this));
		// Each handler is keyed by the GameSO value cast to short and receives this controller, so
		// it can reach the shared hero and monster tables.
		OperationHandlers.Add((short)GameSO.HeroInstantRevival, new HeroInstantRevivalHandler(this));
		OperationHandlers.Add((short)GameSO.DiaInstantRevival, new DiaInstantRevivalHandler(this));
		OperationHandlers.Add((short)GameSO.RevivalStoneInstantRevival, new RevivalStoneInstantRevivalHandler(this));
		OperationHandlers.Add((short)GameSO.LogOut, new LogOutHandler(this));
		OperationHandlers.Add((short)GameSO.EnterPrevPlace, new EnterPrevPlaceHandler(this));
		OperationHandlers.Add((short)GameSO.TeleportOther, new TeleportOtherHandler(this));
		OperationHandlers.Add((short)GameSO.TeleportSame, new TeleportSameHandler(this));

		// ride pet operation handers 
		OperationHandlers.Add((short)GameSO.RidePet, new RidePetHandler(this));
		OperationHandlers.Add((short)GameSO.UnRidePet, new UnRidePetHandler(this));
		OperationHandlers.Add((short)GameSO.StartTakeOffMotion, new StartTakeOffMotionHandler(this));
		OperationHandlers.Add((short)GameSO.StartTakeOff, new StartTakeOffHandler(this));
		OperationHandlers.Add((short)GameSO.CompleteTakeOff, new CompleteTakeOffHandler(this));
		OperationHandlers.Add((short)GameSO.StartLanding, new StartLandingHandler(this));
		OperationHandlers.Add((short)GameSO.CompleteLanding, new CompleteLandingHandler(this));

		OperationHandlers.Add((short)GameSO.CursedDockRewardPick, new CursedDockRewardPickHandler(this));
		OperationHandlers.Add((short)GameSO.ExpDungeonClearRewardPick, new ExpDungeonClearRewardPickHandler(this));
        OperationHandlers.Add((short)GameSO.FallenCityRewardPick, new FallenCityRewardPickHandler(this));
		OperationHandlers.Add((short)GameSO.StoryDungeonClearRewardPick, new StoryDungeonClearRewardPickHandler(this));
		OperationHandlers.Add((short)GameSO.SkyDungeonClearRewardPick, new SkyDungeonClearRewardPickHandler(this));


		//Cursed Dock reward handlers
        OperationHandlers.Add((short)GameSO.CursedDockRewardPickAll, new CursedDockRewardPickAllHandler(this));

		//Exp Dungeon reward handlers
		OperationHandlers.Add((short)GameSO.ExpDungeonClearRewardPickAll, new ExpDungeonClearRewardPickAllHandler(this));

        // fallen city reward handlers
        OperationHandlers.Add((short)GameSO.FallenCityRewardPickAll, new FallenCityRewardPickAllHandler(this));

		//Story Dungeon reward handlers
		OperationHandlers.Add((short)GameSO.StoryDungeonClearRewardPickAll, new StoryDungeonClearRewardPickAllHandler(this));

		//Sky Dungeon reward handlers
		OperationHandlers.Add((short)GameSO.SkyDungeonClearRewardPickAll, new SkyDungeonClearRewardPickAllHandler(this));

        // monster teleport
        OperationHandlers.Add((short)GameSO.MonsterTeleport, new MonsterTeleportHandler(this));

        // photon event handlers
        EventSubCodeHandlers.Add(1+(short)GameSE.HeroEnter, new HeroEnterEventHandler(this));
		// Event handlers are keyed by 1 plus the GameSE value, unlike operation handlers, which
		// use the raw GameSO value. Keep the same +1 offset for any added entry so its key matches
		// the others.
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroExit, new HeroExitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroMovement, new MovementEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroBeginAttack, new HeroBeginAttackEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterMovement, new MonsterMovementHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterOwnershipChangeReply, new MonsterOwnershipChangeEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterBeginAttack, new MonsterBeginAttackEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroBeginSkill, new HeroBeginSkillEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.EquipRegionGear, new EquipRegionGearEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.UnequipRegionGear, new UnequipRegionGearEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterEnter, new MonsterAddEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroLevelChange, new HeroLevelChangeEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.DropObjectLifeEnd, new DropObjectLifeEndEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.DropObjectLooted, new DropObjectLootedEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.DropObjectAcquired, new DropObjectAcquiredEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.PartyMemberPlaceEnter, new PartyMemberPlaceEnterEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.PartyMemberPlaceExit, new PartyMemberPlaceExitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.PartyMemberPositionChanged, new PartyMemberPositionChangedEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.AchieveAcquisition, new AchieveAcquisitionEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.FameAcquisition, new FameAcquisitionEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroAbnormalStateFinish, new HeroAbnormalStateFinishEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterAbnormalFinish, new MonsterAbnormalFinishEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.TraditionAcquisition, new TraditionAcquisitionEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroAbnormalStateHit, new HeroAbnormalStateHitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterAbnormalStateHit, new MonsterAbnormalStateHitEventHandler(this)); //(monster)
		EventSubCodeHandlers.Add(1 + (short)GameSE.InstanteRevival, new InstanteRevivalEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.TeleportSame, new TeleportSameEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroInterestAreaEnter, new HeroInterestAreaEnterEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroInterestAreaExit, new HeroInterestAreaExitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.InterestTargetChange, new InterestTargetChangeEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroHit, new HeroHitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroReflectionDamageHit, new HeroReflectionDamageHitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroHPRestoration, new HeroHPRestorationEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.ExpAcquisition, new ExpAcquisitionEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterInterestAreaEnter, new MonsterInterestAreaEnterHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterInterestAreaExit, new MonsterInterestAreaExitHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterHit, new MonsterHitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterReflectionDamageHit, new MonsterReflectionDamageHitEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterHPRestoration, new MonsterHPRestorationEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterKill, new MonsterKillEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.PartyMemberMonsterKill, new PartyMemberMonsterKillEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterDrop, new MonsterDropEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.RidePet, new RidePetEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.UnRidePet, new UnRidePetEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.SomeoneEndFly, new EndFlyEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MyEndFly, new MyEndFlyEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.ConsumeMountFP, new ConsumeMountFPEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.StartTakeOff, new StartTakeOffEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.CompleteTakeOff, new CompleteTakeOffEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.StartLanding, new StartLandingEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.CompleteLanding, new CompleteLandingEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.StartTakeOffMotion, new StartTakeOffMotionEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroTakeOffMotionCanceled, new HeroTakeOffMotionCanceledEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroMountTierChange, new HeroMountTierChangeEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterBeginCast, new MonsterBeginCastEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.PKPointChange, new PKPointChangeEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.EnemyAdd, new EnemyAddEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroSkillDegreeChange, new HeroSkillDegreeChangedHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.ArenaWinnerChange, new ArenaWinnerChangeEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.GuildBattleFieldWinnerChange, new GuildBattlefieldWinnerChangeEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.HeroGearEnchantLevelChange, new HeroGearEnchantLevelChangedEventHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.BossAnnihilationFinished, new BossAnnihilationFinishedHandler(this));
		EventSubCodeHandlers.Add(1 + (short)GameSE.MonsterTeleport, new MonsterTeleportEventHandler(this));
		EventSubCodeHandlers.Add(1+(short)GameSE.CostumeChanged, new CostumeChangedEventHandler(this));
		// Runs last, after all handlers are registered, through the view's game UI.
		_view.gameUI.InitializeMinimap();
	}
	
	/// <summary>
	/// Set once in the constructor from the selected character's account id. It is the key of the
	/// local hero in HeroDataManager and tells the local hero apart from others in the loops below.
	/// </summary>
	public int PlayerId { get; private set; }
	
	public static InGameController Inst
	{
		get { return _instance; }

		set { _instance = value; }
	}

	public PlayerLocation Location
	{
		get { return _location; }
	}

	/// <summary>
	/// Whether the Photon peer is connected to the game server.
	/// </summary>
	public bool IsConnected
	{
		// True only when the peer state is exactly Connected; any connecting or disconnecting
		// state counts as false.
		get { return PhotonEngine.Instance.State == PeerStateValue.Connected; }
	}

	/// <summary>
	/// Wraps a typed command body as operation code 0: parameter 0 holds the command name as a
	/// short, parameter 1 a long 0, and parameter 2 the raw serialized body. Sent on channel 0,
	/// reliable and unencrypted by default.
	/// </summary>
	public void SendGenericCommand<T>(T body, ClientCommandName Name, bool bReliable = true, bool bEncrypt = false) where T : Body
	{
		Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
		dictionary.Add(1, 0L);
		dictionary.Add(0, (short)Name);
		dictionary.Add(2, Body.SerializeRaw(body));
		Dictionary<byte, object> dictionary2 = dictionary;
		this.SendOperation(new OperationRequest
		{
			OperationCode = 0,
			Parameters = dictionary2
		}, bReliable, 0, bEncrypt);
	}

	/// <summary>
	/// Client events use operation code 1 with only two parameters: the event name at key 0 and the
	/// serialized body at key 1. There is no long slot, unlike commands.
	/// </summary>
	public void SendGenericEvent(Body body, ClientEventName Name, bool bReliable = true, bool bEncrypt = false)
	{
		Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
		dictionary.Add(0, (short)Name);
		dictionary.Add(1, Body.SerializeRaw(body));
		Dictionary<byte, object> dictionary2 = dictionary;
		this.SendOperation(new OperationRequest
		{
			OperationCode = 1,
			Parameters = dictionary2
		}, bReliable, 0, bEncrypt);
	}

	// characters management
	protected Dictionary<int, AccountHero> HeroDataManager = new Dictionary<int, AccountHero>();
	/// <summary>
	/// HeroManager holds only heroes that have a scene object, while HeroDataManager holds data for
	/// every known hero. SendPlayerMovement queues creation into CreateHeroList and removes scene
	/// objects from here by distance.
	/// </summary>
	protected Dictionary<int, CPlayerObject> HeroManager = new Dictionary<int, CPlayerObject>();

	protected Dictionary<long, Mob> MonsterDataManager = new Dictionary<long, Mob>();
	/// <summary>
	/// Same split as for heroes: MonsterDataManager keeps monster data by instance id, while
	/// MonsterManager keeps only monsters that exist in the scene.
	/// </summary>
	protected Dictionary<long, CMonsterObject> MonsterManager = new Dictionary<long, CMonsterObject>();

	protected PlayerLocation _location;

	/// <summary>
	/// These getters return the live dictionaries, not copies, so any change a caller makes alters
	/// the controller's own state.
	/// </summary>
	public Dictionary<int, AccountHero> heroDataManager
	{
		get
		{
			return HeroDataManager;
		}
	}

	public Dictionary<long, Mob> monsterDataManager
	{
		get
		{
			return MonsterDataManager;
		}
	}

	public Dictionary<int, CPlayerObject> heroManager
	{
		get
		{
			return HeroManager;
		}
	}

	public Dictionary<long, CMonsterObject> monsterManager
	{
		get
		{
			return MonsterManager;
		}
	}
	
	// item management
	protected Dictionary<long, ItemObject> ItemManager = new Dictionary<long, ItemObject>();
	protected HashSet<long> AcquiredItemManager = new HashSet<long>();
	/// <summary>
	/// SendMonsterOwnership enqueues every requested instance id before the command is sent, so
	/// entries stay in request order.
	/// </summary>
	protected Queue<long> SetOwnerMonsterInstanceId = new Queue<long>();

	public Dictionary<int, GameObject> MonsterResManager = new Dictionary<int, GameObject>();

	protected Dictionary<int, string> ItemToastManager = new Dictionary<int, string>();

	/// <summary>
	/// Ids waiting to be spawned. SendPlayerMovement adds an id once the entity comes within cull
	/// distance and drops it again once it is beyond the margin.
	/// </summary>
	public List<long> CreateMonsterList = new List<long>();
	public List<int> CreateHeroList = new List<int>();

	protected Queue<long> SetTeleportMonsterInstanceId = new Queue<long>();

	/// <summary>
	/// A hero whose id is a key here is never added to CreateHeroList by SendPlayerMovement.
	/// </summary>
	public Dictionary<int, int> DicAccountAsyn = new Dictionary<int, int>();

	public List<int> m_listMonId = new List<int>();

	/// <summary>
	/// Position에 대한 움직임 패킷부터 보냄
	/// 보내는 패킷은 이벤트에 위치
	/// 업데이트는 다음 이벤트 핸들러에서 진행
	/// </summary>
	/// <param name="position"></param>
	/// <param name="rotationy"></param>
	public void SendPlayerMovement(int nAccountHeroId, Vector3 position, float rotationy, bool bSend = true)
	{
		// With bSend false, the local data and proximity lists are still updated, but no packet
		// goes out.
		if(bSend)
		{
			CEBHeroMoveEventBody eventBody = new CEBHeroMoveEventBody();
			eventBody.accountHeroId = nAccountHeroId;
			eventBody.position = new PacketData.PDVector3(position.x, position.y, position.z);
			eventBody.rotationY = rotationy;
			SendGenericEvent(eventBody, ClientEventName.HeroMove, true, false);
		}
		// The local player object's stored position and rotation are updated only when it is
		// found.
		CPlayerObject player = this.FindPlayer();
		if (player != null)
		{

			player.AccountHeroData.Position = position;
			player.AccountHeroData.RotationY = rotationy;
		}
		// The local hero must already be in HeroDataManager; the dictionary indexer throws
		// KeyNotFoundException otherwise.
		HeroDataManager[PlayerId].UpdatePosition(position);
		
		// Proximity management runs only in Region or Town locations; in any other location the
		// method ends after the position update.
		if(Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town)
		{

			// The cull distance is truncated to an int and then squared, so all comparisons use
			// squared lengths. Example: 30.7 becomes 30, giving a threshold of 900.
			int nCullDistance = (int)_view.GetCullDistance(2);
			float checkSqrMagnitude = Mathf.Pow(nCullDistance, 2);

			foreach (var pair in HeroDataManager)
			{
				// check 9 sectors
				if (pair.Key == this.PlayerId) continue;
				{
					// Hero distance is measured in the xz plane only, with y set to zero. Example:
					// player at (10,5,0) and hero at (13,40,4) give 9 + 16 = 25.
					Vector3 playerpos = new Vector3(this.FindPlayer().transform.position.x, 0, this.FindPlayer().transform.position.z);
					Vector3 heropos = new Vector3(pair.Value.Position.x, 0, pair.Value.Position.z);
					float sqrMagnitude = Vector3.SqrMagnitude(playerpos - heropos);
					// This is a hysteresis band. A hero is queued when its squared distance is
					// under the threshold and destroyed only when it is above threshold + 5 (900
					// vs 905 for a cull distance of 30). Between the two, nothing changes, so a
					// hero standing on the edge does not flicker.
					if (!HeroManager.ContainsKey(pair.Key))
					{
						if (sqrMagnitude < checkSqrMagnitude && !CreateHeroList.Contains(pair.Key) && !DicAccountAsyn.ContainsKey(pair.Key)) //패킷이 overhead가 크므로 sqr변경
						{
							CreateHeroList.Add(pair.Key);
						}
					}
					else
					{
						if (sqrMagnitude > checkSqrMagnitude + 5f)
						{
							HeroManager[pair.Key].RemoveObject();
							HeroManager.Remove(pair.Key);
						}
					}
					
					// A queued hero that moved past the outer band before it was spawned is taken
					// off the creation list.
					if (CreateHeroList.Contains(pair.Key) && sqrMagnitude > checkSqrMagnitude + 5f)
						CreateHeroList.Remove(pair.Key);
				}
			}

			// List.Find returns null when no continent matches the selected character's
			// ContinentId, and reading ContinentMonsterList would then throw.
			List<ContinentMonster> monsterList = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId).ContinentMonsterList;
			var monData_enumerator = MonsterDataManager.GetEnumerator();


			if (MonsterDataManager != null && MonsterDataManager.Count > 0)
			{
				while (monData_enumerator.MoveNext())
				{
					var pair = monData_enumerator.Current;

					// Unlike heroes, monster distance uses the full 3D position from the data
					// table, including height.
					if (Vector3.SqrMagnitude(position - pair.Value.Position) < checkSqrMagnitude && !CreateMonsterList.Contains(pair.Value.InstanceId))
					{
						CreateMonsterList.Add(pair.Value.InstanceId);
					}
					else if (Vector3.SqrMagnitude(position - pair.Value.Position) > checkSqrMagnitude + 5f && CreateMonsterList.Contains(pair.Value.InstanceId))
					{
						CreateMonsterList.Remove(pair.Value.InstanceId);
					}
				}
			}
			
			var mon_enumerator = MonsterManager.GetEnumerator();
			List<long> removemon = new List<long>();
			if (MonsterManager != null && MonsterManager.Count > 0)
			{
				while(mon_enumerator.MoveNext())
				{
					var pair = mon_enumerator.Current;
					// Monster scene objects are removed as soon as their squared 3D distance
					// exceeds the plain threshold, with no +5 margin, and distance is taken from
					// the transform rather than from the data table.
					if (Vector3.SqrMagnitude(position - pair.Value.transform.position) > checkSqrMagnitude)
					{
						removemon.Add(pair.Key);
					}
				}
			}

			// Keys are collected first so that nothing changes MonsterManager while its enumerator
			// above is still in use; a Dictionary enumerator throws if the collection is modified
			// during enumeration.
			for (int i = 0; i < removemon.Count; i++)//다이렉트로 Remove하지 않고 monsterlist사용.
			{
				RemoveMonsterInScene(removemon[i]);
			}
		}
	}
	//상대 시점
	public void SendPlayerBeginAttackEvent(int nAttackerId, int nAttackNo, Vector3 position, float fRotationY)
	{
		// Only packs and sends; unlike movement, no local state is changed here.
		CEBHeroBeginAttackEventBody eventBody = new CEBHeroBeginAttackEventBody();
		eventBody.attackerId = nAttackerId;
		eventBody.position = new PacketData.PDVector3(position.x, position.y, position.z);
		eventBody.attackMotionNo = nAttackNo;
		eventBody.rotationY = fRotationY;
		SendGenericEvent(eventBody, ClientEventName.HeroBeginAttack, true, false);
	}

	public void SendPlayerAttackHitEvent(int nAttackerId, long lnMonsterInstanceId, int nDv)
	{
			CEBHeroAttackHitEventBody eventBody = new CEBHeroAttackHitEventBody();

			// The auto-battle flag always comes from the local player's controls, even when
			// nAttackerId is another hero. FindPlayer must return a player here.
			if (this.FindPlayer().playerControl.m_bAutoAttack == true)
			{
				eventBody.isAutoBattle = true;
			}
			else
			{
				eventBody.isAutoBattle = false;
			}

			eventBody.attackerId = nAttackerId;
			// nDv of 1 marks a hero target, whose id is narrowed from long to int. Any other value
			// sends it as a monster instance id. Only one of the two fields is filled.
			if (nDv == 1)
			{
				eventBody.accountHeroId = (int)lnMonsterInstanceId;
			}

			else
			{
				eventBody.monsterInstanceId = lnMonsterInstanceId;
			}


			SendGenericEvent(eventBody, ClientEventName.HeroAttackHit, true, false);
	}

	public void SendPlayerBeginCastEvent(int nAttackerId, int nAttackNo, float fRotationY, Vector3 position, Vector3 targetPosition)
	{
		// Skill ids that are multiples of 5, including 0, have their target replaced by the
		// caster's own position. Example: 25 sends the caster's position as the target, while 26
		// keeps the given target.
		if (nAttackNo % 5 == 0)
		{
			//aoe에서 택트 타입이면 자신발 위치로 보내주세요.
			targetPosition = position;
		}

		CEBHeroBeginCastEventBody eventBody = new CEBHeroBeginCastEventBody();
		eventBody.attackerId = nAttackerId;
		eventBody.skillId = nAttackNo;
		eventBody.heroRotationY = fRotationY;
		eventBody.heroPosition = new PacketData.PDVector3(position.x, position.y, position.z);
		eventBody.targetPosition = new PacketData.PDVector3(targetPosition.x, targetPosition.y, targetPosition.z);

		SendGenericEvent(eventBody, ClientEventName.HeroBeginCast, true, false);
	}

	public void SendPlayerBeginSkillEvent(int nAttackerId, int nSkillId)
	{
		CEBHeroBeginSkillEventBody eventBody = new CEBHeroBeginSkillEventBody();

		if (this.FindPlayer().playerControl.m_bAutoSkill == true)
		{
			eventBody.isAutoBattle = true;
		}
		else
		{
			eventBody.isAutoBattle = false;
		}

		eventBody.attackerId = nAttackerId;
		eventBody.skillId = nSkillId;

		SendGenericEvent(eventBody, ClientEventName.HeroBeginSkill, true, false);
	}

	/// <summary>
	/// Works in two passes over the same filters: the first counts targets to size the array, and
	/// the second fills it. Monsters missing from MonsterManager, heroes missing from heroManager,
	/// and the attacker itself are skipped in both passes, so the counts match. With bSend false,
	/// local knockback is played and nothing is sent.
	/// </summary>
	public void SendPlayerSkillHitEvent(int nAttackerId, long[] lnMonstersInstanceIds, int nAttackNo, int[] nAccountIds, bool bSend = true)
	{
		CEBHeroSkillHitEventBody eventBody = new CEBHeroSkillHitEventBody();
		int nTargetCount = 0;
		for (int i = 0; i < lnMonstersInstanceIds.Length; i++)
		{
			if(!MonsterManager.ContainsKey(lnMonstersInstanceIds[i]))
				continue;
			CMonsterObject monster = MonsterManager[lnMonstersInstanceIds[i]];
			nTargetCount++;
		}

		for (int i = 0; i < nAccountIds.Length; i++)
		{
			if(nAttackerId == nAccountIds[i]) continue;
            if (!this.heroManager.ContainsKey(nAccountIds[i]))
            {
                continue;
            }
			nTargetCount++;
		}
		// With no valid target there is nothing to send and no knockback.
		if (nTargetCount == 0)
			return;
		eventBody.targets = new PacketData.PDHitTarget[nTargetCount];

		// The attacker must be in heroManager, or the indexer throws.
		CPlayerObject player = heroManager[nAttackerId];
		float fxRatio = 0;
		float fyRatio = 0;

		HeroSkill skill = null;
		// Knockback is on only for a nonzero skill id whose abnormal state has id 3. An unknown
		// skill id ends the method without sending anything. Skill id 0 gives no push.
		bool bCorpseFly = nAttackNo != 0;
		
		if (nAttackNo != 0)
		{
			skill = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == nAttackNo);

			if (skill == null)
				return;
			if (skill.AbnormalState == null || skill.AbnormalState.AbnormalStateId != 3)
			{
				fxRatio = 0;
				fyRatio = 0;
				bCorpseFly = false;
			}
		}


		// The counter is reset and reused as the write index into the targets array.
		nTargetCount = 0;
		for (int i = 0; i < lnMonstersInstanceIds.Length; i++)
		{
			if (!MonsterManager.ContainsKey(lnMonstersInstanceIds[i])) continue;
			
			CMonsterObject Targetobj = MonsterManager[lnMonstersInstanceIds[i]];
			PacketData.PDMonsterHitTarget target = new PacketData.PDMonsterHitTarget();
			Monster targetmonster = Config.instance.MonsterList.Find(a => a.MonsterId == Targetobj.MobData.MonsterId);
			if (bCorpseFly && !Targetobj.isBoss)
			{
					// For anchor type 1, the target is turned to face the attacker, and its
					// backward vector scaled by Value1 is the push. Example: a target facing +z
					// gets forward (0,0,1) and push (0,0,-1); with Value1 3 this gives fxRatio 0
					// and fyRatio -3. Other anchor types face the first listed monster instead, so
					// the push points away from it.
					if (skill != null && skill.AnchorType == 1)
					{
						
						if(!targetmonster.KnockBackImmune)
							Targetobj.transform.LookAt(player.transform);
						
						Vector3 push = Targetobj.transform.forward * -1f;
						Vector3 pushNor = push.normalized * (float)skill.AbnormalState.Value1;
						fxRatio = pushNor.x;
						fyRatio = pushNor.z;


						// Knockback-immune monsters are not turned and get zero offsets, so the
						// raycast below runs from the target to its own position.
						if (targetmonster.KnockBackImmune)
						{
							fxRatio = 0;
							fyRatio = 0;
						}
						
					}
					else
					{
						if(!targetmonster.KnockBackImmune)		
							if (MonsterManager.ContainsKey(lnMonstersInstanceIds[0])) Targetobj.transform.LookAt(MonsterManager[lnMonstersInstanceIds[0]].transform);
						
						Vector3 push = Targetobj.transform.forward * -1f;
						Vector3 pushNor = push.normalized * (float)skill.AbnormalState.Value1;
						fxRatio = pushNor.x;
						fyRatio = pushNor.z;

						if (targetmonster.KnockBackImmune)
						{
							fxRatio = 0;
							fyRatio = 0;
						}
					}
				
			}
			
				target.monsterInstanceId = lnMonstersInstanceIds[i];

				Vector3 direction = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
				Vector3 targetpos = new Vector3(Targetobj.transform.position.x, Targetobj.transform.position.y, Targetobj.transform.position.z);
				NavMeshHit hit;

				// The ray follows the navmesh from the target toward the pushed point, limited to
				// the Walkable area. If an edge blocks it, hit.position is where the ray stopped;
				// otherwise hit.position is the end point. That point is reported to the server.
				NavMesh.Raycast(targetpos, new Vector3(targetpos.x + fxRatio, targetpos.y, targetpos.z + fyRatio), out hit, 1 << NavMesh.GetAreaFromName("Walkable"));

				target.position = new PacketData.PDVector3(hit.position.x, hit.position.y, hit.position.z);
				
				 
				eventBody.targets[nTargetCount++] = target;

			// Local knockback plays only when not sending, when the monster is not immune, and
			// when the local player is the attacker. Its destination is the raw pushed point, not
			// the raycast result.
			if (!bSend && targetmonster.KnockBackImmune == false && nAttackerId == this.PlayerId)
			{
                _view.StartCoroutine(Knockback(Targetobj, new Vector3(Targetobj.transform.position.x + fxRatio, Targetobj.transform.position.y, Targetobj.transform.position.z + fyRatio)));
			}
		}
		for (int i = 0; i < nAccountIds.Length; i++)
		{
			if(nAttackerId == nAccountIds[i]) continue;

            if (!this.heroManager.ContainsKey(nAccountIds[i]))
            {
                continue;
            }

			CPlayerObject AttackHero = heroManager[nAccountIds[i]];
			PacketData.PDHeroHitTarget target = new PacketData.PDHeroHitTarget();

			// Heroes get the same push, but with no boss or immunity check. Their local knockback
			// uses the raycast point and does not require the local player to be the attacker.
			if (bCorpseFly)
			{
				
				if (skill != null && skill.AnchorType == 1)
				{
					AttackHero.transform.LookAt(player.transform);
					Vector3 push = AttackHero.transform.forward * -1f;
					Vector3 pushNor = push.normalized * (float)skill.AbnormalState.Value1;
					fxRatio = pushNor.x;
					fyRatio = pushNor.z;
				}

				else
				{
					if (heroManager.ContainsKey(nAccountIds[0])) AttackHero.transform.LookAt(heroManager[nAccountIds[0]].transform);
					Vector3 push = AttackHero.transform.forward * -1f;
					Vector3 pushNor = push.normalized * (float)skill.AbnormalState.Value1;
					fxRatio = pushNor.x;
					fyRatio = pushNor.z;
				}
			}
            
			
			target.accountHeroId = nAccountIds[i];

			Vector3 direction = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
			Vector3 targetpos = new Vector3(AttackHero.transform.position.x, AttackHero.transform.position.y, AttackHero.transform.position.z);
			NavMeshHit hit;

			NavMesh.Raycast(targetpos, new Vector3(targetpos.x + fxRatio, targetpos.y, targetpos.z + fyRatio), out hit, 1 << NavMesh.GetAreaFromName("Walkable"));

			
			target.position = new PacketData.PDVector3(hit.position.x, hit.position.y, hit.position.z);
			eventBody.targets[nTargetCount++] = target;

			if (!bSend)
			{
					_view.StartCoroutine(Knockback(AttackHero, hit.position));
			}
			
		}
		eventBody.attackerId = nAttackerId;
		eventBody.skillId = nAttackNo;

		// As with attacks, this flag follows the local player's auto-skill setting.
		if (this.FindPlayer().playerControl.m_bAutoSkill == true)
		{
			eventBody.isAutoBattle = true;
		}
		else
		{
			eventBody.isAutoBattle = false;
		}

		// When bSend is false, the body is built only so the knockback above could be computed,
		// and it is discarded.
		if(bSend)
			SendGenericEvent(eventBody, ClientEventName.HeroSkillHit, true, false);
	}

	/// <summary>
	/// 상대방의 행동 이벤트에 따른 결과, 액션을 하기위한 패킷
	/// </summary>
	/// <param name="lnMonsterInstanceId"></param>
	/// <param name="ownerType"></param>
	public void SendMonsterOwnership(long lnMonsterInstanceId, ClientCommon.MonsterOwnerType ownerType)
	{
		ClientCommon.CommandBody.SetMonsterOwnershipCommandBody commandBody = new SetMonsterOwnershipCommandBody();
		// The id is queued before the command is sent, so the queue keeps request order.
		SetOwnerMonsterInstanceId.Enqueue(lnMonsterInstanceId);
		
		commandBody.monsterInstanceId = lnMonsterInstanceId;
		commandBody.ownerType = ownerType;
		SendGenericCommand(commandBody, ClientCommandName.SetMonsterOwnership, true, false);
	}

	public void SendMonsterMovementEvent(long lnMonsterInstanceId, Vector3 position, float rotationY)
	{
		CEBMonsterMoveEventBody eventBody = new CEBMonsterMoveEventBody();
		eventBody.monsterInstanceId = lnMonsterInstanceId;
		eventBody.position = new PacketData.PDVector3(position.x, position.y, position.z);
		eventBody.rotationY = rotationY;

		SendGenericEvent(eventBody, ClientEventName.MonsterMove, true, false);

		// The local monster position is updated right after sending, without waiting for the
		// server.
		UpdateMonsterPosition(position, rotationY, lnMonsterInstanceId);
	}
}

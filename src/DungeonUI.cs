/*
 * Drives the in-dungeon HUD and result screens for every kind of dungeon and battlefield.
 * OpenDungeonPanel adds one location-specific UI control component to this object and stores it
 * behind the dungeon interfaces, and the public Update/Display methods forward server-driven
 * updates to whichever interfaces that location filled. Coroutines run countdowns against server
 * time, play the boss intro and animate the reward cards. A single card pick sends a pick command,
 * waits until UpdateRewardPick stores the server's PickedIndex, then flips the card and advances
 * PickCount against the prices in needPickDia. Alert, buff and result popups are built lazily from
 * the gui_indungeon bundle through a path-keyed prefab cache, and they report back mostly through
 * this class's events.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using DG.Tweening;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.CommandBody;

/// <summary>
/// Every lookup in this class is a path relative to this object or the scene, so the prefab
/// hierarchy must keep children such as PanelBackground and PanelResult; Transform.Find returns
/// null for a missing path and the next member access then throws.
/// </summary>
public class DungeonUI : MonoBehaviour
{
	/// <summary>
	/// Delegate types for the events below. Each event is invoked directly without a null check, so
	/// the host must subscribe to every event a code path raises before that path runs, or the call
	/// throws NullReferenceException.
	/// </summary>
	public delegate void DungeonExitDelegate();
	public delegate void DungeonAbandonDelegate();
	public delegate void ClosePopupDelegate();
	public delegate void SwitchUICameraDelegate(bool bEnabled);
	public delegate void SetAutoToggleDelegate(bool bIsOn);
	public delegate void SetAutoToggleArrowDelegate(bool bIsOn);
	/// <summary>
	/// These two delegates return a value. With more than one subscriber on a multicast delegate,
	/// the caller gets only the last subscriber's return value, so WaitUntil checks in the
	/// coroutines see that value alone.
	/// </summary>
	public delegate bool GetIsMovableDelegate();
	public delegate bool GetChangingSceneDelegate();
	public delegate void UpdateBossAnnihilationRankingDelegate();
	public delegate void AbyssTowerChallengeDelegate();
	public delegate void AnkouTombReceiveAdditionalRewardDelegate(int nExpType);
	public delegate void TradeShipReceiveAdditionalRewardDelegate(int nExpType);
	public delegate void SendMoneyBuffUseDelegate(int nBuffId);
	public delegate void PlaySoundDelegate(string sSnd);
	public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
	public delegate void CloseSelfDelegate();
	public delegate void OpenTeamBattleFieldResultDelegate(TeamBattleFieldResult result);
	public delegate void OpenBattleFieldResultDelegate(BattleFieldResult result);

	/// <summary> 나가기 이벤트 </summary>
	public event DungeonExitDelegate DungeonExitEvent;
	/// <summary> 포기하기 이벤트 </summary>
	public event DungeonAbandonDelegate DungeonAbandonEvent;
	/// <summary> 팝업닫기 이벤트 </summary>
	public event ClosePopupDelegate ClosePopupEvent;
    /// <summary> 카메라 온/오프 이벤트 </summary>
    public event SwitchUICameraDelegate SwitchUICameraEvent;
	/// <summary> 보스처치 토글 온/오프 이벤트 </summary>
	public event SetAutoToggleDelegate SetAutoToggleEvent;
	/// <summary> 오토플레이 토글 온/오프 이벤트 </summary>
	public event SetAutoToggleArrowDelegate SetAutoToggleArrowEvent;
	/// <summary> 캐릭터 이동 가능 여부 반환하는 이벤트 </summary>
	public event GetIsMovableDelegate GetIsMovableEvent;
	/// <summary> 지역 이동 여부 반환하는 이벤트 </summary>
	public event GetChangingSceneDelegate GetChangingSceneEvent;
	/// <summary> 순림지 기대 개인랭킹 갱신 이벤트 </summary>
	public event UpdateBossAnnihilationRankingDelegate UpdateBossAnnihilationRankingEvent;
	/// <summary> 아비스 탑 재도전 이벤트 </summary>
	public event AbyssTowerChallengeDelegate AbyssTowerChallengeEvent;
	/// <summary> 안코무덤 추가 보상 수령 이벤트 </summary>
	public event AnkouTombReceiveAdditionalRewardDelegate AnkouTombReceiveAdditionalRewardEvent;
	/// <summary> 표류 화물선 추가 보상 수령 이벤트 </summary>
	public event TradeShipReceiveAdditionalRewardDelegate TradeShipReceiveAdditionalRewardEvent;
	/// <summary>
	/// Raised by SendUseBuff with buff id 1 or 2, depending on which cost toggle in the buff popup
	/// is on.
	/// </summary>
	public event SendMoneyBuffUseDelegate SendMoneyBuffUseEvent;
	/// <summary> 사용사 Sound를 출력담당하는 delegate 변수 </summary>
	public event PlaySoundDelegate PlaySound;
	/// <summary> 토스팅메지지 출력 및 포지션 설정 이벤트 </summary>
	public event ToastingDelegate ToastingEvent;
	/// <summary> 현재 닫기 버튼을 누른 팝업 닫기 </summary>
	public event CloseSelfDelegate CloseSelfEvent;
	/// <summary>
	/// Raised by the OpenTeamBattleFieldResult and OpenBattleFieldResult overloads that take a
	/// single result object, so a host can render those results itself instead of using the popups
	/// built further down.
	/// </summary>
	public event OpenTeamBattleFieldResultDelegate OpenTeamBattleFieldResultEvent;
	public event OpenBattleFieldResultDelegate OpenBattleFieldResultEvent;

	/// <summary>
	/// Per-location handlers filled by OpenDungeonPanel. Each forwarding method below calls its
	/// field directly, so calling an update that the current location's control did not register
	/// throws NullReferenceException; callers must only send the updates that location supports.
	/// </summary>
	IDungeonUI iDungeonUI;
	IDungeonStateChange iDungeonStateChange;
	IDungeonMonsterCount iDungeonMonsterCount;
	IDungeonWaveCount iDungeonWaveCount;
	IDungeonScore iDungeonScore;
	IDungeonNPCHP iDUngeonNPCHP;
	IDungeonStart iDungeonStart;
	IDungeonStep iDungeonStep;
	IDungeonKilledMonster iDungeonKilledMonster;
	IDungeonAbandon iDungeonAbandon;
	IDungeonTutorial iDungeonTutorial;
	ICheckTrainingReward iCheckTrainingReward;
	IDungeonKillCount iDungeonKillCount;
	IDungeonTime iDungeonTime;
	IDungeonDamage iDungeonDamage;
	IArenaMember iArenaMember;
	IBattleFieldMember iBattleFieldMember;
	iBattleFieldBattleStart iBattleFieldBattleStart;
	iDungeonExit iDungeonExit;
	TeamBattleFieldResult m_teamBattleFieldResult;
	public TeamBattleFieldResult TeamBattleFieldResult
	{
		get { return m_teamBattleFieldResult; }
		set { m_teamBattleFieldResult = value; }
	}
	/// <summary>
	/// Chooses what PopupTimer does when a battlefield result countdown ends: TEAM sends the team
	/// battlefield exit, GUILD sends the guild battlefield exit, JOB sends nothing, and NONE
	/// reaches the default branch, which only logs.
	/// </summary>
	private enum BattlefieldType
	{
		NONE,
		TEAM,
		JOB,
		GUILD
	}

	/// <summary>
	/// Selects the icon and label in GetImageWithRewardType. Only EXP, OWNGOLD, ACHIEVE, FAME and
	/// SCORE have a case there; GOLD, OWNDIA and DIA leave the prefab's own image and text
	/// unchanged.
	/// </summary>
	public enum RewardType
	{
		EXP,
		OWNGOLD,
		GOLD,
		OWNDIA,
		DIA,
		ACHIEVE,
		FAME,
		SCORE
	}

    // 던전별 리소스
    public int[] needPickDia;

	/// <summary> 보스 등장 오브젝트 </summary>
	public GameObject gmObjBossAppear;

	/// <summary>
	/// Kept as the concrete type, not only behind interfaces, because the boss-annihilation HP and
	/// ranking calls go straight to it. It is set only in the BossAnnihilation case, so those two
	/// methods need that location.
	/// </summary>
	BossAnnihilationUIControl m_bossAnnihilationUIControl;

	/// <summary> 오브젝트 캐싱용 변수 key-path, value-object </summary>
	Dictionary<string, GameObject> m_objDic = new Dictionary<string, GameObject>();

	/// <summary>
	/// Found and wired only for the Dungeon and AnkouTomb locations. ShowAutoPlayerArrow and
	/// OffAutoPlayToggleArrow dereference it, so they may only run after one of those locations has
	/// been opened.
	/// </summary>
	Toggle m_autoPlayToggle;

    # region 보상카드

    //현재 나타난 카드의 갯수
    private int _pickCount = 0;
    /// <summary>
    /// PickCount is an auto-property and separate from the _pickCount field above. _pickCount
    /// counts card faces revealed by both flip animations and decides which card shows Soulbound;
    /// PickCount counts finished single picks and is the index into needPickDia for the next price.
    /// </summary>
    public int PickCount { get; set; }

    //카드 개수
    public int MaxPickCount { get; set; }

    # endregion

	#region 던전 UI 시작

	/// <summary>
	/// Must run before any forwarding method. Each call adds a new control component with
	/// AddComponent, registers it under the interfaces it implements, and for most locations
	/// finishes by calling LoadControllerEvent then AdaptDisplay on it. Locations missing from the
	/// switch leave every cleared handler null.
	/// </summary>
	public void OpenDungeonPanel(PlayerLocation location)
	{
		// Clears the handler fields listed here so a previous location's control stops receiving
		// updates once a new one is registered; fields outside this list keep whatever they held
		// before the call.
		iDungeonUI = null;
		iDungeonStateChange = null;
		iDungeonMonsterCount = null;
		iDungeonWaveCount = null;
		iDungeonScore = null;
		iDUngeonNPCHP = null;
		iDungeonStart = null;
		iDungeonKilledMonster = null;
		iDungeonStart = null;
		iDungeonExit = null;

		// -1 means no server answer to a single pick is pending, which makes OpenRewardCard send a
		// new pick command. MaxPickCount 3 is only the denominator in the pick button label.
		PickedIndex = -1;
		PickCount = 0;
		MaxPickCount = 3;

		switch (location)
		{
		// Story dungeon: one component fills the general UI, state change, abandon, tutorial and
		// exit roles, and this location also wires the auto-play tutorial arrow and loads the boss
		// intro prefab.
		case PlayerLocation.Dungeon:
			StoryDungeonUIControl stroyDungeon = this.gameObject.AddComponent<StoryDungeonUIControl>();
			iDungeonUI = stroyDungeon;
			iDungeonStateChange = stroyDungeon;
			iDungeonAbandon = stroyDungeon;
			iDungeonTutorial = stroyDungeon;
			// The toggle is found by an absolute scene path. The listener keeps the tutorial arrow
			// in step with the toggle, and the direct call sets the arrow for the toggle's current
			// state without waiting for a change.
			m_autoPlayToggle = GameObject.Find("Canvas/PanelMenuRight/ToggleAuto").GetComponent<Toggle>();
			m_autoPlayToggle.onValueChanged.AddListener(ShowAutoPlayerArrow);
			ShowAutoPlayerArrow(m_autoPlayToggle.isOn);

			// Only the story and sky dungeon cases load this prefab; DisplayDungeonBossAppears
			// instantiates it, so that coroutine relies on one of these two locations having been
			// opened first.
			gmObjBossAppear = Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "DisplayBossAppears");
			iDungeonExit = stroyDungeon;

			// List.Find returns null when nothing matches, so the selected character's continent
			// id and story dungeon id must both exist in Config, or the next member access throws.
			StoryDungeon stage = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId).StoryDungeonList.Find(a => a.StoryDungeonId == Config.instance.SelectedPlayCharacter.StoryDungeonId);
			// Slot 0 holds the pick-all price and slots 1 to 3 hold the price of the second, third
			// and fourth pick. OpenRewardCardAnim reads needPickDia[PickCount] after incrementing
			// it: after the first pick PickCount is 1, so the label shows the second-pick price.
			needPickDia = new int[4] { stage.RewardPickAllUnOwnDia, stage.RewardPick2UnOwnDia, stage.RewardPick3UnOwnDia, stage.RewardPick4UnOwnDia };
			break;
		case PlayerLocation.ExpDungeon:
			EXPDungeonUIControl EXPDungeon = this.gameObject.AddComponent<EXPDungeonUIControl>();
			iDungeonUI = EXPDungeon;
			iDungeonMonsterCount = EXPDungeon;
			iDungeonWaveCount = EXPDungeon;
			iDungeonStart = EXPDungeon;
			iDungeonAbandon = EXPDungeon;
			iDungeonExit = EXPDungeon;

			// The experience dungeon always takes its card prices from the first entry of
			// ExpDungeonList, whichever entry the player entered.
			needPickDia = new int[4] { Config.instance.ExpDungeonList[0].RewardPickAllUnOwnDia, Config.instance.ExpDungeonList[0].RewardPick2UnOwnDia, Config.instance.ExpDungeonList[0].RewardPick3UnOwnDia, Config.instance.ExpDungeonList[0].RewardPick4UnOwnDia };
            break;
		// The gold dungeon assigns no card prices, so needPickDia keeps whatever array it already
		// held, which for a fresh component is null.
		case PlayerLocation.GoldDungeon:
			GoldDungeonUIControl goldDungeon = this.gameObject.AddComponent<GoldDungeonUIControl>();
			iDungeonUI = goldDungeon;
			iDungeonWaveCount = goldDungeon;
			iDungeonStart = goldDungeon;
			iDungeonAbandon = goldDungeon;
			iDungeonScore = goldDungeon;
			iDungeonExit = goldDungeon;
			break;
		case PlayerLocation.CursedDock:
			CursedDockUIControl cursedDock = this.gameObject.AddComponent<CursedDockUIControl>();
			iDungeonUI = cursedDock;
			iDungeonMonsterCount = cursedDock;
			iDUngeonNPCHP = cursedDock;
			iDungeonStart = cursedDock;
			iDungeonAbandon = cursedDock;
			iDungeonExit = cursedDock;

			needPickDia = new int[4] { Config.instance.CursedDock.RewardPickAllUnOwnDia, Config.instance.CursedDock.RewardPick2UnOwnDia, Config.instance.CursedDock.RewardPick3UnOwnDia, Config.instance.CursedDock.RewardPick4UnOwnDia };
			break;
		// Gouthan Mine is not stored as iDungeonUI, so it runs its own setup here, with
		// AdaptDisplay before LoadControllerEvent; this is the reverse of the shared order at the
		// end of the method. Its mining methods are reached through GetComponent further down, not
		// through a field.
		case PlayerLocation.GouthanMine:
			GouthanMineUIControl goumineControl = this.gameObject.AddComponent<GouthanMineUIControl>();
			goumineControl.AdaptDisplay();
			goumineControl.LoadControllerEvent();
			iDungeonAbandon = goumineControl;
			iDungeonExit = goumineControl;
            break;
		case PlayerLocation.AnkouTomb:
			AnkouTombUIControl ankouTombControl = this.gameObject.AddComponent<AnkouTombUIControl>();
			iDungeonUI = ankouTombControl;
			iDungeonWaveCount = ankouTombControl;
			iDungeonScore = ankouTombControl;
			iDungeonStart = ankouTombControl;
			iDungeonAbandon = ankouTombControl;
			iCheckTrainingReward = ankouTombControl;
			iDungeonExit = ankouTombControl;
			m_autoPlayToggle = GameObject.Find("Canvas/PanelMenuRight/ToggleAuto").GetComponent<Toggle>();
			m_autoPlayToggle.onValueChanged.AddListener(ShowAutoPlayerArrow);
			ShowAutoPlayerArrow(m_autoPlayToggle.isOn);

			// Passing .Invoke captures the delegate instance the event holds at this moment.
			// Handlers must therefore be attached to AnkouTombReceiveAdditionalRewardEvent before
			// this call, later subscribers are never reached, and an event with no subscribers
			// throws here.
			ankouTombControl.AnkouTombRewardEvent += AnkouTombReceiveAdditionalRewardEvent.Invoke;
			break;
        case PlayerLocation.BossAnnihilation:
			m_bossAnnihilationUIControl = this.gameObject.AddComponent<BossAnnihilationUIControl>();
			iDungeonUI = m_bossAnnihilationUIControl;
			iDungeonStart = m_bossAnnihilationUIControl;
			iDungeonAbandon = m_bossAnnihilationUIControl;
			iDungeonExit = m_bossAnnihilationUIControl;

			// Same capture as the Ankou Tomb case: UpdateBossAnnihilationRankingEvent must already
			// have its subscribers when this location opens, or this line throws.
			m_bossAnnihilationUIControl.UpdateBossAnnihilationRankingEvent += UpdateBossAnnihilationRankingEvent.Invoke;
            break;
        case PlayerLocation.TradeShip:
			TradeShipUIControl tradeShipControl = this.gameObject.AddComponent<TradeShipUIControl>();
            iDungeonUI = tradeShipControl;
            iDungeonStart = tradeShipControl;
            iDungeonScore = tradeShipControl;
            iDungeonKilledMonster = tradeShipControl;
            iDungeonStep = tradeShipControl;
            iDungeonAbandon = tradeShipControl;
            iCheckTrainingReward = tradeShipControl;
			iDungeonExit = tradeShipControl;

			// Same capture again: TradeShipReceiveAdditionalRewardEvent needs its subscribers
			// before the trade ship panel opens.
			tradeShipControl.TradeShipRewardEvent += TradeShipReceiveAdditionalRewardEvent.Invoke;
            break;
		case PlayerLocation.FieldOfHonor:
			FieldOfHonorUIControl fieldOfHonorControl = this.gameObject.AddComponent<FieldOfHonorUIControl>();
            iDungeonUI = fieldOfHonorControl;
            iDungeonStart = fieldOfHonorControl;
			iDungeonExit = fieldOfHonorControl;
            break;
		// The arena control also fills the member list, kill count and training reward roles, so
		// UpdateArenaMember, UpdateDungeonKillCount and CheckTrainingReward work here.
		case PlayerLocation.Arena:
			ArenaUIControl arenaControl = this.gameObject.AddComponent<ArenaUIControl>();
            iDungeonUI = arenaControl;
            iDungeonStart = arenaControl;
            iDungeonKillCount = arenaControl;
            iDungeonStateChange = arenaControl;
            iCheckTrainingReward = arenaControl;
			iArenaMember = arenaControl;
			iDungeonExit = arenaControl;
            break;
		case PlayerLocation.ActualTraining:
			ActualTrainingUIControl actualControl = this.gameObject.AddComponent<ActualTrainingUIControl>();
            iDungeonUI = actualControl;
            iDungeonTime = actualControl;
			iDungeonExit = actualControl;
            break;
		case PlayerLocation.AbyssTower:
			AbyssTowerUIControl abyssTowerControl = this.gameObject.AddComponent<AbyssTowerUIControl>();
			iDungeonUI = abyssTowerControl;
			iDungeonStart = abyssTowerControl;
			iDungeonMonsterCount = abyssTowerControl;
			iDungeonExit = abyssTowerControl;
            break;
		case PlayerLocation.GuildDungeon:
			GuildDungeonUIControl guildDungeonControl = this.gameObject.AddComponent<GuildDungeonUIControl>();
			iDungeonUI = guildDungeonControl;
			iDungeonDamage = guildDungeonControl;
			iDungeonStateChange = guildDungeonControl;
			iDungeonExit = guildDungeonControl;
			break;
		case PlayerLocation.FallenCity:
            FallenCityUIControl fallenCityControl = this.gameObject.AddComponent<FallenCityUIControl>();
            iDungeonUI = fallenCityControl;
            iDungeonKilledMonster = fallenCityControl;
            iDungeonStateChange = fallenCityControl;
            iDungeonStart = fallenCityControl;
			iDungeonExit = fallenCityControl;

			needPickDia = new int[4] { Config.instance.FallenCity.RewardPickAllUnOwnDia, Config.instance.FallenCity.RewardPick2UnOwnDia, Config.instance.FallenCity.RewardPick3UnOwnDia, Config.instance.FallenCity.RewardPick4UnOwnDia };
            break;
        case PlayerLocation.SecretChamber:
            SecretChamberUIControl secretChamberControl = this.gameObject.AddComponent<SecretChamberUIControl>();
            iDungeonUI = secretChamberControl;
            iDungeonStateChange = secretChamberControl;
            iDungeonStart = secretChamberControl;
			iDungeonExit = secretChamberControl;
            break;
		// The braces give the battlefield cases their own scope for the local variable. Only the
		// team battlefield registers iBattleFieldBattleStart, so BattlefieldBattleStart works for
		// this location alone.
		case PlayerLocation.TeamBattleField:
		{
			TeamBattlefieldUIControl teamBattlefieldControl = this.gameObject.AddComponent<TeamBattlefieldUIControl>();
			iDungeonUI = teamBattlefieldControl;
			iDungeonStart = teamBattlefieldControl;
			iBattleFieldMember = teamBattlefieldControl;
			iBattleFieldBattleStart = teamBattlefieldControl;
			iDungeonExit = teamBattlefieldControl;
			break;
		}
		case PlayerLocation.GuildBattleField:
		{
			GuildBattlefieldUIControl guildBattlefieldControl = this.gameObject.AddComponent<GuildBattlefieldUIControl>();
			iDungeonUI = guildBattlefieldControl;
			iDungeonStart = guildBattlefieldControl;
			iBattleFieldMember = guildBattlefieldControl;
			iDungeonExit = guildBattlefieldControl;
			break;
		}
		case PlayerLocation.SkyDungeon:
			SkyDungeonUIControl skyDungeonControl = this.gameObject.AddComponent<SkyDungeonUIControl>();
			iDungeonUI = skyDungeonControl;
			iDungeonStateChange = skyDungeonControl;
			iDungeonStart = skyDungeonControl;
			iDungeonAbandon = skyDungeonControl;
			iDungeonMonsterCount = skyDungeonControl;
			iDungeonExit = skyDungeonControl;

            // The sky dungeon row is found by the character's SkyDungeonId; a missing row gives
            // null and the price array line below throws.
            SkyDungeon skyDungeon = Config.instance.SkyDungeonList.Find(a => a.DungeonId == Config.instance.SelectedPlayCharacter.SkyDungeonId);
			needPickDia = new int[4] { skyDungeon.RewardPickAllUnOwnDia, skyDungeon.RewardPick2UnOwnDia, skyDungeon.RewardPick3UnOwnDia, skyDungeon.RewardPick4UnOwnDia };
            gmObjBossAppear = Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "DisplayBossAppears");
			break;
		}
		// Shared setup for every location that registered iDungeonUI: controller events are loaded
		// before the display is adapted. Gouthan Mine skips this block because it set up itself
		// above.
		if (iDungeonUI != null)
		{
			iDungeonUI.LoadControllerEvent();
			iDungeonUI.AdaptDisplay();
		}
	}

	/// <summary>
	/// Clears the prefab cache. The cached values are bundle assets, not scene instances, so
	/// nothing is destroyed here; instances made from them live on in the hierarchy.
	/// </summary>
	void OnDestroy()
	{
		m_objDic.Clear();
		m_objDic = null;
	}

	#region IDungeonUI

	/// <summary>
	/// With isWait, ResultDelay waits WaitTime seconds and calls this method again with isWait
	/// false, which reaches the control. UpdateAssignSet(false) runs at once on every call, so the
	/// delayed path runs it twice, once now and once when the delay ends.
	/// </summary>
	public void DisplayDungeonClear(object eventBody, bool isWait = false, float WaitTime = 0)
	{
		if (isWait)
		{
			// The coroutine belongs to this MonoBehaviour, so InitResultDisplay's
			// StopAllCoroutines cancels a pending delayed result before it shows.
			StartCoroutine(ResultDelay(eventBody, WaitTime));
		}
		else
		{
			iDungeonUI.DisplayDungeonClear(eventBody);
		}
        ((InGame)InGameController.Inst.ControlledView).gameUI.UpdateAssignSet(false);
	}

	/// <summary>
	/// Fail counterpart of DisplayDungeonClear: the same delay and re-entry through ResultDelay,
	/// with isClear false so the delayed call lands back here.
	/// </summary>
	public void DisplayDungeonFail(object eventBody, bool isWait = false, float WaitTime = 0)
	{
		if (isWait)
		{
			StartCoroutine(ResultDelay(eventBody, WaitTime, false));
		}
		else
		{
			iDungeonUI.DisplayDungeonFail(eventBody);
		}
        ((InGame)InGameController.Inst.ControlledView).gameUI.UpdateAssignSet(false);
    }

	/// <summary>
	/// Forwards the server's abandon response to the general UI control, then runs the same
	/// UpdateAssignSet(false) as the clear and fail paths.
	/// </summary>
	public void UpdateDungeonAbandon(object responseBody)
	{
		iDungeonUI.UpdateDungeonAbandon(responseBody);
        ((InGame)InGameController.Inst.ControlledView).gameUI.UpdateAssignSet(false);
    }

	#endregion

	#region IDungeonStateChange

	/// <summary>
	/// Registered for the Dungeon, Arena, GuildDungeon, FallenCity, SecretChamber and SkyDungeon
	/// locations.
	/// </summary>
	public void UpdateDungeonState(int nState)
	{
		iDungeonStateChange.UpdateDungeonState(nState);
	}

	#endregion

	#region IMonsterCount

	/// <summary>
	/// Registered for ExpDungeon, CursedDock, AbyssTower and SkyDungeon.
	/// </summary>
	public void UpdateDungeonMonsterCount(int nMonsterCount)
	{
		iDungeonMonsterCount.UpdateDungeonMonsterCount(nMonsterCount);
	}

	#endregion

	#region IWaveCount

	/// <summary>
	/// Registered for ExpDungeon, GoldDungeon and AnkouTomb.
	/// </summary>
	public void UpdateDungeonWaveCount(int nWaveCount)
	{
		iDungeonWaveCount.UpdateDungeonWaveCount(nWaveCount);
	}

	#endregion

	#region IDungeonStart

	/// <summary>
	/// Registered by most locations, but not by the story dungeon, Gouthan Mine, ActualTraining or
	/// GuildDungeon.
	/// </summary>
	public void DungeonStart()
	{
		iDungeonStart.DungeonStart();
	}

	/// <summary>
	/// Only the team battlefield control registers this role.
	/// </summary>
	public void BattlefieldBattleStart()
	{
		iBattleFieldBattleStart.BattlefieldBattleStart();
	}

	#endregion

	#region IDungeonNPCHP

	/// <summary>
	/// Only the cursed dock registers an NPC HP display.
	/// </summary>
	public void UpdateDungeonNPCHP(int nHP)
	{
		iDUngeonNPCHP.UpdateDungeonNPCHP(nHP);
	}

	#endregion

	#region IDungeonScore

	/// <summary>
	/// Registered for GoldDungeon, AnkouTomb and TradeShip.
	/// </summary>
	public void UpdateDungeonScore(int nScore)
	{
		iDungeonScore.UpdateDungeonScore(nScore);
	}

	#endregion

	#region IDungeonStep

	/// <summary>
	/// Only the trade ship registers step updates; sObjectName defaults to an empty string and is
	/// passed through unchanged.
	/// </summary>
	public void UpdateDungeonStep(int nStepId, string sObjectName = "")
	{
		iDungeonStep.UpdateDungeonStep(nStepId, sObjectName);
	}

	#endregion

	#region IDungeonKilledMonster

	/// <summary>
	/// Registered for TradeShip and FallenCity.
	/// </summary>
	public void UpdateKilledMonster(int nMonsterType)
	{
		iDungeonKilledMonster.UpdateKilledMonster(nMonsterType);
	}

	#endregion

	#region IDungeonAbandon

	/// <summary>
	/// Registered by the Dungeon, ExpDungeon, GoldDungeon, CursedDock, GouthanMine, AnkouTomb,
	/// BossAnnihilation, TradeShip and SkyDungeon cases.
	/// </summary>
	public void DungeonAbandon()
	{
		iDungeonAbandon.AbandonDungeon();
	}

	#endregion

	#region ICheckTraingReward

	/// <summary>
	/// Registered for AnkouTomb, TradeShip and Arena.
	/// </summary>
	public void CheckTrainingReward()
	{
		iCheckTrainingReward.CheckTrainingReward();
	}

	#endregion

	#region IDungeonTutorial

	/// <summary>
	/// Only the story dungeon registers a tutorial.
	/// </summary>
	public void StartTutorial()
	{
		iDungeonTutorial.StartTutorial();
	}

	#endregion

	#region IDungeonKillCount

	/// <summary>
	/// Only the arena registers a kill count.
	/// </summary>
	public void UpdateDungeonKillCount()
	{
		iDungeonKillCount.UpdateDungeonKillCount();
	}

	#endregion

	#region ITime

	/// <summary>
	/// Only ActualTraining registers the time display; the remaining time, turn and date pass
	/// through unchanged.
	/// </summary>
	public void UpdateRemainDungeonTime(float remainTime, int turn, DateTime date)
	{
		iDungeonTime.UpdateRemainDungeonTime(remainTime, turn, date);
	}

	#endregion

	#region IDungeonDamage

	/// <summary>
	/// Only GuildDungeon registers damage updates.
	/// </summary>
	public void UpdateDungeonDamage(int damage)
	{
		iDungeonDamage.UpdateDungeonDamage(damage);
	}

	#endregion

	#region IArenaMember

	/// <summary>
	/// Only the arena registers its member list.
	/// </summary>
	public void UpdateArenaMember(List<ArenaMember> arenaMemberList)
	{
		iArenaMember.UpdateArenaMember(arenaMemberList);
	}

	#endregion

	#region IBattleFieldMember

	/// <summary>
	/// Registered for both the team and the guild battlefield.
	/// </summary>
	public void UpdateBattleFieldMember(List<BattleFieldMember> battleFieldMemberList)
	{
		iBattleFieldMember.UpdateBattleFieldMember(battleFieldMemberList);
	}

	#endregion

	#region DungeonExit

	/// <summary>
	/// Every case in OpenDungeonPanel's switch sets iDungeonExit, so this works for any location
	/// that method handles.
	/// </summary>
	public void DungeonExit()
	{
		iDungeonExit.DungeonExit();
	}

	#endregion

	#region IGouthanMine
	/// <summary>
	/// The three Gouthan Mine methods look up the component on every call. GetComponent returns
	/// null when the component is absent, so they work only after OpenDungeonPanel ran for
	/// GouthanMine.
	/// </summary>
	public void DisplayGouthanMineMiningProgress(float progress)
	{
		GetComponent<GouthanMineUIControl>().DisplayGouthanMineMiningProgress(progress);
	}

	public void ClearGouthanMineMiningProgress()
	{
		GetComponent<GouthanMineUIControl>().ClearGouthanMineMiningProgress();
    }

	public void UpdateGouthanMineMiningCount()
	{
		GetComponent<GouthanMineUIControl>().UpdateGouthanMineMiningCount();
	}
    #endregion


    #region IBossAnnihiliationTraining

	/// <summary>
	/// Uses the concrete boss-annihilation control stored by OpenDungeonPanel; it is null for every
	/// other location.
	/// </summary>
	public void UpdateBossAnnihilationTrainingHP(float nBossCurrentHp)
	{
		m_bossAnnihilationUIControl.UpdateBossAnnihilationTrainingHP(nBossCurrentHp);
	}

	public void UpdateBossAnnihiliationTrainingRanking(List<GameUI.HeroDamageRanking> HeroDamageRankingList)
	{
		m_bossAnnihilationUIControl.UpdateBossAnnihiliationTrainingRanking(HeroDamageRankingList);
	}

	#endregion




	/// <summary> 던전에서 사용되는 에셋을 불러오는 함수 gui_indungeon 번들에 있는 에셋만 로드 가능함 </summary>
	/// <param name="sAssetName">에셋의 이름</param>
	/// <returns> GameObjec </returns>
	public GameObject GetInDungeonObject(string sAssetName)
	{
		// The first request for a name loads it from the gui_indungeon bundle and caches it, and
		// later requests return that same prefab reference. A null load result is cached as well
		// and returned again on later calls.
		if (!m_objDic.ContainsKey(sAssetName))
		{
			m_objDic.Add(sAssetName, Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", sAssetName));
		}
		return m_objDic[sAssetName];
	}

	/// <summary>
	/// Instantiates a cached gui_indungeon prefab as a child of trnfParent and resets its placement
	/// so it sits relative to the parent with no leftover offset, scale or rotation.
	/// </summary>
	public void CreateObject(Transform trnfParent, string sAssetName)
	{
		GameObject objTimer = Instantiate(GetInDungeonObject(sAssetName)) as GameObject;
		RectTransform rcImageTimer = objTimer.GetComponent<RectTransform>();
		rcImageTimer.SetParent(trnfParent);
		// The instance is renamed to the asset name, dropping Instantiate's "(Clone)" suffix, so a
		// later Find by that name reaches it.
		rcImageTimer.name = sAssetName;
		rcImageTimer.anchoredPosition3D = new Vector3(0, 0, 0);
		// Zero offsets make the rect coincide with its anchors, so with stretched anchors the
		// instance fills the parent.
		rcImageTimer.offsetMin = new Vector2(0, 0);
		rcImageTimer.offsetMax = new Vector2(0, 0);
		rcImageTimer.localScale = new Vector3(1, 1, 1);
		rcImageTimer.localEulerAngles = new Vector3(0, 0, 0);
	}

    /// <summary> 나가기 이미지 이펙트 여는 함수 </summary>
    public void OpenOutArrow()
    {
        // Reached from InitResultDisplay; the arrow image is inside the timer background and is
        // only switched on here.
        transform.Find("PanelBackground/ImageTimeBg/ImageOutArrow").gameObject.SetActive(true);
    }

	/// <summary> 보스 등장 연출 출력하는 함수 (이름을 너무 길게해서 축약했습니다.) </summary>
	/// <param name="boss">보스</param>
	/// <param name="cameraControl">카메라 컨트롤러</param>
	/// <param name="DungeonName">던전 이름</param>
	/// <param name="bossName">보스 이름</param>
	/// <param name="bAuto">오토셋팅 여부</param>
	public IEnumerator DisplayDungeonBossAppears(Transform boss, CameraControl cameraControl, string DungeonName, string bossName, bool bAuto)
	{
		// The boss intro first closes open popups and hides the UI camera; both events are raised
		// directly, so the host must have subscribed to them.
		ClosePopupEvent();
        SwitchUICameraEvent(false);

		// The intro is parented under Canvas2/PanelDungeonBossAppears and named after this object.
		// FindChild is the older Transform API for Find.
		GameObject objTimer = Instantiate(gmObjBossAppear) as GameObject;
		RectTransform rcImageTimer = objTimer.GetComponent<RectTransform>();
		rcImageTimer.SetParent(GameObject.Find("Canvas2").transform.FindChild("PanelDungeonBossAppears"));
		rcImageTimer.name = this.name;
		rcImageTimer.anchoredPosition3D = new Vector3(0, 0, 0);
		rcImageTimer.offsetMin = new Vector2(0, 0);
		rcImageTimer.offsetMax = new Vector2(0, 0);
		rcImageTimer.localScale = new Vector3(1, 1, 1);
		rcImageTimer.localEulerAngles = new Vector3(0, 0, 0);

		rcImageTimer.FindChild("PopupBackground/Title").GetComponent<Text>().text = "BOSS";
		rcImageTimer.FindChild("PopupBackground/DungeonName").GetComponent<Text>().text = DungeonName;
        rcImageTimer.FindChild("PopupBackground/BossName").GetComponent<Text>().text = bossName;

		// The texts are filled while PopupBackground is still hidden; after two seconds it is
		// shown and the camera starts moving toward the boss.
		yield return new WaitForSeconds(2);

		rcImageTimer.FindChild("PopupBackground").gameObject.SetActive(true);
		// The camera offset is 5.5 units along the boss's forward axis plus 6 units up, so it
		// follows the boss's facing.
		cameraControl.FocusAction(boss, 3.0f, -4.0f, boss.forward * 5.5f + boss.up * 6);
        
        // Polls every frame until the movable event returns true; the intro stays on screen and
        // the UI camera stays off until then.
        yield return new WaitUntil(delegate () { bool temp = true; return GetIsMovableEvent() == temp; });
        
		SwitchUICameraEvent(true);

		// With bAuto, auto mode is switched back on both in the UI toggle and on the player
		// control once the intro ends.
		if (bAuto)
		{
			SetAutoToggleEvent(true);
			InGameController.Inst.FindPlayer().playerControl.AutoBattle(true);
		}

		// The instance is destroyed only after the wait above, so a coroutine stopped early leaves
		// it in the hierarchy.
		Destroy(rcImageTimer.gameObject);
    }

	/// <summary>
	/// Updates the limit clock every frame until the deadline passes. nErrorRange is added to the
	/// remaining seconds, so a value of 2 shows two seconds more and ends two seconds later.
	/// </summary>
	public IEnumerator ITimeLimit(DateTime endTime, int nErrorRange = 0, bool bToast = false)
	{
		Text txtLimitTime = transform.Find("PanelBackground/ImageTimeBg/ImageClock/Text").GetComponent<Text>();
		double nDuration = 0;

		int nSec = 0;
		int nOldDuration = 0;

		while(true)
		{
			// Remaining time comes from server time, not local time, so it stays correct if the
			// device clock differs.
			nDuration = (endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
			nDuration += nErrorRange;

            nSec = (int)nDuration;

			// Minutes are shown as total minutes, counting whole hours as minutes: 3725 seconds
			// gives Hours 1 and Minutes 2, so "62" and "05" are passed to the format.
			txtLimitTime.text = string.Format(Config.instance.Dic["A28_TXT_039"], (TimeSpan.FromSeconds(nDuration).Hours * 60 + TimeSpan.FromSeconds(nDuration).Minutes).ToString("00"), TimeSpan.FromSeconds(nDuration).Seconds.ToString("00"));

			// The one-minute toast fires once, on the frame the whole-second value first becomes
			// exactly 60; comparing with nOldDuration keeps later frames in the same second from
			// repeating it.
			if(nSec <= 60)
			{
				if(bToast)
				{
					if(nOldDuration != nSec)
					{
						if(nSec == 60)
						{
							ToastingEvent(string.Format(Config.instance.Dic["A38_TXT_006"], 60), 0, ToastPosition.Center);
						}
					}
				}
			}
			nOldDuration = nSec;

            // The clock is redrawn once more before the loop ends, so the last frame shows the
            // value at or below zero.
            if (nDuration <= 0)
            {
                break;
            }

			yield return null;
		}
	}

	/// <summary>
	/// This overload counts from the value Config keeps for the Ankou Tomb instead of a deadline,
	/// and reads it afresh each frame.
	/// </summary>
	public IEnumerator ITimeLimit(int nErrorRange = 0)
	{
		Text txtLimitTime = transform.Find("PanelBackground/ImageTimeBg/ImageClock/Text").GetComponent<Text>();
		int nDuration = 0;

		while (true)
		{
			nDuration = Config.instance.AnkouTomb.RemainingTimeToNext;
			// Only the minutes component is shown, without hours: 3725 seconds displays as 02:05.
			txtLimitTime.text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(nDuration).Minutes.ToString("00"), TimeSpan.FromSeconds(nDuration).Seconds.ToString("00"));

			if (nDuration <= 0)
			{
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Training result countdown: the same server-time clock, but hours are not folded into
	/// minutes, and on expiry exitCallBack runs once before the loop ends.
	/// </summary>
	public IEnumerator ITrainingResultTimeLimit(DateTime endTime, Action exitCallBack, int nErrorRange = 0)
	{
		Text txtLimitTime = transform.Find("PanelBackground/ImageTimeBg/ImageClock/Text").GetComponent<Text>();
		double nDuration = 0;

		while (true)
		{
			nDuration = (endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
			nDuration += nErrorRange;

			txtLimitTime.text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(nDuration).Minutes.ToString("00"), TimeSpan.FromSeconds(nDuration).Seconds.ToString("00"));

			if (nDuration <= 0)
			{
				// The callback runs before the break, so it runs exactly once, on the first frame
				// at or past the deadline.
				exitCallBack();
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Waits until no scene change is in progress, then nDelayTime minus 3 seconds, then shows
	/// countdown children 3, 2, 1 and 0 for one second each. With nDelayTime 10 the countdown
	/// starts 7 seconds after the scene settles and ends at 11 seconds.
	/// </summary>
	public IEnumerator ICountDown(int nDelayTime)
	{
		Transform trnfCount = transform.Find("PanelBackground/ImageCountBg");
		int nCountDownTime = 3;

        yield return new WaitUntil(delegate () { return !GetChangingSceneEvent(); });
        // The wait is counted from the moment the scene change finishes, not from when the
        // coroutine starts.
        yield return new WaitForSeconds(nDelayTime - nCountDownTime);
		trnfCount.gameObject.SetActive(true);

		// Child i of ImageCountBg is the digit for i, so the object needs at least four children,
		// ordered from 0 to 3.
		for (int i = nCountDownTime; i >= 0; i--)
		{
			trnfCount.GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(1);
			trnfCount.GetChild(i).gameObject.SetActive(false);
		}

		trnfCount.gameObject.SetActive(false);
	}

	/// <summary>
	/// Toasts sMessage nDelayTime - nCountDownTime - 1 seconds after the scene settles. With 10 and
	/// 3 that is 6 seconds, one second before ICountDown(10) starts its digits at 7 seconds.
	/// </summary>
	public IEnumerator DisplayDelayMessage(string sMessage, int nDelayTime, int nCountDownTime)
	{
        yield return new WaitUntil(delegate () { return !GetChangingSceneEvent(); });
        // Timed from the scene change ending, the same reference point as ICountDown(int), so the
        // two coroutines stay in step.
        yield return new WaitForSeconds(nDelayTime - nCountDownTime - 1);
        ToastingEvent(sMessage, 0, ToastPosition.Center);
	}

	/// <summary>
	/// Deadline version of the countdown: polls server time each frame and starts the digits once
	/// at most 4 seconds remain, so digit 3 appears about 4 seconds before endTime and digit 0
	/// about 1 second before.
	/// </summary>
	public IEnumerator ICountDown(DateTime endTime)
	{
		Transform trnfCount = transform.Find("PanelBackground/ImageCountBg");
		int nCountDownTime = 3;
		double nDuration = 0;

        yield return new WaitUntil(delegate () { return !GetChangingSceneEvent(); });

        while (true)
        {
			nDuration = (endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

            // nCountDownTime + 1 covers four one-second digit steps, 3 down to 0, so the last
            // digit turns off at about the deadline.
            if (nDuration <= nCountDownTime + 1)
            {
                trnfCount.gameObject.SetActive(true);
                break;
            }

            yield return null;
        }

		// Same digit layout as the other overload: child i of ImageCountBg shows the number i.
		for (int i = nCountDownTime; i >= 0; i--)
		{
            Debug.Log(GetIsMovableEvent());
			trnfCount.GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(1);
			trnfCount.GetChild(i).gameObject.SetActive(false);
		}

		trnfCount.gameObject.SetActive(false);
	}

	/// <summary>
	/// Gathers the cards into one point and spreads them back before a new pick. The Animator is
	/// disabled so code can set the positions; opened cards are hidden, and every card stays
	/// non-interactable until both moves finish.
	/// </summary>
	public IEnumerator ShuffleCards()
	{
		Transform parent = transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/Toggles");

		parent.GetComponent<Animator>().enabled = false;

		// A card counts as opened when its ImageOpen face is active; hiding it removes it from the
		// shuffle and from the choices that follow.
		for (int i = 0; i < parent.childCount; i++)
		{
			if (parent.GetChild(i).Find("Toggle/ImageOpen").gameObject.activeSelf)
				parent.GetChild(i).gameObject.SetActive(false);

			parent.GetChild(i).Find("Toggle").GetComponent<Toggle>().interactable = false;
		}

		PlaySound("SHUFFLE_CARD");

		// First move: every frame each card's inner Toggle moves 5*deltaTime of the way toward its
		// target, which makes the move ease out, and the move counts as finished within 2.5 units.
		yield return new WaitUntil(delegate ()
		{
			bool isComplete = false;

			for (int i = 0; i < parent.childCount; i++)
			{
				RectTransform toggle = parent.GetChild(i).GetComponent<RectTransform>();
				RectTransform Toggleground = parent.GetChild(i).Find("Toggle").GetComponent<RectTransform>();
				Vector2 _size = parent.GetComponent<RectTransform>().sizeDelta;
				Vector3 _targetPos = Toggleground.anchoredPosition3D;
				// The target x is half the parent width minus the card's own x, which sends every
				// card's inner toggle to the same spot in the parent's space.
				_targetPos.x = 0.5f * _size.x - toggle.anchoredPosition3D.x;

				Toggleground.anchoredPosition3D = Vector3.Lerp(Toggleground.anchoredPosition3D, _targetPos, 5 * Time.deltaTime);
				parent.GetChild(i).Find("Toggle").GetComponent<RectTransform>().anchoredPosition3D = Toggleground.anchoredPosition3D;
				isComplete = Vector3.Distance(Toggleground.anchoredPosition3D, _targetPos) < 2.5f;
			}

			return isComplete;
		});

		// Second move: the inner toggles ease back to their card's origin with the same rate and
		// threshold.
		yield return new WaitUntil(delegate ()
		{
			bool isComplete = false;

			for (int i = 0; i < parent.childCount; i++)
			{
				RectTransform Toggleground = parent.GetChild(i).Find("Toggle").GetComponent<RectTransform>();
				Toggleground.anchoredPosition3D = Vector3.Lerp(Toggleground.anchoredPosition3D, Vector3.zero, 5 * Time.deltaTime);
				parent.GetChild(i).Find("Toggle").GetComponent<RectTransform>().anchoredPosition3D = Toggleground.anchoredPosition3D;
				isComplete = Vector3.Distance(Toggleground.anchoredPosition3D, Vector3.zero) < 2.5f;
			}

			return isComplete;
		});

		// The cards become clickable only after both moves, so a pick cannot start in the middle
		// of the shuffle.
		for (int i = 0; i < parent.childCount; i++)
		{
			parent.GetChild(i).Find("Toggle").GetComponent<Toggle>().interactable = true;
		}
		// Clearing the flag re-arms the automatic pick in ITimeDungeonReward for this round.
		m_bIsCardOpen = false;
	}

    /// <summary>
    /// Set true by OpenRewardCard and OpenRewardCardAll and false by ShuffleCards and
    /// ITimeDungeonReward; when the reward timer expires it tells whether a card still has to be
    /// opened automatically.
    /// </summary>
    public bool m_bIsCardOpen { get; set; }

	/// <summary>
	/// Shows the seconds left to choose a card and, at the deadline, finishes the reward screen for
	/// the player: if nothing was opened, the first card still off is turned on, then the marble
	/// popup opens and PanelResult is destroyed.
	/// </summary>
	public IEnumerator ITimeDungeonReward(DateTime endTime)
	{
		Transform trnfResult = transform.Find("PanelResult");
		Transform trnfReceiveButton = trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Button");
		Text txtResultTimeLeft = trnfResult.Find("NewDisplayDungeonWin/PopupBackground/TimeLeft/Text1").GetComponent<Text>();
		double nDuration = 0;

		m_bIsCardOpen = false;

		while(true)
		{
			nDuration = (endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

			if(trnfResult != null)
			{
				// A double formatted with "00" rounds: 4.6 seconds shows as "05".
				txtResultTimeLeft.text = string.Format(Config.instance.Dic["A28_TXT_036"], nDuration.ToString("00"));
			}

			// The automatic pick only sets a toggle's isOn; whatever listeners that toggle has do
			// the opening, and the one-second wait gives them time before the result panel is
			// destroyed.
			if(nDuration <= 0)
			{
				if(!m_bIsCardOpen)
				{
					// GetComponentsInChildren returns active toggles only by default, so cards
					// hidden by ShuffleCards are never chosen here.
					Toggle[] toggles = trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Toggles").GetComponentsInChildren<Toggle>();
					for(int i = 0; i < toggles.Length; i++)
					{
						if(toggles[i].isOn == false)
						{
							toggles[i].isOn = true;
							break;
						}
					}
					trnfReceiveButton.gameObject.SetActive(false);
					yield return new WaitForSeconds(1);
				}

				((InGame)InGameController.Inst.ControlledView).gameUI.OpenMarblePopup();
				DestroyResultPopup();
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Sends a single pick only when no answer is pending (PickedIndex -1); the flip coroutine then
	/// waits for UpdateRewardPick to store the server's choice. The card path uses "Toggle" plus i,
	/// so i must match a child name.
	/// </summary>
	public void OpenRewardCard(int i, List<object> items, DungeonType type)
    {
        if (PickedIndex == -1)
        {
            SendRewardPick(type);
        }
        m_bIsCardOpen = true;
		StartCoroutine(OpenRewardCardAnim(transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/Toggles/Toggle" + i + "/Toggle"), items));
	}

	/// <summary>
	/// Always sends the pick-all command. The flip does not wait on PickedIndex, so items must
	/// already hold at least four entries in card order.
	/// </summary>
	public void OpenRewardCardAll(List<object> items, DungeonType type)
    {
        SendRewardPick(type, true);
        m_bIsCardOpen = true;
		StartCoroutine(OpenRewardCardAllAnim(transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/Toggles"), items));
	}

    /// <summary>
    /// Fills a gear card's extras: tier text, option icon, stronger/weaker arrow and lock icon.
    /// </summary>
    public void AssembleItem(Transform trImageItem, HeroGear heroGear)
    {
        SetTierTextColor(trImageItem.Find("TextTier"), heroGear.Tier);

        // The option icon appears when any of the five bless stats is above zero, and its sprite
        // is picked by the gear's grade, formatted as two digits.
        if(heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0)
        {
            trImageItem.Find("ImageOption").gameObject.SetActive(true);
            trImageItem.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
        }
        else
        {
            trImageItem.Find("ImageOption").gameObject.SetActive(false);
        }

        // Gear bound to another character (a nonzero CharacterId that is not the selected one)
        // gets no up/down arrow.
        if (heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
        {
            trImageItem.Find("UpDown").gameObject.SetActive(false);
        }
        else
        {
            // The currently equipped gear in the reward's slot is the point of comparison.
            int slotIndex = heroGear.EquippedSlotId;
            HeroGear oldGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(slotIndex);

            HeroGear oldGear2 = null;
            // Slots 2 and 4 are paired with slot+1, and the weaker of the pair is kept: slot 2 at
            // 500 and slot 3 at 300 keep the slot 3 gear, and an empty slot 3 makes oldGear null,
            // which shows the up arrow.
            if (slotIndex == 2 || slotIndex == 4)
            {
                oldGear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(slotIndex + 1);
                if (oldGear != null)
                {
                    if (oldGear2 == null || oldGear.BattlePoint > oldGear2.BattlePoint)
                    {
                        oldGear = oldGear2;
                    }
                }
            }

            if (oldGear == null && heroGear.EquippedSlotId != 7) // null && 알약슬롯이 아니면 강화방향 업
            {
                trImageItem.Find("UpDown").gameObject.SetActive(true);
                trImageItem.Find("UpDown/ImageUp").gameObject.SetActive(true);
                trImageItem.Find("UpDown/ImageDown").gameObject.SetActive(false);
            }
            else
            {
                // The arrow compares the character's expected battle power with this gear against
                // the current battle power; oldGear itself is only tested for null.
                int battlePower = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);
                if (battlePower > Config.instance.SelectedPlayCharacter.BattlePower) // 강화된 값이 더 높으면 강화방향 업
                {
                    trImageItem.Find("UpDown").gameObject.SetActive(true);
                    trImageItem.Find("UpDown/ImageUp").gameObject.SetActive(true);
                    trImageItem.Find("UpDown/ImageDown").gameObject.SetActive(false);
                }
                else if (battlePower < Config.instance.SelectedPlayCharacter.BattlePower) // 강화된 값이 더 낮으면 강화방향 다운
                {
                    trImageItem.Find("UpDown").gameObject.SetActive(true);
                    trImageItem.Find("UpDown/ImageUp").gameObject.SetActive(false);
                    trImageItem.Find("UpDown/ImageDown").gameObject.SetActive(true);
                }
                else // 띄우지 않음
                {
                    trImageItem.Find("UpDown").gameObject.SetActive(false);
                }
            }
        }

        // The lock icon is shown whenever the selected character cannot wear the gear.
        if (Config.instance.SelectedPlayCharacter.IsWearable(heroGear))
        {
            trImageItem.Find("ImageItemLock").gameObject.SetActive(false);
        }
        else
        {
            trImageItem.Find("ImageItemLock").gameObject.SetActive(true);
        }
    }

    /// <summary> 카드 평가 아이콘을 끄는 함수(상점, 우편함 등) </summary>
    /// <param name="trImageItem">Transform trImageItem</param>
    public void OffImageItemOption(Transform trImageItem)
    {
        trImageItem.Find("ImageOption").gameObject.SetActive(false);
        trImageItem.Find("UpDown").gameObject.SetActive(false);
        trImageItem.Find("ImageItemLock").gameObject.SetActive(false);
    }

	/// <summary>
	/// Runs after OpenRewardCard and waits for UpdateRewardPick. PickedIndex is one-based: an entry
	/// id of 1 shows items[0].
	/// </summary>
	public IEnumerator OpenRewardCardAnim(Transform toggle, List<object> items)
	{
		// Until the server answer arrives the card stays face down and still interactable.
		yield return new WaitUntil(delegate () { return PickedIndex != -1; });

		bool isSet = false;
		float deltaTime = 0;
		float rotationSpeed = 1 / 0.6f;

		// The Animator on the card's parents is switched off so it stops driving these transforms
		// while the code rotates the card.
		toggle.GetComponentInParent<Animator>().enabled = false;
		toggle.GetComponent<Toggle>().interactable = false;
        toggle.DOLocalRotate(new Vector3(toggle.localRotation.x, 180, toggle.localRotation.z), 0.6f);

        Transform trImageItem = toggle.Find("ImageItem");

		// HeroGear rewards get a gear sprite, name and the AssembleItem extras; any other entry is
		// read as Item and has the gear extras switched off. An entry of neither type leaves the
		// face as it was.
		if(items[PickedIndex - 1] is HeroGear)
		{
			HeroGear heroGear = items[PickedIndex - 1] as HeroGear;
			if(heroGear != null)
			{
				trImageItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
				if(heroGear.IsBlessed)
				{
					// Blessed gear gets the text under A24_TXT_050 in front of its name; the name
					// comes from GearList by GearId.
					trImageItem.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_050"] + " " + Config.instance.GearList.Find(id => { return id.GearId == heroGear.GearId; }).Name;
				}
				else
				{
					trImageItem.Find("Text").GetComponent<Text>().text = Config.instance.GearList.Find(id => { return id.GearId == heroGear.GearId; }).Name;
				}
                
                trImageItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));

                AssembleItem(trImageItem, heroGear);
            }
		}
		else
		{
			Item item = (items[PickedIndex - 1] as Item);
			if(item != null)
			{
				trImageItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
				trImageItem.Find("Text").GetComponent<Text>().text = item.Name;
                trImageItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("00"));

                OffImageItemOption(trImageItem);
            }
		}

		// The card effect and both card sounds start as the flip begins.
		toggle.parent.Find("CardCreateEffect").gameObject.SetActive(true);
		PlaySound("SHUFFLE_CARD");
		PlaySound("SELECT_CARD");

		// The flip lasts 0.6 seconds. At 0.3 seconds, when the card is edge-on, the closed face is
		// swapped for the open face and the item, once only, guarded by isSet.
		while(deltaTime < 0.6f)
		{
			toggle.Rotate(180 * Vector3.up * Time.deltaTime * rotationSpeed);

			// The swap is skipped if the card was deactivated meanwhile, for example by
			// ShuffleCards.
			if (!isSet && deltaTime >= 0.3f && toggle.gameObject != null && toggle.gameObject.activeSelf)
			{
				toggle.Find("ImageItem").gameObject.SetActive(true);
				toggle.Find("ImageClose").gameObject.SetActive(false);
				toggle.Find("ImageOpen").gameObject.SetActive(true);
				// _pickCount is only incremented here and in CardRotateAnimation, so only the
				// first face revealed by this component shows Soulbound.
				if(_pickCount++ == 0)
				{
					toggle.Find("ImageItem/Soulbound").gameObject.SetActive(true);
				}
				isSet = true;
			}
			deltaTime += Time.deltaTime;
			yield return null;
		}
		
		// The receive button becomes usable only after a flip has finished.
		transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/Button").GetComponent<Button>().interactable = true;

        // Four cards exist, so the pick button is re-enabled only while PickCount is below 4. The
        // label shows MaxPickCount - PickCount + 1 of MaxPickCount: after the first pick (3-1+1) =
        // 3 of 3, and after the third 1 of 3.
        PickCount += 1;
        if (PickCount < 4)
        {
            transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/ButtonPick").GetComponent<Button>().interactable = true;
            // The price shown is needPickDia[PickCount], the price of the next pick: after the
            // first pick, slot 1, which holds the second-pick price.
            transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/ButtonPick/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_138"], (MaxPickCount - PickCount + 1), MaxPickCount);
            transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/ButtonPick/TextBox/Text").GetComponent<Text>().text = needPickDia[PickCount].ToString();
        }
        else
        {
            // After the fourth pick the label shows 0 left, and the button is not re-enabled here.
            transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/ButtonPick/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_138"], 0, MaxPickCount);
        }

		// Reset so the next OpenRewardCard sends a new pick and its flip waits for a new server
		// answer.
		PickedIndex = -1;
    }

	/// <summary>
	/// Starts the four flips 0.3 seconds apart without waiting for them. The receive button is
	/// enabled at 1.2 seconds, while the last flip, started at 0.9 seconds, runs until 1.5 seconds.
	/// </summary>
	public IEnumerator OpenRewardCardAllAnim(Transform toggles, List<object> items)
	{
		// Card i is the child "Toggle" plus i and shows items[i], so the items list must be in
		// card order.
		for(int i = 0; i < 4; i++)
		{
			StartCoroutine(CardRotateAnimation(toggles.Find("Toggle" + i + "/Toggle"), items[i]));
			yield return new WaitForSeconds(0.3f);
		}
		transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/Button").GetComponent<Button>().interactable = true;

		yield return null;
	}

	/// <summary>
	/// Shared flip for the pick-all path: the same face setup, timing and Soulbound rule as
	/// OpenRewardCardAnim, but without waiting on PickedIndex and without PickCount or pick-button
	/// updates.
	/// </summary>
	IEnumerator CardRotateAnimation(Transform toggle, object objItem)
	{
		bool isSet = false;
		float deltaTime = 0;
		float rotationSpeed = 1 / 0.6f;

		toggle.GetComponentInParent<Animator>().enabled = false;
		toggle.GetComponent<Toggle>().interactable = false;
        toggle.DOLocalRotate(new Vector3(toggle.localRotation.x, 180, toggle.localRotation.z), 0.6f);

        Transform trImageItem = toggle.Find("ImageItem");

		if(objItem is HeroGear)
		{
			HeroGear heroGear = objItem as HeroGear;
			if(heroGear != null)
			{
				trImageItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
				if(heroGear.IsBlessed)
				{
					trImageItem.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_050"] + " " + Config.instance.GearList.Find(id => { return id.GearId == heroGear.GearId; }).Name;
				}
				else
				{
					trImageItem.Find("Text").GetComponent<Text>().text = Config.instance.GearList.Find(id => { return id.GearId == heroGear.GearId; }).Name;
				}

                trImageItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));

                AssembleItem(trImageItem, heroGear);
            }
		}
		else
		{
			Item item = (objItem as Item);
			if(item != null)
			{
				trImageItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
				trImageItem.Find("Text").GetComponent<Text>().text = item.Name;
                trImageItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("00"));

                OffImageItemOption(trImageItem);
            }
		}

		toggle.parent.Find("CardCreateEffect").gameObject.SetActive(true);
		PlaySound("SHUFFLE_CARD");
		PlaySound("SELECT_CARD");

		while(deltaTime < 0.6f)
		{
			toggle.Rotate(180 * Vector3.up * Time.deltaTime * rotationSpeed);

			if (!isSet && deltaTime >= 0.3f && toggle.gameObject != null && toggle.gameObject.activeSelf)
			{
				toggle.Find("ImageItem").gameObject.SetActive(true);
				toggle.Find("ImageClose").gameObject.SetActive(false);
				toggle.Find("ImageOpen").gameObject.SetActive(true);
				if(_pickCount++ == 0)
				{
					toggle.Find("ImageItem/Soulbound").gameObject.SetActive(true);
				}
				isSet = true;
			}
			deltaTime += Time.deltaTime;

			yield return null;
		}
	}

	/// <summary>
	/// Boss result exit countdown, redrawn once per second; at the deadline the whole PanelResult
	/// is destroyed.
	/// </summary>
	public IEnumerator ITimeBossExitCount(DateTime endTime)
	{
		Text txtLeftTime = transform.Find("PanelResult/DisplayBossWin/PopupBackground/Image/Text").GetComponent<Text>();
		double nDuration = 0;

		while (true)
		{
			nDuration = (endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

			// Unity's overloaded == makes a destroyed Text compare equal to null, so the loop
			// stops if the result panel was removed by other code.
			if (txtLeftTime == null)
			{
				break;
			}

			txtLeftTime.text = string.Format(Config.instance.Dic["A28_TXT_015"], nDuration.ToString("00"));

			if (nDuration <= 0)
			{
				DestroyResultPopup();
				break;
			}

			// One-second steps: the shown number can lag server time by up to a second, and the
			// destroy happens on the first check at or past the deadline.
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Lose-screen countdown redrawn every frame; callBack runs once at the deadline, and leaving
	/// the screen is up to that callback.
	/// </summary>
	public IEnumerator ITimeDungeonLoseExitCount(DateTime endTime, Action callBack)
	{
		Transform trnfResult = transform.Find("PanelResult");
		Text txtLeftTime = trnfResult.Find("DisplayDungeonLose/PopupBackground/Image/Text").GetComponent<Text>();
		double nDuration = 0;

		while (true)
		{
			nDuration = (endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

			if(trnfResult != null)
			{
				txtLeftTime.text = string.Format(Config.instance.Dic["A28_TXT_043"], nDuration.ToString("00"));
			}

			if (nDuration <= 0)
			{
				callBack();
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// The victory flag chooses which of the two arena result labels is counted down; a destroyed
	/// label stops the loop before callBack runs.
	/// </summary>
	public IEnumerator ITimeFieldOfHonorExitCount(DateTime endTime, Action callBack, bool isVictory)
	{
        Text txtLeftTime;
        if (isVictory)
            txtLeftTime = transform.Find("PanelResult/DisplayArenaVictory/ImageGraBg/Text").GetComponent<Text>();
        else
            txtLeftTime = transform.Find("PanelResult/DisplayArenaLose/ImageGraBg/Text").GetComponent<Text>();
        double nDuration = 0;

        while (true)
        {
            nDuration = (endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

            if (txtLeftTime == null)
            {
                break;
            }
            
            txtLeftTime.text = string.Format(Config.instance.Dic["A28_TXT_015"], nDuration.ToString("00"));

            if (nDuration <= 0)
            {
                callBack();
                break;
            }

            yield return null;
        }
    }

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame. After that, Find("PanelResult")
	/// returns null, so InitResultDisplay and the card and result methods that look up that path no
	/// longer find it.
	/// </summary>
	public void DestroyResultPopup()
	{
		// 결과 제거
		Transform trnfResult = transform.Find("PanelResult");
		if (trnfResult != null)
		{
			Destroy(trnfResult.gameObject);
		}
	}

	/// <summary>
	/// Returns the new instance parented under trnfParent with position, scale and rotation reset;
	/// unlike CreateObject the offsets and name are left as instantiated.
	/// </summary>
	public Transform CreateTextInfo(GameObject objTextInfo, Transform trnfParent)
	{
		RectTransform rcCreateTextInfo = Instantiate(objTextInfo).GetComponent<RectTransform>();
		rcCreateTextInfo.SetParent(trnfParent);
		rcCreateTextInfo.anchoredPosition3D = new Vector3(0, 0, 0);
		rcCreateTextInfo.localScale = new Vector3(1, 1, 1);
		rcCreateTextInfo.localEulerAngles = new Vector3(0, 0, 0);

		return rcCreateTextInfo;
	}

	/// <summary>
	/// Timeline of the win screen: at 2.5 seconds the cards appear locked and four card sounds
	/// play; at 7.75 seconds the blocker hides and the effect camera starts; at 8.75 seconds the
	/// cards and the pick button become interactable.
	/// </summary>
	public IEnumerator DisplayDungeonWinAnim()
	{
		Transform trnfResult = transform.Find("PanelResult");

		// The cards are locked here because the Toggles object only now becomes active, and clicks
		// before the effect would start a pick early.
		yield return new WaitForSeconds(2.5f);
		trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Toggles").gameObject.SetActive(true);

		for(int i = 0; i < 4; i++)
		{
			trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().interactable = false;
		}

        StartCoroutine(PlayCardSound());

        // Measured from the sound coroutine's start, not from its end, since that coroutine runs
        // on its own.
        yield return new WaitForSeconds(5.25f);
		trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Block").gameObject.SetActive(false);
		trnfResult.Find("NewDisplayDungeonWin/EffectCamera").gameObject.SetActive(true);
		PlaySound("SHUFFLE_EFFECT");

		// The cards are unlocked one second after the shuffle effect starts.
		yield return new WaitForSeconds(1);
		for(int i = 0; i < 4; i++)
		{
			trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().interactable = true;
		}
        transform.Find("PanelResult/NewDisplayDungeonWin/PopupBackground/ButtonPick").GetComponent<Button>().interactable = true;
	}

    /// <summary>
    /// Four GET_CARD sounds 0.167 seconds apart, about 0.67 seconds in all.
    /// </summary>
    IEnumerator PlayCardSound()
    {
        for (int i = 0; i < 4; i++)
        {
            PlaySound("GET_CARD");
            yield return new WaitForSeconds(0.167f);
        }
    }

	/// <summary> 결과팝업 초기화 </summary>
	public void InitResultDisplay()
	{
		// Order matters: the host's popups close, every coroutine on this component stops (timers,
		// flips, delayed results, waiting messages), then the alert and buff popups close, so no
		// old timer can destroy or change the new result panel.
		ClosePopupEvent();

		// StopAllCoroutines also stops coroutines a caller started on this component, such as a
		// DisplayDungeonBossAppears run.
		StopAllCoroutines();
		CloseAllPopup();

		// PanelResult must still exist; after DestroyResultPopup this Find returns null and the
		// call throws.
		transform.Find("PanelResult").gameObject.SetActive(true);
        OpenOutArrow();
    }

    /// <summary> 보상으로 주어지는 경험치나 골드텍스트 만들어주는 함수 </summary>
    /// <param name="type">DungeonUI.RewardType type</param>
    /// <param name="value">int value</param>
    /// <param name="parentObj">Transform parentObj</param>
    public void CreateRewardText(RewardType type, int value, Transform parentObj)
	{
		// Each call makes a new BossReward0 row from the cached prefab under parentObj; rows are
		// not reused or cleared here.
		RectTransform rcRewardText = Instantiate(GetInDungeonObject("BossReward0")).GetComponent<RectTransform>();
		rcRewardText.SetParent(parentObj);
		rcRewardText.anchoredPosition3D = new Vector3(0, 0, 0);
		rcRewardText.localScale = new Vector3(1, 1, 1);
		rcRewardText.localEulerAngles = new Vector3(0, 0, 0);

		GetImageWithRewardType(type, rcRewardText);
		// "n0" groups thousands with the current culture's separator and no decimals, so 12345
		// becomes "12,345" in an English culture.
		rcRewardText.Find("Value").GetComponent<Text>().text = value.ToString("n0");
	}

	/// <summary>
	/// Sets the icon and label for the reward type; types without a case keep the prefab's
	/// defaults.
	/// </summary>
	void GetImageWithRewardType(RewardType type, Transform obj)
	{
		switch (type)
		{
		case RewardType.EXP:
			obj.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_exp_01");
			obj.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_066"];
			break;
		case RewardType.OWNGOLD:
			obj.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_gold_02");
			obj.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_065"];
			break;
		case RewardType.ACHIEVE:
			obj.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_menu_02");
			obj.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_098"];
			break;
		case RewardType.FAME:
			obj.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_menu_03");
			obj.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_084"];
			break;
        case RewardType.SCORE:
            obj.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_1st_01");
            obj.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_075"];
            break;
        }
	}

	/// <summary>
	/// false removes the result popup at once; true leaves it open and shows the A28_TXT_099 toast
	/// instead.
	/// </summary>
	public void ReceiveReward(bool bReceiveReward)
	{
		if(!bReceiveReward)
		{
			// 보상 수령팝업 종료
			DestroyResultPopup();
		}
		else
		{
			// 재부팅안내 메세지
			ToastingEvent(Config.instance.Dic["A28_TXT_099"], 0, ToastPosition.Center);
		}
	}

	/// <summary> 보상으로 주어지는 아이템 출력하는 함수</summary>
	/// <param name="itemId">아이템 id</param>
    public void CreateItemReward(int itemId, int count = 1)
	{
		// Adds one item row to the boss win list using the BossItem0 prefab from gui_indungeon,
		// loaded without the cache, and shows the count with "n0".
		Transform trnfItemList = transform.Find("PanelResult/DisplayBossWin/PopupBackground/ItemList");
        RectTransform rcBossItem = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "BossItem0")).GetComponent<RectTransform>();
		rcBossItem.SetParent(trnfItemList);
		rcBossItem.anchoredPosition3D = new Vector3(0, 0, 0);
		rcBossItem.localScale = new Vector3(1, 1, 1);
		rcBossItem.localEulerAngles = new Vector3(0, 0, 0);

        rcBossItem.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + itemId);
        rcBossItem.Find("Value").GetComponent<Text>().text = count.ToString("n0");
    }

	/// <summary> 보상으로 하이브리드 카드를 출력하는 함수 </summary>
	/// <param name="HeroId">하이브리드 아이디</param>
	public void CreateItemReward(string HeroId)
	{
		Transform trnfItemList = transform.Find("PanelResult/DisplayBossWin/PopupBackground/ItemList");
        // This overload loads BossItem0 from the gui_items bundle, while the int overload loads it
        // from gui_indungeon; its icon comes from gui_equipments and the count is hidden.
        RectTransform rcBossItem = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_items", "BossItem0")).GetComponent<RectTransform>();
		rcBossItem.SetParent(trnfItemList);
		rcBossItem.anchoredPosition3D = new Vector3(0, 0, 0);
		rcBossItem.localScale = new Vector3(1, 1, 1);
		rcBossItem.localEulerAngles = new Vector3(0, 0, 0);

        rcBossItem.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + HeroId);
        rcBossItem.Find("Value").gameObject.SetActive(false);
    }

	/// <summary>
	/// Training rewards are listed under DisplayTrainingWin, each one a new TrainingReward
	/// instance.
	/// </summary>
	public void CreateTrainingItemReward(Item item, int count = 1)
	{
		Transform trnfItemList = transform.Find("PanelResult/DisplayTrainingWin/PopupBackground/ImageBackground/RewardBackground/List");
		RectTransform rcBossItem = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "TrainingReward")).GetComponent<RectTransform>();
		rcBossItem.SetParent(trnfItemList);
		rcBossItem.anchoredPosition3D = new Vector3(0, 0, 0);
		rcBossItem.localScale = new Vector3(1, 1, 1);
		rcBossItem.localEulerAngles = new Vector3(0, 0, 0);

		rcBossItem.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);

		// A count of 1 or less hides the number, so only stacks of two or more show it.
		if(count > 1)
		{
			rcBossItem.Find("Value").GetComponent<Text>().text = count.ToString("n0");
		}
		else
		{
			rcBossItem.Find("Value").gameObject.SetActive(false);
		}
	}

	#endregion 던전 UI 끝

	/// <summary>
	/// These trigger methods let other components raise this class's events without holding a
	/// delegate; they fail the same way when nothing is subscribed.
	/// </summary>
	public void PlaySoundTrigger(string sSoundName)
	{
		PlaySound(sSoundName);
	}

	public void ToastingEventTrigger(string sToastingMessage, int type = 0, ToastPosition position = ToastPosition.Center)
	{
		ToastingEvent(sToastingMessage, type, position);
	}

	public void AbyssTowerChallenge()
	{
		AbyssTowerChallengeEvent();
	}

	public void CloseSelf()
	{
		CloseSelfEvent();
	}

	/// <summary>
	/// Calls the public methods with isWait left false, so a delayed result is never delayed a
	/// second time.
	/// </summary>
	IEnumerator ResultDelay(object eventBody, float nWaitTime, bool isClear = true)
	{
		yield return new WaitForSeconds(nWaitTime);
		if (isClear)
		{
			DisplayDungeonClear(eventBody);
		}
		else
		{
			DisplayDungeonFail(eventBody);
		}
	}

	/// <summary>
	/// Repeats the toast every time seconds with no end condition; it runs until stopped, for
	/// example by InitResultDisplay's StopAllCoroutines or by this object being destroyed.
	/// </summary>
	public IEnumerator DisplayWaitingMessage(string sMessage, float time)
	{
		while (true)
		{
			ToastingEvent(sMessage, 0, ToastPosition.Center);
			yield return new WaitForSeconds(time);
		}
	}

	/// <summary>
	/// Announces the remaining time at 60, 55, ... 5 seconds before endTime, one toast per mark,
	/// after any scene change has finished.
	/// </summary>
	public IEnumerator DisplayWaitingMessage(DateTime endTime)
	{
		yield return new WaitUntil(() => { return !GetChangingSceneEvent(); });
		
		int nDuration = 0;
		bool bMessage = false;
		int nCount = 0;

		// Twelve marks: nMessageTime[i] = 60 - 5*i, from 60 down to 5.
		int[] nMessageTime = new int[12];

		for(int i = 0; i < 12; ++i)
		{
			nMessageTime[i] = 60 - 5 * i;
		}

		// When less than a minute remains at start, marks already passed are skipped: 42 seconds
		// gives (60-42)/5 + 1 = 4, so the first toast comes at nMessageTime[4] = 40.
		nDuration = (int)(endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
		if(nDuration < 60)
		{
			nCount = ((60 - nDuration) / 5) + 1;
		}

		while (nCount < 12)
		{
			nDuration = (int)(endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

			// A mark fires on a frame whose whole remaining seconds equal it exactly. bMessage
			// forces one frame without a toast after each one; the next mark is five seconds later
			// anyway.
			if(!bMessage && nDuration == nMessageTime[nCount])
			{
				// 현재 이곳이 팀배틀필드일 경우
				if(Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField)
				{
					ToastingEvent(string.Format(Config.instance.Dic["A38_TXT_007"], nDuration), 0, ToastPosition.Center);
				}
				else
				{
					ToastingEvent(string.Format(Config.instance.Dic["A38_TXT_001"], nDuration), 0, ToastPosition.Center);
				}
				bMessage = true;
				nCount++;
			}
			else
			{
				bMessage = false;
			}

			// The loop also ends once the deadline has passed, even if marks remain.
			if (nDuration < 0)
			{
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Hands the whole result object to the host through the event, instead of building the popup
	/// from separate values as the other overload does.
	/// </summary>
	public void OpenTeamBattleFieldResult(TeamBattleFieldResult teamBattleFieldResult)
	{
		OpenTeamBattleFieldResultEvent(teamBattleFieldResult);
	}

	public void OpenBattleFieldResult(BattleFieldResult battleFieldResult)
	{
		OpenBattleFieldResultEvent(battleFieldResult);
	}

	#region Toggle

	/// <summary>
	/// The arrow is managed only while the character's Tradition is 0; it shows while the auto
	/// toggle is off and hides when it is on.
	/// </summary>
	public void ShowAutoPlayerArrow(bool bIsOn)
	{
		if (Config.instance.SelectedPlayCharacter.Tradition == 0)
		{
			m_autoPlayToggle.transform.Find("TutorialArrow").gameObject.SetActive(!bIsOn);
		}
	}

	/// <summary>
	/// Hides the arrow for good: with the listener removed, later toggle changes no longer show it
	/// again.
	/// </summary>
	public void OffAutoPlayToggleArrow()
	{
		m_autoPlayToggle.transform.Find("TutorialArrow").gameObject.SetActive(false);
		m_autoPlayToggle.onValueChanged.RemoveListener(ShowAutoPlayerArrow);
	}

	#endregion

	#region Popup

	/// <summary>
	/// These names are given to the created popups and, for the battlefield results, are also the
	/// cache keys passed to GetInDungeonObject.
	/// </summary>
	const string PopupAlert = "PopupAlert";
	const string PopupBPBuff = "PopupBPBuff";
	const string PopupArenaResult = "PopupArenaResult"; // 아레나 결과창
	const string DisplayTeamBattleFieldWin = "DisplayTeamBattleFieldWin";
	const string DisplayTeamBattleFieldLose = "DisplayTeamBattleFieldLose";
	const string DisplayBattleFieldWin = "DisplayBattleFieldWin";
	const string DisplayBattleFieldLose = "DisplayBattleFieldLose";

	/// <summary>
	/// Alert, buff and arena popups are created once; each flag makes the matching Create and Init
	/// run only on the first open, and later opens reuse the instance held in the Transform field.
	/// </summary>
	bool m_bCreateAlertPopup = false;
	Transform m_trnfAlertPopup;

	bool m_bCreateBuffPopup = false;
	Transform m_trnfBuffPopup;
	/// <summary>
	/// State shared by ApplyBuff and ReBuffButtonApply: m_bIsBuff is false until the first buff is
	/// sent, and the message holds the warning text for an already active buff.
	/// </summary>
	string m_sDungeonBuffMessage = string.Empty;
	bool m_bIsBuff = false;

	bool m_bCreateArenaResultPopup = false;
	Transform m_trnfArenaResultPopup;

	Transform m_trnfTeamBattleFieldResultPopup;
	Transform m_trnfBattleFieldResultPopup;

	/// <summary>
	/// Closes the alert and buff popups only if they were ever created; arena and battlefield
	/// result popups are left as they are.
	/// </summary>
	public void CloseAllPopup()
	{
		// 개별 팝업 닫기
		if(m_bCreateAlertPopup)
		{
			CloseAlertPopup();
		}
		if(m_bCreateBuffPopup)
		{
			CloseBuffPopup();
		}
	}

	/// <summary>
	/// The alert is parented directly under this object and stretched to its anchors, so it lies
	/// over the whole panel.
	/// </summary>
	void CreateAlertPopup()
	{
		m_trnfAlertPopup = Instantiate(GetInDungeonObject("PopupAlert")).transform;
		RectTransform rcAlertPopup = m_trnfAlertPopup.GetComponent<RectTransform>();
		rcAlertPopup.name = PopupAlert;
		rcAlertPopup.SetParent(transform);
		rcAlertPopup.anchoredPosition3D = Vector3.zero;
		rcAlertPopup.localScale = Vector3.one;
		rcAlertPopup.offsetMin = Vector2.zero;
		rcAlertPopup.offsetMax = Vector2.zero;
	}

	/// <summary>
	/// Static labels are set once, right after creation; OpenAlertPopup only changes the message
	/// and the listeners.
	/// </summary>
	void InitAlertPopup()
	{
		Transform trnfBackground = m_trnfAlertPopup.Find("PopupBackground");
		trnfBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_NAME_002"];
		trnfBackground.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
		trnfBackground.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_006"];
	}

	/// <summary>
	/// Creates the alert on first use, then sets the message and wires the buttons: Apply runs
	/// callBack and then closes, while Close and Cancel only close.
	/// </summary>
	public void OpenAlertPopup(string displayText, Action callBack)
	{
		if(!m_bCreateAlertPopup)
		{
			CreateAlertPopup();
			InitAlertPopup();
			m_bCreateAlertPopup = true;
		}

		// The callBack listener is added before the close listener, so the callback runs first
		// when Apply is pressed.
		Transform trnfBackground = m_trnfAlertPopup.Find("PopupBackground");

		// 텍스트 설정
		trnfBackground.Find("Display/Text").GetComponent<Text>().text = displayText;

		// 버튼 이벤트 설정
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() => { callBack(); });
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(CloseAlertPopup);
		trnfBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseAlertPopup);
		trnfBackground.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(CloseAlertPopup);

		m_trnfAlertPopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// Apply and Cancel lose every listener here, so the next open's callBack is the only one these
	/// buttons run.
	/// </summary>
	void CloseAlertPopup()
	{
		Transform trnfBackground = m_trnfAlertPopup.Find("PopupBackground");
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBackground.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfAlertPopup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Created the same way as the alert: under this object, stretched to its anchors.
	/// </summary>
	void CreateBuffPopup()
	{
		m_trnfBuffPopup = Instantiate(GetInDungeonObject("PopupBPBuff")).transform;
		RectTransform rcBuffPopup = m_trnfBuffPopup.GetComponent<RectTransform>();
		rcBuffPopup.name = PopupBPBuff;
		rcBuffPopup.SetParent(transform);
		rcBuffPopup.anchoredPosition3D = Vector3.zero;
		rcBuffPopup.localScale = Vector3.one;
		rcBuffPopup.offsetMin = Vector2.zero;
		rcBuffPopup.offsetMax = Vector2.zero;
	}

	void InitBuffPopup()
	{
		Transform trnfBackground = m_trnfBuffPopup.Find("PopupBackground");
		trnfBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_NAME_002"];
		trnfBackground.Find("Display/Toggles/Image0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_092"];
		trnfBackground.Find("Display/Toggles/Image1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_093"];
		trnfBackground.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
	}

	/// <summary>
	/// Rebinds all listeners on each open. Turning on the first toggle fills the text for cost type
	/// 0. This enables the popup itself.
	/// </summary>
	public void OpenBuffPopup()
	{
		// Listeners are removed before they are added, so opening the popup many times never
		// stacks handlers.
		if(!m_bCreateBuffPopup)
		{
			CreateBuffPopup();
			InitBuffPopup();
			m_bCreateBuffPopup = true;
		}

		Transform trnfBackground = m_trnfBuffPopup.Find("PopupBackground");

		Transform trnfDisplay = trnfBackground.Find("Display/Toggles");
		// Apply always goes to ApplyBuff, which decides between sending at once and warning first.
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(ApplyBuff);

		Toggle toggle = trnfDisplay.Find("Image0/Toggle").GetComponent<Toggle>();
		toggle.onValueChanged.RemoveAllListeners();
		toggle.onValueChanged.AddListener((bool value) =>
		{
			if(value)
			{
				OnValueChangedCostType(0);
			}
		});

		toggle = trnfDisplay.Find("Image1/Toggle").GetComponent<Toggle>();
		toggle.onValueChanged.RemoveAllListeners();
		toggle.onValueChanged.AddListener((bool value) =>
		{
			if(value)
			{
				OnValueChangedCostType(1);
			}
		});

		// The popup is activated before the first toggle is switched on, so the description text
		// is filled while it is visible.
		m_trnfBuffPopup.gameObject.SetActive(true);
		// Toggle.isOn raises onValueChanged only when the value changes. If Image0 is already on,
		// no event fires and the text stays as the last OnValueChangedCostType left it.
		trnfDisplay.Find("Image0/Toggle").GetComponent<Toggle>().isOn = true;

		Button closeButton = trnfBackground.Find("ButtonClose").GetComponent<Button>();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(() =>
		{
			CloseBuffPopup();
		});
	}

	/// <summary>
	/// Removes the Apply and toggle listeners that OpenBuffPopup adds; the toggles keep their isOn
	/// state, which SendUseBuff and ReBuffButtonApply read later.
	/// </summary>
	void CloseBuffPopup()
	{
		Transform trnfBackground = m_trnfBuffPopup.Find("PopupBackground");
		Transform trnfDisplay = trnfBackground.Find("Display/Toggles");
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDisplay.Find("Image0/Toggle").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfDisplay.Find("Image1/Toggle").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		m_trnfBuffPopup.gameObject.SetActive(false);
	}

	/// <summary>
	/// The first apply sends the buff directly. Later applies check the character's gold and dia
	/// buff lists for a GoldBoost buff; if one is found, an alert asks first and ReBuffButtonApply
	/// sends on confirm.
	/// </summary>
	void ApplyBuff()
	{
		// m_bIsBuff becomes true after the first send, so only repeat purchases reach the
		// active-buff check.
		if(m_bIsBuff)
		{
			bool bIsBuff = false;
			BaseBuff baseBuff = Config.instance.SelectedPlayCharacter.GoldBuffList.Find(a => a.AttrId == (int)HeroAttributeType.GoldBoost);
			if(baseBuff != null)
			{
				m_sDungeonBuffMessage = Config.instance.Dic["A28_TXT_095"];
				bIsBuff = true;
			}
			// Checked after the gold list, so when both lists hold a GoldBoost buff the dia
			// message wins.
			baseBuff = Config.instance.SelectedPlayCharacter.DiaBuffList.Find(a => a.AttrId == (int)HeroAttributeType.GoldBoost);
			if(baseBuff != null)
			{
				m_sDungeonBuffMessage = Config.instance.Dic["A28_TXT_097"];
				if(!bIsBuff)
				{
					bIsBuff = true;
				}
			}
			m_bIsBuff = bIsBuff;

			// If a buff is active the popup stays open behind the alert; if not, the buff is sent
			// and the popup closes as on a first apply.
			if(m_bIsBuff)
			{
				OpenAlertPopup(m_sDungeonBuffMessage, ReBuffButtonApply);
			}
			else
			{
				m_bIsBuff = true;
				SendUseBuff();
				CloseBuffPopup();
			}
		}
		else
		{
			// First purchase: the flag is set before sending so the next apply goes through the
			// active-buff check.
			m_bIsBuff = true;
			SendUseBuff();
			CloseBuffPopup();
		}
	}

	/// <summary>
	/// Confirm handler of the alert: closes both popups, clears m_bIsBuff and calls ApplyBuff,
	/// which then takes the direct-send branch.
	/// </summary>
	void ReBuffButtonApply()
	{
		Transform trnfBackground = m_trnfBuffPopup.Find("PopupBackground");
		CloseAlertPopup();
		CloseBuffPopup();

		// Clearing the flag is what makes the ApplyBuff call below skip the warning and send right
		// away.
		m_bIsBuff = false;
		if(trnfBackground.Find("Display/Toggles/Image0/Toggle").GetComponent<Toggle>().isOn)
		{
			OnValueChangedCostType(0);
		}
		else
		{
			OnValueChangedCostType(1);
		}
		// The send reads the cost toggle's state, which survives CloseBuffPopup, so the buff id
		// matches the player's choice.
		ApplyBuff();
	}

	/// <summary>
	/// Fills the buff description for a cost toggle: toggle index 0 selects MoneyBuff id 1 and
	/// index 1 selects id 2, matching the id SendUseBuff sends.
	/// </summary>
	void OnValueChangedCostType(int nToggleIndex)
	{
		// List.Find returns null when no MoneyBuff has the id, and the next line then throws, so
		// buff ids 1 and 2 must exist in Config.
		MoneyBuff moneyBuff = Config.instance.MoneyBuffList.Find(a => a.BuffId == nToggleIndex + 1);
		List<BaseBuff> baseBuffList = moneyBuff.MoneyBuffAttrList.FindAll(a => a.AttrId > 0);
		// Which boost attribute is removed depends on the character id: id 3 drops GoldBoost,
		// every other character drops DiaBoost.
		if(Config.instance.SelectedPlayCharacter.CharacterId == 3)
		{
			baseBuffList.RemoveAll(a => a.AttrId == (int)HeroAttributeType.GoldBoost);
		}
		else
		{
			baseBuffList.RemoveAll(a => a.AttrId == (int)HeroAttributeType.DiaBoost);
		}

		string sAttrValue = string.Empty;

		// Values are stored in hundredths of a percent: 1250 appears as "12.5%". Entries are
		// joined with "/ ", with none after the last.
		for(int i = 0; i < baseBuffList.Count; ++i)
		{
			sAttrValue += Config.instance.GetAttrName(baseBuffList[i].AttrId) + " " + (baseBuffList[i].Value / 100f).ToString() + "% ";
			if(i < baseBuffList.Count - 1)
			{
				sAttrValue += "/ ";
			}
		}

		switch (nToggleIndex)
		{
			case 0:
				// Duration / 60 is integer division, so 1800 shows 30 and 90 shows 1. Price,
				// attributes and duration are wrapped in green rich-text color tags.
				m_trnfBuffPopup.Find("PopupBackground/Display/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_094"], "<color=#74E521FF>" + moneyBuff.Price.ToString("n0") + "</color>", "<color=#74E521FF>" + sAttrValue + "</color>", "<color=#74E521FF>" + (moneyBuff.Duration / 60).ToString() + "</color>");
				break;
			case 1:
				m_trnfBuffPopup.Find("PopupBackground/Display/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_096"], "<color=#74E521FF>" + moneyBuff.Price.ToString("n0") + "</color>", "<color=#74E521FF>" + sAttrValue + "</color>", "<color=#74E521FF>" + (moneyBuff.Duration / 60).ToString() + "</color>");
				break;
		}
	}

	/// <summary>
	/// Sends id 1 unless the second cost toggle is on, in which case it sends 2.
	/// </summary>
	void SendUseBuff()
	{
		int nBuffId = 1;
		if(m_trnfBuffPopup.Find("PopupBackground/Display/Toggles/Image1/Toggle").GetComponent<Toggle>().isOn)
		{
			nBuffId = 2;
		}

		SendMoneyBuffUseEvent(nBuffId);
	}

	/// <summary>
	/// 아레나 결과창 만들기
	/// </summary>
	void CreateArenaResultPopup()
	{
		// 아레나 결과창
		m_trnfArenaResultPopup = Instantiate(GetInDungeonObject("PopupArenaResult")).transform;
		RectTransform rcArenaResultPopup = m_trnfArenaResultPopup.GetComponent<RectTransform>();
		rcArenaResultPopup.name = PopupArenaResult;
		// The arena result is a child of PanelResult, so DestroyResultPopup removes it along with
		// the rest of the result screen.
		rcArenaResultPopup.SetParent(transform.Find("PanelResult"));
		rcArenaResultPopup.anchoredPosition3D = Vector3.zero;
		rcArenaResultPopup.localScale = Vector3.one;
		rcArenaResultPopup.offsetMin = Vector2.zero;
		rcArenaResultPopup.offsetMax = Vector2.zero;
	}

	/// <summary>
	/// Arena Result Popup 기본 텍스트 설정
	/// </summary>
	void InitArenaResultPopup()
	{
		Transform trnfBackground = m_trnfArenaResultPopup.Find("PopupBackground");
		trnfBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_NAME_002"];
		trnfBackground.Find("Display/TextScore").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_083"];
		trnfBackground.Find("Display/TextExp").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_085"];
		trnfBackground.Find("Display/TextAchieve").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_173"];
		trnfBackground.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
	}
	
	/// <summary>
	/// Arena Result Popup 열기
	/// </summary>
	public void OpenArenaResultPopup(int nScore, long nExp, int nAchieve)
	{
		// Created and labelled on first use only; later calls just write the new values into the
		// existing instance.
		if(!m_bCreateArenaResultPopup)
		{
			CreateArenaResultPopup();
			InitArenaResultPopup();
			m_bCreateArenaResultPopup = true;
		}

		// 아레나 결과창, 점수/경험치/공적치 추가
		Transform trnfBackground = m_trnfArenaResultPopup.Find("PopupBackground");
		// "#,###,##0" groups thousands and always shows at least one digit: 0 shows "0" and
		// 1234567 shows "1,234,567".
		trnfBackground.Find("Display/TextScore/TextValue").GetComponent<Text>().text = nScore.ToString("#,###,##0");
		trnfBackground.Find("Display/TextExp/TextValue").GetComponent<Text>().text = nExp.ToString("#,###,##0");
		trnfBackground.Find("Display/TextAchieve/TextValue").GetComponent<Text>().text = nAchieve.ToString("#,###,##0");

		// 버튼 이벤트 설정
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(CloseArenaResultPopup);

		// Each open adds one close listener and CloseArenaResultPopup removes all of them, so one
		// open and one close leave the button with no listeners.
		m_trnfArenaResultPopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// Arean Result 팝업 닫기. 버튼 이벤트 초기화
	/// </summary>
	void CloseArenaResultPopup()
	{
		// Clearing the listeners keeps a later open from closing the popup twice per click.
		Transform trnfBackground = m_trnfArenaResultPopup.Find("PopupBackground");
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfArenaResultPopup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike the lazily created popups, every call instantiates a new result from the win or lose
	/// prefab and replaces the field's reference; the new popup goes under PanelResult.
	/// </summary>
	void CreateTeamBattleFieldResultPopup(bool isWin)
	{
		if(isWin)
		{
			m_trnfTeamBattleFieldResultPopup = Instantiate(GetInDungeonObject(DisplayTeamBattleFieldWin)).transform;
			RectTransform rcTeamBattleFieldResultPopup = m_trnfTeamBattleFieldResultPopup.GetComponent<RectTransform>();
			rcTeamBattleFieldResultPopup.name = DisplayTeamBattleFieldWin;
			rcTeamBattleFieldResultPopup.SetParent(transform.Find("PanelResult"));
			rcTeamBattleFieldResultPopup.anchoredPosition3D = Vector3.zero;
			rcTeamBattleFieldResultPopup.localScale = Vector3.one;
			rcTeamBattleFieldResultPopup.offsetMin = Vector2.zero;
			rcTeamBattleFieldResultPopup.offsetMax = Vector2.zero;
		}
		else
		{
			m_trnfTeamBattleFieldResultPopup = Instantiate(GetInDungeonObject(DisplayTeamBattleFieldLose)).transform;
			RectTransform rcTeamBattleFieldResultPopup = m_trnfTeamBattleFieldResultPopup.GetComponent<RectTransform>();
			rcTeamBattleFieldResultPopup.name = DisplayTeamBattleFieldLose;
			rcTeamBattleFieldResultPopup.SetParent(transform.Find("PanelResult"));
			rcTeamBattleFieldResultPopup.anchoredPosition3D = Vector3.zero;
			rcTeamBattleFieldResultPopup.localScale = Vector3.one;
			rcTeamBattleFieldResultPopup.offsetMin = Vector2.zero;
			rcTeamBattleFieldResultPopup.offsetMax = Vector2.zero;
		}
	}

	/// <summary>
	/// The win or lose headline and the six reward labels are set on each new instance; the exit
	/// button is wired to the team battlefield controller.
	/// </summary>
	void InitTeamBattleFieldResultPopup(bool isWin)
	{
		if(isWin)
		{
			m_trnfTeamBattleFieldResultPopup.transform.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_151"];
		}
		else
		{
			m_trnfTeamBattleFieldResultPopup.transform.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_152"];
		}
		// 보상
		Transform trnfReward = m_trnfTeamBattleFieldResultPopup.Find("RewardList/Content");
		trnfReward.Find("Item0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_153"];
		trnfReward.Find("Item1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_159"];
		trnfReward.Find("Item2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_154"];
		trnfReward.Find("Item3/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_160"];
		trnfReward.Find("Item4/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_155"];
		trnfReward.Find("Item5/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_162"];

		m_trnfTeamBattleFieldResultPopup.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_060"];
		// The button calls TeamBattlefieldController directly instead of going through one of this
		// class's events.
		m_trnfTeamBattleFieldResultPopup.Find("Button").GetComponent<Button>().onClick.AddListener(TeamBattlefieldController.Inst.SendTeamBattlefieldExit);
	}

	/// <summary>
	/// Builds a fresh team result, writes the values, starts the 10-second auto-exit for TEAM and
	/// shows it. PanelResult must exist, as the popup is parented under it.
	/// </summary>
	public void OpenTeamBattleFieldResult(bool isWin, string sTeamName, long nExp, int nScore, long nAchieve, int nRank, long nMagicPowder, bool isDead = false)
	{
		CreateTeamBattleFieldResultPopup(isWin);
		InitTeamBattleFieldResultPopup(isWin);
		Transform trnfItems = m_trnfTeamBattleFieldResultPopup.Find("RewardList/Content");

		// 텍스트 설정
		trnfItems.Find("Item0/Value").GetComponent<Text>().text = sTeamName;
		trnfItems.Find("Item1/Value").GetComponent<Text>().text = nExp.ToString("#,###,##0");
		trnfItems.Find("Item2/Value").GetComponent<Text>().text = nScore.ToString("#,###,##0");
		trnfItems.Find("Item3/Value").GetComponent<Text>().text = nAchieve.ToString("#,###,##0");
		trnfItems.Find("Item4/Value").GetComponent<Text>().text = nRank.ToString("#,###,##0");
		trnfItems.Find("Item5/Value").GetComponent<Text>().text = nMagicPowder.ToString("#,###,##0");

		// A player who is dead has the team name row and the rank row hidden; their values were
		// still written above.
		if(isDead)
		{
			trnfItems.Find("Item0").gameObject.SetActive(false);
			trnfItems.Find("Item4").gameObject.SetActive(false);
		}

		// The timer exits the team battlefield after ten seconds even if the player never presses
		// the button.
		StartCoroutine(PopupTimer(m_trnfTeamBattleFieldResultPopup, BattlefieldType.TEAM));

		m_trnfTeamBattleFieldResultPopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// Removes the exit listener and hides the team result popup.
	/// </summary>
	void CloseTeamBattleFieldResultPopup()
	{
		m_trnfTeamBattleFieldResultPopup.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfTeamBattleFieldResultPopup.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same per-call creation as the team result: a new win or lose instance under PanelResult each
	/// time.
	/// </summary>
	void CreateBattleFieldResultPopup(bool isWin)
	{
		if(isWin)
		{
			m_trnfBattleFieldResultPopup = Instantiate(GetInDungeonObject(DisplayBattleFieldWin)).transform;
			RectTransform rcBattleFieldResultPopup = m_trnfBattleFieldResultPopup.GetComponent<RectTransform>();
			rcBattleFieldResultPopup.name = DisplayBattleFieldWin;
			rcBattleFieldResultPopup.SetParent(transform.Find("PanelResult"));
			rcBattleFieldResultPopup.anchoredPosition3D = Vector3.zero;
			rcBattleFieldResultPopup.localScale = Vector3.one;
			rcBattleFieldResultPopup.offsetMin = Vector2.zero;
			rcBattleFieldResultPopup.offsetMax = Vector2.zero;
		}
		else
		{
			m_trnfBattleFieldResultPopup = Instantiate(GetInDungeonObject(DisplayBattleFieldLose)).transform;
			RectTransform rcBattleFieldResultPopup = m_trnfBattleFieldResultPopup.GetComponent<RectTransform>();
			rcBattleFieldResultPopup.name = DisplayBattleFieldLose;
			rcBattleFieldResultPopup.SetParent(transform.Find("PanelResult"));
			rcBattleFieldResultPopup.anchoredPosition3D = Vector3.zero;
			rcBattleFieldResultPopup.localScale = Vector3.one;
			rcBattleFieldResultPopup.offsetMin = Vector2.zero;
			rcBattleFieldResultPopup.offsetMax = Vector2.zero;
		}
	}

	/// <summary>
	/// Shares the team result's labels for Item1 to Item5.
	/// </summary>
	void InitBattleFieldResultPopup(bool isWin, bool isGuild)
	{
		if(isWin)
		{
			m_trnfBattleFieldResultPopup.transform.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_151"];
		}
		else
		{
			m_trnfBattleFieldResultPopup.transform.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_152"];
		}
		// 보상
		Transform trnfReward = m_trnfBattleFieldResultPopup.Find("RewardList/Content");
		trnfReward.Find("Item1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_159"];
		trnfReward.Find("Item2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_154"];
		trnfReward.Find("Item3/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_160"];
		trnfReward.Find("Item4/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_155"];
		trnfReward.Find("Item5/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_162"];

		m_trnfBattleFieldResultPopup.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_060"];
		// A non-guild result keeps the prefab's Item0 label and gets no button listener.
		if(isGuild)
		{
			trnfReward.Find("Item0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_163"];
			m_trnfBattleFieldResultPopup.Find("Button").GetComponent<Button>().onClick.AddListener(GuildBattlefieldController.Inst.SendGuildBattlefieldExit);
		}
	}

	/// <summary>
	/// Exit and auto-exit send the guild battlefield's exit only when isGuild is set; a non-guild
	/// result's timer sends none. Item0's label is set only for guilds.
	/// </summary>
	public void OpenBattleFieldResult(bool isWin, string sTeamName, long nExp, int nScore, long nFame, int nRank, long nMagicPowder, bool isGuild, bool isDead = false)
	{
		// Item3 holds fame here, while the team result shows achievement points in that row.
		CreateBattleFieldResultPopup(isWin);
		InitBattleFieldResultPopup(isWin, isGuild);
		Transform trnfItems = m_trnfBattleFieldResultPopup.Find("RewardList/Content");

		// 텍스트 설정
		trnfItems.Find("Item0/Value").GetComponent<Text>().text = sTeamName;
		trnfItems.Find("Item1/Value").GetComponent<Text>().text = nExp.ToString("#,###,##0");
		trnfItems.Find("Item2/Value").GetComponent<Text>().text = nScore.ToString("#,###,##0");
		trnfItems.Find("Item3/Value").GetComponent<Text>().text = nFame.ToString("#,###,##0");
		trnfItems.Find("Item4/Value").GetComponent<Text>().text = nRank.ToString("#,###,##0");
		trnfItems.Find("Item5/Value").GetComponent<Text>().text = nMagicPowder.ToString("#,###,##0");

		// As in the team result, a dead player has the team name and rank rows hidden.
		if(isDead)
		{
			trnfItems.Find("Item0").gameObject.SetActive(false);
			trnfItems.Find("Item4").gameObject.SetActive(false);
		}

		// A guild result auto-exits through the guild battlefield controller; any other result is
		// timed as JOB.
		StartCoroutine(PopupTimer(m_trnfBattleFieldResultPopup, isGuild ? BattlefieldType.GUILD : BattlefieldType.JOB));

		m_trnfBattleFieldResultPopup.gameObject.SetActive(true);
	}

	void CloseBattleFieldResultPopup()
	{
		m_trnfBattleFieldResultPopup.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBattleFieldResultPopup.gameObject.SetActive(false);
	}

	#endregion

	#region 보상 카드
	/// <summary> 보상 카드 선택 시 서버에게 패킷 보내 아이템 지급 요청하는 함수 </summary>
	/// <param name="type">DungeonUI.DungeonType type</param>
	private void SendRewardPick(DungeonType type, bool bPickAll = false)
    {
        // Each dungeon type has its own command body and command name; the last argument is true
        // for every send. Dungeon types without a case send nothing.
        if (bPickAll == false)
        {
            // Single-pick commands; the chosen entry comes back through UpdateRewardPick.
            switch (type)
            {
                case DungeonType.CursedDock:
                    InGameController.Inst.SendGenericCommand<CursedDockRewardPickCommandBody>(new CursedDockRewardPickCommandBody(), ClientCommandName.CURSED_DOCK_REWARD_PICK, true);
                    break;
                case DungeonType.ExpDungeon:
                    InGameController.Inst.SendGenericCommand<ExpDungeonClearRewardPickCommandBody>(new ExpDungeonClearRewardPickCommandBody(), ClientCommandName.EXP_DUNGEON_CLEAR_REWARD_PICK, true);
                    break;
                case DungeonType.FallenCity:
                    InGameController.Inst.SendGenericCommand<FallenCityRewardPickCommandBody>(new FallenCityRewardPickCommandBody(), ClientCommandName.FALLEN_CITY_REWARD_PICK, true);
                    break;
                case DungeonType.StoryDungeon:
                    InGameController.Inst.SendGenericCommand<StoryDungeonClearRewardPickCommandBody>(new StoryDungeonClearRewardPickCommandBody(), ClientCommandName.STORY_DUNGEON_CLEAR_REWARD_PICK, true);
                    break;
                case DungeonType.SkyDungeon:
                    InGameController.Inst.SendGenericCommand<SkyDungeonClearRewardPickCommandBody>(new SkyDungeonClearRewardPickCommandBody(), ClientCommandName.SKY_DUNGEON_REWARD_PICK, true);
                    break;
            }
        }
        else
        {
            // Pick-all commands; the result comes back through UpdateRewardPickAll, which does not
            // set PickedIndex.
            switch (type)
            {
                case DungeonType.CursedDock:
                    InGameController.Inst.SendGenericCommand<CursedDockRewardPickAllCommandBody>(new CursedDockRewardPickAllCommandBody(), ClientCommandName.CURSED_DOCK_REWARD_PICK_ALL, true);
                    break;
                case DungeonType.ExpDungeon:
                    InGameController.Inst.SendGenericCommand<ExpDungeonClearRewardPickAllCommandBody>(new ExpDungeonClearRewardPickAllCommandBody(), ClientCommandName.EXP_DUNGEON_CLEAR_REWARD_PICK_ALL, true);
                    break;
                case DungeonType.FallenCity:
                    InGameController.Inst.SendGenericCommand<FallenCityRewardPickAllCommandBody>(new FallenCityRewardPickAllCommandBody(), ClientCommandName.FALLEN_CITY_REWARD_PICK_ALL, true);
                    break;
                case DungeonType.StoryDungeon:
                    InGameController.Inst.SendGenericCommand<StoryDungeonClearRewardPickAllCommandBody>(new StoryDungeonClearRewardPickAllCommandBody(), ClientCommandName.STORY_DUNGEON_CLEAR_REWARD_PICK_ALL, true);
                    break;
                case DungeonType.SkyDungeon:
                    InGameController.Inst.SendGenericCommand<SkyDungeonClearRewardPickAllCommandBody>(new SkyDungeonClearRewardPickAllCommandBody(), ClientCommandName.SKY_DUNGEON_REWARD_PICK_ALL, true);
                    break;
            }
        }
    }

	/// <summary> 골드 카드 선택 후 선택된 카드 내용 토스팅 메세지로 출력할 때 사용하기 위한 변수 </summary>
	public int PickedIndex { get; set; }

    /// <summary> 서버에서 받은 골드 카드 결과 저장하는 함수(IPC에서 사용하는 메세지와 다름) </summary>
    /// <param name="changedInventorySlots">PDInventorySlot[] 인벤토리에 있는 장비 결과</param>
    /// <param name="dia">int 다이아</param>
    /// <param name="pickedPickEntryId">int 선택된 아이템 리스트 번호</param>
    public void UpdateRewardPick(PDInventorySlot[] changedInventorySlots, int dia, int pickedPickEntryId, PDAccountHeroGearEx heroGearEx)
    {
        // The dia balance is set to the server's absolute value, not changed by a delta.
        Config.instance.SelectedPlayCharacter.Dia = dia;
        // Storing the entry id releases OpenRewardCardAnim's wait, so the card flips on the next
        // frame and shows items[pickedPickEntryId - 1].
        PickedIndex = pickedPickEntryId;

        // A null slot array still updates dia and PickedIndex; only the inventory work is skipped.
        if (changedInventorySlots != null)
        {
            for (int i = 0; i < changedInventorySlots.Length; i++)
            {
                PDInventorySlot pdInventorySlot = changedInventorySlots[i];

                // Slots are matched by slot number. For an existing slot only consumables (type 2)
                // are updated here; an existing gear slot is left as it is.
                InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == pdInventorySlot.slotNo);
                if (inventorySlot != null)
                {
                    // The toast shows the amount gained as new count minus old count: an old count
                    // of 3 and a new count of 5 show 2.
                    if (changedInventorySlots[i].inventoryItemType == 2)
                    {
                        Item item = Config.instance.ItemList.Find(a => a.ItemId == pdInventorySlot.cm_itemId);
                        ((InGame)InGameController.Inst.ControlledView).gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_054"], item.Name, pdInventorySlot.cm_count - inventorySlot.Count), 1, ToastPosition.Top);

                        // The count is replaced with the server's value only after the gain has
                        // been computed from the old one.
                        inventorySlot.Count = pdInventorySlot.cm_count;

                        // 상점 아이템이면
                        if (((InGame)InGameController.Inst.ControlledView).gameUI.IsItemUsePopup(item.ItemType))
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.MarbleInventorySlotList.Add(inventorySlot);
                        }
                        // These two item ids also refresh the character button on the game UI.
                        if (item.ItemId == 27002 || item.ItemId == 27001 )
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.UpdateCharacterButton();
                        }
                    }
                }
                else
                {
                    // A slot the client does not have yet is built from the server data: gear
                    // (type 1) from heroGearEx, consumables (type 2) from the slot's item id and
                    // owned flag.
                    if(pdInventorySlot.inventoryItemType == 1)
                    {
                        inventorySlot = (new InventorySlot()
                        {
                            SlotNo = pdInventorySlot.slotNo,
                            SlotItemType = pdInventorySlot.inventoryItemType,
                            SlotItem = new HeroGear(heroGearEx),
                            Count = pdInventorySlot.cm_count,
                        });
                    }
                    else if(pdInventorySlot.inventoryItemType == 2)
                    {
                        inventorySlot = (new InventorySlot()
                        {
                            SlotNo = pdInventorySlot.slotNo,
                            SlotItemType = pdInventorySlot.inventoryItemType,
                            SlotItem = new HeroItem() { ItemId = pdInventorySlot.cm_itemId, Owned = pdInventorySlot.cm_owned },
                            Count = pdInventorySlot.cm_count,
                        });
                    }
                    // New slots are appended to the inventory list; a consumable then gets the
                    // same toast, marble list and character button handling as above, with the
                    // full count as the gain.
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);

                    // For a new slot the toast shows the whole cm_count, since there is no earlier
                    // count to subtract.
                    if (pdInventorySlot.inventoryItemType == 2)
                    {
                        Item item = Config.instance.ItemList.Find(a => a.ItemId == pdInventorySlot.cm_itemId);
                        ((InGame)InGameController.Inst.ControlledView).gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_054"], item.Name, pdInventorySlot.cm_count), 1, ToastPosition.Top);

                        if (((InGame)InGameController.Inst.ControlledView).gameUI.IsItemUsePopup(item.ItemType))
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.MarbleInventorySlotList.Add(inventorySlot);
                        }
                        if (item.ItemId == 27002 || item.ItemId == 27001 )
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.UpdateCharacterButton();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pick-all counterpart of UpdateRewardPick: updates dia and inventory but leaves PickedIndex
    /// alone. heroGearExs must not be null, since its Length is read before anything else.
    /// </summary>
    public void UpdateRewardPickAll(PDInventorySlot[] changedInventorySlots, int dia, PDAccountHeroGearEx[] heroGearExs)
    {
        Config.instance.SelectedPlayCharacter.Dia = dia;

        // Every gear from the answer is built first, so new gear slots below can take theirs by
        // account gear id.
        List<HeroGear> heroGears = new List<HeroGear>();
        for (int i = 0; i < heroGearExs.Length; i++)
        {
            heroGears.Add(new HeroGear(heroGearExs[i]));
        }

        if (changedInventorySlots != null)
        {
            for (int i = 0; i < changedInventorySlots.Length; i++)
            {
				PDInventorySlot pdInventorySlot = changedInventorySlots[i];

                // Existing consumable slots are handled exactly as in the single-pick update.
                InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == pdInventorySlot.slotNo);
                if (inventorySlot != null)
                {
                    if (changedInventorySlots[i].inventoryItemType == 2)
                    {
                        Item item = Config.instance.ItemList.Find(a => a.ItemId == pdInventorySlot.cm_itemId);
                        ((InGame)InGameController.Inst.ControlledView).gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_054"], item.Name, pdInventorySlot.cm_count - inventorySlot.Count), 1, ToastPosition.Top);

                        inventorySlot.Count = pdInventorySlot.cm_count;

                        // 상점 아이템이면
                        if (((InGame)InGameController.Inst.ControlledView).gameUI.IsItemUsePopup(item.ItemType))
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.MarbleInventorySlotList.Add(inventorySlot);
                        }
                        if (item.ItemId == 27002 || item.ItemId == 27001 )
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.UpdateCharacterButton();
                        }
                    }
                }
                else
                {
                    // A new gear slot gets the gear whose AccountHeroGearId string equals the
                    // slot's eq_accountHeroGearId converted to a string; without a match, SlotItem
                    // stays null.
                    if (pdInventorySlot.inventoryItemType == 1)
                    {
                        inventorySlot = (new InventorySlot()
                        {
                            SlotNo = pdInventorySlot.slotNo,
                            SlotItemType = pdInventorySlot.inventoryItemType,
                            SlotItem = heroGears.Find(gear => { return gear.AccountHeroGearId == pdInventorySlot.eq_accountHeroGearId.ToString(); }),
                            Count = pdInventorySlot.cm_count,
                        });
                    }
                    else if (pdInventorySlot.inventoryItemType == 2)
                    {
                        inventorySlot = (new InventorySlot()
                        {
                            SlotNo = pdInventorySlot.slotNo,
                            SlotItemType = pdInventorySlot.inventoryItemType,
                            SlotItem = new HeroItem() { ItemId = pdInventorySlot.cm_itemId, Owned = pdInventorySlot.cm_owned },
                            Count = pdInventorySlot.cm_count,
                        });
                    }
                    // New slots are added in the order the server listed them.
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);

                    if (pdInventorySlot.inventoryItemType == 2)
                    {
                        Item item = Config.instance.ItemList.Find(a => a.ItemId == pdInventorySlot.cm_itemId);
                        ((InGame)InGameController.Inst.ControlledView).gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_054"], item.Name, pdInventorySlot.cm_count), 1, ToastPosition.Top);

                        if (((InGame)InGameController.Inst.ControlledView).gameUI.IsItemUsePopup(item.ItemType))
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.MarbleInventorySlotList.Add(inventorySlot);
                        }
                        if (item.ItemId == 27002 || item.ItemId == 27001 )
                        {
                            ((InGame)InGameController.Inst.ControlledView).gameUI.UpdateCharacterButton();
                        }
                    }
                }
            }
        }
	}

	/// <summary>
	/// Auto-exit for battlefield results: shows 10 down to 1 in the popup's Timer text, one second
	/// each, then acts according to type.
	/// </summary>
	private IEnumerator PopupTimer(Transform parent, BattlefieldType type)
	{
		int count = 11;

		// The pre-decrement starts the display at 10 and stops after showing 1, so the exit comes
		// ten seconds after the popup opens.
		while(--count > 0)
		{
			parent.Find("Timer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_187"], count);

			yield return new WaitForSeconds(1.0f);
		}

		// JOB deliberately reaches a case that does nothing, and NONE ends up in the default
		// branch, which only logs.
		switch(type)
		{
		case BattlefieldType.TEAM:
			TeamBattlefieldController.Inst.SendTeamBattlefieldExit();
			break;
		case BattlefieldType.JOB:
			break;
		case BattlefieldType.GUILD:
			GuildBattlefieldController.Inst.SendGuildBattlefieldExit();
			break;
		default:
			Debug.Log("DungeonUI.PopupTimer() parameter error");
			break;
		}
	}

	/// <summary> 티어 띄워주는 텍스트의 색 설정 </summary>
	/// <param name="trText">Transform 텍스트</param>
	/// <param name="nTier">int 티어</param>
	void SetTierTextColor(Transform trText, int nTier)
	{
		// A missing tier text object is skipped quietly, so gear prefabs without TextTier still
		// assemble.
		if(trText == null)
		{
			return;
		}
		Text text = trText.GetComponent<Text>();
		text.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
		text.color = new Color32(255, 255, 255, 255);

		// An Outline component is added the first time if the text has none, so repeated calls
		// reuse one Outline.
		Outline outline = trText.GetComponent<Outline>();
		if(outline == null)
		{
			outline = trText.gameObject.AddComponent<Outline>();
			outline.effectColor = new Color32(44, 40, 37, 255);
			outline.effectDistance = new Vector2(1, -1);
			outline.useGraphicAlpha = true;
		}
		// The outline color, offset and alpha use are set on every call, so an Outline that came
		// with the prefab is also forced to these values.
		outline.effectColor = new Color32(44, 40, 37, 255);
		outline.effectDistance = new Vector2(1, -1);
		outline.useGraphicAlpha = true;

		trText.gameObject.SetActive(true);
	}
	#endregion
}

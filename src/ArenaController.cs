/*
 * Drives the client side of an arena match. The constructor registers handlers for the enter, exit
 * and abandon replies and for the start, victory, defeat and point-change events, marks the
 * character as in the arena, and sends the enter request. Entering fills m_arenaMemberList and
 * hands the heroes to the base class. The start event retags every other hero as "Mob" and ranks
 * the members, and point changes re-rank them. Victory and defeat copy the results onto the
 * character, while exit or abandon load a town or region scene. m_bStart, shared by
 * ReceiveArenaStart and CreateUser, decides whether a newly created hero is tagged at once.
 */
using System;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using UnityEngine;
using System.Collections.Generic;

public class ArenaController : InGameController
{
    private ArenaView _view;
    private static ArenaController _instance;
    /// <summary>
    /// Scoreboard of everyone in the arena, the local hero included. Entries are added on enter and
    /// when users join, and the list is sorted by points before each display.
    /// </summary>
    private List<ArenaMember> m_arenaMemberList = new List<ArenaMember>();
    private Dictionary<int, CPlayerObject> arenaHeroDic;
    /// <summary>
    /// False from the enter reply until the start event. While it is false, CreateUser leaves new
    /// heroes untagged so that ReceiveArenaStart can tag them all together.
    /// </summary>
    private bool m_bStart;

    public ArenaController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        // The view must be an ArenaView; otherwise this cast throws InvalidCastException.
        _view = (ArenaView)controlledView;
        _location = PlayerLocation.Arena;
        ResetInstanceController();
        _instance = this;

        // These handlers are registered before SendArenaEnter runs at the end of the constructor,
        // so ArenaEnterHandler is already in place for the enter reply.
        OperationHandlers.Add((short)ClientCommandName.ARENA_ENTER, new ArenaEnterHandler(this));
        OperationHandlers.Add((short)ClientCommandName.ARENA_EXIT, new ArenaExitHandler(this));
        OperationHandlers.Add((short)ClientCommandName.ARENA_ABANDON, new ArenaAbandonHandler(this));

        EventSubCodeHandlers.Add((short)ServerEventBodyName.SEB_ARENA_START, new ArenaStartEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventBodyName.SEB_ARENA_VICTORY, new ArenaVictoryEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventBodyName.SEB_ARENA_DEFEAT, new ArenaDefeatEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventBodyName.SEB_ARENA_MEMBER_POINT_CHANGED, new ArenaMemberPointChangedEventHandler(this));

        // Records the arena as the character's current dungeon location, with the difficulty taken
        // from Tradition. Auto questing and automove are switched off on entry.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.Arena;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;

        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);

        SendArenaEnter();
    }

    #region Instance

    public static ArenaController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    #endregion

    public void SendArenaEnter()
    {
        ArenaEnterCommandBody bodyData = new ArenaEnterCommandBody();

        SendGenericCommand(bodyData, ClientCommandName.ARENA_ENTER);
    }


    /// <summary>
    /// Sends the exit request. A successful reply reaches ResponseArenaExit through
    /// ArenaExitHandler, and ArenaView calls this method on Keypad5.
    /// </summary>
    public void SendArenaExit()
    {
        ArenaExitCommandBody bodyData = new ArenaExitCommandBody();

        SendGenericCommand(bodyData, ClientCommandName.ARENA_EXIT);
    }

    public void SendArenaAbandon()
    {
        ArenaAbandonCommandBody bodyData = new ArenaAbandonCommandBody();

        SendGenericCommand(bodyData, ClientCommandName.ARENA_ABANDON);
    }

    #region Receive : Command Process

    /// <summary>
    /// Called by ArenaEnterHandler on a successful reply. The local hero data is refreshed before
    /// ReceiveEnterPlayer builds the member list. m_bStart is reset so heroes created before the
    /// start event keep their normal tag.
    /// </summary>
    public void ReceiveArenaEnter(ArenaEnterResponseBody body)
    {
        Config.instance.SelectedPlayCharacter.MyAccountHero.Update(body.myAccountHero);

        ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes);

        Config.instance.SelectedPlayCharacter.Fp = body.myAccountHero.fp;
        _view.gameUI.SetFP();

        _view.gameUI.UpdateDungeonState(HeroDataManager.Count);

        m_bStart = false;
    }

    /// <summary>
    /// Restores HP, then loads "Town" for continentId 0 or a region scene otherwise. The "0#"
    /// format pads to two digits, so 3 gives "Region_03" and 12 gives "Region_12".
    /// </summary>
    public void ResponseArenaExit(ArenaExitResponseBody body)
    {
        Config.instance.SelectedPlayCharacter.Hp = body.hp;

        Config.instance.SelectedPlayCharacter.HpBar = body.hp;

        string sceneName = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
        string scenePrefix = body.continentId == 0 ? "Town" : "Region";

        _view.gameUI.StartCoroutine("LoadScene", sceneName);
    }

    /// <summary>
    /// Called by ArenaStartEventHandler. Setting m_bStart first makes CreateUser tag any hero
    /// created from now on.
    /// </summary>
    public void ReceiveArenaStart()
    {
        m_bStart = true;

        _view.gameUI.UpdateDungeonState(HeroDataManager.Count);

        // Every hero except the local player (PlayerId) is moved to the "Mob" tag and layer.
        foreach (KeyValuePair<int, CPlayerObject> entity in heroManager)
        {
            if (entity.Key == PlayerId)
            {
            }
            else
            {
                Debug.Log("Instance Id :: " + entity.Key);

                CPlayerObject obj = entity.Value;
                obj.tag = "Mob";
                obj.gameObject.layer = LayerMask.NameToLayer("Mob");
            }

        }

        // A second pass over all CPlayerObjects in the scene catches any player object still
        // untagged, skipping the local hero and objects already tagged "Mob".
        CPlayerObject[] AllPlayer = (CPlayerObject[])GameObject.FindObjectsOfType(typeof(CPlayerObject));
        for (int index = 0; index < AllPlayer.Length; index++)
        {
            if (AllPlayer[index].AccountHeroData.AccountHeroId == PlayerId)
                continue;

            if (AllPlayer[index].CompareTag("Mob"))
                continue;

            AllPlayer[index].tag = "Mob";
            AllPlayer[index].gameObject.layer = LayerMask.NameToLayer("Mob");
        }

        // Ranks members by Point, highest first, with ties ordered by earlier PointUpdateTime. For
        // example, A and B both on 50 points put the earlier-updated one ahead, and C on 70 leads
        // both.
        m_arenaMemberList.Sort(
            delegate(ArenaMember member1, ArenaMember member2)
            {
                if (member1.Point > member2.Point)
                    return -1;
                else if (member1.Point < member2.Point)
                    return 1;
                else
                    return member1.PointUpdateTime.CompareTo(member2.PointUpdateTime);
            }
        );

        _view.gameUI.UpdateArenaMember(m_arenaMemberList);

        _view.gameUI.DungeonStart();
    }

    /// <summary>
    /// HP, experience and achievement points are always copied. Level and stats are copied, and
    /// battle power and the main quest display refreshed, only when the level in the body differs
    /// from the current one.
    /// </summary>
    public void ReceiveArenaVictory(ClientCommon.ServerEventBody.SEBArenaVictoryEventBody body)
    {
        Debug.Log("Arena Victory");
        _view.gameUI.DisplayDungeonClear(body);

        Character mChar = Config.instance.SelectedPlayCharacter;

        mChar.Hp = body.hp;
        mChar.HpBar = body.hp;
        mChar.Experience = body.exp;
        mChar.AchievePoint = body.achievePoint;
        _view.gameUI.NoticeAcquirableAchieve();

        if (mChar.Level != body.level)
        {
            mChar.Level = body.level;
            mChar.StatAgility = body.statAgility;
            mChar.StatIntelligence = body.statIntelligence;
            mChar.StatPoint = body.statPoint;
            mChar.StatStamina = body.statStamina;
            mChar.StatStrength = body.statStrength;
            _view.gameUI.SaveCurrentBattlePower();
            _view.gameUI.DisplayBattlePower();
            _view.gameUI.SetBattlePower();
            _view.gameUI.OnUpdateMainQuest();
			//레벨업에 따른 전투력 갱신 및 퀘스트 표시
        }

        // A positive remaining time becomes an absolute end time on the realtimeSinceStartup clock
        // for each winner buff. For example, 300 seconds left at 1000 seconds since startup gives
        // 1300.
        if (body.winnerBuffRemainingTime > 0f)
        {
            Config.instance.Arena.ClearBuffEndTime();

            for (int i = 0 ; i < Config.instance.Arena.ArenaWinnerBuffList.Count ; i++)
            {
                Config.instance.Arena.ArenaWinnerBuffList[i].SetEndTime(body.winnerBuffRemainingTime + Time.realtimeSinceStartup);
            }

            _view.gameUI.UpdateBuffs();
        }
    }

    /// <summary>
    /// Makes the same character updates as ReceiveArenaVictory but shows the fail screen and
    /// applies no winner buff.
    /// </summary>
    public void ReceiveArenaDefeat(ClientCommon.ServerEventBody.SEBArenaDefeatEventBody body)
    {
        Debug.Log("Arena Defeat");

        _view.gameUI.DisplayDungeonFail(body);

        Character mChar = Config.instance.SelectedPlayCharacter;

        mChar.Hp = body.hp;
        mChar.HpBar = body.hp;
        mChar.Experience = body.exp;
        mChar.AchievePoint = body.achievePoint;
        _view.gameUI.NoticeAcquirableAchieve();

        if (mChar.Level != body.level)
        {
            mChar.Level = body.level;
            mChar.StatAgility = body.statAgility;
            mChar.StatIntelligence = body.statIntelligence;
            mChar.StatPoint = body.statPoint;
            mChar.StatStamina = body.statStamina;
            mChar.StatStrength = body.statStrength;
            _view.gameUI.SaveCurrentBattlePower();
            _view.gameUI.DisplayBattlePower();
            _view.gameUI.SetBattlePower();
            _view.gameUI.OnUpdateMainQuest();
            //레벨업에 따른 전투력 갱신 및 퀘스트 표시
        }
    }

    /// <summary>
    /// Shows the abandon result, then picks the scene with the same Town/Region naming as
    /// ResponseArenaExit.
    /// </summary>
    public void ReceiveArenaAbandon(ArenaAbandonResponseBody body)
    {
        _view.gameUI.UpdateDungeonAbandon(body);

        string sceneName = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
        string scenePrefix = body.continentId == 0 ? "Town" : "Region";
        _view.gameUI.StartCoroutine("LoadScene", sceneName);
    }

    /// <summary>
    /// Updates one member, re-ranks with the ordering used in ReceiveArenaStart, and refreshes the
    /// UI. If the id is not found, the update is skipped but the sort and refresh still run.
    /// </summary>
    public void ReceiveArenaMemberPointChanged(ClientCommon.ServerEventBody.SEBArenaMemberPointChangedEventBody body)
    {
        ArenaMember member = m_arenaMemberList.Find(match => match.AccountHeroId == body.id);
        // The leader is captured before the update so that a change of first place can be
        // detected. Index 0 needs at least one member; ReceiveEnterPlayer provides this by adding
        // the local hero.
        int prevFirstMember = m_arenaMemberList[0].AccountHeroId;

        if (member != null)
        {
            member.UpdateBattleFieldMember(body.killCount, body.point, body.pointUpdateTime);
        }

        m_arenaMemberList.Sort(
            delegate(ArenaMember member1, ArenaMember member2)
            {
                if (member1.Point > member2.Point)
                    return -1;
                else if (member1.Point < member2.Point)
                    return 1;
                else
                    return member1.PointUpdateTime.CompareTo(member2.PointUpdateTime);
            }
        );

        // If B overtakes A, the first id no longer matches prevFirstMember, and the
        // SYSTEM_NAME_0040 text is formatted with B's name.
        if (m_arenaMemberList[0].AccountHeroId != prevFirstMember)
        {
            _view.gameUI.EventSystemMessage(
                string.Format(Config.instance.Dic["SYSTEM_NAME_0040"], m_arenaMemberList[0].Name));
        }

        _view.gameUI.UpdateArenaMember(m_arenaMemberList);   
    }

    #endregion

    /// <summary>
    /// Adds the local hero, then every other hero in the reply, to the scoreboard before the base
    /// class processes them. Monsters and drop objects pass through unchanged.
    /// </summary>
    public override void ReceiveEnterPlayer(PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters = null, PDDropObject[] dropObjects = null)
    {
        m_arenaMemberList.Add(new ArenaMember(myAccountHero));

        for (int i = 0; i < accountHeroes.Length; i++)
        {
            m_arenaMemberList.Add(new ArenaMember(accountHeroes[i]));
        }

        base.ReceiveEnterPlayer(myAccountHero, accountHeroes, monsters, dropObjects);
    }

    /// <summary>
    /// After the start event, a late hero is tagged "Mob" right away to match the others. The
    /// lookup by AccountHeroId relies on base.CreateUser having put the hero into HeroManager.
    /// </summary>
    public override void CreateUser(AccountHero accountHero)
    {
        base.CreateUser(accountHero);

        if (m_bStart)
        {
            HeroManager[accountHero.AccountHeroId].tag = "Mob";
            HeroManager[accountHero.AccountHeroId].gameObject.layer = LayerMask.NameToLayer("Mob");
        }
    }

    /// <summary>
    /// A user joining mid-match is added to the scoreboard before the base class handles the join.
    /// </summary>
    public override void ReceiveEnterUser(PDAccountHero hero)
    {
        m_arenaMemberList.Add(new ArenaMember(hero));

        base.ReceiveEnterUser(hero);
    }
}

/*
 * Client controller for the team battlefield, registering handlers for four server sub-events and
 * tracking teams and member scores. Construction marks the selected character as inside the
 * battlefield and calls the UI's SendTeamBattlefieldEnter; the enter response passes heroes to the
 * base ReceiveEnterPlayer. The start event fills the member list and sets the local team number,
 * and later events rely on both. Point changes recompute team totals and the leading team, battle
 * start retags enemy heroes as mobs, and completion picks the clear or fail screen by comparing
 * the winner with that number. Exit and abandon responses update HP and load the town or region
 * scene.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamBattlefieldController : InGameController
{
	#region Fields

	private TeamBattlefieldView _view;
    /// <summary>
    /// Set by each constructor call, so the most recently built controller is what Inst returns.
    /// </summary>
    private static TeamBattlefieldController _instance;

	/// <summary>
	/// Stays 0 until a start event names the local player, and completion compares the winner
	/// against it.
	/// </summary>
	int m_nMyteamNo;
	/// <summary>
	/// -1 marks that no team has led yet; with a score of 0, the first team to reach a positive
	/// total becomes the leader.
	/// </summary>
	int m_nWinTeamNo = -1;
	int m_nWinTeamScore = 0;
	/// <summary>
	/// Rebuilt on each start event; point changes and battle start only look up members already in
	/// it.
	/// </summary>
	List<BattleFieldMember> m_battleMemberList = new List<BattleFieldMember>();

	#endregion

    #region Constructor

	public TeamBattlefieldController(View controlledView, byte subOperationCode = 1)
		: base(controlledView, subOperationCode)
	{
		_view = (controlledView as TeamBattlefieldView);
		_location = PlayerLocation.TeamBattleField;
		ResetInstanceController();
        _instance = this;
        
		this.EventSubCodeHandlers.Add((short)ServerEventSubCode.TEAMBATTLEFIELD_START, new TeamBattlefieldStartEventHandler(this));
		this.EventSubCodeHandlers.Add((short)ServerEventSubCode.TEAMBATTLEFIELD_COMPLETE, new TeamBattlefieldCompletedEventHandler(this));
		this.EventSubCodeHandlers.Add((short)ServerEventSubCode.TEAMBATTLEFIELD_MEMBER_POINT_CHANGED, new TeamBattlefieldMemberPointChangedEventHandler(this));
		this.EventSubCodeHandlers.Add((short)ServerEventSubCode.TEAMBATTLEFIELD_BATTLESTART, new TeamBattlefieldBattleStartEventHandler(this));   

		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.TeamBattleField;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1; // 팀대전장 고유번호
		// The difficulty level is copied from the character's Tradition value.
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
		Config.instance.SelectedPlayCharacter.AutoQuest = false;
		Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;


		_view.FollowBackCamera(false);
		_view.gameUI.SendTeamBattlefieldEnter();   
	}

	#endregion

    #region Properties

    public static TeamBattlefieldController Inst
    {
        set { _instance = value; }
        get { return _instance; }
    }

	public int MyTeamNo
	{
		get { return m_nMyteamNo; }
		set { m_nMyteamNo = value; }
	}
    #endregion

    #region Method

	public void SendTeamBattlefieldExit()
	{
		ClientCommon.CommandBody.TeamBattlefieldExitCommandBody body = new TeamBattlefieldExitCommandBody();
		SendGenericCommand(body, ClientCommon.ClientCommandName.TEAMBATTLEFIELD_EXIT, true, false);
	}

	public void SendTeamBattlefieldAbandon()
	{
		TeamBattlefieldAbandonCommandBody body = new TeamBattlefieldAbandonCommandBody();
		SendGenericCommand(body, ClientCommon.ClientCommandName.TEAMBATTLEFIELD_ABANDON, true, false);
	}

	/// <summary>
	/// Continent 0 loads "Town"; other ids are formatted with "0#", so 5 gives "Region_05", 12
	/// gives "Region_12" and 123 gives "Region_123". The scene load runs as a coroutine started by
	/// name on the UI object.
	/// </summary>
	public void ExitBattleField(int nContinentId)
	{
		string sceneName = nContinentId == 0 ? "Town" : "Region_" + nContinentId.ToString("0#");
		string type = nContinentId == 0 ? "Town" : "Region";
		_view.gameUI.StartCoroutine("LoadScene", sceneName);
	}

	public void ReceiveTeamBattlefieldEnter(ClientCommon.CommandBody.TeamBattlefieldEnterResponseBody body)
	{
		// The local hero data is updated before the base class handles the full hero list.
		Config.instance.SelectedPlayCharacter.MyAccountHero.Update(body.myAccountHero);

		base.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes, null, null);
	}

	public void ReceiveTeamBattlefieldAbandon(ClientCommon.CommandBody.TeamBattlefieldAbandonResponseBody body)
	{
		Config.instance.SelectedPlayCharacter.Hp = body.hp;
		Config.instance.SelectedPlayCharacter.HpBar = body.hp;
		_view.gameUI.UpdateDungeonAbandon(body);

		// 클라이언트에서 즉시 수치계산 하도록..
		Character charinfo = Config.instance.SelectedPlayCharacter;
		charinfo.Hp = body.hp;
		charinfo.HpBar = body.hp;
		charinfo.Experience = body.exp;
		charinfo.AchievePoint = body.achievePoint;
		charinfo.MagicPowder = body.magicPowder;
		_view.gameUI.NoticeAcquirableAchieve();
		// Stats and battle power are refreshed only when the level changed.
		if (charinfo.Level != body.level)
		{
			charinfo.Level = body.level;
			charinfo.StatAgility = body.statAgility;
			charinfo.StatIntelligence = body.statIntelligence;
			charinfo.StatPoint = body.statPoint;
			charinfo.StatStamina = body.statStamina;
			charinfo.StatStrength = body.statStrength;
			_view.gameUI.SaveCurrentBattlePower();
			_view.gameUI.DisplayBattlePower();
			_view.gameUI.SetBattlePower();
			_view.gameUI.OnUpdateMainQuest();
		}

		// The scene load comes last, after all character values are written.
		ExitBattleField(body.continentId);

	}

	public void ReceiveTeamBattlefieldExit(ClientCommon.CommandBody.TeamBattlefieldExitResponseBody body)
	{
		Config.instance.SelectedPlayCharacter.Hp = body.hp;
		Config.instance.SelectedPlayCharacter.HpBar = body.hp;
		// Unlike abandon, exit updates only HP before leaving.
		ExitBattleField(body.continentId);		
	}

	#endregion

	#region ServerEvent

	public void ReceiveTeamBattlefieldStart(ClientCommon.ServerEventBody.SEBTeamBattlefieldStartEventBody body)
	{
		Dictionary<int, CPlayerObject>.Enumerator enumerator = HeroManager.GetEnumerator();

		// If PlayerId is not among the members, the team number keeps its earlier value.
		for (int i = 0; i < body.members.Length; i++)
		{
			if(body.members[i].id == PlayerId)
			{
				m_nMyteamNo = body.members[i].teamNo;
				break;
			}
		}

		// Clearing first keeps a repeated start event from duplicating members.
		m_battleMemberList.Clear();

		for (int i = 0; i < body.members.Length; i++)
		{
			ClientCommon.PacketData.PDTeamBattlefieldMember member = body.members[i];
			int nAccountHeroId = member.id;

			m_battleMemberList.Add(new BattleFieldMember(member));

			// Team 1 gets the team-1 name color; any other team number gets the team-2 color.
			string colorResult = (member.teamNo == 1) ? ColorUtility.GetHexColor((int)TextColor.TEAM_BATTLEFIELD_TEAM1_NAME_COLOR) : ColorUtility.GetHexColor((int)TextColor.TEAM_BATTLEFIELD_TEAM2_NAME_COLOR);
			string resultName = string.Format("<color=#{0}>{1}</color>", colorResult, member.name);
			// Members whose hero is not spawned in HeroManager are skipped.
			if (HeroManager.ContainsKey(member.id))
			{
				HeroManager[member.id].UpdateHudName(resultName);
			}
		}

		// The initial order uses update time only; point changes later sort by points first.
		m_battleMemberList.Sort((member1, member2) => member1.PointUpdateTime.CompareTo(member2.PointUpdateTime));

		_view.gameUI.UpdateBattleFieldMember(m_battleMemberList);        
		_view.gameUI.DisplayToastMessage(Config.instance.Dic["A38_TXT_102"], (int)ToastType.DEFAULT, ToastPosition.Center);

		_view.gameUI.DungeonStart();
	}

	public void ReceiveTeamBattlefieldMemberPointChanged(ClientCommon.ServerEventBody.SEBTeamBattlefieldMemberPointChangedEventBody body)
	{
		// An unknown id leaves targetMember null, and the event is then ignored.
		BattleFieldMember targetMember = m_battleMemberList.Find(match => match.AccountHeroId == body.id);
		if (targetMember == null)
		{
			return;
		}

		targetMember.UpdateBattleFieldMember(body.killCount, body.point, body.pointUpdateTime);

		// 팀점수 계산
		int score = 0;
		// Team total is the sum of Point over members sharing the changed member's TeamNo,
		// including that member.
		for (int i = 0; i < m_battleMemberList.Count; i++)
		{
			if (m_battleMemberList[i].TeamNo == targetMember.TeamNo)
			{
				score += m_battleMemberList[i].Point;
			}
		}

		// 만약 다른팀이 이기고 있는 점수보다 골고있는 팀이면 승리한팀 업데이트
		if (m_nWinTeamNo != targetMember.TeamNo && m_nWinTeamScore < score)
		{
			// With team 1 leading at 50, team 2 reaching 60 takes the lead and posts a message,
			// while team 2 reaching 50 does not. Changes on the leading team only overwrite the
			// stored leading score.
			m_nWinTeamNo = targetMember.TeamNo;
			m_nWinTeamScore = score;

			string Temp = "";

			// 1팀이면 현혹의 진영이 승리했습니다 
			if (m_nWinTeamNo == 1)
			{
				// Team 1 inserts A28_TXT_156 into the SYSTEM_NAME_0041 format; any other team
				// inserts A28_TXT_157.
				Temp = string.Format(Config.instance.Dic["SYSTEM_NAME_0041"], Config.instance.Dic["A28_TXT_156"]);
			}
			else
			{
				Temp = string.Format(Config.instance.Dic["SYSTEM_NAME_0041"], Config.instance.Dic["A28_TXT_157"]);
			}

			_view.gameUI.EventSystemMessage(Temp);
		}
		else if(m_nWinTeamNo == targetMember.TeamNo)
		{
			// 스코어 업데이트
			m_nWinTeamScore = score;
		}

		// 포인트 갱신
		m_battleMemberList.Sort((member1, member2) =>
		{
			// Higher points come first; equal points put the earlier PointUpdateTime first, so 30
			// precedes 20, and of two members at 30 the one updated first leads.
			if (member1.Point > member2.Point)
				return -1;
			else if (member1.Point < member2.Point)
				return 1;

			// 포인트가 같을 경우
			return member1.PointUpdateTime.CompareTo(member2.PointUpdateTime);
		});

		_view.gameUI.UpdateBattleFieldMember(m_battleMemberList);
	}

	public void ReceiveTeamBattlefieldCompleted(ClientCommon.ServerEventBody.SEBTeamBattlefieldCompletedEventBody body)
	{
		Character charinfo = Config.instance.SelectedPlayCharacter;
		charinfo.Hp = body.hp;
		charinfo.HpBar = body.hp;
		charinfo.Experience = body.exp;
		charinfo.AchievePoint = body.achievePoint;
		charinfo.MagicPowder = body.magicPowder;
		_view.gameUI.NoticeAcquirableAchieve();
		if (charinfo.Level != body.level)
		{
			charinfo.Level = body.level;
			charinfo.StatAgility = body.statAgility;
			charinfo.StatIntelligence = body.statIntelligence;
			charinfo.StatPoint = body.statPoint;
			charinfo.StatStamina = body.statStamina;
			charinfo.StatStrength = body.statStrength;
			_view.gameUI.SaveCurrentBattlePower();
			_view.gameUI.DisplayBattlePower();
			_view.gameUI.SetBattlePower();
			_view.gameUI.OnUpdateMainQuest();
		}

		// The result depends on m_nMyteamNo from the start event.
		if (body.winnerTeamNo == m_nMyteamNo)
		{
			_view.gameUI.DisplayDungeonClear(body);
		}
		else
		{
			_view.gameUI.DisplayDungeonFail(body);
		}
	}

	public void ReceiveTeamBattlefieldBattleStart(SEBTeamBattlefieldBattleStartEventBody body)
	{
		for (int i = 0; i < m_battleMemberList.Count; i++)
		{
			// Members whose hero is not in HeroManager are skipped; own-team heroes keep their tag
			// and layer.
			if (HeroManager.ContainsKey(m_battleMemberList[i].AccountHeroId))
			{
				if (m_battleMemberList[i].TeamNo != m_nMyteamNo)
				{
					HeroManager[m_battleMemberList[i].AccountHeroId].tag = "Mob";
					HeroManager[m_battleMemberList[i].AccountHeroId].gameObject.layer = LayerMask.NameToLayer("Mob");
				}
			}
		}
		_view.gameUI.BattlefieldBattleStart();
	}
	#endregion
}

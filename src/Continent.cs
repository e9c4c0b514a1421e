/*
 * Holds one continent's map data: start and boss spawn positions, level range, boss settings, a PK
 * flag, and lists of regions, portals, monsters, NPCs, monster books, story dungeons, boss
 * rewards, spawn schedules and essence exchange rounds. The constructor resolves Name from NameKey
 * and creates every list empty for callers to fill. Runtime state such as IsSpawned and the
 * essence exchange turn and remaining time is set from outside. The methods combine monster book
 * completion into a buff value, apply story dungeon play counts from a server packet, and pick the
 * current essence exchange round.
 */
using UnityEngine;
using System.Collections.Generic;

public class Continent 
{
	public Continent(int nContinentId, int nContinentType, string sName, string sNameKey, float fStartXPosition, float fStartYPosition, float fStartZPosition,
	                 int nEnterRequiredMainChapterId, int nLocationId, int nMinLevel, int nMaxLevel,
	                 int nBossMonsterId, float fSpawnXPosition, float fSpawnYPosition,
	                 float fSpawnZPosition, float fBossMoveRadius, int nRecommendPower, int nBossTargetingInterval, bool bPkEnabled, int nEssenceExchangeResetUnOwnDia)
	{
		ContinentId = nContinentId;
		ContinentType = nContinentType;
		NameKey = sNameKey;
		// The sName argument is not stored; Name comes only from the localized lookup of sNameKey.
		Name = Config.instance.Dic[sNameKey];
		StartXPosition = fStartXPosition;
		StartYPosition = fStartYPosition;
		StartZPosition = fStartZPosition;
		EnterRequiredMainChapterId = nEnterRequiredMainChapterId;
		LocationId = nLocationId;
		MinLevel = nMinLevel;
		MaxLevel = nMaxLevel;
		BossMonsterId = nBossMonsterId;
		SpawnXPosition = fSpawnXPosition;
		SpawnYPosition = fSpawnYPosition;
		SpawnZPosition = fSpawnZPosition;
		BossMoveRadius = fBossMoveRadius;
		RecommendPower = nRecommendPower;
		BossTargetingInterval = nBossTargetingInterval;
		PkEnabled = bPkEnabled;
		EssenceExchangeResetUnOwnDia = nEssenceExchangeResetUnOwnDia;


        // Every list starts empty and has a private setter, so contents are added through the list
        // references rather than replaced.
        RegionList = new List<ContinentRegion>();
        PortalList = new List<Portal>();
        ContinentMonsterList = new List<ContinentMonster>();
        NpcList = new List<Npc>();
        MonsterBookContinentBuffList = new List<MonsterBookContinentBuff>();
        MonsterBookList = new List<MonsterBook>(); 
        StoryDungeonList = new List<StoryDungeon>();
        ContinentBossMonsterAvailableRewardList = new List<ContinentBossMonsterAvailableReward>();
        ContinentBossMonsterSpawnScheduleList = new List<ContinentBossMonsterSpawnSchedule>();

        EssenceExchangeRoundList = new List<EssenceExchangeRound>();

	}


	public int ContinentId
	{
		get;
		private set;
	}

	public int ContinentType
	{
		get ; 
		private set ;
	}

	public string Name
	{
		get;
		private set;
	}

	public string NameKey
	{
		get;
		private set;
	}

    public float StartXPosition
	{
		get;
		private set;
    }

    public float StartYPosition
	{
		get;
		private set;
    }

    public float StartZPosition
	{
		get;
		private set;
    }

    public int EnterRequiredMainChapterId
	{
		get;
		private set;
    }

    public int LocationId
	{
		get;
		private set;
    }

    public int MinLevel
	{
		get;
		private set;
    }

    public int MaxLevel
	{
		get;
		private set;
    }

    public int BossMonsterId
	{
		get;
		private set;
    }

    public float SpawnXPosition
	{
		get;
		private set;
    }

    public float SpawnYPosition
	{
		get;
		private set;
    }

    public float SpawnZPosition
	{
		get;
		private set;
	}

	public float BossMoveRadius
	{
		get;
		private set;
	}

	public int RecommendPower
	{
		get ; 
		private set ;
	}

    public int BossTargetingInterval
	{
		get;
		private set;
	}

    public bool PkEnabled
	{
		get;
		private set;
	}

    public int EssenceExchangeResetUnOwnDia
	{
		get;
		private set;
    }

	public bool IsSpawned
	{
		get;
		set;
	}
    
	public List<ContinentRegion> RegionList
	{
		get;
		private set;
	}

	public List<Portal> PortalList
	{
		get;
		private set;
	}

	public List<ContinentMonster> ContinentMonsterList
	{
		get;
		private set;
	}

    public List<Npc> NpcList
    {
        get;
        private set;
    }

	public List<MonsterBookContinentBuff> MonsterBookContinentBuffList
	{
		get;
		private set;
	}

	public List<MonsterBook> MonsterBookList
	{
		get;
		private set;
	}

	public List<StoryDungeon> StoryDungeonList
	{
		get;
		private set;
	}

    public List<ContinentBossMonsterAvailableReward> ContinentBossMonsterAvailableRewardList
    {
        get;
        private set;
    }

	public List<ContinentBossMonsterSpawnSchedule> ContinentBossMonsterSpawnScheduleList
	{
		get;
		private set;
    }

    public List<EssenceExchangeRound> EssenceExchangeRoundList
	{
		get;
		private set;
	}

	public float EssenceExchangeTurnRemainingTime
	{
		get;
		set;
	}

	public int EssenceExchangeTurn
	{
		get;
		set;
	}
	
	/// <summary>
	/// True when every monster book reports IsEnd. An empty MonsterBookList also counts as ended,
	/// since 0 books matches a count of 0.
	/// </summary>
	public bool IsEnd
	{
		get
		{
			int nEndCnt = 0;
			MonsterBookList.ForEach(a => 
                {
                    if(a.IsEnd)
                        nEndCnt++;
                });

			if (MonsterBookList.Count == nEndCnt)
				return true;

			return false;
		}
	}

	/// <summary>
	/// Adds the continent's completion buff for nAttrId only when IsEnd holds, then always adds
	/// each monster book's own GetBuffValue. For example, with all books ended, a completion buff
	/// of 5 and books giving 2 and 3, the result is 10.
	/// </summary>
	public float GetBuffValue(int nAttrId)
	{
		float fValue = 0f;
		if (IsEnd)
		{
			MonsterBookContinentBuff buff = MonsterBookContinentBuffList.Find(a => a.AttrId == nAttrId);
			if (buff != null)
				fValue = buff.Value;
		}

		MonsterBookList.ForEach(a => fValue += a.GetBuffValue(nAttrId));

		return fValue;
	}

	/// <summary>
	/// For each story dungeon, applies the first packet entry with a matching storyDungeonId.
	/// Dungeons absent from the packet keep their previous count; ResetStoryDungeonCount is what
	/// sets all counts to 0.
	/// </summary>
	public void SetStoryDungeonCount(ClientCommon.PacketData.PDStoryDungeonPlayCount[] playcountList)
	{
		StoryDungeonList.ForEach(a => 
		{ 
			for (int i = 0; i< playcountList.Length; i++)
			{
				if (a.StoryDungeonId == playcountList[i].storyDungeonId)
				{
					a.SetStoryDungeonPlayCount(playcountList[i].count);
					break;
				}
			}
		});
	}

	public void ResetStoryDungeonCount()
	{
		StoryDungeonList.ForEach(a => a.SetStoryDungeonPlayCount(0));
	}

	/// <summary>
	/// After clearing, IsEnd returns true because no books remain, which makes GetBuffValue include
	/// the completion buff.
	/// </summary>
	public void ClearMonsterBookList()
	{
		MonsterBookList.Clear();
	}

    /// <summary>
    /// Clears each round's state through its own method but keeps the rounds in the list.
    /// </summary>
    public void ClearEssenceExchangeRoundList()
    {
        for (int i = 0; i < EssenceExchangeRoundList.Count; i++)
        {
            EssenceExchangeRoundList[i].ClearEssenceExchangeRound();
        }
    }

	/// <summary>
	/// Returns the first round with IsCurrent set. If none is set, it falls back to the first
	/// round, and an empty list makes the index throw ArgumentOutOfRangeException.
	/// </summary>
	public EssenceExchangeRound GetCurrentEssenceExchangeRound()
	{
        for (int i = 0; i < EssenceExchangeRoundList.Count; i++)
        {
            if (EssenceExchangeRoundList[i].IsCurrent)
                return EssenceExchangeRoundList[i];
        }

		// 정상적인 서버라면 일어나지 않음
		return EssenceExchangeRoundList[0];
	}

    /// <summary>
    /// Looks the round up by its Round number, not by list index, and returns null when no round
    /// matches.
    /// </summary>
    public EssenceExchangeRound GetEssenceExchangeRound(int nRound)
    {
        return EssenceExchangeRoundList.Find(a => a.Round == nRound);
    }
}

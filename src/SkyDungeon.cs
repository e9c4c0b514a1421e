/*
 * Describes one sky dungeon and decides whether the selected character may enter it. Name is
 * resolved from Config.instance.Dic at construction, and the reward, obstacle and party lists
 * start empty and are filled through their List references. Enterable reads
 * Config.instance.SelectedPlayCharacter on every access, so its answer follows whichever character
 * is selected at that moment. isOpen is the one value with a public setter.
 */
using System.Collections.Generic;

/// <summary>
/// A sky dungeon: its continent, limits, timing, start point, rewards, obstacles and parties.
/// </summary>
public class SkyDungeon
{
	public SkyDungeon(int nDungeonId, int nContinentId, string sName, string sNameKey, int nRequiredMainQuestId, int nMaxMemberCount, string sSceneName, int nStartDelayTime, int nLimitTime, int nRewardDuration, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, int nLocationId, int nRequiredConsumeFp, int nRequiredMountTier, int nRewardPick2UnOwnDia, int nRewardPick3UnOwnDia, int nRewardPick4UnOwnDia, int nRewardPickAllUnOwnDia)
	{
		DungeonId = nDungeonId;
		ContinentId = nContinentId;
		Name = Config.instance.Dic[sNameKey];
		RequiredMainQuestId = nRequiredMainQuestId;
		SceneName = sSceneName;
		StartDelayTime = nStartDelayTime;
		LimitTime = nLimitTime;
		RewardDuration = nRewardDuration;
		RequiredConsumeFp = nRequiredConsumeFp;
		RequiredMountTier = nRequiredMountTier;
		RewardPick2UnOwnDia = nRewardPick2UnOwnDia;
		RewardPick3UnOwnDia = nRewardPick3UnOwnDia;
		RewardPick4UnOwnDia = nRewardPick4UnOwnDia;
		RewardPickAllUnOwnDia = nRewardPickAllUnOwnDia;
		SkyDungeonAvailableRewardList = new List<SkyDungeonAvailableReward>();
		SkyDungeonObstacleList = new List<SkyDungeonObstacle>();
		DungeonPartyList = new List<DungeonParty>();
	}

	public int DungeonId { get; private set; }
	public int ContinentId { get; private set; }
	public string Name { get; private set; }
	public int RequiredMainQuestId { get; private set; }
	public string SceneName { get; private set; }
	public int StartDelayTime { get; private set; }
	public int LimitTime { get; private set; }
	public int RewardDuration { get; private set; }
	public int RequiredConsumeFp { get; private set; }
	public int RequiredMountTier { get; private set; }
	public int RewardPick2UnOwnDia { get; private set; }
	public int RewardPick3UnOwnDia { get; private set; }
	public int RewardPick4UnOwnDia { get; private set; }
	public int RewardPickAllUnOwnDia { get; private set; }
	public List<SkyDungeonAvailableReward> SkyDungeonAvailableRewardList { get; private set; }
	public List<SkyDungeonObstacle> SkyDungeonObstacleList { get; private set; }
	public List<DungeonParty> DungeonPartyList { get; private set; }
	public bool isOpen { get; set; }

	/// <summary>
	/// Whether the selected hero may enter: its main quest, mount tier and fatigue points.
	/// </summary>
	public bool Enterable
	{
		// Needs Config.instance.SelectedPlayCharacter to be set. All three tests must hold: the
		// main quest must be strictly past RequiredMainQuestId, while mount tier and Fp only need
		// to reach their minimums. With RequiredMainQuestId 10, RequiredMountTier 2 and
		// RequiredConsumeFp 5, a character on quest 10 gets false; on quest 11 with tier 2 and Fp
		// 5 it gets true.
		get
		{
			Character character = Config.instance.SelectedPlayCharacter;
			return character.MainQuestId > RequiredMainQuestId && character.MountTierId >= RequiredMountTier && character.Fp >= RequiredConsumeFp;
		}
	}
}

/// <summary>
/// Holds a story dungeon's fixed data and its play count. The name, entry count and time limit are
/// read from Config.instance at construction, so Config's dictionary and GameConfig must be loaded
/// before any dungeon is built; every other value comes straight from the arguments. The difficulty
/// and obstacle lists start empty and are filled through their getters. PlayCount starts at 0 and
/// changes only through UpdateStoryDungeonCount and SetStoryDungeonPlayCount.
/// </summary>
public class StoryDungeon
{
    public StoryDungeon(int nStoryDungeonId, int nContinentId, string sName, string sNameKey, int nRequiredMainQuestId, string sSceneName, float fStartXPosition, float fStartYPosition, float fStartZPosition, int nLocationId, int nRewardPick2UnOwnDia, int nRewardPick3UnOwnDia, int nRewardPick4UnOwnDia, int nRewardPickAllUnOwnDia)
    {
        StoryDungeonId = nStoryDungeonId;
        ContinentId = nContinentId;
        NameKey = sNameKey;
        // The lookup reads NameKey, which the line above assigns, so that assignment has to come
        // first.
        Name = Config.instance.Dic[NameKey];
        RequiredMainQuestId = nRequiredMainQuestId;
        // EnterCount and LimitTime are shared GameConfig values, so every story dungeon gets the
        // same two numbers rather than values from its arguments.
        EnterCount = Config.instance.GameConfig.StoryDungeonEnterCount;
        LimitTime = Config.instance.GameConfig.StoryDungeonLimitTime;
        SceneName = sSceneName;
        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        LocationId = nLocationId;
        RewardPick2UnOwnDia = nRewardPick2UnOwnDia;
        RewardPick3UnOwnDia = nRewardPick3UnOwnDia;
        RewardPick4UnOwnDia = nRewardPick4UnOwnDia;
        RewardPickAllUnOwnDia = nRewardPickAllUnOwnDia;
        StoryDungeonDifficultyList = new System.Collections.Generic.List<StoryDungeonDifficulty>();
        StoryDungeonObstacleList = new System.Collections.Generic.List<StoryDungeonObstacle>();
    }

    public int StoryDungeonId { get; private set; }
    public int ContinentId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public int RequiredMainQuestId { get; private set; }
    public int EnterCount { get; private set; }
    public int LimitTime { get; private set; }
    public string SceneName { get; private set; }
    public float StartXPosition { get; private set; }
    public float StartYPosition { get; private set; }
    public float StartZPosition { get; private set; }
    public int PlayCount { get; private set; }
    public int LocationId { get; private set; }
    public int RewardPick2UnOwnDia { get; private set; }
    public int RewardPick3UnOwnDia { get; private set; }
    public int RewardPick4UnOwnDia { get; private set; }
    public int RewardPickAllUnOwnDia { get; private set; }
    public System.Collections.Generic.List<StoryDungeonDifficulty> StoryDungeonDifficultyList { get; private set; }
    public System.Collections.Generic.List<StoryDungeonObstacle> StoryDungeonObstacleList { get; private set; }

    /// <summary>
    /// Adds one play, so 2 becomes 3; the result is not compared with EnterCount here.
    /// </summary>
    public void UpdateStoryDungeonCount()
    {
        PlayCount++;
    }

    /// <summary>
    /// Overwrites the count outright with no range check, so a negative value is kept as given.
    /// </summary>
    public void SetStoryDungeonPlayCount(int nCount)
    {
        PlayCount = nCount;
    }

    /// <summary>
    /// Dungeon states the story dungeon UI shows (UpdateDungeonState); monsters added open the play.
    /// </summary>
    public enum State
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 of a State matches no named member.
        /// </summary>
        OPEN = 1,
    }

    /// <summary>
    /// Difficulties (StoryDungeonDifficultyLevel), labelled 1 to 3.
    /// </summary>
    public enum Difficulty
    {
        /// <summary>
        /// This also starts at 1; StoryDungeonDifficulty.Difficulty is a plain int, not this enum.
        /// </summary>
        DIFFICULTY_1 = 1,
    }
}

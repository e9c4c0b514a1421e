/// <summary>
/// Holds one difficulty of a story dungeon with its rewards and the progress made on it. Fixed
/// values come from the arguments. The sweep limit is copied from clear grade 1 in Config at
/// construction. The best play time and clear grade id start at 0 and are updated through the
/// setters.
/// </summary>
public class StoryDungeonDifficulty
{
    public StoryDungeonDifficulty(int nStoryDungeonId, int nDifficulty, int nRecommandPower, int nOwnGold, int nExp, int nMonsterId)
    {
        StoryDungeonId = nStoryDungeonId;
        Difficulty = nDifficulty;
        RecommandPower = nRecommandPower;
        OwnGold = nOwnGold;
        Exp = nExp;
        MonsterId = nMonsterId;
        BestPlayTime = 0;
        // Config.instance.StoryDungeonClearGradeList must hold a grade with id 1 before
        // construction. The int limit is copied once, so later changes to that grade are not
        // reflected here.
        SweepLimitTime = Config.instance.StoryDungeonClearGradeList.Find(a => a.StoryDungeonClearGradeId == 1).PlayTimeLimit;
        StoryDungeonAvailableRewardList = new System.Collections.Generic.List<StoryDungeonAvailableReward>();
    }

    public int StoryDungeonId { get; private set; }
    public int Difficulty { get; private set; }
    public int RecommandPower { get; private set; }
    public int OwnGold { get; private set; }
    public int Exp { get; private set; }
    public float BestPlayTime { get; set; }
    /// <summary>
    /// This stays 0 until SetDungeonClearGradeId is called.
    /// </summary>
    public int StoryDungeonClearGradeId { get; private set; }
    public int SweepLimitTime { get; private set; }
    public int MonsterId { get; private set; }

    public System.Collections.Generic.List<StoryDungeonAvailableReward> StoryDungeonAvailableRewardList
    {
        get;
        private set;
    }

    public void SetDungeonClearGradeId(int id)
    {
        StoryDungeonClearGradeId = id;
    }

    /// <summary>
    /// The parameter is an int, so whole numbers only pass through this method, although
    /// BestPlayTime is a float that also has a public setter.
    /// </summary>
    public void SetBestPlayTime(int nBestPlayTime)
    {
        BestPlayTime = nBestPlayTime;
    }
}

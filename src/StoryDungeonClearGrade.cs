/// <summary>
/// One clear grade: an id, a play-time limit, and gold and experience reward rates, all fixed at
/// construction. StoryDungeonDifficulty reads the grade with id 1 to get its sweep time limit.
/// </summary>
public class StoryDungeonClearGrade
{
    public StoryDungeonClearGrade(int nStoryDungeonClearGradeId, int nPlayTimeLimit, int nGoldRewardRate, int nExpRewardRate)
    {
        StoryDungeonClearGradeId = nStoryDungeonClearGradeId;
        PlayTimeLimit = nPlayTimeLimit;
        GoldRewardRate = nGoldRewardRate;
        ExpRewardRate = nExpRewardRate;
    }

    public int StoryDungeonClearGradeId { get; private set; }
    public int PlayTimeLimit { get; private set; }
    public int GoldRewardRate { get; private set; }
    public int ExpRewardRate { get; private set; }
}

/// <summary>
/// A clear grade of the sky dungeons: the time it asks for and its reward factors.
/// </summary>
public class SkyDungeonClearGrade
{
	public SkyDungeonClearGrade(int nClearGradeId, int nPlayTimeLimit, float fGoldRewardFactor, float fExpRewardFactor)
	{
	}
}

/// <summary>
/// A clear grade of the experience dungeon: the time it asks for and its experience rate.
/// </summary>
public class ExpDungeonClearGrade
{
	public ExpDungeonClearGrade(int nExpDungeonClearGradeId, int nPlayTimeLimit, int nExpRewardRate)
	{
	}
}

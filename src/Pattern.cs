/// <summary>
/// A pattern (pet looting pattern): its range, time and grade.
/// </summary>
public class Pattern
{
	public Pattern(int nPatternId, string sName, string sNameKey, string sDescription, string sDescriptionKey, float fLootingRange, float fDuration, int nGrade)
	{
		PatternId = nPatternId;
		Name = Config.instance.Dic[sNameKey];
		Description = Config.instance.Dic[sDescriptionKey];
		Grade = nGrade;
	}

	public int PatternId { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public int Grade { get; private set; }
}

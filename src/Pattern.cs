/// <summary>
/// A pattern (pet looting pattern): its range, time and grade.
/// </summary>
public class Pattern
{
	public Pattern(int nPatternId, string sName, string sNameKey, string sDescription, string sDescriptionKey, float fLootingRange, float fDuration, int nGrade)
	{
		PatternId = nPatternId;
		Name = Config.instance.Dic[sNameKey];
		NameKey = sNameKey;
		Description = Config.instance.Dic[sDescriptionKey];
		DescriptionKey = sDescriptionKey;
		LootingRange = fLootingRange;
		Duration = fDuration;
		Grade = nGrade;
	}

	public int PatternId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public string Description { get; private set; }
	public string DescriptionKey { get; private set; }
	public float LootingRange { get; private set; }
	public float Duration { get; private set; }
	public int Grade { get; private set; }
}

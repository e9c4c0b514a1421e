/// <summary>
/// Immutable record of level, entry id and integer value, each set once by the constructor.
/// </summary>
public class HeroLevelGrowthEntry
{
	#region Properties

	public int Level { get; private set; }

	public int EntryId { get; private set; }

	public int Value { get; private set; }

	#endregion

	#region Constructors

	public HeroLevelGrowthEntry(int nLevel, int nEntryId, int nValue)
	{
		Level = nLevel;
		EntryId = nEntryId;
		Value = nValue;
	}

	#endregion
}

/// <summary>
/// Immutable record of a level, an entry id and an integer value, all fixed by the constructor.
/// </summary>
public class HeroLevelDeadTipHighLevelEntry
{
	#region Properties

	public int Level { get; private set; }

	public int EntryId { get; private set; }

	public int Value { get; private set; }

	#endregion

	#region Constructors

	public HeroLevelDeadTipHighLevelEntry(int nLevel, int nEntryId, int nValue)
	{
		Level = nLevel;
		EntryId = nEntryId;
		Value = nValue;
	}

	#endregion
}

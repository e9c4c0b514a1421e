/// <summary>
/// A tip entry with three display names, each resolved from its key in Config.instance.Dic, and an
/// IsDiaplayed flag that starts false.
/// </summary>
public class DeadTipHighLevelEntry
{
	public DeadTipHighLevelEntry(int nEntryId, string sName, string sNameKey, string sCurrentName, string sCurrentNameKey, string sRecommendName, string sRecommendNameKey)
	{
		this.EntryId = nEntryId;
		this.Name = sName;
		this.NameKey = sNameKey;
		// Each passed name is replaced by the dictionary text for its key, so the table must be
		// loaded before construction; the same step repeats for the current and recommended names.
		this.Name = Config.instance.Dic[NameKey];
		this.CurrentName = sCurrentName;
		this.CurrentNameKey = sCurrentNameKey;
		this.CurrentName = Config.instance.Dic[CurrentNameKey];
		this.RecommendName = sRecommendName;
		this.RecommendNameKey = sRecommendNameKey;
		this.RecommendName = Config.instance.Dic[RecommendNameKey];
		this.IsDiaplayed = false;
	}
	
	public int EntryId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public string CurrentName { get; private set; }
	public string CurrentNameKey { get; private set; }
	public string RecommendName { get; private set; }
	public string RecommendNameKey { get; private set; }
	public bool IsDiaplayed { get; set; }
}

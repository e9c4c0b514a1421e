/// <summary>
/// A tip entry shown for a level range, with a menu requirement, display order, repeat count, icon
/// and localized name.
/// </summary>
public class DeadTipLowLevelEntry
{
	public DeadTipLowLevelEntry(int nEntryId, string sName, string sNameKey, int nMinLevel, int nMaxLevel, int nRequiredMenuActivationNo, int nDisplaySeq, int nRepeatCount, string sIconName)
	{
		this.EntryId = nEntryId;
		this.Name = sName;
		this.NameKey = sNameKey;
		// The passed name is replaced by the text Config.instance.Dic holds for the key.
		this.Name = Config.instance.Dic[NameKey];
		this.MinLevel = nMinLevel;
		this.MaxLevel = nMaxLevel;
		this.RequiredMenuActivationNo = nRequiredMenuActivationNo;
		this.DisplaySeq = nDisplaySeq;
		this.RepeatCount = nRepeatCount;
		this.IconName = sIconName;
		this.CurrentCount = 0;
	}
	
	public int EntryId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public int MinLevel { get; private set; }
	public int MaxLevel { get; private set; }
	public int RequiredMenuActivationNo { get; private set; }
	public int DisplaySeq { get; private set; }
	public int RepeatCount { get; private set; }
	public string IconName { get; private set; }
	/// <summary>
	/// Starts at 0 and is the only property that can change after construction.
	/// </summary>
	public int CurrentCount { get; set; }
}

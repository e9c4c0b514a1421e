/// <summary>
/// A pvp mode.
/// </summary>
public class PvpMode
{
	/// <summary>
	/// Name and Description are both looked up in Config.instance.Dic by their keys, so both keys
	/// must be present there.
	/// </summary>
	public PvpMode(int nPvpModeId, string sName, string sNameKey, string sDescription, string sDescriptionKey)
	{
		PvpModeId = nPvpModeId;
		Name = Config.instance.Dic[sNameKey];
		Description = Config.instance.Dic[sDescriptionKey];
	}

	public int PvpModeId { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
}

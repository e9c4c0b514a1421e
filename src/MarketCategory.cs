public class MarketCategory
{
	public MarketCategory(int nCategoryId, int nDepth, int nGroup, string sName, string sNameKey, int nSubCategoryGroup)
	{
		CategoryId = nCategoryId;
		Depth = nDepth;
		Group = nGroup;
		NameKey = sNameKey;
		// The localized name replaces sName, and a missing key throws.
		Name = Config.instance.Dic[sNameKey];
		SubCategoryGroup = nSubCategoryGroup;
	}

	public int CategoryId { get; private set; }
	public int Depth { get; private set; }
	public int Group { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public int SubCategoryGroup { get; private set; }
}

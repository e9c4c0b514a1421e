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

	/// <summary>
	/// Category groups (Group, SubCategoryGroup) by number.
	/// </summary>
	public enum GROUP_ID
	{
		GROUP_1 = 1,
		GROUP_2 = 2,
		GROUP_3 = 3,
		GROUP_4 = 4,
		GROUP_5 = 5,
		GROUP_8 = 8,
	}

	/// <summary>
	/// Categories the exchange shop hides; the game data names neither, so they match no category (0 is "all").
	/// </summary>
	public enum CATEGORY_ID
	{
		BEADSTONE = 0,
		OTHER_ACCESSORY = 0,
	}
}

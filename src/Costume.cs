/// <summary>
/// Describes a costume with its localized name and description, the CostumeType matching its type
/// number, and the levels it can reach. The type is looked up once in
/// Config.instance.CostumeTypeList while constructing, so that list must already be filled.
/// CostumeLevelList starts empty and is filled afterwards.
/// </summary>
public class Costume
{
	public Costume(int nCostumeId, int nType, string sName, string sNameKey, string sDescription, string sDescriptionKey, int nHeroId)
	{
		this.CostumeId = nCostumeId;
		this.Type = nType;
		this.Name = sName;
		this.NameKey = sNameKey;
		// Replaces the passed name with the text Config.instance.Dic holds for the key; the same
		// happens to the description below.
		this.Name = Config.instance.Dic[this.NameKey];
		this.Description = sDescription;
		this.DescriptionKey = sDescriptionKey;
		this.Description = Config.instance.Dic[sDescriptionKey];
		this.HeroId = nHeroId;
		this.CostumeType = Config.instance.CostumeTypeList.Find((CostumeType costumeType) => {
			return costumeType.Type == nType;
		});
		this.CostumeLevelList = new System.Collections.Generic.List<CostumeLevel>();
	}
	
	public int CostumeId { get; private set; }
	public int Type { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public string Description { get; private set; }
	public string DescriptionKey { get; private set; }
	public int HeroId { get; private set; }
	public CostumeType CostumeType { get; private set; }
	public System.Collections.Generic.List<CostumeLevel> CostumeLevelList { get; private set; }
	
	/// <summary>
	/// Scans every level and returns the highest; with levels 1, 3, 2 it returns 3, and with an
	/// empty list it returns -1.
	/// </summary>
	public int GetMaxLevel()
	{
		int nMaxLevel = -1;
		for (int i = 0; i < this.CostumeLevelList.Count; i++)
		{
			if (nMaxLevel < this.CostumeLevelList[i].Level)
				nMaxLevel = this.CostumeLevelList[i].Level;
		}
		return nMaxLevel;
	}
}

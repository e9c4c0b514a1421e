/// <summary>
/// Describes one monster placed on a continent, with its X, Y and Z position, level and type, and a
/// display name resolved from a text key.
/// </summary>
public class ContinentMonster
{
	public ContinentMonster(int nContinentId, int nMonsterCharacterId, float fXPosition, float fYPosition, float fZPosition, string sName, string sNameKey, int nLevel, int nType)
	{
		this.ContinentId = nContinentId;
		this.MonsterCharacterId = nMonsterCharacterId;
		this.XPosition = fXPosition;
		this.YPosition = fYPosition;
		this.ZPosition = fZPosition;
		// The name comes from Config.instance.Dic by sNameKey, so that table must be loaded before
		// construction; the sName argument is not stored.
		this.Name = Config.instance.Dic[sNameKey];
        this.NameKey = sNameKey;
		this.Level = nLevel;
        this.Type = nType;
	}
	
	public int ContinentId { get; private set; }
	public int MonsterCharacterId { get; private set; }
	public float XPosition { get; private set; }
	public float YPosition { get; private set; }
	public float ZPosition { get; private set; }
	public string Name { get; private set; }
    public string NameKey { get; private set; }
	public int Level { get; private set; }
    public int Type { get; private set; }
}

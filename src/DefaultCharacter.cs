/// <summary>
/// Holds a default playable character's base stats, attack and hit ranges, face list, and localized
/// name and description.
/// </summary>
public class DefaultCharacter
{
	public DefaultCharacter(int nCharacterId, string sName, string sNameKey, string sDescription, string sDescriptionKey,
		float fAttackRange, float fHitRange,
		int nStatStrength, int nStatAgility, int nStatHealth, int nStatIntelligence)
	{
		this.CharacterId = nCharacterId;
		this.Name = sName;
		this.NameKey = sNameKey;
		this.Description = sDescription;
		this.DescriptionKey = sDescriptionKey;
		this.AttackRange = fAttackRange;
		this.HitRange = fHitRange;
		this.StatStrength = nStatStrength;
		this.StatAgility = nStatAgility;
		this.StatHealth = nStatHealth;
		this.StatIntelligence = nStatIntelligence;
		// Empty at first; the public setter also lets the whole list be replaced.
		this.FaceList = new System.Collections.Generic.List<Face>();

		// Runs after NameKey and DescriptionKey are assigned, because the lookups read those
		// properties; moved above them, the keys would still be null. The passed name and
		// description are overwritten.
		this.Name = Config.instance.Dic[this.NameKey];
		this.Description = Config.instance.Dic[this.DescriptionKey];
	}
	
	public int CharacterId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public string Description { get; private set; }
	public string DescriptionKey { get; private set; }
	public float AttackRange { get; private set; }
	public float HitRange { get; private set; }
	public int StatStrength { get; private set; }
	public int StatAgility { get; private set; }
	public int StatHealth { get; private set; }
	public int StatIntelligence { get; private set; }
	public System.Collections.Generic.List<Face> FaceList { get; set; }
}

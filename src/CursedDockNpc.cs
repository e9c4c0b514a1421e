/// <summary>
/// Stats of the NPC in the Cursed Dock (level, HP, defenses, dodge and move speed), with a display
/// name resolved from its key.
/// </summary>
public class CursedDockNpc
{
	public CursedDockNpc(string sName, string sNameKey, int nLevel, int nMaxHp,
		int nPhysicalDefense, int nMagicalDefense, int nDodge, float fMoveSpeed)
	{
		this.Name = sName;
        this.NameKey = sNameKey;
		// Replaces sName with the text Config.instance.Dic holds for sNameKey, so that table must
		// be loaded first.
		this.Name = Config.instance.Dic[sNameKey];
		this.Level = nLevel;
		this.MaxHp = nMaxHp;
		this.PhysicalDefense = nPhysicalDefense;
		this.MagicalDefense = nMagicalDefense;
		this.Dodge = nDodge;
		this.MoveSpeed = fMoveSpeed;
	}
	
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public int Level { get; private set; }
	public int MaxHp { get; private set; }
	public int PhysicalDefense { get; private set; }
	public int MagicalDefense { get; private set; }
	public int Dodge { get; private set; }
	public float MoveSpeed { get; private set; }
}

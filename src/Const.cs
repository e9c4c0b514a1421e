/// <summary>
/// Attribute ids under the names the quest equipment and making popups use.
/// </summary>
public static class Const
{
	/// <summary>
	/// Each id is the int value of an Attribute member, so popups can compare these ints with enum
	/// values cast to int and get the same result; renumbering the enum moves these ids with it.
	/// </summary>
	public const int ATTR_STR = (int)Attribute.Strength;
	/// <summary>
	/// ATTR_DEX holds Agility, and ATTR_CON below holds Stamina; the short names do not follow the
	/// enum names.
	/// </summary>
	public const int ATTR_DEX = (int)Attribute.Agility;
	public const int ATTR_INT = (int)Attribute.Intelligence;
	public const int ATTR_CON = (int)Attribute.Stamina;
	public const int ATTR_HP = (int)Attribute.MaxHp;
	public const int ATTR_MP = (int)Attribute.MaxMp;
	/// <summary>
	/// The INTER names map to the magical members, e.g. ATTR_INTER is MagicalOffense and
	/// ATTR_INTER_DEF is MagicalDefense.
	/// </summary>
	public const int ATTR_PHY = (int)Attribute.PhysicalOffense;
	public const int ATTR_INTER = (int)Attribute.MagicalOffense;
	public const int ATTR_DEF = (int)Attribute.PhysicalDefense;
	public const int ATTR_INTER_DEF = (int)Attribute.MagicalDefense;
	public const int ATTR_HIT = (int)Attribute.Accuracy;
	public const int ATTR_Dodge = (int)Attribute.Dodge;
	public const int ATTR_CRITICAL = (int)Attribute.Critical;
	public const int ATTR_BLOCK = (int)Attribute.Block;
	public const int ATTR_ATTACK_SPEED = (int)Attribute.AttackSpeed;
	public const int ATTR_MOVE_SPEED = (int)Attribute.MoveSpeed;
	/// <summary>
	/// The _AMP ids map to the enum's separate Amp members, not to the flat ids above.
	/// </summary>
	public const int ATTR_PHY_AMP = (int)Attribute.PhysicalOffenseAmp;
	public const int ATTR_INTER_AMP = (int)Attribute.MagicalOffenseAmp;
	public const int ATTR_HP_AMP = (int)Attribute.HpAmp;
	public const int ATTR_MP_AMP = (int)Attribute.MpAmp;
	/// <summary>
	/// Regeneration comes in two kinds of id, per second and per hit, for both HP and MP.
	/// </summary>
	public const int ATTR_HP_PER_SECOND = (int)Attribute.HpPerSecond;
	public const int ATTR_MP_PER_SECOND = (int)Attribute.MpPerSecond;
	public const int ATTR_HP_PER_HIT = (int)Attribute.HpPerHit;
	public const int ATTR_MP_PER_HIT = (int)Attribute.MpPerHit;
	public const int ATTR_ADD_DAMAGE = (int)Attribute.AddDamage;
	public const int ATTR_DAM_REDUCE = (int)Attribute.DamageReduction;
	public const int ATTR_DAM_REFLECT = (int)Attribute.DamageReflex;
	public const int ATTR_ALL_STAT = (int)Attribute.AllStat;
	public const int ATTR_DEF_AMP = (int)Attribute.PhysicalDefenseAmp;
	public const int ATTR_INTER_DEF_AMP = (int)Attribute.MagicalDefenseAmp;
}

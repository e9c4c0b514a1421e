/// <summary>
/// Attribute ids by the names the constellation page shows them under.
/// </summary>
public enum AttrIdx
{
	HeroMaxHPInc = Attribute.MaxHp,
	HeroGaugeMax = Attribute.MaxMp,
	AttackDmg = Attribute.PhysicalOffense,
	MagicDmg = Attribute.MagicalOffense,
	PhyDef = Attribute.PhysicalDefense,
	CriticalDmg = Attribute.Critical,
	HeroHPRegen = Attribute.HpPerSecond,
}

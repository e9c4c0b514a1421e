/// <summary>
/// The money buffs' attributes as the dungeon screen checks them: the gold boost is the buff on
/// the gold monsters' gold.
/// </summary>
public enum HeroAttributeType
{
	GoldBoost = ATTRIBUTES.GOLD_BATTLE_MONSTER_GOLD,
	DiaBoost = 111,
}

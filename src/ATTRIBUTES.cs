/// <summary>
/// Attribute ids of the buffs that are not hero stats: the elixirs and the money buffs. They
/// follow the hero attributes (Attribute).
/// </summary>
public enum ATTRIBUTES
{
	GROW_UP_HERO_ATTACK = 101,
	GROW_UP_HERO_HP = 102,
	GROW_UP_HERO_ARMOR = 103,
	GROW_UP_HERO_EXP = 104,
	FORCE_SESSION_DROP = 105,
	GOLD_BATTLE_MONSTER_GOLD = 106,
	GOLD_BATTLE_MONSTER_EXP = 107,
	GOLD_DUNGEON_PARTY_DROP = 108,
	GOLD_DUNGEON_PARTY_DROP_RATE = 109,
	DIMENSION_DUNGEON_CONTINUOUS_DAMAGE = 110,
}

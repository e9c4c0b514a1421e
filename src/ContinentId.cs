/// <summary>
/// Continent ids of the dungeons a main quest can send the hero to.
/// </summary>
public enum ContinentId
{
	TRADE_SHIP = 102,
	MainQuest = TRADE_SHIP,
}

/// <summary>
/// Continent ids of the dungeons a main quest can send the hero to.
/// </summary>
public enum ContinentID
{
	DUNGEON_ANKOUTOMB = 101,
}

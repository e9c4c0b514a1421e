namespace ClientCommon
{
	/// <summary>Server event names (key 0 of a server event), as the dungeon controllers register their handlers.</summary>
	public enum ServerEventName : short
	{
		ArenaStatueChangeEvent = 15,
		ExpDungeonExit = 27,
		CursedDockBattleStartEvent = 43,
		CursedDockClearEvent = 44,
		CursedDockExitEvent = 45,
		CursedDockFailEvent = 46,
		CursedDockNpcHitEvent = 47,
		CursedDockNpcMoveEvent = 48,
		CursedDockPlayStartEvent = 49,
		ExpDungeonClear = 61,
		ExpDungeonFail = 62,
		ExpDungeonWaveStart = 63,
		FIELD_OF_HONOR_DEFEAT = 64,
		FIELD_OF_HONOR_VICTORY = 65,
		GoldDungeonClearEvent = 71,
		GoldDungeonExitEvent = 72,
		GoldDungeonFailEvent = 73,
		GoldDungeonWaveStartEvent = 74,
		GuildBattlefieldStatueChangeEvent = 82,
		SkyDungeonBossBattleStart = 176,
		SkyDungeonClear = 177,
		SkyDungeonExit = 178,
		SkyDungeonFail = 179,
		SkyDungeonPlayStart = 180,
	}
}

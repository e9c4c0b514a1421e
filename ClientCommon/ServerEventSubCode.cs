/*
 * Gives names to server event numbers as a short-backed enum, grouped by content in ascending
 * order. A handler's sub-code matches only on the exact number, so members must keep their values.
 * Casting a number with no member to this enum still succeeds, but the result has no name.
 */
namespace ClientCommon
{
	/// <summary>Server event names (key 0 of a server event), as some dungeon controllers register their handlers.</summary>
	public enum ServerEventSubCode : short
	{
		ABYSS_TOWER_CLEAR = 1,
		ABYSS_TOWER_FAIL = 2,
		ABYSS_TOWER_START = 3,
		ACTUAL_TRAINING_DATE_CHANGE = 4,
		ACTUAL_TRAINING_EXIT = 5,
		ANKOU_TOMB_CLEAR = 6,
		ANKOU_TOMB_DROP_OBJECT_ACQUIRED = 7,
		ANKOU_TOMB_EXIT = 8,
		ANKOU_TOMB_FAIL = 9,
		ANKOU_TOMB_POINT_ACQUISITION = 10,
		ANKOU_TOMB_START = 11,
		ANKOU_TOMB_WAVE_START = 12,
		GouthanMineMineralAdd = 75,
		GouthanMineMiningComplete = 76,
		GouthanMineMiningStart = 77,
		SecretChamberAllPortalExploredEvent = 168,
		SecretChamberClearEvent = 169,
		SecretChamberExitEvent = 170,
		SecretChamberFailEvent = 171,
		SecretChamberMonsterDeadEvent = 172,
		SecretChamberPlayStartEvent = 173,
		SecretChamberPortalExploredEvent = 174,
		TEAMBATTLEFIELD_BATTLESTART = 188,
		TEAMBATTLEFIELD_COMPLETE = 189,
		TEAMBATTLEFIELD_MEMBER_POINT_CHANGED = 190,
		TEAMBATTLEFIELD_START = 191,
	}
}

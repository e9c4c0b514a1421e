/*
 * Short enum that re-exposes ClientCommandName members under the names used for reply handlers.
 * Each value is a checked compile-time cast, so a source number outside the short range stops the
 * build, and two members may share a value without error.
 */
namespace ClientCommon
{
	/// <summary>Command names the in-game controller registers its reply handlers under.</summary>
	public enum GameSO : short
	{
		CursedDockRewardPick = (short)ClientCommandName.CLIENT_COMMAND_CURSEDDOCK_REWARD_PICK,
		CursedDockRewardPickAll = (short)ClientCommandName.CLIENT_COMMAND_CURSEDDOCK_REWARD_PICK_ALL,
		StoryDungeonClearRewardPick = (short)ClientCommandName.STORY_DUNGEON_CLEAR_REWARD_PICK,
		/// <summary>
		/// Several members are renamed on the way: TeleportOther reads _TeleportOtherContinent,
		/// EnterTown reads GAME_LOGIN and LogOut reads HeroLogout, so search by the source name on
		/// the right.
		/// </summary>
		TeleportOther = (short)ClientCommandName._TeleportOtherContinent,
		TeleportSame = (short)ClientCommandName.TELEPORT_SAME,
		CompleteLanding = (short)ClientCommandName._CompleteLanding,
		CompleteTakeOff = (short)ClientCommandName._CompleteTakeOff,
		DiaInstantRevival = (short)ClientCommandName._DiaInstantRevival,
		EnterPrevPlace = (short)ClientCommandName._EnterPrevPlace,
		EnterTown = (short)ClientCommandName.GAME_LOGIN,
		ExpDungeonClearRewardPick = (short)ClientCommandName.EXP_DUNGEON_CLEAR_REWARD_PICK,
		ExpDungeonClearRewardPickAll = (short)ClientCommandName.EXP_DUNGEON_CLEAR_REWARD_PICK_ALL,
		FallenCityRewardPick = (short)ClientCommandName.FALLEN_CITY_REWARD_PICK,
		FallenCityRewardPickAll = (short)ClientCommandName.FALLEN_CITY_REWARD_PICK_ALL,
		/// <summary>
		/// HeroInstantRevival maps to _InstantRevival, which is separate from the dia and revival
		/// stone revivals.
		/// </summary>
		HeroInstantRevival = (short)ClientCommandName._InstantRevival,
		LogOut = (short)ClientCommandName.HeroLogout,
		MonsterTeleport = (short)ClientCommandName._MonsterTeleport,
		RevivalStoneInstantRevival = (short)ClientCommandName._RevivalStoneInstantRevival,
		RidePet = (short)ClientCommandName._RidePet,
		SkyDungeonClearRewardPick = (short)ClientCommandName.SKY_DUNGEON_REWARD_PICK,
		SkyDungeonClearRewardPickAll = (short)ClientCommandName.SKY_DUNGEON_REWARD_PICK_ALL,
		StartLanding = (short)ClientCommandName._StartLanding,
		StartTakeOff = (short)ClientCommandName._StartTakeOff,
		StartTakeOffMotion = (short)ClientCommandName._StartTakeOffMotion,
		StoryDungeonClearRewardPickAll = (short)ClientCommandName.STORY_DUNGEON_CLEAR_REWARD_PICK_ALL,
		UnRidePet = (short)ClientCommandName._UnRidePet,
	}
}

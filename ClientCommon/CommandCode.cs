/*
 * Gives short-typed names to command numbers, most taken from ClientCommandName so the two stay in
 * step. Each value is a compile-time constant: casting a ClientCommandName member outside the
 * short range stops the build, and two members may share a number without error.
 */
namespace ClientCommon
{
	/// <summary>Command names some handlers give as their code.</summary>
	public enum CommandCode : short
	{
		DISASSEMBLE_GEAR = (short)ClientCommandName.DisassembleGear,
		DISASSEMBLE_PET = (short)ClientCommandName.DisassemblePet,
		DISASSEMBLE_PET_DIA = (short)ClientCommandName.DisassemblePetDia,
		DIVIDE_INVENTORY_ITEM = (short)ClientCommandName.DivideInventoryItem,
		DUNGEONKING_EVENT_REWARD_RECEIVE = (short)ClientCommandName.DungeonKingEventRewardReceive,
		/// <summary>
		/// Unlike its neighbours, this is a fixed literal, so renumbering ClientCommandName never
		/// changes it.
		/// </summary>
		EQUIP_MOUNT = 61,
		ENCHANT_GEAR = (short)ClientCommandName.EnchantGear,
		ENCHANT_MOUNT = (short)ClientCommandName.EnchantMount,
		END_TRAINING = (short)ClientCommandName.EndTraining,
		EQUIP_GEAR = (short)ClientCommandName.EquipGear,
		EQUIP_PET = (short)ClientCommandName.EquipPet,
		EQUIP_SKILL = (short)ClientCommandName.EquipSkill,
		ESSENCEEXCHANGE_CONTINENT_INIT = (short)ClientCommandName.EssenceExchangeContinentInit,
		ESSENCEEXCHANGE_NEXT_ROUND = (short)ClientCommandName.EssenceExchangeNextRound,
		ESSENCEEXCHANGE_ROUND_REWARD_RECEIVE = (short)ClientCommandName.EssenceExchangeRoundRewardReceive,
		ESSENCEEXCHANGE_SUBMIT = (short)ClientCommandName.EssenceExchangeSubmit,
		EVOLVE_MOUNT = (short)ClientCommandName.EvolveMount,
		EXP_DUNGEON_INFO = (short)ClientCommandName.ExpDungeonInfo,
		EXTEND_INVENTORY_SLOT = (short)ClientCommandName.ExtendInventorySlot,
		EXTEND_WAREHOUSE_SLOT = (short)ClientCommandName.ExtendWarehouseSlot,
		/// <summary>
		/// The source members differ in naming style (FIELD_OF_HONOR_ABANDON beside
		/// FieldOfHonorChallenge), so find each source by its exact name rather than by pattern.
		/// </summary>
		FIELDOFHONOR_ABANDON = (short)ClientCommandName.FIELD_OF_HONOR_ABANDON,
		FIELDOFHONOR_EXIT = (short)ClientCommandName.FIELD_OF_HONOR_EXIT,
		FIELDOFHONOR_BATTLE_RECORD_LIST = (short)ClientCommandName.FieldOfHonorBattleRecordList,
		FIELDOFHONOR_CHALLENGE = (short)ClientCommandName.FieldOfHonorChallenge,
		FIELDOFHONOR_MATCHING_RANKER_LIST = (short)ClientCommandName.FieldOfHonorMatchingRankerList,
		FIELDOFHONOR_RANKING_REWARD_RECEIVE = (short)ClientCommandName.FieldOfHonorRankingRewardReceive,
		FIELDOFHONOR_RANKINGS = (short)ClientCommandName.FieldOfHonorRankings,
	}
}

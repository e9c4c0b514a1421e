/*
 * Byte constants for party, pet and pick commands, mostly cast from ClientCommandName; the
 * constant casts are checked by the compiler, so a source number above 255 stops the build.
 */
namespace ClientCommon
{
	/// <summary>Command names the party and pick handlers give as their code.</summary>
	public static class Operations
	{
		/// <summary>
		/// As consts, these values are compiled into their callers, so changing a source number
		/// means dependent assemblies must be rebuilt.
		/// </summary>
		public const byte PartyChangeMaster = (byte)ClientCommandName.PartyChangeMaster;
		public const byte PartyCreate = (byte)ClientCommandName.PartyCreate;
		public const byte PartyDungeonAdvertise = (byte)ClientCommandName.PartyDungeonAdvertise;
		public const byte PartyDungeonBanishMember = (byte)ClientCommandName.PartyDungeonBanishMember;
		public const byte PartyDungeonChangeMaster = (byte)ClientCommandName.PartyDungeonChangeMaster;
		public const byte PartyDungeonMemberChangeReady = (byte)ClientCommandName.PartyDungeonMemberChangeReady;
		public const byte PartyExit = (byte)ClientCommandName.PartyExit;
		public const byte PartyInvitationAccept = (byte)ClientCommandName.PartyInvitationAccept;
		/// <summary>
		/// PartyInvitationReject here is a command number; GameEvent holds a separate
		/// PartyInvitationReject event number.
		/// </summary>
		public const byte PartyInvitationReject = (byte)ClientCommandName.PartyInvitationReject;
		public const byte PartyInvite = (byte)ClientCommandName.PartyInvite;
		public const byte PartyMyParty = (byte)ClientCommandName.PartyMyParty;
		public const byte PartyReject = (byte)ClientCommandName.PartyReject;
		public const byte PartySettingChange = (byte)ClientCommandName.PartySettingChange;
		public const byte PartySurroundingPartyList = (byte)ClientCommandName.PartySurroundingPartyList;
		public const byte PartySurroundingUserList = (byte)ClientCommandName.PartySurroundingUserList;
		public const byte PetDetailMarketProduct = (byte)ClientCommandName.PetDetailMarketProduct;
		/// <summary>
		/// PetExtendSlot is a fixed literal, so renumbering ClientCommandName leaves it unchanged
		/// while every other member here follows the enum.
		/// </summary>
		public const byte PetExtendSlot = 153;
		public const byte PickCostume = (byte)ClientCommandName.PickCostume;
		public const byte PickPet = (byte)ClientCommandName.PickPet;
		public const byte PickPetWarehouseWithdraw = (byte)ClientCommandName.PickPetWarehouseWithdraw;
	}
}

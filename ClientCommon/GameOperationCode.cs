/*
 * Narrows selected ClientCommandName members to byte constants so handlers can use them as
 * one-byte codes. Each cast happens in a constant expression, so the compiler checks it: a source
 * member numbered above 255 or below 0 stops the build rather than wrapping.
 */
namespace ClientCommon
{
	/// <summary>Command names some handlers give as their code.</summary>
	public static class GameOperationCode
	{
		/// <summary>
		/// Each value follows its ClientCommandName member, so renumbering that enum changes these
		/// codes with no edit here; because they are const, other assemblies keep the old number
		/// until they are rebuilt.
		/// </summary>
		public const byte GuildProductBuy = (byte)ClientCommandName.GuildProductBuy;
		public const byte GuildProductList = (byte)ClientCommandName.GuildProductList;
		public const byte GuildRequestApplyUserList = (byte)ClientCommandName.GuildRequestApplyUserList;
		public const byte GuildRequestGuildInviteList = (byte)ClientCommandName.GuildRequestGuildInviteList;
		public const byte GuildRequestGuildList = (byte)ClientCommandName.GuildRequestGuildList;
		public const byte GuildRequestGuildMemberList = (byte)ClientCommandName.GuildRequestGuildMemberList;
		public const byte GuildSearchByName = (byte)ClientCommandName.GuildSearchByName;
		/// <summary>
		/// HPPotionSetting reads from HpPotionSetting, and the casing differs between the two
		/// names.
		/// </summary>
		public const byte HPPotionSetting = (byte)ClientCommandName.HpPotionSetting;
		public const byte IdentifyGear = (byte)ClientCommandName.IdentifyGear;
		public const byte InheritGearAttrEnchantLevel = (byte)ClientCommandName.InheritGearAttrEnchantLevel;
		/// <summary>
		/// The byDia variants map to their own ClientCommandName members, not to the plain ones
		/// above them.
		/// </summary>
		public const byte InheritGearAttrEnchantLevelbyDia = (byte)ClientCommandName.InheritGearAttrEnchantLevelbyDia;
		public const byte InheritGearEnchantLevel = (byte)ClientCommandName.InheritGearEnchantLevel;
		public const byte InheritGearEnchantLevelbyDia = (byte)ClientCommandName.InheritGearEnchantLevelbyDia;
		public const byte InheritGearRune = (byte)ClientCommandName.InheritGearRune;
		public const byte InheritGearRunebyDia = (byte)ClientCommandName.InheritGearRunebyDia;
		public const byte InitStat = (byte)ClientCommandName.InitStat;
		public const byte LastTaskInfo = (byte)ClientCommandName.LastTaskInfo;
		public const byte LastTaskRewardDiaAccomplished = (byte)ClientCommandName.LastTaskRewardDiaAccomplished;
		public const byte LastTaskRewardGoldAccomplished = (byte)ClientCommandName.LastTaskRewardGoldAccomplished;
		public const byte LevelRankings = (byte)ClientCommandName.LevelRankings;
		public const byte LevelUpMasterEventEntryRewardReceive = (byte)ClientCommandName.LevelUpMasterEventEntryRewardReceive;
		public const byte LevelUpMasterEventInfo = (byte)ClientCommandName.LevelUpMasterEventInfo;
		public const byte LevelUpPackageEvent2RewardReceive = (byte)ClientCommandName.LevelUpPackageEvent2RewardReceive;
		public const byte LevelUpPackageEvent3RewardReceive = (byte)ClientCommandName.LevelUpPackageEvent3RewardReceive;
	}
}

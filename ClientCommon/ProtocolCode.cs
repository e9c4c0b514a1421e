/*
 * Groups the trade, team battlefield, super cashback and teleport codes in three nested classes:
 * byte operation codes cast from ClientCommandName, byte event codes given as literals, and short
 * return codes.
 */
namespace ClientCommon
{
	/// <summary>Command and event names the trade and team battlefield handlers give as their code, and their reply result codes (0 is success).</summary>
	public static class ProtocolCode
	{
		/// <summary>
		/// Each value is its ClientCommandName member cast to byte, so it moves with the enum and
		/// must fit 0 to 255 to compile.
		/// </summary>
		public static class OperationCode
		{
			public const byte SuperCashbackEventInfo = (byte)ClientCommandName.SuperCashbackEventInfo;
			public const byte SuperCashbackEventRewardReceive = (byte)ClientCommandName.SuperCashbackEventRewardReceive;
			public const byte SuppressionQuestRoundComplete = (byte)ClientCommandName.SuppressionQuestRoundComplete;
			public const byte TeamBattlefieldAbandon = (byte)ClientCommandName.TeamBattlefieldAbandon;
			public const byte TeamBattlefieldEnter = (byte)ClientCommandName.TeamBattlefieldEnter;
			public const byte TeamBattlefieldExit = (byte)ClientCommandName.TeamBattlefieldExit;
			public const byte TeamBattlefieldInfo = (byte)ClientCommandName.TeamBattlefieldInfo;
			public const byte TeleportOther = (byte)ClientCommandName._TeleportOtherContinent;
			public const byte TeleportSame = (byte)ClientCommandName.TELEPORT_SAME;
			public const byte TradeAccept = (byte)ClientCommandName.TradeAccept;
			public const byte TradeBegin = (byte)ClientCommandName.TradeBegin;
			public const byte TradeCancel = (byte)ClientCommandName.TradeCancel;
			public const byte TradeConfirm = (byte)ClientCommandName.TradeConfirm;
			public const byte TradeConfirmCancel = (byte)ClientCommandName.TradeConfirmCancel;
			public const byte TradeDeleteInventory = (byte)ClientCommandName.TradeDeleteInventory;
			public const byte TradeLock = (byte)ClientCommandName.TradeLock;
			public const byte TradeRegisterGold = (byte)ClientCommandName.TradeRegisterGold;
		}

		public static class EventCode
		{
			/// <summary>
			/// Literal codes: 186 and 187, then 193 to 202 in order, skipping 188 to 192. An event
			/// named like an operation, such as TradeAccept, is a separate number from it.
			/// </summary>
			public const byte SuperCashbackEventRankingDetermined = 186;
			public const byte SystemMessage = 187;
			public const byte TradeAccept = 193;
			public const byte TradeBegin = 194;
			public const byte TradeCancel = 195;
			public const byte TradeComplete = 196;
			public const byte TradeConfirm = 197;
			public const byte TradeConfirmCancel = 198;
			public const byte TradeDeleteInventory = 199;
			public const byte TradeLock = 200;
			public const byte TradeRegisterGold = 201;
			public const byte TradeRegisterInventory = 202;
		}

		public static class ReturnCode
		{
			/// <summary>
			/// These run from 0 to 22 with no gaps. The same short also appears in the Result and
			/// ReturnCode enums with other meanings, for example 2 is GoldIsNotEnough here,
			/// HaveNotBeadPowderSlot in Result and EventPackageFull in ReturnCode, so read a code
			/// against the table its reply uses.
			/// </summary>
			public const short Success = 0;
			public const short EventActionNotEnough = 1;
			public const short GoldIsNotEnough = 2;
			public const short InsufficientCountInInventory = 3;
			public const short InvenItemDoesntExist = 4;
			public const short InventoryIsFull = 5;
			public const short NormalLocation = 6;
			public const short NotAcceptTrade = 7;
			public const short NotAllowedTeamBattlefieldLevelLimit = 8;
			public const short NotAllowedTeamBattlefieldRelationLevelLimit = 9;
			public const short NotAllowedTeamBattlefieldUnionLevelLimit = 10;
			public const short NotAllowedWarp = 11;
			public const short NotCheckBuff = 12;
			public const short NotOwnDia = 13;
			public const short NotPermittedOperation = 14;
			public const short NotWaitingAccepted = 15;
			public const short OfferInvalidItem = 16;
			public const short OverTradeGold = 17;
			public const short RewardAlreadyReceive = 18;
			public const short ServerNotOpenedYet = 19;
			public const short TradeIsCancelled = 20;
			public const short TradeIsCompleted = 21;
			public const short UnknownWarpLocation = 22;
		}
	}
}

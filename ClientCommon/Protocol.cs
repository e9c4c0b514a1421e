/*
 * Gives byte command and event codes, most cast from the ClientCommandName or ClientEventName
 * enums and a few set as literals, plus int menu codes in nested classes.
 */
namespace ClientCommon
{
	/// <summary>Command and event names the handlers give as their code, and the menu codes of the in-game screens.</summary>
	public static class Protocol
	{
		/// <summary>
		/// These literal codes stay fixed whatever the enums hold; the rest follow their enum
		/// member, so renumbering the enum moves them.
		/// </summary>
		public const byte BOSS_ANNIHILATION_ENTER = 22;
		public const byte BOSS_ANNIHILATION_EXIT = 23;
		/// <summary>
		/// A const cast from an enum member must fit a byte, 0 to 255; a larger member value stops
		/// compilation here rather than wrapping.
		/// </summary>
		public const byte BOSS_ANNIHILATION_INFO = (byte)ClientCommandName.BossAnnihilationInfo;
		public const byte BOSS_SLAYER_EVENT_INFO = (byte)ClientCommandName.BossSlayerEventInfo;
		public const byte BOSS_SLAYER_EVENT_RANKING_DETERMINED_EVENT = (byte)ClientEventName.BossSlayerEventRankingDetermined;
		public const byte BOSS_SLAYER_EVENT_REWARD_RECEIVE = (byte)ClientCommandName.BossSlayerEventRewardReceive;
		public const byte BUY_EQUIPMENT_PRODUCT = 24;
		public const byte BUY_LIMITED_PRODUCT = (byte)ClientCommandName.BuyLimitedProduct;
		public const byte BUY_MARKET_PRODUCT = (byte)ClientCommandName.BuyMarketProduct;
		public const byte BUY_PRODUCT = (byte)ClientCommandName.BuyProduct;
		public const byte CANCEL_MARKET_PRODUCT = (byte)ClientCommandName.CancelMarketProduct;
		public const byte CHANGE_HERO = (byte)ClientCommandName.ChangeHero;
		public const byte CHARGE_MASTER_EVENT_INFO = (byte)ClientCommandName.ChargeMasterEventInfo;
		public const byte CHARGE_MASTER_EVENT_RANKING_DETERMINED_EVENT = (byte)ClientEventName.ChargeMasterEventRankingDetermined;
		public const byte CHARGE_MASTER_EVENT_REWARD_RECEIVE = (byte)ClientCommandName.ChargeMasterEventRewardReceive;
		public const byte CHAT_EVENT = (byte)ClientEventName.Chat;
		public const byte COMPLETE_MAIN_QUEST = (byte)ClientCommandName.CompleteMainQuest;
		public const byte COMPOSE_GEAR = (byte)ClientCommandName.ComposeGear;
		public const byte CONSUME_MASTER_EVENT_INFO = (byte)ClientCommandName.ConsumeMasterEventInfo;
		public const byte CONSUME_MASTER_EVENT_RANKING_DETERMINED_EVENT = (byte)ClientEventName.ConsumeMasterEventRankingDetermined;
		public const byte CONSUME_MASTER_EVENT_REWARD_RECEIVE = (byte)ClientCommandName.ConsumeMasterEventRewardReceive;
		public const byte CONTINENT_BOSS_INFO = (byte)ClientCommandName.ContinentBossInfo;
		public const byte CONTINENT_BOSS_MONSTER_DEAD_EVENT = (byte)ClientEventName.ContinentBossMonsterDead;
		public const byte CONTINENT_BOSS_MONSTER_SPAWNED_EVENT = (byte)ClientEventName.ContinentBossMonsterSpawned;
		public const byte CONTINUATION_CHARGE_REWARD_RECEIVE = (byte)ClientCommandName.ContinuationChargeRewardReceive;

		/// <summary>The menu a screen stores to reopen it: the hundreds pick the menu (GameUI.RecoveryPopup).</summary>
		public static class FuncCode
		{
			/// <summary>
			/// Worked: Exchange is 610 and Illustrated 600; both give 6 in the hundreds, so they
			/// share a menu.
			/// </summary>
			public const int None = 0;
			public const int Friend = 400;
			public const int Illustrated = 600;
			public const int Exchange = 610;
			public const int Pet = 900;
		}

		/// <summary>Menu activation numbers (the game data's menu activations).</summary>
		public static class MenuActivationCode
		{
			/// <summary>
			/// Separate from FuncCode: this numbering is the menu activation's, so Exchange is 20
			/// here but 610 there.
			/// </summary>
			public const int Exchange = 20;
		}
	}
}

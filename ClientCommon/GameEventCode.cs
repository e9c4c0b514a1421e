namespace ClientCommon
{
	/// <summary>Server event names the potion and guild membership handlers give as their code.</summary>
	public static class GameEventCode
	{
		public const byte HPPotionUsed = 88;
		public const byte HeroGuildExited = 99;
		public const byte HeroGuildJoined = 100;
	}
}

namespace ClientCommon
{
	/// <summary>Enumerations the protocol carries: chat channels, and the client's screen modes.</summary>
	public static class ProtocolEnum
	{
		public enum ChatType : byte
		{
			CHAT_TYPE_WORLD = 1,
			CHAT_TYPE_GUILD = 2,
			CHAT_TYPE_PARTY = 3,
			CHAT_TYPE_WHISPER = 4,
			CHAT_TYPE_FAME = 5,
			CHAT_TYPE_ADVERTISEMENT = 6,
			CHAT_TYPE_SYSTEM = 7,
		}

		public static class CurrentMode
		{
			public const int CHARACTERINFO = 1;
		}
	}
}

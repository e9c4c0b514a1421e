namespace ClientCommon
{
	/// <summary>Chat channels (Chat.ChatType) by the names the client's own notices use: the world channel and system messages.</summary>
	public static class ChatType
	{
		public const byte Whole = (byte)ProtocolEnum.ChatType.CHAT_TYPE_WORLD;
		public const byte SystemMessage = (byte)ProtocolEnum.ChatType.CHAT_TYPE_SYSTEM;
	}
}

/*
 * Chat body: chatType as a byte, the message, sender and target hero IDs and names, and an
 * attached PDChatItem list.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBChatEventBody : Body
	{
		public PDChatItem[] chatItemList;
		public byte chatType;
		public string message;
		public int senderAccountHeroId;
		public string senderNicName;
		public int targetAccountHeroId;
		public string targetNicName;
	}
}

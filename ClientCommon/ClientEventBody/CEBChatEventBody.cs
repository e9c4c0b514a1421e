/*
 * Event body holding a chat type byte, the message text and an array of PDChatItem entries.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBChatEventBody : Body
	{
		public PDChatItem[] chatItemList;
		public byte chatType;
		public string message;
	}
}

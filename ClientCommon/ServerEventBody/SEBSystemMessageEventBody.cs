/*
 * Gives a system message id, its value array, a chat item and a hero id.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBSystemMessageEventBody : Body
	{
		public int accountHeroId;
		public PDChatItem chatItem;
		public int systemMessageId;
		public PDSystemMessageValue[] systemMessageValues;
	}
}

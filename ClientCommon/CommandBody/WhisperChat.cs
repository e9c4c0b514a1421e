/*
 * Whisper request carrying a message, attached chat items, and the target's id and nickname.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class WhisperChatCommandBody : Body
	{
		public PDChatItem[] chatItemList;
		public string message;
		public int targetAccountHeroId;
		public string targetNicName;
	}
}

/*
 * An item attached to chat: gear Guid, item id, type, position, and blessed and owned flags.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDChatItem
	{
		public System.Guid accountHeroGearId;
		public bool isBlessed;
		public int itemId;
		public bool owned;
		public int position;
		public int type;
	}
}

/*
 * Uses count guild point items from a slot; the reply gives guildPoint.
 */
namespace ClientCommon.CommandBody
{
	public class UseGuildPointCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseGuildPointResponseBody : Body
	{
		public int guildPoint;
	}
}

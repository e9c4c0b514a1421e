/*
 * An elixir buff: the item ID and its float remaining time.
 */
namespace ClientCommon.PacketData
{
	public class PDElixirBuff
	{
		public int itemId;
		public float remainingTime;
	}
}

/*
 * PDReward subtype carrying an item ID and count.
 */
namespace ClientCommon.PacketData
{
	public class PDItemReward : PDReward
	{
		public int count;
		public int itemId;
	}
}

/*
 * Base reward record; PDItemReward and PDGearReward extend it and share its type.
 */
namespace ClientCommon.PacketData
{
	public class PDReward
	{
		public int type;
	}
}

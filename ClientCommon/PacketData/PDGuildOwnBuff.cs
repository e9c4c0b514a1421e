/*
 * Like PDGuildBuff but with no remainingTime: just buffId and level.
 */
namespace ClientCommon.PacketData
{
	public class PDGuildOwnBuff
	{
		public int level;
		public int buffId;
	}
}

/*
 * An active guild buff: its ID, level and float remaining time.
 */
namespace ClientCommon.PacketData
{
	public class PDGuildBuff
	{
		public int buffId;
		public int level;
		public float remainingTime;
	}
}

/*
 * A world buff's rate for a heroId.
 */
namespace ClientCommon.PacketData
{
	public class PDWorldBuff
	{
		public int heroId;
		public float rate;
	}
}

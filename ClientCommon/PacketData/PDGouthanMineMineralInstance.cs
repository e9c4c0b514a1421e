/*
 * Links a mineral's long instanceId to its arrangeId.
 */
namespace ClientCommon.PacketData
{
	public class PDGouthanMineMineralInstance
	{
		public int arrangeId;
		public long instanceId;
	}
}

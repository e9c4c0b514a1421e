/*
 * One abnormal state effect, with its instance id and the originating skill and level.
 */
namespace ClientCommon.PacketData
{
	public class PDAbnormalStateEffect
	{
		public int abnormalStateId;
		public long instanceId;
		public int skillId;
		public int skillLevel;
	}
}

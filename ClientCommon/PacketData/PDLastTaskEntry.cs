/*
 * A task entry's count and whether its reward was taken.
 */
namespace ClientCommon.PacketData
{
	public class PDLastTaskEntry
	{
		public int count;
		public int entryId;
		public bool rewarded;
	}
}

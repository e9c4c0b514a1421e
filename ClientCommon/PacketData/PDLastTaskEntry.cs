namespace ClientCommon.PacketData
{
	public class PDLastTaskEntry
	{
		public int entryId;
		public bool rewarded;
		public int count;
	}
}

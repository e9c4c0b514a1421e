namespace ClientCommon.PacketData
{
	public class PDMonsterKiller
	{
		public long instanceId;
	}
}

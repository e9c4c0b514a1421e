namespace ClientCommon.PacketData
{
	public class PDExpDungeonMonsterInstance
	{
		public long instanceId;
	}
}

namespace ClientCommon.PacketData
{
	public class PDSkyDungeonMonsterInstance
	{
		public long instanceId;
	}
}

namespace ClientCommon.PacketData
{
	public class PDAnkouTombMonsterInstance
	{
		public long instanceId;
		public int monsterType;
	}
}

namespace ClientCommon.PacketData
{
	public class PDMonsterAttacker
	{
		public long monsterInstanceId;
	}
}

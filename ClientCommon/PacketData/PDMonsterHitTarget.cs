namespace ClientCommon.PacketData
{
	public class PDMonsterHitTarget
	{
		public long monsterInstanceId;
		public PDVector3 position;
	}
}

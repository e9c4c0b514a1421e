/*
 * Hit target for a monster: long instance ID and position.
 */
namespace ClientCommon.PacketData
{
	public class PDMonsterHitTarget : PDHitTarget
	{
		public long monsterInstanceId;
		public PDVector3 position;
	}
}

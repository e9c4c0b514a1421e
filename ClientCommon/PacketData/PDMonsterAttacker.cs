/*
 * PDAttacker subtype naming a monster by its long instance ID.
 */
namespace ClientCommon.PacketData
{
	public class PDMonsterAttacker : PDAttacker
	{
		public long monsterInstanceId;
	}
}

/*
 * Reports the monster instance id, hit result, hp, max HP, move speed and a hero killer record.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterHitEventBody : Body
	{
		public PDHitResult hitResult;
		public int hp;
		public PDHeroKiller killer;
		public int maxHP;
		public long monsterInstanceId;
		public float moveSpeed;
	}
}

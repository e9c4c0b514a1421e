/*
 * A spawned monster's full state: combat stats, HP, movement, scale, current and spawn positions
 * with their Y rotations, and visibility distance; the dungeon and trade ship monster classes
 * derive from it.
 */
namespace ClientCommon.PacketData
{
	public class PDMonsterInstance
	{
		public float attackRange;
		public float attackSpeed;
		public float hitRange;
		public int hp;
		public int hpRecovery;
		public long instanceId;
		public int instanceType;
		public int level;
		public int maxHP;
		public int monsterCharacterId;
		public int monsterId;
		public float moveSpeed;
		public string nameKey;
		public PDVector3 position;
		public float rotationY;
		public float scale;
		public int skillId;
		public PDVector3 spawnedPosition;
		public float spawnedRotationY;
		public float visibilityDistance;
	}
}

/*
 * Reports the monster instance id, current hp and the amount restored.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterHPRestorationEventBody : Body
	{
		public int hp;
		public long monsterInstanceId;
		public int restoredHP;
	}
}

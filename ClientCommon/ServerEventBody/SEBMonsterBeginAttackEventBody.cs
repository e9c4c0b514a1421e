/*
 * Gives the monster instance id, attack motion number and Y rotation.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterBeginAttackEventBody : Body
	{
		public int attackMotionNo;
		public long monsterInstanceId;
		public float rotationY;
	}
}

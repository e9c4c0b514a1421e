/*
 * Gives the monster and abnormal state instance ids plus the move speed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterAbnormalStateFinishedEventBody : Body
	{
		public long abnormalStateInstanceId;
		public long monsterInstanceId;
		public float moveSpeed;
	}
}

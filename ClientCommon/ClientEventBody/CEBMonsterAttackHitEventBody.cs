/*
 * Event body whose only field is a long monster instance id.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBMonsterAttackHitEventBody : Body
	{
		public long monsterInstanceId;
	}
}

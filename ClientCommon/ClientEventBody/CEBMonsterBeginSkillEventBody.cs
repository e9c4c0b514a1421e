/*
 * Event body holding only a long monster instance id.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBMonsterBeginSkillEventBody : Body
	{
		public long monsterInstanceId;
	}
}

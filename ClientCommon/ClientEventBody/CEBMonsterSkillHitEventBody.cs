/*
 * Event body holding a monster instance id and a PDHeroHitTarget array, a different target type
 * from PDHitTarget.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBMonsterSkillHitEventBody : Body
	{
		public long monsterInstanceId;
		public PDHeroHitTarget[] targets;
	}
}

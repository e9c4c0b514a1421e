/*
 * Event body holding one attacker id, one skill id and an auto-battle flag, plus a PDHitTarget
 * array for all targets hit.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBHeroSkillHitEventBody : Body
	{
		public int attackerId;
		public bool isAutoBattle;
		public int skillId;
		public PDHitTarget[] targets;
	}
}

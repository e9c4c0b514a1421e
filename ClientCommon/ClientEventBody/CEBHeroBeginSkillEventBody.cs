/*
 * Event body holding an attacker id, a skill id and an auto-battle flag.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBHeroBeginSkillEventBody : Body
	{
		public int attackerId;
		public bool isAutoBattle;
		public int skillId;
	}
}

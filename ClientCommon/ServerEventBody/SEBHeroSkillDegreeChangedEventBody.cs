/*
 * Pairs a skill id with its new skill degree.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroSkillDegreeChangedEventBody : Body
	{
		public int skillDegree;
		public int skillId;
	}
}

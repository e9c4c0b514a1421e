/*
 * Pairs a gear Guid with its new skill degree.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBGearSkillDegreeChangedEventBody : Body
	{
		public Guid gearId;
		public int skillDegree;
	}
}

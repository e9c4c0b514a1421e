/*
 * Request pairs a skillId with a skillSlotId; the reply body is empty.
 */
namespace ClientCommon.CommandBody
{
	public class EquipSkillCommandBody : Body
	{
		public int skillId;
		public int skillSlotId;
	}

	public class EquipSkillResponseBody : Body
	{
	}
}

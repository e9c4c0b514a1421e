/*
 * Command sends a long monsterInstanceId and a MonsterOwnerType; the response returns the bool
 * isSet.
 */
namespace ClientCommon.CommandBody
{
	public class SetMonsterOwnershipCommandBody : Body
	{
		public long monsterInstanceId;
		public MonsterOwnerType ownerType;
	}

	public class SetMonsterOwnershipResponseBody : Body
	{
		public bool isSet;
	}
}

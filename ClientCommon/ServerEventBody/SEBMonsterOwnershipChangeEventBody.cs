/*
 * Gives the monster instance id plus the new owner id and owner type.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterOwnershipChangeEventBody : Body
	{
		public long monsterInstanceId;
		public int ownerId;
		public MonsterOwnerType ownerType;
	}
}

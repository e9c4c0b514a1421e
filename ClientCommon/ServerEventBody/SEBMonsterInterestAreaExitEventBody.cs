/*
 * Holds the id of the monster instance leaving the area.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterInterestAreaExitEventBody : Body
	{
		public long monsterInstanceId;
	}
}

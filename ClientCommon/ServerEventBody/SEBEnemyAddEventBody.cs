/*
 * Holds two enemy ids, one added and one removed, in the same event.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBEnemyAddEventBody : Body
	{
		public int addedEnemyId;
		public int removedEnemyId;
	}
}

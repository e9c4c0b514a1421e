/*
 * Holds the member id of the new party dungeon master.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyDungeonMasterChangedEventBody : Body
	{
		public int masterId;
	}
}

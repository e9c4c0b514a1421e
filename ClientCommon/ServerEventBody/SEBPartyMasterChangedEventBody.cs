/*
 * Holds the member id of the new party master.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyMasterChangedEventBody : Body
	{
		public int masterId;
	}
}

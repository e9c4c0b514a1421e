/*
 * Holds one daily active entry id.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBDailyActiveEntryEventBody : Body
	{
		public int entryId;
	}
}

/*
 * Holds a gold amount with the trade cancellation.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeCancelEventBody : Body
	{
		public long gold;
	}
}

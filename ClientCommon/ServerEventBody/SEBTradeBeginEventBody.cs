/*
 * Holds one name string when a trade begins.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeBeginEventBody : Body
	{
		public string name;
	}
}

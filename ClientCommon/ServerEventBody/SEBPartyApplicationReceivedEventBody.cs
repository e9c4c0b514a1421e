/*
 * Holds the long id of a received party application.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyApplicationReceivedEventBody : Body
	{
		public long appId;
	}
}

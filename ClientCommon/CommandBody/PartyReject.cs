/*
 * Command-only body carrying a long appId; no response body is declared.
 */
namespace ClientCommon.CommandBody
{
	public class PartyRejectCommandBody : Body
	{
		public long appId;
	}
}

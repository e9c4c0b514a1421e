/*
 * Command-only body carrying an int targetMemberId; no response body is declared.
 */
namespace ClientCommon.CommandBody
{
	public class PartyChangeMasterCommandBody : Body
	{
		public int targetMemberId;
	}
}

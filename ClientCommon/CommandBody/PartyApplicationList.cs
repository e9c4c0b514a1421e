/*
 * Empty command; the response returns a PDPartyApplication array named apps.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PartyApplicationListCommandBody : Body
	{
	}

	public class PartyApplicationListResponseBody : Body
	{
		public PDPartyApplication[] apps;
	}
}

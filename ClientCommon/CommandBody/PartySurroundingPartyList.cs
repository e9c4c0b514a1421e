/*
 * Empty command; the response returns a PDPartyInstance array named partyInsts.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PartySurroundingPartyListCommandBody : Body
	{
	}

	public class PartySurroundingPartyListResponseBody : Body
	{
		public PDPartyInstance[] partyInsts;
	}
}

/*
 * Empty command; the response reports bead powder, the next make step id, and one created bead.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BeadMakeOneCommandBody : Body
	{
	}

	public class BeadMakeOneResponseBody : Body
	{
		public long beadPowder;
		public int NextBeadMakeStepId;
		public PDAccountHeroBead accountHeroBead;
	}
}

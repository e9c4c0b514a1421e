/*
 * Empty command; the response reports bead powder, the next make step id, and an array of created
 * beads.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BeadMakeDozenCommandBody : Body
	{
	}

	public class BeadMakeDozenResponseBody : Body
	{
		public long beadPowder;
		public int NextBeadMakeStepId;
		public PDAccountHeroBead[] accountHeroBeads;
	}
}

/*
 * Request gives an inventory slotNo; the reply returns the gear as PDAccountHeroGearEx.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class IdentifyGearCommandBody : Body
	{
		public int slotNo;
	}

	public class IdentifyGearResponseBody : Body
	{
		public PDAccountHeroGearEx accountHeroGear;
	}
}

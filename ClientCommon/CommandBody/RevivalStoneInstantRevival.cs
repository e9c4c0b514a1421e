/*
 * Empty command; the response returns one changed inventory slot, hp, a PDVector3 position and
 * rotationY, without the date that InstantRevival returns.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class RevivalStoneInstantRevivalCommandBody : Body
	{
	}

	public class RevivalStoneInstantRevivalResponseBody : Body
	{
		public PDInventorySlot changedInventorySlot;
		public int hp;
		public PDVector3 position;
		public float rotationY;
	}
}

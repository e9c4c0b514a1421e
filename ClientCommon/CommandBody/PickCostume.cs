/*
 * Empty command; the response returns one added PDPickWarehouseSlot and dia.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickCostumeCommandBody : Body
	{
	}

	public class PickCostumeResponseBody : Body
	{
		public PDPickWarehouseSlot addedPickWarehouseSlot;
		public int dia;
	}
}

/*
 * Empty command; the response returns an array of added PDPickWarehouseSlot values and dia.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickTenCostumeCommandBody : Body
	{
	}

	public class PickTenCostumeResponseBody : Body
	{
		public PDPickWarehouseSlot[] addedPickWarehouseSlots;
		public int dia;
	}
}

/*
 * Warehouse counterpart of ExtendInventorySlot: slot number in, dia out.
 */
namespace ClientCommon.CommandBody
{
	public class ExtendWarehouseSlotCommandBody : Body
	{
		public int extendWarehouseSlotNo;
	}

	public class ExtendWarehouseSlotResponseBody : Body
	{
		public int dia;
	}
}

/*
 * Command sends withdrawPickWarehouseSlotNo; the response returns the int petInventorySlotsNo.
 */
namespace ClientCommon.CommandBody
{
	public class PickPetWarehouseWithdrawCommandBody : Body
	{
		public int withdrawPickWarehouseSlotNo;
	}

	public class PickPetWarehouseWithdrawResponseBody : Body
	{
		public int petInventorySlotsNo;
	}
}

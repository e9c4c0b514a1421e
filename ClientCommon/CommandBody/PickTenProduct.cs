/*
 * Command sends only categoryId and, unlike PickProduct, no pick method; the response returns
 * arrays of added gears and warehouse slots, plus dia and pickPoint.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickTenProductCommandBody : Body
	{
		public int categoryId;
	}

	public class PickTenProductResponseBody : Body
	{
		public PDAccountHeroGearEx[] addedGears;
		public PDPickWarehouseSlot[] addedPickWarehouseSlots;
		public int dia;
		public int pickPoint;
	}
}

using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickProductCommandBody : Body
	{
		public int pickCategoryId;
		public int pickMethod;
	}

	public class PickProductResponseBody : Body
	{
		public PDAccountHeroGearEx addedGear;
		public PDPickWarehouseSlot addedPickWarehouseSlot;
		public int dia;
		public int pickPoint;
	}
}

/*
 * Command sends pickCategoryId and pickMethod; the response returns an added gear, an added
 * warehouse slot, dia and pickPoint.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickProductCommandBody : Body
	{
		public enum PickMethodEnum
		{
			DIA = 1,
			FREE = 2,
			KEY = 3,
		}

		public int pickCategoryId;
		/// <summary>
		/// This field is stored as an int, while PickMethodEnum maps DIA, FREE and KEY to 1, 2 and
		/// 3.
		/// </summary>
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

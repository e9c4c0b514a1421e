/*
 * Command sends a pick category and a pick method; the response returns the added pet, dia and
 * pickPoint.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickPetCommandBody : Body
	{
		public enum PickMethodEnum
		{
			DIA = 1,
			FREE = 2,
			KEY = 3,
		}

		public int pickCategoryId;
		/// <summary>
		/// Because this field is a plain int, its type does not limit it to PickMethodEnum's values
		/// 1 to 3.
		/// </summary>
		public int pickMethod;
	}

	public class PickPetResponseBody : Body
	{
		public PDAccountHeroPetEx addedPet;
		public int dia;
		public int pickPoint;
	}
}

/*
 * Empty command; the response returns the added pets as a PDAccountHeroPetEx array, along with dia
 * and pickPoint.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PickTenPetCommandBody : Body
	{
	}

	public class PickTenPetResponseBody : Body
	{
		public PDAccountHeroPetEx[] addedPets;
		public int dia;
		public int pickPoint;
	}
}

/*
 * Command sends an int slotId; the response returns only dia.
 */
namespace ClientCommon.CommandBody
{
	public class PetSlotExtendCommandBody : Body
	{
		public int slotId;
	}

	public class PetSlotExtendResponseBody : Body
	{
		public int dia;
	}
}

/*
 * Command sends placedPetSlotId; the response body declares no fields.
 */
namespace ClientCommon.CommandBody
{
	public class ParticipatePetCommandBody : Body
	{
		public int placedPetSlotId;
	}

	public class ParticipatePetResponseBody : Body
	{
	}
}

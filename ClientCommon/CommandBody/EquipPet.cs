/*
 * Request names a pet by Guid; the reply returns placedPetSlotId.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class EquipPetCommandBody : Body
	{
		public Guid accountHeroPetId;
	}

	public class EquipPetResponseBody : Body
	{
		public int placedPetSlotId;
	}
}

/*
 * Empty command; the response returns warehouse slot ordering as Guids.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class ArrangePickPetWarehouseCommandBody : Body
	{
	}

	public class ArrangePickPetWarehouseResponseBody : Body
	{
		public Guid[] pickPetWarehouseSlots;
	}
}

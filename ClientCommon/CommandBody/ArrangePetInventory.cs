/*
 * Response body returning pet inventory ordering as a Guid array.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class ArrangePetInventoryResponseBody : Body
	{
		public Guid[] petInventorySlots;
	}
}

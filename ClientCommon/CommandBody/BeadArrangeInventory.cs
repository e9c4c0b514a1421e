/*
 * Empty command; the response returns bead ordering as an array of Guids.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class BeadArrangeInventoryCommandBody : Body
	{
	}

	public class BeadArrangeInventoryResponseBody : Body
	{
		public Guid[] accountHeroBeadIds;
	}
}

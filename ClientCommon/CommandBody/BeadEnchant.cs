/*
 * Command names one target bead and an array of material beads by Guid; the response returns the
 * resulting level and exp.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class BeadEnchantCommandBody : Body
	{
		public Guid beadId;
		public Guid[] materialBeadIds;
	}

	public class BeadEnchantResponseBody : Body
	{
		public int level;
		public int exp;
	}
}

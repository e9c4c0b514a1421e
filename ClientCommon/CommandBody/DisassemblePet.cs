/*
 * Command lists pets by Guid; the response returns a single long value named heart.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class DisassemblePetCommandBody : Body
	{
		public Guid[] accountHeroPets;
	}

	public class DisassemblePetResponseBody : Body
	{
		public long heart;
	}
}

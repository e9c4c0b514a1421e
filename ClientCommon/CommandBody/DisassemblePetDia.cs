/*
 * Request names pets by a Guid array; the reply returns heart and dia values.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class DisassemblePetDiaCommandBody : Body
	{
		public Guid[] accountHeroPets;
	}

	public class DisassemblePetDiaResponseBody : Body
	{
		public long heart;
		public int dia;
	}
}

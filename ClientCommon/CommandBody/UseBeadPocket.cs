/*
 * Uses count bead pockets from a slot; the reply gives a long beadPowder and a DateTime.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class UseBeadPocketCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseBeadPocketResponseBody : Body
	{
		public long beadPowder;
		public DateTime date;
	}
}

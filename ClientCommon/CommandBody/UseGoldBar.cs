/*
 * Uses count gold bars from a slot; the reply gives a long ownGold and a DateTime.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class UseGoldBarCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseGoldBarResponseBody : Body
	{
		public DateTime date;
		public long ownGold;
	}
}

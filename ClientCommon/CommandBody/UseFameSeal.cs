/*
 * Uses count fame seals from a slot; the reply gives famePoint and a DateTime.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class UseFameSealCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseFameSealResponseBody : Body
	{
		public DateTime date;
		public int famePoint;
	}
}

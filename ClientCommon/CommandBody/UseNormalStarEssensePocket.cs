/*
 * Uses count normal star essense pockets from a slot; the reply gives a long starEssense and a
 * DateTime.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class UseNormalStarEssensePocketCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseNormalStarEssensePocketResponseBody : Body
	{
		public DateTime date;
		public long starEssense;
	}
}

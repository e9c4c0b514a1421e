/*
 * Uses count achieve seals from a slot; the reply gives achievePoint and a DateTime.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class UseAchieveSealCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseAchieveSealResponseBody : Body
	{
		public int achievePoint;
		public DateTime date;
	}
}

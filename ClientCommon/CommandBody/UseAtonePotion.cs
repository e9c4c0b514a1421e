/*
 * Uses count atone potions from a slot; the reply gives pkPoint and a DateTime.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class UseAtonePotionCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseAtonePotionResponseBody : Body
	{
		public DateTime date;
		public int pkPoint;
	}
}

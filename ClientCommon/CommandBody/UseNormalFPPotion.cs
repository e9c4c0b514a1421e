/*
 * Uses count normal FP potions from a slot; unlike the plain FP potion, the reply also carries a
 * DateTime.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class UseNormalFPPotionCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseNormalFPPotionResponseBody : Body
	{
		public DateTime date;
		public int fp;
	}
}

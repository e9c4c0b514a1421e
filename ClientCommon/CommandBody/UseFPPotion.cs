/*
 * Uses count FP potions from a slot; the reply gives an int fp value.
 */
namespace ClientCommon.CommandBody
{
	public class UseFPPotionCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseFPPotionResponseBody : Body
	{
		public int fp;
	}
}

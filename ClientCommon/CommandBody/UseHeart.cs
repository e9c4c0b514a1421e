/*
 * Uses count heart items from a slot; the reply gives an int heart.
 */
namespace ClientCommon.CommandBody
{
	public class UseHeartCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseHeartResponseBody : Body
	{
		public int heart;
	}
}

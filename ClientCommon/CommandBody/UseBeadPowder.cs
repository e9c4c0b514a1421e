/*
 * Uses count bead powder items from a slot; the reply gives a long beadPowder.
 */
namespace ClientCommon.CommandBody
{
	public class UseBeadPowderCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseBeadPowderResponseBody : Body
	{
		public long beadPowder;
	}
}

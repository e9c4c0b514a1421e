/*
 * Uses count elixirs from a slot; the reply gives a float remaining time.
 */
namespace ClientCommon.CommandBody
{
	public class UseElixirCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseElixirResponseBody : Body
	{
		public float remainingTime;
	}
}

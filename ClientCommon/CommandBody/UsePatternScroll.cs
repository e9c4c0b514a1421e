/*
 * Uses a pattern scroll from a slot; the reply gives a pattern id and its float remaining time.
 */
namespace ClientCommon.CommandBody
{
	public class UsePatternScrollCommandBody : Body
	{
		public int slotNo;
	}

	public class UsePatternScrollResponseBody : Body
	{
		public int patternId;
		public float patternRemainingTime;
	}
}

/*
 * Command sends an int day count; the response returns unOwnDia and ownDia.
 */
namespace ClientCommon.CommandBody
{
	public class Day30DiaRewardReceiveCommandBody : Body
	{
		public int receiveDays;
	}

	public class Day30DiaRewardReceiveResponseBody : Body
	{
		public int unOwnDia;
		public int ownDia;
	}
}

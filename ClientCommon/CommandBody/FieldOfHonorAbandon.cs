/*
 * Request is empty; the reply returns rewardExp as a long and rewardFamePoint.
 */
namespace ClientCommon.CommandBody
{
	public class FieldOfHonorAbandonCommandBody : Body
	{
	}

	public class FieldOfHonorAbandonResponseBody : Body
	{
		public long rewardExp;
		public int rewardFamePoint;
	}
}

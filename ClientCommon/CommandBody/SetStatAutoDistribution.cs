/*
 * Command sends the bool statAutoDistribution; the response declares no fields.
 */
namespace ClientCommon.CommandBody
{
	public class SetStatAutoDistributionCommandBody : Body
	{
		public bool statAutoDistribution;
	}

	public class SetStatAutoDistributionResponseBody : Body
	{
	}
}

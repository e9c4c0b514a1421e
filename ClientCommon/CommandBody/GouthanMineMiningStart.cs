/*
 * Command body only, naming a long mineralInstanceId.
 */
namespace ClientCommon.CommandBody
{
	public class GouthanMineMiningStartCommandBody : Body
	{
		public long mineralInstanceId;
	}
}

/*
 * Request is empty; the reply returns disbandRemainingTime as a float.
 */
namespace ClientCommon.CommandBody
{
	public class GuildDisbandCommandBody : Body
	{
	}

	public class GuildDisbandResponseBody : Body
	{
		public float disbandRemainingTime;
	}
}

/*
 * Request gives a buffId and level; the reply returns level and a float remainingTime.
 */
namespace ClientCommon.CommandBody
{
	public class GuildOwnBuffReceiveCommandBody : Body
	{
		public int buffId;
		public int level;
	}

	public class GuildOwnBuffReceiveResponseBody : Body
	{
		public int level;
		public float remainingTime;
	}
}

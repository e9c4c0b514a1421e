/*
 * Empty command; the response reports a point, reward exp as a long, an achieve point and a
 * continent id.
 */
namespace ClientCommon.CommandBody
{
	public class ArenaAbandonCommandBody : Body
	{
	}

	public class ArenaAbandonResponseBody : Body
	{
		public int point;
		public long rewardExp;
		public int rewardAchievePoint;
		public int continentId;
	}
}

/*
 * Request gives a buffId; the reply returns guild unOwnGold, waterOfLife and the resulting level.
 */
namespace ClientCommon.CommandBody
{
	public class GuildOwnBuffLevelUpCommandBody : Body
	{
		public int buffId;
	}

	public class GuildOwnBuffLevelUpResponseBody : Body
	{
		public long guildUnOwnGold;
		public int guildWaterOfLife;
		public int level;
	}
}

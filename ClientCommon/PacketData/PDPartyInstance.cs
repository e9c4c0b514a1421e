/*
 * A party: long instance ID, member count, and the master's ID, name, looks, level and location.
 */
namespace ClientCommon.PacketData
{
	public class PDPartyInstance
	{
		public long instanceId;
		public int masterFaceId;
		public int masterHeroId;
		public int masterId;
		public int masterLevel;
		public int masterLocationId;
		public string masterName;
		public int masterTradition;
		public int memberCount;
	}
}

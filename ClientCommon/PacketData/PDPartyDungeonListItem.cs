/*
 * A party dungeon listing: instance, master, member count, required battle power.
 */
namespace ClientCommon.PacketData
{
	public class PDPartyDungeonListItem
	{
		public long instanceId;
		public int masterId;
		public string masterName;
		public int memberCount;
		public int requiredBattlePower;
	}
}

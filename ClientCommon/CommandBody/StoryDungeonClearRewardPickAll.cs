/*
 * Empty command; the response returns changedInventorySlots and rewardGears arrays plus dia, the
 * same fields as the SkyDungeon pick-all response.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class StoryDungeonClearRewardPickAllCommandBody : Body
	{
	}

	public class StoryDungeonClearRewardPickAllResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public PDAccountHeroGearEx[] rewardGears;
	}
}

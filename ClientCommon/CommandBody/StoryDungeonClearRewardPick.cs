/*
 * Empty command; the response has the same four fields as SkyDungeonClearRewardPick's: a changed
 * slot, dia, pickedPickEntryId and rewardGear.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class StoryDungeonClearRewardPickCommandBody : Body
	{
	}

	public class StoryDungeonClearRewardPickResponseBody : Body
	{
		public PDInventorySlot changedInventorySlot;
		public int dia;
		public int pickedPickEntryId;
		public PDAccountHeroGearEx rewardGear;
	}
}

/*
 * Command sends a main quest id.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CompleteMainQuestCommandBody : Body
	{
		public int mainQuestId;
	}

	/// <summary>
	/// The response returns reward gear and an optional pet record, a DateTime, the changed
	/// inventory slots, mount tier and level values with their exp, the hero's daily and
	/// suppression quest states, the next main quest and the updated hero.
	/// </summary>
	public class CompleteMainQuestResponseBody : Body
	{
		public PDAccountHeroGearEx[] rewardGears;
		public DateTime date;
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroPetEx rewardPet;
		public int mountTier;
		public int mountTierExp;
		public int mountLevel;
		public int mountLevelExp;
		public PDAccountHeroDailyQuest dailyQuest;
		public PDAccountHeroSuppressionQuest suppressionQuest;
		public PDMainQuest nextMainQuest;
		public PDAccountHero accountHero;
	}
}

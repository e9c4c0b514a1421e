/*
 * Command sends the same difficulty and storyDungeonId fields as StoryDungeonPlay; the response
 * returns accountHero, acquiredGears, changedInventorySlots, a DateTime date and a mailSended
 * flag.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class StoryDungeonSweepCommandBody : Body
	{
		public int difficulty;
		public int storyDungeonId;
	}

	public class StoryDungeonSweepResponseBody : Body
	{
		public PDAccountHero accountHero;
		public PDAccountHeroGearEx[] acquiredGears;
		public PDInventorySlot[] changedInventorySlots;
		public DateTime date;
		public bool mailSended;
	}
}

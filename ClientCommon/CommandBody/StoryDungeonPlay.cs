/*
 * Command sends difficulty and storyDungeonId; the response returns one changed inventory slot, a
 * DateTime date, a PDMonsterInstance array and myAccountHero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class StoryDungeonPlayCommandBody : Body
	{
		public int difficulty;
		public int storyDungeonId;
	}

	public class StoryDungeonPlayResponseBody : Body
	{
		public PDInventorySlot changedInventorySlot;
		public DateTime date;
		public PDMonsterInstance[] monsters;
		public PDAccountHero myAccountHero;
	}
}

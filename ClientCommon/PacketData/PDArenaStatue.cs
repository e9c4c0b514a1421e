/*
 * A hero shown as an arena statue: Guid id, owner hero fields, appearance and equipped gear list.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDArenaStatue
	{
		public int accountHeroId;
		public int battlePower;
		public int costumeId;
		public bool costumeVisible;
		public PDArenaStatueEquippedGear[] equippedGears;
		public int heroId;
		public System.Guid id;
		public int level;
		public int mountTier;
		public string name;
		public int tradition;
	}
}
